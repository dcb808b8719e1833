// Stand-in for the host platform's data model: IApplicationContainer (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public interface IApplicationContainer
    {
        object GetApplication(string p0);
        bool IsPreloaded(string p0);
        void LoadApplication(string p0);
        global::BriroDor.Application.IApplication CurrentApplication { get; set; }
        global::Keysight.SA.Data.IApplicationInfo CurrentApplicationInfo { get; set; }
    }
}
