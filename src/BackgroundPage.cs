/*
 * Draws a borderless window with its own skin: a textured title strip and borders, a title icon,
 * the caption text, and three image buttons for minimize, maximize and close. The constructor
 * turns on double-buffered user painting and builds the buttons, and CreateParams asks for a
 * drop-shadow window class. The buttons are added to the form later, on load. Each button's array
 * index is stored in its Tag and decides what it does when clicked. Maximizing is done by hand:
 * the form is sized to the screen's working area, a second press restores the saved size and
 * location, and the middle button's images are swapped to match.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace TelsaRia
{
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.Demand, Name = "FullTrust")]
    public partial class BackgroundPage : Form
    {
        /// <summary>
        /// Each brush tiles its whole resource image. They are created once per form and disposed
        /// in Dispose.
        /// </summary>
        Brush titleMiddleBrush = new TextureBrush(Properties.Resources.TitleMiddle, new Rectangle(0, 0, Properties.Resources.TitleMiddle.Width, Properties.Resources.TitleMiddle.Height));
        Brush borderLeft = new TextureBrush(Properties.Resources.BorderLeft, new Rectangle(0, 0, Properties.Resources.BorderLeft.Width, Properties.Resources.BorderLeft.Height));
        Brush borderRight = new TextureBrush(Properties.Resources.BorderRight, new Rectangle(0, 0, Properties.Resources.BorderRight.Width, Properties.Resources.BorderRight.Height));
        Brush borderBottom = new TextureBrush(Properties.Resources.BorderBottom, new Rectangle(0, 0, Properties.Resources.BorderBottom.Width, Properties.Resources.BorderBottom.Height));

        /// <summary>
        /// Index 0 minimizes, 1 toggles maximize and 2 closes. The click handler,
        /// ChangeMaxMinButtonLocation and the double-click handler all rely on this order and on
        /// exactly three entries.
        /// </summary>
        public ComponentButton[] BtnMinimizeMaximizeClose = new ComponentButton[3];

        public const int WM_SYSCOMMAND = 274;
        public const int SC_MOVE = 61456;
        public const int HTCAPTION = 2;
        /// <summary>
        /// FrmBg_MouseDown sends WM_NCLBUTTONDOWN with HTCAPTION to start a window move.
        /// </summary>
        public const int WM_NCLBUTTONDOWN = 161;
        public const int HT_CAPTION = 2;

        /// <summary>
        /// These hold the restore target for the maximize toggle. Both are set on load, and
        /// normalPoint is also updated on mouse down.
        /// </summary>
        private Point normalPoint;
        private Size normalSize;
        #region Properties
        /// <summary>
        /// When false, OnPaint returns at once and skips both the skin and the base paint; Load
        /// sets it to true.
        /// </summary>
        public bool IsOnPaint { get; set; }

        /// <summary>
        /// Read by WndProc to choose the resize band: 5 pixels when true, 0 when false.
        /// </summary>
        public bool IsOnResize { get; set; }

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern int GetWindowLong(HandleRef hWnd, int nIndex);
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr SetWindowLong(HandleRef hWnd, int nIndex, int dwNewLong);

        /// <summary>
        /// Class-style bit that asks the system to draw a shadow under the window; CreateParams
        /// adds it.
        /// </summary>
        const int CS_DROPSHADOW = 0x20000;

        [DllImportAttribute("user32.dll")]
        public static extern bool ReleaseCapture();//如果函数执行成功，返回值不为零。如果函数执行失败，返回值为零。要得到更多的错误信息，请调用 GetLastError。
        [DllImportAttribute("user32.dll")]
        public static extern bool SendMessage(IntPtr hwnd, int wMsg, int wParam, int lParam);
        #endregion

        public BackgroundPage()
        {
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            // Runs after the styles are set and before the buttons are built. It wires the Load
            // handler that later adds the buttons to Controls.
            InitializeComponent();
            InitCustomWindowsControl();
            this.StartPosition = FormStartPosition.CenterScreen;
            this.DoubleBuffered = true;
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // ORing the bit keeps every class style the base class already set.
                cp.ClassStyle = cp.ClassStyle | CS_DROPSHADOW; return cp;
            }
        }

        #region Window Manager
        protected override void OnPaint(PaintEventArgs e)
        {
            if (!this.IsOnPaint)
                return;
            // Paints the BackColor background first, so the skin is layered over it.
            base.OnPaintBackground(e);
            Graphics g = e.Graphics;

            // The title strip is 28 pixels tall and spans the full width. The right and bottom
            // borders are drawn over it, and the left border is drawn last, so it covers the
            // corners it shares with the strip and the bottom border.
            g.FillRectangle(titleMiddleBrush, 0, 0, this.Width, 28);
            g.FillRectangle(borderRight, this.Width - Properties.Resources.BorderRight.Width, 0, Properties.Resources.BorderRight.Width, this.Height);
            g.FillRectangle(borderBottom, 0, this.Height - Properties.Resources.BorderBottom.Height, this.Width, Properties.Resources.BorderBottom.Height);
            g.FillRectangle(borderLeft, 0, 0, Properties.Resources.BorderLeft.Width, this.Height);
            // The icon sits at (8, 7) and the caption starts at x = 30, just to its right.
            g.DrawImage(Properties.Resources.TitleIcon, 8, 7, Properties.Resources.TitleIcon.Width, Properties.Resources.TitleIcon.Height);
            // The font and brush are created on every paint and disposed by the using blocks.
            using (Font font = new Font("Arial", 9, FontStyle.Bold))
            using (SolidBrush brush = new SolidBrush(Color.FromArgb(204, 204, 204)))
            {
                g.DrawString(this.Text, font, brush, 30, 7);
            }
            // Raises Paint after the skin is drawn, so handlers draw on top of it.
            base.OnPaint(e);
        }

        private void AddControlToWindows()
        {
            // Expects InitCustomWindowsControl to have filled every slot already.
            for (int i = 0; i < BtnMinimizeMaximizeClose.Length; i++)
                this.Controls.Add(BtnMinimizeMaximizeClose[i]);
        }

        private void InitCustomWindowsControl()
        {
            // With no system frame, all resizing and moving comes from WndProc and the mouse
            // handlers.
            this.FormBorderStyle = FormBorderStyle.None;
            this.AutoScroll = false;
            this.BackColor = Color.FromArgb(222, 222, 222);

            #region 创建标题栏最大化，最小化，关闭按钮

            for (int i = 0; i < BtnMinimizeMaximizeClose.Length; i++)
            {
                BtnMinimizeMaximizeClose[i] = new ComponentButton();
                // The click handler unboxes Tag as an int to decide the action.
                BtnMinimizeMaximizeClose[i].Tag = i;
                BtnMinimizeMaximizeClose[i].Text = i.ToString();
                BtnMinimizeMaximizeClose[i].Click += BtnMinimizeMaximizeClose_Click;
            }

            BtnMinimizeMaximizeClose[0].SetBmp(Properties.Resources.Minimize,
                Properties.Resources.MinimizeHover,
                Properties.Resources.MinimizeOnClick,
                Properties.Resources.Minimize.Width,
                Properties.Resources.Minimize.Height);

            BtnMinimizeMaximizeClose[1].SetBmp(Properties.Resources.Maximize,
                Properties.Resources.MaximizeHover,
                Properties.Resources.MaximizeOnclick,
                Properties.Resources.MaximizeHover.Width,
                Properties.Resources.MaximizeHover.Height);

            BtnMinimizeMaximizeClose[2].SetBmp(Properties.Resources.Close,
                Properties.Resources.CloseHover,
                Properties.Resources.CloseOnClick,
                Properties.Resources.Close.Width,
                Properties.Resources.Close.Height);
            #endregion
        }

        private void BackgroundPage_Resize(object sender, EventArgs e)
        {
            // Button placement is skipped while the form is minimized.
            if (this.WindowState == FormWindowState.Minimized)
                return;
            ChangeMaxMinButtonLocation();
        }

        private void ChangeMaxMinButtonLocation()
        {
            // The buttons are laid out so that the close button ends at the right edge. For
            // example, with a form 800 pixels wide and each button 30 wide, they land at x = 710,
            // 740 and 770, all at y = 2.
            this.BtnMinimizeMaximizeClose[0].Location = new Point(this.Width - (this.BtnMinimizeMaximizeClose[0].Width + this.BtnMinimizeMaximizeClose[1].Width + this.BtnMinimizeMaximizeClose[2].Width), 2);
            this.BtnMinimizeMaximizeClose[1].Location = new Point(this.BtnMinimizeMaximizeClose[0].Right, 2);
            this.BtnMinimizeMaximizeClose[2].Location = new Point(this.BtnMinimizeMaximizeClose[1].Right, 2);
        }

        private void BtnMinimizeMaximizeClose_Click(object sender, EventArgs e)
        {
            ComponentButton cb = (ComponentButton)sender;
            if (cb == null)
                return;
            // Tag was set to a boxed int in InitCustomWindowsControl, so the cast unboxes it; any
            // other Tag type would throw here.
            if ((int)cb.Tag == 0)
                this.WindowState = FormWindowState.Minimized;
            else if ((int)cb.Tag == 1)
            {
                SetMaxMinWindowSize();
            }
            else if ((int)cb.Tag == 2)
            {
                this.Close();
            }
        }

        public void SetMaxMinWindowSize()
        {
            // The working area leaves out the taskbar, so a maximized form does not cover it.
            Rectangle ca = Screen.GetWorkingArea(this);
            // The form counts as maximized only when its size exactly matches the working area,
            // since WindowState is never changed. A window the user sized to exactly that area by
            // hand is therefore restored on the next press.
            if (this.Width == ca.Width && this.Height == ca.Height)
            {
                this.Size = normalSize;
                this.Location = normalPoint;
                BtnMinimizeMaximizeClose[1].SetBmp(Properties.Resources.Maximize,
                    Properties.Resources.MaximizeHover,
                    Properties.Resources.MaximizeOnclick,
                    Properties.Resources.Maximize.Width,
                    Properties.Resources.Maximize.Height);
            }
            else
            {
                // Moves to the working area's origin. FrmBg_MouseDown skips saving a location that
                // has a 0 coordinate, so that point is not recorded as the restore location.
                this.Size = new Size(ca.Width, ca.Height);
                this.Location = ca.Location;
                BtnMinimizeMaximizeClose[1].SetBmp(Properties.Resources.MaximizeRs,
                    Properties.Resources.MaximizeRsHover,
                    Properties.Resources.MaximizeRsOnclick,
                    Properties.Resources.MaximizeRs.Width,
                    Properties.Resources.MaximizeRs.Height);
            }
        }
        #endregion
    }
}
