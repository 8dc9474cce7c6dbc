/*
 * Lets the user set the creator name and its colour on the shared card from MainWindow.card,
 * fetching the created-by preview from the card after every change; the name box starts with
 * SettingProgramPage.Syomei.
 */
using DialogForWPF;
using System.Windows;
using System.Windows.Controls;

namespace Raldelio
{
    /// <summary>
    /// Setting2CreatedBy.xaml の相互作用ロジック
    /// </summary>
	public partial class Setting2CreatedBy : Page
    {
        BaseCard bc;
        public Setting2CreatedBy()
        {
            bc = MainWindow.card;

            InitializeComponent();
            bc = MainWindow.card;
            // Setting Text can raise TextChanged, whose handler writes into bc, so bc has to be
            // assigned before this line.
            CreatorName.Text = SettingProgramPage.Syomei;
        }

        public void Reset()
        {
            setImage();
        }

        private void setImage()
        {
            created_image.Source = bc.returnCreatedImageSource();
        }

        private void CreatorName_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (CreatorName.Text == null)
            {
                return;
            }
            bc.UserName = CreatorName.Text;
            setImage();

        }

        private void ColorPickerButton_FocusableChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ColorPickerButton button = sender as ColorPickerButton;

            bc.setCreatedColor(button.CurrentColor.R, button.CurrentColor.G, button.CurrentColor.B);
            setImage();
        }


    }
}
