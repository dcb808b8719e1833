// Stand-in for the host platform's data model: MaxPowerReferenceCollector (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class MaxPowerReferenceCollector
    {
        public global::System.Collections.Generic.List<global::System.Collections.Generic.List<int?>> BlockInformationTable { get; set; }
    }
}
