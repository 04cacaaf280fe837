using System;
using System.Windows.Forms;
using System.IO;

namespace ToolConnect
{
    public partial class RawData : Form
    {
        #region spike detection basic
        /// <summary>
        /// Stamps the detection run's time span and enables the raster and firing-rate controls. It
        /// also shows the mean of sd_threshold_values and, when the control test box is checked,
        /// lists zero-threshold channels. If chart1 is shown, it checks the electrode typed for
        /// plotting, warning and returning on a bad one.
        /// </summary>
        private void spikeDetectionWorker_RunWorkerCompleted(object sender,System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // Local time in the current culture's default format; it closes the span that opens at
            // time_now.
            string sh_time = System.DateTime.Now.ToString();
            string pre_string = "[" + time_now + " to: " + sh_time + "]";
            upLabel(spikeDetTimeLabel, false, pre_string);
            // APS runs leave also_spikes_to_plot as it is; every other format sets it to 1.
            if (system_format != "APS") {
                also_spikes_to_plot = 1;
            }
            // The raster buttons are only turned on here, after a detection run has completed.
            upButtonState(viewRasterButton, true);
            upButtonState(viewNetRasterButton, true);
            // Puts 0.1 into the mfr text box and turns it on, together with its label on the next
            // line.
            updatetextboxstate("0.1", mfrTextBox, true);
            upLabel(mfrLabel, true, "mfr (spikes / s)");
            // The mean covers every entry, including the zeros of excluded channels, so thresholds
            // 10, 0 and 20 show 10; Enumerable.Average throws on an empty array.
            string tem_text = System.Linq.Enumerable.Average(sd_threshold_values).ToString();
            // Cuts the text to five characters without rounding, so 12.34567 shows as 12.34.
            if (tem_text.Length > 5)
                tem_text = tem_text.Substring(0, 5);
            upLabel(meanThreshValueLabel, true, "mean threshold value (all channels):" + tem_text);

            string excluded_text = "";
            if (runControlTestCheckBox.Checked)
            {
                excluded_text = "excluded channels:[ ";
                int ibg = 0;
                // For APS the scan starts at index 1, so entry 0 is never listed.
                if (system_format == "APS") ibg = 1;
                for (int i = ibg; i < sd_threshold_values.Length; i++)
                {
                    // A zero threshold is the same mark the detectors below read as an unused
                    // channel, for which they write an empty spike list.
                    if (sd_threshold_values[i] == 0)
                    {
                        string chelc = i.ToString();
                        if (system_format == "MCS60")
                        {
                            // MCS60 lists the electrode label from MEAMCS rather than the array
                            // index.
                            chelc = MEAMCS[i].ToString();
                        }
                        excluded_text += chelc + ", ";
                    }
                }
                // Removes the trailing ", "; when nothing was excluded this trims the space after
                // "[", so the label shows "excluded channels:[]".
                excluded_text = excluded_text.TrimEnd(',', ' ');
                excluded_text += "]";
                upLabel(excludedChLabel, true, excluded_text);
            } else { 
                excluded_text = "";
                upLabel(excludedChLabel, false, excluded_text);
            }
            // The buttons come back before the electrode check, whose warnings return early.
            upButtonState(spikeDetButton, true);
            upButtonState(staticImageButton, true);
            upButtonState(startReadingButton, true);
            if (chart1.Visible)
            {
                int channel_2_plot = 0;
                //sets the index for channel plot according to input and to system used
                if (system_format == "MCS60")
                {
                    int li = 0;
                    // A list value that does not parse leaves li at 0, so multi_index[0] is used.
                    int.TryParse(get_list_value(listBoxChannels), out li);
                    channel_2_plot = multi_index[li];
                }
                else if (system_format == "APS")
                {
                    try
                    {
                        string curr_in = textBoxElectrodeAPS.Text;
                        // Input is row,col, both 1-based, on 64 columns: "3,5" gives (3 - 1) * 64
                        // + 5 - 1 = 132. Without a comma LastIndexOf returns -1, Substring throws,
                        // and the catch below shows the row/col warning.
                        channel_2_plot = (int.Parse(curr_in.Substring(0, curr_in.LastIndexOf(","))) - 1) * 64 + int.Parse(curr_in.Substring(curr_in.LastIndexOf(",") + 1)) - 1;
                        // Only computed indices from 1 to 4095 get past this check.
                        if (channel_2_plot < 1 || channel_2_plot > 4095)
                        {
                            MessageBox.Show("APS electrode format error: > 4096!", "Electrode error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }

                    }
                    catch
                    {
                        // Any parse or substring failure in the block above lands here and ends
                        // the handler.
                        MessageBox.Show("APS electrode format error: row/col needed in input!", "Electrode error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return; }
                }
                else
                {
                    // Other formats take a plain 0-based index; a text that does not parse leaves
                    // 0, which passes the range check.
                    int.TryParse(textBoxElectrodeAPS.Text, out channel_2_plot);
                    if (channel_2_plot < 0 || channel_2_plot > number_of_channel - 1)
                    {
                        MessageBox.Show("wrong electrode's id in input!", "Electrode error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                    }
                }
            }
        }

        /// <summary>
        /// When playback ends it rewinds nsamples_end to the start-interval sample and closes the
        /// spike file, but only if is_freezed is 0. In every case it turns the play, detection and
        /// interval controls back to their idle state.
        /// </summary>
        private void playDataWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // A nonzero is_freezed leaves nsamples_end and spike_file as they are.
            if (is_freezed == 0)
            {
                double start = 0;
                double.TryParse(startIntervalTextBox.Text, out start);
                // The start time is in milliseconds: 250 ms at fs = 10000 gives (int)(250 * 10000
                // * 0.001) = 2500; the cast drops any fraction.
                int curr_bin = (int)(start * fs * 0.001);
                nsamples_end = curr_bin;
                // The null-conditional skips the close when no spike file was opened.
                spike_file?.Close();
            }
            stopButton.Enabled = false;
            pauseButton.Enabled = false;
            playDataButton.Enabled = true;
            staticImageButton.Enabled = true;
            spikeDetButton.Enabled = true;
            viewRasterButton.Enabled = true;
            viewNetRasterButton.Enabled = true;
            startIntervalTextBox.Enabled = true;
            endIntervalTextBox.Enabled = true;
        }

        /// <summary>
        /// Same reset as playDataWorker_RunWorkerCompleted, except that the spike and raster
        /// buttons come back first. spike_file is closed here with no null check, so this worker
        /// relies on it having been opened.
        /// </summary>
        private void playRawAndSpikesWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            spikeDetButton.Enabled = true;
            viewRasterButton.Enabled = true;
            viewNetRasterButton.Enabled = true;
            if (is_freezed == 0)
            {
                double start = 0;
                double.TryParse(startIntervalTextBox.Text, out start);
                int curr_bin = (int)(start * fs * 0.001);
                nsamples_end = curr_bin;
            }
            // The spike file that play opened is closed at every end, pause included, whichever
            // reader wraps it; a play after pause opens it again.
            spike_file.Close();
            stopButton.Enabled = false;
            pauseButton.Enabled = false;
            playDataButton.Enabled = true;
            staticImageButton.Enabled = true;
            startIntervalTextBox.Enabled = true;
            endIntervalTextBox.Enabled = true;
        }
        #endregion

        #region methods exectuted in the spikeDetectionWorker
        //SINGLE DYNAMIC THRESH
        private void sDDT(double[] channel_data, int channel, double[] threshold, int stop, int samples_per_win, long samples ,string address, int tot_channels ,ref int step)
        {
            // Bin detector with binary output: it splits the first stop samples into windows of
            // samples_per_win and tracks each window's largest and smallest sample, skipping zeros
            // on update. When max - min exceeds threshold[channel], it writes the position of
            // whichever has the larger magnitude. Example with a window of 4 and data 1, 5, -2, 1:
            // max 5 at 1, min -2 at 2 and a range of 7 above a threshold of 6, so 2 is written.
            // Samples after the last full window are never judged.
            int curr_percentage = 0;
            double min = 0;
            double max1 = 0;
            int imin1 = 0;
            int imax1 = 0;
            double diff = 0;

            // Only set for MCS60, where the file takes the electrode label instead of channel + 1.
            int Channel_2write = 0;
            string ch_addr = "";

            if (system_format == "MCS60")
            {
                Channel_2write = MEAMCS[channel];
                ch_addr = address + "\\Ch_" + Channel_2write + ".bin";
            }
            else
            {
                ch_addr = address + "\\Ch_" + (channel + 1).ToString() + ".bin";
            }

            // FileMode.Create truncates any earlier file for the same channel, so each run starts
            // the file afresh.
            FileStream FileWritee = new FileStream(ch_addr, FileMode.Create);
            BinaryWriter binary_writer = new BinaryWriter(FileWritee);
            //writes total number of samples of data and 
            //position of first spike in according to the system_format
            binary_writer.Write((int)samples);
            // Placeholder for the spike count, overwritten by the Seek back to offset 0 once the
            // loop has counted.
            binary_writer.Write(0);

            int spikess = 0;

            if (threshold[channel] != 0)//means channel is used
            {
                // The window's first sample seeds max and min without the zero check, so a zero
                // there stays as the starting extreme.
                max1 = channel_data[0];
                min = max1;
                imin1 = 0;
                imax1 = 0;
                diff = 0;
                double value2test = 0;
                //computes all peaks within bins/windows of samples
                for (int t = 0; t < stop; t++)
                {
                    value2test = channel_data[t];
                    if (value2test != 0)//zero in data identifies the bad lines
                    {
                        if (value2test > max1)
                        {
                            max1 = value2test;
                            imax1 = t;
                        }
                        if (value2test < min)
                        {
                            min = value2test;
                            imin1 = t;
                        }
                    }
                    //checks if a bin is ended
                    if ((t + 1) % samples_per_win == 0)
                    {
                        diff = max1 - min;
                        //check whether peaks are stronger than threshold
                        if (diff > threshold[channel])
                        {
                            // Equal magnitudes choose the minimum's position.
                            if (Math.Abs(max1) > Math.Abs(min))
                            {
                                // Positions are written 1-based, which keeps 0 free to serve as
                                // the list terminator.
                                binary_writer.Write(imax1 + 1);
                            }
                            else 
                            {
                                binary_writer.Write(imin1 + 1);
                            }
                            spikess++;
                        }
                        //reset to next bin analysis
                        max1 = channel_data[t + 1];
                        // Each next window is seeded from the sample just past the boundary, read
                        // at t + 1 before the loop reaches it.
                        min = max1;
                        imin1 = t + 1;
                        imax1 = t + 1;
                    }
                }
                // The closing 0 ends the position list.
                binary_writer.Write(0);
                // Only the first 8 bytes, the two header ints, are rewritten; the positions after
                // them are untouched.
                binary_writer.Seek(0, SeekOrigin.Begin);
                binary_writer.Write((int)samples);
                binary_writer.Write(spikess);
            } else {
                    // With a zero threshold the file holds samples, 0, 0: the placeholder count
                    // stays 0 and this 0 ends the empty list.
                    binary_writer.Write(0);
                   }

            // Disposing the BinaryWriter flushes it and closes the underlying FileStream as well,
            // so the Close after it has nothing left to do.
            binary_writer.Dispose();
            FileWritee.Close();
            // step is shared by every channel call through ref, so the increment and the
            // percentage are taken together under lock(this). With 60 channels the 15th finished
            // call shows (int)(15.0 / 60 * 100) = 25.
            lock (this) {
                step++;
                curr_percentage = (int)(1.0d * step / (tot_channels) * 100.0);
                updateProgressbar(curr_percentage, progressBarSpikeDet);
            }
        }

        //SINGLE DT TEXT
        private void sDDT_text(double[] channel_data, int channel, double[] threshold, int stop, int window_samples, long samples, string address, int tot_channels, ref int step)
        {
            // Text version of sDDT, with the same windows and the same strict threshold rule.
            // Positions are gathered in spike_times and written one per line after the sample
            // count and the number found, followed by a closing 0. A zero threshold gives the
            // three lines samples, 0, 0.
            int curr_percentage = 0;
            LibraryRalmetec.add_on_function clss = new LibraryRalmetec.add_on_function();

            double min = 0;
            double max1 = 0;
            int imin1 = 0;
            int imax1 = 0;
            int[] spike_times = new int[] { };
            double diff = 0;
            
            int Channel_2write = 0;
            string ch_addr = "";

            if (system_format == "MCS60")
            {
                 Channel_2write = MEAMCS[channel];
                 ch_addr = address + "\\Ch_" + Channel_2write + ".txt";
            }
            else
            {
                ch_addr = address + "\\Ch_" + (channel + 1).ToString() + ".txt";
            }

            FileStream FileWritee = new FileStream(ch_addr, FileMode.Create);
            StreamWriter stream_writer1 = new StreamWriter(FileWritee);

            if (threshold[channel] != 0)
            {
                double point_2test = 0;
                // One slot per full window, since each window yields at most one spike: 10000
                // samples at 100 per window give 100 slots.
                spike_times = new int[samples / window_samples];
                int sint=0;
                max1 = channel_data[0];
                min = max1;
                imin1 = 0;
                imax1 = 0;
                diff = 0;
                point_2test = 0;
                //computes all peaks within bins/windows of samples
                for (int t = 0; t < stop; t++)
                {
                    point_2test = channel_data[t];
                    if (point_2test != 0)//zero in data identifies the bad lines
                    {
                        if (point_2test > max1)
                        {
                            max1 = point_2test;
                            imax1 = t;
                        }
                        if (point_2test < min)
                        {
                            min = point_2test;
                            imin1 = t;
                        }

                    }
                    //checks if a bin/window is ended
                    if ((t + 1) % window_samples == 0)
                    {
                        diff = max1 - min;
                        //check whether peaks are stronger than threshold
                        if (diff > threshold[channel])
                        {
                            // As in sDDT, equal magnitudes choose the minimum's position, stored
                            // 1-based.
                            if (Math.Abs(max1) > Math.Abs(min))
                                spike_times[sint] = imax1 + 1;
                            else spike_times[sint] = imin1 + 1;
                            sint++;
                        }
                        //reset to next bin
                        max1 = channel_data[t + 1];
                        min = max1;
                        imin1 = t + 1;
                        imax1 = t + 1;
                    }
                }
                //writes that the channel's reading is not NULL nor 0
                spike_times = clss.nonzeros(spike_times);
                // The first line is the total sample count; the second is sint, the number of
                // windows that passed.
                stream_writer1.WriteLine((int)samples);
                stream_writer1.WriteLine(sint);
                // Prints the first sint entries of the array that nonzeros returns.
                for (int k = 0; k < sint; k++)
                    stream_writer1.WriteLine(spike_times[k]);
                stream_writer1.WriteLine(0);
            } else {
                    stream_writer1.WriteLine((int)samples);
                    stream_writer1.WriteLine(0);
                    stream_writer1.WriteLine(0);
                   }

            // Disposing the StreamWriter flushes the buffered lines and closes FileWritee.
            stream_writer1.Dispose();
            FileWritee.Close();
            lock (this) {
                step++;
                curr_percentage = (int)(1.0d * step / (tot_channels ) * 100.0);
                updateProgressbar(curr_percentage, progressBarSpikeDet);
            }
        }

        //EACH CH THRESHOLDS, PEAK DETECTION, BIN
        private void pTSD(double[] channel_data, int ch, double[] threshold, long samples ,string address, int channels, ref int elec, int overlap, int peak_duration ,int refractory_per)
        {
            // Peak detector with binary output. A sample is a candidate when its absolute value
            // beats the sample before and is at least the sample after. It is paired with the
            // opposite extreme within peak_duration samples, and a spike is kept when the pair's
            // span reaches threshold[ch]. After a spike, positions before upcomingTime are
            // skipped. The file layout matches sDDT: samples, count, 1-based positions, 0.
            int curr_percentage = 0;
            int n_channel = 0;

            string ch_file_address = "";
            
            if (system_format == "MCS60")
            {
                n_channel = MEAMCS[ch];
                ch_file_address = address + "\\Ch_" + n_channel + ".bin";
            }
            else
            {
                ch_file_address = address + "\\Ch_" + (ch + 1).ToString() + ".bin";
            }

            FileStream FileWritee = new FileStream(ch_file_address, FileMode.Create);
            BinaryWriter binary_writer = new BinaryWriter(FileWritee);
            binary_writer.Write((int)samples);
            // Spike-count placeholder, patched once the scan is done.
            binary_writer.Write(0);

            if (threshold[ch] != 0)
            {
                //arranges vectors and vars for computations
                int pos_max = 0;
                double max_val = 0;         //machimum signal value
                int pos_min = 0;
                double min_val = 0;         //minimum signal value
                long curr_peak_duration_v = 0;
                int real_start = 0;
                int spikes = 0;
                double upcomingTime = 0;
                double before = 0;
                double now = 0;
                double next = 0;
                double current_val = 0;
                double delta = 0;
                int strt = 0;
                // Index 0 and the last sample are never candidates, because each candidate needs a
                // neighbour on both sides.
                for (strt = 1; strt < samples - 1; strt++)
                {
                    //skipping positions inside refractory periods
                    if (strt < upcomingTime) continue;

                    //selects current sample and the before and after 
                    now = Math.Abs(channel_data[strt]);
                    // Neighbours are compared by absolute value, and a zero in the candidate or in
                    // either neighbour skips the position. Zero samples inside the later partner
                    // searches are not skipped here.
                    before = Math.Abs(channel_data[strt - 1]);
                    next = Math.Abs(channel_data[strt + 1]);
                    current_val = channel_data[strt];
                    //skips computations

                    if (current_val == 0 || now == 0 || before == 0 || next == 0) continue;
                    //detects if current sample is the maximum in the -1, +1 samples
                    if (now > before && now >= next)
                    {
                        // pos_max and max_val hold the candidate, while pos_min and min_val hold
                        // its partner, the opposite extreme. For a negative candidate that partner
                        // is the highest sample.
                        pos_max = strt;
                        max_val = current_val;

                        //takes peak duration either finds positive or negative first
                        if (strt + peak_duration < samples)
                            curr_peak_duration_v = peak_duration;
                        else curr_peak_duration_v = samples - strt - 1;

                        // The partner starts one sample later with the candidate's own value, so
                        // if nothing further along is more extreme, the span stays 0.
                        pos_min = strt + 1;
                        min_val = max_val;
                        //check whether max_value is positive -> searches for negative first
                        if (max_val > 0)
                        {
                            //takes a portion of samples - peak_duration and finds minimum
                            for (int dt = strt + 1; dt <= strt + curr_peak_duration_v; dt++)
                            {
                                // Positive candidate: this first finds the lowest sample after it
                                // within the clipped window.
                                now = channel_data[dt];
                                if (now < min_val)
                                {
                                    pos_min = dt;
                                    min_val = now;
                                }
                            }
                            //finds maximum again from start to min position
                            for (int dt = strt + 1; dt < pos_min; dt++)
                            {
                                // A higher sample between the candidate and that minimum then
                                // replaces the candidate as the top.
                                now = channel_data[dt];
                                if (now > max_val)
                                {
                                    pos_max = dt;
                                    max_val = now;
                                }
                            }
                            //finds minimum if the position is at the end of the spike window but device sampling is not finished yet
                            if (pos_min == strt + curr_peak_duration_v && (strt + curr_peak_duration_v + overlap) < samples)
                            {
                                // If the minimum sits on the window's last sample it may still be
                                // falling, so the search runs up to overlap samples further when
                                // they fit inside the data.
                                for (int dt = pos_min + 1; dt <= strt + curr_peak_duration_v + overlap; dt++)
                                {
                                    now = channel_data[dt];
                                    if (now < min_val)
                                    {
                                        pos_min = dt;
                                        min_val = now;
                                    }
                                }
                            }
                        }
                        else
                        {   //search for pos and in the other case is negative first, finds maximum..
                            // Negative candidate: the same three steps mirrored. It finds the
                            // highest sample after the candidate, then a deeper trough before that
                            // sample, then the overlap extension.
                            for (int dt = strt + 1; dt <= strt + curr_peak_duration_v; dt++)
                            {
                                now = channel_data[dt];
                                if (now > min_val)
                                {
                                    pos_min = dt;
                                    min_val = now;
                                }
                            }
                            for (int dt = strt + 1; dt < pos_min; dt++)
                            {
                                now = channel_data[dt];
                                if (now < max_val)
                                {
                                    pos_max = dt;
                                    max_val = now;
                                }
                            }
                            if (pos_min == strt + curr_peak_duration_v && (strt + curr_peak_duration_v + overlap) < samples)
                            {
                                for (int dt = pos_min + 1; dt <= strt + curr_peak_duration_v + overlap; dt++)
                                {
                                    now = channel_data[dt];
                                    if (now > min_val)
                                    {
                                        pos_min = dt;
                                        min_val = now;
                                    }
                                }
                            }
                        }//searches if delta is stronger than threshold
                        // Span of the pair: a candidate of 50 with a partner of -40 gives 90,
                        // which is kept if threshold[ch] is 90 or less. This test is inclusive,
                        // while the bin detectors need a strictly larger range.
                        delta = Math.Abs(max_val - min_val);
                        if (delta >= threshold[ch])
                        {
                            //checks which one is earlier
                            if (Math.Abs(max_val) > Math.Abs(min_val))
                                real_start = pos_max;
                            else real_start = pos_min;
                            //checks whether refractory period is in window if not 
                            if (real_start + refractory_per > pos_min && real_start + refractory_per < samples)
                            {
                                // The scan resumes after the refractory period when it ends past
                                // the partner and inside the data: a spike at 10 with its partner
                                // at 13 and refractory_per 20 gives 30.
                                upcomingTime = real_start + refractory_per;
                            }
                            else
                            {
                                // Otherwise the scan resumes just past the partner: with
                                // refractory_per 2, 12 is not beyond 13, so the next position is
                                // 14.
                                upcomingTime = pos_min + 1;
                            }

                            // The pair member with the larger magnitude is written 1-based, with
                            // ties going to the partner.
                            binary_writer.Write(real_start + 1);
                            spikes++;
                        }
                    }
                }
                // The closing 0 comes before the header patch, so the patch only touches the first
                // 8 bytes.
                binary_writer.Write(0);
                binary_writer.Seek(0, SeekOrigin.Begin);
                binary_writer.Write((int)samples);
                binary_writer.Write(spikes);
            } else {
                    // An unused channel gets samples, 0, 0, the same as in sDDT.
                    binary_writer.Write(0);
                   }
            
            binary_writer.Dispose();
            FileWritee.Close();
            // elec counts finished channels across all calls through ref; the lock keeps
            // concurrent increments and percentages apart, so 30 of 120 channels shows 25.
            lock (this) {
                elec++;
                curr_percentage = (int)(1.0d * elec / (channels) * 100.0);
                updateProgressbar(curr_percentage, progressBarSpikeDet);
            }

        }
    
        //EACH CH THRESHOLDS, PEAK DETECTION, BIN TEXT FILE WRITEOUT
        private void pTSD_text(double[] channel_data, int ch, double[] threshold, long samples, string address, int channels, ref int elec, int overlap, int peak_duration, int refractory_per)
        {
            // Text version of pTSD with the same candidate, partner, threshold and refractory
            // rules. Spikes are stored in spike_times, then the file gets the sample count, the
            // length of what nonzeros returns, that array one value per line, and a closing 0.
            int curr_percentage = 0;
            int n_channel = 0;
            LibraryRalmetec.add_on_function clss = new LibraryRalmetec.add_on_function();
            string ch_file_address;
            
            if (system_format == "MCS60")
            {
                n_channel = MEAMCS[ch];
                ch_file_address = address + "\\Ch_" + n_channel + ".txt";
            }
            else
            {
                ch_file_address = address + "\\Ch_" + (ch + 1).ToString() + ".txt";
            }
            int[] spike_times;
            
            FileStream FileWritee = new FileStream(ch_file_address, FileMode.Create);
            StreamWriter stream_writer1 = new StreamWriter(FileWritee);
            
            if (threshold[ch] != 0)
            {
                // Each spike moves detection on past its partner, at least two samples, so there
                // are at most samples / 2 spikes.
                spike_times = new int[samples / 2];
                
                //arranges vectors and vars for computations
                int pos_max = 0;
                double max_val = 0;         //machimum signal value
                int pos_min = 0;
                double min_val = 0;         //minimum signal value
                long curr_peak_duration_v = 0;
                int real_start = 0;
                int spikes = 0;
                double upcomingTime = 0;
                double before = 0;
                double now = 0;
                double next = 0;
                double current_val = 0;
                double delta = 0;
                int strt = 0;
                for (strt = 1; strt < samples - 1; strt++)
                {
                    // Positions before upcomingTime fall in the previous spike's refractory period
                    // or before its partner.
                    if (strt < upcomingTime) continue;
                    now = Math.Abs(channel_data[strt]);
                    before = Math.Abs(channel_data[strt - 1]);
                    next = Math.Abs(channel_data[strt + 1]);
                    current_val = channel_data[strt];

                    if (current_val == 0 || now == 0 || before == 0 || next == 0) continue;
                    if (now > before && now >= next)
                    {
                        pos_max = strt;
                        max_val = current_val;

                        // The window is clipped near the end: strt 995 with peak_duration 10 and
                        // 1000 samples gives 1000 - 995 - 1 = 4, so the search stops at the last
                        // sample.
                        if (strt + peak_duration < samples)
                            curr_peak_duration_v = peak_duration;
                        else curr_peak_duration_v = samples - strt - 1;

                        pos_min = strt + 1;
                        min_val = max_val;
                        //check whether max_value is positive -> searches for negative first
                        if (max_val > 0)
                        {
                            for (int rt = strt + 1; rt <= strt + curr_peak_duration_v; rt++)
                            {
                                now = channel_data[rt];
                                if (now < min_val)
                                {
                                    pos_min = rt;
                                    min_val = now;
                                }

                            }
                            for (int rt = strt + 1; rt < pos_min; rt++)
                            {
                                now = channel_data[rt];
                                if (now > max_val)
                                {
                                    pos_max = rt;
                                    max_val = now;
                                }
                            }
                            // Overlap extension as in pTSD, tried only when the minimum ended
                            // exactly on the window's last sample.
                            if (pos_min == strt + curr_peak_duration_v && (strt + curr_peak_duration_v + overlap) < samples)
                            {
                                for (int rt = pos_min + 1; rt <= strt + curr_peak_duration_v + overlap; rt++)
                                {
                                    now = channel_data[rt];
                                    if (now < min_val)
                                    {
                                        pos_min = rt;
                                        min_val = now;
                                    }
                                }
                            }
                        }
                        else
                        {   
                            //search for pos and in the other case is negative first, finds maximum..
                            for (int rt = strt + 1; rt <= strt + curr_peak_duration_v; rt++)
                            {
                                now = channel_data[rt];
                                if (now > min_val)
                                {
                                    pos_min = rt;
                                    min_val = now;
                                }

                            }

                            for (int rt = strt + 1; rt < pos_min; rt++)
                            {
                                now = channel_data[rt];
                                if (now < max_val)
                                {
                                    pos_max = rt;
                                    max_val = now;
                                }
                            }
                            if (pos_min == strt + curr_peak_duration_v && (strt + curr_peak_duration_v + overlap) < samples)
                            {
                                for (int rt = pos_min + 1; rt <= strt + curr_peak_duration_v + overlap; rt++)
                                {
                                    now = channel_data[rt];
                                    if (now > min_val)
                                    {
                                        pos_min = rt;
                                        min_val = now;
                                    }
                                }
                            }
                        }
                        //searches if delta is stronger than threshold
                        delta = Math.Abs(max_val - min_val);
                        // Inclusive test of |max - min| against threshold[ch], the same as pTSD.
                        if (delta >= threshold[ch])
                        {   //checks which one is earlier
                            if (Math.Abs(max_val) > Math.Abs(min_val))
                                real_start = pos_max;
                            else real_start = pos_min;
                            //checks whether refractory period is in window if not 
                            if (real_start + refractory_per > pos_min && real_start + refractory_per < samples)
                            {
                                upcomingTime = real_start + refractory_per;
                            }
                            else
                            {
                                upcomingTime = pos_min + 1;
                            }
                            // Stored 1-based in the next free slot; spikes counts the slots
                            // filled.
                            spike_times[spikes] = real_start + 1;
                            spikes++;
                        }

                    }
                }
                stream_writer1.WriteLine((int)samples);
                spike_times = clss.nonzeros(spike_times);
                // The count line is the length of the nonzeros result, not the spikes counter.
                stream_writer1.WriteLine(spike_times.Length);
                for (int k = 0; k < spike_times.Length; k++)
                {
                    stream_writer1.WriteLine(spike_times[k]);
                }
                stream_writer1.WriteLine(0);
            } else {
                    // An unused channel gets the three lines samples, 0, 0.
                    stream_writer1.WriteLine((int)samples);
                    stream_writer1.WriteLine(0);
                    stream_writer1.WriteLine(0);
                   }

            // Progress is reported here before the writer is disposed, so a channel counts as done
            // while its last lines are still buffered.
            lock (this) {
                elec++;
                curr_percentage = (int)(1.0d * elec / (channels ) * 100.0);
                updateProgressbar(curr_percentage, progressBarSpikeDet);
            }
            
            stream_writer1.Dispose();
            FileWritee.Close();
       }

        //SINGLE APS DYNAMIC THRESH
        private void sDDT_APS(int cyc, int end_cyc, double[] channel_data, int channel, double threshold, double mean, int stop, int samples_per_win, int samples, string address, int tot_channels, ref int step)
        {
            // One cycle of the APS bin detector: channel_data holds this cycle's samples, and
            // sDDT's window rule is applied with a single threshold value. Positions are offset by
            // cyc * samples to count from the start of the whole recording. The last cycle writes
            // the closing 0 and patches the header with samples * (end_cyc + 1) and the summed
            // spike_counts[channel].
            int curr_percentage = 0;
            double min = 0;
            double max1 = 0;
            int imin1 = 0;
            int imax1 = 0;
            double diff = 0;
            // Samples equal to -mean are left out of the extremes, in place of the zero check used
            // in sDDT.
            double offset = -mean;
            // The file name always uses channel + 1; APS files never take MEAMCS labels.
            string ch_addr = address + "\\Ch_" + (channel+1).ToString() + ".bin";


            // Append keeps the earlier cycles' bytes, and the offset-0 patch on the last cycle
            // assumes the file was absent or empty before cycle 0.
            FileStream FileWritee = new FileStream(ch_addr, FileMode.Append);
            BinaryWriter binary_writer = new BinaryWriter(FileWritee);
            // Only cycle 0 writes the header: the total sample count of all cycles and a count
            // placeholder.
            if (cyc == 0)
            {
                //No of samples per channel
                binary_writer.Write(samples * (end_cyc + 1));
                //sample #of first spike=0
                binary_writer.Write(0);
    
            }
            int spikess = 0;
            double value2test = 0;
            if (threshold != 0)
            {
                max1 = channel_data[0];
                min = max1;
                imin1 = 0;
                imax1 = 0;
                diff = 0;
                //computes all peaks within bins/windows of samples
                for (int t = 0; t < stop; t++)
                {
                    value2test = channel_data[t];
                    //check to delete constant lines in cell culture
                    if (value2test != offset)
                    {
                        if (value2test > max1)
                        {
                            max1 = value2test;
                            imax1 = t;
                        }
                        if (value2test < min)
                        {
                            min = value2test;
                            imin1 = t;
                        }
                    }
                    //checks whether the window has ended
                    if ((t + 1) % samples_per_win == 0)
                    {
                        diff = max1 - min;
                        //check whether peaks are stronger than threshold
                        if (diff > threshold)
                        {
                            // Cycle 2 of 1000-sample cycles with its maximum at 49 writes 2 * 1000
                            // + 49 + 1 = 2050.
                            if (Math.Abs(max1) > Math.Abs(min))
                                binary_writer.Write(cyc * samples + imax1 + 1);
                            else binary_writer.Write(cyc * samples + imin1 + 1);
                            spikess++;
                        }
                        //reset to next bin
                        max1 = channel_data[t + 1];
                        min = max1;
                        imin1 = t + 1;
                        imax1 = t + 1;
                    }
   
                }
                // spike_counts[channel] sums over cycles, so it must be 0 before cycle 0, and one
                // channel's cycles must run in order.
                spike_counts[channel] = spike_counts[channel] + spikess;
            }
            //preparation of spike_time file
            if (cyc == end_cyc)
            {
                // On the last cycle the closing 0 is written, then the file is closed and reopened
                // without truncation so the first 8 bytes can be overwritten in place.
                binary_writer.Write(0);
                binary_writer.Dispose();
                FileWritee.Close();
                //Opens the file again with total samples from fist file writeout
                FileStream FileWrite1 = new FileStream(ch_addr, FileMode.Open);
                BinaryWriter binary_writer1 = new BinaryWriter(FileWrite1);
                binary_writer1.BaseStream.Seek(0, SeekOrigin.Begin);
                //writes total number of samples of data and #spikes  according to bin_detection
                binary_writer1.Write(samples * (end_cyc + 1));
                // The count over all cycles replaces the placeholder written on cycle 0.
                binary_writer1.Write(spike_counts[channel]);
                binary_writer1.Dispose();
                FileWrite1.Close();
            }
            else
            {
                binary_writer.Dispose();
                FileWritee.Close();
            }

            lock (this) {
                step++;
                // Progress counts channel-cycle calls: step 60 out of tot_channels * cycles_comput
                // = 240 shows 25.
                curr_percentage = (int)(1.0D * step / ((double)(tot_channels )*(cycles_comput)) * 100);
                updateProgressbar(curr_percentage, progressBarSpikeDet);
            }
            
        }
        /// <summary>
        /// Text version of sDDT_APS: each cycle's positions, offset by samples * cyc, are appended
        /// one per line. Cycle 0 first writes the total sample count and the padded running count.
        /// The last cycle appends 0 and overwrites those two lines with the final count.
        /// </summary>
        private void sDDT_APS_text(int cyc, int end_cyc, double[] channel_data, int channel, double threshold, double mean, int stop, int window_samples, long samples,string address, int tot_channels ,ref int step)
        {
            int curr_percentage = 0;
            LibraryRalmetec.add_on_function clss = new LibraryRalmetec.add_on_function();
            double c0_max = 0;
            double c0_min = 0;

            int c0_imax = 0;
            int c0_imin = 0;
            // Positions are long because samples, and so samples * cyc, is long here.
            long[] spike_times = new long[] { };
            double c0_diffmax_min = 0;
            // Samples equal to -mean are skipped when updating the window's extremes.
            double offset = -mean;
            string ch_addr = address + "\\Ch_" + (channel+1).ToString() + ".txt";

            FileStream FileWritee = new FileStream(ch_addr, FileMode.Append);
            StreamWriter stream_writer1 = new StreamWriter(FileWritee);

            if (threshold != 0)
            {
                double val = 0;
                // One slot per window of this cycle's samples.
                spike_times = new long[samples / window_samples];
                int sint = 0;
                c0_max = channel_data[0];
                c0_min = c0_max;
                c0_imax = 0;
                c0_imin = 0;
                c0_diffmax_min = 0;
                val = 0;
                //computes all peaks within bins/windows of samples
                for (int t = 0; t < stop; t++)
                {
                    val = channel_data[t];
                    if (val != offset)
                    {
                        if (val > c0_max)
                        {
                            c0_max = val;
                            c0_imax = t;
                        }
                        if (val < c0_min)
                        {
                            c0_min = val;
                            c0_imin = t;
                        }

                    }
                    //checks whether the window has ended
                    if ((t + 1) % window_samples == 0)
                    {
                        c0_diffmax_min = c0_max - c0_min;
                         //check whether peaks are stronger than threshold
                        if (c0_diffmax_min > threshold)
                        {
                            if (Math.Abs(c0_max) > Math.Abs(c0_min))
                                spike_times[sint] = samples * cyc + c0_imax + 1;
                            else spike_times[sint] = samples * cyc + c0_imin + 1;
                            sint++;
                        }
                        //reset to next bin
                        c0_max = channel_data[t + 1];
                        c0_min = c0_max;
                        c0_imin = t + 1;
                        c0_imax = t + 1;
                    }

                }
                //writes that the channel's reading is not NULL nor 0
                
                spike_times = clss.nonzeros(spike_times);
                 // Adds this cycle's sint to the channel's running total.
                 spike_counts[channel] = spike_counts[channel] + sint;
                // The text header is written on cycle 0 with the count known so far, padded to
                // 10 characters, room for any int; the last cycle rewrites the first lines from
                // the start of the file.
                if (cyc == 0)
                {
                    // The total is computed in long and cast to int for the line.
                    stream_writer1.WriteLine((int)(samples * (end_cyc + 1)));
                    stream_writer1.WriteLine(spike_counts[channel].ToString().PadLeft(10));
                }
                    
                 // Prints the first sint entries of the nonzeros result.
                 for (int k = 0; k < sint; k++)
                        stream_writer1.WriteLine(spike_times[k]);
            }
            
                if (cyc == end_cyc)
                {
                    // The closing 0 is appended only on the last cycle.
                    stream_writer1.WriteLine(0);
                    stream_writer1.Dispose();
                    stream_writer1.Close();
                    // FileMode.Open keeps the file's length, so only the bytes of the two header
                    // lines change.
                    FileWritee = new FileStream(ch_addr, FileMode.Open);
                    StreamWriter stream_writer2 = new StreamWriter(FileWritee);
                    // Both writers use StreamWriter's default encoding, so the rewritten lines
                    // take the same bytes as the originals.
                    stream_writer2.BaseStream.Seek(0, SeekOrigin.Begin);
                    // Rewriting text in place overwrites bytes, so the new lines must not be
                    // longer than the ones written at cycle 0: the count is padded the same way.
                    stream_writer2.WriteLine((int)(samples * (end_cyc + 1)));
                    stream_writer2.WriteLine(spike_counts[channel].ToString().PadLeft(10));
                    stream_writer2.Dispose();
                    stream_writer2.Close();
                }
                else
                {
                    stream_writer1.Dispose();
                    FileWritee.Close();
                }

                // Same step count as sDDT_APS: one step per channel per cycle.
                lock (this) {
                    step++;
                    curr_percentage = (int)(1.0D * step / (tot_channels * cycles_comput) * 100);
                    updateProgressbar(curr_percentage, progressBarSpikeDet);
                }
        }

        //APS THRESHOLD, PEAK DETECTION, BIN
        private void pTSD_APS(int cyc, int end_cyc, double[] channel_data, int ch, double threshold, double mean, int samples, string address, int channels, ref int elec, int overlap, int peak_duration, int refractory_per)
        {
            // One cycle of the APS peak detector, using pTSD's candidate, partner, threshold and
            // refractory rules on this cycle's samples. Zero samples are skipped one by one
            // instead of stopping a candidate, and the neighbours are the nearest nonzero samples.
            // Positions gain cycle_offset, and the file is appended and patched across cycles like
            // sDDT_APS. upcomingTime is local, so a refractory period never carries into the next
            // cycle.
            int curr_percentage = 0;
            string ch_file_address = address + "\\Ch_" + (ch + 1).ToString() + ".bin";
            FileStream FileWritee = new FileStream(ch_file_address, FileMode.Append);
            BinaryWriter binary_writer = new BinaryWriter(FileWritee);
            // Zero marks bad samples; they are never candidates and are ignored in every partner
            // search.
            double bad_value = 0;           //value identifying the bad lines
            // Cycle 3 of 2000-sample cycles adds 6000 to every position.
            int cycle_offset = samples * cyc;
            if (cyc == 0)
            {
                //No of samples per channel
                binary_writer.Write(samples * (end_cyc + 1));
                //sample #of first spike=0
                binary_writer.Write(0);
            }

            if (threshold != 0)
            {
                //arranges vectors and vars for computations
                int pos_max = 0;
                double max_val = 0;         //machimum signal value
                int pos_min = 0;
                double min_val = 0;         //minimum signal value
                long curr_peak_duration_v = 0;
                int real_start = 0;
                int spikes = 0;
                double upcomingTime = 0;
                double current_val = 0;
                double now = 0;
                double before = 0;
                double next = 0;
                int neighbour = 0;
                int strt = 0;
                for (strt = 1; strt < samples - 1; strt++)
                {
                    //skipping positions inside refractory periods
                    if (strt < upcomingTime) continue;

                    current_val = channel_data[strt];
                    now = Math.Abs(channel_data[strt]);
                    // A zero candidate is skipped, but unlike pTSD a zero neighbour does not stop
                    // the candidate.
                    if (current_val == bad_value) continue;

                    //takes the nearest valid samples before and after
                    neighbour = strt - 1;
                    // Walks back past zeros to the nearest nonzero sample, stopping at index 1:
                    // zeros at 9 and 8 with 5 at 7 give before = 5 for strt 10. If every one of
                    // them is zero, before stays 0 and any nonzero candidate beats it.
                    while (channel_data[neighbour] == bad_value && neighbour > 1)
                        neighbour--;
                    before = Math.Abs(channel_data[neighbour]);
                    neighbour = strt + 1;
                    // Walks forward the same way, stopping at samples - 1.
                    while (channel_data[neighbour] == bad_value && neighbour < samples - 1)
                        neighbour++;
                    next = Math.Abs(channel_data[neighbour]);

                    //detects if current sample is the maximum among its neighbours
                    if (now > before && now >= next)
                    {
                        pos_max = strt;
                        max_val = current_val;

                        if (strt + peak_duration < samples)
                            curr_peak_duration_v = peak_duration;
                        else curr_peak_duration_v = samples - strt - 1;

                        pos_min = strt + 1;
                        min_val = max_val;
                        //check whether max_value is positive -> searches for negative first
                        if (max_val > 0)
                        {
                            for (int dt = strt + 1; dt <= strt + curr_peak_duration_v; dt++)
                            {
                                now = channel_data[dt];
                                // Zero samples are ignored in the search, so a gap can never
                                // become the partner or the new top.
                                if (now != bad_value && now < min_val)
                                {
                                    pos_min = dt;
                                    min_val = now;
                                }
                            }
                            for (int dt = strt + 1; dt < pos_min; dt++)
                            {
                                now = channel_data[dt];
                                if (now != bad_value && now > max_val)
                                {
                                    pos_max = dt;
                                    max_val = now;
                                }
                            }
                            if (pos_min == strt + curr_peak_duration_v && (strt + curr_peak_duration_v + overlap) < samples)
                            {
                                for (int dt = pos_min + 1; dt <= strt + curr_peak_duration_v + overlap; dt++)
                                {
                                    now = channel_data[dt];
                                    if (now != bad_value && now < min_val)
                                    {
                                        pos_min = dt;
                                        min_val = now;
                                    }
                                }
                            }
                        }
                        else
                        {   //negative first, finds maximum..
                            for (int dt = strt + 1; dt <= strt + curr_peak_duration_v; dt++)
                            {
                                now = channel_data[dt];
                                if (now != bad_value && now > min_val)
                                {
                                    pos_min = dt;
                                    min_val = now;
                                }
                            }
                            for (int dt = strt + 1; dt < pos_min; dt++)
                            {
                                now = channel_data[dt];
                                if (now != bad_value && now < max_val)
                                {
                                    pos_max = dt;
                                    max_val = now;
                                }
                            }
                            if (pos_min == strt + curr_peak_duration_v && (strt + curr_peak_duration_v + overlap) < samples)
                            {
                                for (int dt = pos_min + 1; dt <= strt + curr_peak_duration_v + overlap; dt++)
                                {
                                    now = channel_data[dt];
                                    if (now != bad_value && now > min_val)
                                    {
                                        pos_min = dt;
                                        min_val = now;
                                    }
                                }
                            }
                        }
                        //searches if delta is stronger than threshold
                        if (Math.Abs(max_val - min_val) >= threshold)
                        {
                            //checks which one is earlier
                            if (Math.Abs(max_val) > Math.Abs(min_val))
                                real_start = pos_max;
                            else real_start = pos_min;
                            //checks whether refractory period is in window if not 
                            if (real_start + refractory_per > pos_min && real_start + refractory_per < samples)
                            {
                                upcomingTime = real_start + refractory_per;
                            }
                            else
                            {
                                upcomingTime = pos_min + 1;
                            }
                            // The position in the whole recording, 1-based.
                            binary_writer.Write(real_start + cycle_offset + 1);
                            spikes++;
                        }
                    }
                }
                // A running total over cycles, read back by the header patch on the last cycle.
                spike_counts[ch] = spike_counts[ch] + spikes;
            }
            //preparation of spike_time file
            if (cyc == end_cyc)
            {
                // On the last cycle it writes the closing 0, closes the file, reopens it without
                // truncation and overwrites the 8 header bytes.
                binary_writer.Write(0);
                binary_writer.Dispose();
                binary_writer.Close();
                //Opens the file again to write total samples and #spikes
                FileWritee = new FileStream(ch_file_address, FileMode.Open);
                BinaryWriter binary_writer1 = new BinaryWriter(FileWritee);
                binary_writer1.Seek(0, SeekOrigin.Begin);
                binary_writer1.Write(samples * (end_cyc + 1));
                binary_writer1.Write(spike_counts[ch]);
                binary_writer1.Dispose();
                binary_writer1.Close();
            }
            else
            {
                binary_writer.Dispose();
                FileWritee.Close();
            }

            lock (this) {
                elec++;
                // The percentage is taken over all channel-cycle calls, as in sDDT_APS.
                curr_percentage = (int)(1.0d * elec / (channels * cycles_comput) * 100.0);
                updateProgressbar(curr_percentage, progressBarSpikeDet);
            }
        }
        #endregion
 



    }
}
