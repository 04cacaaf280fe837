/*
 * Event handlers for a form that works with one selected experiment and phase. They read its
 * recording, plot a window of one channel, play the signal frame by frame (optionally with a spike
 * file), show threshold markers and start raster, spike detection and network views. Choosing an
 * experiment sets system_format to "APS" (an HDF5 .brw file) or "MCS60", and nearly every handler
 * branches on it. Play, pause and stop coordinate the background workers through is_stopped,
 * is_freezed and nsamples_end, and share spike_file, which play opens and stop closes. Non-APS
 * plots read data_array_converted, which changing the experiment sets to null; APS plots read each
 * window with read_dataset_APS.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Globalization;
using HDF5DotNet;
using System.Linq;
using System.Threading;
using System.Windows.Forms.DataVisualization.Charting;
namespace ToolConnect
{    
    public partial class RawData : Form
    {

        /// <summary>
        /// Draws one spike series in CHART, placed under the experiment list and sized from the
        /// form. It marshals itself onto the UI thread when called from a worker. x and y are read
        /// pairwise by index, so y must be at least as long as x. min and max set the x range,
        /// while the y axis is fixed to 0..1.
        /// </summary>
        private void ManageChartRasterPlot(Chart CHART, double[] x, double[] y, double min, double max)
        {
            if (CHART.InvokeRequired)
            {
                // per invocare un metodo appartenente alla Form da un thread differente 
                CHART.Invoke(new ChartDataHandler(ManageChartRasterPlot), new object[] { CHART, x, y, min, max });
            }
            else
            {
                CHART.Visible = true;
                // Width and height are fractions of the form size, so a resized form gives a
                // resized chart on the next call. For example, a form 1080 wide gives a chart
                // width of round(1080 / 2.7) = 400.
                CHART.Width = (int)Math.Round((form.Width / 2.7));
                CHART.Height = (int)Math.Round(form.Height / 5.2);
                CHART.Location = new System.Drawing.Point(selectExperimentList.Location.X + 165, (int)Math.Round(form.Height / 2.07) + 10);
                // Every call starts from an empty chart: old series are removed and one FastLine
                // series is added again at index 0, which the lines below refer to.
                CHART.Series.Clear();
                CHART.Update();
                CHART.Series.Add("Spikes Data");
                CHART.Series[0].ChartType = SeriesChartType.FastLine;

                CHART.Series[0].Color = chart_color;
                CHART.Series[0].BorderWidth = chart_line;
                CHART.ChartAreas[0].AxisX.Minimum = min;
                CHART.ChartAreas[0].AxisX.Maximum = max;
                // A fixed 0..1 range with interval 1 gives only the ticks 0 and 1, a band in which
                // each point sits.
                CHART.ChartAreas[0].AxisY.Minimum = 0;
                CHART.ChartAreas[0].AxisY.Maximum = +1;
                CHART.ChartAreas[0].AxisY.Interval = 1;
               
                CHART.ChartAreas[0].InnerPlotPosition.Height = 70;
                CHART.ChartAreas[0].InnerPlotPosition.Width = 86;


                // For APS, the inner plot position comes from the inner_x and inner_y fields.
                // Otherwise X is copied from chart1, so the two plot areas start at the same
                // horizontal offset.
                if (system_format == "APS")
                {
                    CHART.ChartAreas[0].InnerPlotPosition.X = inner_x;
                    CHART.ChartAreas[0].InnerPlotPosition.Y = inner_y;
                    
                    CHART.ChartAreas[0].AxisY.LabelStyle.Format = "0"; // è una stringa
                }
                else 
                    {
                        CHART.ChartAreas[0].InnerPlotPosition.X = chart1.ChartAreas[0].InnerPlotPosition.X;
                    }
                

                
                // Points are appended one by one. The final Update repaints the chart once the
                // whole series is in.
                for (int h = 0; h < x.Length; h++)
                    CHART.Series[0].Points.AddXY(x[h], y[h]);
                CHART.Update();
            }
        }
        /// <summary>
        /// Starts playback for non-APS recordings; the APS branch does nothing. Controls that could
        /// change the data under a running play are disabled first. Then the spike file is opened
        /// when spikes are to be shown, both chart series are reset, and one of two workers is
        /// started, which reads the fields set here.
        /// </summary>
        private void playDataButton_Click(object sender, EventArgs e)
        {
            if (system_format == "APS") // nuovo play per APS-Multiwell che non ha datasets "RawData": non fatto ancora
            {
            }
            else
            {
                playDataButton.Enabled = false;
                staticImageButton.Enabled = false;
                spikeDetButton.Enabled = false;
                viewRasterButton.Enabled = false;
                pauseButton.Enabled = true;
                stopButton.Enabled = true;
                endIntervalTextBox.Enabled = false;
                startIntervalTextBox.Enabled = false;
                // Both flags are cleared before a worker starts, so a play after pause or stop
                // runs instead of exiting at once.
                is_stopped = 0; // inizializzate come 0, in stop viene messo 1, quando viene ripremuto play viene rimesso a 0
                is_freezed = 0;

                // Only in this branch is a spike file opened. It is kept in spike_file and in
                // spike_text_reader or spike_reader for playRawAndSpikesWorker, and
                // stopButton_Click closes it.
                if (also_spikes_to_plot == 1)
                {

                    sel_channel = 0;
                    if (system_format == "MCS60")
                    {
                        // For MCS60, the list value is a position that multi_index maps to the
                        // data channel; an unparsable value gives position 0. For other formats,
                        // the electrode textbox holds the channel number directly.
                        int i = 0; int.TryParse(get_list_value(listBoxChannels), out i);
                        sel_channel = multi_index[i];
                    }
                    else
                    {
                        int.TryParse(textBoxElectrodeAPS.Text, out sel_channel);
                        // The check accepts 0 up to number_of_channel inclusive. On rejection the
                        // method returns with the play controls still disabled as set above.
                        if (sel_channel < 0 || sel_channel > number_of_channel)
                        {
                            MessageBox.Show("wrong electrode's id in input!",
                                "Electrode error", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                    }

                    // Spike files for the phase are looked for in a sibling folder whose name is
                    // the recording address plus "_timestamps" plus the phase label.
                    string address_spikesdetection = address + "_timestamps" + phase;
                    string[] Files1 = Directory.GetFiles(address_spikesdetection);
                    // Sorting fixes the order of the file list before getSelectedChannelFileName
                    // picks the channel's file from it.
                    Array.Sort(Files1);

                    // The checkbox chooses between a text file and a binary file, and a different
                    // last argument to getSelectedChannelFileName. In both cases the two leading
                    // size values are consumed here, so the worker starts reading at the data.
                    if (outputFormatCheckBox.Checked)
                    {
                        spike_file = new FileStream(getSelectedChannelFileName(Files1, sel_channel, false), FileMode.Open);
                        spike_text_reader = new StreamReader(spike_file);
                        // leggi le prime due linee, che sono "xSize" e "ySize":
                        spike_text_reader.ReadLine(); spike_text_reader.ReadLine();
                    }
                    else
                    {
                        spike_file = new FileStream(getSelectedChannelFileName(Files1, sel_channel, true), FileMode.Open);
                        spike_reader = new BinaryReader(spike_file);
                                                                  // leggi prime 2 int32's, che sono "xSize" e "ySize":
                        spike_reader.ReadInt32(); spike_reader.ReadInt32();
                    }
                }

                // The raw series is a Line and the spike series a FastLine; both are created empty
                // for the worker to fill.
                chart1.Visible = true;

                chart1.Series.Clear();
                chart1.Series.Add("play" + "-" + "RawData");
                chart1.Series[0].ChartType = SeriesChartType.Line;
                raster.Series.Clear();
                raster.Series.Add("play" + "-" + "SpikesData");
                raster.Series[0].ChartType = SeriesChartType.FastLine;

                // With no spikes requested, only the raw-data worker runs. Otherwise the combined
                // worker runs and the raster chart is shown.
                if (also_spikes_to_plot == 0)
                {
                    playDataWorker.RunWorkerAsync();
                }
                else
                {
                    playRawAndSpikesWorker.RunWorkerAsync();
                    raster.Visible = true;
                }
            }
        }

        /// <summary>
        /// Ends playback for non-APS recordings and restores the controls that play disabled,
        /// including the experiment and phase lists.
        /// </summary>
        private void stopButton_Click(object sender, EventArgs e)
        {
            if (system_format == "APS") // nuovo play per APS-Multiwell che non ha datasets "RawData": non fatto ancora
            {
                
            }
            else 
            {
                // is_stopped = 1 with is_freezed = 0 marks a full stop, as opposed to the pause
                // state set by pauseButton_Click. The play worker reads both flags.
                is_stopped = 1;
                is_freezed = 0;
                spikeDetButton.Enabled = true;
                viewRasterButton.Enabled = true;
                viewNetRasterButton.Enabled = true;
                stopButton.Enabled = false;
                staticImageButton.Enabled = true;

                selectExperimentList.Enabled = true;
                selectPhaseList.Enabled = true;
                pauseButton.Enabled = false;
                playDataButton.Enabled = true;
                double num_miliseconds = 0;
                double.TryParse(startIntervalTextBox.Text, out num_miliseconds);
                // After stop, playing starts again from the start of the interval box (ms
                // converted to samples); a typed value that is not a number counts as 0.
                int samples_for_miliseconds = (int)(num_miliseconds * fs * 0.001);
                // For example, a start of 500 ms at fs = 10000 gives (int)(500 * 10000 * 0.001) =
                // 5000 samples.
                nsamples_end = samples_for_miliseconds;
                startIntervalTextBox.Enabled = true;
                endIntervalTextBox.Enabled = true;

                // Closes the spike file that play opened, whichever reader wraps it.
                spike_file?.Close();
            }
        }
        /// <summary>
        /// Pauses non-APS playback. The position is kept in nsamples_end, so a later play resumes
        /// from there, while stop resets it to the interval start. The spike file stays open.
        /// </summary>
        private void pauseButton_Click(object sender, EventArgs e)
        {
            if (system_format == "APS") // nuovo play per APS-Multiwell che non ha datasets "RawData": non fatto ancora
            {

            }
            else
            {
                // Both flags at 1 mark a pause, which stopButton_Click tells apart by resetting
                // is_freezed to 0.
                is_stopped = 1;
                is_freezed = 1;
                // Pausing steps back one frame of samples so the frame that was on screen is drawn
                // again when play resumes.
                nsamples_end -= samples_per_frame;
                selectExperimentList.Enabled = true;
                selectPhaseList.Enabled = true;
                playDataButton.Enabled = true;
                pauseButton.Enabled = false;
                startIntervalTextBox.Enabled = true;
                endIntervalTextBox.Enabled = true;
            }
        }
        /// <summary>
        /// Checks that an experiment and a phase are selected, stores the phase label in the phase
        /// field, shows a marquee progress bar and starts the reading worker, which does the
        /// loading.
        /// </summary>
        private void readDataButton_Click(object sender, EventArgs e)
        {
            CultureInfo provider = new CultureInfo("en-US");
            // The en-US culture makes later Parse and ToString calls on this thread use '.' as the
            // decimal separator, whatever the system setting.
            Thread.CurrentThread.CurrentCulture = provider;

            // here we controol that a position and phase are selected
            if (selectExperimentList.SelectedItem == null ||
            selectPhaseList.SelectedItem == null)
            {
                System.Windows.Forms.MessageBox.Show("Please, select one phase and one experiment",
                "Selection error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                // phase is stored before the worker starts. Play later builds the spike folder
                // name from this value.
                phase = selectPhaseList.SelectedItem.ToString();
                spikeDetButton.Visible = false;
                is_stopped = 0; // serve per disabilitare la lettura dati se qualcuno fa una nuova lettura senza completare quella vecchia
                progressReadingLabel.Text = "Reading your Files";
                progressReadingLabel.Visible = true;
                progressBarReadingFile.Visible = true;
                progressBarReadingFile.Style = ProgressBarStyle.Marquee;

                backgroundWorkerReadData.RunWorkerAsync();
            }
        }


        /// <summary>
        /// Starts spike detection on a worker after the same selection check as reading. Buttons
        /// that would touch the data during detection are disabled, and the progress bar starts at
        /// 0.
        /// </summary>
        private void spikeDetectionButton_Click(object sender, EventArgs e)
        {
            // here we controol that a position and phase are selected
            if (selectExperimentList.SelectedItem == null ||
            selectPhaseList.SelectedItem == null)
            {
                System.Windows.Forms.MessageBox.Show("Please, select one phase and one experiment",
                "Selection error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                // Cleared here, so a play after detection shows only raw data until this flag is
                // set to 1 again.
                also_spikes_to_plot = 0; // fondamentale
                progressBarSpikeDet.Visible = true;
                updateProgressbar(0, progressBarSpikeDet);
                progressSpikeDetLabel.Visible = true;
                spikeDetButton.Enabled = false;            
                staticImageButton.Enabled = false;
                startReadingButton.Enabled = false;
                // The start time is stored as a string in the current culture before the worker
                // starts.
                time_now = DateTime.Now.ToString();
                spikeDetectionWorker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Plots a window of one channel from the start and end boxes, given in ms. APS recordings
        /// are passed to static_image_button_Click_APS. Other formats read data_array_converted and
        /// stop any running play.
        /// </summary>
        private void staticImageButton_Click(object sender, EventArgs e)
        {
            CultureInfo provider = new CultureInfo("en-US");
            Thread.CurrentThread.CurrentCulture = provider;
            if(system_format== "APS")
            {
                static_image_button_Click_APS(sender);
            }
            else
            {
                // Setting is_stopped makes a running play worker stop before this plot is drawn.
                is_stopped = 1;

                double start_time = 0;
                double end_time = 0;
                try
                {
                    // Parse throws on empty or non-numeric text, and the catch turns that into a
                    // message and returns. A start greater than the end is refused before any
                    // conversion.
                    start_time = Double.Parse(startIntervalTextBox.Text);
                    end_time = Double.Parse(endIntervalTextBox.Text);
                    if (start_time > end_time)
                    {
                        MessageBox.Show("Insert a valid plot interval (start > end, or 0-0: whole signal)", "Plot Error", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }
                catch
                {
                    MessageBox.Show("Insert a numeric value for the plot interval", "Plot Error", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // ms become samples through fs * 0.001. For example, at fs = 10000, 100 ms becomes
                // 1000 samples and 600 ms becomes 6000. The cast truncates, so any value under one
                // sample becomes 0.
                int samples_for_miliseconds = (int)(start_time * fs * 0.001);
                int end_samples_for_miliseconds = (int)(fs * end_time * 0.001);

                // Start and end both at 0 samples (for example 0-0) select the whole recording,
                // from sample 0 to number_samples - 1.
                if (samples_for_miliseconds == 0 && end_samples_for_miliseconds == 0)
                {
                    samples_for_miliseconds = 0;
                    end_samples_for_miliseconds = (int)(number_samples - 1);
                }
                // The end is kept inside the recording, and the end box is rewritten in ms so it
                // shows the end actually used.
                if (end_samples_for_miliseconds > (int)(number_samples - 1))
                {
                    end_samples_for_miliseconds = (int)(number_samples - 1);
                    endIntervalTextBox.Text = Math.Floor((double)(end_samples_for_miliseconds / (fs * 0.001))).ToString();
                }
                // A window of zero samples (start equal to the end, or past the recording) cannot
                // be plotted.
                if (end_samples_for_miliseconds <= samples_for_miliseconds)
                {
                    MessageBox.Show("Insert a valid plot interval (start > end, or 0-0: whole signal)", "Plot Error", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                nsamples_end = samples_for_miliseconds; // fondamentale, serve per lo stop: salva il punto in cui ci si è fermati

                // Same channel selection as play, except that here the upper bound is
                // number_of_channel - 1.
                int sel_channel = 0;
                if (system_format == "MCS60")
                {
                    int j = 0; int.TryParse(get_list_value(listBoxChannels), out j);
                    sel_channel = multi_index[j];
                }
                else
                {
                    int.TryParse(textBoxElectrodeAPS.Text, out sel_channel);
                    if (sel_channel < 0 || sel_channel > number_of_channel - 1)
                    {
                        MessageBox.Show("wrong electrode's id in input!",
                            "Electrode error", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }

                upLabel(progressReadingLabel, true, "progress of plot");
                // A null sender marks a call from code, not from the button. Then the form is
                // neither refreshed nor suspended, and ResumeLayout below is skipped in the same
                // way.
                if(sender != null)
                { this.Refresh(); this.SuspendLayout(); }
                
                // The window covers samples start to end - 1, and x values are absolute times in
                // ms. For example, at fs = 10000, sample 1000 is plotted at 1000 * 0.1 = 100 ms.
                double[] channel_data = data_array_converted[sel_channel];
                double[] window_values = new double[end_samples_for_miliseconds - samples_for_miliseconds];
                double[] window_times = new double[end_samples_for_miliseconds - samples_for_miliseconds];
                // ms per sample, so the x axis is in ms. fs must be nonzero here.
                double ms_per_sample = 1000/ fs;
                for (int i = samples_for_miliseconds; i < end_samples_for_miliseconds; i++)
                {
                    window_values[i - samples_for_miliseconds] = channel_data[i];
                    window_times[i - samples_for_miliseconds] = i * ms_per_sample;
                }

                // chart_max and chart_min hold the window's extreme values and are set before
                // ManageChart is called.
                chart_max = window_values.Max();
                chart_min = window_values.Min();
                // The last x value sits at index length - 1.
                ManageChart(chart1, window_times, window_values, window_times[0], window_times[end_samples_for_miliseconds - samples_for_miliseconds - 1]);
                if (sender != null)
                    this.ResumeLayout();
            }
        }
        /// <summary>
        /// APS version of the static plot. It reads only the requested window from the HDF5 dataset
        /// and takes the electrode as a "row,column" pair. The window length is capped at 10 s of
        /// samples.
        /// </summary>
        private void static_image_button_Click_APS(object sender)
        {
            double start_time = 0;
            double end_time = 0;
            try
            {
                start_time = Double.Parse(startIntervalTextBox.Text);
                end_time = Double.Parse(endIntervalTextBox.Text);
                if (start_time > end_time)
                {
                    MessageBox.Show("Insert a valid plot interval (start > end, or 0-0: whole signal)", "Plot Error", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }
            catch
            {
                MessageBox.Show("Insert a numeric value for the plot interval", "Plot Error", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Sample positions are long here because APS windows are read by offset from the
            // dataset.
            long samples_for_miliseconds = (long)(start_time * fs * 0.001);
            long end_samples_for_miliseconds = (long)(fs * end_time * 0.001);

            // Unlike the non-APS path, the end is clamped only when the interval is not 0-0; the
            // 0-0 case already ends at number_samples - 1.
            if (samples_for_miliseconds == 0 && end_samples_for_miliseconds == 0)
            {
                samples_for_miliseconds = 0;
                end_samples_for_miliseconds = (int)(number_samples - 1);
            }
            else
                if (end_samples_for_miliseconds > (int)(number_samples - 1))
            {
                end_samples_for_miliseconds = (int)(number_samples - 1);
                endIntervalTextBox.Text = Math.Floor((double)(end_samples_for_miliseconds / (fs * 0.001))).ToString();
            }
            if (end_samples_for_miliseconds <= samples_for_miliseconds)
            {
                MessageBox.Show("Insert a valid plot interval (start > end, or 0-0: whole signal)", "Plot Error", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // finestra di plotting al più 10 sec per APS
            if (end_samples_for_miliseconds - samples_for_miliseconds > 10 * fs)
            {
                // For example, at fs = 10000, 0 to 20000 ms gives 200000 samples, which is more
                // than 100000. The end becomes 100000, and the box shows floor(100000 / 10) =
                // 10000 ms.
                end_samples_for_miliseconds = samples_for_miliseconds + (long)(10 * fs);
                endIntervalTextBox.Text = Math.Floor((double)(end_samples_for_miliseconds / (fs * 0.001))).ToString();
            }

            nsamples_end = (int)samples_for_miliseconds; // fondamentale, serve per lo stop: salva il punto in cui ci si è fermati

            int sel_channel = 0;
            try
            {
                // uno un dspinbox prima, ora una textbox
                string temp_elec1 = textBoxElectrodeAPS.Text;
                // The text is split at its last comma, and the two parts become (row - 1) * 64 +
                // (column - 1). For example, "2,3" gives 64 + 2 = 66. A missing comma makes
                // Substring throw, and a non-number makes Parse throw; both land in the catch
                // below.
                sel_channel = (int.Parse(temp_elec1.Substring(0, temp_elec1.LastIndexOf(","))) - 1) * 64 + int.Parse(temp_elec1.Substring(temp_elec1.LastIndexOf(",") + 1)) - 1;


                // Only indices 1 through 4095 get past this check, so "1,1", which maps to 0, is
                // refused too.
                if (sel_channel < 1 || sel_channel > 4095) // devi fare una if: se rimuovi qui l'if non ci sarebbero più certi controlli
                {
                    MessageBox.Show("APS electrode format error: > 4096!",
                        "Electrode error", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }
            catch
            {
                // ora vuol dire che non c'è niente nelle dspinbox per colonna e riga
                MessageBox.Show("APS electrode selection error!",
                    "Electrode error", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            {
                upLabel(progressReadingLabel, true, "progress of plot");
                // When the call comes from the button, the whole form is disabled while the window
                // is read and drawn.
                if (sender != null)
                {
                    this.Refresh();
                    this.Enabled = false; // disabilita controlli durante la fase di plot
                }

                double[] window_values = new double[end_samples_for_miliseconds - samples_for_miliseconds];
                double[] window_times = new double[end_samples_for_miliseconds - samples_for_miliseconds];

                double ms_per_sample = 1000/ fs;

                // Fills data_array_raw with window_values.Length samples starting at the window's
                // start sample.
                read_dataset_APS(ds, raw_dataset_name, ref data_array_raw,
                    window_values.Length, samples_for_miliseconds, number_of_channel, 1);
                for (long i = 0; i < window_values.Length; i++)
                {
                    // The buffer is read as one frame per sample, each holding number_of_channel
                    // values, so the channel's value is at i * number_of_channel + sel_channel.
                    // Moffset plus the value times ADCcountstoMV gives the plotted value.
                    window_values[i] = Moffset + data_array_raw[i * number_of_channel + sel_channel] * ADCcountstoMV;
                    window_times[i] = (i + samples_for_miliseconds) * ms_per_sample;
                }

                chart_max = window_values.Max();
                chart_min = window_values.Min();

                upChart(chart1, true);
                ManageChart(chart1, window_times, window_values, window_times[0], window_times[end_samples_for_miliseconds - samples_for_miliseconds - 1]);

                // Controls are enabled again only if spike detection is not running, so a running
                // detection keeps them disabled.
                if (sender != null)
                    if (!spikeDetectionWorker.IsBusy)
                    {
                        EnableControls(this);
                    }
            }
        }


        /// <summary>
        /// Shows the raster chart and starts the raster worker. The chart's size, position and axes
        /// are set only on the first click, when flag_for_raster is 0.
        /// </summary>
        private void rasterPlotButtonStatic_Click(object sender, EventArgs e)
        {
            if (flag_for_raster == 0)
            {
                raster.Visible = true;
                flag_for_raster = 1;
                if (system_format != "APS")
                {
                    // Non-APS rasters take the right part of the form. For example, a form 1000
                    // wide gives temp = 500 - 25 = 475, so the raster is 525 wide and starts at x
                    // = 475.
                    int temp = (int)Math.Round(2 * this.Width / 4.0) - 25;
                    raster.Width = this.Width - temp;
                    raster.Height = (int)(form.Height / 2.6);
                    raster.Location = new System.Drawing.Point(temp, (int)(form.Height / 2.5)); // era 350 prima
                    raster.ChartAreas[0].AxisX.MajorGrid.Enabled = false;
                    raster.ChartAreas[0].AxisX.Crossing = 0.0;
                    raster.ChartAreas[0].AxisY.Crossing = 0.0;
                    raster.ChartAreas[0].AxisY.MajorGrid.Enabled = false;
                    raster.ChartAreas[0].InnerPlotPosition.Height = 95;
                    raster.ChartAreas[0].InnerPlotPosition.Width = 95;
                    raster.ChartAreas[0].InnerPlotPosition.X = 10;
                    raster.ChartAreas[0].InnerPlotPosition.Y = 1;
                }
                else
                {
                    // APS rasters take the same area and the same 0..1 y axis as
                    // ManageChartRasterPlot, with colour and line width from chart_color and
                    // chart_line.
                    raster.Width = (int)Math.Round((form.Width / 2.7)); // era (int)Math.Round((form.Width / 2.5))  ma non stava nell'area giusta, l'h fatta più piccola
                    raster.Height = (int)Math.Round((form.Height / 4.0)); // era (form.Height / 5.2);  ma non stava nell'area giusta, l'h fatta più piccola
                    raster.Location = new System.Drawing.Point(selectExperimentList.Location.X + 165,
                        (int)Math.Round(form.Height / 2.07) + 10); // era 550
                    raster.ChartAreas[0].AxisY.Minimum = 0; // serve per mettere l'asse delle y tra 0 e 1
                    raster.ChartAreas[0].AxisY.Maximum = +1; // idem
                    raster.ChartAreas[0].InnerPlotPosition.Height = 70; // cercare di 'schiacciarlo' per renderlo 'rettangolare' anzichè cuadrato
                    raster.ChartAreas[0].InnerPlotPosition.Width = 86;
                    raster.ChartAreas[0].InnerPlotPosition.X = inner_x;
                    raster.ChartAreas[0].InnerPlotPosition.Y = inner_y;
                    raster.ChartAreas[0].AxisY.LabelStyle.Format = "0";

                    raster.ChartAreas[0].AxisX.MajorGrid.Enabled = false; // la mettiamo di default
                    raster.ChartAreas[0].AxisX.Crossing = 0.0; // la mettiamo di default
                    raster.ChartAreas[0].AxisY.Crossing = 0.0; // la mettiamo di default
                    raster.ChartAreas[0].AxisY.MajorGrid.Enabled = false;
                    raster.Series[0].Color = chart_color;
                    raster.Series[0].BorderWidth = chart_line;
                }
            }

            if (system_format == "APS")
            {
                DisableControls(this);
            }
            // RunWorkerAsync returns at once, so for APS the controls are enabled again right
            // after they are disabled, not when the raster is done; a click while the raster is
            // still drawn is ignored.
            if (!backgroundWorkerRasterPlot.IsBusy)
                backgroundWorkerRasterPlot.RunWorkerAsync();
            if (system_format == "APS")
            {
                EnableControls(this);
            }
        }

        /// <summary>
        /// Plots the threshold interval, given in seconds, with 200 ms of padding on each side, and
        /// draws a marker at each end. Layout is suspended at the start, and every exit path below
        /// resumes it.
        /// </summary>
        private void viewThreshButton_Click(object sender, EventArgs e)
        {
            CultureInfo provider = new CultureInfo("en-US");
            Thread.CurrentThread.CurrentCulture = provider;

            this.SuspendLayout();

            double thresh_start_s = 0;
            double thresh_end_s = 0;
            // TryParse leaves 0 for empty or non-numeric text, so bad input here gives a 0 bound
            // rather than a message. The plot interval boxes are used only for the APS 15 s check.
            double.TryParse(threshIntStartTextBox.Text, out thresh_start_s);
            double.TryParse(threshIntEndTextBox.Text, out thresh_end_s);
            double plot_start_ms = 0;
            double plot_end_ms = 0;
            double.TryParse(startIntervalTextBox.Text, out plot_start_ms);
            double.TryParse(endIntervalTextBox.Text, out plot_end_ms);

            if(system_format=="APS")
            {
                // The plot box is in ms and the threshold boxes in seconds, so only the plot span
                // is divided by 1000 before the comparison with 15.
                if (((((plot_end_ms - plot_start_ms) / 1000) > 15 ) || ((thresh_end_s - thresh_start_s) > 15)))
                {
                    MessageBox.Show("Insert a valid plot interval: max 15s at insert!)", "Plot Error", 
                        System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    this.ResumeLayout();
                    return;
                }
            }
            // The threshold interval must start at 0 or later, must not be reversed, and must end
            // within the recording's length in seconds, (number_samples - 1) / fs.
            if (thresh_start_s < 0 || thresh_start_s > thresh_end_s || thresh_end_s > ((number_samples - 1) / fs))
            {
                MessageBox.Show("Insert a valid plot interval: smaller than available recording length!", "Plot Error", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.ResumeLayout();
            }
            else
            {
                progressReadingLabel.Visible = true;
                progressReadingLabel.Text = "progress of plot";
                this.Refresh();

                // Seconds become samples as seconds * fs, with no 0.001 factor, because these
                // boxes are in seconds.
                long samples_for_miliseconds = (long)(thresh_start_s * fs);
                long end_samples_for_miliseconds = (long)(thresh_end_s * fs);
                // Each side is padded by fs / 5 samples (200 ms) and clamped to the recording. For
                // example, at fs = 10000, 1-2 s gives 10000-20000, padded to 8000-22000. A start
                // of 0.1 s (1000 samples) is not above 2000, so it becomes 0.
                if (samples_for_miliseconds > (int)(fs / 5)) samples_for_miliseconds -= (int)(fs / 5); else samples_for_miliseconds = 0;
                if (end_samples_for_miliseconds < number_samples - (int)(fs / 5) - 1) end_samples_for_miliseconds += (int)(fs / 5); else end_samples_for_miliseconds = number_samples - 1;

                int sel_channel = 0;
                if (system_format == "APS")
                {
                    try
                    {
                        
                        string temp_elec1 = textBoxElectrodeAPS.Text;
                        sel_channel = (int.Parse(temp_elec1.Substring(0, temp_elec1.LastIndexOf(","))) - 1) * 64 + int.Parse(temp_elec1.Substring(temp_elec1.LastIndexOf(",") + 1)) - 1;


                        if (sel_channel < 1 || sel_channel > 4095) // devi fare una if: se rimuovi qui l'if non ci sarebbero più certi controlli
                        {
                            MessageBox.Show("APS electrode format error: > 4096!",
                                "Electrode error", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            this.ResumeLayout();
                            return;
                        }
                    }
                    catch
                    {
                        // ora vuol dire che non c'è niente nelle dspinbox per colonna e riga
                        MessageBox.Show("APS electrode selection error!",
                            "Electrode error", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        this.ResumeLayout();
                        return;
                    }
                    // Controls are disabled for APS only after the electrode has been accepted, so
                    // the early returns above leave them enabled. EnableControls re-enables them
                    // after drawing.
                    DisableControls(this);
                }
                else if (system_format == "MCS60")
                {
                    int j = 0; int.TryParse(get_list_value(listBoxChannels), out j);
                    sel_channel = multi_index[j];
                }
                else {
                    int.TryParse(textBoxElectrodeAPS.Text, out sel_channel);
                    if(sel_channel < 0 || sel_channel > number_of_channel-1)
                        {
                            MessageBox.Show("wrong electrode's id in input!",
                                "Electrode error", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            this.ResumeLayout();
                            return;
                        }
                }

                // The window holds samples start to end - 1. APS reads them from the dataset, with
                // the same layout and conversion as the APS static plot. Other formats copy them
                // from data_array_converted.
                double[] window_values = new double[end_samples_for_miliseconds - samples_for_miliseconds];
                double[] window_times = new double[end_samples_for_miliseconds - samples_for_miliseconds];
                double ms_per_sample = 1000 / fs;

                if (system_format == "APS")
                {
                    read_dataset_APS(ds, raw_dataset_name, ref data_array_raw,
                        window_values.Length, samples_for_miliseconds, number_of_channel, 1);
                    for (long i = 0; i < window_values.Length; i++)
                    {
                        window_values[i] = Moffset + data_array_raw[i * number_of_channel + sel_channel] * ADCcountstoMV;
                        window_times[i] = (i + samples_for_miliseconds) * ms_per_sample;
                    }
                }
                else
                {
                    double[] channel_data = data_array_converted[sel_channel]; // questa funziona bene
                    for (long i = samples_for_miliseconds; i < end_samples_for_miliseconds; i++)
                    {
                        window_values[i - samples_for_miliseconds] = channel_data[i];
                        window_times[i - samples_for_miliseconds] = i * ms_per_sample;
                    }
                }
                // in ogni caso devn settarsi 
                chart_max = window_values.Max();
                chart_min = window_values.Min();

                // The signal is drawn first, then the area is cleared, then the two markers are
                // added.
                ManageChart(chart1, window_times, window_values, window_times[0], window_times[end_samples_for_miliseconds - samples_for_miliseconds - 1]);
                ManageChartClear(chart1); // chiama ManageChartClear e pulisce l'area di estrazione 
                // thresh_start_s is in seconds, while the chart's x values are i * 1000 / fs, in ms.
                ManageChart_threshold(chart1, thresh_start_s * 1000);
                ManageChart_threshold(chart1, thresh_end_s * 1000);
                if (system_format == "APS")
                    EnableControls(this);
                this.ResumeLayout();
            }
        }


        /// <summary>
        /// Reads network parameters from the boxes and opens a NetworkActivityForm linked to this
        /// form, unless an MDI child of that type already exists. A parse failure only shows a
        /// message, and execution continues with whatever values were parsed before it.
        /// </summary>
        private void networkRasterButton_Click(object sender, EventArgs e)
        {
            CultureInfo provider = new CultureInfo("en-US");
            Thread.CurrentThread.CurrentCulture = provider;

            //////nuove righe aggiunte - utilizzate prima per andare a prendere l'mfr nella rasterplot, ma no serve più così, lo facciamo dalla finestra secondaria
            try
            {
                // The four values are parsed in order, so a failure leaves the later fields as
                // they were.
                network_fs = float.Parse(fsTextBox.Text);
                mfr = float.Parse(mfrTextBox.Text);
                timefinish = float.Parse(endIntervalTextBox.Text);
                timebegin = float.Parse(startIntervalTextBox.Text);
            }
            catch { MessageBox.Show("you must insert the mfr and the frequency sampling", "Insert Data Error", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Warning); }
            //// nuove righe aggiunte fine
            
            
            if (fs < 100) // basterebbe fare fs>100 perchè abbiamo già condizionato per cui l'utente debba inserire un dato strettamente positivo
            {
                MessageBox.Show("too small (invalid) frequency of sampling, plese insert a new value!", "Insert Data Error", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }




            // The sampling check above reads the fs field, not the network_fs value parsed here.
            // The new form is built before the duplicate check and is simply dropped if one
            // exists.
            NetworkActivityForm NetworkActivity = new NetworkActivityForm();
            foreach (Form childForm in this.MdiChildren)
            {
                if (childForm.GetType() == NetworkActivity.GetType()) // where NetworkActivity is the form you don't want open more than once
                {
                    return;
                }
            }//fine for si vede che se è false non va in return e va in show
            // The child gets a reference back to this form through its form field before it is
            // shown.
            NetworkActivity.form = this;
            NetworkActivity.Show();

        }


        /// <summary>
        /// Resets the form for a newly selected experiment. Nearly every control is hidden, spike
        /// detection settings return to automatic threshold and the SDDT algorithm, and loaded data
        /// is dropped. Then the phase list is rebuilt from the experiment's folders and
        /// system_format is set.
        /// </summary>
        private void selectedExp_SelectedIndexChanged(object sender, EventArgs e)
        {
            //reinizializza le varie caselle            
            staticImageButton.Enabled = false;
            startReadingButton.Enabled = true;  
            spikeDetButton.Visible = false;
            optionsToolStripMenuItem.Visible = false;
            plotOptionsToolStripMenuItem.Visible = false;
            nSDLabel.Visible = false;
            winDurationLabel.Visible = false;
            coverageNWinLabel.Visible = false;
            threshComputIntervalLabel.Visible = false;
            threshIntStartTextBox.Visible = false;
            threshIntEndTextBox.Visible = false;
            viewThreshButton.Visible = false;
            threshSelectionToLabel.Visible = false;
            threshTypeLabel.Visible = false;
            slidingWinLabel.Visible = false;
            labelRP.Visible = false;
            labelOverlap.Visible = false;

            nSDTextBox.Visible = false;
            winDurationTextBox.Visible = false;
            coverageNWinTextBox.Visible = false;

            slidingWinTextBox.Visible = false;
            rpTextBox.Visible = false;
            overlapTextBox.Visible = false;
            SpikeDetTypeLabel.Visible = false;

            textBoxElectrodeAPS.Visible = false;
            
            listBoxChannels.Visible = false;

            endIntervalTextBox.Visible = false;
            startIntervalTextBox.Visible = false;
            
            electrodeSelectionLabel.Visible = false;
            maxMsLabel.Visible = false;
            textBoxSpeed.Visible = false;
            fsTextBox.Visible = false;
            intervalDataLabel.Visible = false;
            fsLabel.Visible = false;
            
            progressBarReadingFile.Value = 0;
            
            viewRasterButton.Visible = false;
            viewNetRasterButton.Visible = false;
            
            progressBarSpikeDet.Visible = false;
            mfrLabel.Visible = false;
            mfrTextBox.Visible = false;
            progressSpikeDetLabel.Visible = false;
            playDataButton.Visible = false;  stopButton.Visible = false; pauseButton.Visible = false;
            playDataButton.Enabled = false; stopButton.Enabled = false;

            trackBarSpeed.Visible = false;
            labelFrameWidth.Visible = false;
            labelSpeed.Visible = false;
            staticImageButton.Visible = false;

            runControlTestCheckBox.Visible = false;
            outputFormatCheckBox.Visible = false;

            meanThreshValueLabel.Visible = false;
            excludedChLabel.Visible = false;
            tolleranceLabel.Visible = false;
            relevanceLabel.Visible = false;
            controlTestLabel.Visible = false;
            tolleranceTextBox.Visible = false;
            relevanceTextBox.Visible = false;
            controlTestMaxThreshTextbox.Visible = false;
            controlTestMaxThreshLabel.Visible = false;
            ctrlTestNSdLabel.Visible = false;
            // it should be already checked
            toolStripMenuAutoThreshComput.Checked = true;
            toolStripMenuItemManualThreshComput.Checked = false;
            threshTypeLabel.Text = "Threshold Computation (Automatic)";
            pTSDToolStripMenuItem.Checked = false;   
            sDDTToolStripMenuItem.Checked = true;
            sDDTToolStripMenuItem.BackColor = System.Drawing.Color.LightGoldenrodYellow;
            pTSDToolStripMenuItem.BackColor = System.Drawing.Color.Transparent;
            // which_algo = 1 goes with the SDDT menu item checked just above.
            which_algo =1;
            SpikeDetTypeLabel.Text = "Spike Detection - 'SDDT'";
            toolStripMenuAutoThreshComput.BackColor = System.Drawing.Color.LightGoldenrodYellow;
            toolStripMenuItemManualThreshComput.BackColor = System.Drawing.Color.Transparent;
            thresh_comput = "auto";

            chart1.Visible = false;
            raster.Visible = false;
            also_spikes_to_plot = 0;  // ripristinato ogni volta
            // With data_array_converted at null, a later static plot for MCS60 has nothing loaded
            // until a new read fills it.
            data_array_converted = null; // serve per controllare e attivare lo static image che altrimenti darebbe errore MCS60

            string formName;
            try
            {
                // With no selected item, ToString throws and the handler returns after the reset,
                // leaving the phase list unchanged.
                formName = selectExperimentList.SelectedItem.ToString();
            }catch { return; }
            selectPhaseList.Items.Clear();
            // The first directory whose path contains the selected name is used. If none matches,
            // the loop ends with the last directory in experiment_folder; with no directories at
            // all, the field keeps its old value.
            for (int j = 0; j < Directory.GetDirectories(address).Length; j++)
            {
                experiment_folder = Directory.GetDirectories(address)[j].ToString(); 
                if (experiment_folder.Contains(formName)) // potrebbe dare prblemi di sovrapposizione tra stringhe nel caso di un 'in sè' (folder15 e folder151, ma si tratta di un caso marginale)
                    break;
            }
            // Phases are the subdirectories of the experiment folder's first subdirectory.
            string exp_first = Directory.GetDirectories(experiment_folder)[0];
            string[] exp_phases = Directory.GetDirectories(exp_first);
            for (int j = 0; j < exp_phases.Length; j++)
            {
                string exp3 = exp_phases[j];
                if (j == 0)
                {
                    string[] exp3_fileC = Directory.GetFiles(exp3);

                    // The format is decided only from the first file of the first phase: an HDF5
                    // file whose path contains "brw" means APS, and anything else means MCS60.
                    if (H5F.is_hdf5(exp3_fileC[0]) && exp3_fileC[0].Contains("brw")) // APS: file HDF5 .brw
                        system_format = "APS";
                    else
                        system_format = "MCS60";
                }
                // The phase label is cut at the position of the last directory separator in the
                // experiment path, so it keeps the text from there to the end of the phase path.
                string temp_phase = exp3.Substring(experiment_folder.LastIndexOf(Path.DirectorySeparatorChar));
                // For example, with experiment folder root\exp (its last separator at index 4) and
                // phase path root\exp\sub\ph, the label becomes \exp\sub\ph.
                selectPhaseList.Items.Add(temp_phase);
            }
        }
    }
}
