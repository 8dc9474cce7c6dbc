/*
 * Shows the whole card preview and sends the line colour from a colour picker to the shared card,
 * fetching the preview again after each change; Reset is public so callers can refresh it.
 */
using DialogForWPF;
using System.Windows;
using System.Windows.Controls;

namespace Raldelio
{
    /// <summary>
    /// Setting2Image.xaml の相互作用ロジック
    /// </summary>
	public partial class Setting2Image : Page
    {
        BaseCard bc;
        private bool textcolor = false;
        private bool textareacolor = false;
        public Setting2Image()
        {
            bc = MainWindow.card;

            InitializeComponent();

        }

        public void Reset()
        {
            card_image.Source = bc.returnCardImageSource();

        }

        private void ColorPickerButton_FocusableChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ColorPickerButton button = sender as ColorPickerButton;

            bc.setLineColor(button.CurrentColor.R, button.CurrentColor.G, button.CurrentColor.B);
            Reset();
        }
    }

    /// <summary>
    /// Wraps a single integer in a settable property.
    /// </summary>
    public struct RGBValue
    {
        public int Value { get; set; }
    }

}
