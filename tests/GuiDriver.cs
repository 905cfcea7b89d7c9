// Drives Windows Forms from xunit tests (run under xvfb-run): the GUI runs on its own STA thread,
// controls are found by name, and modal dialogs the code opens are answered from a timer that runs
// inside their message loop.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace Tests
{
    static class GuiDriver
    {
        [ThreadStatic]
        static List<Form> s_dialogs;

        /// <summary>Runs body on a new STA thread and rethrows what it threw.</summary>
        public static void RunSta(Action body)
        {
            Exception error = null;
            Thread thread = new Thread(() =>
            {
                s_dialogs = new List<Form>();
                try
                {
                    body();
                }
                catch (Exception ex)
                {
                    error = ex;
                }
                finally
                {
                    // Mono's finalizer of an undisposed dialog lays out its owner after the
                    // window system is gone, which kills the process.
                    foreach (Form dialog in s_dialogs)
                    {
                        dialog.Dispose();
                    }
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (error != null)
            {
                throw new Exception("GUI thread: " + error.Message, error);
            }
        }

        /// <summary>The one control of that name under root (searched through all child controls).</summary>
        public static T Find<T>(Control root, string name) where T : Control
        {
            return (T)root.Controls.Find(name, true).Single();
        }

        /// <summary>A private field, e.g. a wizard's page array or a page not currently shown.</summary>
        public static T Field<T>(object obj, string name)
        {
            for (Type type = obj.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (field != null)
                {
                    return (T)field.GetValue(obj);
                }
            }
            throw new MissingFieldException(obj.GetType().Name, name);
        }

        /// <summary>Pumps messages until condition holds; false after timeoutMs.</summary>
        public static bool WaitFor(Func<bool> condition, int timeoutMs = 30000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(timeoutMs);
            while (!condition())
            {
                if (DateTime.Now > end)
                {
                    return false;
                }
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return true;
        }

        /// <summary>
        /// Call before the click that opens a modal dialog (a form's ShowDialog or a MessageBox):
        /// handler gets the next form that shows and must close it (PerformClick on its button,
        /// or Close()). Under Mono a MessageBox is a Form too; its caption is Text and its message
        /// MessageText(dialog). Disposing the returned timer stops the wait.
        /// </summary>
        public static System.Windows.Forms.Timer OnNextDialog(Action<Form> handler)
        {
            HashSet<Form> known = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => !known.Contains(f) && f.Visible);
                if (dialog != null)
                {
                    timer.Stop();
                    timer.Dispose();
                    s_dialogs.Add(dialog);
                    handler(dialog);
                }
            };
            timer.Start();
            return timer;
        }

        /// <summary>
        /// Picks strValue in a mapping grid's DestinationAccount box as a user does: the cell is made
        /// current and opened (a click on it), the editing combo takes the value (the pick from its
        /// list) and the edit ends (Enter). Under Mono the first edit in a new form's grid comes up
        /// blank and ends at once (the form's BindingContext is made during it), so it is opened again,
        /// as the user clicks again.
        /// </summary>
        public static void PickInGrid(DataGridView grid, int iRow, string strValue)
        {
            for (int i = 0; i < 2 && !(grid.EditingControl is ComboBox); i++)
            {
                grid.CurrentCell = grid.Rows[iRow].Cells["DestinationAccount"];
                grid.BeginEdit(false);
            }
            ((ComboBox)grid.EditingControl).SelectedItem = strValue;
            grid.EndEdit();
        }

        /// <summary>The message of a Mono MessageBox form.</summary>
        public static string MessageText(Form messageBox)
        {
            return Field<string>(messageBox, "msgbox_text");
        }
    }
}
