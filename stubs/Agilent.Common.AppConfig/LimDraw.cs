// Stand-in for the host platform's services: LimDraw (Agilent.Common.AppConfig).
namespace Agilent.Common.AppConfig
{
    public class LimDraw
    {
    }
}
