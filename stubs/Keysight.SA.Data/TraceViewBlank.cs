// Stand-in for the host platform's data model: TraceViewBlank (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum TraceViewBlank
    {
        Blank,
        Math,
        Norm,
        View,
    }
}
