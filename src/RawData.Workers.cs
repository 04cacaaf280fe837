using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Threading.Tasks;
using System.IO;
using MathNet.Numerics.Statistics; // tutti i metodi di elaborazione statistica
using System.Linq;





namespace ToolConnect
{
    public partial class RawData : Form
    {

        /// <summary>
        /// Runs on a BackgroundWorker thread and fills one folder with spike timestamps. It reads
        /// the sampling rate, empties the output folder, then either hands the whole job to the APS
        /// routine or works on the in-memory traces in data_array_converted. For those traces it
        /// first fills sd_threshold_values with one threshold per channel, using either automatic
        /// windows or a manual interval. It then runs the detector chosen by which_algo on every
        /// channel in parallel, passing that shared threshold array and the output folder.
        /// </summary>
        private void backgroundWorkerSpikeDetection_DoWork(object sender, DoWorkEventArgs e)
        {
            int stop;
            int peak_life_time;
            long channels;

            // Sets the en-US culture on this worker thread so that double.Parse on the text boxes
            // reads a dot as the decimal separator, whatever the machine's regional settings are.
            System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo("en-US");
            System.Threading.Thread.CurrentThread.CurrentCulture = ci;
            // double.Parse throws on text that is not a number, which ends the worker before any
            // file is touched.
            double temp_fs = double.Parse(fsTextBox.Text);
            if (fs != temp_fs)
                fs = temp_fs;
            // The output folder is derived from the data address and the current phase.
            // CreateDirectory does nothing if the folder already exists.
            string address2 = address + "_timestamps" + phase;
            Directory.CreateDirectory(address2);

            // Every file already in the folder is deleted, so timestamps from an earlier run
            // cannot mix with this one.
            string[] files = Directory.GetFiles(address2);
            for (int kk = 0; kk < files.Length; kk++)
            {
                // A file that cannot be deleted is silently kept, and the run goes on.
                try
                {
                    File.Delete(files[kk]);
                }
                catch (Exception)
                {
                }
            }
            // APS recordings are read window by window from the HDF5 file by a separate routine,
            // instead of from data_array_converted.
            if (system_format == "APS")
            {
                backgroundWorkerSpikeDetection_APS_Internal(address2);
            }
            else
            {

                upLabel(progressSpikeDetLabel, true, "threshold computing.....");

               
                updateProgressbar(0, progressBarSpikeDet);

            channels = number_of_channel;
             
                double sd;
                

                
                // Reallocated on every run, so each channel's threshold is rebuilt from scratch.
                // The index is the channel number.
                sd_threshold_values = new double[number_of_channel];


                double[] data = new double[number_samples];

                double thr;
                // Starting ceiling for the per-channel minimum search. When the control test is
                // on, it is replaced by the control text box value.
                double value = 100;

                // On a failed parse TryParse stores 0, so nr_std becomes 0 and every threshold
                // computed below becomes 0.
                double.TryParse(nSDTextBox.Text, out nr_std);
                double.TryParse(winDurationTextBox.Text, out win_duration);

                if (thresh_comput == "auto")
                {
                    if (runControlTestCheckBox.Checked)
                    {                      
                        double.TryParse(controlTestMaxThreshTextbox.Text, out value);
                    }
                    perc = double.Parse(coverageNWinTextBox.Text);
                    // Window count is the covered part of the recording divided by the window
                    // length. Example: 600000 samples at 10000 Hz is 60 s; 10 % coverage gives
                    // Floor(6) = 6 s; 100 ms windows give 6 / 0.1 = 60 windows.
                    nr_windows = (int)(Math.Floor((number_samples / fs) * (perc / 100)) / (win_duration * 0.001));// number of windows

                    // Example: a 100 ms window at 10000 Hz holds 1000 samples. The buffer is
                    // reused for every window of every channel.
                    int samples_per_win = (int)((win_duration / 1000) * fs);
                    double[] sample_value = new double[samples_per_win];

                    int sample_start = 0;
                    int sample_end = 0;
                    // Windows are spread evenly over the whole recording. In the example above,
                    // 600000 / 60 gives a shift of 10000, so the 1000-sample windows start at 0,
                    // 10000, …, 590000.
                    int shift = (int)Math.Round(number_samples / (double)nr_windows);
                    for (int ch = 0; ch < channels; ch++)
                    {
                        data = data_array_converted[ch];

                        thr = value; //inizializzo alto per avere lo spike piu' piccolo
                        int k = 0;
                        // Each window overwrites all samples_per_win slots of sample_value, so no
                        // clearing is needed between windows.
                        for (int window = 0; window < nr_windows; window++)
                        {
                            sample_start = window * shift;
                            sample_end = sample_start + samples_per_win;
                            k = 0;
                            for (int i = sample_start; i < sample_end; i++)
                            {
                                sample_value[k] = data[i] + mean_channels_data[ch];
                                k = k + 1;
                            }

                            sd = Statistics.StandardDeviation(sample_value);//calcolo la dev std
                            // Keeps the smallest nonzero SD over the windows, and windows with SD
                            // 0 are ignored. Example: window SDs 12, 0, 8 leave thr = 8, which
                            // becomes nr_std × 8.
                            if (thr > sd && sd != 0) thr = sd; //salvo il sd minore per la soglia
                        }

                        // If no window produced an SD below the ceiling and the control test is
                        // on, the channel's threshold is set to 0. Example: ceiling 50 and every
                        // window SD ≥ 50 gives 0. Without the control test, the same channel gets
                        // nr_std × ceiling.
                        if (thr >= value && runControlTestCheckBox.Checked == true)
                        {
                            sd_threshold_values[ch] = 0;
                        }
                        else
                        {
                            sd_threshold_values[ch] = nr_std * thr;
                        }


                    }
                }
                else
                {                    
                    // Manual mode takes an interval in seconds and turns it into sample indices.
                    // Example: 2 s to 12 s at 10000 Hz gives 20000 to 120000.
                    int start_samples = 0;
                    long end_samples = number_samples - 10;
                    // A parse failure leaves the defaults in place. If the start parses but the
                    // end does not, the start is taken and the end stays at number_samples - 10.
                    try
                    {
                        start_samples = (int)(double.Parse(threshIntStartTextBox.Text) * fs);
                        end_samples = (int)(double.Parse(threshIntEndTextBox.Text) * fs);
                    }
                    catch { }
                    
                    // Sized for the whole interval, but only nonzero samples are written; it is
                    // cleared for each channel, so the unused tail is 0 and still goes into the SD.
                    double[] values = new double[(end_samples - start_samples)];
                    double appo = 0;                    

                    // Without the control test, each channel gets nr_std times the SD of its
                    // interval. With it, a reference channel's peak decides which channels get 0.
                    if (runControlTestCheckBox.Checked == false)
                    {
                        for (int ch = 0; ch < channels; ch++)
                        {
                            data = data_array_converted[ch];
                            Array.Clear(values, 0, values.Length);

                            for (int i = 0, j = start_samples; j < end_samples; j++)
                            {

                                appo = data[j];
                                if (appo != 0)
                                {
                                    values[i] = data[j];
                                    i++;
                                }
                            }
                            sd = Statistics.StandardDeviation(values);//calcolo la dev std
                            // A zero SD, for example from an all-zero interval, gives a threshold
                            // of 0 instead of nr_std × 0 reached by another path.
                            if (sd != 0) sd_threshold_values[ch] = nr_std * sd; else sd_threshold_values[ch] = 0;
                        }

                    }
                    else
                    {

                        // tollerance uses Parse and throws on bad text. relevance uses TryParse
                        // and falls back to 0, so any single sample beyond the limit then counts
                        // as too many.
                        tollerance = double.Parse(tolleranceTextBox.Text);//percentuale di tolleranza nella ricerca del massimo picco
                        double.TryParse(relevanceTextBox.Text, out relevance);
                        // The reference channel is the one selected in the list, mapped through
                        // multi_index, for MCS60. For every other format it is channel 0.
                        int k_tot = 0;
                        if (system_format == "MCS60")
                        {
                            k_tot = multi_index[Int32.Parse(get_list_value(listBoxChannels))];
                        }

                        data = data_array_converted[k_tot];
                        double max, min;
                        int counts = 0;
                        int ii = 0;

                        // Copies the reference interval as is, zeros included, so Max and Min see
                        // every sample.
                        for (int i = start_samples; i < end_samples; i++)
                        {
                            values[i - start_samples] = data[i];
                        }

                        max = values.Max();//cerco il massimo
                        min = values.Min();//cerco il minimo
                        // Keeps the sample of largest magnitude with its sign. Example: max 60 and
                        // min -90 give max = -90. On equal magnitudes the minimum is taken.
                        if (!(Math.Abs(max) > Math.Abs(min))) max = min; //se il minimo e' piu' ampio lo prendo come massimo


                        counts = 0;
                        ii = 0;
                        // For every channel, the nonzero samples are packed into values and the
                        // samples beyond the tolerance limit are counted in the same pass.
                        for (int j = 0; j < channels; j++)
                        {
                            counts = 0;
                            data = data_array_converted[j];
                            Array.Clear(values, 0, values.Length);
                            ii = 0;
                            double valore = 0;
                            for (int i = start_samples; i < end_samples; i++)
                            {
                                valore = data[i];
                                if (valore != 0)
                                {
                                    values[ii] = valore;
                                    ii = ii + 1;
                                }
                                else { continue; }

                                // Tolerance is a fraction of max. Example: max 80, tollerance 0.1
                                // gives a limit of 88. With a negative max the samples below the
                                // limit count, e.g. max -80 gives -88.
                                if (max >= 0 ? valore > max + tollerance * max : valore < max + tollerance * max) //cerco tutti i punti
                                {
                                    counts = counts + 1;
                                }
                            }
                            // The count is compared with relevance times the full interval length,
                            // not the number of nonzero samples. Example: a 100000-sample interval
                            // with relevance 0.01 sets the threshold to 0 once more than 1000
                            // samples pass the limit.
                            if (counts > relevance * (values.Length))
                            {
                                sd = 0;
                                sd_threshold_values[j] = 0;
                            }
                            else
                            {
                                sd = Statistics.StandardDeviation(values);//calcolo la dev std

                                sd_threshold_values[j] = nr_std * sd;
                            }
                        }
                    }
                }
                // Threshold phase done: the bar is filled, then reset to 0 for the detection
                // phase.
                updateProgressbar(100, progressBarSpikeDet);
                upLabel(progressSpikeDetLabel, true, "spike detection");
                //algoritmo di rilevazione dello spike



                updateProgressbar(0, progressBarSpikeDet);

                // The field this.peak_life_time keeps the value in ms, and the local of the same
                // name holds it in samples, rounded up. Example: 2 ms at 10000 Hz gives 20
                // samples.
                double.TryParse(slidingWinTextBox.Text, out this.peak_life_time);
                peak_life_time = (int)Math.Ceiling((this.peak_life_time * fs) / 1000);
                // stop leaves peak_life_time samples at the end of the trace. It is passed to the
                // SDDT calls but not to the PTSD calls.
                stop = (int)number_samples - peak_life_time;

                int electrode = 0;

                

                // which_algo 1 selects the SDDT detector and 2 the PTSD detector;
                // outputFormatCheckBox checked means text output, otherwise binary.
                if (which_algo == 1)
                {
                    if (outputFormatCheckBox.Checked == false)
                    {                        
                        int step = 0;
                        // One detector call per channel, run concurrently. step is a single local
                        // captured by the lambda, so every call receives a reference to the same
                        // variable.
                        Parallel.For(electrode, (int)channels, (int channel) =>                            
                        {
                            sDDT(data_array_converted[channel], channel, sd_threshold_values, stop, peak_life_time, (int)number_samples, address2, ((int)channels), ref step);
                        });
                    }
                    else
                    {                        
                        int step = 0;
                        Parallel.For(electrode, (int)channels, (int channel) =>                            
                        {
                            sDDT_text(data_array_converted[channel], channel, sd_threshold_values, stop, peak_life_time, (int)number_samples, address2, ((int)channels), ref step);
                        });
                    }
                }
                else if (which_algo == 2)
                {
                    // Failed parses leave overlap and refractory_period at 0.
                    int.TryParse(overlapTextBox.Text, out overlap);

                    double.TryParse(rpTextBox.Text, out refractory_period);

                    // Refractory period in ms, turned into samples and rounded up. Example: 1 ms
                    // at 10000 Hz gives 10 samples.
                    int refractory_periodSample = (int)Math.Ceiling((refractory_period * fs) / 1000);
                    if (outputFormatCheckBox.Checked == false)
                    {
                        int elec = 0;
                        Parallel.For(electrode, (int)channels, (int channel) =>                            
                        {
                            pTSD(data_array_converted[channel], channel, sd_threshold_values, (int)number_samples, address2, ((int)channels), ref elec, overlap, peak_life_time, refractory_periodSample);
                        });
                    }
                    else
                    {
                        int elec = 0;
                        Parallel.For(electrode, (int)channels, (int channel) =>                            
                        {
                            pTSD_text(data_array_converted[channel], channel, sd_threshold_values, (int)number_samples, address2, ((int)channels), ref elec, overlap, peak_life_time, refractory_periodSample);
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Does the whole threshold and detection job for APS recordings straight from the HDF5
        /// "Raw" dataset. Each read through read_dataset_APS fills data_array_raw with samples
        /// interleaved by channel, and each sample is scaled as Moffset + count × ADCcountstoMV. In
        /// auto mode, thresholds are averaged over evenly spread windows, then zeroed for channels
        /// with too many samples above 4000 and, with the control test, for channels above the
        /// ceiling. In manual mode, one interval of at most 15 s is used. Detection then runs in
        /// cycles_comput blocks of samples_step samples, each block read once and handled per
        /// channel in parallel.
        /// </summary>
        private void backgroundWorkerSpikeDetection_APS_Internal(string addressFiles)
        {

            LibraryRalmetec.add_on_function funzione = new LibraryRalmetec.add_on_function();

            upLabel(progressSpikeDetLabel, true, "threshold computing.....");            
            long    channels = number_of_channel;            
            
            sd_threshold_values = new double[number_of_channel];
            spike_counts = new int[number_of_channel];



            // Ceiling for the control test. It falls back to 100 when the text box does not parse.
            double initial_soglia = 100;
            double parse = 0;
            if (runControlTestCheckBox.Checked == true)
            {
                if (double.TryParse(controlTestMaxThreshTextbox.Text, out initial_soglia) == false) initial_soglia = 100;
            }
            // nr_std keeps its previous value when the text box does not parse.
            if (double.TryParse(nSDTextBox.Text, out parse) == true) nr_std = parse;


            int samples_per_win = 0;

            double coverage = 5;
            double windur = double.Parse(winDurationTextBox.Text);
            // Recording length in whole ms. Example: 600000 samples at 10000 Hz is 60000 ms.
            double maxdurationms = (Math.Floor(number_samples / (fs * .001)));

            // A window longer than the recording is cut to the whole recording, and the text box
            // is updated to show it.
            if (maxdurationms <= windur)
            {
                updatetextbox(maxdurationms.ToString(), winDurationTextBox);
                windur = maxdurationms;
            }
            win_duration = windur;

            // Number of non-overlapping windows that fit. Example: 60000 ms / 100 ms = 600.
            int maxwin = (int)Math.Floor(maxdurationms / windur); //numero massimo di finestre possibli
            if (maxwin == 0)
                maxwin = 1; // la prima finestra è in ogni caso == 1

            // In this routine coverage is a count of windows, not a percentage, and it is capped
            // at maxwin.
            coverage = double.Parse(coverageNWinTextBox.Text);

            if (coverage > maxwin)
            {
                updatetextbox(maxwin.ToString(), coverageNWinTextBox);
                coverage = maxwin;
            }

            if (thresh_comput == "auto")
            {
                nr_windows = (int)Math.Floor(coverage);
                // One sample fewer than the window length. Example: 100 ms at 10000 Hz gives 999.
                samples_per_win = (int)(Math.Floor(win_duration * fs * .001)) - 1;
                long window_step = 0;

                //leggo la scala
                HDF5DotNet.H5FileId file2;
                HDF5DotNet.H5GroupId gp2;
                HDF5DotNet.H5DataSetId d2;
                file2 = HDF5DotNet.H5F.open(namefile_check, HDF5DotNet.H5F.OpenMode.ACC_RDONLY);
                gp2 = HDF5DotNet.H5G.open(file2, "/3BData/");
                d2 = HDF5DotNet.H5D.open(gp2, "Raw");
                // read_dataset_APS is handed ds, so it reads from the dataset opened here.
                ds = d2;
                HDF5DotNet.H5DataSpaceId space2;
                space2 = HDF5DotNet.H5D.getSpace(ds);
                long[] dims2 = HDF5DotNet.H5S.getSimpleExtentDims(space2);

                // number_samples and nr_windows are integers, so the division truncates before
                // Floor. Example: 600000 / 7 gives a step of 85714.
                window_step = (long)(Math.Floor((double)(number_samples/nr_windows)));


                int count = 0;
                //векторы для контроля страчующих электродов
                int[] countSaturating = new int[channels];
                for (int ch = 0; ch < channels; ch++)
                {
                    countSaturating[ch] = 0;
                }


                for (int window = 0; window < nr_windows; window++)
                {
                    // Each read overwrites data_array_raw. Parallel.For returns only when every
                    // channel is done, so the next window cannot overwrite samples that are still
                    // being used.
                    read_dataset_APS(ds, raw_dataset_name, ref data_array_raw, samples_per_win, window_step, channels, window);

                    Parallel.For(0, channels, (long ch) =>
                    {

                        double s;
                        int sample_start = 0;
                        int sample_end = samples_per_win;
                        double[] sample_value = new double[samples_per_win];


                        sample_end = sample_start + samples_per_win;

                        for (int i = sample_start; i < sample_end; i++)
                        {
                            // Sample i of channel ch sits at i × channels + ch. Example: with 4096
                            // channels, i = 2 and ch = 5 are at 8197. Each channel has its own
                            // loop iteration, so countSaturating[ch] is never updated by two
                            // threads at once.
                            sample_value[i] = Moffset + data_array_raw[i * channels + ch] * ADCcountstoMV;
                            if (sample_value[i]>4000)
                            {
                                countSaturating[ch]++;
                            }
                        }

                        s = Statistics.StandardDeviation(funzione.nonzeros(sample_value));
                        // Adds nr_std × SD / nr_windows for each window, so the end result is
                        // nr_std times the mean SD, not the minimum used for the other formats.
                        // Example: nr_std 5 and SDs 10 and 14 give 25 + 35 = 60 = 5 × 12. This
                        // relies on the array being fresh from the allocation above.
                        sd_threshold_values[ch] = sd_threshold_values[ch] + nr_std * s / nr_windows;



                    });
                    // Progress is reported once per window. Example: window 3 of 12 gives 25 %.
                    lock (this)
                    {
                        count++;
                        int perc = (int)(((float)count / nr_windows) * 100);
                        //applico la percentuale all barra di stato
                        updateProgressbar(perc, progressBarSpikeDet);
                    }




                }
                HDF5DotNet.H5S.close(space2);
                HDF5DotNet.H5D.close(d2);
                HDF5DotNet.H5G.close(gp2);
                HDF5DotNet.H5F.close(file2);

                // A channel with more than 7 % of its window samples above 4000 gets threshold 0.
                // Example: 5 windows × 999 = 4995 samples, so 350 such samples are enough.
                long totSamples = nr_windows * samples_per_win;
                Parallel.For(0, (int)channels, (int ch) =>
                {
                    if ((double)countSaturating[ch] / totSamples > 0.07)
                    {
                        sd_threshold_values[ch] = 0;
                    }
                });
                                
                if (runControlTestCheckBox.Checked == true)
                {
                    Parallel.For(0, (int)channels, (int ch) =>
                    {
                        double s = sd_threshold_values[ch];
                        // The stored value is nr_std × mean SD, so comparing it with
                        // initial_soglia × nr_std means a mean SD at or above the ceiling gives 0.
                        if (s >= initial_soglia * nr_std)
                        {
                            sd_threshold_values[ch] = 0;
                        }
                    });
                }
            }
            else
            {


                int start_samples = 0;
                long end_samples = number_samples - 10;
                try
                {
                    start_samples = (int)(double.Parse(threshIntStartTextBox.Text) * fs);
                    end_samples = (int)(double.Parse(threshIntEndTextBox.Text) * fs);
                }
                catch { }


                // The interval is rejected when it is longer than 15 s. Example: 0 to 20 s at
                // 20000 Hz is 400000 samples, or 20 s. The return also skips the detection phase
                // below.
                int samp_step = (int)(end_samples - start_samples);
                if (((samp_step)/fs)>15)
                {
                    System.Windows.Forms.MessageBox.Show("Maximum threshold computation interval is 15 [s], please insert a new interval!", "Interval error",
                            System.Windows.Forms.MessageBoxButtons.OK,
                            System.Windows.Forms.MessageBoxIcon.Warning);
                    return;

                }
                   

                read_dataset_APS(ds, raw_dataset_name, ref data_array_raw, samp_step, start_samples, channels, 1);
                updateProgressbar(50, progressBarSpikeDet);
                Parallel.For(0, (int)channels, (int ch) =>
                {
                    // Each channel gets its own buffer, so the parallel iterations share only the
                    // read-only data_array_raw and their own slot of sd_threshold_values.
                    double[] values = new double[(end_samples - start_samples)];

                    double soglia = 0;

                    int ii = 0;    
                    
                    for (int i = 0; i < samp_step; i++)
                    {
                        values[ii] = Moffset + data_array_raw[i * channels + ch] * ADCcountstoMV;
                        ii = ii + 1;
                    }
                    soglia = Statistics.StandardDeviation(funzione.nonzeros(values));//calcolo la dev std

                    sd_threshold_values[ch] = soglia;

                    //faccio un primo controllo sulla soglia corrente in quanto se questa supera di molto il valore di soglia iniziale (ad es. per attivita di rumore a fine EM) non la considero
                    if (runControlTestCheckBox.Checked == true && soglia >= initial_soglia)
                    {
                        sd_threshold_values[ch] = 0;
                    }
                    else
                    {
                        // Below the ceiling, or with the control test off, the threshold is nr_std
                        // times the interval SD.
                        sd_threshold_values[ch] = nr_std * soglia;
                    }


                });
            }
            updateProgressbar(100, progressBarSpikeDet);
            upLabel(progressSpikeDetLabel, true, "Progress Spike Detection");


            // The field peak_life_time holds ms, and peak_life_time_ holds the same span in
            // samples, rounded up.
            if (double.TryParse(slidingWinTextBox.Text, out parse) == true) peak_life_time = parse;
            int peak_life_time_ = (int)Math.Ceiling((peak_life_time * fs) / 1000);

            // stop is measured inside one block of samples_step samples, because each detector
            // call sees only one block.
            int stop = this.samples_step - peak_life_time_;
            int electrode_ = 0;        

            // With 4096 channels, detection starts at channel 1. Otherwise it starts at channel 0.
            if (channels == 4096)
            {
                electrode_ = 1;
            }
            else
            {
                electrode_ = 0;
            }

            HDF5DotNet.H5FileId file;
            HDF5DotNet.H5GroupId gp;
            HDF5DotNet.H5DataSetId d;
            file = HDF5DotNet.H5F.open(namefile_check, HDF5DotNet.H5F.OpenMode.ACC_RDONLY);
            gp = HDF5DotNet.H5G.open(file, "/3BData/");
            d = HDF5DotNet.H5D.open(gp, "Raw"); // Name of data set
            // ds is replaced by the dataset opened here, and it stays in use by every read in the
            // cycle loop below.
            ds = d; // save the dataset for further calls to read_dataset  
            HDF5DotNet.H5DataSpaceId space;
            space = HDF5DotNet.H5D.getSpace(ds);
            long[] dims = HDF5DotNet.H5S.getSimpleExtentDims(space);
            Int32 step = 0;
            // Block cycle_idx is read, then every channel of it is processed before the next read.
            // The detectors receive the block index and the last index, cycles_comput - 1.
            for (int cycle_idx = 0; cycle_idx < cycles_comput; cycle_idx++)
            {
                read_dataset_APS(ds, raw_dataset_name, ref data_array_raw, samples_step, samples_step, channels, cycle_idx);
                Parallel.For(electrode_, (int)channels, (int channel) =>
                {
                    // A new zeroed buffer for each channel and block, so samples skipped below
                    // stay 0.
                    double[] data = new double[samples_step];                    

                    double appo = 0;
                    double appos = 0;
                    for (int i = 0; i < samples_step; i++)
                    {
                        appo = Moffset + data_array_raw[i * channels + channel] * ADCcountstoMV;

                        // A scaled sample above 3000 or below -3000 is left as 0 instead of
                        // copied. Example: -3500 becomes 0.
                        if (appo > 3000 || appo < -3000) {}
                        else data[i] = Moffset + data_array_raw[i * channels + channel] * ADCcountstoMV;
                    }              
  


                    // The branch is chosen by which_algo and the output format. Any which_algo
                    // other than 1 or 2 writes nothing. appos stays 0 and is passed as it is.
                    if (which_algo == 1 && outputFormatCheckBox.Checked == false)
                    {
                        sDDT_APS(cycle_idx, cycles_comput - 1, data, channel, sd_threshold_values[channel], appos, stop, peak_life_time_, samples_step, addressFiles, ((int)channels-1), ref step);
                    }
                    else if (which_algo == 1 && outputFormatCheckBox.Checked == true)
                    {

                        sDDT_APS_text(cycle_idx, cycles_comput - 1, data, channel, sd_threshold_values[channel], appos, stop, peak_life_time_, samples_step, addressFiles, ((int)channels - 1), ref step);
                    }
                    else if (which_algo == 2)
                    {
                        // Overlap and refractory period are parsed again for each channel of each
                        // block. A failed parse keeps the shared field's previous value.
                        int overlapValue = 0;
                        if (int.TryParse(overlapTextBox.Text, out overlapValue)) overlap = overlapValue;
                        if (double.TryParse(rpTextBox.Text, out parse)) refractory_period = parse;
                        int refractory_periodSampl = (int)Math.Ceiling((refractory_period * fs) / 1000);
                        if (outputFormatCheckBox.Checked)
                            pTSD_APS_text(cycle_idx, cycles_comput - 1, data, channel, sd_threshold_values[channel], appos, samples_step, addressFiles, ((int)channels-1), ref step, overlap, peak_life_time_, refractory_periodSampl);
                        else
                            pTSD_APS(cycle_idx, cycles_comput - 1, data, channel, sd_threshold_values[channel], appos, samples_step, addressFiles, ((int)channels-1), ref step, overlap, peak_life_time_, refractory_periodSampl);

                    }

                }
                );
            }
            // The dataset stays open in ds; the space, group and file are no longer needed.
            HDF5DotNet.H5S.close(space);
            HDF5DotNet.H5G.close(gp);
            HDF5DotNet.H5F.close(file);
        } //fine metodo APS


        /// <summary>
        /// Draws the spike raster of one electrode over a chosen ms interval. It maps the selected
        /// electrode to a channel index, turns the interval into sample positions clamped to the
        /// recording, reads that channel's timestamp file, and marks a 1 at each spike inside the
        /// interval. It then redraws the trace and the channel's threshold line. The threshold line
        /// reads sd_threshold_values, so spike detection must have run first.
        /// </summary>
        private void backgroundWorkerRasterPlot_DoWork(object sender, DoWorkEventArgs e)
        {
            string address2 = address + "_timestamps" + phase;
            string[] entries = Directory.GetFiles(address2);
            // The file list is sorted by name before getSelectedChannelFileName looks up the
            // channel's file in it.
            Array.Sort(entries); // ordinamento dei nomi dei file


            // selezione electrodo
            int k_tot = 0;
            if (system_format == "MCS60")
            {
                int ik = 0;
                int.TryParse(get_list_value(listBoxChannels), out ik);
                k_tot = multi_index[ik];

            }
            else if (system_format == "APS")
            {
                string chan = textBoxElectrodeAPS.Text;
                // Turns the APS "row,col" text, both 1-based, into a channel index: (row - 1) × 64
                // + col - 1. Example: "2,5" gives 64 + 4 = 68. Text without a comma makes
                // Substring throw. Only indices 1 to 4095 are accepted.
                k_tot = (Int32.Parse(chan.Substring(0, chan.LastIndexOf(","))) - 1) * 64 + Int32.Parse(chan.Substring(chan.LastIndexOf(",") + 1)) - 1;
                if (k_tot < 1 || k_tot > 4095)
                {
                    System.Windows.Forms.MessageBox.Show("APS electrode format error: > 4096!", "Electrode error",
                                    System.Windows.Forms.MessageBoxButtons.OK,
                                    System.Windows.Forms.MessageBoxIcon.Warning);
                    return;
                }
            }
            else
            {

                // Other formats take a plain channel id. Text that does not parse gives 0.
                int.TryParse(textBoxElectrodeAPS.Text, out k_tot);
                if (k_tot < 0 || k_tot > number_of_channel - 1)
                {
                    System.Windows.Forms.MessageBox.Show("wrong electrode's id in input!", "Electrode error",
                                    System.Windows.Forms.MessageBoxButtons.OK,
                                    System.Windows.Forms.MessageBoxIcon.Warning);
                    return;
                }
            }

            var startms = 0.0;
            Double.TryParse(startIntervalTextBox.Text, out startms);
            var endms = 0.0;
            Double.TryParse(endIntervalTextBox.Text, out endms);
            // ms to sample positions, truncated. Example: 1000 to 3000 ms at 10000 Hz gives 10000
            // to 30000.
            long pos1 = (int)(startms * fs * .001);
            long pos2 = (int)(fs * endms * .001);
            // A span longer than the recording is cut to number_samples - 1 samples, and the end
            // box is rewritten in ms.
            if (pos2 - pos1 > (int)number_samples - 1)
            {
                pos2 = pos1 + (int)number_samples - 1;
                this.updatetextbox(Math.Floor((pos2) / (fs * .001)).ToString(), endIntervalTextBox);
            }

            if (system_format == "APS")
            {
                // APS spans are capped at 30 s. If both ends are 0, the first 30 s are shown, or
                // the whole recording if it is shorter.
                if (pos2 - pos1 > 30 * fs)
                {
                    pos2 = (int)(pos1 + (30 * fs));
                    this.updatetextbox(Math.Floor((pos2) / (fs * .001)).ToString(), endIntervalTextBox);
                }
                if (pos2 == 0 && pos1 == 0)
                {
                    pos2 = Math.Min((long)(30 * fs), number_samples - 1);

                    this.updatetextbox(Math.Floor(pos2 / (fs * .001)).ToString(), endIntervalTextBox);
                }
            }
            else
            {
                // With both ends at 0, the whole recording is shown.
                if (pos2 == 0 && pos1 == 0)
                {
                    pos2 = (int)number_samples - 1; //se non sono settati se non inseriti visualizzo tutto



                    this.updatetextbox(Math.Floor((pos2) / (fs * .001)).ToString(), endIntervalTextBox);
                }

            }
            // endms is recomputed from the clamped pos2 so that the chart axis matches the arrays.
            endms = (pos2 / (fs ) * 1000);
            // One slot per sample of the interval. spikes stays 0 except at the marked timestamps.
            double[] istanti = new double[(pos2 - pos1)];
            double[] spikes = new double[(pos2 - pos1)];
            // ms per sample. Example: 10000 Hz gives 0.1 ms.
            double rate = 1000 / fs; //rate espresso in ms
            int dato = 0;
            long conta = 0;
            if (outputFormatCheckBox.Checked == true)
            {
                // Text layout: the first line is skipped, the second holds the spike count, then
                // one sample-index timestamp follows per line.
                string strPath = getSelectedChannelFileName(entries, k_tot, false); //false -> text, true-> binary


                System.IO.FileStream filePath = null;
                try
                {
                    filePath = new System.IO.FileStream(strPath, System.IO.FileMode.Open);
                }
                catch
                {

                    System.Windows.Forms.MessageBox.Show("Error on electrodes filename.", "Plot Error",
                                    System.Windows.Forms.MessageBoxButtons.OK,
                                    System.Windows.Forms.MessageBoxIcon.Warning);
                    return;
                }

                System.IO.StreamReader spike_text_reader = new StreamReader(filePath);

                spike_text_reader.ReadLine(); // skip first
                // int.Parse throws if the count line is missing or not a number.
                conta = int.Parse(spike_text_reader.ReadLine());

                for (long j = pos1; j < pos2; j++)
                {
                    istanti[j - pos1] = j * rate;
                }

                if (conta > 0)
                {


                    while (conta > 0)
                    {
                        dato = int.Parse(spike_text_reader.ReadLine());
                        // The bounds are strict, so a timestamp equal to pos1 or pos2 is read but
                        // not marked.
                        if (dato > pos1 && dato < pos2)
                            spikes[dato - pos1] = 1;
                        conta--;
                    }
                }

                spike_text_reader.Dispose();
                filePath.Close();
            }
            else
            {


                string strPath = getSelectedChannelFileName(entries, k_tot, true); //false -> text, true-> binary

                System.IO.FileStream filePath = null;
                try
                {
                    filePath = new System.IO.FileStream(strPath, System.IO.FileMode.Open);
                }
                catch
                {
                    System.Windows.Forms.MessageBox.Show("Error on electrodes filename.", "Plot Error",
                                    System.Windows.Forms.MessageBoxButtons.OK,
                                    System.Windows.Forms.MessageBoxIcon.Warning);
                    return;

                }
                System.IO.BinaryReader spike_reader = new System.IO.BinaryReader(filePath);
                // Binary layout: one Int32 skipped, one Int32 count, then count Int32 timestamps
                // in sample indices, read little-endian by BinaryReader.
                spike_reader.ReadInt32(); // skip timestamps


                conta = spike_reader.ReadInt32();


                for (long j = pos1; j < pos2; j++)
                {
                    istanti[j - pos1] = j * rate;

                }

                if (conta > 0)
                {

                    while (conta > 0)
                    {
                        dato = spike_reader.ReadInt32();
                        if (dato > pos1 && dato < pos2)
                            spikes[dato - pos1] = 1;
                        conta--;

                    }

                }

                spike_reader.Dispose();
                filePath.Close();

            }


            // aggiorna raster plot
            ManageChartRasterPlot(raster, istanti, spikes, startms, endms);
            // The trace chart is redrawn by calling the button handler directly, with null
            // arguments.
            staticImageButton_Click(null, null);

            // The threshold line is the channel's entry in sd_threshold_values, which is null
            // until a detection run has filled it.
            ManageChart_thresholdLevel(chart1, sd_threshold_values[k_tot]);



        }

        /// <summary>
        /// Replays the raw trace of one electrode in frames of samples_per_frame samples,
        /// pausing speed ms between frames; APS data is not replayed.
        /// </summary>
        private void backgroundWorkerPlayData_DoWork(object sender, DoWorkEventArgs e)
        {
            if (system_format == "APS")
            {
            }
            else
            {
                // This default is replaced by whatever TryParse stores, which is 0 when the text
                // box does not parse.
                double end_sec = (number_samples / (fs / 1000)) - 1;
                double.TryParse(endIntervalTextBox.Text, out end_sec);
                int end_samp = (int)(fs * end_sec*.001 );
                if (end_samp >= number_samples)
                    end_samp = (int)number_samples - 1;

                double pos = 20;
                double.TryParse(textBoxSpeed.Text, out pos);

                // Frame width in samples. Example: 20 ms at 10000 Hz gives 200 samples.
                samples_per_frame = (int)((fs / 1000) * pos);

                int start_samp = 0;
                int sel_channel = 0;

                if (system_format == "MCS60")
                {
                    int ik = 0;
                    int.TryParse(get_list_value(listBoxChannels), out ik);
                    sel_channel = multi_index[ik];
                }
                else
                {



                    int.TryParse(textBoxElectrodeAPS.Text, out sel_channel);
                    if (sel_channel < 0 || sel_channel > number_of_channel - 1)
                    {
                        System.Windows.Forms.MessageBox.Show("wrong electrode's id in input!", "Electrode error",
                                        System.Windows.Forms.MessageBoxButtons.OK,
                                        System.Windows.Forms.MessageBoxIcon.Warning);
                        return;
                    }


                }
                double[] data = data_array_converted[sel_channel];

                ManageChartSetDataLimits(chart1, data.Max());

                long dims = 0;

                // Playback starts at nsamples_end, left by any earlier run, and each frame moves
                // it forward by samples_per_frame.
                start_samp = nsamples_end;
                nsamples_end = start_samp + samples_per_frame;
                // Stops when is_stopped becomes nonzero or when the next frame would reach
                // end_samp. A last partial frame is not drawn here.
                while ((is_stopped == 0) && (nsamples_end < end_samp))
                {
                    dims = nsamples_end - start_samp;
                    double[] samples = new double[dims];
                    double[] istanti = new double[dims];
                    double rate = 1000 / fs; //rate espresso in ms
                    for (int i = start_samp; i < nsamples_end; i++)
                    {
                        samples[i - start_samp] = (data[i]);
                        istanti[i - start_samp] = (i * rate);

                    }

                    // The x axis is in ms. Example: fs 10000 gives i × 0.1.
                    ManageChartStaticImage(chart1, istanti, samples, istanti[0], istanti[dims - 1]);

                    // speed sets the pause in ms between frames.
                    System.Threading.Thread.Sleep(speed);

                    start_samp = nsamples_end;
                    nsamples_end = start_samp + samples_per_frame;
                }

                upButton(playDataButton, true);
            }
        }


        

        /// <summary>
        /// Replays the trace and spikes together; spike_text_reader or spike_reader must already be
        /// open on this channel's file, positioned at its first timestamp.
        /// </summary>
        private void backgroundWorkerPlayRawAndSpikes_DoWork(object sender, DoWorkEventArgs e)
        {


            double end_sec = 0;
            double.TryParse(endIntervalTextBox.Text, out end_sec);
            int end_samp = (int)(fs * end_sec*.001);
            if (end_samp >= number_samples)
                end_samp = (int)number_samples - 1;

            double pos = 20;
            double.TryParse(textBoxSpeed.Text, out pos);

            samples_per_frame = (int)((fs / 1000) * pos);

            // Uses the field sel_channel, which must be set before this worker starts.
            double[] data = data_array_converted[sel_channel];

            ManageChartSetDataLimits(chart1, data.Max());
            // The raster holds only 0 and 1, so its limit is fixed at 1.
            ManageChartSetDataLimits(raster, 1);

            int dims = 0;

            int start_samp = nsamples_end;
            nsamples_end = start_samp + samples_per_frame;
            // The next timestamp not yet drawn; one read past a frame is kept for the next frame.
            long dat = -1;

            while ((is_stopped == 0) && (nsamples_end < end_samp))
            {
                    // Each frame covers samples_per_frame samples from start_samp, so dims is
                    // constant while the loop runs.
                    dims = nsamples_end - start_samp;

                double[] samples = new double[dims];
                double[] istanti = new double[dims];
                double[] spikes = new double[dims];

                for (int i = start_samp; i < nsamples_end; i++)
                {
                    samples[i - start_samp] = (data[i]);
                    // Sample index to ms. Example: i = 15000 at 10000 Hz gives 1500 ms.
                    istanti[i - start_samp] = ((i) / fs * 1000);
                }
                // At the end of the file, ReadLine or ReadInt32 makes the read throw. The empty
                // catch swallows it, so the remaining frames draw with no spikes.
                try
                {
                    if (outputFormatCheckBox.Checked)
                    {
                        // Reads timestamps in order while they fall inside this frame; those
                        // before it are skipped.
                        while (dat < start_samp) dat = int.Parse(spike_text_reader.ReadLine());
                        while (dat >= start_samp && dat < nsamples_end)
                        {

                            spikes[dat - start_samp] = 1;
                            dat = int.Parse(spike_text_reader.ReadLine());
                        }
                    }
                    else
                    {

                        while (dat < start_samp) dat = spike_reader.ReadInt32();
                        // A timestamp beyond this frame stays in dat and is drawn in the frame
                        // that contains it.
                        while (dat >= start_samp && dat < nsamples_end)
                        {
                            spikes[dat - start_samp] = 1;
                            dat = spike_reader.ReadInt32();
                        }


                    }


                }
                catch { }

                ManageChartStaticImage(chart1, istanti, samples, istanti[0], istanti[dims - 1]);
                // Trace and raster share the same x values, so spikes line up with the samples
                // drawn above.
                ManageChartRasterPlot(raster, istanti, spikes, istanti[0], istanti[dims - 1]);
                System.Threading.Thread.Sleep(speed);

                start_samp = nsamples_end;
                // Advances to the next frame, and the progress is kept in the field so that a
                // later run resumes from here.
                nsamples_end = start_samp + samples_per_frame;
            }
            // specifica che faccio l'ultimo per gli eventuali sample rimanenti
            if (nsamples_end > end_samp)
            {
                // Clamps the final frame to end_samp. Example: start 10000, end_samp 10050 and
                // frame end 10200 give 50 samples. If playback was stopped early, nsamples_end is
                // below end_samp and this block is skipped.
                nsamples_end = end_samp;
                dims = nsamples_end - start_samp;
                double[] samples = new double[dims];
                double[] istanti = new double[dims];
                double[] spikes = new double[dims];
                double rate = 1000 / fs; //rate espresso in ms
                for (int i = start_samp; i < nsamples_end; i++)
                {
                    samples[i - start_samp] = (data[i]);
                    istanti[i - start_samp] = (i * rate);

                }
                try
                {

                    if (outputFormatCheckBox.Checked)
                    {
                        while (dat < start_samp) dat = int.Parse(spike_text_reader.ReadLine());

                        while (dat >= start_samp && dat < nsamples_end)
                        {
                            spikes[dat - start_samp] = 1;
                            dat = int.Parse(spike_text_reader.ReadLine());
                        }
                    }
                    else
                    {
                        while (dat < start_samp) dat = spike_reader.ReadInt32();
                        // In the binary branch the lower bound is strict, so a timestamp exactly
                        // at start_samp is not marked in this last frame.
                        while (dat > start_samp && dat < nsamples_end)
                        {

                            spikes[dat - start_samp] = 1;
                            dat = spike_reader.ReadInt32();
                        }

                    }
                }
                catch { }
                ManageChartStaticImage(chart1, istanti, samples, istanti[0], istanti[dims - 1]);
                ManageChartRasterPlot(raster, istanti, spikes, istanti[0], istanti[dims - 1]);
            }
            // Playback is over or stopped, so the play button is enabled again.
            upButton(playDataButton, true);
        }


        /// <summary>
        /// Sets up the form once the file has been read. It stops the marquee, shows the electrode
        /// selector that fits system_format, and reveals the threshold, detection and plot
        /// controls. It fills default values derived from number_samples and fs. The controls are
        /// set directly, while the DoWork handlers above go through helper methods.
        /// </summary>
        private void readingDataWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            //fine del disegno selezioniamo l'electrodo
            Upprogressbar_marquee(this.progressBarReadingFile, false);
            upLabel(this.progressReadingLabel, true, "Reading Completed");
           
            electrodeSelectionLabel.Visible = true;
            if (system_format == "MCS60")
            {
                textBoxElectrodeAPS.Visible = false;
                listBoxChannels.Visible = true;
                // fs is reparsed from the text box for MCS60 and the other non-APS formats, but
                // not for APS.
                double.TryParse(fsTextBox.Text, out fs);
                electrodeSelectionLabel.Visible = true;
                electrodeSelectionLabel.Text = "electrode (MCS)";
                int[] copyArray = new int[60];
                // The first 60 entries of MEAMCS are copied into a new array before being handed
                // to the list.
                Array.Copy(MEAMCS, copyArray, 60);



                updatelist(listBoxChannels, copyArray, true);


            }
            else if (system_format == "APS")
            {
                textBoxElectrodeAPS.Visible = true;
                listBoxChannels.Visible = false;
                electrodeSelectionLabel.Visible = true;
                electrodeSelectionLabel.Text = "electrode (row/col: APS)";
            }
            else
            {
                textBoxElectrodeAPS.Visible = true;
                listBoxChannels.Visible = false;
                double.TryParse(fsTextBox.Text, out fs);
                electrodeSelectionLabel.Visible = true;
                electrodeSelectionLabel.Text = "electrode (id)";

            }
            optionsToolStripMenuItem.Visible = true;
            plotOptionsToolStripMenuItem.Visible = true;
            nSDLabel.Visible = true;
            winDurationLabel.Visible = true;
            coverageNWinLabel.Visible = true;
            threshTypeLabel.Visible = true;
            threshTypeLabel.Visible = true;
            slidingWinLabel.Visible = true;

            nSDTextBox.Visible = true;
            winDurationTextBox.Visible = true;
            coverageNWinTextBox.Visible = true;
            slidingWinTextBox.Visible = true;

            SpikeDetTypeLabel.Visible = true;
            SpikeDetTypeLabel.Text = "Spike Detection - 'SDDT'";
            endIntervalTextBox.Visible = true;
            startIntervalTextBox.Visible = true;
            // Recording length in whole ms. Example: 600000 samples at 10000 Hz gives 60000.
            long maxms = (long)Math.Floor((number_samples / fs ) *1000);
            maxMsLabel.Visible = true;            
            maxMsLabel.Text = "max: " + maxms.ToString() + "(ms)";
            fsTextBox.Visible = true;
            intervalDataLabel.Visible = true;
            fsLabel.Visible = true;
            mfrLabel.Visible = false;
            mfrTextBox.Visible = false;
            
            
            if (system_format != "APS")
            {
                
                playDataButton.Visible = true;
                stopButton.Visible = true;
                pauseButton.Visible = true;
                stopButton.Enabled = false;
                pauseButton.Enabled = false;
                playDataButton.Enabled = true;
                trackBarSpeed.Visible = true;
                labelFrameWidth.Visible = true;
                labelSpeed.Visible = true;
                textBoxSpeed.Visible = true;
                double windur = double.Parse(winDurationTextBox.Text);
                // The default coverage percentage lets 30 windows cover the recording. Example:
                // 100 ms windows over 60 s give 30 × 0.1 / 60 × 100 = 5. It is cut to 4
                // characters, so 3.333… shows as "3.33".
                string coverage = ((30 * windur*.001 / Math.Ceiling((number_samples / fs)))*100).ToString();
                if (coverage.Length > 4) coverage = coverage.Substring(0, 4);
                coverageNWinTextBox.Text = coverage;
                upLabel(coverageNWinLabel, true, "% of covering (default 30 windows X duration)"); 
            }

            else
            {
                playDataButton.Visible = false;
                stopButton.Visible = false;
                pauseButton.Visible = false;
                labelFrameWidth.Visible = false;
                textBoxSpeed.Visible = false;
                labelSpeed.Visible = false;
                trackBarSpeed.Visible = false;
            }

            startReadingButton.Enabled = false;
            staticImageButton.Visible = true;
            staticImageButton.Enabled = true;

            outputFormatCheckBox.Visible = true;
            runControlTestCheckBox.Visible = true;
            spikeDetButton.Visible = true;


            // The default end of the display interval is 5000 ms, or the whole recording if it is
            // shorter.
            long inter = 5000; //nell'interfaccia abbiamo indicato 5 secondi il valore minimo qundi saranno 5 secondi nel valore di default
            if (inter > maxms)
                inter = maxms;
            string sss = inter.ToString();
            if (sss.Length > 8) sss = sss.Substring(0, 8);
            updatetextboxstate(sss, endIntervalTextBox, true);
            updatetextboxstate((0).ToString(), startIntervalTextBox, true);


            double valx = 10.0;//nell'interfaccia abbiamo indicato 10 secondi il valore minimo quindi saranno 10 secondi nel valore di default
            // The default threshold interval ends at 10 s. For recordings up to 10 s it is the
            // length minus 2 samples, in s. Example: 80000 samples at 10000 Hz give 7.9998.
            if (((valx)*1000) >= maxms)
            {
                valx = ((number_samples - 2) / fs);
            }
            string sss1 = valx.ToString();

            if (sss1.Length > 7) sss1 = sss1.Substring(0, 7);
            updatetextboxstate(sss1, threshIntEndTextBox, false);
       }


    }


}
