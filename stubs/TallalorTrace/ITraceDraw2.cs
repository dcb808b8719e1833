// Stand-in for the host platform's VSA engine: ITraceDraw2 (TallalorTrace).
namespace TallalorTrace
{
    public interface ITraceDraw2
    {
        void DrawBeforeMarkerInx(int p0, int p1, object p2, short p3);
        void DrawMarkerInx(int p0, int p1, object p2, short p3);
    }
}
