/*
 * Wraps a styled file dialog and keeps its last directory, favorite paths and safe-mode flag in
 * static fields, so each new controller starts from what the previous one left. ReadData loads
 * these values from the application settings, and SaveData writes them back with the favorites
 * joined by '|'. The constructor builds the dialog, SelectPath shows it and copies the directory
 * and favorites back, and SelectedPaths reads the result.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using DialogForWPF;

namespace Raldelio
{
    public class FileDialogController
    {
        private static string current_directory = "";
        private static List<string> favorite_paths = new List<string>();
        private static bool safe_mode = true;
        /// <summary>
        /// Shared by all instances and replaced by each constructor, so SelectedPaths reads from
        /// the most recently built dialog.
        /// </summary>
        private static FileDialog fd = new FileDialog();

        public List<string> SelectedPaths { get => fd.SelectedPaths; }
        public static bool SafeMode
        {
            get => safe_mode;
            set => safe_mode = value;
        }

        public FileDialogController(FileDialogMode mode , string title)
        {
            fd = new FileDialog(mode, Title.Color2, Title.Color1, Title.Opacity);
            fd.OwnerWindow = Application.Current.MainWindow;
            fd.WindowTitle = title;
            fd.SafeMode = safe_mode;
            // Skipped when empty, so CurrentDirectory is only assigned a non-empty value.
            if (!string.IsNullOrEmpty(current_directory))
            {
                fd.CurrentDirectory = current_directory;
            }
            foreach (string favorite_path in favorite_paths)
            {
                fd.AddFavoritePath(new string[] { favorite_path });
            }
        }

        public static void SaveData()
        {
            Properties.Settings.Default.CurrentDirectory = current_directory;
            Properties.Settings.Default.FavoritePaths = string.Join("|", favorite_paths);
            Properties.Settings.Default.SafeMode = safe_mode;
            Properties.Settings.Default.Save();
        }

        public static void ReadData()
        {
            current_directory = Properties.Settings.Default.CurrentDirectory;
            // An empty setting keeps the current list rather than producing a list with one empty
            // entry.
            if (!string.IsNullOrEmpty(Properties.Settings.Default.FavoritePaths))
            {
                favorite_paths = new List<string>(Properties.Settings.Default.FavoritePaths.Split("|"));
            }
            safe_mode = Properties.Settings.Default.SafeMode;
        }




        public void AddExtensions(params (string allow_file, string extension)[] extensions)
        {
            fd.AddExtensions(extensions);
        }

        public void AddUsualPath(params string[] paths)
        {
            fd.AddUsualPath(paths);
        }

        public bool SelectPath()
        {
            bool selected = false;
            if (fd.ShowDialog() == true)
            {
                if (fd.SelectedPaths.Count > 0)
                {
                    selected = true;
                }
            }
            // Runs even when the dialog is cancelled, so the directory and favorite changes are
            // kept either way.
            current_directory = fd.CurrentDirectory;
            favorite_paths = fd.FavoritePaths;
            return selected;
        }
    }
}
