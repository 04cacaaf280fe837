/*
 * Checks what the RawData window holds after it reads the first phase of an experiment from the
 * recordings made by the shared Recordings fixture. Two tests use Window.Read, which runs the read
 * worker's handler and then its completion on the test thread. The grid test does the same steps
 * by hand, so that it can run the handler on a task with a time limit. Each test then reads the
 * window's private fields by reflection.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

namespace ToolConnect.Tests
{
    /// <summary>
    /// Classes in this collection share one Recordings instance, so the script runs once and the
    /// folder is deleted after the last test.
    /// </summary>
    [Collection("recordings")]
    public class ReadingTests
    {
        private readonly Recordings recordings;

        public ReadingTests(Recordings recordings)
        {
            this.recordings = recordings;
        }

        [Fact]
        public void ReadingTheMcsRecordingGivesItsChannelsLabelsAndMicrovolts()
        {
            RawData window = Window.Read(recordings.Dir, "MCS_exp");

            Assert.Equal("MCS60", Window.Get<string>(window, "system_format"));
            Assert.Equal(60, Window.Get<int>(window, "number_of_channel"));
            Assert.Equal(100000, Window.Get<long>(window, "number_samples"));
            // MEAMCS holds one label per channel, so with 60 channels the last label is at index
            // 59.
            int[] labels = Window.Get<int[]>(window, "MEAMCS");
            Assert.Equal(new[] { 12, 13, 14, 15, 16, 17, 21 }, labels.Take(7));
            Assert.Equal(87, labels[59]);
            Assert.Equal(59605e-6, Window.Get<double>(window, "MCS_conversion"), 12);

            // Electrode 23: 500 counts of offset removed, noise of 5 uV, a -150 uV peak at 4020.
            double[] trace = Window.Get<double[][]>(window, "data_array_converted")[Window.Get<int[]>(window, "multi_index")[23]];
            // With the offset removed, the mean must round to 0.0 at one decimal place.
            Assert.Equal(0, trace.Average(), 1);
            Assert.InRange(trace[4020], -160, -140);
            // Sample 4000 lies 20 samples before the peak and must stay within the noise band.
            Assert.InRange(trace[4000], -9, 9);
        }

        [Fact]
        public void ReadingAGridRecordingWithAnEmptyGroupEndsWithItsStoredRateAndAllItsChannels()
        {
            // Repeats the steps of Window.Read, except that the read handler runs on a task.
            RawData window = Window.Open(recordings.Dir);
            Window.Get<CheckedListBox>(window, "selectExperimentList").SelectedItem = "MCS_grid_exp";
            CheckedListBox phases = Window.Get<CheckedListBox>(window, "selectPhaseList");
            phases.SelectedIndex = 0;
            window.phase = phases.SelectedItem.ToString();
            // The empty group /Data/Recording_0/EventStream must not keep the walk going.
            Task reading = Task.Run(() => Window.Call(window, "backgroundWorkerReadData_DoWork", null, null));
            // If the walk never ends, the test fails after 20 s instead of hanging the run, and
            // the task is left running.
            Assert.True(reading.Wait(TimeSpan.FromSeconds(20)), "reading did not end");
            // Completion is called only after the read handler has returned.
            Window.Call(window, "readingDataWorker_RunWorkerCompleted", null, null);

            // SamplingRate is followed in the walk by StreamInfo, which must not reset the rate.
            Assert.Equal(20000, Window.Get<double>(window, "fs"));
            Assert.Equal("20000", Window.Get<TextBox>(window, "fsTextBox").Text);
            // 64 channels labelled as the full 8 x 8 grid, 11 to 88.
            Assert.Equal("MCS", Window.Get<string>(window, "system_format"));
            Assert.Equal(64, Window.Get<int>(window, "number_of_channel"));
            Assert.Equal(20000, Window.Get<long>(window, "number_samples"));
            int[] labels = Window.Get<int[]>(window, "MEAMCS");
            // Labels run tens digit outer and units inner: 11 to 18, then 21 to 28, and so on up
            // to 88.
            Assert.Equal(Enumerable.Range(1, 8).SelectMany(c => Enumerable.Range(1, 8).Select(r => c * 10 + r)), labels);
            // 88 is the last of the 64 labels, so its row is 63.
            Assert.Equal(63, Window.Get<int[]>(window, "multi_index")[88]);
        }

        [Fact]
        public void ReadingTheApsRecordingGivesItsRateScaleAndBlocks()
        {
            RawData window = Window.Read(recordings.Dir, "APS_exp");

            Assert.Equal("APS", Window.Get<string>(window, "system_format"));
            Assert.Equal(2000, Window.Get<double>(window, "fs"));
            Assert.Equal(4000, Window.Get<long>(window, "number_samples"));
            Assert.Equal(4096, Window.Get<int>(window, "number_of_channel"));
            Assert.Equal(8250.0 / 4096, Window.Get<double>(window, "ADCcountstoMV"));
            Assert.Equal(-4125, Window.Get<double>(window, "Moffset"));
            // One block is 1 s of samples less one: two blocks cover the 2 s recording.
            Assert.Equal(1999, Window.Get<int>(window, "samples_step"));
            Assert.Equal(2, Window.Get<int>(window, "cycles_comput"));
        }
    }
}
