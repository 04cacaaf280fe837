using System;
using System.Linq;
using Xunit;

namespace ToolConnect.Tests
{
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
            int[] labels = Window.Get<int[]>(window, "MEAMCS");
            Assert.Equal(new[] { 12, 13, 14, 15, 16, 17, 21 }, labels.Take(7));
            Assert.Equal(87, labels[59]);
            Assert.Equal(59605e-6, Window.Get<double>(window, "MCS_conversion"), 12);

            // Electrode 23: 500 counts of offset removed, noise of 5 uV, a -150 uV peak at 4020.
            double[] trace = Window.Get<double[][]>(window, "data_array_converted")[Window.Get<int[]>(window, "multi_index")[23]];
            Assert.Equal(0, trace.Average(), 1);
            Assert.InRange(trace[4020], -160, -140);
            Assert.InRange(trace[4000], -9, 9);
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
