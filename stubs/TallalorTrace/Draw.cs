// Stand-in for the host platform's VSA engine: Draw (TallalorTrace).
namespace TallalorTrace
{
    public interface Draw : IDraw
    {
    }
}
