using System;
using Keysight.Ccl.Api.UI;

#pragma warning disable 1591 // Warning CS1591: Missing XML comment for publicly visible type or member

namespace BriroDor.Measurements
{
    /// <summary>
    /// Indicates the operation to be performed on a particular trace: Trace1, Trace2, Trace3, or Scan.
    /// </summary>
    /// <remarks>Used with the WhichTrace configuration link to select a specific trace.</remarks>
    public enum EmiWhichTrace
    {
        /// <summary>
        /// Indicates Trace1.
        /// </summary>
        [ScpiName("TRACE1")]Trace1, 

        /// <summary>
        /// Indicates Trace2.
        /// </summary>
        [ScpiName("TRACE2")]Trace2, 

        /// <summary>
        /// Indicates Trace3.
        /// </summary>
        [ScpiName("TRACE3")]Trace3, 

        /// <summary>
        /// Indicates all of the traces participating in the EMI app.
        /// </summary>
        /// <remarks>Only MinMaxTrace applies to active traces.  Also called the composite trace.</remarks>
        [ScpiName("SCAN")]Scan,

        /// <summary>
        /// Indicates a single trace as selected by the measurement setup.
        /// </summary>
        [ScpiName("SINGle")]Single
    }
}
