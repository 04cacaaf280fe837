using System.Runtime.InteropServices;

namespace ToolConnect
{
    /// <summary>
    /// One row of the MCS InfoChannel table, laid out as libhdf5 gives that compound in memory,
    /// so that H5D.read with the dataset's own type fills an array of it directly.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct data_prova
    {
        public int ChannelID;
        public int RowIndex;
        public int GroupID;
        public int ElectrodeGroup;
        public VariableLengthString2 label;
        public VariableLengthString2 RawDataType;
        public VariableLengthString2 Unit;
        public int exponent;
        public int ADZero;
        public long Tick;
        public long conversion_factor;
        public int ADCBits;
        public VariableLengthString2 HighPassFilterType;
        public VariableLengthString2 HighPassFilterCutOffFrequency;
        public int HighPassFilterOrder;
        public VariableLengthString2 LowPassFilterType;
        public VariableLengthString2 LowPassFilterCutOffFrequency;
        public int LowPassFilterOrder;
    }
}
