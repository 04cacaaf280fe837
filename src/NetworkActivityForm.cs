using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace ToolConnect
{
    /// <summary>
    /// "Network Activity": the raster of the active channels and their pooled inter-spike
    /// intervals, from the spike-time files that the last detection wrote for the selected phase.
    /// </summary>
    public class NetworkActivityForm : Form
    {
        public RawData form;

        private Chart networkRaster = new Chart();
        private Chart isiHistogram = new Chart();

        // ISI histogram: 10 ms bins from 0 to 1000 ms.
        private const double isi_bin = 10;
        private const int isi_bins = 100;

        public NetworkActivityForm()
        {
            Text = "Network Activity";
            ClientSize = new Size(1000, 800);
            addChart(networkRaster, new Rectangle(0, 0, 1000, 480), "time (ms)", "channel", SeriesChartType.Point);
            addChart(isiHistogram, new Rectangle(0, 480, 1000, 320), "ISI (ms)", "count", SeriesChartType.Column);
            Load += new EventHandler(NetworkActivityForm_Load);
        }

        private void addChart(Chart chart, Rectangle bounds, string xTitle, string yTitle, SeriesChartType type)
        {
            Font titleFont = new Font("Microsoft Sans Serif", 10.2f, FontStyle.Bold);
            ChartArea area = new ChartArea();
            area.AxisX.Title = xTitle;
            area.AxisX.TitleFont = titleFont;
            area.AxisX.LabelStyle.Format = "0";
            area.AxisY.Title = yTitle;
            area.AxisY.TitleFont = titleFont;
            area.AxisY.LabelStyle.Format = "0";
            chart.ChartAreas.Add(area);
            chart.Series.Add(yTitle).ChartType = type;
            chart.Series[0].Color = Color.FromArgb(192, 0, 0);
            chart.Bounds = bounds;
            Controls.Add(chart);
        }

        private void NetworkActivityForm_Load(object sender, EventArgs e)
        {
            string folder = form.address + "_timestamps" + form.phase;
            bool text = form.outputFormatCheckBox.Checked;
            double begin = form.timebegin, end = form.timefinish;
            int[] isi_counts = new int[isi_bins];

            foreach (string file in Directory.GetFiles(folder, "Ch_*" + (text ? ".txt" : ".bin")))
            {
                int samples;
                int[] spikes = readSpikes(file, text, out samples);
                // Active channel: mean firing rate (spikes per second) at least mfr.
                if (spikes.Length == 0 || spikes.Length / (samples / form.network_fs) < form.mfr)
                    continue;
                string name = Path.GetFileNameWithoutExtension(file);
                int channel = int.Parse(name.Substring(name.LastIndexOf('_') + 1));

                double previous = double.NaN;
                foreach (int spike in spikes)
                {
                    double ms = spike * 1000.0 / form.network_fs;
                    // 0 and 0 mean the whole recording.
                    if (!(begin == 0 && end == 0) && (ms < begin || ms > end))
                        continue;
                    networkRaster.Series[0].Points.AddXY(ms, channel);
                    // The first spike has no interval: a NaN difference compares false.
                    if (ms - previous < isi_bins * isi_bin)
                        isi_counts[(int)((ms - previous) / isi_bin)]++;
                    previous = ms;
                }
            }
            for (int bin = 0; bin < isi_bins; bin++)
                isiHistogram.Series[0].Points.AddXY(bin * isi_bin + isi_bin / 2, isi_counts[bin]);
            isiHistogram.ChartAreas[0].AxisX.Minimum = 0;
            isiHistogram.ChartAreas[0].AxisX.Maximum = isi_bins * isi_bin;
        }

        /// <summary>
        /// A spike-time file holds the sample count, the spike count, the spike samples (1-based),
        /// then 0; as int32 values (.bin) or one per line (.txt).
        /// </summary>
        private static int[] readSpikes(string file, bool text, out int samples)
        {
            List<int> values = new List<int>();
            if (text)
                foreach (string line in File.ReadAllLines(file))
                    values.Add(int.Parse(line));
            else
                using (BinaryReader reader = new BinaryReader(File.OpenRead(file)))
                    while (reader.BaseStream.Position < reader.BaseStream.Length)
                        values.Add(reader.ReadInt32());
            samples = values[0];
            return values.GetRange(2, values[1]).ToArray();
        }
    }
}
