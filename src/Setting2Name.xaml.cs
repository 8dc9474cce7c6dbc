/*
 * Lets the user edit a card's name and four colors while watching a live preview of the card. The
 * page works on the shared MainWindow.card object, so every change lands on that object and not on
 * a private copy. Four color belts work in two pairs. Picking in belt 1 or belt 3 sets a color on
 * the card, refills the partner belt (2 or 4) with a fixed list of contrasting colors from
 * getSupportColor, and applies that list's first entry. Every handler ends by calling Reset, which
 * redraws the preview from the card's current state.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Data.SQLite;

namespace Raldelio
{
    /// <summary>
    /// Setting2Name.xaml の相互作用ロジック
    /// </summary>
    public partial class Setting2Name : Page
    {
        /// <summary>
        /// The BaseCard built here is replaced in the constructor, so from then on all edits go to
        /// MainWindow.card.
        /// </summary>
        private BaseCard bc = new BaseCard();
        public Setting2Name() {
            // Must run first, because InitBelt and Reset use ColorBelt1, ColorBelt3 and
            // card_image, which are created by the XAML.
            InitializeComponent();
            this.bc = MainWindow.card;
            // The belts are filled before the first preview is drawn. Belts 2 and 4 stay empty
            // until a color is picked in belt 1 or belt 3.
            InitBelt();
            Reset();
        }

        /// <summary>
        /// The sixteen colors offered in belts 1 and 3. Each one has its own branch in
        /// getSupportColor. Any color outside this list falls to that method's two-color default.
        /// </summary>
        private List<Color> select_colors = new List<Color>
    {
        Colors.Black,
        Colors.DarkGray,
        Colors.LightGray,
        Colors.White,
        Colors.Lime,
        Colors.Magenta,
        Colors.Cyan,
        Colors.Gold,
        Colors.MediumOrchid,
        Colors.SandyBrown,
        Colors.DarkGreen,
        Colors.Crimson,
        Colors.MediumBlue,
        Colors.Orange,
        Colors.Purple,
        Colors.Brown
    };

        public void InitBelt()
        {
            // Belt 1 picks the color passed to setFuchiTextColor. It starts on Black.
            ColorBelt1.AddBelt(select_colors);
            ColorBelt1.CurrentColor = Colors.Black;
            // Belt 3 picks the card's text area color. It starts on White.
            ColorBelt3.AddBelt(select_colors);
            ColorBelt3.CurrentColor = Colors.White;
        }

        public void Reset()
        {
            // Redraws the whole preview from the card's current state. Every name or color handler
            // calls this after changing the card.
            card_image.Source = bc.returnCardImageSource();
        }

        private void Name_TextChanged(object sender, TextChangedEventArgs e) {
            // Guards against a null Text value before it is copied into the card.
            if (NameText.Text == null) return;

            // Runs on each text change, so the card name and preview follow every keystroke.
            bc.Name = NameText.Text;
            Reset();
        }



        /// ベルト 1
        private void Belt1Changed(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Hands off to SetBelt1Color, which applies the color and rebuilds belt 2.
            var color = ColorBelt1.CurrentColor;
            SetBelt1Color(color);
        }

        private void SetBelt1Color(Color color)
        {
            // The base color is stored before belt 2 is rebuilt, so the card already has it when
            // the contrasting default is applied.
            bc.setFuchiTextColor(color.R, color.G, color.B);
            var supportColor = getSupportColor(color);
            // Clearing first stops the contrast list for the previous color from mixing with the
            // new one.
            ColorBelt2.ClearBelt();
            ColorBelt2.AddBelt(supportColor);
            // Every branch of getSupportColor returns at least two colors. This check only matters
            // if a branch ever returns an empty list.
            if (supportColor.Count > 0)
            {
                // Applies the first contrasting color straight away. For example, picking Black
                // gives eight options starting with White, so the border color becomes White
                // without a second click.
                bc.setFuchiTextBorderColor(supportColor[0].R, supportColor[0].G, supportColor[0].B);
                ColorBelt2.CurrentColor = supportColor[0];
            }
            Reset();
        }

        private void Belt2Changed(object sender, DependencyPropertyChangedEventArgs e)
        {
            // A pick in belt 2 overrides the default border color that SetBelt1Color applied. Belt
            // 1's color is left as it was.
            var color = ColorBelt2.CurrentColor;
            bc.setFuchiTextBorderColor(color.R, color.G, color.B);
            Reset();
        }

        /// ベルト 2
        private void Belt3Changed(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Hands off to SetBelt3Color, which mirrors SetBelt1Color for the text area and belt
            // 4.
            var color = ColorBelt3.CurrentColor;
            SetBelt3Color(color);
        }

        private void SetBelt3Color(Color color)
        {
            // The text area color is stored first. Belt 4 is then rebuilt with colors that
            // contrast with it.
            bc.setTextAreaColor(color.R, color.G, color.B);
            var supportColor = getSupportColor(color);
            ColorBelt4.ClearBelt();
            ColorBelt4.AddBelt(supportColor);
            if (supportColor.Count > 0)
            {
                // The first contrasting color becomes the default text color. For example, White
                // gives nine options starting with Black, so the text becomes Black.
                bc.setTextColor(supportColor[0].R, supportColor[0].G, supportColor[0].B);
                ColorBelt4.CurrentColor = supportColor[0];
            }
            Reset();
        }

        private void Belt4Changed(object sender, DependencyPropertyChangedEventArgs e)
        {
            // A pick in belt 4 overrides only the default text color that SetBelt3Color applied.
            var color = ColorBelt4.CurrentColor;
            bc.setTextColor(color.R, color.G, color.B);
            Reset();
        }

        #region 色選択関連の関数
        // フチの文字の色とフチの色の補色、テキストエリアの背景色とテキストの色の補色を返す
        private List<Color> getSupportColor(Color color)
        {
            // Chooses a fixed list by comparing the color's values against each named color in
            // turn. The first match wins, and the list's first entry becomes the default for the
            // partner belt. Each call returns a new list, so the belt never shares it with a later
            // call.
            if (color == Colors.Black)
            {
                // Black and DarkGray share the same eight options, led by White.
                return new List<Color>
            {
                Colors.White,
                Colors.LightGray,
                Colors.Magenta,
                Colors.Cyan,
                Colors.Gold,
                Colors.MediumOrchid,
                Colors.SandyBrown,
                Colors.Orange
            };
            } else if (color == Colors.DarkGray)
            {
                return new List<Color>
            {
                Colors.White,
                Colors.LightGray,
                Colors.Magenta,
                Colors.Cyan,
                Colors.Gold,
                Colors.MediumOrchid,
                Colors.SandyBrown,
                Colors.Orange
            };
            }
            else if (color == Colors.LightGray)
            {
                // LightGray and White share the same nine options, led by Black.
                return new List<Color>
            {
                Colors.Black,
                Colors.DarkGray,
                Colors.Lime,
                Colors.DarkGreen,
                Colors.Crimson,
                Colors.MediumBlue,
                Colors.Orange,
                Colors.Purple,
                Colors.Brown
            };
            }
            else if (color == Colors.White)
            {
                return new List<Color>
            {
                Colors.Black,
                Colors.DarkGray,
                Colors.Lime,
                Colors.DarkGreen,
                Colors.Crimson,
                Colors.MediumBlue,
                Colors.Orange,
                Colors.Purple,
                Colors.Brown
            };
            }
            else if (color == Colors.Lime)
            {
                // This list includes Yellow, which is not one of the sixteen colors in
                // select_colors.
                return new List<Color>
            {
                Colors.White,
                Colors.LightGray,
                Colors.Magenta,
                Colors.Cyan,
                Colors.Yellow,
                Colors.Crimson,
                Colors.Orange,
                Colors.Purple,
                Colors.Brown
            };
            }
            else if (color == Colors.Magenta)
            {
                return new List<Color>
            {
                Colors.Black,
                Colors.DarkGray,
                Colors.Lime,
                Colors.Cyan,
                Colors.Gold,
                Colors.SandyBrown,
                Colors.DarkGreen,
                Colors.MediumBlue
            };
            }
            else if (color == Colors.Cyan)
            {
                return new List<Color>
            {
                Colors.Black,
                Colors.DarkGray,
                Colors.Lime,
                Colors.Magenta,
                Colors.Gold,
                Colors.SandyBrown,
                Colors.DarkGreen,
                Colors.Crimson,
                Colors.Orange,
                Colors.Purple,
                Colors.Brown
            };
            }
            else if (color == Colors.Gold)
            {
                return new List<Color>
            {
                Colors.Black,
                Colors.DarkGray,
                Colors.Lime,
                Colors.Magenta,
                Colors.Cyan,
                Colors.MediumOrchid,
                Colors.DarkGreen,
                Colors.Crimson,
                Colors.MediumBlue,
                Colors.Purple,
                Colors.Brown
            };
            }
            else if (color == Colors.MediumOrchid)
            {
                return new List<Color>
            {
                Colors.Black,
                Colors.DarkGray,
                Colors.Lime,
                Colors.Gold,
                Colors.SandyBrown,
                Colors.DarkGreen,
                Colors.Orange,
                Colors.Brown
            };
            }
            else if (color == Colors.SandyBrown)
            {
                return new List<Color>
            {
                Colors.Black,
                Colors.DarkGray,
                Colors.Lime,
                Colors.Magenta,
                Colors.Cyan,
                Colors.MediumOrchid,
                Colors.DarkGreen,
                Colors.Crimson,
                Colors.MediumBlue,
                Colors.Purple
            };
            }
            else if (color == Colors.DarkGreen)
            {
                return new List<Color>
            {
                Colors.White,
                Colors.LightGray,
                Colors.Magenta,
                Colors.Cyan,
                Colors.Gold,
                Colors.MediumOrchid,
                Colors.SandyBrown,
                Colors.Crimson,
                Colors.Orange
            };
            }
            else if (color == Colors.Crimson)
            {
                return new List<Color>
            {
                Colors.White,
                Colors.LightGray,
                Colors.Lime,
                Colors.Cyan,
                Colors.Gold,
                Colors.SandyBrown,
                Colors.DarkGreen,
            };
            }
            else if (color == Colors.MediumBlue)
            {
                return new List<Color>
            {
                Colors.White,
                Colors.LightGray,
                Colors.Magenta,
                Colors.Gold,
                Colors.SandyBrown,
                Colors.Orange
            };
            }
            else if (color == Colors.Orange)
            {
                return new List<Color>
            {
                Colors.Black,
                Colors.DarkGray,
                Colors.Lime,
                Colors.Cyan,
                Colors.MediumOrchid,
                Colors.DarkGreen,
                Colors.MediumBlue,
                Colors.Purple
            };
            }
            else if (color == Colors.Purple)
            {
                return new List<Color>
            {
                Colors.White,
                Colors.LightGray,
                Colors.Lime,
                Colors.Gold,
                Colors.SandyBrown,
                Colors.Orange
            };
            }
            else if (color == Colors.Brown)
            {
                // This list includes MediumPurple, which is also outside select_colors.
                return new List<Color>
            {
                Colors.White,
                Colors.LightGray,
                Colors.Lime,
                Colors.Cyan,
                Colors.Gold,
                Colors.MediumPurple,
                Colors.DarkGreen,
                Colors.Crimson,
            };
            }
            else
            {
                // Any color not matched above gets just White then Black, so the partner belt
                // still has a default.
                return new List<Color>
            {
                Colors.White,
                Colors.Black
            };
            }
        }
        #endregion
    }

    /// <summary>
    /// Wraps a single int in a settable property.
    /// </summary>
    public struct BindingNumber
    {
        public int Value { get; set; }
    }
}
