using Keysight.Ccl.Api.UI;
using BriroDor.Types;

namespace BriroDor.Measurements.Lte
{
    /// <summary> Cyclic prefix length mode </summary>
    public enum LteCpLengthMode
    {
        /// <summary> automatic detection of the cyclic prefix length </summary>
        [ScpiName("AUTO")]
        [EnumGuiName("CommonAuto")]
        Auto = 1,
        /// <summary> normal cyclic prefix </summary>
        [ScpiName("NORMal")]
        [EnumGuiName("CommonNormal")]
        Normal = 2,
        /// <summary> extended cyclic prefix </summary>
        [ScpiName("EXTended")]
        Extended = 3
    }
}
