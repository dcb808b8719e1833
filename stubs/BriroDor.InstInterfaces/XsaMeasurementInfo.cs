// Stand-in for the host platform's data model: XsaMeasurementInfo (BriroDor.InstInterfaces), the
// names under which the host lists its measurement infos.
namespace BriroDor.InstInterfaces
{
    public static class XsaMeasurementInfo
    {
        // The real-time analyzer's entry, named like its application ("RTSA").
        public const string MeaInfoRtsa = "RTSA";
    }
}
