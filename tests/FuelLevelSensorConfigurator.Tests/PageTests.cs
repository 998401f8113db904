/*
 * Checks the login page's start-up state and the custom title buttons of the login and boot-loader
 * pages, all on the UI thread from Ui.Run. Window behaviour is driven by raw window messages and
 * by rewriting the screen's private working area. The working area is put back before the drag
 * test.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace TelsaRia.Tests
{
    public class PageTests
    {
        [Fact]
        public void StartListsThePortsAndSelectsTheSavedOne()
        {
            using (new TestLine(false))
                Ui.Run(messages =>
                {
                    // The saved port is set before the page is created so that its start-up can
                    // select it.
                    Properties.Settings.Default.COM = TestLine.Port;
                    LoginPage login = new LoginPage();
                    login.Show();
                    // A condition that never holds just pumps messages for 300 ms, which lets the
                    // page finish loading.
                    Ui.Pump(() => false, 300);

                    Assert.Equal(TestLine.Port, Ui.Field<ComboBox>(login, "comBoxComPort").SelectedItem);
                    Assert.Equal("9600", Ui.Field<ComboBox>(login, "comBoxBaudRate").Text);
                    Assert.NotNull(login.Icon);
                    Assert.Empty(messages);
                });
        }

        [Fact]
        public void TitleButtonsMaximizeRestoreAndClose()
        {
            Ui.Run(messages =>
            {
                LoginPage login = new LoginPage();
                login.Show();
                ComponentButton[] loginButtons = login.BtnMinimizeMaximizeClose;
                Assert.Equal(login.Width, loginButtons[2].Right);
                // The minimize button sits 90 pixels in from the right edge and 2 pixels down, and
                // maximize is disabled on the login page.
                Assert.Equal(new Point(login.Width - 90, 2), loginButtons[0].Location);
                Assert.False(loginButtons[1].Enabled);

                BootLoaderPage page = new BootLoaderPage(false);
                page.Show();
                Size firstSize = page.Size;
                ComponentButton[] buttons = page.BtnMinimizeMaximizeClose;
                // With a panel along the top of the screen, maximize fills the working area below it.
                Screen screen = Screen.FromControl(page);
                Rectangle screenArea = screen.WorkingArea;
                // Moves the top of the working area down by 30 pixels, so the maximized bounds
                // differ from the full screen.
                Ui.SetField(screen, "workarea", Rectangle.FromLTRB(screenArea.Left, screenArea.Top + 30, screenArea.Right, screenArea.Bottom));
                buttons[1].PerformClick();
                Assert.Equal(Screen.GetWorkingArea(page), page.Bounds);
                Assert.Equal(page.Width, buttons[2].Right);
                // A left double-click in the title strip restores, as the window gets it: a
                // button-down of a double-click, then a button-up. A mouse-down starts a drag.
                IntPtr point = (IntPtr)((10 << 16) | 100);
                // The lParam packs x 100 in the low word and y 10 in the high word, a point inside
                // the title strip.
                Ui.Call(page, "WndProc", Message.Create(page.Handle, 0x203, (IntPtr)1, point));
                Ui.Call(page, "WndProc", Message.Create(page.Handle, 0x202, IntPtr.Zero, point));
                Assert.Equal(firstSize, page.Size);
                // Restores the screen's working area, since that screen object is also used by
                // later code in this run.
                Ui.SetField(screen, "workarea", screenArea);
                Ui.Call(page, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 100, 10, 0));

                buttons[2].PerformClick();
                // The close button disposes the page rather than only hiding it.
                Assert.True(page.IsDisposed);
                Assert.Empty(messages);
            });
        }
    }
}
