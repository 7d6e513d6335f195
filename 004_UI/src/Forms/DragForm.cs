/*
 * A borderless, topmost form kept out of the taskbar. The window gets extended style bit 0x80000
 * while isTransparency is set, as it is from the start. Assigning a BackgroundImage with a
 * canonical alpha pixel format keeps that flag and passes the bitmap to BitmapHandler.SetBits. Any
 * other image, or null, clears the flag.
 */
using System.Windows.Forms;
using System.Drawing;
using Utility;

namespace UI.Forms
{
    public class DragForm : Form
    {
        /// <summary>
        /// Starts true so the style bit is present when the handle is first created.
        /// </summary>
        private bool isTransparency = true;
        public DragForm()
        {
            BackgroundImageLayout = ImageLayout.Zoom;
            DoubleBuffered = true;
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            TopMost = true;
        }

        protected override CreateParams CreateParams
        {
            get
            {
                var paras = base.CreateParams;
                if (isTransparency) paras.ExStyle |= 0x80000;
                return paras;
            }
        }


        public override Image BackgroundImage
        {
            get
            {
                return base.BackgroundImage;
            }
            set
            {
                base.BackgroundImage = value;
                
                if (value != null && Image.IsCanonicalPixelFormat(value.PixelFormat) && Image.IsAlphaPixelFormat(value.PixelFormat))
                {
                    //默认启动透明模式
                    isTransparency = true;
                    // Reading Handle creates the window handle if it does not exist yet.
                    BitmapHandler.SetBits((Bitmap)value, Location, Handle);
                }
                else
                {
                    isTransparency = false;
                }
            }
        }

    }
}
