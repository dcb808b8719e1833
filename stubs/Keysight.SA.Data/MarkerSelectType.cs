// Stand-in for the host platform's data model: MarkerSelectType (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum MarkerSelectType
    {
        Marker1,
        Marker11,
        Marker12,
        NoneSelected,
    }
}
