using System;
using System.Collections.Generic;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Provides a list of old keys and new keys. The old keys will be converted to new keys when opening the older 
    /// version state.
    /// </summary>
    public class KeyConversions
    {
        /// <summary>
        /// Rho key names that changed, old name to new name.
        /// </summary>
        public static IDictionary<string, string> RhoKeyNameChangedList = new Dictionary<string, string>
        {
            { "Sync Type BTS", "Sync Type for BTS" },
            { "Sync Type MS", "Sync Type for MS" },
            { "Sync Symbol Rate BTS", "Synchronization Symbol Rate" },
            { "Sync Code Number BTS", "Synchronization Code Number" },
            { "PRACH Preamble Signature", "Preamble Signature" },
            { "PRACH Preamble Signature Auto", "Preamble Signature Auto" }
        };
    }
}
