// Stand-in for the host platform's VSA engine: TrcSymbolDrawType (TallalorTrace).
namespace TallalorTrace
{
    public enum TrcSymbolDrawType
    {
    }
}
