// Stand-in for the outside library DialogForWPF (FileDialog), which no package registry serves.
// It hands on to the system dialogs of WPF (Microsoft.Win32) and returns the chosen paths.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace DialogForWPF
{
    public enum FileDialogMode { OpenFile, OpenFiles, OpenFolders, SaveFile }

    /// <summary>SelectColor is named by the program but none of its members is used.</summary>
    public class SelectColor { }

    public static class SpecialFolder
    {
        public static string DesktopPath => Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
        public static string DocmentsPath => Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
        public static string PicturesPath => Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
    }

    public class FileDialog
    {
        private readonly FileDialogMode mode;
        private readonly List<(string allow_file, string extension)> extensions = new List<(string, string)>();
        private readonly List<string> usual_paths = new List<string>();

        public List<string> SelectedPaths { get; private set; } = new List<string>();
        public Window OwnerWindow { get; set; }
        public string WindowTitle { get; set; } = "";
        /// <summary>When set, saving over an existing file asks first.</summary>
        public bool SafeMode { get; set; } = true;
        public string CurrentDirectory { get; set; } = "";
        public List<string> FavoritePaths { get; private set; } = new List<string>();

        public FileDialog() : this(FileDialogMode.OpenFile, Colors.Black, Colors.White, 255) { }

        /// <summary>The colours and opacity are those of the program; the system dialogs keep their own look.</summary>
        public FileDialog(FileDialogMode mode, Color foreground, Color background, byte opacity)
        {
            this.mode = mode;
        }

        public void AddFavoritePath(string[] paths)
        {
            FavoritePaths.AddRange(paths.Where(p => !FavoritePaths.Contains(p)));
        }

        public void AddExtensions((string allow_file, string extension)[] extensions)
        {
            this.extensions.AddRange(extensions);
        }

        public void AddUsualPath(string[] paths)
        {
            usual_paths.AddRange(paths);
        }

        public bool? ShowDialog()
        {
            SelectedPaths = new List<string>();
            Microsoft.Win32.CommonItemDialog dialog;
            switch (mode)
            {
                case FileDialogMode.OpenFolders:
                    dialog = new Microsoft.Win32.OpenFolderDialog { Multiselect = true };
                    break;
                case FileDialogMode.SaveFile:
                    dialog = new Microsoft.Win32.SaveFileDialog { OverwritePrompt = SafeMode, Filter = Filter(), DefaultExt = extensions.Select(e => e.extension).FirstOrDefault() ?? "" };
                    break;
                default:
                    dialog = new Microsoft.Win32.OpenFileDialog { Multiselect = mode == FileDialogMode.OpenFiles, Filter = Filter() };
                    break;
            }
            dialog.Title = WindowTitle;
            if (Directory.Exists(CurrentDirectory))
            {
                dialog.InitialDirectory = CurrentDirectory;
            }
            foreach (string path in usual_paths.Concat(FavoritePaths).Where(Directory.Exists).Distinct())
            {
                dialog.CustomPlaces.Add(new Microsoft.Win32.FileDialogCustomPlace(path));
            }

            bool? result = OwnerWindow != null && OwnerWindow.IsVisible ? dialog.ShowDialog(OwnerWindow) : dialog.ShowDialog();
            if (result == true)
            {
                if (dialog is Microsoft.Win32.OpenFolderDialog folder_dialog)
                {
                    SelectedPaths.AddRange(folder_dialog.FolderNames);
                }
                else
                {
                    SelectedPaths.AddRange(((Microsoft.Win32.FileDialog)dialog).FileNames);
                }
                if (SelectedPaths.Count > 0)
                {
                    CurrentDirectory = Path.GetDirectoryName(SelectedPaths[0]);
                }
            }
            return result;
        }

        /// <summary>Each (name, ".ext") pair becomes one "name (*.ext)|*.ext" entry.</summary>
        private string Filter()
        {
            return string.Join("|", extensions.Select(e => $"{e.allow_file} (*{e.extension})|*{e.extension}"));
        }
    }
}
