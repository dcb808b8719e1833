// Stand-in for the host platform's data model: IOCE (Keysight.SA.Data), the data dictionary key names of the input
// and IF settings.
namespace Keysight.SA.Data
{
    public class IOCE
    {
        // The key under which the measurements keep their IF path database.
        public static string ActiveIFDB { get; set; } = "ActiveIFDB";
    }
}
