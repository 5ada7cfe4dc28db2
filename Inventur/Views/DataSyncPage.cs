using Inventur.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Inventur.Views
{
    [global::Xamarin.Forms.Xaml.XamlCompilation(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class DataSyncPage : ContentPage
    {
        public DataSyncPage()
        {
            InitializeComponent();
            // The view model receives the page itself; created after InitializeComponent so XAML
            // bindings resolve against it.
            BindingContext = new DataSyncViewModel(this);
        }
    }
}
