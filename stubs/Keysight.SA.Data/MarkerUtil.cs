// Stand-in for the host platform's data model: MarkerUtil (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class MarkerUtil
    {
        public static int disp_find_next_peak_down(global::BriroDor.InstInterfaces.IDataDictionary dataDictionary, global::Keysight.SA.Data.SAListValue<float> input, int fromIndex) { return default(int); }
        public static int disp_find_next_peak_left(global::BriroDor.InstInterfaces.IDataDictionary dataDictionary, global::Keysight.SA.Data.SAListValue<float> input, int fromIndex) { return default(int); }
        public static int disp_find_next_peak_right(global::BriroDor.InstInterfaces.IDataDictionary dataDictionary, global::Keysight.SA.Data.SAListValue<float> input, int fromIndex) { return default(int); }
        public static int disp_find_next_peak_up(global::BriroDor.InstInterfaces.IDataDictionary dataDictionary, global::Keysight.SA.Data.SAListValue<float> input, int fromIndex) { return default(int); }
    }
}
