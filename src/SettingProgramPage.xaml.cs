/*
 * Shows and edits the program settings: the database path, a stored text value (syomei), the
 * theme, the colour and two custom colours, a transparency flag and the file dialogs' safe mode.
 * Most controls write straight through to static members of Title, CardDataBase and
 * FileDialogController when changed. The change*DropDown methods read those members back to set
 * each combo's selection. syomei is kept in a static field, so Save and Read can persist it
 * through application settings without a page instance.
 */
using Microsoft.Win32;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DialogForWPF;

namespace Raldelio {
    /// <summary>
    /// SettingProgramPage.xaml の相互作用ロジック
    /// </summary>
    public partial class SettingProgramPage : Page {

        /// <summary>
        /// Read-only view of the text typed in SyomeiText; it is set by SyomeiChanged and by Read.
        /// </summary>
        public static string Syomei { get { return syomei;} }
        private static string syomei = "";

        /// <summary>
        /// Fills every control from the current static settings.
        /// </summary>
        public SettingProgramPage() {
            InitializeComponent();
            SettingLabel();
            SettingStatus();
            SafeCheck.IsChecked = FileDialogController.SafeMode;
        }

        public void SettingLabel() {
            PathLabel.Text = CardDataBase.DBPath;

        }

        /// <summary>
        /// Item sources are assigned before the change*DropDown calls, because the selections set
        /// there must match items already in each combo.
        /// </summary>
        public void SettingStatus() {
            SyomeiText.Text = syomei;
            ThemeCombo.ItemsSource = Enum.GetNames(typeof(Title.THEME));
            ColorCombo.ItemsSource = Raldelio.Title.getColorsStr();
            OpacityCheck.IsChecked = Raldelio.Title.ColorToka;
            Color1Combo.ItemsSource = Raldelio.Title.custom_colors;
            Color2Combo.ItemsSource = Raldelio.Title.custom_colors;
            changeThemeDropDown();
            changeColorDropDown();
            changeColor1DropDown();
            changeColor2DropDown();
        }

        private void Back_Page(object sender, RoutedEventArgs e) {
            NavigationService.Navigate(new Title());
        }

        /// <summary>
        /// After a new database file is chosen, MainWindow.forests is rebuilt as new
        /// ForestList(true) and the path label is refreshed.
        /// </summary>
        private void Setting_DB(object sender, RoutedEventArgs e) {
            FileDialogController fc = new FileDialogController(FileDialogMode.OpenFile,"データベースを選ぶ");
            fc.AddUsualPath(SpecialFolder.DesktopPath, SpecialFolder.DocmentsPath);
            fc.AddExtensions(("sqlite3", ".sqlite3"));
            if (fc.SelectPath()) {
                CardDataBase.DBPath = fc.SelectedPaths[0];
                MainWindow.forests = new ForestList(true);
                SettingLabel();
            }
        }

        private void OpacityCheck_Checked(object sender, RoutedEventArgs e) {
            Raldelio.Title.ColorToka = true;
        }

        private void OpacityCheck_Unchecked(object sender, RoutedEventArgs e) {
            Raldelio.Title.ColorToka = false;
        }

        /// <summary>
        /// Flips the checkbox, treating an unset (null) state as checked so it becomes unchecked.
        /// Setting IsChecked raises the Checked or Unchecked handler, which writes Title.ColorToka.
        /// </summary>
        public void reveseChecked() {
            OpacityCheck.IsChecked = !(OpacityCheck.IsChecked ?? true);
        }

        /// <summary>
        /// Re-selects the current theme and then both custom-colour combos, whose selections are
        /// read back from Title.
        /// </summary>
        public void changeThemeDropDown() {
            ThemeCombo.SelectedItem = Raldelio.Title.ColorTheme.ToString();
            changeColor1DropDown();
            changeColor2DropDown();
        }

        public void changeColorDropDown() {
            ColorCombo.SelectedItem = Raldelio.Title.getColorStr();
            changeColor1DropDown();
            changeColor2DropDown();
        }

        public void changeColor1DropDown() {
            Color1Combo.SelectedIndex = Raldelio.Title.getColor1Num();
        }

        public void changeColor2DropDown() {
            Color2Combo.SelectedIndex = Raldelio.Title.getColor2Num();
        }

        private void ThemeCombo_DropDownClosed(object sender, EventArgs e) {
            Title.THEME tone;
            // An empty selection falls back to "NORMAL"; if parsing fails, tone keeps the enum's
            // default value, and that value is applied.
            Enum.TryParse( ThemeCombo.SelectedItem !=null?ThemeCombo.SelectedItem.ToString():"NORMAL",out tone);
            Raldelio.Title.ColorTheme = tone;
        }

        private void ColorCombo_DropDownClosed(object sender, EventArgs e) {
            Raldelio.Title.setColor(ColorCombo.SelectedItem !=null?ColorCombo.SelectedItem.ToString():"");
        }

        private void Color1Combo_DropDownClosed(object sender, EventArgs e) {
            setCustom();
        }

        private void Color2Combo_DropDownClosed(object sender, EventArgs e) {
            setCustom();
        }

        /// <summary>
        /// Applies whichever custom colours are selected: both together through setCustomColor, or
        /// just one through setColor1 or setColor2. With neither selected, nothing changes.
        /// </summary>
        private void setCustom() {
            if(Color1Combo.SelectedItem != null) {
                Title.COLOR color1 = (Title.COLOR)Color1Combo.SelectedItem;
                if(Color2Combo.SelectedItem !=null) {
                    Title.COLOR color2 = (Title.COLOR)Color2Combo.SelectedItem;
                    Raldelio.Title.setCustomColor(color1, color2);
                } else {
                    Raldelio.Title.setColor1(color1);
                }
            } else if(Color2Combo.SelectedItem != null) {
                Raldelio.Title.setColor2((Title.COLOR)Color2Combo.SelectedItem);
            }
        }

        private void Details_Visible_Change(object sender, RoutedEventArgs e) {
            if (DetailsGrid.Visibility == Visibility.Collapsed) {
                DetailsGrid.Visibility = Visibility.Visible;
            } else {
                DetailsGrid.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Swaps the two combo selections and applies the swapped pair through setCustom.
        /// </summary>
        private void Reverse_Color(object sender, RoutedEventArgs e) {
            Title.COLOR color1 = (Title.COLOR)Color1Combo.SelectedItem;
            Title.COLOR color2 = (Title.COLOR)Color2Combo.SelectedItem;
            Color1Combo.SelectedItem = color2;
            Color2Combo.SelectedItem = color1;
            setCustom();
        }

        private void ShowPass(object sender, MouseButtonEventArgs e) {
            SettingDialog.ShowMessageDialog("使用データベース",PathLabel.Text);
        }

        /// <summary>
        /// Moves the caret to the end and scrolls so the end of a long path stays visible.
        /// </summary>
        private void DBChanged(object sender, TextChangedEventArgs e) {
            PathLabel.CaretIndex = PathLabel.Text.Length;
            Rect p = PathLabel.GetRectFromCharacterIndex(PathLabel.CaretIndex);
            PathLabel.ScrollToHorizontalOffset(p.Right);
        }
        /// <summary>
        /// Updates the static value on every keystroke; it is only persisted when Save is called.
        /// </summary>
        private void SyomeiChanged(object sender, TextChangedEventArgs e) {
            syomei = SyomeiText.Text;
        }
        public static void Save() {
            Properties.Settings.Default.Syomei = syomei;
            Properties.Settings.Default.Save();
        }

        public static void Read() {
            syomei = Properties.Settings.Default.Syomei;
        }

        private void SafeChecked(object sender, RoutedEventArgs e) {
            // An indeterminate (null) check state counts as off.
            FileDialogController.SafeMode = SafeCheck.IsChecked == true;
        }
    }
}
