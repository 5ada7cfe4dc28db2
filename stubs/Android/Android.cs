// Stand-in for the parts of Mono.Android and Xamarin.Forms' Android platform that the Droid code
// calls, so the app runs on .NET without a device: no views are drawn, the pages live in memory.
using System;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.OS;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
    }

    public class Activity
    {
        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        /// <summary>
        /// Starts an activity as Android does: creates it and calls its OnCreate. The app's private
        /// files folder, which Personal names, is there before it starts.
        /// </summary>
        public static void Start<T>() where T : Activity, new()
        {
            Environment.GetFolderPath(Environment.SpecialFolder.Personal, Environment.SpecialFolderOption.Create);
            T activity = new T();
            activity.OnCreate(null);
        }
    }
}

namespace Android.OS
{
    public class Bundle
    {
    }
}

namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        public static void UpdateIdValues()
        {
        }
    }

    [AttributeUsage(AttributeTargets.Assembly)]
    public sealed class ResourceDesignerAttribute : Attribute
    {
        public ResourceDesignerAttribute(string fullName)
        {
        }

        public bool IsApplication { get; set; }
    }
}

namespace Xamarin.Forms
{
    public static class Forms
    {
        public static void Init(Activity activity, Bundle bundle)
        {
            Device.PlatformServices = new PlatformServices();
            DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
        }

        class SystemResourcesProvider : ISystemResourcesProvider
        {
            public IResourceDictionary GetSystemResources() => new ResourceDictionary();
        }

        /// <summary>
        /// One thread is the main thread: its calls run at once.
        /// </summary>
        class PlatformServices : IPlatformServices
        {
            public bool IsInvokeRequired => false;
            public OSAppTheme RequestedTheme => OSAppTheme.Light;
            public string RuntimePlatform => Device.Android;
            public void BeginInvokeOnMainThread(Action action) => action();
            public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
            public Ticker CreateTicker() => null;
            public string GetHash(string input) => input;
            public string GetMD5Hash(string input) => input;
            public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => 14;
            public Color GetNamedColor(string name) => Color.Default;
            public Task<System.IO.Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => null;
            public IIsolatedStorageFile GetUserStoreForApplication() => null;
            public void OpenUriAction(Uri uri)
            {
            }
            public void StartTimer(TimeSpan interval, Func<bool> callback)
            {
            }
            public void QuitApplication()
            {
            }
            public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest();
        }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : Activity
    {
        /// <summary>
        /// Shows the application's main page; a focus request focuses its element, as a renderer does.
        /// </summary>
        protected void LoadApplication(Application application)
        {
            application.MainPage.IsPlatformEnabled = true;
            application.DescendantAdded += (sender, e) => AttachFocus(e.Element);
            foreach (Element element in application.Descendants())
            {
                AttachFocus(element);
            }
            application.MainPage.SendAppearing();
        }

        static void AttachFocus(Element element)
        {
            if (element is VisualElement visual)
            {
                visual.FocusChangeRequested += (sender, e) =>
                {
                    ((IVisualElementController)visual).SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, e.Focus);
                    e.Result = true;
                };
            }
        }
    }
}
