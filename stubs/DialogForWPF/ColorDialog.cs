// Stand-in for the outside library ColorDialogForWPF (ColorDialog), which no package registry serves.
// It hands on to the system colour dialog (System.Windows.Forms.ColorDialog).
using System.Windows;
using System.Windows.Interop;
using Color = System.Windows.Media.Color;

namespace ColorDialogForWPF
{
    public class ColorDialog
    {
        public Window OwnerWindow { get; set; }
        /// <summary>The system dialog places itself; the flag is kept for the callers.</summary>
        public bool SetMousePosition { get; set; }
        public Color SelectedColor { get; set; }
        /// <summary>The system dialog has no title of its own; the flag is kept for the callers.</summary>
        public string WindowTitle { get; set; } = "";

        /// <summary>The colours and opacity are those of the program; the system dialog keeps its own look.</summary>
        public ColorDialog(Color foreground, Color background, byte opacity) { }

        public bool? ShowDialog()
        {
            using var dialog = new System.Windows.Forms.ColorDialog
            {
                FullOpen = true,
                Color = System.Drawing.Color.FromArgb(SelectedColor.A, SelectedColor.R, SelectedColor.G, SelectedColor.B),
            };
            var owner = new System.Windows.Forms.NativeWindow();
            if (OwnerWindow != null)
            {
                owner.AssignHandle(new WindowInteropHelper(OwnerWindow).Handle);
            }
            var result = dialog.ShowDialog(owner);
            owner.ReleaseHandle();
            if (result != System.Windows.Forms.DialogResult.OK)
            {
                return false;
            }
            SelectedColor = Color.FromArgb(255, dialog.Color.R, dialog.Color.G, dialog.Color.B);
            return true;
        }
    }
}
