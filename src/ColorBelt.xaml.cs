/*
 * Shows a horizontally scrolling row of ColorCircle controls and tracks which color is chosen.
 * Each circle signals a click by flipping its Focusable, and the belt listens for that through
 * FocusableChanged. ChoiceColor then marks the matching circle, stores the color and flips the
 * belt's own Focusable so that its container can react in the same way.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Raldelio {
    /// <summary>
    /// ColorBelt.xaml の相互作用ロジック
    /// </summary>
    public partial class ColorBelt {
        /// <summary>
        /// Registered with ColorBelt as its owner type, under the name BeltText; the change callback
        /// copies the value into the label, so a binding or style that sets the property directly
        /// shows it too.
        /// </summary>
        public static readonly DependencyProperty BeltTextProperty = DependencyProperty.Register(
        nameof(BeltText), typeof(string), typeof(ColorBelt), new PropertyMetadata(string.Empty,
        (d, e) => ((ColorBelt)d).BeltName.Content = e.NewValue));
        /// <summary>
        /// The setter writes the label directly as well as through the change callback, so both
        /// paths leave the label showing the value.
        /// </summary>
        public string BeltText {
            get { return (string)GetValue(BeltTextProperty); }
            set {
                SetValue(BeltTextProperty, value);
                BeltName.Content = value;
            }
        }

        /// <summary>
        /// Setting this goes through ChoiceColor, so the circle highlights and the Focusable signal
        /// update just as they do for a click.
        /// </summary>
        public Color CurrentColor {
            get {
                return current_color;
            }
            set {
                ChoiceColor(value);
            }
        }

        /// <summary>
        /// Public field; writing it directly changes the stored color without updating any circle
        /// or raising the Focusable signal.
        /// </summary>
        public Color current_color = Colors.White;
        public ColorBelt() {
            InitializeComponent();
        }

        // ベルトに色を追加
        public void AddBelt(params Color[] colors) {
            foreach (var color in colors) {
                ColorCircle belt_circle = new ColorCircle(color);
                // Circles report clicks by toggling Focusable, so this subscription is what
                // connects a click to the belt's selection.
                belt_circle.FocusableChanged += (sender, e) => Click_ColorCircle(sender, e);
                belt_circle.Margin = new Thickness(5, 0, 5, 0);
                Belt.Children.Add(belt_circle);
            }
        }
        public void AddBelt(List<Color> colors) {
            foreach (var color in colors) {
                ColorCircle belt_circle = new ColorCircle(color);
                belt_circle.FocusableChanged += (sender, e) => Click_ColorCircle(sender, e);
                belt_circle.Margin = new Thickness(5, 0, 5, 0);
                Belt.Children.Add(belt_circle);
            }
        }

        public void ClearBelt() {
            Belt.Children.Clear();
        }

        private void Click_ColorCircle(object sender, DependencyPropertyChangedEventArgs e) {
            ColorCircle circle = sender as ColorCircle;

            ChoiceColor(circle.CurrentColor);
            Focusable = !Focusable;
        }

        private void ChoiceColor(Color color) {
            // Every circle is compared by exact Color value, so duplicate colors are all marked
            // selected together; if none matches, every circle is deselected but the color is
            // still stored.
            foreach (ColorCircle child in Belt.Children) {
                if (color != child.CurrentColor) {
                    child.Select = false;
                }
                else {
                    child.Select = true;
                }
            }
            current_color = color;
            Focusable = !Focusable;
        }

        // マウスのホイールでのスクロール
        private void BeltMove(object sender, MouseWheelEventArgs e) {
            // Integer division on Delta: a wheel step of +120 at offset 100 gives 100 - 40 = 60,
            // so rolling up scrolls left.
            double offset = ScrollBelt.HorizontalOffset - (e.Delta / 3);
            ScrollBelt.ScrollToHorizontalOffset(offset);
        }
    }
}
