// Stand-in for the host platform's services: IPresentation (BriroDor.Application).
namespace BriroDor.Application
{
    public interface IPresentation
    {
        global::BriroDor.InstInterfaces.UiType CurrentPresentation { get; set; }
    }
}
