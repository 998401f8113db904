/*
 * Gives the borderless form its own dragging, edge resizing and double-click maximizing. On load
 * it adds the title buttons, turns on painting and resizing, hooks the mouse and resize handlers,
 * and saves the starting location and size that the maximize toggle later restores. When the
 * window is asked what lies under the cursor, points within a 5-pixel band along each edge or
 * corner get a resize code, so the system resizes the window. A left press elsewhere on the form
 * is passed on as a title-bar press, so the system moves the window.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TelsaRia
{
    public partial class BackgroundPage : Form
    {
        private void FrmBg_Load(object sender, EventArgs e)
        {
            // The constructor has already filled the button array; adding the buttons here puts
            // them on the form before it is first shown.
            this.AddControlToWindows();
            this.IsOnPaint = true;
            this.IsOnResize = true;

            this.MouseDown += FrmBg_MouseDown;
            this.MouseDoubleClick += FrmBg_MouseDoubleClick;
            this.Resize += BackgroundPage_Resize;

            // Captured once the form has been placed, these are the size and position that
            // SetMaxMinWindowSize restores when leaving the maximized state.
            normalPoint = this.Location;
            normalSize = this.Size;

            // Places the buttons for the starting width, before any Resize event has fired.
            ChangeMaxMinButtonLocation();
        }

        protected override void WndProc(ref Message m)
        {
            // i is the width in pixels of the band along each edge that counts as a resize zone;
            // setting IsOnResize to false shrinks it to 0.
            int i = 5;
            if (!this.IsOnResize)
                i = 0;
            if (m.Msg == 0x84)
            {
                #region
                //判断鼠标位置,使之具有窗体可拉伸功能
                //从lParam参数中取得鼠标坐标.
                int x = (short)(m.LParam.ToInt64() & 0xFFFF);
                // Both halves are cast to short so that coordinates left of or above the primary
                // screen stay negative; for example, a low word of 0xFFF6 gives x = -10.
                int y = (short)((m.LParam.ToInt64() & 0xFFFF0000) >> 16);
                //将屏幕绝对位置坐标转换为相对于客户区的坐标
                Point point = PointToClient(new Point(x, y));
                Size formSize = this.ClientSize;


                //如果鼠标位置在工作区右下角
                if (point.X >= formSize.Width - i && point.Y >= formSize.Height - i && formSize.Height >= i)
                {
                    // Corners are tested before edges, so a point inside both the bottom band and
                    // the right band reports the corner. IsMirrored swaps the left and right codes
                    // for right-to-left layouts. Each branch returns without calling the base, so
                    // this result is the one the system sees.
                    m.Result = IsMirrored ? (IntPtr)16 : (IntPtr)17;
                    return;
                }
                //如果鼠标位置在工作区左下角
                else if (point.X <= i && point.Y >= formSize.Height - i && formSize.Height >= i)
                {
                    m.Result = IsMirrored ? (IntPtr)17 : (IntPtr)16;
                    return;
                }
                //如果鼠标位置在工作区左上角
                else if (point.X <= i && point.Y <= i && formSize.Height >= i)
                {
                    m.Result = IsMirrored ? (IntPtr)14 : (IntPtr)13;
                    return;
                }
                //如果鼠标位置在工作区右上角
                else if (point.X >= formSize.Width - i && point.Y <= i && formSize.Height >= i)
                {
                    m.Result = IsMirrored ? (IntPtr)13 : (IntPtr)14;
                    return;
                }
                //如果鼠标位置在工作区上部
                else if (point.Y <= i && formSize.Height >= i)
                {
                    m.Result = (IntPtr)12;
                    return;
                }
                //如果鼠标位置在工作区下部
                else if (point.Y >= formSize.Height - i && formSize.Height >= i)
                {
                    m.Result = (IntPtr)15;
                    return;
                }
                //如果鼠标位置在工作区左部
                else if (point.X <= i && formSize.Height >= i)
                {
                    m.Result = (IntPtr)10;
                    return;
                }
                //如果鼠标位置在工作区右部
                else if (point.X >= formSize.Width - i && formSize.Height >= i)
                {
                    m.Result = (IntPtr)11;
                    return;
                }
                #endregion
            }
            // Messages that match no branch fall through to default handling, including hit tests
            // in the window's interior.
            base.WndProc(ref m);    //调用基类处理
        }

        private void FrmBg_MouseDown(object sender, MouseEventArgs e)
        {
            // A form with a 0 coordinate is not recorded as the restore point, because maximizing
            // places it at its working area's origin, which usually has one. The point updates
            // only when neither coordinate is 0.
            if (this.Location.X != 0 && this.Location.Y != 0)
                normalPoint = this.Location;

            if (e.Button == MouseButtons.Left)
            {
                // Releasing capture and then sending a non-client left-button-down with the
                // caption code makes the system run its own move loop, as if the title bar had
                // been pressed.
                ReleaseCapture();         //释放鼠标捕获
                SendMessage(this.Handle, WM_NCLBUTTONDOWN, HTCAPTION, 0);//向窗体发消息
            }
        }

        private void FrmBg_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Only left double-clicks in the top 80 pixels count. The handler reuses the maximize
            // button's click path, so the toggle and its image swap stay in one place.
            if (e.Button == MouseButtons.Left && e.Y < 80)
                this.BtnMinimizeMaximizeClose[1].PerformClick();
        }
    }
}
