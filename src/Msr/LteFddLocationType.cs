using System;
using BriroDor.Common;
using Keysight.Ccl.Api.UI;
using BriroDor.Types;


namespace BriroDor.Measurements.Msr
{
    /// <summary>
    /// Type that represent the location of data in LTE FDD
    /// </summary>
    public enum LteFddLocationType
    {
        /// <summary>
        /// SCPI command text for Upper
        /// </summary>
        [ScpiName("UPPer")]
        Upper = 0,

        /// <summary>
        /// SCPI command text for Lower
        /// </summary>
        [ScpiName("LOWer")]
        Lower = 1
    }
}
