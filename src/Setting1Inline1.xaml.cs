/*
 * Fills FormCombo with the three card level constants, in LEVEL1, LEVEL2, LEVEL3 order, when the
 * page is constructed. On request it writes the combo's selected value to MainWindow.card.Form.
 * ResetAndReturn changes nothing and just returns the page.
 */
using System.Windows;
using System.Windows.Controls;
using System.Drawing.Imaging;

namespace Raldelio
{
    public partial class Setting1Inline1 : Page
    {

        public Setting1Inline1()
        {
            InitializeComponent();

            SettingFormCombo();
        }

        /// <summary>
        /// カード種類選択画面のコンボボックスの初期化
        /// </summary>
        public void SettingFormCombo()
        {
            string[] formType = { MoCard.LEVEL1, MoCard.LEVEL2, MoCard.LEVEL3 };
            foreach (string type in formType)
            {
                ComboBoxItem item = new ComboBoxItem();
                item.Content = type;
                FormCombo.Items.Add(item);
            }
        }

        /// <summary>
        /// ページに戻ってきたときに初期化処理を実行する
        /// </summary>
        public Setting1Inline1 ResetAndReturn()
        {
            return this;
        }

        /// <summary>
        /// Only delegates to settingCardForm.
        /// </summary>
        public void settingConfigration()
        {
            settingCardForm();
        }

        /// <summary>
        /// カードの種類を決定する
        /// </summary>
        public void settingCardForm()
        {
            // With nothing selected, SelectedValue is null and Form becomes null.
            MainWindow.card.Form = (string)FormCombo.SelectedValue;
        }
    }
}
