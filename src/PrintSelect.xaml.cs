/*
 * Collects PNG card images into a list with a copy count per file, then lays them out nine to a
 * page in a 3×3 grid of 63×88 mm cards. The result is either sent to a printer or saved as an A4
 * PDF. Adding, incrementing, decrementing and removing rows all change _datas, the grid's
 * ObservableCollection, and end with setTotal, which caches the copy total that
 * CheckIfTheTaskCanBeExecuted checks. Both output paths expand the rows into prints_list, one path
 * per copy, and consume it nine entries per page on a background task. The wait_print and wait_pdf
 * flags allow one job at a time and block leaving the page while a job runs.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Common;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using DialogForWPF;
using PdfSharpCore.Pdf;
using PdfSharpCore.Drawing;

namespace Raldelio {
    /// <summary>
    /// PrintSelect.xaml の相互作用ロジック
    /// </summary>
    public partial class PrintSelect : Page {
        /// <summary>
        /// Rows bound to PrintDataGrid in the constructor; each row is keyed by its file path
        /// (Pass), so a path appears at most once and picking it again raises its Num instead.
        /// </summary>
        private ObservableCollection<PrintCardData> _datas = new ObservableCollection<PrintCardData>();
        /// <summary>
        /// Flattened job queue holding one file path per copy, in row order. Both the printer and
        /// the PDF routine fill it and then remove nine entries after each full page, so only one
        /// job may use it at a time.
        /// </summary>
        private List<string> prints_list = new List<string>();
        /// <summary>
        /// Set while a print or PDF job runs; checked before starting another job and before
        /// navigating back.
        /// </summary>
        private bool wait_print = false;
        private bool wait_pdf = false;
        /// <summary>
        /// Sum of all Num values, recomputed by setTotal after every change to _datas.
        /// </summary>
        private int total = 0;

        public PrintSelect() {
            InitializeComponent();
            PrintDataGrid.ItemsSource = _datas;
        }

        /// <summary>
        /// Leaving the page is refused while either job is still running.
        /// </summary>
        private void Click_Back(object sender, RoutedEventArgs e) {
            if (wait_pdf || wait_print) {
                MessageBox.Show("処理を実行中です！", "確認", MessageBoxButton.OK);
            } else {
                NavigationService.Navigate(new Title());
            }
        }

        private void OpenFile(object sender, RoutedEventArgs e) {
            FileDialogController fileDialogController = new FileDialogController(FileDialogMode.OpenFiles, "カードを選択");
            fileDialogController.AddUsualPath(SpecialFolder.DesktopPath, SpecialFolder.PicturesPath);
            fileDialogController.AddExtensions(("png", ".png"));
            if (fileDialogController.SelectPath()) {
                // Each chosen file goes through setDatas, so a file picked again adds one copy
                // instead of a second row.
                foreach(string path in fileDialogController.SelectedPaths) {
                    setDatas(path);
                }
            }
        }

        private void OpenDialog(object sender, RoutedEventArgs e) {
            FileDialogController fileDialogController = new FileDialogController(FileDialogMode.OpenFolders, "フォルダを選択");
            fileDialogController.AddUsualPath(SpecialFolder.DesktopPath, SpecialFolder.PicturesPath);
            if (fileDialogController.SelectPath()) {
                foreach (string path in fileDialogController.SelectedPaths) {
                    // Only PNG files directly inside each chosen folder are added, because
                    // GetFiles with a pattern does not search subfolders.
                    foreach (string filepath in Directory.GetFiles(path, "*.png")) {
                        setDatas(filepath);
                    }
                }
            }
        }

        /// <summary>
        /// Adds one copy of file_pass. If a row with the same path exists (exact string match), its
        /// Num goes up by one; otherwise a new row with Num 1 is appended. For example, picking
        /// a.png, b.png and then a.png again leaves two rows with counts 2 and 1, and a total of 3.
        /// </summary>
        private void setDatas(string file_pass) {
            bool isAddData = false;
            for (int i = 0; i<_datas.Count; i++) {
                if (_datas[i].Pass == file_pass) {
                    // The row is replaced with a new object rather than edited in place; assigning
                    // through the indexer makes the ObservableCollection raise a Replace change
                    // that the grid shows.
                    PrintCardData printCardData = new PrintCardData();
                    printCardData.Name = Path.GetFileName(file_pass);
                    printCardData.Pass = file_pass;
                    printCardData.Num = _datas[i].Num+1;
                    _datas[i] = printCardData;
                    isAddData = true;
                    break;
                }
            }
            if(!isAddData) {
                PrintCardData printCardData = new PrintCardData();
                printCardData.Name = Path.GetFileName(file_pass);
                printCardData.Pass = file_pass;
                printCardData.Num = 1;
                _datas.Add(printCardData);
            } 
            setTotal();
        }

        /// <summary>
        /// The button's Tag carries the row, and nothing happens if it is not a PrintCardData.
        /// </summary>
        private void AddNum(object sender, RoutedEventArgs e) {
            PrintCardData data = (sender as Button).Tag as PrintCardData;
            if (data == null) {
                return;
            }
            // The row is found by path rather than by reference, because every change swaps in a
            // new PrintCardData object.
            for(int i = 0; i<_datas.Count; i++) {
                if(_datas[i].Pass == data.Pass) {
                    PrintCardData printCardData = new PrintCardData();
                    printCardData.Name = _datas[i].Name;
                    printCardData.Pass = _datas[i].Pass;
                    printCardData.Num = _datas[i].Num + 1;
                    _datas[i] = printCardData;
                    break;
                }
            }
            setTotal();
        }
        /// <summary>
        /// Removes one copy; a row whose count would drop from 1 to 0 is removed from the list
        /// instead of being kept at zero.
        /// </summary>
        private void CutBackNum(object sender, RoutedEventArgs e) {
            PrintCardData data = (sender as Button).Tag as PrintCardData;
            if (data == null) {
                return;
            }
            for (int i = 0; i < _datas.Count; i++) {
                if (_datas[i].Pass == data.Pass) {
                    if(_datas[i].Num-1==0) {
                        _datas.RemoveAt(i);
                        break;
                    } else {
                        PrintCardData printCardData = new PrintCardData();
                        printCardData.Name = _datas[i].Name;
                        printCardData.Pass = _datas[i].Pass;
                        printCardData.Num = _datas[i].Num - 1;
                        _datas[i] = printCardData;
                        break;
                    }
                }
            }
            setTotal();
        }
        /// <summary>
        /// Drops the whole row for that path, whatever its count.
        /// </summary>
        private void RemoveData(object sender, RoutedEventArgs e) {
            PrintCardData data = (sender as Button).Tag as PrintCardData;
            if (data == null) {
                return;
            }
            for(int i = 0; i < _datas.Count; i++) {
                if(_datas[i].Pass == data.Pass) {
                    _datas.RemoveAt(i);
                    break;
                }
            }
            setTotal();
        }
        /// <summary>
        /// Recomputes total from every row and shows it. Above 270 the label turns red, the same
        /// limit that CheckIfTheTaskCanBeExecuted enforces before printing or saving.
        /// </summary>
        private void setTotal() {
            total = 0;
            foreach (PrintCardData data in _datas) {
                total += data.Num;
            }
            Total.Content = total;
            if (total > 270) {
                Total.Foreground = System.Windows.Media.Brushes.Red;
            } else {
                Total.Foreground = System.Windows.Media.Brushes.Black;
            }
        }

        /// <summary>
        /// After the checks pass, the rows are expanded into prints_list, so a row with Num 3 adds
        /// its path three times. Printing then runs on a background task while the progress border
        /// is shown.
        /// </summary>
        private async void ClickPrint(object sender, RoutedEventArgs e) {
            if (!CheckIfTheTaskCanBeExecuted()) {
                return;
            }
            prints_list.Clear();
            foreach (PrintCardData data in _datas) {
                for(int i = 0; i < data.Num; i++) {
                    prints_list.Add(data.Pass);
                }
            }
            // The checkbox is read here on the UI thread, because the background task cannot touch
            // WPF controls.
            bool color_print = Color_CheckBox.IsChecked ?? false;
            wait_print = true;
            ProgBoder.Visibility = Visibility.Visible;
            try {
                await Task.Run(() => {
                    PrintCards(color_print);
                });
                ProgBoder.Visibility = Visibility.Hidden;
            } catch {
                ProgBoder.Visibility = Visibility.Hidden;
                SettingDialog.ShowMessageDialog("エラー", "印刷処理に失敗しました");
            }
            wait_print = false;
        }

        /// <summary>
        /// Print raises pd_PrintPage once per page until the handler sets HasMorePages to false,
        /// all on the background thread.
        /// </summary>
        private void PrintCards(bool color_print) {
            PrintDocument pd = new PrintDocument();
            pd.DefaultPageSettings.Color = color_print;
            pd.PrintPage += new PrintPageEventHandler(pd_PrintPage);
            pd.Print();
        }


        /// <summary>
        /// Draws up to nine cards from the head of prints_list on one page. Cell i goes to column i
        /// % 3 and row i / 3; each step adds the card size plus 1 mm, starting from a 10 mm margin.
        /// For i = 4, left = 10 + 64 = 74 mm and top = 10 + 89 = 99 mm; for i = 8, left = 138 mm
        /// and top = 188 mm.
        /// </summary>
        private void pd_PrintPage(object sender,
                                  PrintPageEventArgs e) {
            // All coordinates below are in millimetres, so the card sizes can be given directly.
            e.Graphics.PageUnit = GraphicsUnit.Millimeter;

            int i = 0;
            int card_width = 63;
            int card_height = 88;
            int card_movex = card_width + 1;
            int card_movey = card_height + 1;
            bool isNext = true;
            for(; i < 9; i++) {
                // Fewer than nine paths are left, so this is the last page.
                if(i == prints_list.Count()) {
                    isNext = false;
                    break;
                }
                const int padding = 10;
                int left_mm = padding + (i % 3 * card_movex);
                int top_mm = padding + (i < 3 ? 0 :
                            i < 6 ? card_movey :
                            card_movey * 2);
                using System.Drawing.Image img = System.Drawing.Image.FromFile(prints_list[i]);
                // Each image is loaded from disk and disposed by the using declaration at the end
                // of its loop pass.
                e.Graphics.DrawImage(img, left_mm, top_mm, card_width, card_height);
            }
            // After a full page the nine drawn paths are removed. With 10 paths, page one draws 9
            // and leaves 1, so another page follows. With exactly 9, the list becomes empty and
            // printing stops without a blank page.
            if (isNext) {
                prints_list.RemoveRange(0, 9);
                if (prints_list.Count() == 0) {
                    isNext = false;
                }
            }
            e.HasMorePages = isNext;
        }

        /// <summary>
        /// Gatekeeper for both jobs, checked in this order: total over 270, a PDF job running, a
        /// print job running, then an empty list, which returns false without a message.
        /// </summary>
        private bool CheckIfTheTaskCanBeExecuted() {
            if (total > 270) {
                SettingDialog.ShowMessageDialog("注意", "一度に271枚以上印刷できません");
                return false;
            }
            if (wait_pdf) {
                SettingDialog.ShowMessageDialog("注意", "前のPDF保存処理が終わるまで待ってください！");
                return false;
            }
            if (wait_print) {
                SettingDialog.ShowMessageDialog("注意", "前の印刷処理が終わるまで待ってください");
                return false;
            }
            if (_datas.Count == 0) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// wait_pdf is set only after the user picks a path, and the finally block clears it
        /// whether saving succeeds or throws.
        /// </summary>
        private async void ClickPDF(object sender, RoutedEventArgs e) {
            if (!CheckIfTheTaskCanBeExecuted()) {
                return;
            }

            FileDialogController fc = new FileDialogController(FileDialogMode.SaveFile, "PDFを保存");
            fc.AddUsualPath(SpecialFolder.DesktopPath, SpecialFolder.DocmentsPath, SpecialFolder.PicturesPath);
            fc.AddExtensions(("pdf",".pdf"));
            if (fc.SelectPath()) {
                wait_pdf = true;
                ProgBoder.Visibility = Visibility.Visible;
                // The rows are copied here on the UI thread, so edits to the grid during the job do
                // not reach the worker.
                List<PrintCardData> datas = _datas.ToList();
                try {
                    await Task.Run(() => {
                        // The worker reads the copied rows and writes prints_list, so it depends
                        // on wait_pdf blocking ClickPrint meanwhile.
                        CreatePDFSharp(fc.SelectedPaths[0], datas);
                    });
                    ProgBoder.Visibility = Visibility.Hidden;
                    SettingDialog.ShowMessageDialog("通知", $"\"{fc.SelectedPaths[0]}\"にPDFが保存されました");
                } catch {
                    ProgBoder.Visibility = Visibility.Hidden;
                    SettingDialog.ShowMessageDialog("エラー", "PDFの保存に失敗しました ファイルを開いている場合は閉じでください");
                } finally {
                    wait_pdf = false;
                }
            }

        }
        /// <summary>
        /// Builds the PDF with the same 3×3 layout as pd_PrintPage, one A4 page per nine cards,
        /// converting millimetres to points for PdfSharpCore.
        /// </summary>
        private void CreatePDFSharp(string file_path, List<PrintCardData> datas) {
            // リストを初期化
            prints_list.Clear();
            foreach (PrintCardData data in datas) {
                for (int i = 0; i < data.Num; i++) {
                    prints_list.Add(data.Pass);
                }
            }

            // Any existing file at the path is removed first; File.Delete does not throw when the
            // file is missing.
            File.Delete(file_path);

            using (PdfDocument document = new PdfDocument())
            {
                // 印刷するものがなくなるまでdoをループ
                do
                {
                    const int card_width = 63;
                    const int card_height = 88;
                    const int card_movex = card_width + 1;
                    const int card_movey = card_height + 1;
                    const int padding = 10;

                    bool isNext = true;
                    // A page is added before checking what is left, so each pass of the loop
                    // produces exactly one page.
                    PdfPage page = document.AddPage();
                    page.Size = PdfSharpCore.PageSize.A4;
                    for (int i = 0; i < 9; i++) {
                        if (i == prints_list.Count()) {
                            isNext = false;
                            break;
                        }
                        int top_mm = (i < 3 ? 0 :
                                i < 6 ? card_movey :
                                card_movey * 2) + padding;
                        int left_mm = i % 3 * card_movex + padding;
                        // A graphics context is opened on the page for each card and disposed
                        // after that card is drawn.
                        using (XGraphics gfx = XGraphics.FromPdfPage(page)) {
                            using (XImage img = XImage.FromFile(prints_list[i])) {
                                XUnit width = MmsToPoints(card_width);
                                XUnit height = MmsToPoints(card_height);
                                XUnit y = MmsToPoints(top_mm);
                                XUnit x = MmsToPoints(left_mm);
                                gfx.DrawImage(img, x, y, width, height);
                            }
                        }
                    }

                    // A partly filled page is the last one. With exactly nine paths left, the loop
                    // instead removes them and ends on the empty-list check below.
                    if (!isNext) {
                        break;
                    }

                    prints_list.RemoveRange(0, 9);
                }
                while (prints_list.Count != 0);

                document.Save(file_path);
            }

        }
        /// <summary>
        /// Converts millimetres to PDF points (1/72 inch); for example, the 63 mm card width
        /// becomes about 178.6 points.
        /// </summary>
        private XUnit MmsToPoints(int mm) {
            return XUnit.FromMillimeter(mm);
        }
    }
}
