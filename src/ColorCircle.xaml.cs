/*
 * A round color swatch that keeps a fixed color given at construction, or white if none is given.
 * Clicking it calls Select with true and flips Focusable, which a ColorBelt watches through
 * FocusableChanged.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Raldelio {
    /// <summary>
    /// ColorCircle.xaml の相互作用ロジック
    /// </summary>
    public partial class ColorCircle {
        public bool Select {
            set {
                // A value of false shows the border and true hides it, so a selected circle is the
                // one with no visible border.
                if (value == false) {
                    CircleBorder.Visibility = Visibility.Visible;
                }
                else {
                    CircleBorder.Visibility = Visibility.Hidden;
                }
            }
        }

        private Color color = Colors.White;
        public Color CurrentColor {
            get { return color; }
        }

        public ColorCircle() {
            InitializeComponent();
            Circle.Background = new SolidColorBrush(Colors.White);
        }

        public ColorCircle(Color color) {
            InitializeComponent();
            this.color = color;
            Circle.Background = new SolidColorBrush(this.color);
        }

       private void Click_Circle(object sender, MouseButtonEventArgs e) {
            Select = true;
            // The toggle acts as the click notification; a parent subscribed to FocusableChanged
            // receives it.
            Focusable = !Focusable;
        }
    }
}
