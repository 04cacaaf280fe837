using System.Linq;

namespace LibraryRalmetec
{
    /// <summary>
    /// Array helpers shared by the spike detectors.
    /// </summary>
    public class add_on_function
    {
        /// <summary>
        /// The elements that are not zero, in their order, as a new array.
        /// </summary>
        public double[] nonzeros(double[] values)
        {
            return values.Where(v => v != 0).ToArray();
        }

        public int[] nonzeros(int[] values)
        {
            return values.Where(v => v != 0).ToArray();
        }

        public long[] nonzeros(long[] values)
        {
            return values.Where(v => v != 0).ToArray();
        }
    }
}
