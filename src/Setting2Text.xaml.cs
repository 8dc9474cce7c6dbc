/*
 * Edits the shared card's name and effect text, redrawing the card preview from MainWindow.card
 * after every change.
 */
using System.Windows;
using System.Windows.Controls;


namespace Raldelio
{
    /// <summary>
    /// Setting2Text.xaml の相互作用ロジック
    /// </summary>
    public partial class Setting2Text : Page
    {
        public Setting2Text()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Refreshes the preview from the card's current values without reading the text boxes.
        /// </summary>
        public void Reset()
        {
            setImage();
        }


        private void setImage()
        {
            Card_Image.Source = MainWindow.card.returnNameAndTextImageSource();
        }

        /// <summary>
        /// Every change writes the whole text to the card and rebuilds the preview image.
        /// </summary>
        private void CardName_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (CardName.Text != null)
            {
                MainWindow.card.Name = CardName.Text;
                setImage();
            }
        }

        private void CardText_TextChanged(object sender, TextChangedEventArgs e)
        {
            if(CardText.Text != null)
            {
                MainWindow.card.Effect = CardText.Text;
                setImage();
            }
        }
    }
}
