/*
 * Edits and saves the card held in MainWindow.card. The constructor captures that card as a
 * BaseCard. ResetAndReturn clears the card's status, replaces the shared sub-pages and shows the
 * image page in the inner frame. Each menu button resets one of those shared sub-pages and shows
 * it. Save writes a PNG, adds the card's chunk bytes to the same file and offers a return to the
 * title screen. Back asks for confirmation before going to the stored CreateSettingS1 page.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace Raldelio
{
    /// <summary>
    /// CreateSettings2.xaml の相互作用ロジック
    /// </summary>
    public partial class CreateSettingS2 : Page
    {
        /// <summary>
        /// Fixed at construction: if MainWindow.card is replaced later, this page still edits the
        /// earlier object.
        /// </summary>
        private BaseCard bc;

        public CreateSettingS2()
        {
            // MainWindow.card must be a BaseCard or a subclass, otherwise this cast fails and the
            // page is not created.
            bc = (BaseCard)MainWindow.card;
            InitializeComponent();
        }

        /// <summary>
        /// Must run before any menu button is used, because the handlers below call into the
        /// sub-pages created here.
        /// </summary>
        public CreateSettingS2 ResetAndReturn()
        {
            bc.resetStatus();
            MainWindow.setting2_image = new Setting2Image();
            MainWindow.setting2_base = new Setting2Base();
            MainWindow.setting2_trimming = new Setting2Trimming();
            MainWindow.setting2_createdby = new Setting2CreatedBy();
            // Only a MyCard gets a new Setting2Text and a visible text menu; for other cards
            // setting2_text keeps whatever it held before.
            if (bc is MyCard)
            {
                // Only the player card has a name and effect typed by the user.
                MainWindow.setting2_text = new Setting2Text();
                TextMenu.Visibility = Visibility.Visible;
            }
            // The first page shown is the image page, reset the same way Click_Image does it.
            MainWindow.setting2_image.Reset();
            inlineFrame2.Navigate(MainWindow.setting2_image);
            return this;
        }

        private void Click_Back(object sender, RoutedEventArgs e)
        {
            DialogForWPF.MessageDialog dialog = new DialogForWPF.MessageDialog(DialogForWPF.ButtonType.YESNO, Raldelio.Title.Color2, Raldelio.Title.Color1, Raldelio.Title.Opacity);
            dialog.WindowTitle = "確認";
            dialog.ContentText = "戻ると編集内容は初期化されます それでも戻りますか？";
            dialog.OwnerWindow = Application.Current.MainWindow;
            dialog.Relative = true;
            // Only a dialog that closes with true and reports RIGHT navigates back; any other
            // answer leaves the editor open.
            if (dialog.ShowDialog() == true && dialog.Result == DialogForWPF.WindowResult.RIGHT)
            {
                this.NavigationService.Navigate(MainWindow.setting_s_page);
            }
        }

        private void Click_Image(object sender, RoutedEventArgs e)
        {
            MainWindow.setting2_image.Reset();
            inlineFrame2.Navigate(MainWindow.setting2_image);
        }


        private void Click_Base(object sender, RoutedEventArgs e)
        {
            // The base page is reset through ResetImage2 rather than Reset.
            MainWindow.setting2_base.ResetImage2();
            inlineFrame2.Navigate(MainWindow.setting2_base);
        }

        private void Click_Trimming(object sender, RoutedEventArgs e)
        {
            MainWindow.setting2_trimming.Reset();
            inlineFrame2.Navigate(MainWindow.setting2_trimming);
        }

        private void Click_Text(object sender, RoutedEventArgs e)
        {
            // Relies on setting2_text having been created by ResetAndReturn, which happens only
            // for a MyCard.
            MainWindow.setting2_text.Reset();
            inlineFrame2.Navigate(MainWindow.setting2_text);
        }

        private void Click_CreatedBy(object sender, RoutedEventArgs e)
        {
            MainWindow.setting2_createdby.Reset();
            inlineFrame2.Navigate(MainWindow.setting2_createdby);
        }

        private void Click_Save(object sender, RoutedEventArgs e)
        {
            FileDialogController dialog = new FileDialogController(DialogForWPF.FileDialogMode.SaveFile, "カードを保存");
            dialog.AddUsualPath(DialogForWPF.SpecialFolder.DesktopPath, DialogForWPF.SpecialFolder.DocmentsPath, DialogForWPF.SpecialFolder.PicturesPath);
            dialog.AddExtensions(("png", ".png"));
            if (dialog.SelectPath())
            {
                // Only the first selected path is used.
                string path = dialog.SelectedPaths[0];
                try
                {
                    // The image is written first so that the chunk bytes are then added to the
                    // file that was just saved.
                    bc.saveImage(path);
                    byte[] cbytes = bc.getChunkData();
                    Chunk.Add(path, cbytes);
                    SettingDialog.ShowMessageDialog("通知", string.Format("\"{0}\"にカードが保存されました", path));
                }
                catch
                {
                    // Any exception in the three steps above lands here. If saveImage succeeded
                    // before the failure, the PNG can remain on disk without its chunk data.
                    SettingDialog.ShowMessageDialog("エラー", string.Format("カードの保存に失敗しました", path));
                }
                // The return-to-title question is asked after both a successful and a failed save.
                DialogForWPF.MessageDialog dialog2 = new DialogForWPF.MessageDialog(DialogForWPF.ButtonType.YESNO, Raldelio.Title.Color2, Raldelio.Title.Color1, Raldelio.Title.Opacity);
                dialog2.WindowTitle = "確認";
                dialog2.ContentText = "タイトル画面に戻りますか？";
                dialog2.OwnerWindow = Application.Current.MainWindow;
                dialog2.Relative = true;
                if (dialog2.ShowDialog() == true && dialog2.Result == DialogForWPF.WindowResult.RIGHT)
                {
                    this.NavigationService.Navigate(new Title());
                }
            }
        }
    }
}
