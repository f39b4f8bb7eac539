using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using PELVELIN;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace PELVELIN.Tests
{
    /// <summary>Runs the program's forms on an STA thread and reaches their private parts.</summary>
    static class Ui
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>Runs body on a new STA thread with the main window open on a new analysis.</summary>
        public static void WithAnalysis(Action<frmMain, FrmComplicatedAnalysis> body)
        {
            Exception error = null;
            Thread thread = new Thread(() =>
            {
                frmMain main = new frmMain();
                try
                {
                    main.Show();
                    Application.DoEvents();
                    body(main, (FrmComplicatedAnalysis)main.MdiChildren[0]);
                }
                catch (Exception ex) { error = ex; }
                finally { main.Dispose(); }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (error != null) ExceptionDispatchInfo.Capture(error is TargetInvocationException ? error.InnerException : error).Throw();
        }

        public static T Get<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, Any).GetValue(owner);
        }

        public static object Call(object owner, string method, params object[] args)
        {
            try { return owner.GetType().GetMethod(method, Any).Invoke(owner, args); }
            catch (TargetInvocationException ex) { ExceptionDispatchInfo.Capture(ex.InnerException).Throw(); throw; }
        }

        /// <summary>Clicks a button of the owner by calling the handler the designer wires to it.</summary>
        public static void Click(object owner, string handler, string button)
        {
            Call(owner, handler, Get<Control>(owner, button), EventArgs.Empty);
        }

        /// <summary>
        /// Runs start, which opens modal windows; each message box is closed and its text collected,
        /// and each other new window is handed to onDialog once. Returns the texts of the messages.
        /// </summary>
        public static List<string> Modal(Action start, Action<Form> onDialog = null)
        {
            List<string> messages = new List<string>();
            HashSet<Form> before = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            HashSet<Form> handled = new HashSet<Form>();
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (before.Contains(form) || handled.Contains(form) || !form.Visible) continue;
                    handled.Add(form);
                    if (form.GetType().Name == "MessageBoxForm")
                    {
                        messages.Add(MessageText(form));
                        form.Close();
                    }
                    else if (onDialog != null)
                    {
                        onDialog(form);
                    }
                }
            };
            timer.Start();
            try { start(); }
            finally { timer.Stop(); timer.Dispose(); }
            return messages;
        }

        /// <summary>The text of a message box: the string field of Mono's MessageBoxForm that is not its title.</summary>
        static string MessageText(Form box)
        {
            return box.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
                .Where(f => f.FieldType == typeof(string)).Select(f => (string)f.GetValue(box))
                .FirstOrDefault(t => !string.IsNullOrEmpty(t) && t != box.Text) ?? box.Text;
        }
    }
}
