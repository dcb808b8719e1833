/*
 * Binds the shared reference-channel VBW logic to the MS entry, index 1 of the per-device arrays.
 * It registers under the fixed name VbwDepInfo_MsRefCh with the MS auto, RBW and ratio infos as
 * superiors.
 */
namespace BriroDor.Measurements.Sem
{
    using BriroDor.InstInterfaces;

    public class LteAdvSemRefChannelMsVbwDepInfo : LteAdvSemRefChannelVbwDepInfo
    {
        private static string[] superiors =
            {
                "VbwAutoDepInfo_MsRefCh", "RbwDepInfo_MsRefCh", "VbwRbwRatioDepInfo_MsRefCh"
            };

        private const int deviceIndexForMs = 1;

        public LteAdvSemRefChannelMsVbwDepInfo(IDataDictionary dictionary)
            : base(dictionary, deviceIndexForMs, superiors, "VbwDepInfo_MsRefCh")
        {
        }
    }
}
