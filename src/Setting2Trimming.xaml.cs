/*
 * Lets the user frame a picture in a 600 by 400 window of a canvas, or draw ink instead, and
 * renders the result into MainWindow.card through setTrimming. In framing mode, the image's
 * top-left canvas position (trimming_x, trimming_y) and its centre move together through drag,
 * slide buttons and zoom. Loading, sliding and zooming set changed_flag. UpdateImg renders only
 * when that flag is set and an image is loaded, which it checks when the pointer leaves the canvas
 * or framing mode is chosen. Ink mode renders the strokes over the chosen background when the
 * pointer leaves the ink canvas or that mode is chosen.
 */
namespace Raldelio
{
  using System;
  using System.Collections.Generic;
  using System.Drawing;
  using System.Drawing.Imaging;
  using System.IO;
  using System.Linq;
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Input;
  using System.Windows.Media;
  using System.Windows.Media.Imaging;
  using ColorDialogForWPF;
  using DialogForWPF;
  using Color = System.Windows.Media.Color;
  using PixelFormat = System.Drawing.Imaging.PixelFormat;
  using Point = System.Windows.Point;

  /// <summary>
  /// 画像切り抜きのクラスです。
  /// </summary>
  public partial class Setting2Trimming : Page
  {
    /// <summary>
    /// 開いた画像のファイルの詳細を表します。
    /// </summary>
    public BitmapImage OpenImg;

    /// <summary>
    /// bmp形式にした画像です。
    /// </summary>
    public Bitmap ImgBit;

    /// <summary>
    /// ユーザが指定した画像のファイル名が格納されています。
    /// </summary>
    public string file_name;

    /// <summary>
    /// 開いた画像の左上のx座標が格納されています。
    /// </summary>
    public int trimming_x;

    /// <summary>
    /// 開いた画像の左上のy座標が格納されています。
    /// </summary>
    public int trimming_y;

    /// <summary>
    /// 開いた画像の中心のx座標が格納されています。
    /// </summary>
    public int center_x;

    /// <summary>
    /// 開いた画像の中心のy座標が格納されています。
    /// </summary>
    public int center_y;

    /// <summary>
    /// 開いた画像の縦の長さを表します。
    /// </summary>
    public int img_height;

    /// <summary>
    /// 開いた画像の横の長さを表します。
    /// </summary>
    public int img_width;

    /// <summary>
    /// 黒枠の色を指定する変数です。
    /// </summary>
    public int border_count;

    /// <summary>
    /// 背景色を指定する変数です。
    /// </summary>
    public int canvas_count;

    /// <summary>
    /// 画像の拡大縮小の倍率を表す変数です。
    /// </summary>
    public int magnification = 100;

    /// <summary>
    /// 画像が変更されたかどうかを表すフラグです。
    /// </summary>
    public bool changed_flag;

    /// <summary>
    /// 黒枠の色の配列です。
    /// </summary>
    private Color[] border_colors = new Color[] { Colors.Black, Colors.White, Colors.Red, Colors.Blue };

    /// <summary>
    /// 背景色の配列です。
    /// </summary>
    private Color[] canvas_colors = new Color[] { Colors.White, Colors.Black, Colors.Gray };

    /// <summary>
    /// 画像をドラッグしているかどうかを表すフラグです。
    /// </summary>
    private bool mouse_down;

    /// <summary>
    /// ドラック操作をし始めたときのマウスの座標を表します。
    /// </summary>
    private Point mouse_point;

    /// <summary>
    /// ドラッグしているときのマウスの座標を表します。
    /// </summary>
    private Point current_point;

    private List<Rect> stroks = new List<Rect>();

    /// <summary>
    /// 画像切り抜きのクラスのコンストラクタです。
    /// </summary>
    public Setting2Trimming()
    {
      this.InitializeComponent();
      // Controls start hidden and are shown while the pointer is over the canvas and no drag is
      // under way.
      this.HideButton();
      // Both colours start at index 0 of their arrays, matching border_count and canvas_count at
      // 0, so the first click moves to index 1.
      this.frame_border.BorderBrush = new SolidColorBrush(border_colors[0]);
      this.trimming_canvas.Background = new SolidColorBrush(canvas_colors[0]);

      // Drawing stays off until a palette colour is chosen in ColorChanged, which switches to ink
      // or erase.
      this.DrawArea.EditingMode = InkCanvasEditingMode.None;
      // The starting weight 10 is also written to WeightButton, whose text upPenWeight reads back
      // as the current weight.
      this.changePenWeight(10);
    }

    public void deleteStroke()
    {
      this.DrawArea.Strokes.Clear();
    }

    public void backStroke()
    {
      var c = this.DrawArea.Strokes.Count();
      // With no strokes there is nothing to remove, so the call does nothing.
      if (c == 0) { return; }

      // The last stroke in the collection is removed, so repeated calls undo strokes newest first.
      this.DrawArea.Strokes.Remove(this.DrawArea.Strokes[c - 1]);
    }

    /// <summary>
    /// Width and height are set together so the pen tip keeps equal sides, and the button text
    /// doubles as the stored weight.
    /// </summary>
    public void changePenWeight(int weight)
    {
      this.DrawArea.DefaultDrawingAttributes.Width = weight;
      this.DrawArea.DefaultDrawingAttributes.Height = weight;
      this.WeightButton.Content = weight.ToString();
    }

    /// <summary>
    /// Steps the pen weight through a cycle: from the starting 10 it goes 12, 14 and on up to 20,
    /// then 25, 30, 40, 50, and after 50 back to 1 and then 2.
    /// </summary>
    public void upPenWeight()
    {
      // The current weight is parsed from the button text written by changePenWeight.
      var weight = Convert.ToInt32(this.WeightButton.Content.ToString());

      if (weight == 1)
      {
        // 1 jumps to 2 so the later steps of 2 stay on even values.
        weight = 2;
      }
      else if (weight < 20)
      {
        weight += 2;
      }
      else if (weight < 30)
      {
        // Example: 20 becomes 25 and 25 becomes 30.
        weight += 5;
      }
      else if (weight < 50)
      {
        // Example: 30 becomes 40 and 40 becomes 50.
        weight += 10;
      }
      else
      {
        // 50 or more wraps back to the thinnest pen.
        weight = 1;
      }

      this.changePenWeight(weight);
    }

    public void Reset()
    {
    }

    /// <summary>
    /// マウスのカーソルが、切り抜いた画像にかかったときに、スライドボタンを表示するメソッドです。
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void Mouse_In_Canvas(object sender, MouseEventArgs e)
    {
      // During a drag the controls stay hidden until the button is released.
      if (mouse_down)
      {
        return;
      }

      this.changeVisibility(Visibility.Visible);
    }

    /// <summary>
    /// Shows or hides every framing control at once, including the grid that holds them.
    /// </summary>
    private void changeVisibility(Visibility visibility)
    {
      this.open_file_button.Visibility = visibility;
      this.minus_button.Visibility = visibility;
      this.plus_button.Visibility = visibility;
      this.frame_button.Visibility = visibility;
      this.back_button.Visibility = visibility;
      this.button_grid.Visibility = visibility;
    }

    /// <summary>
    /// マウスのカーソルが切り抜いた画像にかからなくなったときに、スライドボタンを消すメソッドです。
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void Mouse_Leave_Canvas(object sender, MouseEventArgs e)
    {
      // Leaving the canvas ends any drag, so a button released outside it does not leave the image
      // following the pointer when it comes back.
      this.mouse_down = false;
      this.HideButton();
      // Leaving the canvas is the point at which a moved or zoomed image is rendered into the
      // card.
      this.UpdateImg();
    }

    /// <summary>
    /// ボタンを消すメソッド。
    /// </summary>
    private void HideButton()
    {
      this.changeVisibility(Visibility.Hidden);
    }

    /// <summary>
    /// 画像を更新するメソッドです。
    /// </summary>
    private void UpdateImg()
    {
      // Nothing is rendered until an image has loaded and something has set changed_flag.
      if (this.changed_flag && this.OpenImg != null)
      {
        // A new card-sized bitmap is filled and handed to the card on each render.
        Bitmap card_base = new Bitmap(BaseCard.CARD_WIDTH, BaseCard.CARD_HEIGHT);
        this.FillFrame(card_base);
      }
    }

    /// <summary>
    /// Copies the part of the image lying inside the frame window (canvas x 150 to 750, y 100 to
    /// 500) into the top-left 600 by 400 pixels of card_base, centred, and paints the rest opaque
    /// black.
    /// </summary>
    private unsafe void FillFrame(Bitmap card_base)
    {
      // The copy made by the last render is released before it is replaced.
      this.ImgBit?.Dispose();
      // The WPF image is turned into a GDI+ bitmap so its pixels can be read directly.
      this.ImgBit = BitmapImageConvertionBitmap(this.OpenImg);

      int height = this.ImgBit.Height;
      int width = this.ImgBit.Width;

      // left, right, up and down clip the image rectangle to the window in canvas coordinates.
      // Example: an 800 by 600 image loaded at (50, 0) gives left 150, right 750, up 100, down
      // 500.
      int left = Math.Max(this.trimming_x, 150);
      int right = Math.Min(this.trimming_x + width, 750);
      int up = Math.Max(this.trimming_y, 100);
      int down = Math.Min(this.trimming_y + height, 500);

      // These give the offset of the first visible pixel inside the source image; for the example,
      // 150 - 50 = 100 and 100 - 0 = 100.
      int original_x_start = Math.Max(150 - this.trimming_x, 0);
      int original_y_start = Math.Max(100 - this.trimming_y, 0);

      int frame_width = right - left;
      int frame_height = down - up;
      // The visible piece is centred in the 600 by 400 output. Example: a 300 by 200 image at
      // (300, 200) gives a 300 by 200 piece placed at (150, 100), while the full 600 by 400 piece
      // of the first example lands at (0, 0).
      int dst_x_start = (600 - frame_width) / 2;
      int dst_y_start = (400 - frame_height) / 2;

      // If the image lies wholly outside the window, width or height is zero or negative, and
      // every output pixel becomes black.
      bool has_visible_part = frame_width > 0 && frame_height > 0;

      // Both bitmaps are locked as 32bpp premultiplied ARGB, so each pixel is four bytes in B, G,
      // R, A order and can be copied byte for byte.
      BitmapData base_data = card_base.LockBits(new Rectangle(0, 0, card_base.Width, card_base.Height), ImageLockMode.ReadWrite, PixelFormat.Format32bppPArgb);
      BitmapData src_data = this.ImgBit.LockBits(new Rectangle(0, 0, this.ImgBit.Width, this.ImgBit.Height), ImageLockMode.ReadWrite, PixelFormat.Format32bppPArgb);
      for (int y = 0; y < 400; y++)
      {
        for (int x = 0; x < 600; x++)
        {
          // Rows are stepped by Stride because a row in memory may be longer than width times
          // four.
          byte* base_color = (byte*)base_data.Scan0 + y * base_data.Stride + x * 4;
          if (has_visible_part && y >= dst_y_start && x >= dst_x_start && (y < dst_y_start + frame_height) && (x < dst_x_start + frame_width))
          {
            // Output (x, y) reads source (x - dst_x_start + original_x_start, y - dst_y_start +
            // original_y_start); in the 300 by 200 example, output (150, 100) reads source (0, 0).
            byte* color = (byte*)src_data.Scan0 + (y + original_y_start - dst_y_start) * src_data.Stride + (x + original_x_start - dst_x_start) * 4;
            *base_color = *color;
            *(base_color + 1) = *(color + 1);
            *(base_color + 2) = *(color + 2);
            *(base_color + 3) = *(color + 3);
            continue;
          }

          *base_color = 000; // B
          *(base_color + 1) = 000; // G
          *(base_color + 2) = 000; // R
          *(base_color + 3) = 255; // A
        }
      }

      // Both bitmaps are unlocked before card_base is passed on; ImgBit is kept so the next render
      // can dispose it.
      this.ImgBit.UnlockBits(src_data);
      card_base.UnlockBits(base_data);
      MainWindow.card.setTrimming(card_base);
    }

    /// <summary>
    /// ファイル選択をするボタンのイベントです。
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void FileOpenButton_Click(object sender, RoutedEventArgs e)
    {
      // The dialog offers the desktop and pictures folders and only png and jpg files.
      FileDialogController controller = new FileDialogController(FileDialogMode.OpenFile, "画像ファイルを選択");
      controller.AddUsualPath(new string[] { SpecialFolder.DesktopPath, SpecialFolder.PicturesPath });
      controller.AddExtensions(("png", ".png"), ("jpg", ".jpg"));
      if (controller.SelectPath())
      {
        // Only the first selected path is used.
        string path = controller.SelectedPaths[0];
        // A file that cannot be opened puts back the image and path loaded before.
        BitmapImage old_img = this.OpenImg;
        string old_name = this.file_name;
        try
        {
          this.OpenImg = new BitmapImage();
          this.OpenImg.BeginInit();
          this.OpenImg.CacheOption = BitmapCacheOption.Default;
          this.OpenImg.CreateOptions = BitmapCreateOptions.DelayCreation;
          this.OpenImg.UriSource = new Uri(path, UriKind.Absolute);
          // file_name is set before checkExif because checkExif opens the file by that field, not
          // through the image.
          this.file_name = path;
          // checkExif runs between BeginInit and EndInit because Rotation can only be set while
          // the BitmapImage is being initialised.
          this.checkExif(ref OpenImg);
          this.OpenImg.EndInit();

          this.open_image.Source = this.OpenImg;

          // The pixel sizes at 100 percent are kept as the base that resizeOpenImg scales from.
          this.img_height = this.OpenImg.PixelHeight;
          this.img_width = this.OpenImg.PixelWidth;
          // The image is centred on (450, 300), the middle of the frame window; an 800 by 600
          // image lands at (50, 0).
          this.trimming_y = 300 - (this.img_height / 2);
          this.trimming_x = 450 - (this.img_width / 2);
          this.center_y = this.trimming_y + (this.img_height / 2);
          this.center_x = this.trimming_x + (this.img_width / 2);
          this.open_image.Width = this.img_width;
          this.open_image.Height = this.img_height;
          Canvas.SetLeft(this.open_image, this.trimming_x);
          Canvas.SetTop(this.open_image, this.trimming_y);
          // A new image starts at 100 percent and marks the card for rendering.
          this.magnification = 100;
          this.changed_flag = true;
        }
        catch
        {
          this.OpenImg = old_img;
          this.file_name = old_name;
          this.open_image.Source = old_img;
          SettingDialog.ShowMessageDialog("エラー", "ファイルを開けませんでした");
        }
      }
    }

    /// <summary>
    /// 画像のメタデータを解析し、その情報から回転処理を行うメソッドです。
    /// </summary>
    /// <param name="bi"></param>
    private void checkExif(ref BitmapImage bi)
    {
      // The file is opened a second time, apart from the BitmapImage, only to read its metadata.
      string path = this.file_name;
      using FileStream stream = File.OpenRead(path);
      BitmapMetadata bitmapMetadata = BitmapFrame.Create(stream).Metadata as BitmapMetadata;
      stream.Position = 0;
      const string query = "/app1/ifd/exif:{uint=274}";
      // A file without this tag keeps the default rotation.
      if (bitmapMetadata.ContainsQuery(query))
      {
        // Values 3, 6 and 8 set rotations of 180, 90 and 270 degrees; 1, 2 and any other value
        // leave Rotation as it was.
        switch (Convert.ToUInt32(bitmapMetadata.GetQuery(query)))
        {
          case 1:
                  // 回転処理はなし
            break;
          case 2:
                  // 回転処理はなし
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

    /// <summary>
    /// BitmapImage型からBitmap型に変換する関数。
    /// </summary>
    /// <param name="bitmapImage"></param>
    private Bitmap BitmapImageConvertionBitmap(BitmapImage bitmapImage)
    {
      // The image is encoded as BMP into memory and loaded from there by GDI+.
      using (MemoryStream outStream = new MemoryStream())
      {
        BmpBitmapEncoder enc = new BmpBitmapEncoder();
        enc.Frames.Add(BitmapFrame.Create(bitmapImage));
        enc.Save(outStream);
        using Bitmap bitmap = new Bitmap(outStream);
        // A copy is returned because a GDI+ bitmap loaded from a stream needs that stream to stay
        // open, and this one is disposed on return.
        return new Bitmap(bitmap);
      }
    }

    /// <summary>
    /// マウスのカーソルを"ハンド"の見た目にします。
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void Mouse_In_Image(object sender, QueryCursorEventArgs e)
    {
      e.Cursor = Cursors.Hand;
    }

    /// <summary>
    /// マウスを押したときのイベントです。
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void open_image_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
      this.mouse_down = true;
      // Positions are taken relative to trimming_canvas, the same space as trimming_x and
      // trimming_y.
      this.mouse_point = e.GetPosition(this.trimming_canvas);
      this.HideButton();
      // Marking the event handled keeps it from reaching the canvas beneath.
      e.Handled = true;
    }

    /// <summary>
    /// マウスを移動させたときのイベントです。
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void open_image_MouseMove(object sender, MouseEventArgs e)
    {
      if (!this.mouse_down)
      {
        return;
      }

      this.current_point = e.GetPosition(this.trimming_canvas);
      // Deltas are truncated to whole pixels; a pointer moving from x 10.4 to 12.9 moves the image
      // 2 pixels.
      int change_x = (int)(this.current_point.X - this.mouse_point.X);
      int change_y = (int)(this.current_point.Y - this.mouse_point.Y);
      this.trimming_x += change_x;
      this.trimming_y += change_y;
      // The centre moves with the image so a later zoom keeps it where it was dragged.
      this.center_x += change_x;
      this.center_y += change_y;
      Canvas.SetLeft(this.open_image, this.trimming_x);
      Canvas.SetTop(this.open_image, this.trimming_y);
      // The reference point advances on each move so each delta counts only the movement since the
      // last event.
      this.mouse_point = this.current_point;
      e.Handled = true;
    }

    /// <summary>
    /// マウスを離したときのイベントです。
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void open_image_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
    {
      this.mouse_down = false;
      // Controls come back after the drag; rendering waits until the pointer leaves the canvas.
      this.changeVisibility(Visibility.Visible);
      e.Handled = true;
    }

    /// <summary>
    /// 上ボタンのイベントです。
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void Slide_Up(object sender, RoutedEventArgs e)
    {
      // Raising trimming_y moves the image one pixel down on the canvas, with the centre kept in
      // step.
      this.trimming_y++;
      this.center_y++;
      Canvas.SetTop(this.open_image, this.trimming_y);
      this.changed_flag = true;
    }

    /// <summary>
    /// 左ボタンのイベントです。
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void Slide_Left(object sender, RoutedEventArgs e)
    {
      // Raising trimming_x moves the image one pixel right on the canvas, with the centre kept in
      // step.
      this.trimming_x++;
      this.center_x++;
      Canvas.SetLeft(this.open_image, this.trimming_x);
      this.changed_flag = true;
    }

    /// <summary>
    /// 右ボタンのイベントです。
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void Slide_Right(object sender, RoutedEventArgs e)
    {
      // Lowering trimming_x moves the image one pixel left on the canvas.
      this.trimming_x--;
      this.center_x--;
      Canvas.SetLeft(this.open_image, this.trimming_x);
      this.changed_flag = true;
    }

    /// <summary>
    /// 下ボタンのイベントです。
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void Slide_Down(object sender, RoutedEventArgs e)
    {
      // Lowering trimming_y moves the image one pixel up on the canvas.
      this.trimming_y--;
      this.center_y--;
      Canvas.SetTop(this.open_image, this.trimming_y);
      this.changed_flag = true;
    }

    /// <summary>
    /// 拡大ボタンのイベントです。
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void Click_Expansion(object sender, RoutedEventArgs e)
    {
      // Each click adds 20 percentage points with no upper limit; before any image is loaded, only
      // the number changes.
      this.magnification += 20;

      if (this.file_name != null)
      {
        this.resizeOpenImg();
      }
    }

    /// <summary>
    /// 縮小ボタンのイベントです。
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void Click_Shrink(object sender, RoutedEventArgs e)
    {
      this.magnification -= 20;
      // Shrinking stops at 20 percent: 20 minus 20 gives 0, which is raised back to 20.
      this.magnification = this.magnification < 20 ? 20 : this.magnification;

      if (this.file_name != null)
      {
        this.resizeOpenImg();
      }
    }

    /// <summary>
    /// 開いた画像を倍率に合わせて変更するメソッドです。
    /// </summary>
    private void resizeOpenImg()
    {
      // The image is decoded again from the file at the new width each time, not scaled from the
      // displayed image.
      this.OpenImg = new BitmapImage();
      this.OpenImg.BeginInit();
      this.OpenImg.CacheOption = BitmapCacheOption.Default;
      this.OpenImg.CreateOptions = BitmapCreateOptions.DelayCreation;
      // Width is scaled from the width at load, and height follows from the aspect ratio because
      // only DecodePixelWidth is set. Example: 800 wide at 120 percent decodes 960 wide.
      this.OpenImg.DecodePixelWidth = (this.img_width * this.magnification) / 100;
      this.OpenImg.UriSource = new Uri(this.file_name, UriKind.Absolute);
      // A fresh BitmapImage starts unrotated, so the file's rotation is applied again.
      this.checkExif(ref this.OpenImg);
      this.OpenImg.EndInit();

      this.open_image.Source = this.OpenImg;

      // Sizes are read back from the decoded image rather than computed.
      int height = this.OpenImg.PixelHeight;
      int width = this.OpenImg.PixelWidth;
      // The image is placed again around the stored centre so zooming keeps it in place. This
      // relies on center_x and center_y being kept in step by the slide buttons and the drag.
      this.trimming_y = this.center_y - (height / 2);
      this.trimming_x = this.center_x - (width / 2);
      this.open_image.Width = width;
      this.open_image.Height = height;
      Canvas.SetLeft(this.open_image, this.trimming_x);
      Canvas.SetTop(this.open_image, this.trimming_y);
      this.changed_flag = true;
    }

    /// <summary>
    /// 枠の黒枠の色を変更するボタンのイベントです。
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void Change_Border(object sender, RoutedEventArgs e)
    {
      // Cycles through the four border colours, wrapping from blue back to black.
      this.border_count++;

      if (this.border_count >= this.border_colors.Length)
      {
        this.border_count = 0;
      }

      this.frame_border.BorderBrush = new SolidColorBrush(this.border_colors[this.border_count]);
    }

    /// <summary>
    /// 枠内の背景色を変更するボタンのイベントです。
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void Change_Canvas(object sender, RoutedEventArgs e)
    {
      // Cycles white, black, gray and back to white.
      this.canvas_count++;

      if (this.canvas_count >= this.canvas_colors.Length)
      {
        this.canvas_count = 0;
      }

      this.trimming_canvas.Background = new SolidColorBrush(this.canvas_colors[this.canvas_count]);
    }

    /// <summary>
    /// 切り抜きモードに変更するボタンのイベントです。
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void Click_Kiritori(object sender, RoutedEventArgs e)
    {
      this.InkMode.Visibility = Visibility.Collapsed;
      this.ink_canvas.Visibility = Visibility.Collapsed;
      this.KiritoriMode.Visibility = Visibility.Visible;
      this.image_canvas.Visibility = Visibility.Visible;
      // Rendering from the image replaces whatever ink picture the card was last given, but only
      // if changed_flag is set.
      this.UpdateImg();
    }

    /// <summary>
    /// お絵かきモードに変更するボタンのイベントです。
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void Click_Canvas(object sender, RoutedEventArgs e)
    {
      this.InkMode.Visibility = Visibility.Visible;
      this.ink_canvas.Visibility = Visibility.Visible;
      this.KiritoriMode.Visibility = Visibility.Collapsed;
      this.image_canvas.Visibility = Visibility.Hidden;
      // Entering ink mode renders the strokes at once, replacing the framed image on the card even
      // when nothing is drawn.
      this.UpdateImg2();
    }

    /// <summary>
    /// パレットの色が変更されたときのイベント
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void ColorChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
      var pallet = sender as Pallet;
      // With the pen chosen, new strokes take the palette colour and the weight display shows it;
      // otherwise the tool erases points of existing strokes and the display turns transparent.
      if (pallet.UsePen)
      {
        this.DrawArea.EditingMode = InkCanvasEditingMode.Ink;
        this.DrawArea.DefaultDrawingAttributes.Color = pallet.CurrentColor;
        this.WeightBorder.Background = new SolidColorBrush(pallet.CurrentColor);
      }
      else
      {
        this.DrawArea.EditingMode = InkCanvasEditingMode.EraseByPoint;
        this.WeightBorder.Background = new SolidColorBrush(Colors.Transparent);
      }
    }

    /// <summary>
    /// 背景を変更するボタンのイベント
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void BlottingOutButton_Click(object sender, RoutedEventArgs e)
    {
      var dialog = SettingDialog.CreateColorDialog();
      // The dialog opens on the current background, read from the button, which must hold a solid
      // brush.
      dialog.SelectedColor = (this.BlottingOutButton.Background as SolidColorBrush).Color;
      dialog.WindowTitle = "背景色";
      bool? result = dialog.ShowDialog();

      if (result == true)
      {
        var brush = new SolidColorBrush(dialog.SelectedColor);
        this.BlottingOutButton.Background = brush;
        // The button and DrawArea share one brush, so the button keeps showing the background that
        // getInkBitmap paints.
        this.DrawArea.Background = brush;
      }
    }

    /// <summary>
    /// お絵かきキャンバスから離れた時
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void ink_canvas_MouseLeave(object sender, MouseEventArgs e)
    {
      this.UpdateImg2();
    }

    /// <summary>
    /// MoCardの表示を変更するメソッドです。
    /// </summary>
    private void UpdateImg2()
    {
      Bitmap drawArea_bit = this.getInkBitmap();
      MainWindow.card.setTrimming(drawArea_bit);
    }

    /// <summary>
    /// お絵描きキャンバスの画像を取得するメソッド
    /// </summary>
    private Bitmap getInkBitmap()
    {
      // The bounds of all strokes are used to paint background under strokes that reach outside
      // the 600 by 400 area.
      var bounds = this.DrawArea.Strokes.GetBounds();

      DrawingVisual drawingVisual = new DrawingVisual();
      DrawingContext drawingContext = drawingVisual.RenderOpen();
      
      // Background is painted over the whole output first so areas without ink are not left
      // transparent.
      drawingContext.DrawRectangle(this.DrawArea.Background, null, new Rect(0, 0, 600, 400));
      drawingContext.DrawRectangle(this.DrawArea.Background, null, bounds);
      this.DrawArea.Strokes.Draw(drawingContext);
      drawingContext.Close();
      
      // At 96 DPI one unit is one pixel, so the output is 600 by 400 pixels and anything drawn
      // beyond that is cut off.
      RenderTargetBitmap bmp = new RenderTargetBitmap(600, 400, 96, 96, PixelFormats.Default);
      bmp.Render(drawingVisual);

      // MemoryStreamを作ってBitmapをStreamに変換
      using (MemoryStream outStream = new MemoryStream())
      {
        // This is the same BMP round trip as BitmapImageConvertionBitmap, returning a copy that
        // outlives the stream.
        BmpBitmapEncoder enc = new BmpBitmapEncoder();
        enc.Frames.Add(BitmapFrame.Create(bmp));
        enc.Save(outStream);
        using Bitmap bitmap = new Bitmap(outStream);
        return new Bitmap(bitmap);
      }
    }

    /// <summary>
    /// WeightBorderをクリックしたときのイベント
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void WeightBorder_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
      // Each click on the weight display steps to the next pen weight.
      this.upPenWeight();
    }

    private void ClearCanvas(object sender, RoutedEventArgs e)
    {
      // Removes every stroke at once, while BackCanvas removes one.
      this.deleteStroke();
    }

    private void BackCanvas(object sender, RoutedEventArgs e)
    {
      this.backStroke();
    }
    }
}
