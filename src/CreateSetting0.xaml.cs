/*
 * Back navigates to Title. Next replaces the shared MainWindow.card with a new MoCard, creates a
 * new CreateSetting1 kept in MainWindow.setting1_page, and navigates to what its ResetAndReturn
 * gives. Opening a file only shows a notice.
 */
namespace Raldelio
{
  using System.Windows;
  using System.Windows.Controls;
  using DialogForWPF;

  /// <summary>
  /// CreateSetting0.xaml の相互作用ロジック
  /// </summary>
  public partial class CreateSetting0 : Page
  {
    public CreateSetting0()
    {
      InitializeComponent();
    }

    private void Click_Back(object sender, RoutedEventArgs e)
    {
      this.NavigationService.Navigate(new Title());
    }

    private void Click_Next(object sender, RoutedEventArgs e)
    {
      MainWindow.card = new MoCard();
      MainWindow.setting1_page = new CreateSetting1();
      this.NavigationService.Navigate(MainWindow.setting1_page.ResetAndReturn());
    }
    private void Open_File(object sender, RoutedEventArgs e)
    {
      MessageBox.Show("現在のバージョンでは使えません", "お知らせ", MessageBoxButton.OK);
    }

  }
}
