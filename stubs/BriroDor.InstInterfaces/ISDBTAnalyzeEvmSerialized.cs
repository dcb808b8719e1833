// Stand-in for the host platform's data model: ISDBTAnalyzeEvmSerialized (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public class ISDBTAnalyzeEvmSerialized
    {
        public static int ScalarResults { get; set; }
        public static int YData_I { get; set; }
    }
}
