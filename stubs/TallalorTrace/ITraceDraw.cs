// Stand-in for the host platform's VSA engine: ITraceDraw (TallalorTrace).
namespace TallalorTrace
{
    public interface ITraceDraw
    {
        void DrawBackground(int p0, int p1, object p2);
        void DrawBeforeBackground(int p0, int p1, object p2);
        void DrawBeforeMarker(int p0, int p1, object p2);
        void DrawData(int p0, int p1, object p2);
        void DrawMarker(int p0, int p1, object p2);
    }
}
