// Stand-in for the host platform's VSA engine: Scale (TallalorTrace).
namespace TallalorTrace
{
    public interface Scale : IScale
    {
    }
}
