/*
 * Builds the application's color dialog and shows message dialogs, both styled with Title's two
 * colors and opacity and owned by the main window.
 */
using System.Windows;
using DialogForWPF;

namespace Raldelio
{
    public class SettingDialog
    {
        public static ColorDialogForWPF.ColorDialog CreateColorDialog()
        {
            ColorDialogForWPF.ColorDialog ret_obj = new ColorDialogForWPF.ColorDialog(Title.Color2, Title.Color1, Title.Opacity)
            {
                OwnerWindow = Application.Current.MainWindow,
                SetMousePosition = true
            };
            return ret_obj;
        }

        /// <summary>
        /// Returns nothing, so the caller cannot tell how the message was closed.
        /// </summary>
        public static void ShowMessageDialog(string title, string content)
        {
            MessageDialog message = new MessageDialog(Title.Color2, Title.Color1, Title.Opacity)
            {
                WindowTitle = title,
                ContentText = content,
                OwnerWindow = Application.Current.MainWindow,
                Relative = true
            };
            message.ShowDialog();
        }
    }
}
