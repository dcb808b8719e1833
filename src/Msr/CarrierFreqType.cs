using System.Diagnostics.CodeAnalysis;
using BriroDor.Common;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.Msr
{
    /// <summary>
    /// Parameter type that represents whether carrier is set in offset or absolute
    /// </summary>
    public enum CarrierFreqType
    {
        /// <summary>
        /// SCPI command text for OFFSet
        /// </summary>
        [ScpiName("OFFSet")]
        Offset = 0,

        /// <summary>
        /// SCPI command text for ABSolute
        /// </summary>
        [ScpiName("ABSolute")]
        Absolute = 1
    }
}
