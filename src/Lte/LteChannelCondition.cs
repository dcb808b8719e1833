using Keysight.Ccl.Api.UI;
using BriroDor.Types;

namespace BriroDor.Measurements.Lte
{
    /// <summary> Channel condition </summary>
    public enum LteChannelCondition
    {
        /// <summary> normal condition </summary>
        [ScpiName("NORMal")]
        [EnumGuiName("CommonNormal")]
        Normal = 1,
        /// <summary> extreme condition </summary>
        [ScpiName("EXTReme")]
        [EnumGuiName("CommonExtreme")]
        Extreme = 2
    }
}
