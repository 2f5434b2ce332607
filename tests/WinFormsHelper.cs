using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace IXRANEX.Tests
{
    /// <summary>
    /// Drives Windows Forms from tests: answers modal forms from a timer on the test's thread.
    /// </summary>
    internal static class WinFormsHelper
    {
        /// <summary>
        /// Once a visible form that matches opens, runs act on it, from a timer on this thread.
        /// </summary>
        public static void Answer(Func<Form, bool> match, Action<Form> act)
        {
            var timer = new System.Windows.Forms.Timer { Interval = 20 };
            timer.Tick += (s, e) =>
            {
                var form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && match(f));
                if (form == null)
                    return;
                timer.Stop();
                timer.Dispose();
                act(form);
            };
            timer.Start();
        }

        /// <summary>
        /// Clicks the button with that text in the next form of that type name.
        /// </summary>
        public static void Click(string formTypeName, string buttonText)
        {
            Answer(f => f.GetType().Name == formTypeName && All(f).OfType<Button>().Any(b => b.Visible && b.Text == buttonText),
                f => All(f).OfType<Button>().First(b => b.Visible && b.Text == buttonText).PerformClick());
        }

        public static T Find<T>(Control root, string name) where T : Control
        {
            return (T)root.Controls.Find(name, true).First();
        }

        public static System.Collections.Generic.IEnumerable<Control> All(Control root)
        {
            foreach (Control child in root.Controls)
            {
                yield return child;
                foreach (var grandChild in All(child))
                    yield return grandChild;
            }
        }

        public static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
        }

        public static object Call(object target, Type type, string method, params object[] args)
        {
            return type.GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).Invoke(target, args);
        }

        /// <summary>
        /// Lets the message loop run for a while, or until done is true.
        /// </summary>
        public static void Pump(int milliseconds, Func<bool> done = null)
        {
            var end = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < end && (done == null || !done()))
            {
                Application.DoEvents();
                Thread.Sleep(5);
            }
        }
    }
}
