// Stand-in for the host platform's services: ResultControl (BriroDor.Application.Controls).
namespace BriroDor.Application.Controls
{
    public class ResultControl
    {
    }
}
