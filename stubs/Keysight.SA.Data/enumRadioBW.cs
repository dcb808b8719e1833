// Stand-in for the host platform's data model: enumRadioBW (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class enumRadioBW
    {
        public static object BW_6 { get; set; }
    }
}
