// Stand-in for the host platform's data model: NameStringLims (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class NameStringLims
    {
        public static object Upper { get; set; }
    }
}
