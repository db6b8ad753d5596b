/*
 * Drives the client's forms from the tests: one UI thread runs a message loop for every form, the
 * tests hand it work and poll it, and modal dialogs are waited for and closed from outside. The
 * forms' own controls and handlers are reached by name, as the program wires them.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NorvaTec.Client.Tests
{
    static class Ui
    {
        private const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
        private static readonly Control marshal = StartThread();

        private static Control StartThread()
        {
            Control control = null;
            ManualResetEventSlim ready = new ManualResetEventSlim();
            Thread thread = new Thread(() =>
            {
                control = new Control();
                IntPtr handle = control.Handle;
                ready.Set();
                Application.Run();
            }) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            ready.Wait();
            return control;
        }

        public static void Do(Action action) { marshal.Invoke(action); }
        public static T Get<T>(Func<T> func) { return (T)marshal.Invoke(func); }

        // Work that opens a modal dialog must not block the test, so it is only posted.
        public static void Post(Action action) { marshal.BeginInvoke(action); }

        public static void WaitFor(Func<bool> condition, string what, int ms = 10000)
        {
            WaitFor(condition, () => what, ms);
        }

        // The description is made on the UI thread when the wait fails, so it can tell what was seen.
        public static void WaitFor(Func<bool> condition, Func<string> what, int ms = 10000)
        {
            Stopwatch waited = Stopwatch.StartNew();
            while (!Get(condition))
            {
                if (waited.ElapsedMilliseconds > ms) throw new TimeoutException("Not seen in " + ms + " ms: " + Get(what));
                Thread.Sleep(50);
            }
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, Any).GetValue(owner);
        }

        public static object Call(object owner, string method, params object[] args)
        {
            Type type = owner as Type ?? owner.GetType();
            return type.GetMethod(method, Any).Invoke(owner is Type ? null : owner, args);
        }

        public static string Text(object form, string control)
        {
            return Get(() => Field<Control>(form, control).Text);
        }

        // As a user does, waits for the button to be enabled before clicking it.
        public static void Click(object form, string button)
        {
            WaitFor(() => Field<Button>(form, button).Enabled, button + " enabled");
            Post(() => Field<Button>(form, button).PerformClick());
        }

        public static void Menu(object form, string item)
        {
            Post(() => Field<ToolStripMenuItem>(form, item).PerformClick());
        }

        // A key as the keyboard gives it: KeyDown, then KeyPress unless KeyDown suppressed it.
        public static void Press(Form form, Keys key, char typed = '\0')
        {
            Do(() =>
            {
                KeyEventArgs down = new KeyEventArgs(key);
                Call(form, "OnKeyDown", down);
                if (typed != '\0' && !down.SuppressKeyPress) Call(form, "OnKeyPress", new KeyPressEventArgs(typed));
            });
        }

        public static T WaitForm<T>() where T : Form
        {
            T found = null;
            WaitFor(() => (found = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible)) != null, typeof(T).Name);
            return found;
        }

        // Waits for a message box, closes it and returns its message.
        public static string MessageBoxText(int ms = 10000)
        {
            Form box = null;
            WaitFor(() => (box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm")) != null, "a message box", ms);
            return Get(() =>
            {
                string text = Field<string>(box, "msgbox_text");
                box.Close();
                return text;
            });
        }

        public static void Close(Form form)
        {
            Do(() => form.Close());
        }

        public static IEnumerable<Form> OpenForms()
        {
            return Get(() => Application.OpenForms.Cast<Form>().ToList());
        }
    }
}
