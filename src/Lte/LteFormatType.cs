using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.Lte
{
    /// <summary> Format type </summary>
    public enum LteFormatType
    {
        /// <summary> Frame structure type 1 </summary>
        [ScpiName("T1")] Type1 = 1,
        /// <summary> Frame structure type 1 with short CP and no SRS </summary>
        [ScpiName("T1A")] Type1a = 2,
        /// <summary> Frame structure type 1 with short CP </summary>
        [ScpiName("T1B")] Type1b = 3,
        /// <summary> Frame structure type 2 </summary>
        [ScpiName("T2")] Type2 = 4,
        /// <summary> Frame structure type 2 with short CP and no SRS </summary>
        [ScpiName("T2A")] Type2a = 5,
        /// <summary> Frame structure type 2 with short CP </summary>
        [ScpiName("T2B")] Type2b = 6,
        /// <summary> Frame structure type 1 </summary>
        [ScpiName("T1S")] Type1Short = 7,
        /// <summary> Frame structure type 1 with short CP and no SRS </summary>
        [ScpiName("T1AS")] Type1aShort = 8,
        /// <summary> Frame structure type 1 with short CP </summary>
        [ScpiName("T1BS")] Type1bShort = 9
    }
}
