// Stand-in for the host platform's VSA engine: Data (TallalorTrace), a trace graph's data section.
namespace TallalorTrace
{
    public interface Data : IData
    {
    }
}
