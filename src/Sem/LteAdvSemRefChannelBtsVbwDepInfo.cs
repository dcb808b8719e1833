/*
 * Binds the shared reference-channel VBW logic to the BTS entry, index 0 of the per-device arrays.
 * It registers under the fixed name VbwDepInfo_BtsRefCh with the BTS auto, RBW and ratio infos as
 * superiors.
 */
namespace BriroDor.Measurements.Sem
{
    using BriroDor.InstInterfaces;

    public class LteAdvSemRefChannelBtsVbwDepInfo : LteAdvSemRefChannelVbwDepInfo
    {
        private static string[] superiors =
            {
                "VbwAutoDepInfo_BtsRefCh", "RbwDepInfo_BtsRefCh", "VbwRbwRatioDepInfo_BtsRefCh"
            };

        private const int deviceIndexForBts = 0;

        public LteAdvSemRefChannelBtsVbwDepInfo(IDataDictionary dictionary)
            : base(dictionary, deviceIndexForBts, superiors, "VbwDepInfo_BtsRefCh")
        {
        }
    }
}
