using System.Runtime.InteropServices;

namespace ToolConnect
{
    /// <summary>
    /// One row of the MCS InfoChannel table, laid out as libhdf5 gives that compound in memory,
    /// so that H5D.read with the dataset's own type fills an array of it directly.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct InfoChannelRow
    {
        public int ChannelID;
        public int RowIndex;
        public int GroupID;
        public int ElectrodeGroup;
        public VariableLengthString label;
        public VariableLengthString RawDataType;
        public VariableLengthString Unit;
        public int exponent;
        public int ADZero;
        public long Tick;
        public long conversion_factor;
        public int ADCBits;
        public VariableLengthString HighPassFilterType;
        public VariableLengthString HighPassFilterCutOffFrequency;
        public int HighPassFilterOrder;
        public VariableLengthString LowPassFilterType;
        public VariableLengthString LowPassFilterCutOffFrequency;
        public int LowPassFilterOrder;
    }
}
