// Stand-in for the host platform's data model: ApdLimit (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class ApdLimit
    {
        public static int TestFail { get; set; }
    }
}
