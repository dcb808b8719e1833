// Stand-in for the host platform's VSA engine: IAnnotation (TallalorTrace).
namespace TallalorTrace
{
    public interface IAnnotation
    {
    }
}
