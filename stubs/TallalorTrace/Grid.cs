// Stand-in for the host platform's VSA engine: Grid (TallalorTrace).
namespace TallalorTrace
{
    public interface Grid : IGrid
    {
    }
}
