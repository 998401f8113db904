using System.Drawing;
using System.Windows.Forms;

namespace TelsaRia
{
    /// <summary>
    /// A button drawn only as an image, one for each mouse state: normal, hover and pressed.
    /// </summary>
    public class ComponentButton : Button
    {
        private Image normalImage;
        private Image hoverImage;
        private Image pressedImage;
        private Image currentImage;

        public ComponentButton()
        {
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            this.TabStop = false;
        }

        public void SetBmp(Image normal, Image hover, Image pressed, int width, int height)
        {
            normalImage = normal;
            hoverImage = hover;
            pressedImage = pressed;
            currentImage = normal;
            this.Size = new Size(width, height);
            this.Invalidate();
        }

        private void ShowImage(Image image)
        {
            currentImage = image;
            this.Invalidate();
        }

        protected override void OnMouseEnter(System.EventArgs e)
        {
            base.OnMouseEnter(e);
            ShowImage(hoverImage);
        }

        protected override void OnMouseLeave(System.EventArgs e)
        {
            base.OnMouseLeave(e);
            ShowImage(normalImage);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            ShowImage(pressedImage);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            ShowImage(hoverImage);
        }

        // The Text holds the button's id, so only the image is drawn.
        protected override void OnPaint(PaintEventArgs e)
        {
            if (currentImage == null)
                return;
            if (this.Enabled)
                e.Graphics.DrawImage(currentImage, 0, 0, this.Width, this.Height);
            else
                ControlPaint.DrawImageDisabled(e.Graphics, normalImage, 0, 0, this.BackColor);
        }
    }
}
