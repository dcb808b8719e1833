// Stand-in for the host platform's command (SCPI) and UI layer: ListPowerParameter (Keysight.Ccl.Api).
namespace Keysight.Ccl.Api
{
    public class ListPowerParameter
    {
        public class ListPowerEntriesContainer
        {
        }
        public object DataElement { get; set; }
    }
}
