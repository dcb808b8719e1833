// Stand-in for the host platform's services: ActiveInstrumentOption (BriroDor.Utils).
namespace BriroDor.Utils
{
    public enum ActiveInstrumentOption
    {
        OptBrOrMs,
    }
}
