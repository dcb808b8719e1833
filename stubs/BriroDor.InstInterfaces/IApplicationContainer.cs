// Stand-in for the host platform's data model: IApplicationContainer (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public interface IApplicationContainer
    {
        object GetApplication(string applicationName);
        bool IsPreloaded(string applicationName);
        void LoadApplication(string applicationName);
        global::BriroDor.Application.IApplication CurrentApplication { get; set; }
        global::Keysight.SA.Data.IApplicationInfo CurrentApplicationInfo { get; set; }
    }
}
