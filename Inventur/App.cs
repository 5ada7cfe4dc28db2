/*
 * Shared application object: registers one instance of each database controller for the whole app,
 * then shows the scan page inside a navigation stack.
 */
using System;
using Inventur.Database;
using Inventur.Views;
using Xamarin.Forms;

namespace Inventur
{
    public class App : Application
    {
        /// <summary>
        /// The company server; the environment variable INVENTUR_SERVER_URL points it elsewhere.
        /// </summary>
        public static string ServerUrl = Environment.GetEnvironmentVariable("INVENTUR_SERVER_URL") ?? "http://localhost:5080/";

        public App()
        {
            DependencyService.RegisterSingleton(new ProductDatabaseController());
            DependencyService.RegisterSingleton(new StorageProductDatabaseController());
            DependencyService.RegisterSingleton(new InventoryItemDatabaseController());

            // The NavigationPage lets the scan page push the sync and edit pages and pop back to
            // itself.
            MainPage = new NavigationPage(new ScanPage());
        }
    }
}
