/*
 * Detects spikes in one cycle of a channel's samples and appends their times to a text file for
 * that channel. It also reads one cycle of raw 16-bit samples from an HDF5 dataset, builds channel
 * file names, enables or disables the form's controls, and handles the plot colour and line-width
 * menus. The spike detector is called once per channel per cycle: cycle 0 writes the file header,
 * later cycles append to it, and the last cycle ends the list and rewrites the header with the
 * running total kept in spike_counts. A shared electrode counter, passed by reference, drives the
 * spike-detection progress bar. Each plot menu handler restyles the first series of chart1 and
 * raster, stores the choice in chart_color or chart_line, and leaves exactly one item of its menu
 * checked.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using HDF5DotNet;
using LibraryRalmetec;
using Control = System.Windows.Forms.Control;




namespace ToolConnect
{
    public partial class RawData : Form
    {
        /// <summary>
        /// A sample equal to -mean counts as blank and is skipped, both as a candidate peak and
        /// during every neighbour and window search. The cycle index cyc puts spike times on a
        /// global scale, and elec is a counter shared by all calls. When threshold is 0, nothing is
        /// detected, but the file is still opened and the last cycle still writes its closing
        /// lines.
        /// </summary>
        private void pTSD_APS_text(int cyc, int end_cyc, double[] channel_data, int ch, double threshold, double mean,
            int samples, string address, int channels, ref int elec, int overlap, int peak_duration, int refractory_per)

        {
            int i = 0;
            add_on_function af = new add_on_function();

            // Files are numbered from 1, so channel index 0 writes Ch_1.txt in the folder given by
            // address.
            string path = address + "\\Ch_" + (ch + 1).ToString() + ".txt";
            double[] spike_times;
            // This is the number of samples in all earlier cycles, so cycle 2 of 1000-sample
            // cycles starts at 2000.
            int offset = samples * cyc;

            // Append mode creates the file on the first call and adds each later cycle after the
            // earlier ones. Calls for one channel must therefore come in cycle order, starting at
            // 0.
            FileStream f1 = new FileStream(path, FileMode.Append);
            System.IO.StreamWriter file = new System.IO.StreamWriter(f1);

            if (threshold != 0)
            {
                // Each spike moves detection on past its partner, at least two samples, so a
                // cycle holds at most samples / 2 spikes.
                spike_times = new double[samples / 2];
                int maxind = 0;
                double maxvalue = 0;
                int minind = 0;
                double minvalue = 0;
                long len_sel = 0;
                int warp_ind = 0;
                int samp_to_skip = 0;
                double maxtime = 0; double mintime;
                int count_sp = 0;
                int s = 0;
                int jj = 0;
                double mean_shifted = -mean;


                // The scan starts at 1 and stops before samples - 1, so each candidate has a
                // sample on each side to compare with.
                s = 1;
                while (s < (samples - 1))
                {
                    // samp_to_skip is 0 until the first spike. After that it holds the first index
                    // allowed to start a new spike, so samples inside a detected spike and its
                    // refractory period are not tested again.
                    if (!(s < samp_to_skip))
                    {
            
                        // Until the peak test below, maxtime and mintime hold sample values (the
                        // candidate and then its right and left neighbours), not times.
                        maxtime = channel_data[s];
                        if (maxtime != mean_shifted)
                        {
                            maxvalue = Math.Abs(maxtime);

                            // Walks left past blank samples to the nearest real neighbour. It
                            // stops at index 1, so if every earlier sample is blank, the value at
                            // index 1 is used.
                            jj = s - 1;

                            while ((channel_data[jj] == mean_shifted) && (jj > 1))
                            {
                                jj--;
                            }
                            mintime = channel_data[jj];

                            // Same walk to the right, capped at index samples - 1.
                            jj = s + 1;

                            while ((channel_data[jj] == mean_shifted) && (jj < (samples - 1)))
                            {
                                jj++;
                            }
                            maxtime = channel_data[jj];


                            //MAXIMUM
                            if ((maxvalue > Math.Abs(mintime)) && (maxvalue >= Math.Abs(maxtime)))
                            {
                                // Reached when the magnitude at s is strictly above the left
                                // neighbour's and at least the right neighbour's. On a flat top of
                                // equal magnitudes, only the first sample qualifies. From here
                                // maxind and maxvalue track the peak, and minind and minvalue
                                // track the opposite extreme.
                                maxind = s;
                                maxvalue = channel_data[s];

                                // The window covers the peak_duration samples after s, clipped at
                                // the end of the cycle. For example, with samples = 1000, s = 990
                                // and peak_duration = 20, len_sel becomes 9 and the window is
                                // 991..999.
                                if ((s + peak_duration) < samples)
                                {
                                    len_sel = peak_duration;

                                }
                                else
                                {
                                    len_sel = (samples - s - 1);
                                }

                                // The opposite extreme starts at the peak value, so any window
                                // sample beyond it in the other direction replaces it. If none
                                // does, minind stays at s + 1.
                                minind = s + 1;
                                minvalue = maxvalue;

                                // Positive peak: search the window for the lowest real sample.
                                if (maxvalue > 0)
                                {
                                    for (int kk = s + 1; kk <= (s + len_sel); kk++)
                                    {
                                        if ((channel_data[kk] != mean_shifted) && (channel_data[kk] < minvalue))
                                        {
                                            minind = kk;
                                            minvalue = channel_data[kk];
                                        }

                                    }

                                    // Among the samples before the trough, a higher one takes over
                                    // as the peak, so the peak ends up at the highest sample that
                                    // precedes the trough.
                                    for (int m = (s + 1); m < minind; m++)
                                    {
                                        if ((channel_data[m] != mean_shifted) && channel_data[m] > maxvalue)
                                        {
                                            maxind = m;
                                            maxvalue = channel_data[m];
                                        }

                                    }

                                    // If the trough falls on the last window sample, the fall may
                                    // still continue, so the search goes on for overlap more
                                    // samples when they fit in the cycle. For example, s = 100,
                                    // peak_duration = 20 and overlap = 10, with the trough at 120,
                                    // scans 121..130.
                                    if ((minind == (s + len_sel)) && ((s + len_sel + overlap) < samples))
                                    {
                                        for (int mm = (minind + 1); mm <= (s + len_sel + overlap); mm++)
                                        {
                                            if ((channel_data[mm] != mean_shifted) && channel_data[mm] < minvalue)
                                            {
                                                minind = mm;
                                                minvalue = channel_data[mm];
                                            }

                                        }
                                    }

                                }
                                else
                                {
                                    // Negative peak: the same three steps mirrored. It looks for
                                    // the highest sample in the window, then a deeper trough
                                    // before it, then extends past a maximum sitting on the window
                                    // edge.
                                    for (int kk = s + 1; kk <= (s + len_sel); kk++)
                                    {
                                        if ((channel_data[kk] != mean_shifted) && channel_data[kk] > minvalue)
                                        {
                                            minind = kk;
                                            minvalue = channel_data[kk];
                                        }

                                    }

                                    for (int m = (s + 1); m < minind; m++)
                                    {
                                        if ((channel_data[m] != mean_shifted) && channel_data[m] < maxvalue)
                                        {
                                            maxind = m;
                                            maxvalue = channel_data[m];
                                        }

                                    }
                                    if ((minind == (s + len_sel)) && ((s + len_sel + overlap) < samples))
                                    {
                                        for (int mm = (minind + 1); mm <= (s + len_sel + overlap); mm++)
                                        {
                                            if ((channel_data[mm] != mean_shifted) && channel_data[mm] > minvalue)
                                            {
                                                minind = mm;
                                                minvalue = channel_data[mm];
                                            }

                                        }
                                    }
                                }
                                // A spike needs the peak-to-peak difference to reach threshold.
                                // For example, a peak of 40 and a trough of -35 give 75, which is
                                // accepted for any threshold up to 75.
                                if ((Math.Abs(maxvalue - minvalue)) >= threshold)
                                {
                                    // The spike is timed at whichever extreme has the larger
                                    // magnitude; on a tie, minind is used.
                                    if (Math.Abs(maxvalue) > Math.Abs(minvalue))
                                    {
                                        warp_ind = maxind;
                                    }
                                    else
                                    { warp_ind = minind; }

                                    // Detection resumes after the refractory period if that ends
                                    // past minind and inside the cycle; otherwise it resumes just
                                    // after minind. For example, warp_ind 105, refractory_per 50
                                    // and minind 112 give 155.
                                    if (((warp_ind + refractory_per) > minind) && ((warp_ind + refractory_per) < samples))
                                    {
                                        samp_to_skip = (warp_ind + refractory_per);
                                    }
                                    else
                                    { samp_to_skip = (minind + 1); }

                                    // Times are stored 1-based on the global scale: warp_ind 105
                                    // in cycle 2 of 1000-sample cycles is written as 2106. Each
                                    // new s is at least samp_to_skip, which is past the previous
                                    // spike, so times within a cycle ascend.
                                    spike_times[count_sp] = (offset + (warp_ind + 1));

                                    count_sp = count_sp + 1;
                                }


                            }

                        }

                    }
                    s = s + 1;

                }

                // spike_counts holds a running total across cycles, so the header written on cycle
                // 0 shows only the first cycle's count until the last cycle rewrites it.
                spike_counts[ch] = spike_counts[ch] + count_sp;

                // Unfilled slots keep the array default of 0, while every stored time is at least
                // 1, so a zero marks an unused slot.
                spike_times = af.nonzeros(spike_times);

                // Header is two lines, total samples then spike count; e.g. 3 cycles of 1000
                // samples give 3000. The count is padded to 10 characters, room for any int, so
                // the final count rewritten in place at the last cycle fits the same line.
                if (cyc == 0)
                {
                    file.WriteLine((samples * (end_cyc + 1)));
                    file.WriteLine(spike_counts[ch].ToString().PadLeft(10));

                }

                // One time per line, written in the order found.
                for (int w = 0; w < spike_times.Length; w++)
                {
                    file.WriteLine(spike_times[w]);
                }
            }
            // The last cycle ends the list with a 0 line, then reopens the file and writes the
            // header again at offset 0 with the final count, padded as on cycle 0. This
            // overwrites the bytes at the start and inserts nothing.
            if (cyc == end_cyc)
            {
                file.WriteLine(0);
                file.Dispose();
                file.Close();


                // A stream opened in Append mode cannot seek back before the data it appended. The
                // file is therefore reopened with FileMode.Open so that Seek(0) can reach the
                // header.
                f1 = new FileStream(path, FileMode.Open);
                System.IO.StreamWriter file2 = new System.IO.StreamWriter(f1);
                file2.BaseStream.Seek(0, System.IO.SeekOrigin.Begin);
                // The total matches the one written on cycle 0 because it depends only on samples
                // and end_cyc.
                file2.WriteLine((samples * (end_cyc + 1)));
                file2.WriteLine(spike_counts[ch].ToString().PadLeft(10));
                file2.Dispose();
                file2.Close();
            }
            else
            {
                file.Dispose();
                f1.Close();
            }


            // elec counts finished channel-cycles across all calls, and the lock keeps increments
            // from overlapping if calls run on several threads. Progress is elec out of channels *
            // cycles_comput, truncated: 150 of 60 channels * 5 cycles gives 50.
            lock (this)
            {
                elec = elec + 1;
                i = (int)(((double)elec / (channels * cycles_comput)) * 100);
                updateProgressbar(i, progressBarSpikeDet);
            }

        }

        
        /// <summary>
        /// Keeps everything up to and including the last underscore of the first name as a prefix.
        /// For APS, it appends the 0-based position plus 1, so rec_1.txt with position 4 gives
        /// rec_5.txt. Otherwise the number comes from MEAMCS at that position. A first name with no
        /// underscore gives an empty prefix, and an empty array throws.
        /// </summary>
        private string getSelectedChannelFileName(string[] allFilesNames, int selectedElPosition, bool isBinaryFiles)
        {
            string fileName = "";
            string extension = isBinaryFiles ? ".bin" : ".txt";

            // pad i (numero pad originale) numero pad i-esima posizione selezionata
            string intro_filename = allFilesNames[0].Substring(0, allFilesNames[0].LastIndexOf("_") + 1);
            
            if (system_format == "APS")
            {
                fileName = intro_filename + (selectedElPosition + 1).ToString() + extension;
            }
            else
            {
                //MCS
                fileName = intro_filename + MEAMCS[selectedElPosition].ToString() + extension;
            }

            return fileName;
        }

        /// <summary>
        /// Reads cycle cyc from the Raw dataset in group /3BData of the file named by
        /// namefile_check, opening and closing the file on every call. The ds argument is replaced
        /// by the dataset opened here; since it is passed by value, the caller's handle is
        /// untouched. Values are read as unsigned 16-bit little-endian into a new data_array_raw.
        /// </summary>
        private void read_dataset_APS(H5DataSetId ds, string raw_dataset_name, ref ushort[] data_array_raw,
            int samp_step, long samp_offset, long channels, int cyc)
        {
            H5FileId file = H5F.open(namefile_check, H5F.OpenMode.ACC_RDONLY);

            H5GroupId group = H5G.open(file, "/3BData/");
            H5DataSetId dss = H5D.open(group, "Raw");
            ds = dss;

            H5DataSpaceId space = H5D.getSpace(ds);
            long[] n = H5S.getSimpleExtentDims(space);

            // Two-dimensional dataset: dimension 0 starts at samp_offset * cyc, and dimension 1
            // starts at 0 and is read whole. The channels argument is not used here. For example,
            // samp_offset = samp_step = 10000 and cyc = 2 read rows 20000..29999.
            if (n.Length > 1)
            {
                long[] offset = new long[n.Length];
                offset[0] = samp_offset * cyc;

                long[] offset_out = new long[n.Length];
                offset_out[0] = 0;

                long[] count_tmp = new long[n.Length];
                count_tmp[0] = samp_step;
                count_tmp[1] = n[1];

                // The memory space has 100 spare rows, but only its first samp_step rows are
                // selected. That selection is exactly the size of data_array_raw.
                long[] dims_tmp = new long[n.Length];
                dims_tmp[0] = samp_step + 100;
                dims_tmp[1] = n[1];

                H5DataSpaceId memspace = H5S.create_simple(2, dims_tmp);
                H5S.selectHyperslab(space, H5S.SelectOperator.SET, offset, count_tmp);
                H5S.selectHyperslab(memspace, H5S.SelectOperator.SET, offset_out, count_tmp);

                data_array_raw = new ushort[samp_step * n[1]];

                H5DataTypeId tipo = new H5DataTypeId(H5T.H5Type.STD_U16LE);
                H5D.read(ds, tipo, memspace, space, new H5PropertyListId(H5P.Template.DEFAULT), new H5Array<System.UInt16>(data_array_raw));
                H5S.close(memspace);
            }
            else
            {
                // One-dimensional dataset: offsets and counts are scaled by channels. For example,
                // samp_offset 10000, channels 4096 and cyc 2 start at element 81,920,000 and read
                // samp_step * 4096 values.
                long[] offset = new long[1];
                offset[0] = samp_offset * channels * cyc;

                long[] offset_out = new long[1];
                offset_out[0] = 0;

                long[] count_tmp = new long[1];
                count_tmp[0] = samp_step * channels;

                long[] dims_tmp = new long[1];
                dims_tmp[0] = (samp_step * channels) + 100;

                H5DataSpaceId memspace = H5S.create_simple(1, dims_tmp);
                H5S.selectHyperslab(space, H5S.SelectOperator.SET, offset, count_tmp);
                H5S.selectHyperslab(memspace, H5S.SelectOperator.SET, offset_out, count_tmp);

                data_array_raw = new ushort[samp_step * channels];

                H5DataTypeId tipo = new H5DataTypeId(H5T.H5Type.STD_U16LE);
                H5D.read(ds, tipo, memspace, space, new H5PropertyListId(H5P.Template.DEFAULT), new H5Array<System.UInt16>(data_array_raw));
                H5S.close(memspace);
            }

            // Handles are closed in the reverse order they were opened; memspace was already
            // closed inside its branch.
            H5S.close(space);
            H5D.close(ds);
            H5G.close(group);
            H5F.close(file);
        }

        /// <summary>
        /// Callback for HDF5 link iteration. It adds each link name to the ArrayList passed as
        /// param and asks to continue, so afterwards the list holds every visited name. A param of
        /// any other type throws InvalidCastException.
        /// </summary>
        private static H5IterationResult ExploreLinks(H5GroupId id, string objectName, H5LinkInfo info, Object param)
        {
            ((System.Collections.ArrayList)param).Add(objectName);
            return H5IterationResult.CONTINUE;
        }

        /// <summary>
        /// Enables the children before their parent, down the whole control tree.
        /// </summary>
        private void EnableControls(Control con)
        {
            foreach (Control c in con.Controls)
            {
                EnableControls(c);
            }
            con.Enabled = true;
        }
        /// <summary>
        /// Ignores con and disables the whole form, which in Windows Forms blocks input to every
        /// control on it.
        /// </summary>
        private void DisableControls(Control con)
        {
            this.Enabled = false;
        }
        /// <summary>
        /// Disables every control in the tree except those with the five listed names. A disabled
        /// container blocks its children in Windows Forms, so an exempt control stays usable only
        /// if all its containers are exempt too.
        /// </summary>
        private void DisableControlsSpikeDet(Control con)
        {
            foreach (Control c in con.Controls)
            {
                DisableControlsSpikeDet(c);
            }
            if ((con.Name != "RawData_APS") && (con.Name != "button1") && (con.Name != "textBox1") && (con.Name != "textBox2") && (con.Name != "textBox3"))
                con.Enabled = false;
        }


        /// <summary>
        /// Each chart is restyled only when it exists, is visible and has a series, and only its
        /// first series changes. chart_color is set either way, and the other colour items are
        /// unchecked so that exactly one stays checked.
        /// </summary>
        private void blueToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (chart1 != null)
            {
                if (chart1.Visible)
                {
                    if (chart1.Series.Count > 0)
                        chart1.Series[0].Color = Color.Blue;
                }
            }
            if (raster != null)
            {
                if (raster.Visible)
                {
                    if (raster.Series.Count > 0)
                        raster.Series[0].Color = Color.Blue;
                }
            }

            chart_color = Color.Blue;
            blueToolStripMenuItem1.Checked = true;
            redToolStripMenuItem1.Checked = false;
            blackToolStripMenuItem1.Checked = false;
            greenToolStripMenuItem1.Checked = false;
            yellowToolStripMenuItem1.Checked = false;
            cyanToolStripMenuItem1.Checked = false;
            greyToolStripMenuItem1.Checked = false;
        }
        /// <summary>
        /// Same pattern as the blue handler, with red.
        /// </summary>
        private void redToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (chart1 != null)
            {
                if (chart1.Visible)
                {
                    if (chart1.Series.Count > 0)
                        chart1.Series[0].Color = Color.Red;
                }
            }
            if (raster != null)
            {
                if (raster.Visible)
                {
                    if (raster.Series.Count > 0)
                        raster.Series[0].Color = Color.Red;
                }
            }

            chart_color = Color.Red;
            blueToolStripMenuItem1.Checked = false;
            redToolStripMenuItem1.Checked = true;
            blackToolStripMenuItem1.Checked = false;
            greenToolStripMenuItem1.Checked = false;
            yellowToolStripMenuItem1.Checked = false;
            cyanToolStripMenuItem1.Checked = false;
            greyToolStripMenuItem1.Checked = false;
        }
        /// <summary>
        /// Same pattern, with black.
        /// </summary>
        private void blackToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (chart1 != null)
            {
                if (chart1.Visible)
                {
                    if (chart1.Series.Count > 0)
                        chart1.Series[0].Color = Color.Black;
                }
            }
            if (raster != null)
            {
                if (raster.Visible)
                {
                    if (raster.Series.Count > 0)
                        raster.Series[0].Color = Color.Black;
                }
            }

            chart_color = Color.Black;
            blueToolStripMenuItem1.Checked = false;
            redToolStripMenuItem1.Checked = false;
            blackToolStripMenuItem1.Checked = true;
            greenToolStripMenuItem1.Checked = false;
            yellowToolStripMenuItem1.Checked = false;
            cyanToolStripMenuItem1.Checked = false;
            greyToolStripMenuItem1.Checked = false;
        }
        /// <summary>
        /// Same pattern, with green.
        /// </summary>
        private void greenToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (chart1 != null)
            {
                if (chart1.Visible)
                {
                    if (chart1.Series.Count > 0)
                        chart1.Series[0].Color = Color.Green;
                }
            }
            if (raster != null)
            {
                if (raster.Visible)
                {
                    if (raster.Series.Count > 0)
                        raster.Series[0].Color = Color.Green;
                }
            }

            chart_color = Color.Green;
            blueToolStripMenuItem1.Checked = false;
            redToolStripMenuItem1.Checked = false;
            blackToolStripMenuItem1.Checked = false;
            greenToolStripMenuItem1.Checked = true;
            yellowToolStripMenuItem1.Checked = false;
            cyanToolStripMenuItem1.Checked = false;
            greyToolStripMenuItem1.Checked = false;
        }
        /// <summary>
        /// Same pattern, with yellow.
        /// </summary>
        private void yellowToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (chart1 != null)
            {
                if (chart1.Visible)
                {
                    if (chart1.Series.Count > 0)
                        chart1.Series[0].Color = Color.Yellow;
                }
            }
            if (raster != null)
            {
                if (raster.Visible)
                {
                    if (raster.Series.Count > 0)
                        raster.Series[0].Color = Color.Yellow;
                }
            }

            chart_color = Color.Yellow;
            blueToolStripMenuItem1.Checked = false;
            redToolStripMenuItem1.Checked = false;
            blackToolStripMenuItem1.Checked = false;
            greenToolStripMenuItem1.Checked = false;
            yellowToolStripMenuItem1.Checked = true;
            cyanToolStripMenuItem1.Checked = false;
            greyToolStripMenuItem1.Checked = false;
        }
        /// <summary>
        /// Same pattern, with Color.Gray for the grey item.
        /// </summary>
        private void greyToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (chart1 != null)
            {
                if (chart1.Visible)
                {
                    if (chart1.Series.Count > 0)
                        chart1.Series[0].Color = Color.Gray;
                }
            }
            if (raster != null)
            {
                if (raster.Visible)
                {
                    if (raster.Series.Count > 0)
                        raster.Series[0].Color = Color.Gray;
                }
            }

            chart_color = Color.Gray;
            blueToolStripMenuItem1.Checked = false;
            redToolStripMenuItem1.Checked = false;
            blackToolStripMenuItem1.Checked = false;
            greenToolStripMenuItem1.Checked = false;
            yellowToolStripMenuItem1.Checked = false;
            cyanToolStripMenuItem1.Checked = false;
            greyToolStripMenuItem1.Checked = true;
        }
        /// <summary>
        /// Same pattern, with cyan.
        /// </summary>
        private void cyanToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (chart1 != null)
            {
                if (chart1.Visible)
                {
                    if (chart1.Series.Count > 0)
                        chart1.Series[0].Color = Color.Cyan;
                }
            }
            if (raster != null)
            {
                if (raster.Visible)
                {
                    if (raster.Series.Count > 0)
                        raster.Series[0].Color = Color.Cyan;
                }
            }


            chart_color = Color.Cyan;
            blueToolStripMenuItem1.Checked = false;
            redToolStripMenuItem1.Checked = false;
            blackToolStripMenuItem1.Checked = false;
            greenToolStripMenuItem1.Checked = false;
            yellowToolStripMenuItem1.Checked = false;
            cyanToolStripMenuItem1.Checked = true;
            greyToolStripMenuItem1.Checked = false;
        }
        /// <summary>
        /// Sets the first series of each visible chart to a 1-pixel line and records 1 in
        /// chart_line. The three width items are kept mutually exclusive.
        /// </summary>
        private void pt1ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (chart1 != null)
            {
                if (chart1.Visible)
                {
                    if (chart1.Series.Count > 0)
                        chart1.Series[0].BorderWidth = 1;
                }
            }
            if (raster != null)
            {
                if (raster.Visible)
                {
                    if (raster.Series.Count > 0)
                        raster.Series[0].BorderWidth = 1;
                }
            }

            chart_line = 1;
            pt1ToolStripMenuItem.Checked = true;
            pt2ToolStripMenuItem.Checked = false;
            pt3ToolStripMenuItem.Checked = false;
        }
        /// <summary>
        /// Same as the 1-pixel handler, with width 2.
        /// </summary>
        private void pt2ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (chart1 != null)
            {
                if (chart1.Visible)
                {
                    if (chart1.Series.Count > 0)
                        chart1.Series[0].BorderWidth = 2;
                }
            }
            if (raster != null)
            {
                if (raster.Visible)
                {
                    if (raster.Series.Count > 0)
                        raster.Series[0].BorderWidth = 2;
                }
            }

            chart_line = 2;
            pt1ToolStripMenuItem.Checked = false;
            pt2ToolStripMenuItem.Checked = true;
            pt3ToolStripMenuItem.Checked = false;
        }
        /// <summary>
        /// Same as the 1-pixel handler, with width 3.
        /// </summary>
        private void pt3ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (chart1 != null)
            {
                if (chart1.Visible)
                {
                    if (chart1.Series.Count > 0)
                        chart1.Series[0].BorderWidth = 3;
                }
            }
            if (raster != null)
            {
                if (raster.Visible)
                {
                    if (raster.Series.Count > 0)
                        raster.Series[0].BorderWidth = 3;
                }
            }

            chart_line = 3;
            pt1ToolStripMenuItem.Checked = false;
            pt2ToolStripMenuItem.Checked = false;
            pt3ToolStripMenuItem.Checked = true;
        }

        /// <summary>
        /// The designer components are disposed only when disposing is true; the call always passes
        /// on to the base Form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
