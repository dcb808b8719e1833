// Stand-in for the host platform's VSA engine: IMarkerLink (TallalorTrace).
namespace TallalorTrace
{
    public interface IMarkerLink : BriroDor.Graph.DrawEngine.Wpf.IMarkerLink
    {
    }
}
