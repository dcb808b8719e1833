using System.Collections;

namespace BriroDor.Measurements
{
    /// <summary>
    /// This interface will allow an app to specify to its host what type of string it parses
    /// </summary>
    public interface IScpiCommandTableProvider
    {
        /// <summary>
        /// Gets the catalog of SCPI commands and their associated delegate objects.
        /// </summary>
        SortedList GetScpiCommandTable();
    }
}
