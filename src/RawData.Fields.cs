/*
 * Holds the state that RawData's partial files share: the experiments folder and selection that
 * NetworkActivityForm reads, the recording and its conversion values, block-reading state for APS
 * files, detection settings and results, and plotting and playback state. On load, the experiment
 * list is filled from the subfolders of address; on resize, the chart is kept inside the window.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using HDF5DotNet;

namespace ToolConnect
{
    public partial class RawData : Form
    {
        // Where the experiments are and what is selected; the network window reads these.
        public string address;
        public string phase;
        /// <summary>
        /// Program sets this to the window itself.
        /// </summary>
        public Form form;
        /// <summary>
        /// NetworkActivityForm turns spike samples into ms as sample*1000/network_fs, keeps
        /// channels with at least mfr spikes per second, and treats timebegin and timefinish both 0
        /// as the whole recording.
        /// </summary>
        public float network_fs, mfr, timebegin, timefinish;
        private string experiment_folder;

        // The recording as read: "MCS60", "MCS" or "APS".
        private string system_format;
        private double fs = 10000;
        private long number_samples;
        private int number_of_channel;
        private double[][] data_array_converted;
        private int[,] data_temp_MCS;
        private double[] mean_channels_data;
        private ushort[] data_array_raw;
        private int[] multi_index;
        private int[] MEAMCS;
        private double MCS_conversion;
        private double ADCcountstoMV, Moffset, maxVolt, minVolt;

        // APS files are read block by block: a block is reading_blocks_length seconds.
        private H5DataSetId ds;
        private string raw_dataset_name;
        private string namefile_check;
        private ArrayList dataset_names;
        private double reading_blocks_length = 1;
        private int samples_step;
        private int cycles_comput;

        // Threshold computation and spike detection settings.
        private int which_algo = 1;
        private string thresh_comput = "auto";
        private int nr_windows;
        private double nr_std, win_duration, perc, tollerance, relevance;
        private int overlap;
        private double refractory_period, peak_life_time;
        private double[] sd_threshold_values;
        private int[] spike_counts;
        private string time_now;

        // Plotting and playback.
        private Color chart_color = Color.FromArgb(192, 0, 0);
        private int chart_line = 1;
        private double chart_min, chart_max;
        private float inner_x = 10, inner_y = 5;
        private int sel_channel;
        private int samples_per_frame;
        private int speed = 1000;
        private int nsamples_end;
        private int is_stopped, is_freezed;
        private int also_spikes_to_plot, flag_for_raster;
        private FileStream spike_file;
        private BinaryReader spike_reader;
        private StreamReader spike_text_reader;

        private void RawData_Load(object sender, EventArgs e)
        {
            // GetDirectories returns full paths, and only the last folder name is listed; address
            // must name an existing folder, or this throws.
            foreach (string experiment in Directory.GetDirectories(address))
                selectExperimentList.Items.Add(Path.GetFileName(experiment));
        }

        private void RawData_Resize(object sender, EventArgs e)
        {
            // This only shrinks the chart, never widens it: with Left 20 and a client width of
            // 500, a chart reaching 600 gets width 480.
            if (IsHandleCreated && chart1.Right > ClientSize.Width)
                chart1.Width = Math.Max(0, ClientSize.Width - chart1.Left);
        }
    }
}
