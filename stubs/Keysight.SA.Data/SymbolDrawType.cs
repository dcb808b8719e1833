// Stand-in for the host platform's data model: SymbolDrawType (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum SymbolDrawType
    {
        Line,
        SymbolTypeStates,
    }
}
