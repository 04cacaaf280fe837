/*
 * Checks the MCS recording, 10 s sampled every 0.1 ms, through a RawData window driven by the
 * Window helpers. It covers static plots and their interval checks, the threshold view, spike
 * detection in both file formats, the control test, thresholds over a manual interval, the raster,
 * the network window and playback. Each test gets a fresh window with electrode 23 selected. Trace
 * reads a channel's converted samples by electrode label, and ThresholdsOnTheSecondSecond sets
 * manual thresholds over 1 to 2 s for the tests that need them.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Xunit;

namespace ToolConnect.Tests
{
    /// <summary>
    /// Plotting, playback and spike detection on the MCS recording: electrode 23 has spikes at
    /// SPIKES, electrode 54 at three samples, electrode 78 is much noisier than the rest.
    /// </summary>
    [Collection("recordings")]
    public class McsTests
    {
        /// <summary>
        /// Sample indices of electrode 23's spikes: ten in 10 s, so it fires at 1 Hz. At 0.1 ms a
        /// sample, 4020 is 402 ms; files and rasters count from one, so it is written as 4021 and
        /// rastered at 402.1 ms.
        /// </summary>
        private static readonly int[] SPIKES = { 4020, 12500, 21020, 30260, 41020, 50500, 59740, 70020, 81500, 93020 };
        private readonly RawData window;

        public McsTests(Recordings recordings)
        {
            window = Window.Read(recordings.Dir, "MCS_exp");
            // Every test starts on electrode 23, the one holding SPIKES.
            Window.Get<ListBox>(window, "listBoxChannels").SelectedItem = 23;
        }

        private double[] Trace(int label)
        {
            // multi_index maps an electrode label to its row in data_array_converted, the samples
            // the charts and thresholds are compared with.
            return Window.Get<double[][]>(window, "data_array_converted")[Window.Get<int[]>(window, "multi_index")[label]];
        }

        private Chart Chart(string name)
        {
            return Window.Get<Chart>(window, name);
        }

        [Fact]
        public void TheStaticImageDrawsTheIntervalOfTheElectrodeInTheChosenColourAndWidth()
        {
            Window.Click(window, "redToolStripMenuItem1_Click");
            Window.Click(window, "pt3ToolStripMenuItem_Click");
            Window.Type(window, "startIntervalTextBox", "400");
            Window.Type(window, "endIntervalTextBox", "500");
            Window.Click(window, "staticImageButton_Click");

            Series signal = Chart("chart1").Series.Single();
            // 400 to 500 ms at ten samples a ms covers samples 4000 onward, 1000 points, the first
            // at 400 ms. The two menu clicks before it set red and a width of 3.
            Assert.Equal(Trace(23).Skip(4000).Take(1000), signal.Points.Select(p => p.YValues[0]));
            Assert.Equal(400, signal.Points[0].XValue, 9);
            Assert.Equal(Color.Red, signal.Color);
            Assert.Equal(3, signal.BorderWidth);
        }

        [Fact]
        public void TheStaticImageKeepsItsWindowInsideTheRecording()
        {
            // An end past the 10 s recording is cut to its last sample.
            Window.Type(window, "startIntervalTextBox", "5000");
            Window.Type(window, "endIntervalTextBox", "12000");
            Window.Click(window, "staticImageButton_Click");
            // From 5000 ms the chart starts at sample 50000 and holds 49999 points, ending one
            // short of the last sample, and the end box is rewritten as 9999.
            Assert.Equal(Trace(23).Skip(50000).Take(49999), Chart("chart1").Series.Single().Points.Select(p => p.YValues[0]));
            Assert.Equal("9999", Window.Get<TextBox>(window, "endIntervalTextBox").Text);

            // No window at all is refused with a message.
            foreach (string[] interval in new[] { new[] { "400", "400" }, new[] { "12000", "13000" } })
            {
                // An empty interval (400 to 400) and one wholly past the recording (12000 to
                // 13000) must each give "Plot Error".
                Window.Type(window, "startIntervalTextBox", interval[0]);
                Window.Type(window, "endIntervalTextBox", interval[1]);
                Assert.Equal("Plot Error", Window.Message(() => Window.Click(window, "staticImageButton_Click")));
            }
        }

        [Fact]
        public void TheThresholdViewRefusesAnIntervalThatEndsBeforeItStarts()
        {
            // A threshold interval from 3 to 1 s is refused before anything is drawn.
            Window.Type(window, "threshIntStartTextBox", "3");
            Window.Type(window, "threshIntEndTextBox", "1");
            Assert.Equal("Plot Error", Window.Message(() => Window.Click(window, "viewThreshButton_Click")));
        }

        [Fact]
        public void TheThresholdViewDrawsTheSignalAndMarksTheIntervalEnds()
        {
            ThresholdsOnTheSecondSecond();
            Window.Click(window, "viewThreshButton_Click");

            // The signal runs 0.2 s past each end of the interval.
            Chart chart1 = Chart("chart1");
            Assert.Equal(3, chart1.Series.Count);
            // The interval 1-2 s is samples 10000 to 20000. With 0.2 s (2000 samples) on each
            // side, the signal runs from sample 8000 to 22000, 14000 points. Series 1 and 2 are
            // vertical lines of two points each, at 1000 and 2000 ms.
            Assert.Equal(Trace(23).Skip(8000).Take(14000), chart1.Series[0].Points.Select(p => p.YValues[0]));
            Assert.Equal(new[] { 1000.0, 1000.0 }, chart1.Series[1].Points.Select(p => p.XValue));
            Assert.Equal(new[] { 2000.0, 2000.0 }, chart1.Series[2].Points.Select(p => p.XValue));
        }

        [Theory]
        [InlineData("sDDTToolStripMenuItem_Click", "autoThreshComputStripMenuItem_Click", false)]
        [InlineData("pTSDToolStripMenuItem_Click", "manualThreshComputStripMenuItem_Click", true)]
        public void SpikeDetectionWritesThePlantedSpikesOfEachElectrode(string algorithm, string threshold, bool text)
        {
            Window.Click(window, algorithm);
            Window.Click(window, threshold);
            Window.Get<CheckBox>(window, "outputFormatCheckBox").Checked = text;
            Window.Detect(window);

            string extension = text ? ".txt" : ".bin";
            // Both pairings, in binary or text, must find exactly the planted spikes. Electrode
            // 23's file is 100000, 10, each index plus one, then 0. Electrode 54's spikes at
            // 25020, 55020 and 85020 are written as 25021, 55021 and 85021. A quiet electrode such
            // as 12 gets 100000, 0, 0. The folder holds 60 files of the chosen format.
            int[] written = new[] { 100000, SPIKES.Length }.Concat(SPIKES.Select(s => s + 1)).Concat(new[] { 0 }).ToArray();
            Assert.Equal(written, Window.SpikeFile(window, "Ch_23" + extension));
            Assert.Equal(new[] { 100000, 3, 25021, 55021, 85021, 0 }, Window.SpikeFile(window, "Ch_54" + extension));
            Assert.Equal(new[] { 100000, 0, 0 }, Window.SpikeFile(window, "Ch_12" + extension));
            Assert.Equal(60, System.IO.Directory.GetFiles(window.address + "_timestamps" + window.phase, "*" + extension).Length);
        }

        [Fact]
        public void PtsdTextOutputHoldsTheSpikesOfTheBinaryOutputOfADenseTrain()
        {
            // At 1 sd the noise of electrode 78 fires more often than once per peak duration
            // (40 samples), as the refractory period (10 samples) is shorter.
            Window.Click(window, "pTSDToolStripMenuItem_Click");
            Window.Type(window, "nSDTextBox", "1");
            Window.Detect(window);
            int[] binary = Window.SpikeFile(window, "Ch_78.bin");
            // 2500 = 100000 / 40 is the most spikes that fit if each took a whole peak duration,
            // so going past it shows the spikes overlap peaks. The text file written next must
            // hold the same values as this binary one.
            Assert.True(binary[1] > 100000 / 40);

            Window.Get<CheckBox>(window, "outputFormatCheckBox").Checked = true;
            Window.Detect(window);
            Assert.Equal(binary, Window.SpikeFile(window, "Ch_78.txt"));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void TheControlTestExcludesTheNoisyChannel(bool interval)
        {
            if (interval)
            {
                // The reference is electrode 23, whose largest extreme is a negative spike.
                ThresholdsOnTheSecondSecond();
            }
            Window.Get<CheckBox>(window, "runControlTestCheckBox").Checked = true;
            Window.Detect(window);

            double[] thresholds = Window.Get<double[]>(window, "sd_threshold_values");
            // The control test leaves electrode 78's threshold at 0 and the other 59 of the 60
            // above 0. The label lists 78, and its spike file has a count of 0.
            Assert.Equal(0, thresholds[Window.Get<int[]>(window, "multi_index")[78]]);
            Assert.Equal(59, thresholds.Count(t => t > 0));
            Assert.Equal("excluded channels:[ 78]", Window.Get<Label>(window, "excludedChLabel").Text);
            Assert.Equal(new[] { 100000, 0, 0 }, Window.SpikeFile(window, "Ch_78.bin"));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ThresholdsOnAnIntervalTakeEachChannelsBlankedSamplesAsZeros(bool controlTest)
        {
            // Over the interval 1-2 s, electrode 54 is blanked whole and 55 in its second half.
            Array.Clear(Trace(54), 10000, 10000);
            Array.Clear(Trace(55), 15000, 5000);
            ThresholdsOnTheSecondSecond();
            Window.Get<CheckBox>(window, "runControlTestCheckBox").Checked = controlTest;
            Window.Detect(window);

            double[] thresholds = Window.Get<double[]>(window, "sd_threshold_values");
            int[] index = Window.Get<int[]>(window, "multi_index");
            Assert.Equal(0, thresholds[index[54]]);
            // Electrode 55's expected threshold is 6 times the sample standard deviation (divided
            // by n - 1) of samples 10000 to 19999. The cleared 5000 count as zeros in both the
            // mean and the spread. Electrode 54, all zeros there, gets threshold 0. With the
            // control test on, the same values are expected.
            double[] interval = Trace(55).Skip(10000).Take(10000).ToArray();
            double mean = interval.Average();
            Assert.Equal(6 * Math.Sqrt(interval.Sum(x => (x - mean) * (x - mean)) / (interval.Length - 1)), thresholds[index[55]], 9);
        }

        [Fact]
        public void TheRasterMarksTheElectrodesSpikesAndItsThreshold()
        {
            Window.Detect(window);
            Window.Type(window, "endIntervalTextBox", "0");
            Window.Call(window, "backgroundWorkerRasterPlot_DoWork", null, null);

            Series raster = Chart("raster").Series.Single();
            // The raster holds 99999 points. Its points of value 1 are the spikes at (s + 1) × 0.1
            // ms, so 4020 is at 402.1 ms, compared after rounding to six places to absorb floating
            // error. The series after the signal in chart1 are lines at plus and minus electrode
            // 23's threshold.
            Assert.Equal(99999, raster.Points.Count);
            Assert.Equal(SPIKES.Select(s => Math.Round((s + 1) * 0.1, 6)), raster.Points.Where(p => p.YValues[0] == 1).Select(p => Math.Round(p.XValue, 6)));
            double threshold = Window.Get<double[]>(window, "sd_threshold_values")[Window.Get<int[]>(window, "multi_index")[23]];
            Assert.Equal(new[] { threshold, -threshold }, Chart("chart1").Series.Skip(1).Select(s => s.Points[0].YValues[0]));
        }

        [Fact]
        public void TheNetworkWindowDrawsTheActiveChannelsAndTheirIntervals()
        {
            // The control test leaves the noisy electrode 78 without spikes.
            Window.Get<CheckBox>(window, "runControlTestCheckBox").Checked = true;
            Window.Detect(window);
            // 0.5 Hz is the minimum rate. Electrode 23's ten spikes in 10 s pass, 54's three (0.3
            // Hz) do not, and 78 has none after the control test, so the first chart rasters only
            // electrode 23.
            Window.Type(window, "mfrTextBox", "0.5");
            Window.Type(window, "endIntervalTextBox", "0");
            Window.Click(window, "networkRasterButton_Click");
            NetworkActivityForm network = Application.OpenForms.OfType<NetworkActivityForm>().Single();
            try
            {
                Chart[] charts = network.Controls.OfType<Chart>().ToArray();
                // Electrode 23 fires at 1 Hz; 54, at 0.3 Hz, is under the 0.5 Hz minimum.
                DataPoint[] raster = charts[0].Series[0].Points.ToArray();
                Assert.Equal(SPIKES.Select(s => Math.Round((s + 1) * 0.1, 6)), raster.Select(p => Math.Round(p.XValue, 6)));
                Assert.All(raster, p => Assert.Equal(23, p.YValues[0]));

                // The expected interval histogram bins intervals under 10000 samples (1 s) by 100
                // samples (10 ms). SPIKES gives 8480, 8520, 9240, 10760, 9480, 9240, 10280, 11480
                // and 11520, so bins 84, 85 and 94 get one each and bin 92 gets two; the four
                // intervals over 1 s are left out.
                int[] bins = new int[100];
                for (int i = 1; i < SPIKES.Length; i++)
                    if (SPIKES[i] - SPIKES[i - 1] < 10000)
                        bins[(SPIKES[i] - SPIKES[i - 1]) / 100]++;
                Assert.Equal(bins, charts[1].Series[0].Points.Select(p => (int)p.YValues[0]));
            }
            finally
            {
                network.Close();
            }
        }

        [Fact]
        public void TheNetworkWindowStaysClosedUnderASamplingRateOf100()
        {
            // As a recording sampled at 50 Hz sets it.
            Window.Set(window, "fs", 50.0);
            Window.Type(window, "mfrTextBox", "0.5");
            // With fs at 50 the button gives "Insert Data Error" and opens no network window.
            Assert.Equal("Insert Data Error", Window.Message(() => Window.Click(window, "networkRasterButton_Click")));
            Assert.Empty(Application.OpenForms.OfType<NetworkActivityForm>());
        }

        [Fact]
        public void PlaybackDrawsItsLastFrameAlsoAfterARasterWasShown()
        {
            // A raster was shown, then picking the phase again forgets the spikes until detection.
            Window.Detect(window);
            Window.Click(window, "rasterPlotButtonStatic_Click");
            // A second click while the raster is drawn is ignored.
            Window.Click(window, "rasterPlotButtonStatic_Click");
            Window.Finish(window, "backgroundWorkerRasterPlot");
            Window.Click(window, "selectedPhase_SelectedIndexChanged");
            // The phase is read again by running the read worker's handlers directly on the test
            // thread, and then electrode 23 is selected again.
            Window.Call(window, "backgroundWorkerReadData_DoWork", null, null);
            Window.Call(window, "readingDataWorker_RunWorkerCompleted", null, null);
            Window.Get<ListBox>(window, "listBoxChannels").SelectedItem = 23;

            Window.Get<TrackBar>(window, "trackBarSpeed").Value = 9;
            Window.Click(window, "trackBarSpeed_Scroll");
            Window.Type(window, "endIntervalTextBox", "100");
            Window.Click(window, "playDataButton_Click");
            Window.Finish(window, "playDataWorker");

            // Frames of 20 ms: the last whole frame before 100 ms is 60-80 ms.
            Series frame = Chart("chart1").Series.Single();
            // 60 to 80 ms is samples 600 to 799, 200 points.
            Assert.Equal(Trace(23).Skip(600).Take(200), frame.Points.Select(p => p.YValues[0]));

            // Stop goes back to the start box, which may hold a fraction of a ms.
            Window.Type(window, "startIntervalTextBox", "9900.5");
            Window.Click(window, "stopButton_Click");
            // 9900.5 ms at ten samples a ms is sample 99005.
            Assert.Equal(99005, Window.Get<int>(window, "nsamples_end"));

            // An end past the recording plays up to its last whole frame, 9980.5 to 9999.9 ms
            // being less than one.
            Window.Type(window, "endIntervalTextBox", "10100");
            Window.Set(window, "is_stopped", 0); // as play sets it
            Window.Call(window, "backgroundWorkerPlayData_DoWork", null, null);
            // From 9900.5 ms, frames start at 9920.5, 9940.5, 9960.5 and 9980.5 ms. The last whole
            // one starts at 9960.5 ms, sample 99605, and holds 200 samples.
            Assert.Equal(Trace(23).Skip(99605).Take(200), Chart("chart1").Series.Single().Points.Select(p => p.YValues[0]));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void PlaybackWithSpikesResumesAfterPauseAndStops(bool text)
        {
            Window.Get<CheckBox>(window, "outputFormatCheckBox").Checked = text;
            Window.Detect(window);
            Window.Click(window, "rasterPlotButtonStatic_Click");
            Window.Finish(window, "backgroundWorkerRasterPlot");
            // Frames of 20 ms shown for 200 ms each, from the static image's start.
            Window.Get<TrackBar>(window, "trackBarSpeed").Value = 4;
            Window.Click(window, "trackBarSpeed_Scroll");
            Window.Type(window, "startIntervalTextBox", "1200");
            Window.Type(window, "endIntervalTextBox", "1255");
            Window.Click(window, "staticImageButton_Click");

            Window.Click(window, "playDataButton_Click");
            // Paused in the first frame, before the spike at 1250.1 ms.
            Window.Click(window, "pauseButton_Click");
            Window.Finish(window, "playRawAndSpikesWorker");
            Series spikes = Chart("raster").Series.Single();
            Assert.DoesNotContain(spikes.Points, p => p.YValues[0] == 1);

            // The last frame is the rest after 1240 ms, holding the second spike.
            Window.Click(window, "playDataButton_Click");
            Window.Finish(window, "playRawAndSpikesWorker");
            spikes = Chart("raster").Series.Single();
            // Frames start at 1200, 1220 and 1240 ms. The last runs from sample 12400 to the 1255
            // ms end, 150 samples, and holds the spike at sample 12500, rastered at 1250.1 ms.
            Assert.Equal(Trace(23).Skip(12400).Take(150), Chart("chart1").Series.Single().Points.Select(p => p.YValues[0]));
            Assert.Equal(new[] { 1250.1 }, spikes.Points.Where(p => p.YValues[0] == 1).Select(p => Math.Round(p.XValue, 6)));

            // After stop, the spike file is held open by no reader.
            Window.Click(window, "stopButton_Click");
            string file = System.IO.Path.Combine(window.address + "_timestamps" + window.phase, "Ch_23" + (text ? ".txt" : ".bin"));
            // FileShare.None makes this open throw an IOException while any other handle holds the
            // file, so getting past it shows that stop released the file.
            using (new System.IO.FileStream(file, System.IO.FileMode.Open, System.IO.FileAccess.ReadWrite, System.IO.FileShare.None)) { }
        }

        /// <summary>
        /// Thresholds computed on the interval from 1 s to 2 s.
        /// </summary>
        private void ThresholdsOnTheSecondSecond()
        {
            // The boxes take seconds: 1 and 2 become samples 10000 to 20000 in the tests that
            // check against that interval.
            Window.Click(window, "manualThreshComputStripMenuItem_Click");
            Window.Type(window, "threshIntStartTextBox", "1");
            Window.Type(window, "threshIntEndTextBox", "2");
        }
    }
}
