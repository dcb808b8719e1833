// Stand-in for the host platform's VSA engine: Annotation (TallalorTrace).
namespace TallalorTrace
{
    public interface Annotation : IAnnotation
    {
    }
}
