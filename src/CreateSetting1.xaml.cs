/*
 * Steps through three stages inside inlineFrame, with select_page holding the stage. Stage 0 shows
 * setting1_inline2, stage 1 shows setting1_inline3 and stage 2 shows setting1_inline4, and all
 * three pages are read from and stored in MainWindow's shared fields. Next builds the following
 * inline page anew before showing it, and from stage 2 it builds a CreateSetting2 and leaves. Back
 * shows the previous inline page, or from stage 0 returns to setting0_page, and after every move
 * the heading label is rewritten from select_page.
 */
using System.Windows;
using System.Windows.Controls;
using System.Drawing.Imaging;

namespace Raldelio
{
    public partial class CreateSetting1 : Page
    {
        /// <summary>
        /// Current stage, kept within 0..2 by the checks in Click_Next and Click_Back.
        /// </summary>
        int select_page;

        public CreateSetting1()
        {
            InitializeComponent();

            inlineFrame.Navigate(MainWindow.setting1_inline2);
        }

        /// <summary>
        /// ページに戻ってきたときに初期化処理を実行する
        /// </summary>
        public CreateSetting1 ResetAndReturn()
        {
            // Goes back to stage 0 with a new Setting1Inline2, so earlier choices on that page are
            // dropped; returning this lets the caller pass the result straight to Navigate.
            select_page = 0;

            MainWindow.setting1_inline2 = new Setting1Inline2();
            inlineFrame.Navigate(MainWindow.setting1_inline2);

            return this;
        }

        /// <summary>
        /// 各種ページの設定名を変更する
        /// </summary>
        private void ChangeSettingName()
        {
            // Shows the stage one-based: select_page 0 gives 設定1 and select_page 2 gives 設定3.
            SettingName.Content = "設定" + (select_page + 1);
        }

        /// <summary>
        /// 戻るボタンクリック時
        /// </summary>
        private void Click_Back(object sender, RoutedEventArgs e)
        {
            if (select_page == 0)
            {
                /* カード種類指定画面に戻る */
                NavigationService.Navigate(MainWindow.setting0_page);
            }
            else
            {
                /* ボタンが押されたページに応じてページ遷移処理を行う */
                switch (select_page)
                {
                    case 1:
                        /* 木選択画面に移行する */
                        inlineFrame.Navigate(MainWindow.setting1_inline2);
                        break;

                    case 2:
                        /* ノード選択画面に移行する */
                        inlineFrame.Navigate(MainWindow.setting1_inline3);
                        break;
                        
                    default:
                        break; 
                }

                // The decrement comes after the switch, so from stage 2 the node page is shown and
                // the stage becomes 1.
                select_page--;
            }
            ChangeSettingName();
        }

        /// <summary>
        /// 次へボタンクリック時
        /// </summary>
        private void Click_Next(object sender, RoutedEventArgs e)
        {
            if (select_page == 2)
            {
                /* デザイン製作画面側に移行する */
                MainWindow.setting2_page = new CreateSetting2();
                // A new CreateSetting2 is built on every pass and opened with ResetAndReturn's
                // default flag; select_page is left at 2.
                NavigationService.Navigate(MainWindow.setting2_page.ResetAndReturn());
            }
            else
            {
                /* ボタンが押されたページに応じてページ遷移処理を行う */
                switch (select_page)
                {
                    case 0:
                        /* ノード選択画面に移行する */
                        MainWindow.setting1_inline2.endTask();
                        MainWindow.setting1_inline3 = new Setting1Inline3();
                        MainWindow.setting1_inline3.setThis();
                        inlineFrame.Navigate(MainWindow.setting1_inline3);
                        break;

                    case 1:
                        /* スーパーノード選択画面に移行する */
                        MainWindow.setting1_inline4 = new Setting1Inline4();
                        inlineFrame.Navigate(MainWindow.setting1_inline4);
                        MainWindow.setting1_inline4.setPage();
                        break;

                    default:
                        break;

                }

                select_page++;
            }

            ChangeSettingName();
        }
    }
}
