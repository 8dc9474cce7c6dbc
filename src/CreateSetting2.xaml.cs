/*
 * Hosts the card design step, in which six editing subpages held in MainWindow's shared fields are
 * shown in inlineFrame2. Each toolbar handler re-initialises its subpage before navigating to it.
 * ResetAndReturn chooses between a full reset and a reset that keeps the card image, and it
 * records the choice in open_flag so that Back knows whether to return to setting0_page or
 * setting1_page. Save checks the card held in mo, asks for a .png path, writes the image and then
 * the chunk data to that path, and finally offers to open a new Title page.
 */
using System.Windows;
using System.Windows.Controls;

namespace Raldelio
{
    public partial class CreateSetting2 : Page
    {
        /// 開いた時に全て初期化してスタートするかどうか
        bool open_flag;
        MoCard mo = new MoCard();

        public CreateSetting2()
        {
            InitializeComponent();

            // All subpages exist right after construction; ResetAndReturn may then replace some or
            // all of them.
            MainWindow.setting2_image = new Setting2Image();
            MainWindow.setting2_base = new Setting2Base();
            MainWindow.setting2_trimming = new Setting2Trimming();
            MainWindow.setting2_status = new Setting2Status();
            MainWindow.setting2_createdby = new Setting2CreatedBy();

            mo = MainWindow.card;
        }

        /// <summary>
        /// 表示後処理
        /// </summary>
        public CreateSetting2 ResetAndReturn(bool flag = false)
        {
            open_flag = flag;
            // With flag true, the card's status flag is set and its image is cleared, and of the
            // subpages only the status page is rebuilt. With flag false, the card's status is
            // reset and every subpage except the name page is rebuilt here.
            if (flag)
            {
                /* 完全リセット ステータスの廃止に伴い簡易化 */
                mo.CardStatus = true;
                mo.resetImage();

                MainWindow.setting2_status = new Setting2Status();
                MainWindow.setting2_status.Reset();
            }
            else
            {
                /* 自作した画像を再利用するための設定 */
                mo.resetStatus();

                MainWindow.setting2_image = new Setting2Image();
                MainWindow.setting2_base = new Setting2Base();
                MainWindow.setting2_trimming = new Setting2Trimming();
                MainWindow.setting2_status = new Setting2Status();
                MainWindow.setting2_createdby = new Setting2CreatedBy();

                MainWindow.setting2_status.Reset();
            }

            // The name page is rebuilt on both paths, and then the image page is reset and shown
            // first.
            MainWindow.setting2_name = new Setting2Name();

            MainWindow.setting2_image.Reset();
            inlineFrame2.Navigate(MainWindow.setting2_image);

            return this;
        }

        /// <summary>
        /// 「戻る」ボタンクリック時
        /// </summary>
        private void Click_Back(object sender, RoutedEventArgs e)
        {
            var md = new DialogForWPF.MessageDialog(DialogForWPF.ButtonType.YESNO, Raldelio.Title.Color2, Raldelio.Title.Color1, Raldelio.Title.Opacity);
            md.WindowTitle = "確認";
            md.ContentText = "戻ると編集内容は初期化されます それでも戻りますか？";
            md.OwnerWindow = Application.Current.MainWindow;
            md.Relative = true;
            var result = md.ShowDialog();
            // Leaves only when the dialog returns true and its result is RIGHT; any other outcome
            // keeps this page and its edits.
            if (result == true && md.Result == DialogForWPF.WindowResult.RIGHT)
            {
                /* 完全リセットし、カード作成退出時に使用する遷移先を変更する */
                if (open_flag)
                {
                    NavigationService.Navigate(MainWindow.setting0_page);
                }
                else
                {
                    NavigationService.Navigate(MainWindow.setting1_page);
                }
            }
        }

        /// <summary>
        /// 「画像登録」ボタンクリック時
        /// </summary>
        private void Click_Image(object sender, RoutedEventArgs e)
        {
            MainWindow.setting2_image.Reset();
            inlineFrame2.Navigate(MainWindow.setting2_image);
        }

        /// <summary>
        /// 「ベース」ボタンクリック時
        /// </summary>
        private void Click_Base(object sender, RoutedEventArgs e)
        {
            MainWindow.setting2_base.ResetImage2();
            inlineFrame2.Navigate(MainWindow.setting2_base);
        }

        /// <summary>
        /// 「トリミング」ボタンクリック時
        /// </summary>
        private void Click_Trimming(object sender, RoutedEventArgs e)
        {
            MainWindow.setting2_trimming.Reset();
            inlineFrame2.Navigate(MainWindow.setting2_trimming);
        }

        /// <summary>
        /// 「値設定」ボタンクリック時
        /// </summary>
        private void Click_Status(object sender, RoutedEventArgs e)
        {
            // Unlike the other buttons, this handler calls setComboIndex instead of Reset before
            // showing the page.
            MainWindow.setting2_status.setComboIndex();
            inlineFrame2.Navigate(MainWindow.setting2_status);
        }

        /// <summary>
        /// 「使用者」ボタンクリック時
        /// </summary>
        private void Click_CreatedBy(object sender, RoutedEventArgs e)
        {
            MainWindow.setting2_createdby.Reset();
            inlineFrame2.Navigate(MainWindow.setting2_createdby);
        }

        /// <summary>
        /// 「保存する」クリック時
        /// </summary>
        private void Click_Save(object sender, RoutedEventArgs e)
        {
            // The checks run in this order, and each failure shows a notice and returns before the
            // file dialog opens: first a false CardStatus, then a null or empty Name. A name made
            // only of spaces passes.
            if(!mo.CardStatus)
            {
                SettingDialog.ShowMessageDialog("注意", "値設定が正しくありません");
                return;
            }

            if(mo.Name==""||mo.Name==null)
            {
                SettingDialog.ShowMessageDialog("注意", "名前が入力されていません");
                return;
            }

            var fd = new FileDialogController(DialogForWPF.FileDialogMode.SaveFile, "カードを保存");
            fd.AddUsualPath(DialogForWPF.SpecialFolder.DesktopPath, DialogForWPF.SpecialFolder.DocmentsPath, DialogForWPF.SpecialFolder.PicturesPath);
            // Only the png type is offered.
            fd.AddExtensions(("png", ".png"));

            if (fd.SelectPath())
            {
                // The first selected path is used.
                var selectedPath = fd.SelectedPaths[0];
                try
                {
                    // The image is written before Chunk.Add receives the same path together with
                    // the card's chunk data.
                    mo.saveImage(selectedPath);

                    var data = mo.getChunkData();
                    Chunk.Add(selectedPath, data);

                    SettingDialog.ShowMessageDialog("通知", string.Format("\"{0}\"にカードが保存されました", selectedPath));

                }
                catch
                {
                    // An exception from either step is caught here, so the return prompt below
                    // still appears.
                    SettingDialog.ShowMessageDialog("エラー", string.Format("カードの保存に失敗しました", selectedPath));
                }

                // Asked after success and failure alike; answering yes navigates to a newly built
                // Title page.
                var md = new DialogForWPF.MessageDialog(DialogForWPF.ButtonType.YESNO, Raldelio.Title.Color2, Raldelio.Title.Color1, Raldelio.Title.Opacity);
                md.WindowTitle = "確認";
                md.ContentText = "タイトル画面に戻りますか？";
                md.OwnerWindow = Application.Current.MainWindow;
                md.Relative = true;
                var result = md.ShowDialog();
                if (result == true && md.Result == DialogForWPF.WindowResult.RIGHT)
                {
                    NavigationService.Navigate(new Title());
                }
            }
        }

        /// <summary>
        /// 「名前」ボタンクリック時
        /// </summary>
        private void Click_Name(object sender, RoutedEventArgs e)
        {
            // Resets the name subpage that ResetAndReturn created, then shows it.
            MainWindow.setting2_name.Reset();
            inlineFrame2.Navigate(MainWindow.setting2_name);
        }
    }
}
