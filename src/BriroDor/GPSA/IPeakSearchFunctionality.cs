using BriroDor.Types;
using Keysight.SA.Data;

namespace BriroDor.GPSA
{
    /// <summary>
    /// Interface for shared peak search functionality
    /// </summary>
    public interface IPeakSearchFunctionality
    {
        /// <summary>
        /// Performs peak search in either continuous or discrete mode.
        /// </summary>
        /// <param name="mkrNum">Marker on which to perform peak search.</param>
        /// <param name="type">Type of peak search to execute. Typically derived from the <see cref="MarkerFunc.PeakSearch"/> state value.</param>
        /// <returns>true if peak search was performed, false otherwise.</returns>
        bool DoSearch(int mkrNum, PeakSearchType type);
    }
}
