// Stand-in for the host platform's data model: LimXRef (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class LimXRef
    {
        public static int Set { get; set; }
    }
}
