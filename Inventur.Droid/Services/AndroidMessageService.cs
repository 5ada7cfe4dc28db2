/*
 * Implements the app's dialogs with Xamarin.Forms alerts shown over the current main page; each
 * returned task completes when the user dismisses the alert.
 */
using System.Threading.Tasks;
using Inventur.Services;
using Xamarin.Forms;

namespace Inventur.Droid.Services
{
    /// <summary>
    /// Shows the dialogs on the current main page.
    /// </summary>
    public class AndroidMessageService : IMessageService
    {
        public Task ShowAsync(string title, string message, string buttonText)
        {
            return Application.Current.MainPage.DisplayAlert(title, message, buttonText);
        }

        public Task<bool> ShowYesNo(string title, string message, string buttonTextYes, string buttonTextNo)
        {
            // The task yields true for buttonTextYes and false for buttonTextNo.
            return Application.Current.MainPage.DisplayAlert(title, message, buttonTextYes, buttonTextNo);
        }
    }
}
