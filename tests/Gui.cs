/*
 * Helpers shared by the GUI tests for running Windows Forms from a test. Pump runs the message
 * loop for a set time, PressKey raises a key-down directly, and AnswerFileDialog arms a timer that
 * fills in and confirms the next save dialog. The assembly attribute runs tests one at a time, so
 * no two tests drive forms at once.
 */
using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives Windows Forms as a user would: pumps messages, presses keys, and answers the next
/// save-file dialog with a path and its Save button.
/// </summary>
static class Gui
{
    public static void Pump(int milliseconds)
    {
        // A WindowsFormsSynchronizationContext is installed if none is current, so work posted
        // back to this thread runs when DoEvents processes messages.
        if (!(SynchronizationContext.Current is WindowsFormsSynchronizationContext))
        {
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
        }
        DateTime end = DateTime.UtcNow.AddMilliseconds(milliseconds);
        // Runs at least once, so even 0 ms processes pending messages, and sleeps 10 ms between
        // rounds.
        do
        {
            Application.DoEvents();
            Thread.Sleep(10);
        } while (DateTime.UtcNow < end);
    }

    public static void PressKey(Control control, Keys key)
    {
        typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { new KeyEventArgs(key) });
    }

    public static void AnswerFileDialog(string path)
    {
        // Must be called before the action that opens the dialog: the timer ticks every 300 ms on
        // this thread, also inside the dialog's modal loop, and stops after one answer, so each
        // dialog needs its own call.
        var timer = new System.Windows.Forms.Timer { Interval = 300 };
        timer.Tick += (s, e) =>
        {
            foreach (Form form in Application.OpenForms)
            {
                Button save = (Button)Find(form, c => c is Button && c.Text.Replace("&", "") == "Save");
                if (save != null)
                {
                    timer.Stop();
                    // The file-name box is found as the combo box whose text ends in .csv, and the
                    // path replaces that text.
                    Find(form, c => c is ComboBox && c.Text.EndsWith(".csv")).Text = path;
                    save.PerformClick();
                    return;
                }
            }
        };
        timer.Start();
    }

    /// <summary>
    /// Depth-first search of the control tree; returns the first match, or null if none matches.
    /// </summary>
    static Control Find(Control parent, Func<Control, bool> match)
    {
        foreach (Control child in parent.Controls)
        {
            if (match(child)) return child;
            Control found = Find(child, match);
            if (found != null) return found;
        }
        return null;
    }
}
