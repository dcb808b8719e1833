// Stand-in for the host platform's data model: SyncSymbolBasedOptions (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum SyncSymbolBasedOptions
    {
        allSymbols,
    }
}
