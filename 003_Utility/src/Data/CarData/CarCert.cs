/*
 * Plain data holder for a vehicle certification record: a certificate number, vehicle details, the
 * result of each inspection area, the people involved and the QR code text. Every value is a
 * string stored exactly as given.
 */
namespace Utility.Data.CarData
{
    /// <summary>
    /// 车辆认证对象
    /// </summary>
    public class CarCert
    {
        /// <summary>
        /// Each property is a bare get/set over its backing field, with no validation or trimming;
        /// any value left unset stays null.
        /// </summary>
        private string certNum;
        /// <summary>
        /// 认证编号
        /// </summary>
        public string CertNum
        {
            get { return certNum; }
            set { certNum = value; }
        }
        private string carModel;
        /// <summary>
        /// 车型
        /// </summary>
        public string CarModel
        {
            get { return carModel; }
            set { carModel = value; }
        }
        /// <summary>
        /// The VIN is kept as given, with no length or character check.
        /// </summary>
        private string vIN;
        /// <summary>
        /// VIN
        /// </summary>
        public string VIN
        {
            get { return vIN; }
            set { vIN = value; }
        }
        /// <summary>
        /// The date is kept as text, so no parsing happens and no format is enforced; a reader must
        /// already know the format the writer used.
        /// </summary>
        private string certDate;
        /// <summary>
        /// 认证日期
        /// </summary>
        public string CertDate
        {
            get { return certDate; }
            set { certDate = value; }
        }
        /// <summary>
        /// Level and result are free strings, not enum values, so any text can be stored.
        /// </summary>
        private string certLevel;
        /// <summary>
        /// 认证级别
        /// </summary>
        public string CertLevel
        {
            get { return certLevel; }
            set { certLevel = value; }
        }
        private string certResult;
        /// <summary>
        /// 认证结果
        /// </summary>
        public string CertResult
        {
            get { return certResult; }
            set { certResult = value; }
        }
        /// <summary>
        /// Each inspection-area property from here through RoadTest holds its finding as one string
        /// per area.
        /// </summary>
        private string bodyFrame;
        /// <summary>
        /// 车身骨架检测部位
        /// </summary>
        public string BodyFrame
        {
            get { return bodyFrame; }
            set { bodyFrame = value; }
        }
        private string gearBox;
        /// <summary>
        /// 变速箱及四驱系统检测部位
        /// </summary>
        public string GearBox
        {
            get { return gearBox; }
            set { gearBox = value; }
        }
        private string chassis;
        /// <summary>
        /// 底盘系统检测部位
        /// </summary>
        public string Chassis
        {
            get { return chassis; }
            set { chassis = value; }
        }
        private string paintWork;
        /// <summary>
        /// 油漆面检测部位
        /// </summary>
        public string PaintWork
        {
            get { return paintWork; }
            set { paintWork = value; }
        }
        private string innerChamber;
        /// <summary>
        /// 座舱检测部位
        /// </summary>
        public string InnerChamber
        {
            get { return innerChamber; }
            set { innerChamber = value; }
        }
        private string roadTest;
        /// <summary>
        /// 路试检测部位
        /// </summary>
        public string RoadTest
        {
            get { return roadTest; }
            set { roadTest = value; }
        }
        /// <summary>
        /// Technician and Reviewers are single strings, so more than one person has to fit into
        /// that one text value.
        /// </summary>
        private string technician;
        /// <summary>
        /// 检测人员
        /// </summary>
        public string Technician
        {
            get { return technician; }
            set { technician = value; }
        }
        private string reviewers;
        /// <summary>
        /// 审核人员
        /// </summary>
        public string Reviewers
        {
            get { return reviewers; }
            set { reviewers = value; }
        }
        /// <summary>
        /// Holds the content to encode in a QR code, not an image; producing the image is left to
        /// whoever reads this value.
        /// </summary>
        private string qRCodeContent;
        /// <summary>
        /// 二维码内容
        /// </summary>
        public string QRCodeContent
        {
            get { return qRCodeContent; }
            set { qRCodeContent = value; }
        }
    }
}
