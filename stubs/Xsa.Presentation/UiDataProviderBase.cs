// Stand-in for the host platform's services: UiDataProviderBase (Xsa.Presentation).
namespace Xsa.Presentation
{
    public class UiDataProviderBase<T>
    {
    }
}
