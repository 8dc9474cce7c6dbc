/*
 * Runs the first step of card creation. The constructor maps an integer type code to a card class,
 * stores a new card in the shared MainWindow.card and shows a SettingT1 page in the inner frame.
 * Next swaps that page for a SettingT2 page built from the tags chosen on SettingT1. A second Next
 * copies the final tags onto the card and opens a new CreateSettingS2 editor. Back undoes one
 * step, and page_num tracks which step is showing.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Navigation;

namespace Raldelio
{
    /// <summary>
    /// CreateSettingS1.xaml の相互作用ロジック
    /// </summary>
    public partial class CreateSettingS1 : Page
    {
        /// <summary>
        /// Step counter: 0 while the SettingT1 step is showing, and 1 after Next has moved to
        /// SettingT2.
        /// </summary>
        public int page_num;
        public int page_type;
        public List<Tag> tags;
        public CreateSettingS1(int card_type)
        {
            InitializeComponent();
            page_type = card_type;
            settingLabel(card_type);
            page_num = 0;
            tags = new List<Tag>();
        }

        /// <summary>
        /// Each listed code replaces both MainWindow.card and MainWindow.setting_t1 with new
        /// objects, so calling this again discards anything chosen so far. For example, code 1
        /// gives the label 道具, a TypeDoguCard and SettingT1("DOGU"). A code that is not listed
        /// falls to default and leaves the label, card and frame unchanged.
        /// </summary>
        public void settingLabel(int card_type)
        {
            switch (card_type)
            {
                case 0:
                    SettingName.Content = "技";
                    MainWindow.card = new TypeWazaCard();
                    MainWindow.setting_t1 = new SettingT1("WAZA");
                    inlineFrame.Navigate(MainWindow.setting_t1);
                    break;
                case 1:
                    SettingName.Content = "道具";
                    MainWindow.card = new TypeDoguCard();
                    MainWindow.setting_t1 = new SettingT1("DOGU");
                    inlineFrame.Navigate(MainWindow.setting_t1);
                    break;
                case 2:
                    SettingName.Content = "装備";
                    MainWindow.card = new TypeSobiCard();
                    MainWindow.setting_t1 = new SettingT1("SOBI");
                    inlineFrame.Navigate(MainWindow.setting_t1);
                    break;
                case 3:
                    SettingName.Content = "生起";
                    MainWindow.card = new TypeSeikiCard();
                    MainWindow.setting_t1 = new SettingT1("SEIKI");
                    inlineFrame.Navigate(MainWindow.setting_t1);
                    break;
                case 6:
                    SettingName.Content = "環境";
                    MainWindow.card = new TypeKankyoCard();
                    MainWindow.setting_t1 = new SettingT1("KANKYO");
                    inlineFrame.Navigate(MainWindow.setting_t1);
                    break;
                case 8:
                    SettingName.Content = "スキル";
                    MainWindow.card = new TypeSkillCard();
                    MainWindow.setting_t1 = new SettingT1("CHARA");
                    inlineFrame.Navigate(MainWindow.setting_t1);
                    break;
                case 9:
                    // The player card has no element to pick, so it gets no SettingT1 page.
                    SettingName.Content = "自分";
                    MainWindow.card = new MyCard();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// On step 0 this leaves for the type-selection page. On step 1 it rebuilds step 0 through
        /// settingLabel, so the tag choices are reset along with a fresh card.
        /// </summary>
        public void Click_Back(object sender, RoutedEventArgs e)
        {
            if (page_num == 0)
            {
                //一ページ目

                this.NavigationService.Navigate(MainWindow.select_type_page);

            }
            else
            {
                settingLabel(page_type);
            }
            // The counter drops by one in both branches.
            page_num--;
        }

        public void Click_Next(object sender, RoutedEventArgs e)
        {
            if (page_num == 0)
            {
                // Type 9 skips tag selection and goes straight to the editor with the MyCard that
                // settingLabel made.
                if (page_type != 9)
                {
                    // Reads the tags from SettingT1 at the moment Next is pressed, so SettingT2
                    // starts from whatever is selected then.
                    tags = MainWindow.setting_t1.tags;
                    MainWindow.setting_t2 = new SettingT2(tags);
                    inlineFrame.Navigate(MainWindow.setting_t2);
                    page_num++;
                    // Returning here keeps this page open on step 1 and skips the editor
                    // navigation below.
                    return;
                }
                else
                {
                    MainWindow.setting_s2_page = new CreateSettingS2();
                    this.NavigationService.Navigate(MainWindow.setting_s2_page.ResetAndReturn());

                }
            }
            else
            {
                ((dynamic)MainWindow.card).setTags(MainWindow.setting_t2.getCardTags());
                // A new editor is built each time so that its constructor captures the current
                // MainWindow.card. ResetAndReturn then clears the card's status and returns the
                // page to navigate to.
                MainWindow.setting_s2_page = new CreateSettingS2();
                this.NavigationService.Navigate(MainWindow.setting_s2_page.ResetAndReturn());
            }
        }


    }
}
