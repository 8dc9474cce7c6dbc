/*
 * Title page of the WPF app, whose static members hold the colour state: a palette index
 * color_select, a THEME mode and a translucency flag, all seeded from Properties.Settings.Default.
 * setResources derives the Brush1 and Brush2 application resources from the palette index and the
 * mode. The custom-colour methods write those resources directly, and safeColorDuplication resets
 * them to white on black when they are equal. Most colour-changing methods end in
 * setTokaResources, which copies Brush1 onto the main window background, translucent when the flag
 * is on. The instance handlers create pages, store them in MainWindow static fields and navigate
 * to them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace Raldelio
{
    /// <summary>
    /// Title.xaml の相互作用ロジック
    /// </summary>
    public partial class Title : Page
    {
        // 色情報の保存に使用する
        public static int ColorSelect
        {
            get
            {
                return color_select;
            }
            // Stores the index only; unlike ColorTheme and ColorToka, it does not rebuild the
            // brushes or the window background.
            set
            {
                color_select = value;
            }
        }

        // 不透明度の設定保存に使用する
        public static bool ColorToka
        {
            get
            {
                return toka;
            }
            set
            {
                toka = value;
                setTokaResources();
            }
        }

        // 不透明度の返り値を返す
        public static byte Opacity
        {
            // Alpha byte for callers: 75 when translucency is on, 255 (fully opaque) otherwise.
            get
            {
                if (!toka) return 255;
                else
                    return 75;
            }
        }

        /// <summary>
        /// Resourceから色を取得する
        /// </summary>
        public static Color Color1
        {
            get
            {
                // The as cast yields null when the resource is missing or is not a
                // SolidColorBrush, and reading Color then throws NullReferenceException.
                Color color = (Application.Current.Resources["Brush1"] as SolidColorBrush).Color;
                return color;
            }
        }

        /// <summary>
        /// Resourceから色を取得する
        /// </summary>
        public static Color Color2
        {
            get
            {
                Color color = (Application.Current.Resources["Brush2"] as SolidColorBrush).Color;
                return color;
            }
        }


        //競合デザインを防ぐために、specific resourcesで上書き(テーマColorの使用)
        private static readonly SolidColorBrush WhiteBrush = new SolidColorBrush(Colors.White);
        private static readonly SolidColorBrush BlackBrush = new SolidColorBrush(Colors.Black);
        private static readonly SolidColorBrush LightGrayBrush = new SolidColorBrush(Colors.LightGray);
        private static readonly SolidColorBrush DarkGrayBrush = new SolidColorBrush(Colors.DarkGray);
        private static readonly SolidColorBrush DarkSlateGrayBrush = new SolidColorBrush(Colors.DarkSlateGray);
        private static readonly SolidColorBrush LightSteelBlueBrush = new SolidColorBrush(Colors.LightSteelBlue);


        //モードの設定
        public enum THEME
        {
            /// <summary>
            /// This order is the cycle ChangeTheme follows, and the integer values 0 to 3 are what
            /// ThemeRead accepts from the ColorTheme setting.
            /// </summary>
            NORMAL,
            WHITE,
            LIGHT,
            DARK,
        }

        //色の定義
        public struct COLOR
        {
            //色情報
            public Color mycolor;
            //色の文字列
            public string str;



            public COLOR(Color color, string str)
            {
                mycolor = color;
                this.str = str;
            }

            public string DisplayStr
            {
                get
                {
                    return str;
                }
            }

            public Color MyColor
            {
                get
                {
                    return mycolor;
                }
            }
        }



        //色情報の保存
        private static int color_select = Properties.Settings.Default.ColorSelect;
        private static THEME theme_select = ThemeRead();

        /// <summary>
        /// Palette indexed by color_select. The last two entries must stay White then Black,
        /// because white_num and black_num below are Count - 2 and Count - 1 (13 and 14 with these
        /// 15 entries), and ChangeColor wraps after black_num. colors is declared before those
        /// fields so that it is already built when their initializers run in textual order.
        /// </summary>
        private static readonly List<COLOR> colors = new List<COLOR>()
        {
            new COLOR(Colors.DarkSlateGray,"DarkSlateGray"),
            new COLOR(Colors.Lime,"Lime"),
            new COLOR(Colors.Magenta,"Magenta"),
            new COLOR(Colors.Cyan,"Cyan"),
            new COLOR(Colors.Gold,"Gold"),
            new COLOR(Colors.MediumOrchid,"MediumOrchid"),
            new COLOR(Colors.SandyBrown,"SandyBrown"),
            new COLOR(Colors.DarkGreen,"DarkGreen"),
            new COLOR(Colors.Crimson,"Crimson"),
            new COLOR(Colors.MediumBlue,"MediumBlue"),
            new COLOR(Colors.Orange,"Orange"),
            new COLOR(Colors.Purple,"Purple"),
            new COLOR(Colors.Brown,"Brown"),
            new COLOR(Colors.White,"White"),
            new COLOR(Colors.Black,"Black"),
        };
        /// <summary>
        /// The CustomColor1 and CustomColor2 settings and the getColor1Num and getColor2Num results
        /// are indexes into this list, so reordering it changes which colour a stored number means.
        /// </summary>
        public static readonly List<COLOR> custom_colors = new List<COLOR>()
        {
            new COLOR(Colors.Black,"Black"),
            new COLOR(Colors.DarkGray,"DarkGray"),
            new COLOR(Colors.LightGray,"LightGray"),
            new COLOR(Colors.White,"White"),
            new COLOR(Colors.DarkSlateGray,"DarkSlateGray"),
            new COLOR(Colors.LightSteelBlue,"LightSteelBlue"),
            new COLOR(Colors.Lime,"Lime"),
            new COLOR(Colors.Magenta,"Magenta"),
            new COLOR(Colors.Cyan,"Cyan"),
            new COLOR(Colors.Gold,"Gold"),
            new COLOR(Colors.MediumOrchid,"MediumOrchid"),
            new COLOR(Colors.SandyBrown,"SandyBrown"),
            new COLOR(Colors.DarkGreen,"DarkGreen"),
            new COLOR(Colors.Crimson,"Crimson"),
            new COLOR(Colors.MediumBlue,"MediumBlue"),
            new COLOR(Colors.Orange,"Orange"),
            new COLOR(Colors.Purple,"Purple"),
            new COLOR(Colors.Brown,"Brown"),
        };

        //スレートグレー
        private static readonly int slategray_num = 0;
        //プレーン(白)
        private static readonly int white_num = colors.Count - 2;
        //プレーン(黒)
        private static readonly int black_num = colors.Count - 1;

        private static bool toka = Properties.Settings.Default.ColorOpacity;

        public static int ColorThemeToInt { get { return (int)theme_select; } }


        public static THEME ColorTheme
        {
            get
            {
                return theme_select;
            }
            set
            {
                theme_select = value;
                setResources();
            }
        }


        public Title()
        {
            InitializeComponent();

            // A fresh SettingProgramPage is stored in MainWindow each time a Title is constructed,
            // and Setting_Page replaces it again before navigating.
            MainWindow.setting_program_page = new SettingProgramPage();
        }

        //色をindexと比較して返す
        public static Color getColor(int index)
        {
            // Throws ArgumentOutOfRangeException for an index outside 0 to colors.Count - 1.
            return colors[index].mycolor;
        }

        //色リストの文字列リスト
        public static List<string> getColorsStr()
        {
            List<string> strs = new List<string>();
            foreach (COLOR mycolor in colors)
            {
                strs.Add(mycolor.str);
            }
            return strs;
        }

        public static string getColorStr()
        {
            return colors[color_select].str;
        }

        public static int getColor1Num()
        {
            // Returns the first custom_colors index whose colour equals Brush1, or 0 (Black) when
            // none matches. The cast throws InvalidCastException if Brush1 is not a
            // SolidColorBrush.
            Color color = ((SolidColorBrush)Application.Current.Resources["Brush1"]).Color;
            for (int i = 0; i < custom_colors.Count;i++)
            {
                if (custom_colors[i].MyColor == color)
                    return i;
            }
            return 0;
        }

        public static void setColor1FromNum()
        {
            int num = Properties.Settings.Default.CustomColor1;
            Console.WriteLine(num);
            // A stored number at or beyond the end of the list resets both brushes to white on
            // black, not just Brush1, and a negative number throws from the list indexer.
            if (num < custom_colors.Count)
                Application.Current.Resources["Brush1"] = new SolidColorBrush(custom_colors[num].MyColor);
            else
            {
                Application.Current.Resources["Brush1"] = new SolidColorBrush(Colors.White);
                Application.Current.Resources["Brush2"] = new SolidColorBrush(Colors.Black);
            }
        }


        public static int getColor2Num()
        {
            Color color = ((SolidColorBrush)Application.Current.Resources["Brush2"]).Color;
            for (int i = 0; i < custom_colors.Count; i++)
            {
                if (custom_colors[i].MyColor == color)
                    return i;
            }
            // The fallback 1 is DarkGray in custom_colors.
            return 1;
        }

        public static void setColor2FromNum()
        {
            int num = Properties.Settings.Default.CustomColor2;
            if (num < custom_colors.Count)
                Application.Current.Resources["Brush2"] = new SolidColorBrush(custom_colors[num].MyColor);
            else
            {
                Application.Current.Resources["Brush1"] = new SolidColorBrush(Colors.White);
                Application.Current.Resources["Brush2"] = new SolidColorBrush(Colors.Black);
            }
        }

        public static void setColor(string str)
        {
            int i = 0;
            // Linear search by name; if no entry matches, i ends at colors.Count and the palette
            // falls back to index 0, DarkSlateGray.
            for (i = 0; i < colors.Count(); i++)
            {
                if (str == colors[i].str)
                {
                    break;
                }
            }
            if (i < colors.Count())
                color_select = i;
            else
                color_select = 0;

            changeResources();
        }

        public static void setCustomColor(COLOR color1,COLOR color2)
        {
            Application.Current.Resources["Brush1"] = new SolidColorBrush(color1.MyColor);
            Application.Current.Resources["Brush2"] = new SolidColorBrush(color2.MyColor);

            // Runs after both writes so that a pair of equal colours is replaced by white on black
            // before the background is updated.
            safeColorDuplication();
            setTokaResources();
        }

        public static void setColor1(COLOR color)
        {
            Application.Current.Resources["Brush1"] = new SolidColorBrush(color.MyColor);

            safeColorDuplication();
            setTokaResources();
        }

        public static void setColor2(COLOR color)
        {
            Application.Current.Resources["Brush2"] = new SolidColorBrush(color.MyColor);

            safeColorDuplication();
            setTokaResources();
        }

        public static void safeColorDuplication()
        {
            Color color1 = ((SolidColorBrush)Application.Current.Resources["Brush1"]).Color;
            Color color2 = ((SolidColorBrush)Application.Current.Resources["Brush2"]).Color;

            //文字色と背景色の色が重なっていたらもとに戻す
            if (color1 == color2)
            {
                Application.Current.Resources["Brush1"] = new SolidColorBrush(Colors.White);
                Application.Current.Resources["Brush2"] = new SolidColorBrush(Colors.Black);
            }
        }

        //モードの使用
        public static void ChangeTheme()
        {
            // Cycles NORMAL, WHITE, LIGHT, DARK and back to NORMAL, then rebuilds the brushes from
            // the new mode.
            switch (theme_select)
            {
                case THEME.NORMAL:
                    theme_select = THEME.WHITE;
                    break;
                case THEME.WHITE:
                    theme_select = THEME.LIGHT;
                    break;
                case THEME.LIGHT:
                    theme_select = THEME.DARK;
                    break;
                case THEME.DARK:
                    theme_select = THEME.NORMAL;
                    break;
                default:
                    break;
            }
            changeResources();
        }

        private static THEME ThemeRead()
        {
            int num = Properties.Settings.Default.ColorTheme;
            // Enum.IsDefined rejects numbers outside the declared values, so a stored 7 or -1
            // yields NORMAL instead of an undefined THEME.
            if (!Enum.IsDefined(typeof(THEME), num)) return THEME.NORMAL;
            return (Title.THEME)Enum.ToObject(typeof(Title.THEME), num);
        }

        public static void ChangeToka()
        { 
                setTokaResources();
        }
        public static void setTokaResources()
        {
            // An out-of-range palette index leaves the background untouched.
            if (color_select >= colors.Count()) return;
            if (toka)
            {
                // Brush1's string form is parsed for its red, green and blue bytes, and the
                // background gets a new brush with alpha 70 (of 255). With translucency off, the
                // resource brush itself becomes the background.
                byte[] colors_RGB = GetColorsRGB(((SolidColorBrush)Application.Current.Resources["Brush1"]).ToString());
                Application.Current.MainWindow.Background = new SolidColorBrush(Color.FromArgb(70, colors_RGB[0], colors_RGB[1], colors_RGB[2]));
            }
            else
                Application.Current.MainWindow.Background = (SolidColorBrush)Application.Current.Resources["Brush1"];
        }

        private static byte[] GetColorsRGB(string color_str)
        {
            byte[] colors_RGB = new byte[3];
            int cnt = 0;

            // Expects the #AARRGGBB form that a SolidColorBrush prints for sRGB colours. Starting
            // at index 3 skips the # and the alpha pair, so "#FF112233" yields bytes 0x11, 0x22,
            // 0x33 (17, 34, 51).
            for (int i = 3; i < color_str.Count(); i += 2)
            {
                int a = int.Parse(color_str.Substring(i, 2), System.Globalization.NumberStyles.AllowHexSpecifier);
                colors_RGB[cnt] = Convert.ToByte(a);
                cnt++;
            }

            return colors_RGB;
        }

        public static void ChangeColor()
        {
            // Steps through the palette and wraps from black_num, the last index (14), back to 0.
            color_select = color_select < black_num ? color_select + 1 : 0;
            changeResources();
        }

        public static void settingDefaultColor()
        {
            // Loads both saved custom colours first, so the clash check that follows sees both new
            // values before the background is refreshed.
            setColor1FromNum();
            setColor2FromNum();

            safeColorDuplication();
            setTokaResources();
        }

        //リソースの取得変更
        private static void changeResources()
        {
            if (color_select > colors.Count())
                color_select = 0;

            setResources();
        }

        private static void setResources()
        {
            // Brush1 and Brush2 are rebuilt together from color_select and theme_select before the
            // background is refreshed from the new Brush1.
            Application.Current.Resources["Brush1"] = getBrush1();
            Application.Current.Resources["Brush2"] = getBrush2();

            setTokaResources();
        }

        //下記は引っかかった設定を上書きする
        private static SolidColorBrush getBrush1()
        {
            //色の比較
            SolidColorBrush color1 = new SolidColorBrush(getColor(color_select));

            // NORMAL keeps the palette colour. WHITE swaps only slate grey, white and black for
            // other greys, LIGHT always uses white, and DARK always uses black. For example, WHITE
            // with Black selected gives LightGray here and Black from getBrush2.
            if (theme_select == THEME.WHITE)
            {
                if (color_select == slategray_num)
                {
                    color1 = LightSteelBlueBrush;
                }else if (color_select == white_num)
                {
                    color1 = DarkGrayBrush;
                }else if (color_select == black_num)
                {
                    color1 = LightGrayBrush;
                }
            }else if (theme_select == THEME.LIGHT)
            {
                color1 =WhiteBrush;
            }else if(theme_select == THEME.DARK)
            {
                color1 = BlackBrush;
            }

            return color1;
        }

        private static SolidColorBrush getBrush2()
        {
            //色の比較
            SolidColorBrush color2 = new SolidColorBrush(getColor(color_select));

            // NORMAL uses black, except LightSteelBlue for slate grey and white for black. WHITE
            // uses white, except DarkSlateGray, White and Black for those three entries. LIGHT and
            // DARK keep the palette colour apart from the listed exceptions. For example, LIGHT
            // with Crimson gives a white Brush1 and a crimson Brush2.
            if (theme_select == THEME.NORMAL)
            {
                if (color_select == slategray_num)
                {
                    color2 = LightSteelBlueBrush;
                }else if (color_select == black_num)
                {
                    color2 = WhiteBrush;
                }else
                {
                    color2 = BlackBrush;
                }
            }else if (theme_select == THEME.WHITE)
            {
                if (color_select == slategray_num)
                {
                    color2 = DarkSlateGrayBrush;
                }else if (color_select == white_num)
                {
                    color2 = WhiteBrush;
                }else if (color_select == black_num)
                {
                    color2 = BlackBrush;
                }
                else
                { 
                    color2 = WhiteBrush;
                }
            }else if (theme_select == THEME.LIGHT)
            {
                if (color_select == white_num)
                {
                    color2 = DarkGrayBrush;
                }
            }else if (theme_select == THEME.DARK)
            {
                if (color_select == slategray_num)
                {
                    color2 = LightSteelBlueBrush;
                }

                if (color_select == black_num)
                {
                    color2 = LightGrayBrush;
                }
            }
            return color2;
        }

        //ページ切り替え
        private void Start_Setting(object sender, RoutedEventArgs e)
        {
            // A new MoCard replaces MainWindow.card before the first setting page is created and
            // shown.
            MainWindow.card = new MoCard();
            MainWindow.setting0_page = new CreateSetting0();
            NavigationService.Navigate(MainWindow.setting0_page);
        }

        private void Select_Type(object sender, RoutedEventArgs e)
        {
            MainWindow.select_type_page = new SelectTypePage();
            NavigationService.Navigate(MainWindow.select_type_page);
        }


        private void Select_Print(object sender, RoutedEventArgs e)
        {
            MainWindow.print_select_page = new PrintSelect();
            NavigationService.Navigate(MainWindow.print_select_page);
        }

        private void Setting_Page(object sender, RoutedEventArgs e)
        {
            MainWindow.setting_program_page = new SettingProgramPage();
            NavigationService.Navigate(MainWindow.setting_program_page);

        }
    }
}
