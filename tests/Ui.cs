/*
 * Gives the tests one STA thread that runs all window work in order, plus reflection helpers that
 * reach private members by name. Run queues an action on that thread, waits for it and rethrows
 * its exception on the caller with its original stack. Call, Click, Get and Set take an instance,
 * or a Type for static members. Answering answers modal dialogs from a timer while the action
 * blocks, and Pump processes pending messages for a while. Test parallelization is off, so only
 * one test at a time queues work.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Runs the tests' window work on one UI thread, as the program runs its window, and reaches
    /// the window's private handlers and fields by name.
    /// </summary>
    internal static class Ui
    {
        /// <summary>
        /// Every queued action runs on the one thread started below, in the order added.
        /// </summary>
        private static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>
        /// The static constructor starts the thread once, the first time Ui is used.
        /// </summary>
        static Ui()
        {
            Thread thread = new Thread(() =>
            {
                // The enumeration blocks until work arrives, so the thread waits between tests and
                // runs one action at a time.
                foreach (Action action in work.GetConsumingEnumerable())
                    action();
            });
            // Windows Forms windows and dialogs need a single-threaded apartment.
            thread.SetApartmentState(ApartmentState.STA);
            // As a background thread it does not keep the test process alive after the tests end.
            thread.IsBackground = true;
            thread.Start();
        }

        public static void Run(Action action)
        {
            Exception error = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                work.Add(() =>
                {
                    try
                    {
                        action();
                    }
                    catch (Exception e)
                    {
                        // The exception is kept so it can be rethrown on the waiting test thread
                        // instead of ending the UI thread.
                        error = e;
                    }
                    finally
                    {
                        // Set runs in finally so the waiter is released even when the action
                        // throws.
                        done.Set();
                    }
                });
                if (!done.Wait(TimeSpan.FromMinutes(3)))
                    throw new TimeoutException("The UI thread did not finish.");
            }
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
        }

        public static object Call(object target, string name, params object[] args)
        {
            // A Type target means a static member, invoked with a null instance; anything else is
            // the instance.
            Type type = target as Type ?? target.GetType();
            // The name must match a single method; GetMethod throws AmbiguousMatchException for
            // overloads.
            MethodInfo method = type.GetMethod(name, Any);
            try
            {
                return method.Invoke(target is Type ? null : target, args);
            }
            catch (TargetInvocationException e)
            {
                // The handler's own exception is thrown instead of the reflection wrapper.
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                // Never reached, since Throw does not return, but the method needs an exit on this
                // path.
                throw;
            }
        }

        /// <summary>Clicks a handler that takes (sender, EventArgs).</summary>
        public static void Click(object target, string name)
        {
            // The target itself is passed as the sender.
            Call(target, name, target, EventArgs.Empty);
        }

        public static T Get<T>(object target, string name)
        {
            Type type = target as Type ?? target.GetType();
            FieldInfo field = type.GetField(name, Any);
            // The field's value must be castable to T.
            return (T)field.GetValue(target is Type ? null : target);
        }

        public static void Set(object target, string name, object value)
        {
            Type type = target as Type ?? target.GetType();
            type.GetField(name, Any).SetValue(target is Type ? null : target, value);
        }

        /// <summary>
        /// Runs action while a UI timer answers each modal dialog that opens with the given
        /// result; gives the texts of the dialogs it answered.
        /// </summary>
        public static List<string> Answering(DialogResult answer, Action action)
        {
            List<string> seen = new List<string>();
            // A Windows Forms timer ticks on the message loop of this thread, and a modal dialog
            // runs such a loop, so ticks still come while action is blocked in ShowDialog.
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer())
            {
                timer.Interval = 100;
                timer.Tick += (s, e) =>
                {
                    // The forms are copied because setting DialogResult closes a modal form and
                    // changes OpenForms.
                    foreach (Form form in new List<Form>(EnumerateForms()))
                    {
                        if (form.Modal)
                        {
                            seen.Add(form.Text + ": " + TextOf(form));
                            // Setting DialogResult closes the modal form and makes ShowDialog
                            // return this answer.
                            form.DialogResult = answer;
                        }
                    }
                };
                timer.Start();
                // The timer only ticks if action runs on the thread that created it, so Answering
                // must be called inside Run.
                action();
            }
            return seen;
        }

        /// <summary>Pumps the window's messages for a while.</summary>
        public static void Pump(int milliseconds = 50)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            // The do loop makes at least one DoEvents pass, even for zero milliseconds.
            do
            {
                Application.DoEvents();
                Thread.Sleep(5);
            }
            while (DateTime.Now < end);
        }

        private static IEnumerable<Form> EnumerateForms()
        {
            foreach (Form form in Application.OpenForms)
                yield return form;
        }

        private static string TextOf(Control control)
        {
            // A message box draws its text itself, and keeps it in a field of its own.
            FieldInfo message = control.GetType().GetField("msgbox_text", Any);
            // When the field exists its value and a space come first; the children's texts follow
            // depth first.
            string text = message == null ? "" : message.GetValue(control) + " ";
            foreach (Control child in control.Controls)
                text += child.Text + " " + TextOf(child);
            return text;
        }
    }
}
