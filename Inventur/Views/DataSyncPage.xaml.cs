/*
 * Loads the page layout from XAML compiled at build time, then binds the page to a view model that
 * is given this page instance.
 */
using Inventur.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Inventur.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DataSyncPage : ContentPage
    {
        public DataSyncPage()
        {
            InitializeComponent();
            BindingContext = new DataSyncViewModel(this);
        }
    }
}
