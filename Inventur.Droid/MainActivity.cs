/*
 * Android entry point: initialises Xamarin.Forms, registers the Android implementations of the
 * shared service interfaces, then loads the shared App, which shows the scan page.
 */
using Android.App;
using Android.OS;
using Inventur.Database;
using Inventur.Droid.Services;
using Inventur.Services;
using TourApp.Droid.Database;
using Xamarin.Forms;

namespace Inventur.Droid
{
    [Activity(Label = "Inventur", MainLauncher = true)]
    public class MainActivity : global::Xamarin.Forms.Platform.Android.FormsAppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            global::Xamarin.Forms.Forms.Init(this, savedInstanceState);
            // Registering only records the type; the first DependencyService.Get creates the
            // shared instance, so these must come before the view models that resolve them in
            // field initializers.
            DependencyService.Register<ISQLite, SQLite_Android>();
            DependencyService.Register<IDownloader, AndroidDownloader>();
            DependencyService.Register<IFileService, AndroidFileService>();
            DependencyService.Register<IMessageService, AndroidMessageService>();

            LoadApplication(new App());
        }
    }
}
