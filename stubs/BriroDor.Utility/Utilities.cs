// Stand-in for the host platform's services: Utilities (BriroDor.Utility).
namespace BriroDor.Utility
{
    public class Utilities
    {
        public static bool IsBase(global::Keysight.SA.Data.DataDictionary data) => default;
    }
}
