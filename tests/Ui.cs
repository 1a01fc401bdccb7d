/*
 * Runs each queued action on one background STA thread created by the static constructor and
 * blocks the caller until it ends, wrapping any exception it throws. While an action runs, a 100
 * ms Forms timer on that same thread scans the open forms. It records and closes message-box forms
 * and passes the others to an optional callback. Test parallelization is turned off for the whole
 * assembly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace DalmeRex.Tests
{
    /// <summary>
    /// Runs Windows Forms code on a thread of its own and closes the message boxes it meets,
    /// keeping their texts.
    /// </summary>
    static class Ui
    {
        static readonly System.Collections.Concurrent.BlockingCollection<Action> queue = new System.Collections.Concurrent.BlockingCollection<Action>();

        /// <summary>
        /// All UI work runs on one thread, as in the program, so what it posts to itself arrives.
        /// </summary>
        static Ui()
        {
            var thread = new Thread(() => { foreach (var work in queue.GetConsumingEnumerable()) work(); }) { IsBackground = true };
            // Windows Forms expects its UI thread to be in a single-threaded apartment.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        public static List<string> Run(Action action, bool closeBoxes = true, Action<Form> onForm = null, int timeoutMs = 30000)
        {
            var seen = new List<string>();
            Exception error = null;
            var done = new ManualResetEventSlim();
            queue.Add(() =>
            {
                // A Forms timer ticks only while this thread pumps messages, such as during a
                // modal box shown by the action.
                var timer = new System.Windows.Forms.Timer { Interval = 100 };
                timer.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                    {
                        if (f.GetType().Name == "MessageBoxForm")
                        {
                            // Reads the private msgbox_text field when the form has one, and
                            // otherwise falls back to the window caption.
                            var field = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                            seen.Add(field != null ? (string)field.GetValue(f) : f.Text);
                            f.Close();
                        }
                        else if (onForm != null)
                        {
                            onForm(f);
                        }
                    }
                };
                // If closeBoxes is false and no onForm is given, the timer never starts, so boxes
                // stay open and seen stays empty.
                if (closeBoxes || onForm != null) timer.Start();
                try { action(); }
                catch (Exception ex) { error = ex; }
                timer.Stop();
                timer.Dispose();
                done.Set();
            });
            // After a timeout the action keeps holding the single UI thread, so later Run calls
            // queue behind it.
            if (!done.Wait(timeoutMs)) throw new TimeoutException("UI action did not end");
            // The action's own exception is kept as the InnerException.
            if (error != null) throw new Exception("UI action failed", error);
            return seen;
        }

        /// <summary>The program's data folder, where config.ini and the logs live.</summary>
        public static string DataPath => new DalmeRex.common.LogData().getPath();

        public static object Call(object target, string method, params object[] args)
        {
            // Passing a Type calls its static members; any other object is searched by its runtime
            // type.
            var type = target as Type ?? target.GetType();
            var m = type.GetMethod(method, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static);
            return m.Invoke(target is Type ? null : target, args);
        }

        public static T Field<T>(object target, string name)
        {
            // Static fields are not searched here.
            return (T)target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(target);
        }
    }
}
