// Stand-in for the host platform's data model: SelectedMarkerDepInfo (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class SelectedMarkerDepInfo : global::Common.DR.DependencyInfo
    {
    }
}
