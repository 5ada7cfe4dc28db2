/*
 * Scan page code: a completed entry opens the edit page for that value when a storage product
 * matches, and otherwise shows an alert; OnSyncClicked opens the sync page.
 */
using System;
using Inventur.Services;
using Inventur.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Inventur.Views
{
    /// <summary>
    /// The first page: the scanner types into the entry and presses Enter.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ScanPage : ContentPage
    {
        public ScanPage()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Refocused every time the page appears, so after returning from another page the next
            // scan lands in the entry again.
            ScanEntry.Focus();
        }

        async void OnSyncClicked(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new DataSyncPage());
        }

        async void OnScanCompleted(object sender, EventArgs e)
        {
            string value = ScanEntry.Text;
            if (string.IsNullOrEmpty(value))
            {
                return;
            }

            ScanEditPage page = new ScanEditPage();
            // The page is built first so its view model can load the value; it is pushed only when
            // the load found something.
            if (await ((ScanEditViewModel)page.BindingContext).LoadItemAsync(value))
            {
                await Navigation.PushAsync(page);
            }
            else
            {
                await DependencyService.Get<IMessageService>().ShowAsync("Unbekannt", "Kein Lagerartikel zu \"" + value + "\" gefunden.", "OK");
            }
        }
    }
}
