using BriroDor.Types;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Enum of Control Region Length for NB-IoT Demodulation
    /// </summary>
    public enum NBIoTControlRegionSize
    {
        /// <summary>
        /// Each value equals the number of control region symbols, from 1 to 3. A value of 0 is not
        /// a member.
        /// </summary>
        [ScpiName("SYMBol1")]
        [EnumGuiName("1 Symbol")]
        S1 = 1,
        [ScpiName("SYMBol2")]
        [EnumGuiName("2 Symbols")]
        S2 = 2,
        [ScpiName("SYMBol3")]
        [EnumGuiName("3 Symbols")]
        S3 = 3
    }
}
