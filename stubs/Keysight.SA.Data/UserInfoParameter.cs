// Stand-in for the host platform's data model: UserInfoParameter (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class UserInfoParameter
    {
        public static int MCS_Index { get; set; }
        public static int RMS_EVM_ALL_DATA_SYMB { get; set; }
        public static int Ru_Size { get; set; }
    }
}
