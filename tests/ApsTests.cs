/*
 * Drives a RawData window, read from the APS recording, through the Window test helpers by naming
 * its controls and handlers. It checks the drawn charts, the written spike files and the error
 * handling against SPIKES. The constructor gives each test a fresh window read from the shared
 * recordings directory, and the xUnit "recordings" collection keeps these tests from running in
 * parallel with the other classes in it.
 */
using System;
using System.Linq;
using System.Windows.Forms.DataVisualization.Charting;
using Xunit;

namespace ToolConnect.Tests
{
    /// <summary>
    /// The APS recording: electrode "14,3" (channel 834, file Ch_835) has spikes at SPIKES.
    /// </summary>
    [Collection("recordings")]
    public class ApsTests
    {
        /// <summary>
        /// Sample indices of the planted spikes. Charts place a sample every 0.5 ms, so 252 is
        /// drawn at 126 ms; spike files and the raster count from one, so it is written as 253 and
        /// rastered at 126.5 ms.
        /// </summary>
        private static readonly int[] SPIKES = { 252, 604, 1100, 1604, 2299, 2899, 3499 };
        private readonly RawData window;

        public ApsTests(Recordings recordings)
        {
            window = Window.Read(recordings.Dir, "APS_exp");
        }

        [Fact]
        public void TheStaticImageOfAnElectrodeDrawsTheWindowReadFromTheFile()
        {
            Window.Type(window, "startIntervalTextBox", "100");
            Window.Type(window, "endIntervalTextBox", "900");
            Window.Click(window, "staticImageButton_Click");

            // 0.5 ms a sample; the planted -150 uV peaks stand out of 8 uV of noise.
            DataPoint[] points = Window.Get<Chart>(window, "chart1").Series.Single().Points.ToArray();
            // From 100 to 900 ms at 0.5 ms a sample gives (900 - 100) / 0.5 = 1600 points. Only
            // the first four spikes, up to 1604 (802 ms), fall inside; 2299 lands at 1149.5 ms.
            Assert.Equal(1600, points.Length);
            Assert.Equal(100, points[0].XValue);
            Assert.Equal(SPIKES.Take(4).Select(s => s * 0.5), points.Where(p => p.YValues[0] < -100).Select(p => p.XValue));
        }

        [Fact]
        public void SpikeDetectionAndTheRasterFindThePlantedSpikes()
        {
            Window.Detect(window);
            // The expected binary file: 3998, the spike count 7, each spike index plus one, then a
            // closing 0.
            Assert.Equal(new[] { 3998, SPIKES.Length }.Concat(SPIKES.Select(s => s + 1)).Concat(new[] { 0 }),
                Window.SpikeFile(window, "Ch_835.bin"));

            Window.Type(window, "endIntervalTextBox", "0");
            // The raster worker's handler is called directly on the test thread, so the chart is
            // filled when it returns; its points of value 1 are the spikes, at (s + 1) × 0.5 ms.
            Window.Call(window, "backgroundWorkerRasterPlot_DoWork", null, null);
            Series raster = Window.Get<Chart>(window, "raster").Series.Single();
            Assert.Equal(SPIKES.Select(s => (s + 1) * 0.5), raster.Points.Where(p => p.YValues[0] == 1).Select(p => p.XValue));
        }

        [Fact]
        public void DetectionWithAWrongElectrodeShownEnablesItsButtonsAgain()
        {
            window.Show();
            try
            {
                Window.Click(window, "staticImageButton_Click");
                // The recording has no electrode with this label, so detection must show
                // "Electrode error", and once its worker is finished the three buttons must be
                // enabled again.
                Window.Type(window, "textBoxElectrodeAPS", "70,1");
                Assert.Equal("Electrode error", Window.Message(() =>
                {
                    Window.Click(window, "spikeDetectionButton_Click");
                    Window.Finish(window, "spikeDetectionWorker");
                }));
                foreach (string button in new[] { "spikeDetButton", "staticImageButton", "startReadingButton" })
                    Assert.True(Window.Get<System.Windows.Forms.Button>(window, button).Enabled, button);
            }
            finally
            {
                window.Close();
            }
        }

        [Theory]
        // A threshold of 3 sd gives tens of noise spikes a block, so many electrodes reach 100
        // spikes only over both blocks; a threshold of 1 sd gives more spikes in a block than
        // one per peak duration (8 samples), as the refractory period (2 samples) is shorter.
        [InlineData("sDDTToolStripMenuItem_Click", "3")]
        [InlineData("pTSDToolStripMenuItem_Click", "3")]
        [InlineData("pTSDToolStripMenuItem_Click", "1")]
        public void TextSpikeFilesOverTwoBlocksHoldTheCountedSpikes(string algorithm, string nSD)
        {
            Window.Click(window, algorithm);
            Window.Type(window, "nSDTextBox", nSD);
            Window.Get<System.Windows.Forms.CheckBox>(window, "outputFormatCheckBox").Checked = true;
            Window.Detect(window);

            string[] files = System.IO.Directory.GetFiles(window.address + "_timestamps" + window.phase);
            Assert.Equal(4095, files.Length);
            foreach (string file in files)
            {
                int[] values = Window.SpikeFile(window, System.IO.Path.GetFileName(file));
                Assert.Equal(3998, values[0]);
                // Each file must agree with itself: the count equals the length less three values,
                // namely the 3998, the count and the closing 0.
                Assert.Equal(values.Length - 3, values[1]);
                Assert.Equal(0, values.Last());
            }
        }
    }
}
