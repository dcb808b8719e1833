// Stand-in for the host platform's data model: ExternalObject (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class ExternalObject
    {
        public static double Value { get; set; }
    }
}
