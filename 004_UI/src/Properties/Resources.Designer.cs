namespace UI.Properties
{
    /// <summary>
    /// 强类型资源类，读取 Resources.resx 中的图片。
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("UI.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Drawing.Bitmap loadingcar
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("loadingcar"); }
        }

        internal static global::System.Drawing.Bitmap skin_b_gray
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("skin_b_gray"); }
        }

        internal static global::System.Drawing.Bitmap skin_b_green
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("skin_b_green"); }
        }
    }
}
