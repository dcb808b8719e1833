// Stand-in for the host platform's data model: IOCE (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class IOCE
    {
        public static string ActiveIFDB { get; set; }
    }
}
