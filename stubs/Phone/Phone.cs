// Stand-in for the phone: starts MainActivity as Android does, writes the current page to the
// console as text and takes taps and typing as lines (see README.md).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using Android.App;
using Inventur.Droid;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

public static class Phone
{
    static AlertArguments alert;

    static Phone()
    {
        MessagingCenter.Subscribe<Page, AlertArguments>(typeof(Phone), Page.AlertSignalName, (page, args) =>
        {
            alert = args;
            Console.Write(Screen());
        });
    }

    public static void Start()
    {
        alert = null;
        Activity.Start<MainActivity>();
    }

    public static Page CurrentPage => ((NavigationPage)Application.Current.MainPage).CurrentPage;

    /// <summary>
    /// The current page as text: title, toolbar items, the visible views and a waiting alert.
    /// </summary>
    public static string Screen()
    {
        Page page = CurrentPage;
        StringBuilder text = new StringBuilder("==== " + page.Title + " ====\n");
        foreach (ToolbarItem item in page.ToolbarItems)
        {
            text.AppendLine("[Menü: " + item.Text + "]");
        }
        foreach (Element element in Visible(page))
        {
            switch (element)
            {
                case Label label: text.AppendLine(label.Text); break;
                case Entry entry: text.AppendLine("[Eingabe: " + entry.Text + "]"); break;
                case Editor editor: text.AppendLine("[Textfeld: " + editor.Text + "]"); break;
                case Button button: text.AppendLine("[" + button.Text + (button.IsEnabled ? "]" : "] (aus)")); break;
                case ProgressBar bar: text.AppendLine("[Fortschritt: " + Math.Round(bar.Progress * 100) + " %]"); break;
                case Image image: text.AppendLine("[Bild: " + (image.Source as FileImageSource)?.File + "]"); break;
            }
        }
        AlertArguments waiting = alert;
        if (waiting != null)
        {
            text.AppendLine("**** " + waiting.Title + ": " + waiting.Message + " [" + string.Join("] [", new[] { waiting.Accept, waiting.Cancel }.Where(b => b != null)) + "]");
        }
        return text.ToString();
    }

    /// <summary>
    /// One line of the user: an alert's button, tap TEXT, type TEXT or back.
    /// </summary>
    public static void Input(string line)
    {
        AlertArguments waiting = alert;
        Page page = CurrentPage;
        if (waiting != null && (line == waiting.Accept || line == waiting.Cancel))
        {
            alert = null;
            waiting.SetResult(line == waiting.Accept);
        }
        else if (line.StartsWith("tap "))
        {
            string name = line.Substring(4);
            ToolbarItem item = page.ToolbarItems.FirstOrDefault(i => i.Text == name);
            Button button = Visible(page).OfType<Button>().FirstOrDefault(b => b.Text == name);
            if (item != null)
            {
                ((IMenuItemController)item).Activate();
            }
            else if (button != null)
            {
                ((IButtonController)button).SendClicked();
            }
        }
        else if (line.StartsWith("type "))
        {
            InputView view = Visible(page).OfType<InputView>().FirstOrDefault(v => v is Entry || v is Editor);
            if (view != null)
            {
                view.Text = line.Substring(5);
                (view as IEntryController)?.SendCompleted();
            }
        }
        else if (line == "back")
        {
            Application.Current.MainPage.SendBackButtonPressed();
        }
    }

    static IEnumerable<Element> Visible(Element element)
    {
        if (element is VisualElement visual && !visual.IsVisible)
        {
            yield break;
        }
        yield return element;
        foreach (Element child in ((IElementController)element).LogicalChildren)
        {
            foreach (Element descendant in Visible(child))
            {
                yield return descendant;
            }
        }
    }

    public static void Main()
    {
        Start();
        Console.Write(Screen());
        string line;
        while ((line = Console.ReadLine()) != null && line != "quit")
        {
            if (line.Length > 0)
            {
                Input(line);
                // Gives the page's work a moment before it is drawn; an empty line draws again.
                Thread.Sleep(300);
            }
            Console.Write(Screen());
        }
    }
}
