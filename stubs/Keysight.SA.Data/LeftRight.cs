// Stand-in for the host platform's data model: LeftRight (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class LeftRight
    {
        public static global::Keysight.SA.Data.LeftRight Right { get; set; }
    }
}
