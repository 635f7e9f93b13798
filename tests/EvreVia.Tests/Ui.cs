/*
 * Test helper shared by both test classes. It prepares a working folder, reaches the forms'
 * private controls by reflection, keeps the UI message loop turning while it waits, and runs
 * command-line programs. A background thread, started once by the static constructor, closes each
 * message box it sees and stores the box's text in messages. Shown searches that list and
 * NewWorkingFolder clears it, so a test can check what the app reported without a box blocking it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EvreVia.Tests
{
    /// <summary>
    /// Runs the forms as a user would under Xvfb: a fresh copy of the shipped XMLFile1.xml in the
    /// working folder, message boxes closed as they open and their texts kept.
    /// </summary>
    static class Ui
    {
        /// <summary>
        /// Written by the background thread and read from the test thread, so every access takes
        /// its lock.
        /// </summary>
        private static readonly List<string> messages = new List<string>();

        static Ui()
        {
            new Thread(CloseMessageBoxes) { IsBackground = true }.Start();
        }

        public static void NewWorkingFolder()
        {
            // A new GUID makes each folder unique, so no test sees another test's edits to
            // XMLFile1.xml.
            string folder = Path.Combine(Path.GetTempPath(), "evrevia-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "XMLFile1.xml"), Path.Combine(folder, "XMLFile1.xml"));
            // Setting the process's current directory makes relative paths resolve inside the new
            // folder.
            Environment.CurrentDirectory = folder;
            lock (messages)
            {
                // Clearing the list here means Shown only finds messages from the current test.
                messages.Clear();
            }
        }

        public static bool Shown(string text)
        {
            lock (messages)
            {
                // This is an exact match, so callers must include any trailing newline, as the
                // licence message does.
                return messages.Contains(text);
            }
        }

        /// <summary>
        /// Closes the window; a link still open ends with "Disconnesso!", a message box that keeps
        /// the next window disabled until it is closed.
        /// </summary>
        public static void Close(Generale generale)
        {
            // Read before Close, which ends the link.
            bool connected = Get<Button>(generale, "buttonConnDisc").Text == "Disconnetti";
            generale.Close();
            // && binds tighter than ||. With no link the wait ends at once. Otherwise it waits
            // until "Disconnesso!" has been recorded and no message box is still open.
            Pump(() => !connected || Shown("Disconnesso!") && !Application.OpenForms.Cast<Form>().Any(f => f.GetType().Name == "MessageBoxForm"));
        }

        /// <summary>
        /// Runs open, which shows a dialog T with ShowDialog, works the dialog with use once it is
        /// shown, then closes it.
        /// </summary>
        public static void WithDialog<T>(Action open, Action<T> use) where T : Form
        {
            // Stays set if use never runs, so the test fails when open returns without the dialog
            // having shown.
            Exception failure = new Exception("the dialog did not open");
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                // A WinForms timer ticks on the UI thread, so it still fires inside ShowDialog's
                // modal loop while open is blocked.
                timer.Tick += (sender, e) =>
                {
                    T dialog = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                    if (dialog != null)
                    {
                        // Stopped before use runs, so a later tick can't start a second run while
                        // use is still working.
                        timer.Stop();
                        try
                        {
                            use(dialog);
                            failure = null;
                        }
                        catch (Exception ex)
                        {
                            // The exception is held so that the dialog still closes and open can
                            // return; it is thrown after the timer is disposed.
                            failure = ex;
                        }
                        dialog.Close();
                    }
                };
                timer.Start();
                open();
            }
            if (failure != null)
            {
                throw failure;
            }
        }

        /// <summary>Pumps the UI thread until the condition holds or the time (ms) passes.</summary>
        public static bool Pump(Func<bool> until, int time = 10000)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!until() && watch.ElapsedMilliseconds < time)
            {
                // DoEvents runs pending handlers, timer ticks and calls invoked from other threads
                // while the loop waits.
                Application.DoEvents();
                Thread.Sleep(20);
            }
            // The condition is checked once more so the result shows its state at the end: Pump(()
            // => false, 500) waits about 500 ms and returns false.
            return until();
        }

        public static T Get<T>(object form, string name)
        {
            // Controls are read as private instance fields of the form's runtime type. A wrong
            // name makes GetField return null, and GetValue then throws.
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        public static Generale ShownGenerale()
        {
            Generale generale = new Generale();
            generale.Show();
            // A new form reports the missing licence while loading, and the test fails if that
            // message never comes.
            Assert.True(Pump(() => Shown("Licenza mancante o scaduta!\n")));
            return generale;
        }

        public static string Run(string program, string arguments, string input = "")
        {
            ProcessStartInfo start = new ProcessStartInfo(program, arguments) { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true, StandardOutputEncoding = Encoding.UTF8 };
            using (Process process = Process.Start(start))
            {
                // Closing stdin ends the input, which a program reading stdin, such as
                // mosquitto_pub -s, needs before it can finish. With the default "" it closes at
                // once.
                process.StandardInput.Write(input);
                process.StandardInput.Close();
                // Pumping instead of blocking lets the form keep handling broker messages, with
                // Pump's default limit of 10 s.
                Pump(() => process.HasExited);
                string output = process.StandardOutput.ReadToEnd();
                // Trim drops the trailing newline from the program's output.
                return output.Trim();
            }
        }

        private static void CloseMessageBoxes()
        {
            while (true)
            {
                Thread.Sleep(50);
                // Any exception ends only the current round, and the loop tries again after the
                // next sleep.
                try
                {
                    // ToArray takes a snapshot before any box is closed, and the Visible filter
                    // skips boxes that aren't shown.
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm" && f.Visible).ToArray())
                    {
                        // The text is read from the box's private msgbox_text field and recorded
                        // before the box closes.
                        string text = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
                        lock (messages)
                        {
                            messages.Add(text);
                        }
                        // BeginInvoke runs Close on the box's own thread without blocking this
                        // loop.
                        box.BeginInvoke((Action)box.Close);
                    }
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
