using Inventur.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Inventur.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ScanEditPage : ContentPage
    {
        /// <summary>
        /// BindingContext is created by the XAML, so this constructor passes nothing to the view
        /// model.
        /// </summary>
        public ScanEditPage()
        {
            // Must run first; it builds the page and its ScanEditViewModel binding context.
            InitializeComponent();
        }
    }
}
