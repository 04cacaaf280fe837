using System;
using System.Windows.Forms;
using System.IO;
using System.Collections;
using HDF5DotNet;
using System.Globalization;
using System.Threading;
using System.Drawing;

namespace ToolConnect
{
    public partial class RawData : System.Windows.Forms.Form
    {
        /// <summary>
        /// Function that resets the form when the selected phase changes.
        /// </summary>
        private void selectedPhase_SelectedIndexChanged(object sender, EventArgs e)
        {
            // This resets every result and option control, so that settings and data from the
            // previous phase cannot carry over into the new one.
            chart1.Visible = false;
            raster.Visible = false;
            staticImageButton.Enabled = false;
            startReadingButton.Enabled = true;
            spikeDetButton.Visible = false;

            optionsToolStripMenuItem.Visible = false;
            plotOptionsToolStripMenuItem.Visible = false;
            nSDLabel.Visible = false;
            winDurationLabel.Visible = false;
            coverageNWinLabel.Visible = false;
            threshComputIntervalLabel.Visible = false;
            threshSelectionToLabel.Visible = false;
            threshIntStartTextBox.Visible = false;
            threshIntEndTextBox.Visible = false;
            viewThreshButton.Visible = false;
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

            endIntervalTextBox.Visible = false;
            startIntervalTextBox.Visible = false;
            listBoxChannels.Visible = false;
            electrodeSelectionLabel.Visible = false;
            maxMsLabel.Visible = false;
            textBoxSpeed.Visible = false;
            fsTextBox.Visible = false;
            intervalDataLabel.Visible = false; 
            fsLabel.Visible = false;
            progressBarSpikeDet.Visible = false;
            progressBarReadingFile.Value = 0;
            viewRasterButton.Visible = false;
            viewNetRasterButton.Visible = false;
            progressBarSpikeDet.Visible = false;
            mfrLabel.Visible = false;
            mfrTextBox.Visible = false;
            progressSpikeDetLabel.Visible = false;
            playDataButton.Visible = false;
            staticImageButton.Visible = false;
            stopButton.Visible = false;
            pauseButton.Visible = false;
            playDataButton.Enabled = false;
            stopButton.Enabled = false;
            trackBarSpeed.Visible = false;
            labelFrameWidth.Visible = false;
            labelSpeed.Visible = false;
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


            // Reset Choosen Threshold Computation
            toolStripMenuAutoThreshComput.Checked = true;
            toolStripMenuItemManualThreshComput.Checked = false;
            // The threshold method returns to automatic and the detection algorithm returns to
            // SDDT (which_algo 1), so the menus match the default state.
            thresh_comput = "auto";
            threshTypeLabel.Text = "Threshold Computation (Automatic)";

            // Reset Chosen Spike Detection Algorithm
            pTSDToolStripMenuItem.Checked = false;
            sDDTToolStripMenuItem.Checked = true;
            sDDTToolStripMenuItem.BackColor = Color.LightGoldenrodYellow;
            pTSDToolStripMenuItem.BackColor = Color.Transparent;
            toolStripMenuAutoThreshComput.BackColor = Color.LightGoldenrodYellow;
            toolStripMenuItemManualThreshComput.BackColor = Color.Transparent;
            which_algo = 1;
            SpikeDetTypeLabel.Text = "Spike Detection - 'SDDT'";

            // Put to 0 the boolean that indicates that also spikes have to be plotted
            also_spikes_to_plot = 0;

            // Set the converted data to null
            data_array_converted = null;
        }

            /// <summary>
            /// Function used to select on experiment at a time.
            /// </summary>
        private void experimentsList_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // Unchecking all other items keeps the list to a single checked experiment. The item
            // being changed is skipped because its new state is applied after the event.
            for (int ix = 0; ix < selectExperimentList.Items.Count; ++ix)
                if (ix != e.Index) selectExperimentList.SetItemChecked(ix, false);
        }

        /// <summary>
        /// Function used to select on phase at a time.
        /// </summary>
        private void phasesList_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            for (int ix = 0; ix < selectPhaseList.Items.Count; ++ix)
                if (ix != e.Index) selectPhaseList.SetItemChecked(ix, false);
        }

        /// <summary>
        /// Function that operates when the user decides to select the automatic threshold
        /// computation method, this means that the user have to write the duration of the time window
        /// for the mean and std computation and the percentage of windows to use itn that process (1- 99%).
        /// </summary>
        private void autoThreshComputStripMenuItem_Click(object sender, EventArgs e)
        {
            // Select/UnSelct choosen item
            thresh_comput = "auto";
            threshTypeLabel.Text = "Threshold Computation (Automatic)";
            toolStripMenuAutoThreshComput.Checked = true;
            toolStripMenuItemManualThreshComput.Checked = false;
            toolStripMenuAutoThreshComput.BackColor = Color.LightGoldenrodYellow;
            toolStripMenuItemManualThreshComput.BackColor = Color.Transparent;

            // Make invisible useless labels and text boxes and visible the one needed.
            threshIntStartTextBox.Visible = false;
            threshIntEndTextBox.Visible = false;
            threshComputIntervalLabel.Visible = false;
            threshSelectionToLabel.Visible = false;
            viewThreshButton.Visible = false;
            winDurationTextBox.Visible = true;
            winDurationLabel.Visible = true;
            coverageNWinTextBox.Visible = true;
            coverageNWinLabel.Visible = true;
            runControlTestCheckBox.Visible = true;

            // Tolerance and relevance fields are hidden for non-APS formats, while for APS their
            // current visibility is left unchanged.
            if (system_format != "APS")
            {
                tolleranceLabel.Visible = false;
                relevanceLabel.Visible = false;
                tolleranceTextBox.Visible = false;
                relevanceTextBox.Visible = false;
            }


            if (runControlTestCheckBox.Checked)
            {
                controlTestLabel.Visible = true;
                controlTestMaxThreshTextbox.Visible = true;
                controlTestMaxThreshLabel.Visible = true;
                ctrlTestNSdLabel.Visible = true;
            }
            else
            {
                controlTestLabel.Visible = false;
                controlTestMaxThreshTextbox.Visible = false;
                controlTestMaxThreshLabel.Visible = false;
                ctrlTestNSdLabel.Visible = false;
            }
        }

        /// <summary>
        /// Function that allow to the user to select the manual threshold computation,
        /// this require to the user how long the data segment to use is in (ms) , once 
        /// chosen time interval the supervised user have to try differen threshold levels
        /// in order to evaluate the best one. 
        /// </summary>
        private void manualThreshComputStripMenuItem_Click(object sender, EventArgs e)
        {
            // Select/UnSlect the wanted choice.
            thresh_comput = "manual";
            threshTypeLabel.Text = "Threshold Computation (On Interval)";
            toolStripMenuItemManualThreshComput.Checked = true;
            toolStripMenuAutoThreshComput.Checked = false;
            toolStripMenuAutoThreshComput.BackColor = Color.Transparent;
            toolStripMenuItemManualThreshComput.BackColor = Color.LightGoldenrodYellow;

            // Make visible wanted entity and invisible unwanted one.
            threshIntStartTextBox.Visible = true;
            // The manual interval always starts at 0 ms when this mode is chosen.
            threshIntStartTextBox.Text = "0";
            threshIntEndTextBox.Visible = true;
            threshComputIntervalLabel.Visible = true;
            threshSelectionToLabel.Visible = true;
            viewThreshButton.Visible = true;
            viewThreshButton.Enabled = true;
            winDurationTextBox.Visible = false;
            coverageNWinTextBox.Visible = false;
            winDurationLabel.Visible = false;
            coverageNWinLabel.Visible = false;
            controlTestMaxThreshTextbox.Visible = false;
            controlTestMaxThreshLabel.Visible = false;
            ctrlTestNSdLabel.Visible = false;
            runControlTestCheckBox.Visible = true;

            if (runControlTestCheckBox.Checked)
            {
                tolleranceLabel.Visible = true;
                relevanceLabel.Visible = true;
                controlTestLabel.Visible = true;
                tolleranceTextBox.Visible = true;
                relevanceTextBox.Visible = true;

                if (system_format != "APS")
                {
                    controlTestLabel.Visible = true;
                    controlTestMaxThreshTextbox.Visible = true;
                    controlTestMaxThreshLabel.Visible = true;
                    ctrlTestNSdLabel.Visible = true;
                }
            }
            else
            {
                if (system_format != "APS")
                {
                    tolleranceLabel.Visible = false;
                    relevanceLabel.Visible = false;
                    controlTestLabel.Visible = false;
                    tolleranceTextBox.Visible = false;
                    relevanceTextBox.Visible = false;
                }

                controlTestLabel.Visible = false;
                controlTestMaxThreshTextbox.Visible = false;
                controlTestMaxThreshLabel.Visible = false;
                ctrlTestNSdLabel.Visible = false;
            }
        }

       /// <summary>
       /// Function that implements the behaviour of the Control Test checkBox.
       /// </summary>

        private void runControlTest_CheckedChanged(object sender, EventArgs e)
        {
            // Which control test fields appear depends on both the checkbox and the threshold
            // mode. The automatic mode shows the max-threshold field, and the manual mode shows
            // tolerance and relevance for non-APS formats only.
            if (runControlTestCheckBox.Checked && toolStripMenuAutoThreshComput.Checked)
            {
                controlTestLabel.Visible = true;
                controlTestMaxThreshTextbox.Visible = true;
                controlTestMaxThreshLabel.Visible = true;
                ctrlTestNSdLabel.Visible = true;

                if (system_format != "APS")
                {
                    tolleranceLabel.Visible = false;
                    relevanceLabel.Visible = false;
                    tolleranceTextBox.Visible = false;
                    relevanceTextBox.Visible = false;
                }
            }
            else if (runControlTestCheckBox.Checked && toolStripMenuItemManualThreshComput.Checked)
            {
                controlTestMaxThreshTextbox.Visible = false;
                controlTestMaxThreshLabel.Visible = false;
                ctrlTestNSdLabel.Visible = false;

                if (system_format != "APS")
                {                    
                    controlTestLabel.Visible = true;
                    tolleranceLabel.Visible = true;
                    relevanceLabel.Visible = true;
                    tolleranceTextBox.Visible = true;
                    relevanceTextBox.Visible = true;
                }
                else
                {
                    controlTestLabel.Visible = false;
                }
            }
            else if (!runControlTestCheckBox.Checked)
            {
                if (system_format != "APS")
                {
                    tolleranceLabel.Visible = false;
                    relevanceLabel.Visible = false;
                    tolleranceTextBox.Visible = false;
                    relevanceTextBox.Visible = false;
                }
                controlTestLabel.Visible = false;
                controlTestMaxThreshTextbox.Visible = false;
                controlTestMaxThreshLabel.Visible = false;
                ctrlTestNSdLabel.Visible = false;
            }
        }

        /// <summary>
        /// Function that implements the choice to use the spike times detection algorithm, this is  based on the
        /// its number of deviations from the mean signal.
        /// </summary>
        private void sDDTToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Select/unselect the needed item
            pTSDToolStripMenuItem.Checked = false;
            sDDTToolStripMenuItem.Checked = true;
            sDDTToolStripMenuItem.BackColor = Color.LightGoldenrodYellow;
            pTSDToolStripMenuItem.BackColor = Color.Transparent;

            // Set consistent the algorithm label
            which_algo = 1;
            SpikeDetTypeLabel.Text = "Spike Detection - 'SDDT'";

            //Make visible the needed label
            slidingWinLabel.Text = "Sliding Window (ms)";
            rpTextBox.Visible = false;
            labelRP.Visible = false;
            labelOverlap.Visible = false;
            overlapTextBox.Visible = false;
        }

        /// <summary>
        ///  Function that implements the choice to use the peaks time detection algorithm, this is  based on the
        /// computation of the number of peaks in the signal data. A peak is a signal's local maxima or minima, more 
        /// in detail a peak is per definition a maxima ajacent to two minimas of (at least) K times the lifetime value 
        /// where K belongs to (0, 1] and has to be chosen by the user.
        /// </summary>
        private void pTSDToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Select/unselect the needed item
            sDDTToolStripMenuItem.Checked = false;
            pTSDToolStripMenuItem.Checked = true;
            sDDTToolStripMenuItem.BackColor = Color.Transparent;
            pTSDToolStripMenuItem.BackColor = Color.LightGoldenrodYellow;

            // Set consistent the algorithm label
            which_algo = 2;
            SpikeDetTypeLabel.Text = "Spike Detection - 'PTSD'";

            //Make visible the needed label and text boxes
            slidingWinLabel.Text = "Peak Lifetime Period (ms)";
            rpTextBox.Visible = true;
            labelRP.Visible = true;

            labelOverlap.Visible = true;
            overlapTextBox.Visible = true;

        }

        /// <summary>
        /// Function used to implement the speed slider, it makes it possible to regolate the data playing speed,
        /// with a maximum of 100 frames per second.
        /// </summary>
        private void trackBarSpeed_Scroll(object sender, EventArgs e)
        {
            // Value + 1 keeps the divisor at least 1, so a slider at 0 gives 1000 and a slider at
            // 9 gives 100. The result is an integer, so fractional delays are truncated.
            speed = 1000 / (trackBarSpeed.Value + 1);
        }

        /// <summary>
        /// Function that is called when the number in the frame's width text box changes, it  sets the window size 
        /// to plot data.
        /// </summary>
        private void textBoxSpeed_TextChanged(object sender, EventArgs e)
        {
            if (system_format == "APS")
                return;

            int number;
            if (!int.TryParse(textBoxSpeed.Text, out number))
                return;
            if (number > 1000)
                number = 1000;

            // fs / 1000 is samples per millisecond; at 10000 Hz and a frame width of 250 ms this
            // gives 10 * 250 = 2500 samples per frame. A value over 1000 is clamped to 1000 before
            // the product is taken.
            samples_per_frame = (int)((fs / 1000) * number);
            // The text already parsed above, so this second parse cannot throw here. Writing
            // "1000" back re-raises TextChanged, which then takes the clamped branch once and
            // stops because the text no longer exceeds 1000.
            int a = int.Parse(textBoxSpeed.Text);
            if (a > 1000)
            {
                textBoxSpeed.Text = "1000";
            }
        }

        /// <summary>
        /// Function that manages the cancelling procedure (to cancel bacground workers (threads) running) for
        /// reading data, with the aim of plotting it and for running spike times detection algorithm.
        /// </summary>
        private void rawData_FormClosed(object sender, FormClosedEventArgs e)
        {
            // playData
            if (playDataWorker.IsBusy)
            {
                // Cancellation is only requested. The worker must poll CancellationPending to
                // stop, and Dispose does not wait for it to finish.
                playDataWorker.CancelAsync();
                playDataWorker.Dispose();
            }

            // Reading Data
            if (backgroundWorkerReadData.IsBusy)
            {
                backgroundWorkerReadData.CancelAsync();
                backgroundWorkerReadData.Dispose();
            }

            // Spike Detection
            if (spikeDetectionWorker.IsBusy)
            {
                spikeDetectionWorker.CancelAsync();
                spikeDetectionWorker.Dispose();
            }
        }

        private void backgroundWorkerReadData_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            //En.. or EN..,depending by the system used
            CultureInfo newCulture = new CultureInfo("en-US");
            // Setting en-US forces '.' as the decimal separator, so that double.Parse of text box
            // values and fs.ToString behave the same on every system locale.
            Thread.CurrentThread.CurrentCulture = newCulture;
            if (system_format == "APS")
            {
                // APS recordings have their own reader and skip everything below.
                backgroundWorkerReadData_APS_Internal();
            } else
            {
                string recording_folder = Directory.GetDirectories(experiment_folder)[0];
                int selected_index = 0;
                String[] phase_files;
                String headnamefile;
                H5FileId file;
                H5GroupId root;
                H5LIterateCallback explore_links;
                ulong link_index;
                ArrayList groups;
                ArrayList datasets;
                string child_path;
                Object[] pending;

                // Find the index of the file that have to be read
                for (int cc = 0; cc < Directory.GetDirectories(recording_folder).Length; ++cc)
                {
                    // The first subfolder whose path contains the phase name is chosen. When none
                    // matches, index 0 is used.
                    String n_phase = Directory.GetDirectories(recording_folder)[cc];
                    if (n_phase.Contains(phase))
                    {
                        selected_index = cc;
                        break;
                    }
                }

                // Save the namefile and its directory in a string Array
                phase_files = Directory.GetFiles(Directory.GetDirectories(recording_folder)[selected_index]);
                // The first file in the phase folder is the one that is opened; any other files in
                // that folder are ignored.
                headnamefile = phase_files[0];

                // Open the selected file
                H5.Open();
                file = H5F.open(headnamefile, H5F.OpenMode.ACC_RDONLY);
                root = H5G.open(file, "/");

                // Save all the names of the datasets contained in the file just opened in an array list
                explore_links = new H5LIterateCallback(ExploreLinks);
                link_index = 0;
                groups = new ArrayList();
                datasets = new ArrayList();
                H5L.iterate(root, H5IndexType.NAME, H5IterationOrder.INCREASING, ref link_index, explore_links, groups);
                H5G.close(root);
                child_path = "";
                pending = groups.ToArray();

                // The group tree is walked breadth first. Each pass opens every queued path. A
                // child that opens as a group is queued, and a child that fails to open is
                // recorded as a dataset. The parent is removed from the queue after its first
                // child, or after its listing when it has none, so the loop ends once every group
                // has been walked.
                while (pending.Length != 0)
                {
                    for (int i = 0; i < pending.Length; ++i)
                    {
                        root = H5G.open(file, "/" + pending[i].ToString());
                        ArrayList children = new ArrayList();
                        link_index = 0;
                        H5L.iterate(root, H5IndexType.NAME, H5IterationOrder.INCREASING, ref link_index, explore_links, children);
                        H5G.close(root);
                        int iw = 0;
                        foreach (string ix in children)
                        {
                            child_path = pending[i].ToString() + "/" + ix;
                            try
                            {
                                root = H5G.open(file, "/" + child_path);
                                H5G.close(root);
                                groups.Add(child_path);
                                // The parent is removed only once, when its first child is seen.
                                // Removal by value deletes the first matching entry.
                                if (iw == 0)
                                    groups.Remove(child_path.Substring(0, child_path.LastIndexOf("/")));
                                ++iw;
                            }
                            catch
                            {
                                datasets.Add("/" + child_path);
                                if (iw == 0)
                                    groups.Remove(child_path.Substring(0, child_path.LastIndexOf("/")));
                                ++iw;
                            }
                        }
                        // An empty group has no first child, so it is removed here.
                        if (iw == 0)
                            groups.Remove(pending[i].ToString());
                    }
                    pending = groups.ToArray();
                }

                // Initialize some variables
                ushort bitdepth = 0;
                double signalinversion = 0;
                double info_channel_count = 0;
                bool rate_read = false;

                // Read some useful data for the data plotting and spike time detection uisng the names of the dataset
                // previously saved
                foreach (string n in datasets)
                {
                    string stampat;
                    if (n.Contains("BitDepth"))
                    {
                        H5DataSetId scalar_dataset = H5D.open(file, n);
                        H5D.readScalar<ushort>(scalar_dataset, H5D.getType(scalar_dataset), ref bitdepth);
                        H5D.close(scalar_dataset);
                    }
                    if (n.Contains("SamplingRate"))
                    {
                        H5DataSetId scalar_dataset = H5D.open(file, n);
                        H5D.readScalar<double>(scalar_dataset, H5D.getType(scalar_dataset), ref fs);
                        H5D.close(scalar_dataset);
                        rate_read = true;
                        stampat = fs.ToString();
                        // Only the first 8 characters of the rate are displayed; the full value
                        // stays in fs.
                        if (stampat.Length > 8)
                        {
                            stampat = stampat.Substring(0, 8);
                        }

                        updatetextbox(stampat, fsTextBox);
                    } else if (!rate_read)
                    {
                        // 10000 Hz until a SamplingRate dataset is read; later datasets keep it.
                        fs = 10000.0;
                        updatetextbox(fs.ToString(), fsTextBox);
                    }
                    if (n.Contains("MaxVolt"))
                    {
                        H5DataSetId scalar_dataset = H5D.open(file, n);
                        H5D.readScalar<double>(scalar_dataset, H5D.getType(scalar_dataset), ref maxVolt);
                        H5D.close(scalar_dataset);
                    }
                    if (n.Contains("MinVolt"))
                    {
                        H5DataSetId scalar_dataset = H5D.open(file, n);
                        H5D.readScalar<double>(scalar_dataset, H5D.getType(scalar_dataset), ref minVolt);
                        H5D.close(scalar_dataset);
                    }
                    if (n.Contains("SignalInversion"))
                    {
                        H5DataSetId scalar_dataset = H5D.open(file, n);
                        H5D.readScalar<double>(scalar_dataset, H5D.getType(scalar_dataset), ref signalinversion);
                        H5D.close(scalar_dataset);
                    }
                    if (n.Contains("InfoChannel"))
                    {
                        ++info_channel_count;

                        // Only the first InfoChannel dataset is read
                        if (info_channel_count > 1)
                        { break; }

                        H5DataSetId metaData = H5D.open(file, n);

                        H5DataSpaceId space_local_metadata = H5D.getSpace(metaData);
                        long[] dims_2 = H5S.getSimpleExtentDims(space_local_metadata);

                        H5DataTypeId h5type_2 = H5D.getType(metaData);

                        InfoChannelRow[] data_info = new InfoChannelRow[dims_2[0]];

                        number_of_channel = (int)dims_2[0];
                        H5Array<InfoChannelRow> dataArrayOut_2 = new H5Array<InfoChannelRow>(data_info);

                        H5D.read(metaData, h5type_2, dataArrayOut_2);
                        H5S.close(space_local_metadata);
                        H5D.close(metaData);

                        // The table maps electrode labels to row indices. Labels lie in 0..88 (the
                        // 8 x 8 grid goes up to 88); MEAMCS holds every row, and at least 60.
                        multi_index = new int[89];
                        MEAMCS = new int[Math.Max(60, number_of_channel)];
                        for (int ix = 0; ix < number_of_channel; ++ix)
                        {
                            //MEA2100\Electrodes\Electrode n°
                            int electord = int.Parse(data_info[ix].label.ToString());
                            MEAMCS[ix] = electord;
                            multi_index[electord] = ix;
                        }

                        int conversion = (int)data_info[0].conversion_factor;
                        int exponent = data_info[0].exponent;
                        // The factor is scaled by 10^(exponent+6) so that counts come out in
                        // microvolts. For example, a factor of 59605 with exponent -12 gives
                        // 59605e-6, about 0.0596 µV per count. Both values are truncated to int
                        // first.
                        MCS_conversion = (conversion * (Math.Pow(10, exponent + 6)));
                    }
                    if (n.Contains("ChannelData")&&(!n.Contains("TimeStamps")))
                    {
                        // Only the first InfoChannel dataset is read
                        if (info_channel_count > 1)
                        { break; }

                        system_format = "MCS60";

                        // This opens datasets[0] rather than n, so it relies on the channel data
                        // being the first dataset in name order.
                        H5DataSetId dataset = H5D.open(file, (String)datasets[0]);
                        H5DataSpaceId space = H5D.getSpace(dataset);
                        long[] dims = H5S.getSimpleExtentDims(space);
                        data_temp_MCS = new int[dims[0], dims[1]];
                        data_array_converted = new double[dims[0]][];
                        number_of_channel = (int)dims[0];
                        number_samples = dims[1];
                        H5Array<int> dataArrayOut = new H5Array<int>(data_temp_MCS);
                        H5DataTypeId h5type = H5D.getType(dataset);
                        H5D.read(dataset, h5type, dataArrayOut);
                        H5S.close(space);
                        H5D.close(dataset);
                        // More than 60 channels switches the format label from MCS60 to MCS, and
                        // the microvolt conversion below runs only for MCS60.
                        if (number_of_channel > 60)
                        { system_format = "MCS"; }
                    }
                }
                H5F.close(file);
                
                // Compute other useful data
                if (signalinversion != 0)
                {
                    Moffset = minVolt * signalinversion;
                    // The full voltage range is divided by 2^bitdepth levels. For example, a range
                    // of 4 with 12 bits gives 4 / 4096, about 0.000977 per count. When
                    // SignalInversion is absent or zero, counts are left unscaled.
                    ADCcountstoMV = signalinversion * ((maxVolt - minVolt) / Math.Pow(2, bitdepth));
                }
                else
                { ADCcountstoMV = 1; }

                double mean_diff_data = 0;
                mean_channels_data = new double[number_of_channel];
               

                //Convert data into µV 
                if (system_format == "MCS60")
                { 
                        for (int kl = 0; kl < number_of_channel; kl++)
                        {
                            double[] vett = new double[number_samples];

                            for (int i = 0; i < number_samples; ++i)
                            {
                                vett[i] = data_temp_MCS[kl, i] * MCS_conversion;
                            }

                            mean_diff_data = MathNet.Numerics.Statistics.Statistics.Mean(vett);
                            mean_channels_data[kl] = mean_diff_data;

                            for (int iww = 0; iww < number_samples; ++iww)
                            {
                                vett[iww] = vett[iww] - mean_diff_data;
                            }

                            data_array_converted[kl] = vett;
                            mean_channels_data[kl] = mean_diff_data;
                        }
                }
            }
        }
        
        /// <summary>
        /// This reads only the APS metadata and the raw dataset shape, then sets up block reading
        /// and the limits for the sliding windows. It must run on the worker thread, because the
        /// text boxes are updated through the helper methods.
        /// </summary>
        private void backgroundWorkerReadData_APS_Internal()
        {
            CultureInfo newCulture = new CultureInfo("en-US");
            Thread.CurrentThread.CurrentCulture = newCulture;

            string recording_folder = Directory.GetDirectories(experiment_folder)[0];
            int selected_index = 0;
            String[] phase_files;
            H5FileId file;
            H5GroupId root;
            H5LIterateCallback explore_links;
            ulong link_index;
            ArrayList groups;
            Object[] pending;
            ushort bitdepth = 0;
            double signalinversion = 0;
            string stampat;
            double winDuratSamples;
            double nSamplesInten;
            int nWinToUse;

            // Find the index of the file that have to be read
            for (int cc = 0; cc < Directory.GetDirectories(recording_folder).Length; ++cc)
            {
                String n_phase = Directory.GetDirectories(recording_folder)[cc];
                if (n_phase.Contains(phase))
                {
                    selected_index = cc;
                    break;
                }
            }

            // Save the namefile and its directory in a string Array
            phase_files = Directory.GetFiles(Directory.GetDirectories(recording_folder)[selected_index]);
            namefile_check = phase_files[0];

            // Open the selected file
            H5.Open();
            file = H5F.open(namefile_check, H5F.OpenMode.ACC_RDONLY);
            root = H5G.open(file, "/");

            // Save all the names of the datasets contained in the file just opened in an array list
            explore_links = new H5LIterateCallback(ExploreLinks);
            link_index = 0;
            groups = new ArrayList();
            dataset_names = new ArrayList();
            H5L.iterate(root, H5IndexType.NAME, H5IterationOrder.INCREASING, ref link_index, explore_links, groups);
            H5G.close(root);
            stampat = "";
            pending = groups.ToArray();

            // This is the same breadth-first walk as in the non-APS path, but here the dataset
            // names are kept in a field for later use.
            while (pending.Length != 0)
                {
                    for (int i = 0; i < pending.Length; ++i)
                    {
                        root = H5G.open(file, "/" + pending[i].ToString());
                        ArrayList children = new ArrayList();
                        link_index = 0;
                        H5L.iterate(root, H5IndexType.NAME, H5IterationOrder.INCREASING, ref link_index, explore_links, children);
                        H5G.close(root);
                        int iw = 0;
                        foreach (string ix in children)
                        {
                            stampat = pending[i].ToString() + "/" + ix;
                            try
                            {
                                root = H5G.open(file, "/" + stampat);
                                H5G.close(root);
                                groups.Add(stampat);
                                if (iw == 0)
                                    groups.Remove(stampat.Substring(0, stampat.LastIndexOf("/")));
                                ++iw;
                            }
                            catch
                            {
                                dataset_names.Add("/" + stampat);
                                if (iw == 0)
                                    groups.Remove(stampat.Substring(0, stampat.LastIndexOf("/")));
                                ++iw;
                            }
                        }
                        // An empty group has no first child, so it is removed here.
                        if (iw == 0)
                            groups.Remove(pending[i].ToString());
                    }
                    pending = groups.ToArray();
                }

            stampat = "";

            // Read some useful data for the data plotting and spike time detection uisng the names of the dataset
            // previously saved
            foreach (string n in dataset_names)
            {
                if (n.Contains("SamplingRate"))
                {
                    H5DataSetId scalar_dataset = H5D.open(file, n);
                    H5D.readScalar<double>(scalar_dataset, H5D.getType(scalar_dataset), ref fs);
                    H5D.close(scalar_dataset);
                    stampat = fs.ToString();
                    if (stampat.Length > 8)
                    {
                        stampat = stampat.Substring(0, 8);
                    }

                    updatetextbox(stampat, fsTextBox);
                }
                if (n.Contains("Raw") && n.Contains("3BData"))
                {
                    system_format = "APS";
                    raw_dataset_name = n;
                    H5DataSetId dataset = H5D.open(file, n);
                    H5DataSpaceId space = H5D.getSpace(dataset);
                    long[] dims = H5S.getSimpleExtentDims(space);
                    // A two-dimensional raw dataset stores samples along its first dimension. A
                    // flat one interleaves all 4096 electrodes, so 40960000 values give 10000
                    // samples.
                    if (dims.Length == 2)
                        number_samples = dims[0];
                    else
                        number_samples = dims[0] / 4096;

                    // This reader always treats APS files as 4096 channels, whatever the dataset
                    // shape.
                    number_of_channel = 4096;
                    // Only the shape is needed here. The raw values are read later by name through
                    // raw_dataset_name.
                    H5S.close(space);
                    H5D.close(dataset);
                }
                if (n.Contains("BitDepth"))
                {
                    H5DataSetId scalar_dataset = H5D.open(file, n);
                    H5D.readScalar<ushort>(scalar_dataset, H5D.getType(scalar_dataset), ref bitdepth);
                    H5D.close(scalar_dataset);
                }
                if (n.Contains("MaxVolt"))
                {
                    H5DataSetId scalar_dataset = H5D.open(file, n);
                    H5D.readScalar<double>(scalar_dataset, H5D.getType(scalar_dataset), ref maxVolt);
                    H5D.close(scalar_dataset);
                }
                if (n.Contains("MinVolt"))
                {
                    H5DataSetId scalar_dataset = H5D.open(file, n);
                    H5D.readScalar<double>(scalar_dataset, H5D.getType(scalar_dataset), ref minVolt);
                    H5D.close(scalar_dataset);
                }
                if (n.Contains("SignalInversion"))
                {
                    H5DataSetId scalar_dataset = H5D.open(file, n);
                    H5D.readScalar<double>(scalar_dataset, H5D.getType(scalar_dataset), ref signalinversion);
                    H5D.close(scalar_dataset);
                }
            }
            H5F.close(file);

            // Compute other useful data
            if (signalinversion != 0)
            {
                Moffset = minVolt * signalinversion;
                ADCcountstoMV = signalinversion * ((maxVolt - minVolt) / Math.Pow(2, bitdepth));
                // A zero product means either the minimum voltage or the conversion factor came
                // out zero, and the raw counts cannot be mapped to microvolts. The read stops
                // before block sizes and window limits are set.
                if (Moffset*ADCcountstoMV==0.0) {
                    MessageBox.Show("Error in the Raw Data Format!", "Reading Raw data fatal error",
                 MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

            }

            if (number_samples > ((int)(fs * reading_blocks_length)))
            {
                // normal case
                samples_step = ((int)(fs * reading_blocks_length)) - 1;
                cycles_comput = (int)Math.Floor((double)number_samples / samples_step);
            }
            else
            {
                // A recording no longer than one block is read in a single cycle of number_samples
                // - 1 samples.
                samples_step = ((int)(number_samples)) - 1;
                cycles_comput = 1;
            }

            //////////////////////////////////////////////////////////////////////////////////

            // Update coverageNWinTextBox to default values, i.e. winDurationTextBox value
            winDuratSamples = double.Parse(winDurationTextBox.Text);

            // nSamplesInten -> recording length in ms
            nSamplesInten = Math.Floor(number_samples / (fs * 0.001));
            // nWinToUse -> windows number to use in the interval
            nWinToUse = (int)(Math.Ceiling(nSamplesInten / winDuratSamples));
            // A window can never be longer than the whole recording, so both the text box and the
            // local value are cut down to the recording length.
            if (nSamplesInten <= winDuratSamples)
            {
                updatetextbox(nSamplesInten.ToString(), winDurationTextBox);
                winDuratSamples = nSamplesInten;
            }
            upLabel(coverageNWinLabel, true, "#sliding windows (max:" + (nWinToUse).ToString() + ")");
            
            // The requested window count is capped at the maximum shown in the label. A
            // non-numeric entry makes double.Parse throw on this worker thread.
            if (double.Parse(coverageNWinTextBox.Text) > nWinToUse)
            {
                updatetextbox(nWinToUse.ToString(), coverageNWinTextBox);
            }
        }
    }
}
