/*
 * Serves as the outer page of the window: it holds the title-bar buttons and shows the Title page
 * in an inner frame. It manages its own maximized state through the static MaxWindow flag and
 * saved left, top, width and height values. BeMaxWindow toggles between the work area and those
 * saved bounds. MainWindow reads the flag to block dragging while the window fills the screen. The
 * colour, theme and opacity buttons change Title's settings and update the matching controls on
 * SettingProgramPage.
 */
using System.Windows;
using System.Windows.Controls;

namespace Raldelio
{
    /// <summary>
    /// MyTop.xaml の相互作用ロジック
    /// </summary>
    public partial class MyTop : Page
    {
        /// <summary>
        /// Static so that MainWindow.SafeDragMoveCall can read it; it is set only by this class.
        /// </summary>
        public static bool MaxWindow;
        double CurrentLeft;
        double CurrentTop;
        double CurrentWidth;
        double CurrentHeight;
        public MyTop()
        {
            InitializeComponent();
            inlineFrame.Navigate(new Title());
            // Captured at construction so that the restore paths have bounds even if the window
            // was never maximized here.
            CurrentLeft = Application.Current.MainWindow.Left;
            CurrentTop = Application.Current.MainWindow.Top;
            CurrentWidth = Application.Current.MainWindow.Width;
            CurrentHeight = Application.Current.MainWindow.Height;
        }

        private void CloseWindow(object sender, RoutedEventArgs e)
        {
            DialogForWPF.MessageDialog dialog = new DialogForWPF.MessageDialog(DialogForWPF.ButtonType.YESNO, Raldelio.Title.Color2, Raldelio.Title.Color1, Raldelio.Title.Opacity);
            dialog.WindowTitle = "確認";
            dialog.ContentText = "アプリケーションを終了しますか？";
            dialog.OwnerWindow = Application.Current.MainWindow;
            dialog.Relative = true;
            if (dialog.ShowDialog() == true && dialog.Result == DialogForWPF.WindowResult.RIGHT)
            {
                Application.Current.MainWindow.Close();
            }
        }

        /// <summary>
        /// Saves the bounds just before filling the work area and restores them on the next press.
        /// For example, a 900×600 window at (100, 50) returns there. Resizing is disabled while the
        /// window fills the work area.
        /// </summary>
        private void BeMaxWindow(object sender, RoutedEventArgs e)
        {
            if (MaxWindow)
            {
                Application.Current.MainWindow.Width = CurrentWidth;
                Application.Current.MainWindow.Height = CurrentHeight;
                Application.Current.MainWindow.Left = CurrentLeft;
                Application.Current.MainWindow.Top = CurrentTop;
                Application.Current.MainWindow.ResizeMode = ResizeMode.CanResizeWithGrip;
                MaxWindow = false;
            }
            else
            {
                CurrentLeft = Application.Current.MainWindow.Left;
                CurrentTop = Application.Current.MainWindow.Top;
                CurrentWidth = Application.Current.MainWindow.Width;
                CurrentHeight = Application.Current.MainWindow.Height;
                // The work area excludes the taskbar.
                Application.Current.MainWindow.Width = SystemParameters.WorkArea.Width;
                Application.Current.MainWindow.Height = SystemParameters.WorkArea.Height;
                Application.Current.MainWindow.Left = 0;
                Application.Current.MainWindow.Top = 0;
                Application.Current.MainWindow.ResizeMode = ResizeMode.NoResize;
                MaxWindow = true;
            }
        }

        private void HideWindow(object sender, RoutedEventArgs e)
        {
            Application.Current.MainWindow.WindowState = WindowState.Minimized;
        }

        private void Color_Change(object sender, RoutedEventArgs e)
        {
            Raldelio.Title.ChangeColor();
            // Needs MainWindow.setting_program_page to be set already; the dropdown is updated
            // after Title changes its colour.
            MainWindow.setting_program_page.changeColorDropDown();
        }

        private void Theme_Change(object sender, RoutedEventArgs e)
        {
            Raldelio.Title.ChangeTheme();
            MainWindow.setting_program_page.changeThemeDropDown();
        }

        private void Opacity_Change(object sender, RoutedEventArgs e)
        {
            // The checkbox is flipped before Title changes its opacity.
            MainWindow.setting_program_page.reveseChecked();
            Raldelio.Title.ChangeToka();
        }

        private void ReturnOriginalWindow(object sender, RoutedEventArgs e)
        {
            // Always resets the size to 900×600. Position is restored only when the system
            // WindowState is Maximized, which is separate from MaxWindow. Clearing MaxWindow
            // allows dragging again.
            Application.Current.MainWindow.Width = 900;
            Application.Current.MainWindow.Height = 600;
            if (Application.Current.MainWindow.WindowState == WindowState.Maximized)
            {
                Application.Current.MainWindow.Left = CurrentLeft;
                Application.Current.MainWindow.Top = CurrentTop;
                Application.Current.MainWindow.WindowState = WindowState.Normal;                
            }
            Application.Current.MainWindow.ResizeMode = ResizeMode.CanResizeWithGrip;
            MaxWindow = false;
        }
    }
}
