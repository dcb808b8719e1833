// Stand-in for the host platform's data model: LteCevmEvmWindowLen (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class LteCevmEvmWindowLen
    {
        public static int Custom { get; set; }
        public static int Gpp { get; set; }
    }
}
