/*
 * Selects all of an Entry's text whenever it gains focus. Attaching subscribes to Focused and
 * detaching unsubscribes, and the handler moves the cursor to the start and selects the full text.
 */
using System;
using Xamarin.Forms;

namespace Inventur.Behaviors
{
    public class SelectContentWhenFocusedBehavior : Behavior<Entry>
    {
        protected override void OnAttachedTo(Entry bindable)
        {
            bindable.Focused += OnFocused;
            base.OnAttachedTo(bindable);
        }

        protected override void OnDetachingFrom(Entry bindable)
        {
            bindable.Focused -= OnFocused;
            base.OnDetachingFrom(bindable);
        }

        void OnFocused(object sender, EventArgs e)
        {
            // The selection is set in a call queued on the main thread, not directly inside the
            // Focused event.
            Device.BeginInvokeOnMainThread(() =>
            {
                Entry entry = sender as Entry;

                entry.CursorPosition = 0;
                // A null Text gives a selection length of 0, so an empty entry only places the
                // cursor.
                entry.SelectionLength = entry.Text != null ? entry.Text.Length : 0;
            });
        }
    }
}
