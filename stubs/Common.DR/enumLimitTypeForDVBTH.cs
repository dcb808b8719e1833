// Stand-in for the host platform's data model: enumLimitTypeForDVBTH (Common.DR).
namespace Common.DR
{
    public class enumLimitTypeForDVBTH
    {
        public static global::Common.DR.enumLimitTypeForDVBTH Critical { get; set; }
        public static global::Common.DR.enumLimitTypeForDVBTH Manual { get; set; }
        public static global::Common.DR.enumLimitTypeForDVBTH NonCritical { get; set; }
        public static global::Common.DR.enumLimitTypeForDVBTH enum_DVBT_H_BANDWIDTH { get; set; }
    }
}
