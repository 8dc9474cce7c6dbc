/*
 * Shows a page of buttons that each pick an index from 0 to 9. A handler passes its index to
 * nextPage, which builds a CreateSettingS1 page from it, stores that page in the static
 * MainWindow.setting_s_page field and navigates to it. Back goes to a newly made Title page
 * instead.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace Raldelio
{
	/// <summary>
	/// SelectTypePage.xaml の相互作用ロジック
	/// </summary>
	public partial class SelectTypePage : Page
	{
		public SelectTypePage()
		{
			InitializeComponent();
		}

		private void Back(object sender, RoutedEventArgs e)
		{
			// Navigating to a new Title instance adds a journal entry rather than stepping back
			// through the history.
			NavigationService.Navigate(new Title());
		}

		/// <summary>
		/// The page is stored in the shared static field before navigation, so that field holds the
		/// page just shown; each click builds a fresh page and replaces the previous one.
		/// </summary>
		private void nextPage(int page_type)
		{
			MainWindow.setting_s_page = new CreateSettingS1(page_type);
			NavigationService.Navigate(MainWindow.setting_s_page);
		}
		private void Button_Click(object sender, RoutedEventArgs e)
		{
			// The unsuffixed handler sends 0, and Button_Click_n sends n, so Button_Click_9 sends
			// 9.
			nextPage(0);
		}

		private void Button_Click_1(object sender, RoutedEventArgs e)
		{
			nextPage(1);
		}

		private void Button_Click_2(object sender, RoutedEventArgs e)
		{
			nextPage(2);
		}

		private void Button_Click_3(object sender, RoutedEventArgs e)
		{
			nextPage(3);
		}

		private void Button_Click_4(object sender, RoutedEventArgs e)
		{
			nextPage(4);
		}

		private void Button_Click_5(object sender, RoutedEventArgs e)
		{
			nextPage(5);
		}

		private void Button_Click_6(object sender, RoutedEventArgs e)
		{
			nextPage(6);
		}

		private void Button_Click_7(object sender, RoutedEventArgs e)
		{
			nextPage(7);
		}

		private void Button_Click_8(object sender, RoutedEventArgs e)
		{
			nextPage(8);
		}

		private void Button_Click_9(object sender, RoutedEventArgs e)
		{
			nextPage(9);
		}

        private void Button_Click_10(object sender, RoutedEventArgs e)
        {
        }
    }
}
