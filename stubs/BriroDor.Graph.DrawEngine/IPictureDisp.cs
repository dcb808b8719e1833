// Stand-in for the host platform's graphs and drawing engine: IPictureDisp (BriroDor.Graph.DrawEngine).
namespace BriroDor.Graph.DrawEngine
{
    public interface IPictureDisp
    {
    }
}
