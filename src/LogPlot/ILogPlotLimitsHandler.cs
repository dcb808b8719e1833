namespace BriroDor.Measurements.LogPlot
{
    /// <summary>
    /// Supplies limit lines for the Log Plot; indexes run from 0 to CLimit() minus one.
    /// </summary>
    public interface ILogPlotLimitsHandler
    {

        /// <summary>
        /// Number of points in the current limit; the buffer given to BuildExtrema needs twice this
        /// length.
        /// </summary>
        int CLimit();

        // Effect: Build a list of frequencies and levels that describe the current limit line.
        // 1. dest.Length/2 == CLimit().
        // 2. dest.Length == 2 * CLimit()
        // 3. Items are interleaved for cache-friendliness. For example, for CLimit()==4:
        //               f[0]=0		f[1]=l[0]
        //               f[2]=10		f[3]=l[1]
        //               f[4]=20		f[5]=l[2]
        //               f[6]=30		f[7]=l[3]
        void BuildExtrema(int limitIndex, double[] dest);

        LogPlotLimit this[int i] { get; }

    }
}
