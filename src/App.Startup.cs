/*
 * Allows one running instance: the named mutex is taken without waiting, and if another process
 * holds it, a notice is shown and the application shuts down. Otherwise the files in the
 * configured temp folder are removed before normal startup continues.
 */
namespace Raldelio
{
  using System.Configuration;
  using System.IO;
  using System.Threading;
  using System.Windows;

  /// <summary>
  /// Interaction logic for App.xaml
  /// </summary>
  public partial class App : Application
  {
    private Mutex _mutex = new Mutex(false, "RaldelioCreator");
    protected override void OnStartup(StartupEventArgs e)
    {
      if (!this._mutex.WaitOne(0, false))
      {
        this._mutex.Close();
        this._mutex = null;
        MessageBox.Show("Raldelioはすでに起動しています。", "注意", MessageBoxButton.OK,
        MessageBoxImage.Information);
        Application.Current.Shutdown();
        return;
      }

      var appSetting = ConfigurationManager.AppSettings;
      var temp = appSetting["TempFolderPath"];
      if (Directory.Exists(temp))
      {
        DirectoryInfo info = new DirectoryInfo(temp);
        // Only files directly in the folder are deleted; subfolders stay, and a file that cannot
        // be deleted is skipped.
        foreach (var file in info.GetFiles())
        {
          try
          {
            file.Delete();
          }
          catch { continue; }
        }
      }

      base.OnStartup(e);
      }
      protected override void OnExit(ExitEventArgs e)
      {
        base.OnExit(e);
      }
    }
}
