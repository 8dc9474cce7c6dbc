/*
 * Lets the user build a card's base layer and frame layer from picture files, and sends base and
 * frame colours from colour pickers, all into the shared card in MainWindow.card. Both layers take
 * the same path: OpenCard loads and checks a picture, arrow handlers move it on a card-sized
 * canvas by changing a negative offset, and when the pointer leaves that canvas UpdateImg or
 * UpdateImg2 copies the visible 744×1040 window into a new bitmap and hands it to the card. Each
 * layer keeps its own set of fields for picture, size, offsets, changed flag and opened flag.
 * Checkboxes decide which sources the card uses, and after each change the preview images are
 * fetched from the card again.
 */
using DialogForWPF;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;

namespace Raldelio
{
    /// <summary>
    /// Setting2Base.xaml の相互作用ロジック
    /// </summary>
	public partial class Setting2Base : Page
    {
        /// <summary>
        /// Holds the System.Drawing copy of the picture from the most recent render; FillFrame
        /// disposes it and makes a new one on every call.
        /// </summary>
        private Bitmap ImgBit;
        private BitmapImage OpenImg;
        private string file_name;
        /// <summary>
        /// Offsets of the base picture's top-left corner on its canvas, in pixels; the slide
        /// handlers keep them between the card size minus the picture size and zero, so the picture
        /// always covers the card.
        /// </summary>
        private int trimming_x=0;
        private int trimming_y=0;
        private int img_height;
        private int img_width;
        /// <summary>
        /// Set when the base picture is loaded or moved; UpdateImg renders only while it is set and
        /// clears it afterwards, so leaving the canvas without moving costs nothing.
        /// </summary>
        bool changed_flag = false;
        /// <summary>
        /// The fields from here to changed_flag2 mirror the ones above for the frame layer.
        /// </summary>
        private BitmapImage OpenImg2;
        private string file_name2;
        private int trimming_x2 = 0;
        private int trimming_y2 = 0;
        private int img_height2;
        private int img_width2;
        bool changed_flag2 = false;
        /// <summary>
        /// True once a picture for the layer has been opened successfully; the checkbox handlers
        /// combine it with the checkbox, so UnderCheck and FrameCheck stay false until a picture
        /// exists.
        /// </summary>
        private bool open=false;
        private bool open2 = false;
        /// <summary>
        /// The card shared through MainWindow.card; every handler writes settings into it and reads
        /// preview image sources back from it.
        /// </summary>
        private BaseCard bc;
        public List<SelectColor> colors;

        public Setting2Base()
        {
            bc = MainWindow.card;
            colors= new List<SelectColor>();

            InitializeComponent();
            bc = MainWindow.card;
            // These match the inverted handlers below, where an unticked Check_Box2 or Check_Box3
            // means true.
            bc.UseTrimming = true;
            bc.UseFrame = true;
            ResetImage1();
            ResetImage2();
        }

        public void ResetImage1()
        {
            card_image.Source = bc.returnBaseImageSource();

        }
        public void ResetImage2()
        {
            card_image2.Source = bc.returnFrameImageSource();
        }



        private void OpenUnderCard(object sender, RoutedEventArgs e)
        {
            // OpenCard receives the base layer's fields by reference and writes the new picture,
            // size and offsets straight into them; if the user cancels or the file is refused,
            // open keeps its earlier value and UpdateImg renders only if an earlier move is still
            // pending.
            OpenCard(ref OpenImg, ref open_image, Check_Box, ref file_name, ref img_height, ref img_width, ref trimming_x, ref trimming_y, ref changed_flag, ref open);
            bc.UnderCheck = open;
            UpdateImg();
        }

        private void OpenFrameCard(object sender, RoutedEventArgs e)
        {
            OpenCard(ref OpenImg2, ref open_image2, FrameCheck_Box, ref file_name2, ref img_height2, ref img_width2, ref trimming_x2, ref trimming_y2, ref changed_flag2, ref open2);
            bc.FrameCheck = open2;
            UpdateImg2();
        }

        /// <summary>
        /// Shared by both layers: every ref parameter is a field of one layer, so a successful load
        /// updates that layer's picture, size, image control, offsets and flags in place.
        /// </summary>
        private void OpenCard(ref BitmapImage bitmapimage, ref System.Windows.Controls.Image open_img, CheckBox checkbox,ref string fn,ref int height,ref int width,ref int trix,ref int triy ,ref bool changed, ref bool opened)
        {
            FileDialogController fdc = new FileDialogController(FileDialogMode.OpenFile, "画像ファイルを選択");
            fdc.AddUsualPath(SpecialFolder.DesktopPath, SpecialFolder.PicturesPath);
            fdc.AddExtensions(("png", ".png"), ("jpg", ".jpg"));
            if (fdc.SelectPath())
            {
                // Only the first selected path is used.
                var path = fdc.SelectedPaths[0];
                try
                {
                    BitmapImage bi = new BitmapImage();
                    bi.BeginInit();
                    bi.CacheOption = BitmapCacheOption.Default;
                    bi.CreateOptions = BitmapCreateOptions.DelayCreation;
                    bi.UriSource = new Uri(path, UriKind.Absolute);

                    // The EXIF rotation has to be set between BeginInit and EndInit, because
                    // BitmapImage properties can only be set during initialisation.
                    checkExif(ref bi, path);

                    bi.EndInit();
                    // The picture must cover the whole 744×1040 card. When it is smaller, the
                    // method returns before the stored picture, its size, the image control, the
                    // offsets and the flags change.
                    if (bi.PixelWidth < BaseCard.CARD_WIDTH || bi.PixelHeight < BaseCard.CARD_HEIGHT)
                    {
                        SettingDialog.ShowMessageDialog("注意", "744×1040(pixel)より大きくなければいけません");
                        return;
                    }
                    fn = path;
                    bitmapimage = bi;
                    height = bitmapimage.PixelHeight;
                    width = bitmapimage.PixelWidth;
                    open_img.Source = bitmapimage;
                    // A new picture starts at offset 0,0 with its top-left corner on the card's
                    // top-left corner, and the control is sized one unit per picture pixel.
                    triy = 0;
                    trix = 0;  
                    open_img.Width = width;
                    open_img.Height = height;
                    Canvas.SetLeft(open_img, trix);
                    Canvas.SetTop(open_img, triy);

                    changed = true;
                    opened = true;
                    if (checkbox.IsChecked != true)
                    {
                        checkbox.IsChecked = true;
                    }
                }
                catch
                {
                    // An exception from reading, decoding or the EXIF check lands here before any
                    // field of the layer has been changed.
                    SettingDialog.ShowMessageDialog("エラー", "ファイルを開けませんでした");
                }
                
            }
        }

        /// <summary>
        /// Opens the file a second time only to read its EXIF orientation tag, and sets the
        /// matching Rotation on the BitmapImage that is still being initialised.
        /// </summary>
        private void checkExif(ref BitmapImage bi,string fn)
        {
            using FileStream stream = File.OpenRead(fn);
            var decoder = BitmapFrame.Create(stream);
            var metadata = decoder.Metadata as BitmapMetadata;
            stream.Position = 0;

            //画像ファイルを読み込む際の回転方法を指定(手持ち端末での撮影で縦横が表示されたときに縦に表示するための工夫らしい)
            string orientationQuery = "/app1/ifd/exif:{uint=274}";
            if (metadata.ContainsQuery(orientationQuery))
            {
                // Values 1 and 2 need no turn, 3 turns 180°, 6 turns 90° and 8 turns 270°; any
                // other value, including 4, 5 and 7, leaves the rotation unchanged.
                switch (Convert.ToUInt32(metadata.GetQuery(orientationQuery)))
                {
                    case 1:
                    case 2:
                        break;
                    case 3:
                        bi.Rotation = Rotation.Rotate180;
                        break;
                    case 6:
                        bi.Rotation = Rotation.Rotate90;
                        break;
                    case 8:
                        bi.Rotation = Rotation.Rotate270;
                        break;
                }
            }
            stream.Close();

        }

        private void CheckUnderCard(object sender, RoutedEventArgs e)
        {
            // The layer is used only when the box is ticked and a picture has been opened; ticking
            // the box before choosing a file still gives false.
            bc.UnderCheck = Check_Box.IsChecked==true && open;
            ResetImage1();
            ResetImage2();
        }

        private void CheckFrame(object sender, RoutedEventArgs e)
        {
            bc.FrameCheck = FrameCheck_Box.IsChecked == true && open2;
            ResetImage1();
            ResetImage2();
        }

        private void CheckUseTrimming(object sender, RoutedEventArgs e)
        {
            // Inverted: a ticked Check_Box2 turns trimming off and an unticked one turns it on;
            // Check_Box3 works the same way for the frame below.
            bc.UseTrimming = Check_Box2.IsChecked != true;
            ResetImage1();
            ResetImage2();

        }

        private void CheckUseFrame(object sender, RoutedEventArgs e)
        {
            bc.UseFrame = Check_Box3.IsChecked != true;
            ResetImage2();
        }

        private void Mouse_In_Label(object sender, QueryCursorEventArgs e)
        {
            // On a cursor query the base positioning canvas is shown, but only while Check_Box is
            // ticked.
            if (Check_Box.IsChecked == true)
            {
                Base_Canvas.Visibility = Visibility.Visible;
            }
        }

        private void Mouse_Leave_Canvas(object sender, MouseEventArgs e)
        {
            Base_Canvas.Visibility = Visibility.Hidden;
            // Leaving the canvas is what commits the moves: UpdateImg renders the new window into
            // the card if any slide or load changed the layer.
            UpdateImg();

        }

        private void Mouse_In_Label2(object sender, QueryCursorEventArgs e)
        {
            // The frame canvas also stays hidden while the frame is turned off through Check_Box3.
            if (FrameCheck_Box.IsChecked == true && bc.UseFrame)
            {
                Frame_Canvas.Visibility = Visibility.Visible;
            }
        }

        private void Mouse_Leave_Canvas2(object sender, MouseEventArgs e)
        {
            Frame_Canvas.Visibility = Visibility.Hidden;
            UpdateImg2();
        }

        private void Slide_Up(object sender, RoutedEventArgs e)
        {
            // Offsets stay at or below zero: an increase that would make trimming_y positive is
            // dropped, so at -3 it becomes -2 and at 0 nothing happens. The other slide handlers
            // use the same pattern for the other edges and for the frame fields.
            if ( (trimming_y + 1) > 0)
            {
            }
            else
            {
                trimming_y++;
                Canvas.SetTop(open_image, trimming_y);
                changed_flag = true;
            }
        }

        private void FrameSlide_Up(object sender, RoutedEventArgs e)
        {
            if ((trimming_y2 + 1) > 0)
            {
            }
            else
            {
                trimming_y2++;
                Canvas.SetTop(open_image2, trimming_y2);
                changed_flag2 = true;
            }
        }

        private void Slide_Left(object sender, RoutedEventArgs e)
        {
            if ( (trimming_x + 1) > 0)
            {
            }
            else
            {
                trimming_x++;
                Canvas.SetLeft(open_image, trimming_x);
                changed_flag = true;
            }
        }

        private void FrameSlide_Left(object sender, RoutedEventArgs e)
        {
            if ((trimming_x2 + 1) > 0)
            {
            }
            else
            {
                trimming_x2++;
                Canvas.SetLeft(open_image2, trimming_x2);
                changed_flag2 = true;
            }
        }

        private void Slide_Right(object sender, RoutedEventArgs e)
        {
            // Decreasing is allowed only while the picture's right edge lies beyond the card
            // width: with img_width 800 and trimming_x at -55 the sum 745 exceeds 744, so the
            // offset becomes -56; then -56 + 800 = 744 stops further moves, giving the range 744 -
            // img_width to 0.
            if ( (trimming_x + img_width) <= BaseCard.CARD_WIDTH)
            {
            }
            else
            {
                trimming_x--;
                Canvas.SetLeft(open_image, trimming_x);
                changed_flag = true;
            }
        }

        private void FrameSlide_Right(object sender, RoutedEventArgs e)
        {
            if ((trimming_x2 + img_width2) <= BaseCard.CARD_WIDTH)
            {
            }
            else
            {
                trimming_x2--;
                Canvas.SetLeft(open_image2, trimming_x2);
                changed_flag2 = true;
            }
        }

        private void Slide_Down(object sender, RoutedEventArgs e)
        {
            // Same rule vertically: trimming_y never drops below CARD_HEIGHT minus img_height, so
            // the bottom of the card stays covered.
            if ( (trimming_y + img_height) <= BaseCard.CARD_HEIGHT)
            {
            }
            else
            {
                trimming_y--;
                Canvas.SetTop(open_image, trimming_y);
                changed_flag = true;
            }
        }

        private void FrameSlide_Down(object sender, RoutedEventArgs e)
        {
            if ((trimming_y2 + img_height2) <= BaseCard.CARD_HEIGHT)
            {
            }
            else
            {
                trimming_y2--;
                Canvas.SetTop(open_image2, trimming_y2);
                changed_flag2 = true;
            }
        }

        private void UpdateImg()
        {
            // Nothing is rendered before a base picture exists, or when no move or load happened
            // since the last render.
            if (changed_flag && OpenImg != null)
            {
                // A fresh card-sized bitmap is made each time; pixels that FillFrame does not
                // write keep the new bitmap's initial value.
                Bitmap card_base = new Bitmap(BaseCard.CARD_WIDTH, BaseCard.CARD_HEIGHT);
                FillFrame(OpenImg, card_base, trimming_x, trimming_y);
                bc.setUnderCard(card_base);

                ResetImage1();
                ResetImage2();
                // Cleared only after the card has the new bitmap, so the next canvas leave skips
                // rendering until something moves again.
                changed_flag = false;
            }
        }

        private void UpdateImg2()
        {
            if (changed_flag2 && OpenImg2 != null)
            {
                Bitmap card_base = new Bitmap(BaseCard.CARD_WIDTH, BaseCard.CARD_HEIGHT);
                FillFrame(OpenImg2, card_base, trimming_x2, trimming_y2);

                bc.setFrameCard(card_base);
                ResetImage2();
                changed_flag2 = false;
            }
        }

        /// <summary>
        /// Copies the card-sized window of the picture that starts at picture pixel (-tr_x, -tr_y)
        /// into card_base, pixel by pixel through raw pointers, which is why the method is marked
        /// unsafe.
        /// </summary>
        private unsafe void FillFrame(BitmapImage bitmap_i, Bitmap card_base, int tr_x, int tr_y)
        {
            // The copy made by the last render is released before it is replaced.
            ImgBit?.Dispose();
            ImgBit = BitmapImageConvertionBitmap(bitmap_i);


            //1ピクセル4バイト(RGBA)と決まっているので、1ピクセルずつデータを触ります
            System.Drawing.Imaging.BitmapData tobmpData = card_base.LockBits(new System.Drawing.Rectangle(0, 0, card_base.Width, card_base.Height),
                System.Drawing.Imaging.ImageLockMode.ReadWrite,
                System.Drawing.Imaging.PixelFormat.Format32bppArgb);

            // Both bitmaps are locked as 32-bit ARGB, so GDI+ converts whatever format the BMP
            // round trip produced and each pixel is exactly four bytes in either buffer.
            System.Drawing.Imaging.BitmapData frombmpData = ImgBit.LockBits(new System.Drawing.Rectangle(0, 0, ImgBit.Width, ImgBit.Height),
                System.Drawing.Imaging.ImageLockMode.ReadWrite,
                System.Drawing.Imaging.PixelFormat.Format32bppArgb);


            // 全ピクセル捜査
            for (int y = 0; y < BaseCard.CARD_HEIGHT; y++)
            {
                for (int x = 0; x < BaseCard.CARD_WIDTH; x++)
                {
                    // Card pixel (x, y) reads picture pixel (x - tr_x, y - tr_y); with tr_x = -56
                    // and tr_y = -10, card pixel (0, 0) takes picture pixel (56, 10). The bounds
                    // test skips any card pixel whose source would fall outside the picture.
                    if ((0 <= y - tr_y) && (y - tr_y < ImgBit.Height) && (0 <= x - tr_x) && (x - tr_x < ImgBit.Width))
                    {
                        // Rows are addressed by Stride rather than width times four, because a
                        // buffer row can be longer than its pixels.
                        byte* to = (byte*)tobmpData.Scan0 + (y * tobmpData.Stride) + (x * 4);
                        byte* from = (byte*)frombmpData.Scan0 + ((y - tr_y) * frombmpData.Stride) + ((x - tr_x) * 4);

                        // All four bytes are copied, so the picture's alpha reaches the card
                        // unchanged.
                        to[0] = from[0];
                        to[1] = from[1];
                        to[2] = from[2];
                        to[3] = from[3];
                    }
                }
            }




            // Both locks are released before the bitmaps are used again; ImgBit stays alive in its
            // field after this.
            ImgBit.UnlockBits(frombmpData);
            card_base.UnlockBits(tobmpData);
        }


        /// <summary>
        /// Turns a WPF BitmapImage into a System.Drawing Bitmap by encoding it as BMP into memory
        /// and decoding that stream with GDI+, so the rotation set on the BitmapImage is part of
        /// the encoded pixels.
        /// </summary>
        private Bitmap BitmapImageConvertionBitmap(BitmapImage bitmapImage)
        {
            // BitmapImageからBitmapを生成し返却
            using (MemoryStream stream = new MemoryStream())
            {
                var encoder = new BmpBitmapEncoder();
                encoder.Frames.Add(BitmapFrame.Create(bitmapImage));
                encoder.Save(stream);

                using Bitmap bitmap = new Bitmap(stream);
                // A Bitmap read from a stream needs that stream for its whole life, so a copy is
                // returned that no longer depends on the MemoryStream disposed at the end of this
                // block.
                return new Bitmap(bitmap);
            }
        }

        private void ColorPickerButton_FocusableChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ColorPickerButton button = sender as ColorPickerButton;

            // The base colour refreshes both previews, while the frame colour below refreshes only
            // the frame preview; both handlers read the picker's CurrentColor and pass on only its
            // red, green and blue.
            bc.setBaseColor(button.CurrentColor.R, button.CurrentColor.G, button.CurrentColor.B);
            ResetImage1();
            ResetImage2();
        }

        private void ColorPickerButton2_FocusableChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ColorPickerButton button = sender as ColorPickerButton;

            bc.setFrameColor(button.CurrentColor.R, button.CurrentColor.G, button.CurrentColor.B);
            ResetImage2();
        }
    }

    /// <summary>
    /// Wraps a single integer in a settable property.
    /// </summary>
    public struct ColorValue
    {
        public int Value { get; set; }
    }
}
