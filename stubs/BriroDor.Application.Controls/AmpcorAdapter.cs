// Stand-in for the host platform's services: AmpcorAdapter (BriroDor.Application.Controls).
namespace BriroDor.Application.Controls
{
    public class AmpcorAdapter
    {
    }
}
