/*
 * A button that opens a color dialog titled with MyText and keeps the accepted color. On OK it
 * paints the Preview background, stores the color and flips Focusable so that a parent can detect
 * the change. The CurrentColor setter only stores the value and does not repaint Preview.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Raldelio {
    /// <summary>
    /// ColorPickerButton.xaml の相互作用ロジック
    /// </summary>
    public partial class ColorPickerButton {
        public static readonly DependencyProperty MyTextProperty = DependencyProperty.Register(
        nameof(MyText), typeof(string), typeof(ColorPickerButton), new PropertyMetadata(string.Empty));

        public Color CurrentColor {
            get { return current_color; }
            set {
                current_color = value;
            }
        }

        public string MyText {
            get { return (string)GetValue(MyTextProperty); }
            set { SetValue(MyTextProperty, value); }
        }

        private Color current_color = Colors.White;

        public ColorPickerButton() {
            InitializeComponent();
            // White here matches the default current_color, so preview and value agree before the
            // first pick.
            Preview.Background = new SolidColorBrush(Colors.White);
        }

        // ダイアログの起動処理
        private void Click_ColorPickerButton(object sender, RoutedEventArgs e) {
            ColorDialogForWPF.ColorDialog dialog = SettingDialog.CreateColorDialog();

            dialog.SelectedColor = current_color;
            // MyText is used as the dialog title; it is an empty string unless it has been set or
            // bound.
            dialog.WindowTitle = MyText;
            var result = dialog.ShowDialog();
            
            
            // A cancelled or closed dialog returns false or null, and the preview and color stay
            // as they were.
            if (result == true) {
                // OKが押されたときの処理
                Preview.Background = new SolidColorBrush(dialog.SelectedColor);
                current_color = dialog.SelectedColor;
                Focusable = !Focusable;
            }
        }
    }
}
