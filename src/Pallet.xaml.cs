/*
 * A palette of six ColorPanel controls and one extra button, of which only one shows as active at
 * a time. Choosing a panel takes that panel's color and turns the pen on. Pressing the palette's
 * own button turns the pen off and hides every panel's on border. Each change flips Focusable so
 * that a parent can follow it.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Raldelio {
    /// <summary>
    /// Pallet.xaml の相互作用ロジック
    /// </summary>
    public partial class Pallet {
        private bool use_pen;
        public bool UsePen {
            get {
                return use_pen;
            }
        }

        /// <summary>
        /// Kept in the same order as Color1 to Color6 so that the loops below reach every panel.
        /// </summary>
        private List<ColorPanel> color_panels = new List<ColorPanel>();

        private Color current_color = Colors.White;
        public Color CurrentColor {
            get { return current_color;
            }
        }

        /// <summary>
        /// Color1 is left at ColorPanel's default of white, so the six start as white, red, green,
        /// blue, yellow and black.
        /// </summary>
        public Pallet() {
            InitializeComponent();
            color_panels.Add(Color1);

            Color2.CurrentColor = Colors.Red;
            color_panels.Add(Color2);

            Color3.CurrentColor = Colors.Green;
            color_panels.Add(Color3);

            Color4.CurrentColor = Colors.Blue;
            color_panels.Add(Color4);

            Color5.CurrentColor = Colors.Yellow;
            color_panels.Add(Color5);

            Color6.CurrentColor = Colors.Black;
            color_panels.Add(Color6);
        }

        /// <summary>
        /// Turns the pen off and makes this button the only active one by switching off every
        /// panel's border.
        /// </summary>
        private void Click_Button(object sender, RoutedEventArgs e) {
            Button_Border_On.Visibility = Visibility.Visible;
            use_pen = false;

            foreach (ColorPanel color_panel in color_panels) {
                color_panel.OffButton();
            }

            Focusable = !Focusable;
        }

        private void OffButton() {
            Button_Border_On.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Panels are told apart by Name, so the six need distinct names or the clicked panel could
        /// also lose its border.
        /// </summary>
        private void Click_ColorPanel(object sender, DependencyPropertyChangedEventArgs e) {
            ColorPanel focus_color_panel = sender as ColorPanel;
            // 現在対象の色を変更
            current_color = focus_color_panel.CurrentColor;

            // Choosing any panel turns the pen on and takes its color, even when the color is the
            // same as before.
            use_pen = true;
            foreach (ColorPanel color_panel in color_panels) {
                if (color_panel.Name != focus_color_panel.Name) {
                    color_panel.OffButton();
                }
            }
            // Hides the palette's own button border so that the clicked panel is the only
            // highlighted control.
            OffButton();
            Focusable = !Focusable;
        }
    }
}
