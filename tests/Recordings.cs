using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ToolConnect;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ToolConnect.Tests
{
    /// <summary>
    /// An experiments folder made once by make_recordings.py (Debian's python3 with h5py).
    /// </summary>
    public sealed class Recordings : IDisposable
    {
        public readonly string Dir;
        private readonly string root;

        public Recordings()
        {
            root = Path.Combine(Path.GetTempPath(), "toolconnect-" + Guid.NewGuid().ToString("N"));
            Dir = Path.Combine(root, "experiments");
            string script = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "make_recordings.py");
            ProcessStartInfo start = new ProcessStartInfo("/usr/bin/python3", "\"" + script + "\" \"" + Dir + "\"");
            start.UseShellExecute = false;
            start.RedirectStandardError = true;
            using (Process python = Process.Start(start))
            {
                string error = python.StandardError.ReadToEnd();
                python.WaitForExit();
                Assert.True(python.ExitCode == 0, error);
            }
        }

        public void Dispose()
        {
            Directory.Delete(root, true);
        }
    }

    [CollectionDefinition("recordings")]
    public class RecordingsCollection : ICollectionFixture<Recordings> { }

    /// <summary>
    /// The RawData window as Program opens it, driven through its private handlers by reflection.
    /// </summary>
    public static class Window
    {
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        public static RawData Open(string experiments)
        {
            RawData window = new RawData();
            window.address = experiments;
            window.form = window;
            Call(window, "RawData_Load", null, EventArgs.Empty);
            return window;
        }

        /// <summary>
        /// Selects the experiment and its first phase, then reads the recording as the read
        /// button's worker does.
        /// </summary>
        public static RawData Read(string experiments, string experiment)
        {
            RawData window = Open(experiments);
            Get<CheckedListBox>(window, "selectExperimentList").SelectedItem = experiment;
            CheckedListBox phases = Get<CheckedListBox>(window, "selectPhaseList");
            phases.SelectedIndex = 0;
            window.phase = phases.SelectedItem.ToString();
            Call(window, "backgroundWorkerReadData_DoWork", null, null);
            Call(window, "readingDataWorker_RunWorkerCompleted", null, null);
            return window;
        }

        public static object Call(object target, string method, params object[] args)
        {
            try
            {
                return target.GetType().GetMethod(method, Members).Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        public static void Click(object target, string handler)
        {
            Call(target, handler, null, EventArgs.Empty);
        }

        /// <summary>
        /// Runs spike detection as the button's worker does, then its completion.
        /// </summary>
        public static void Detect(RawData window)
        {
            Call(window, "backgroundWorkerSpikeDetection_DoWork", null, null);
            Call(window, "spikeDetectionWorker_RunWorkerCompleted", null, null);
        }

        /// <summary>
        /// The values of a spike-time file of the selected phase: int32 values (.bin) or lines
        /// (.txt).
        /// </summary>
        public static int[] SpikeFile(RawData window, string name)
        {
            string path = Path.Combine(window.address + "_timestamps" + window.phase, name);
            if (path.EndsWith(".txt"))
                return File.ReadAllLines(path).Select(int.Parse).ToArray();
            byte[] bytes = File.ReadAllBytes(path);
            return Enumerable.Range(0, bytes.Length / 4).Select(i => BitConverter.ToInt32(bytes, 4 * i)).ToArray();
        }

        public static T Get<T>(object target, string field)
        {
            return (T)target.GetType().GetField(field, Members).GetValue(target);
        }

        public static void Set(object target, string field, object value)
        {
            target.GetType().GetField(field, Members).SetValue(target, value);
        }

        /// <summary>
        /// Runs a step that should show a message box, closes the box as a user would, and gives
        /// its caption, or null when no box was shown.
        /// </summary>
        public static string Message(Action step)
        {
            string caption = null;
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += delegate
                {
                    Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                    if (box == null) return;
                    caption = box.Text;
                    box.Close();
                };
                timer.Start();
                step();
            }
            return caption;
        }

        /// <summary>
        /// Pumps the window's messages until the worker and its completion are done.
        /// </summary>
        public static void Finish(object target, string worker)
        {
            System.ComponentModel.BackgroundWorker running = Get<System.ComponentModel.BackgroundWorker>(target, worker);
            while (running.IsBusy)
                Application.DoEvents();
            Application.DoEvents();
        }

        public static void Type(object target, string textBox, string text)
        {
            Get<TextBox>(target, textBox).Text = text;
        }
    }
}
