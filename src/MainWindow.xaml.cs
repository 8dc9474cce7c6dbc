/*
 * Acts as the navigation window and as the store of state shared between pages. Its static fields
 * hold the page instances and the card being edited, and pages read and replace these fields as
 * they open one another. The constructor prepares the card tables and loads dialog and program
 * settings and the default colours. It also disables refresh and back/forward navigation, then
 * shows MyTop. A left-button press starts a delayed window drag, and closing the window writes the
 * colour choices and other settings back.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Navigation;


namespace Raldelio
{
    /// <summary>
    /// MainWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class MainWindow : NavigationWindow
    {
        /// <summary>
        /// Shared page slots: a page stores each page it creates here, and later handlers read
        /// them. For example, CreateSettingS1 stores setting_t2 on one Next and reads its tags on
        /// the following Next.
        /// </summary>
        public static CreateSetting0 setting0_page;
        public static CreateSetting1 setting1_page;
        public static Setting1Inline1 setting1_inline1;
        public static Setting1Inline2 setting1_inline2;
        public static Setting1Inline3 setting1_inline3;
        public static Setting1Inline4 setting1_inline4;
        public static CreateSetting2 setting2_page;
        public static Setting2Image setting2_image;
        public static Setting2Base setting2_base;
        public static Setting2Trimming setting2_trimming;
        public static Setting2Status setting2_status;
        public static Setting2CreatedBy setting2_createdby;
        public static SelectTypePage select_type_page;
        public static Setting2Name setting2_name;
        public static Setting2Text setting2_text;
        public static SettingProgramPage setting_program_page;
        public static SettingT1 setting_t1;
        public static SettingT2 setting_t2;
        public static CreateSettingS1 setting_s_page;
        public static CreateSettingS2 setting_s2_page;
        public static PrintSelect print_select_page;
        public static Brush WindowBackground { get; set; }





        /// <summary>
        /// Typed dynamic so it can hold any card class: the pages assign it to the card class they
        /// edit, and SettingT1 sets members on it directly.
        /// </summary>
        public static dynamic card = new BaseCard();
        public static ForestList forests = new ForestList(true);


        public MainWindow()
        {
            InitializeComponent();
            // Runs before any page is shown, so the tables exist before the first page appears.
            CardDataBase.setTables();
            MouseLeftButtonDown += (sender, e) => SafeDragMoveCall(e);
            // Binding these commands to an empty handler marks them handled. Keys such as F5 or
            // Backspace and the mouse back/forward buttons therefore do not move the window
            // through its journal.
            CommandBindings.Add(new CommandBinding(NavigationCommands.Refresh, DoNothing));
            CommandBindings.Add(new CommandBinding(NavigationCommands.BrowseBack, DoNothing));
            CommandBindings.Add(new CommandBinding(NavigationCommands.BrowseForward, DoNothing));
            Application.Current.Resources["Brush1"] = new SolidColorBrush(Colors.DarkSlateGray);
            FileDialogController.ReadData();
            SettingProgramPage.Read();
            Raldelio.Title.settingDefaultColor();
            // MyTop's constructor reads the window bounds at this point and keeps them as its
            // restore values.
            Navigate(new MyTop());
        }

        // 最大化ウインドウ状態でのドラッグ移動対策
        private void SafeDragMoveCall(MouseEventArgs e)
        {
            // While MyTop has filled the work area, the window cannot be dragged.
            if (MyTop.MaxWindow) return;

            // The 100 ms delay lets a quick click finish without a drag. The continuation runs on
            // a pool thread, so the button check and DragMove are sent back to the UI thread.
            Task.Delay(100).ContinueWith(_ =>
            {
                Dispatcher.BeginInvoke((Action)(() => {
                    if (Mouse.LeftButton == MouseButtonState.Pressed)
                    {
                        DragMove();
                        // DragMove returns once the button is released. A MouseLeftButtonUp is
                        // then raised so that handlers waiting for the release still receive one.
                        var eventArg = new MouseButtonEventArgs(e.MouseDevice, e.Timestamp, MouseButton.Left);
                        eventArg.RoutedEvent = MouseLeftButtonUpEvent;
                        RaiseEvent(eventArg);
                    }
                }));
            });
        }

        private void DoNothing(object sender, ExecutedRoutedEventArgs e)
        {

        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Copies Title's current colour state into the user settings and saves them.
            // Program-page and file-dialog data are written after that.
            Properties.Settings.Default.ColorSelect = Raldelio.Title.ColorSelect;
            Properties.Settings.Default.ColorOpacity = Raldelio.Title.ColorToka;
            Properties.Settings.Default.ColorTheme = Raldelio.Title.ColorThemeToInt;
            Properties.Settings.Default.CustomColor1 = Raldelio.Title.getColor1Num();
            Properties.Settings.Default.CustomColor2 = Raldelio.Title.getColor2Num();
            Properties.Settings.Default.Save();
            SettingProgramPage.Save();
            FileDialogController.SaveData();
        }
    }
}
