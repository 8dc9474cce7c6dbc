/*
 * A color swatch that opens a color dialog when the circle is clicked and shows the chosen color
 * in two circles. A separate button shows an "on" border. The panel flips its Focusable after an
 * accepted pick or a button press so that a parent like Pallet can react through a handler that
 * matches FocusableChanged.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Raldelio {
    /// <summary>
    /// ColorPanel.xaml の相互作用ロジック
    /// </summary>
    public partial class ColorPanel {
        public Color CurrentColor {
            get { return current_color; }
            set {
                current_color = value;
                setColor();
            }
        }

        /// <summary>
        /// Write-only; the stored text becomes the dialog's window title the next time the circle
        /// is clicked.
        /// </summary>
        public string DialogTitle {
            set {
                dialog_title = value;
            }
        }

        private Color current_color = Colors.White;

        private string dialog_title = "";

        public ColorPanel() {
            InitializeComponent();
            setColor();
        }

        /// <summary>
        /// Lets a parent hide this panel's on border when another control becomes active.
        /// </summary>
        public void OffButton() {
            Button_Border_On.Visibility = Visibility.Collapsed;
        }

        private void setColor() {
            Color_Circle.Background = new SolidColorBrush(current_color);
            Mini_Circle.Background = new SolidColorBrush(current_color);
        }

        private void Click_Color_Circle(object sender, MouseButtonEventArgs e) {
            ColorDialogForWPF.ColorDialog dialog = SettingDialog.CreateColorDialog();

            dialog.OwnerWindow = Window.GetWindow(this);
            dialog.SelectedColor = current_color;
            dialog.WindowTitle = dialog_title;
            var result = dialog.ShowDialog();
            // Only an accepted dialog changes the color and raises the signal; cancelling leaves
            // both untouched.
            if (result == true) {
                // OKが押されたときの処理
                CurrentColor = dialog.SelectedColor;
                Focusable = !Focusable;
            }
        }

        /// <summary>
        /// Shows the on border, then flips Focusable to tell the parent this panel was pressed.
        /// </summary>
        private void Click_Button(object sender, RoutedEventArgs e) {
            Button_Border_On.Visibility = Visibility.Visible;

            Focusable = !Focusable;
        }
    }
}
