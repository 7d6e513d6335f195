/*
 * Runs the libraries end to end against one dealer account and returns early only when the login
 * fails. It then reads the company name and remaining parking places, publishes a car, lists the
 * first page of personal cars and follows the first one, lists the followers of one car, submits
 * feedback and prints the replies to it. Each step prints its result to the console.
 */
using System;
using DAL;
using Utility;
using Utility.Data.Feedback;

namespace Example
{
    /// <summary>
    /// 库的用法示例：以车行 shunda 登录（本机的替身网站 stubs/DealerSite），读公司信息、车位，
    /// 发布一辆车，看个人车源并关注一辆，看谁关注了本车行的车，提交反馈并看回复。
    /// </summary>
    class Program
    {
        static void Main()
        {
            var user = new User();
            var login = user.Login("shunda", "sd123456");
            if (!login.Result)
            {
                Console.WriteLine("登录失败：" + Global.GetErrorDesc(login.ErrorType));
                return;
            }
            // 会话过期时用它们重新登录
            user.user_passport = "shunda";
            user.password = "sd123456";

            Console.WriteLine("公司：" + user.zh_name);
            Console.WriteLine("还可发布车源：" + UserManager.GetAvaliableAddCarCount().Data);

            var car = new Car { tid = "1" };
            var info = new Belrefen2ScCarInfo { TrimId = "50001", YJG = "9.8", LC = "5.6", SCSP = "2013-06", Province = "110000", City = "110100" };
            // The car details go as a JSON string built by Global.ToJsJson, and "[]" sends an
            // empty picture list.
            var added = CarManager.AddCar(car, Global.ToJsJson(info), "[]");
            // A failed publish shows the server's Message when there is one, and otherwise the
            // description of its error type.
            Console.WriteLine(added.Result ? "已发布，车源页面：" + car.ShowPageUrl : "发布失败：" + (added.Message ?? Global.GetErrorDesc(added.ErrorType)));

            var personal = PersonalCarInfoManage.Query(1, "", "", "", null);
            Console.WriteLine("个人车源共 {0} 个，第一页：", personal.TotalCount);
            foreach (var p in personal.Data)
                Console.WriteLine("  {0} {1} {2}万 {3}", p.Id, p.BasicInfo, p.Price, p.ContactName);
            // Indexing Data[0] needs the first page to hold at least one personal car.
            Console.WriteLine("关注 {0}：{1}", personal.Data[0].Id, MyAttentionDal.AddAttention(personal.Data[0].Id));

            // 101 是 shunda 在网站上已有的车源
            var followers = MyAttentionDal.GetAttentionsByCarId("101");
            foreach (var f in followers.Data)
                Console.WriteLine("{0} {1} 于 {2:yyyy-MM-dd} 关注了车源 101，电话 {3}", f.BusinessName, f.Contact, f.AttentionTime, f.ContactNumber);

            var sent = FeedbackService.Submit(new Feedback { WindowTitle = "示例", Content = "示例程序提交的反馈", EMail = "shunda@example.com", Name = "李明", PhoneNo = "13800010001", Flag = "1" });
            // Prints true only when a reply came back and its Status is "0".
            Console.WriteLine("反馈已提交：" + (sent != null && sent.Status == "0"));
            // Reads messages under flag "1", the same flag the feedback above was submitted with.
            foreach (var m in FeedbackService.GetFeedbackMessage("1").Data)
                Console.WriteLine("  {0}：{1} | 回复：{2}", m.Name, m.Content, string.IsNullOrEmpty(m.Reply) ? "（暂无）" : m.Reply);
        }
    }
}
