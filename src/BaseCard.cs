/*
 * Renders a 744 by 1040 pixel card picture in two layers. Solid fills, an optional backing card,
 * an optional frame card and a cropped photo are written pixel by pixel into CardBase through
 * LockBits. pileUpImage then makes CardImage the same bitmap, and GDI+ text and the credit line
 * are drawn on CardImage, so every text call has to come after that assignment. The colour arrays,
 * flags and stored card pixels are shared state: the public setters fill them and each draw reads
 * them. Results leave as a saved file, as WPF ImageSource previews built from a GDI bitmap handle,
 * or as a 42-byte chunk that holds the base and frame colours.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using ImageSource = System.Windows.Media.ImageSource;

namespace Raldelio
{
    /// <summary>
    /// Derived cards add layers by overriding drawImage, drawForm, drawPartitionLine,
    /// fillTextAreaRGB, resetStatus and setChunkData, while the fill, line and text helpers stay
    /// shared.
    /// </summary>
    class BaseCard
    {
        protected String name;//カードの名前
        protected String form;//カードの種類
        protected string user_name;//作者
        /// <summary>
        /// When true, fillBaseRGB copies under_card_array over the whole card instead of painting
        /// BaseColor; setUnderCard does not set it, and resetImage clears it.
        /// </summary>
        protected bool under_check;
        /// <summary>
        /// When true, and only while use_frame is also true, the panel rectangles take their pixels
        /// from frame_card_array instead of flat FrameColor.
        /// </summary>
        protected bool frame_check;
        /// <summary>
        /// Set by setTrimming and readCardImage and cleared by resetImage; pileUpImage copies the
        /// photo only while both this and use_trimming are true.
        /// </summary>
        protected bool TrimmingFlag;

        /// <summary>
        /// Starts as a separate blank bitmap, but each draw path assigns CardBase to it, and from
        /// then on both fields refer to one bitmap.
        /// </summary>
        protected Bitmap CardImage = new Bitmap(CARD_WIDTH, CARD_HEIGHT);//出力用のbitmap
        protected Bitmap CardBase = new Bitmap(CARD_WIDTH, CARD_HEIGHT);//加工用のbitmap

        /// <summary>
        /// 600 by 400 equals GazoX2 - GazoX1 by GazoY2 - GazoY1, the exact block trimmingImage
        /// copies into the photo window.
        /// </summary>
        protected Bitmap CardTrimmingImage = new Bitmap(600,400);

        /// <summary>
        /// When false, the photo window is neither filled nor outlined nor given the photo, so the
        /// base colour or backing card shows there.
        /// </summary>
        protected bool use_trimming = true;
        /// <summary>
        /// When false, only the panel fills are skipped; fillTextAreaRGB, the outlines and the text
        /// still run.
        /// </summary>
        protected bool use_frame = true;


        public const int CARD_WIDTH = 744;//横幅744px
        public const int CARD_HEIGHT = 1040;//縦幅1040px
        /// <summary>
        /// For fills, each panel's X1/Y1 edge is inside and its X2/Y2 edge is outside: the name box
        /// covers columns 30 to 543 and rows 30 to 119. The outline lines are centred on these
        /// edges instead.
        /// </summary>
        protected const int NameX1 = 30;
        protected const int NameX2 = 544;
        protected const int NameY1 = 30;
        protected const int NameY2 = 120;
        protected const int FormX1 = 564;
        protected const int FormX2 = 714;
        protected const int FormY1 = 30;
        protected const int FormY2 = 120;
        protected const int GazoX1 = 72;
        protected const int GazoX2 = 672;
        protected const int GazoY1 = 130;
        protected const int GazoY2 = 530;
        protected const int StatusX1 = 40;
        protected const int StatusX2 = 704;
        protected const int StatusY1 = 540;
        protected const int StatusY2 = 970;
        /// <summary>
        /// Rows of the two horizontal partition lines inside the status area, which starts at row
        /// 540.
        /// </summary>
        protected const int Tag1Y = 596;
        protected const int Tag2Y = 652;

        /// <summary>
        /// Indexed [x, y, channel] with channels in memory order blue, green, red, as setCardArray
        /// reads them; alpha is not stored and is written back as 255.
        /// </summary>
        protected byte[,,] under_card_array = new byte[CARD_WIDTH, CARD_HEIGHT, 3];
        protected byte[,,] frame_card_array = new byte[CARD_WIDTH, CARD_HEIGHT, 3];

        /// <summary>
        /// The colour arrays are in red, green, blue order and each entry is expected within 0 to
        /// 255: fillRGB casts to byte, Color.FromArgb and Convert.ToByte reject other values.
        /// </summary>
        protected int[] BaseColor = { 255, 255, 255 };
        protected int[] EdgeColor = new int[3];
        protected int[] FrameColor = { 200, 200, 200 };
        protected int[] CreatedColor = new int[3];
        protected int[] LineColor = new int[3];
        protected int[] TextAreaColor = { 255, 255, 255 };
        protected int[] TextColor = new int[3];
        protected int[] FuchiTextColor = { 255, 255, 255 };
        protected int[] FuchiTextBorderColor = new int[3];
        /// <summary>
        /// Appears after "ver." in the footer drawn by drawCreatedBy.
        /// </summary>
        protected const String version = "000000";

        /// <summary>
        /// メモリを解放するメソッド
        /// </summary>
        /// <param name="hObject"></param>
        /// <returns></returns>
        [DllImport("gdi32.dll")]
        public static extern bool DeleteObject(IntPtr hObject);

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public BaseCard()
        {
            // resetOption repeats the base and frame values the field initialisers already give
            // and adds a black edge colour.
            resetOption();
        }

        /// <summary>
        /// カードの名前を変更するメソッド
        /// </summary>
        public string Name { get => name; set => name = value; }

        /// <summary>
        /// 製作者を変更するメソッド
        /// </summary>
        public string UserName { get => user_name; set => user_name = value; }

        public bool UseTrimming { get => use_trimming; set => use_trimming = value; }
        public bool UseFrame { get => use_frame; set => use_frame = value; }

        public bool UnderCheck { get => under_check; set => under_check = value; }
        public bool FrameCheck { get => frame_check; set => frame_check = value; }
        /// <summary>
        /// オプション色を初期化する
        /// </summary>
        public void resetOption()
        {
            for (int i = 0; i < 3; i++)
            {
                BaseColor[i] = 255;
                EdgeColor[i] = 0;
                FrameColor[i] = 200;
            }

        }
        /// <summary>
        /// 基本色を変更する機能
        /// </summary>
        /// <param name="r">赤</param>
        /// <param name="g">緑</param>
        /// <param name="b">青</param>
        public void setBaseColor(int r, int g, int b)
        {
            BaseColor[0] = r;
            BaseColor[1] = g;
            BaseColor[2] = b;
            // Only pure black (0,0,0) gets a light grey edge of 200,200,200; any other base, even
            // a near-black one like (1,0,0), gets a black edge.
            bool black_flag = false;
            if (r == 0 && g == 0 && b == 0)
            {
                for (int i = 0; i < 3; i++)
                {
                    EdgeColor[i] = 200;
                    black_flag = true;
                }
            }
            if (!black_flag)
            {
                for (int i = 0; i < 3; i++)
                {
                    EdgeColor[i] = 0;
                }
            }
        }
        /// <summary>
        /// 枠色を変更する機能
        /// </summary>
        /// <param name="r">赤</param>
        /// <param name="g">緑</param>
        /// <param name="b">青</param>
        public void setFrameColor(int r, int g, int b)
        {
            FrameColor[0] = r;
            FrameColor[1] = g;
            FrameColor[2] = b;
        }
        /// <summary>
        /// 製作者色を変更する機能
        /// </summary>
        /// <param name="r">赤</param>
        /// <param name="g">緑</param>
        /// <param name="b">青</param>
        public void setCreatedColor(int r, int g, int b)
        {
            CreatedColor[0] = r;
            CreatedColor[1] = g;
            CreatedColor[2] = b;
        }
        /// <summary>
        /// 仕切り線色を変更する機能
        /// </summary>
        /// <param name="r">赤</param>
        /// <param name="g">緑</param>
        /// <param name="b">青</param>
        public void setLineColor(int r, int g, int b)
        {
            LineColor[0] = r;
            LineColor[1] = g;
            LineColor[2] = b;
        }
        /// <summary>
        /// テキストエリア色を変更する機能
        /// </summary>
        /// <param name="r">赤</param>
        /// <param name="g">緑</param>
        /// <param name="b">青</param>
        public void setTextAreaColor(int r, int g, int b)
        {
            TextAreaColor[0] = r;
            TextAreaColor[1] = g;
            TextAreaColor[2] = b;
        }
        /// <summary>
        /// テキスト色を変更する機能
        /// </summary>
        /// <param name="r">赤</param>
        /// <param name="g">緑</param>
        /// <param name="b">青</param>
        public void setTextColor(int r, int g, int b)
        {
            TextColor[0] = r;
            TextColor[1] = g;
            TextColor[2] = b;
        }
        /// <summary>
        /// 縁付きテキスト内側の色を変更する機能
        /// </summary>
        /// <param name="r">赤</param>
        /// <param name="g">緑</param>
        /// <param name="b">青</param>
        public void setFuchiTextColor(int r, int g, int b)
        {
            FuchiTextColor[0] = r;
            FuchiTextColor[1] = g;
            FuchiTextColor[2] = b;
        }
        /// <summary>
        /// 縁付きテキスト縁の色を変更する機能
        /// </summary>
        /// <param name="r">赤</param>
        /// <param name="g">緑</param>
        /// <param name="b">青</param>
        public void setFuchiTextBorderColor(int r, int g, int b)
        {
            FuchiTextBorderColor[0] = r;
            FuchiTextBorderColor[1] = g;
            FuchiTextBorderColor[2] = b;
        }

        public void setUnderCard(Bitmap bmp)
        {
            // A bitmap of any other size is ignored without error, and under_card_array keeps its
            // previous pixels; under_check must be set separately for the pixels to be used.
            if (bmp.Width == CARD_WIDTH && bmp.Height == CARD_HEIGHT)
            {
                setCardArray(bmp, under_card_array);
            }
        }
        /// <summary>
        /// Uses the same size rule as setUnderCard; the stored pixels are only used inside the
        /// panel rectangles while frame_check is set.
        /// </summary>
        public void setFrameCard(Bitmap bmp)
        {
            if (bmp.Width == CARD_WIDTH && bmp.Height == CARD_HEIGHT)
            {
                setCardArray(bmp, frame_card_array);
            }
        }
        /// <summary>
        /// Locks in a premultiplied 32-bit format, so each pixel is four bytes, and keeps only the
        /// first three (blue, green, red); partly transparent source pixels arrive already scaled
        /// by their alpha.
        /// </summary>
        unsafe private void setCardArray(Bitmap bmp, byte[,,] array)
        {
            BitmapData bmpData = bmp.LockBits(
             new Rectangle(0, 0, bmp.Width, bmp.Height),
             ImageLockMode.ReadWrite, PixelFormat.Format32bppPArgb);

            for (int y = 0; y < bmp.Height; y++)
            {
                for (int x = 0; x < bmp.Width; x++)
                {
                    //横一列が何ピクセルになるか
                    //stride=4x+r
                    //x  width
                    //r  つめもの４で割りきれない場合に足されるおまけ(0以上
                    byte* p = (byte*)bmpData.Scan0 + y * bmpData.Stride + x * 4;
                    array[x, y, 0] = *(p + 0);
                    array[x, y, 1] = *(p + 1);
                    array[x, y, 2] = *(p + 2);
                }
            }

            // Without UnlockBits the bitmap stays locked, and the next LockBits on it fails.
            bmp.UnlockBits(bmpData);
        }

        /// <summary>
        /// Restores colours, the credit name and everything resetImage clears. The card name is
        /// left as it is, and setBaseColor(255,255,255) also brings back the black edge.
        /// </summary>
        public virtual void resetStatus()
        {
            setBaseColor(255, 255, 255);
            setFrameColor(200, 200, 200);
            setCreatedColor(0, 0, 0);
            setLineColor(0, 0, 0);
            UserName = "";
            resetImage();
        }

        /// <summary>
        /// Raldelioのチャンクデータを取得する
        /// </summary>
        /// <returns>Raldelioのデータ配列</returns>
        public byte[] getChunkData()
        {
            // 42 bytes: setChunkData zeroes them, puts 0, 0, 1 in bytes 0 to 2, the base colour in
            // 0x24 to 0x26 and the frame colour in 0x27 to 0x29; overrides can fill the rest.
            byte[] data = new byte[42];
            setChunkData(data);
            return data;
        }

        /// <summary>
        /// int型の値を2バイトのバイト配列に変換する
        /// </summary>
        /// <param name="num">変換したい値</param>
        /// <returns>変換後の値</returns>
        protected byte[] intTo2Byte(int? num)
        {
            // High byte first: 300 gives {0x01, 0x2C}, -1 gives {0xFF, 0xFF}, and 65836 (0x1012C)
            // also gives {0x01, 0x2C} because the masks drop everything above 16 bits.
            byte[] data = new byte[2];
            if (num == null)
            {
                data[0] = 0;
                data[1] = 0;
            }
            data[0] = Convert.ToByte(num >> 8 & 255);
            data[1] = Convert.ToByte(num & 255);
            return data;
        }

        /// <summary>
        /// 1引数2bitのバイト配列のデータをint型に変換する
        /// </summary>
        /// <param name="num1">最上位bit</param>
        /// <param name="num2">最下位bit</param>
        /// <returns>数値</returns>
        protected int byte2ToInt(byte num1, byte num2)
        {
            // Reverses intTo2Byte for 0 to 65535: 0x01 and 0x2C give 256 + 44 = 300. The value is
            // also written to the console.
            int num = (num1 << 8) + num2;
            Console.WriteLine(num);
            return num;
        }

        protected virtual void setChunkData(byte[] data) {

            // Clears every byte first so that slots no one writes are zero, whatever the caller's
            // array held.
            for (int i = 0; i < data.Length; i++)
            {
                data[i] = 0x00;
            }
            data[0x00] = 0x0;
            data[0x01] = 0x0;
            data[0x02] = 0x1;

            // Each component goes through Convert.ToByte, so a colour value outside 0 to 255
            // throws OverflowException here instead of wrapping.
            data[0x24] = Convert.ToByte(BaseColor[0]);
            data[0x25] = Convert.ToByte(BaseColor[1]);
            data[0x26] = Convert.ToByte(BaseColor[2]);

            data[0x27] = Convert.ToByte(FrameColor[0]);
            data[0x28] = Convert.ToByte(FrameColor[1]);
            data[0x29] = Convert.ToByte(FrameColor[2]);
        }
        /// <summary>
        /// 指定したパスに現在のカードの画像データを保存する
        /// </summary>
        /// <param name="file_pass">画像ファイルのパス</param>
        public void saveImage(String file_pass)
        {
            //カード画像を作成する
            drawImage();
            //カードデータを出力
            CardImage.Save(file_pass);
        }

        /// <summary>
        /// 画像をCardImageに積み重ねる
        /// </summary>
        private void pileUpImage()
        {
            // The order matters. The base fill or backing card covers every pixel first, then the
            // edge, the panels and the text area paint over it. The photo goes last, so nothing
            // covers it.
            fillBaseRGB();
            fillEdgeRGB();
            fillFrameRGB();
            // The photo needs both a loaded image and use_trimming; with use_trimming false,
            // fillFrameRGB has also left the window unfilled.
            if (TrimmingFlag && use_trimming)
            {
                trimmingImage();
            }
            // From here, text drawn on CardImage and lines drawn later through fillRGB on CardBase
            // end up in the same picture.
            CardImage = CardBase;
        }

        public void resetImage()
        {
            // Fresh bitmaps replace the old ones, which are disposed, so CardImage and CardBase are
            // separate objects again until the next draw.
            CardImage.Dispose();
            CardBase.Dispose();
            CardImage = new Bitmap(CARD_WIDTH, CARD_HEIGHT);
            CardBase = new Bitmap(CARD_WIDTH, CARD_HEIGHT);
            // The previous trimming bitmap, which may be the caller's own object from setTrimming,
            // is dropped rather than disposed.
            CardTrimmingImage = new Bitmap(600, 400);
            TrimmingFlag = false;
            // Clearing the checks leaves under_card_array and frame_card_array as they are, so
            // setting the checks again reuses the last loaded pixels.
            under_check = false;
            frame_check = false;
            // Text returns to black on white areas and outlined text to a black fill with a white
            // border. BaseColor, FrameColor, CreatedColor and LineColor are not touched here.
            setTextColor(0,0,0);
            setTextAreaColor(255, 255, 255);
            setFuchiTextColor(0,0,0);
            setFuchiTextBorderColor(255, 255, 255);
            use_frame = true;
            use_trimming = true;
        }

        /// <summary>
        /// Runs the full draw first. GetHbitmap allocates a GDI bitmap handle that the caller must
        /// free, hence the DeleteObject call once the WPF source is built.
        /// </summary>
        public ImageSource returnCardImageSource() {
            drawImage();
            IntPtr Hbitmap = CardImage.GetHbitmap();
            ImageSource wpfBitmap = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(
                    Hbitmap,
                    IntPtr.Zero,
                    System.Windows.Int32Rect.Empty,
                    System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
            DeleteObject(Hbitmap);
            return wpfBitmap;
        }

        /// <summary>
        /// 描画を行う
        /// </summary>
        virtual protected void drawImage()
        {
            pileUpImage();

            drawPartitionLine();
            drawFrameWakuLine();
            drawName();
            drawForm();
            drawCreatedBy();
        }

        /// <summary>
        /// Preview with only the base or backing card and the 2-pixel edge: no panels, photo, lines
        /// or text. Like a full draw, it leaves CardImage aliased to CardBase.
        /// </summary>
        public ImageSource returnBaseImageSource()
        {
            fillBaseRGB();
            fillEdgeRGB();
            CardImage = CardBase;
            IntPtr Hbitmap = CardImage.GetHbitmap();
            ImageSource wpfBitmap = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(
                    Hbitmap,
                    IntPtr.Zero,
                    System.Windows.Int32Rect.Empty,
                    System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
            DeleteObject(Hbitmap);
            return wpfBitmap;
        }

        /// <summary>
        /// Adds the panels and the text area over the base preview, without the photo, lines or
        /// text.
        /// </summary>
        public ImageSource returnFrameImageSource()
        {
            fillBaseRGB();
            fillEdgeRGB();
            fillFrameRGB();
            CardImage = CardBase;
            IntPtr Hbitmap = CardImage.GetHbitmap();
            ImageSource wpfBitmap = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(
                    Hbitmap,
                    IntPtr.Zero,
                    System.Windows.Int32Rect.Empty,
                    System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
            DeleteObject(Hbitmap);
            return wpfBitmap;
        }

        public ImageSource returnCreatedImageSource()
        {
            // Same as the frame preview, plus the version and creator text, which is drawn on
            // CardImage and so only once it is CardBase.
            fillBaseRGB();
            fillEdgeRGB();
            fillFrameRGB();
            CardImage = CardBase;
            drawCreatedBy();
            IntPtr Hbitmap = CardImage.GetHbitmap();
            ImageSource wpfBitmap = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(
                    Hbitmap,
                    IntPtr.Zero,
                    System.Windows.Int32Rect.Empty,
                    System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
            DeleteObject(Hbitmap);
            return wpfBitmap;
        }

        /// <summary>
        /// 基本色領域を塗る
        /// </summary>
        protected void fillBaseRGB()
        {
            int r = BaseColor[0];
            int g = BaseColor[1];
            int b = BaseColor[2];
            // With under_check set, the backing card replaces the base colour entirely, and r, g
            // and b go unused; the edge fill still paints over it right after.
            if (under_check)
            {
                fillUnderCardImage();
                return;
            }
            fillRGB(0, 0, CARD_WIDTH, CARD_HEIGHT, r, g, b);
        }
        /// <summary>
        /// エッジ領域を塗る
        /// </summary>
        protected void fillEdgeRGB()
        {
            int r = EdgeColor[0];
            int g = EdgeColor[1];
            int b = EdgeColor[2];
            // Four 2-pixel strips: rows 0-1 and 1038-1039 across the full width, then columns 0-1
            // and 742-743 between rows 2 and 1037, so each corner is painted once.
            int edge = 2;
            fillRGB(0, 0, CARD_WIDTH, edge, r, g, b);
            fillRGB(0, CARD_HEIGHT - edge, CARD_WIDTH, CARD_HEIGHT, r, g, b);
            fillRGB(0, edge, edge, CARD_HEIGHT - edge, r, g, b);
            fillRGB(CARD_WIDTH - edge, edge, CARD_WIDTH, CARD_HEIGHT - edge, r, g, b);
        }
        /// <summary>
        /// 大枠領域を塗る
        /// </summary>
        protected void fillFrameRGB()
        {
            // Either way the same four rectangles are used, and the photo rectangle is skipped
            // when use_trimming is false.
            if (use_frame)
            {
                int r = FrameColor[0];
                int g = FrameColor[1];
                int b = FrameColor[2];
                if (frame_check)
                {

                    fillFrameCardImage();
                }
                else
                {

                    fillRGB(NameX1, NameY1, NameX2, NameY2, r, g, b);
                    fillRGB(FormX1, FormY1, FormX2, FormY2, r, g, b);
                    if (use_trimming)
                    {
                        fillRGB(GazoX1, GazoY1, GazoX2, GazoY2, r, g, b);
                    }

                    fillRGB(StatusX1, StatusY1, StatusX2, StatusY2, r, g, b);
                }
            }
            // Runs even when use_frame is false. The base version does nothing, so only derived
            // cards paint text areas.
            fillTextAreaRGB();
        }

        virtual protected void fillTextAreaRGB() { }

        /// <summary>
        /// カード名を描画する
        /// </summary>
        protected void drawName()
        {
            // A null name draws nothing and leaves the name panel as filled.
            if (name == null)
            {
                return;
            }
            // The size steps down with length: up to 7 characters get 45, 8 to 14 get 34, 15 or
            // more get 27. Each is then scaled by 1.2, so 45 becomes a 54-pixel em.
            if (name.Length < 8)
            {
                drawFuchiMojiCenter(name,
                NameX1, NameY1, NameX2, NameY2,
                "ＭＳ ゴシック",
                45);
            }
            else if (name.Length<15)
            {
                drawFuchiMojiCenter(name,
                NameX1, NameY1, NameX2, NameY2,
                "ＭＳ ゴシック",
                34);
            }
            else
            {
                drawFuchiMojiCenter(name,
                NameX1, NameY1, NameX2, NameY2,
                "ＭＳ ゴシック",
                27);
            }
        }

        /// <summary>
        /// カードの種類を描画する
        /// </summary>
        virtual protected void drawForm()
        {
            // Outlined text at 40, which becomes a 48-pixel em, centred in the small box to the
            // right of the name.
            drawFuchiMojiCenter(form,
                FormX1, FormY1, FormX2, FormY2,
                "ＭＳ ゴシック",
                40);
        }

        /// <summary>
        /// 作成者を書く
        /// </summary>
        public void drawCreatedBy()
        {
            // The footer sits below the status area. The version box spans x 40 to 190 and y 990
            // to 1020, and the credit box spans x 190 to 704 and y 980 to 1020. Both right-align
            // their text, so the version ends where the credit box begins.
            int user_x = 190;
            int user_x2 = StatusX2;
            int user_y = StatusY2 + 10;
            int user_y2 = StatusY2 + 50;
            String user_msg = "";
            String ver_msg = "ver." + version;
            drawMojiColor(ver_msg,
                StatusX1, user_y + 10, user_x, user_y2,
                "ＭＳ ゴシック",
                20,
                CreatedColor[0], CreatedColor[1], CreatedColor[2]);
            // A null or empty user name returns after the version is drawn, so the footer never
            // shows a bare "Created By".
            if (user_name != null && user_name != "")
            {
                user_msg = "Created By " + user_name;
            }
            else
            {
                return;
            }
            drawMojiColor(user_msg,
                user_x, user_y, user_x2, user_y2,
                "ＭＳ ゴシック",
                25,
                CreatedColor[0], CreatedColor[1], CreatedColor[2]);
        }

        /// <summary>
        /// 画像トリミング
        /// </summary>
        /// <param name="image">トリミングファイル</param>
        public void setTrimming(Bitmap image)
        {
            // Keeps a reference to the caller's bitmap. trimmingImage reads exactly its top-left
            // 600 by 400 pixels, so the bitmap needs at least that size.
            CardTrimmingImage = image;
            TrimmingFlag = true;
        }
        
        /// <summary>
        /// 下敷きカードをセットする
        /// </summary>
        unsafe protected void fillUnderCardImage()
        {

            // Overwrites every pixel with the stored blue, green and red bytes and full alpha;
            // running columns in the outer loop gives the same result as row order.
            BitmapData CardData = CardBase.LockBits(new Rectangle(0, 0, CardBase.Width, CardBase.Height),
                ImageLockMode.ReadWrite, PixelFormat.Format32bppPArgb);


            for (int x = 0; x < CardBase.Width; x++)
            {
                for (int y = 0; y < CardBase.Height; y++)
                {
                    byte* p = (byte*)CardData.Scan0 + y * CardData.Stride + x * 4;
                    p[0] = under_card_array[x, y, 0];
                    p[1] = under_card_array[x, y, 1];
                    p[2] = under_card_array[x, y, 2];
                    p[3] = 255;
                }
            }

            CardBase.UnlockBits(CardData);
        }
        /// <summary>
        /// 枠を描く
        /// </summary>
        protected void fillFrameCardImage()
        {
            // Copies the frame card only inside the panel rectangles, so the base or backing card
            // shows in the gaps between them.
            fillImage(frame_card_array, NameX1,NameY1,NameX2,NameY2);
            fillImage(frame_card_array, FormX1, FormY1, FormX2, FormY2);
            if (use_trimming)
            {
                fillImage(frame_card_array, GazoX1, GazoY1, GazoX2, GazoY2);
            }
            fillImage(frame_card_array, StatusX1, StatusY1, StatusX2, StatusY2);
        }

        unsafe protected void fillImage(byte[,,] array,int x,int y,int x2,int y2)
        {
            // Copies the half-open box x to x2-1 and y to y2-1 from the array at the same
            // coordinates, so the stored card and the output line up pixel for pixel. Nothing
            // clips, so the box must lie within 744 by 1040.
            BitmapData CardData = CardBase.LockBits(new Rectangle(0, 0, CardBase.Width, CardBase.Height),
                ImageLockMode.ReadWrite, PixelFormat.Format32bppPArgb);


            for (int i = x; i < x2; i++)
            {
                for (int j = y; j < y2; j++)
                {
                    byte* p = (byte*)CardData.Scan0 + j * CardData.Stride + i * 4;
                    p[0] = array[i,j,0];
                    p[1] = array[i, j, 1];
                    p[2] = array[i, j, 2];
                    p[3] = 255;
                }
            }

            CardBase.UnlockBits(CardData);
        }
        /// <summary>
        /// トリミング画像を描く
        /// </summary>
        unsafe protected void trimmingImage()
        {
            //CardBaseをトリミング画像描画にあわせてLock
            BitmapData CardData = CardBase.LockBits(new Rectangle(0, 0, CardBase.Width, CardBase.Height),
                ImageLockMode.ReadWrite, PixelFormat.Format32bppPArgb);
            //トリミング画像をロック
            BitmapData TrimmingImage = CardTrimmingImage.LockBits(new Rectangle(0, 0, CardTrimmingImage.Width, CardTrimmingImage.Height),
                ImageLockMode.ReadWrite, PixelFormat.Format32bppPArgb);

            // Photo pixel (x, y) lands at card pixel (x + 72, y + 130), so the fixed loop fills
            // exactly the window from 72,130 to 671,529.
            for (int y = 0; y < 400; y++)
            {
                for (int x = 0; x < 600; x++)
                {
                    byte* p = (byte*)CardData.Scan0 + (y + GazoY1) * CardData.Stride + (x + GazoX1) * 4;
                    //トリミング画像のBmpの(y,x)座標を見る
                    byte* q = (byte*)TrimmingImage.Scan0 + (y) * TrimmingImage.Stride + (x) * 4;
                    p[0] = q[0];
                    p[1] = q[1];
                    p[2] = q[2];
                    // Alpha is forced to 255, so partly transparent photo areas become opaque on
                    // the card.
                    p[3] = 255;
                }
            }

            CardTrimmingImage.UnlockBits(TrimmingImage);
            CardBase.UnlockBits(CardData);
        }


        /// <summary>
        /// 横線を描く
        /// </summary>
        /// <param name="y">縦の座標</param>
        /// <param name="x1">線左端 x1<x2</param>
        /// <param name="x2">線右端 x1<x2</param>
        /// <param name="line_width">線の太さ</param>
        /// <param name="r">R</param>
        /// <param name="g">G</param>
        /// <param name="b">B</param>
        protected void drawHolizontalLine(int y,int x1,int x2,int line_width,int r,int g,int b)
        {
            // Centres the band on y, and with an odd width the extra row falls below: width 3 at y
            // 30 gives y1 = 29 and y2 = 32, which covers rows 29 to 31.
            int y1 = y - line_width / 2;//16-6/2=13
            int y2 = y1+line_width;//13+6=19
            fillRGB(x1,y1,x2,y2,r,g,b);
        }

        protected void drawHolizontalLineMyColor(int y, int x1, int x2, int line_width)
        {
            // Same line, but in LineColor, which every partition and outline line in this class
            // uses.
            drawHolizontalLine(y, x1, x2, line_width, LineColor[0], LineColor[1], LineColor[2]);
        }

        /// <summary>
        /// 縦線を描く
        /// </summary>
        /// <param name="x">横の座標</param>
        /// <param name="y1">線上端 y1<y2</param>
        /// <param name="y2">線下端 y1<y2</param>
        /// <param name="line_width">線の太さ</param>
        /// <param name="r">R</param>
        /// <param name="g">G</param>
        /// <param name="b">B</param>
        protected void drawVerticalLine(int x,int y1, int y2, int line_width, int r,int g, int b)
        {
            // Width 6 at x 372 gives x1 = 369 and x2 = 375, which covers columns 369 to 374.
            int x1 = x - line_width / 2;//16-6/2=13
            int x2 = x1 + line_width;//13+6=19
            fillRGB(x1,y1, x2,y2, r,g,b);
        }

        protected void drawVerticalLineMyColor(int x, int y1, int y2, int line_width)
        {
            drawVerticalLine(x, y1, y2, line_width, LineColor[0], LineColor[1], LineColor[2]);
        }

        /// <summary>
        /// 正方形を指定のrgbで塗りつぶす
        /// </summary>
        /// <param name="x1">左端</param>
        /// <param name="y1">上端</param>
        /// <param name="x2">右端　※左端＜右端にすること</param>
        /// <param name="y2">下端　※左端＜下端にすること</param>
        /// <param name="r">R</param>
        /// <param name="g">G</param>
        /// <param name="b">B</param>
        unsafe protected void fillRGB(int x1,int y1,int x2, int y2,int r,int g,int b)
        { 
            //データを操作していく
            BitmapData CardData = CardBase.LockBits(new Rectangle(0, 0, CardBase.Width, CardBase.Height),
                ImageLockMode.ReadWrite, PixelFormat.Format32bppPArgb);

            // Fills the half-open box x1 to x2-1 and y1 to y2-1; when x2 <= x1 or y2 <= y1 nothing
            // is written. Each call locks and unlocks the whole bitmap, and no coordinate is
            // clipped.
            for (int y = y1; y < y2; y++)
            {
                for (int x = x1; x < x2; x++)
                {
                    //横一列が何ピクセルになるか
                    //stride=4x+r
                    //x  width
                    //r  つめもの４で割りきれない場合に足されるおまけ(0以上
                    byte* p = (byte*)CardData.Scan0 + y * CardData.Stride + x * 4;
                    // Memory order for this format is blue, green, red, alpha, hence the reversed
                    // writes; the byte casts keep only the low 8 bits, so 256 would become 0.
                    p[0] = (byte)b;//B
                    p[1] = (byte)g;//G
                    p[2] = (byte)r;//R
                    p[3] = 255;
                }
            }
            CardBase.UnlockBits(CardData);
        }

        /// <summary>
        /// フォントを作成する
        /// </summary>
        /// <param name="font_name">フォント名</param>
        /// <param name="font_size">フォントの大きさ</param>
        /// <returns>Font</returns>
        private Font createFont(String font_name, int font_size)
        {
            // Every size is scaled by 1.2 and taken in pixel units: 20 becomes 24 and 25 becomes
            // 30.
            int size = (int)(font_size * 1.2);
            return new Font(
            font_name,
            size, GraphicsUnit.Pixel);
        }
        /// <summary>
        /// 四角の中心に縁なし文字を描く
        /// </summary>
        /// <param name="str">文字列</param>
        /// <param name="x1">文字列を描画する四角の左端</param>
        /// <param name="y1">文字列を描画する四角の上端</param>
        /// <param name="x2">文字列を描画する四角の右端　x1<x2</param>
        /// <param name="y2">文字列を描画する四角の下端　y1<y2</param>
        /// <param name="font_name">フォント名</param>
        /// <param name="font_size">フォントの大きさ</param>
        unsafe protected void drawMojiCenter(String str, 
            int x1, int y1, int x2, int y2, 
            String font_name, int font_size)
        {
            // Centres the text both ways in the box in TextColor; DrawString wraps text that is
            // too wide at word breaks and clips what still overflows the rectangle.
            Graphics g = Graphics.FromImage(CardImage);

            g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;

            //フォント
            using Font font = createFont(font_name, font_size);

            using StringFormat sf = new StringFormat();
            sf.Alignment = StringAlignment.Center;//X方向の中央
            sf.LineAlignment = StringAlignment.Center;//Y方向の中央

            RectangleF rect = new RectangleF(x1, y1, x2 - x1, y2 - y1);

            using SolidBrush sb = new SolidBrush(Color.FromArgb(TextColor[0], TextColor[1], TextColor[2]));

            g.DrawString(str, font, sb, rect, sf);

            //メモリを解放
            g.Dispose();
        }
        /// <summary>
        /// 四角の中心に縁付き文字を描く
        /// </summary>
        /// <param name="str">文字列</param>
        /// <param name="x1">文字列を描画する四角の左端</param>
        /// <param name="y1">文字列を描画する四角の上端</param>
        /// <param name="x2">文字列を描画する四角の右端　x1<x2</param>
        /// <param name="y2">文字列を描画する四角の下端　y1<y2</param>
        /// <param name="font_name">フォント名</param>
        /// <param name="font_size">フォントの大きさ</param>
        protected void drawFuchiMojiCenter(String str, 
            int x1, int y1, int x2, int y2, 
            String font_name ,int font_size)
        {
            // The outline comes from stroking the glyph path in the border colour with a pen size
            // / 5 pixels wide, then filling the same path in the inner colour. For font_size 45
            // that gives size 54 and a 10-pixel pen, which leaves about 5 pixels of border outside
            // each glyph.
            int size = (int)(font_size * 1.2);
            int edge = 5;
            Graphics g = Graphics.FromImage(CardImage);

            g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;

            using StringFormat sf = new StringFormat();
            sf.Alignment = StringAlignment.Center;
            sf.LineAlignment = StringAlignment.Center;

            using System.Drawing.Drawing2D.GraphicsPath gpath = new System.Drawing.Drawing2D.GraphicsPath();
            RectangleF rec = new RectangleF(x1, y1, x2-x1, y2-y1);
            using FontFamily family = new FontFamily(font_name);
            // AddString takes size directly as the em height, already scaled by 1.2 above, so this
            // text matches the size createFont would give.
            gpath.AddString(
                str,
                family,
                (int)FontStyle.Regular,
                size,
                rec, 
                sf);

            //縁の色
            Color fp = Color.FromArgb(FuchiTextBorderColor[0],FuchiTextBorderColor[1],FuchiTextBorderColor[2]);
            //内部の色
            Color ib = Color.FromArgb(FuchiTextColor[0],FuchiTextColor[1],FuchiTextColor[2]);

            using Pen pen = new Pen(
                    fp, size / edge)
            {
                LineJoin = System.Drawing.Drawing2D.LineJoin.Round
            };

            g.DrawPath(pen, gpath);
            using SolidBrush brush = new SolidBrush(ib);
            // Filling after stroking hides the inner half of the pen; in the reverse order the
            // border would eat into the letters.
            g.FillPath(brush, gpath);

            using Font font = createFont(font_name, size);
            g.Dispose();
        }

        /// <summary>
        /// 四角の左に縁なし文字を描く
        /// </summary>
        /// <param name="str">文字列</param>
        /// <param name="x1">文字列を描画する四角の左端</param>
        /// <param name="y1">文字列を描画する四角の上端</param>
        /// <param name="x2">文字列を描画する四角の右端　x1<x2</param>
        /// <param name="y2">文字列を描画する四角の下端　y1<y2</param>
        /// <param name="font_name">フォント名</param>
        /// <param name="font_size">フォントの大きさ</param>
        unsafe protected void drawMojiLeft(String str,
            int x1, int y1, int x2, int y2,
            String font_name, int font_size)
        {
            Graphics g = Graphics.FromImage(CardImage);

            g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;

            //フォント
            using Font font = createFont(font_name, font_size);

            using StringFormat sf = new StringFormat();
            // Anchors text at the top-left of the box, whereas the outlined left variant centres
            // it vertically.
            sf.Alignment = StringAlignment.Near;//X方向の左
            sf.LineAlignment = StringAlignment.Near;//Y方向の上

            RectangleF rect = new RectangleF(x1, y1, x2 - x1, y2 - y1);

            using SolidBrush sb = new SolidBrush(Color.FromArgb(TextColor[0], TextColor[1], TextColor[2]));

            g.DrawString(str, font, sb, rect, sf);

            //メモリを解放
            g.Dispose();
        }


        /// <summary>
        /// 四角の左に縁付き文字を描く
        /// </summary>
        /// <param name="str">文字列</param>
        /// <param name="x1">文字列を描画する四角の左端</param>
        /// <param name="y1">文字列を描画する四角の上端</param>
        /// <param name="x2">文字列を描画する四角の右端　x1<x2</param>
        /// <param name="y2">文字列を描画する四角の下端　y1<y2</param>
        /// <param name="font_name">フォント名</param>
        /// <param name="font_size">フォントの大きさ</param>
        protected void drawFuchiMojiLeft(String str,
            int x1, int y1, int x2, int y2,
            String font_name, int font_size)
        {
            // Uses the same stroke-then-fill outline as drawFuchiMojiCenter, with the text
            // starting at the left edge and centred vertically.
            int size = (int)(font_size * 1.2);
            int edge = 5;
            Graphics g = Graphics.FromImage(CardImage);

            g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;

            using StringFormat sf = new StringFormat();
            sf.Alignment = StringAlignment.Near;
            sf.LineAlignment = StringAlignment.Center;

            using System.Drawing.Drawing2D.GraphicsPath gpath = new System.Drawing.Drawing2D.GraphicsPath();
            RectangleF rec = new RectangleF(x1, y1, x2 - x1, y2 - y1);
            using FontFamily family = new FontFamily(font_name);
            gpath.AddString(
                str,
                family,
                (int)FontStyle.Regular,
                size,
                rec,
                sf);

            //縁の色
            Color fp = Color.FromArgb(FuchiTextBorderColor[0], FuchiTextBorderColor[1], FuchiTextBorderColor[2]);
            //内部の色
            Color ib = Color.FromArgb(FuchiTextColor[0], FuchiTextColor[1], FuchiTextColor[2]);

            using Pen pen = new Pen(
                    fp, size / edge)
            {
                LineJoin = System.Drawing.Drawing2D.LineJoin.Round
            };

            g.DrawPath(pen, gpath);
            using SolidBrush brush = new SolidBrush(ib);
            g.FillPath(brush, gpath);

            using Font font = createFont(font_name, size);
            g.Dispose();
        }
        /// <summary>
        /// 四角の右側に色付きの文字を描く
        /// </summary>
        /// <param name="str">文字列</param>
        /// <param name="x1">文字列を描く四角の左端</param>
        /// <param name="y1">文字列を描く四角の上端</param>
        /// <param name="x2">文字列を描く四角の右端</param>
        /// <param name="y2">文字列を描く四角の下端</param>
        /// <param name="font_name">フォント名</param>
        /// <param name="font_size">フォントの大きさ</param>
        /// <param name="r">赤</param>
        /// <param name="g">緑</param>
        /// <param name="b">青</param>
        protected void drawMojiColor(String str,
            int x1, int y1, int x2, int y2,
            String font_name, int font_size,
            int r, int g, int b)
        {
            Graphics graphics = Graphics.FromImage(CardImage);

            graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
            graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;

            //フォント
            using Font font = createFont(font_name, font_size);

            //文字列描画の色
            using SolidBrush sb = new SolidBrush(Color.FromArgb(r,g,b));

            using StringFormat sf = new StringFormat();
            // Right-aligned and vertically centred, in the colour passed in rather than TextColor.
            sf.Alignment = StringAlignment.Far;//X方向の右
            sf.LineAlignment = StringAlignment.Center;//Y方向の中央



            RectangleF rect = new RectangleF(x1, y1, x2 - x1, y2 - y1);

            graphics.DrawString(str, font, sb, rect, sf);

            //メモリを解放
            graphics.Dispose();
        }


        /// <summary>
        /// キリ合わせ文字列
        /// </summary>
        /// <param name="num">キリ合わせする数</param>
        /// <param name="keta">最大8桁</param>
        /// <returns>キリ合わせされた文字列</returns>
        public String spaceCalculation(int num,int keta)
        {
            // Adds one space for each power of ten from 10^keta down to 10 that num is below. With
            // num 42 and keta 3: 1000 and 100 add spaces, 10 breaks, so the result is two spaces.
            // Any num of 10^keta or more gets none, and 0 or a negative num gets keta spaces.
            String msg = "";
            for (int i = 0; i < keta; i++)
            {
                int s = (int)Math.Pow(10, keta - i);
                if (num >= s) break;
                msg += " ";
            }
            return msg;
        }
        /// <summary>
        /// タグフォントの大きさ判定
        /// </summary>
        /// <param name="str_num"></param>
        /// <returns></returns>
        protected int tagsFontSize(int str_num)
        {
            // Under 7 characters gives 30, exactly 7 gives 25, and 8 or more gives 20.
            if (str_num < 7)
            {
                return 30;
            }
            else if (str_num < 8)
            {
                return 25;
            }
            else
            {
                return 20;
            }
        }
        /// <summary>
        /// 仕切りを描く
        /// </summary>
        virtual protected void drawPartitionLine()
        {
            // vw is the midpoint of the status area, (40 + 704) / 2 = 372. The 6-pixel lines at
            // rows 596 and 652 mark off two tag rows at its top, and the vertical line splits them
            // from row 540 down to 652.
            int vw = (StatusX1 + StatusX2) / 2;
            //タグ横線1
            drawHolizontalLineMyColor(Tag1Y, StatusX1, StatusX2, 6);
            //タグ横線2
            drawHolizontalLineMyColor(Tag2Y, StatusX1, StatusX2, 6);
            //タグ縦線
            drawVerticalLineMyColor(vw, StatusY1, Tag2Y, 6);
        }

        /// <summary>
        /// 枠を描く
        /// </summary>
        private void drawFrameWakuLine()
        {
            // Each 3-pixel line is centred on a panel edge. A left or top line covers one pixel
            // outside the fill and two inside it, and a right or bottom line at X2 or Y2 covers
            // one inside and two outside, since 543 is the last filled column of the name box.
            drawHolizontalLineMyColor(NameY1, NameX1, NameX2, 3);
            drawHolizontalLineMyColor(NameY2, NameX1, NameX2, 3);
            drawVerticalLineMyColor(NameX1, NameY1, NameY2, 3);
            drawVerticalLineMyColor(NameX2, NameY1, NameY2, 3);

            drawHolizontalLineMyColor(FormY1, FormX1, FormX2, 3);
            drawHolizontalLineMyColor(FormY2, FormX1, FormX2, 3);
            drawVerticalLineMyColor(FormX1, FormY1, FormY2, 3);
            drawVerticalLineMyColor(FormX2, FormY1, FormY2, 3);

            // The photo outline follows the same use_trimming rule as the photo and its fill.
            if (use_trimming)
            {
                drawHolizontalLineMyColor(GazoY1, GazoX1, GazoX2, 3);
                drawHolizontalLineMyColor(GazoY2, GazoX1, GazoX2, 3);
                drawVerticalLineMyColor(GazoX1, GazoY1, GazoY2, 3);
                drawVerticalLineMyColor(GazoX2, GazoY1, GazoY2, 3);
            }


            drawHolizontalLineMyColor(StatusY1, StatusX1, StatusX2, 3);
            drawHolizontalLineMyColor(StatusY2, StatusX1, StatusX2, 3);
            drawVerticalLineMyColor(StatusX1, StatusY1, StatusY2, 3);
            drawVerticalLineMyColor(StatusX2, StatusY1, StatusY2, 3);
        }

        /// <summary>
        /// 指定した場所から画像を読み込む
        /// </summary>
        /// <param name="file_path">アドレス</param>
        public void readCardImage(String file_path)
        {
            // The file is cropped at the photo window's own position, 72,130, with size 600 by
            // 400. It must therefore be at least 672 by 530, like a full card-layout image. The
            // crop becomes the photo and sets TrimmingFlag, as setTrimming does.
            Bitmap image = (Bitmap)Image.FromFile(file_path);

            //切り取る位置とサイズを指定 ただしくは(x,y,width,height)
            int x = GazoX1;
            int y = GazoY1;
            int w = GazoX2 - GazoX1;
            int h = GazoY2 - GazoY1;

            //Rectangle構造体
            Rectangle cloneRect = new Rectangle(x, y, w, h);

            //cloneメソッドで指定した位置とサイズを切り取る
            Bitmap cloneBitmap = image.Clone(cloneRect, image.PixelFormat);
            image.Dispose();

            //反映する
            CardTrimmingImage = cloneBitmap;
            TrimmingFlag = true;
        }
    }
}
