// Stand-in for the host platform's services: ILogicalLicenseHandler (BriroDor.LicenseHandlerInterfaces).
namespace BriroDor.LicenseHandlerInterfaces
{
    public interface ILogicalLicenseHandler : ILicenseHandler
    {
        string GetModelNumber();
        global::BriroDor.LogicalLicenseInterfaces.ILogicalLicenseInfo GetLicenseInfo(string a0);
        bool IsValid(string a0);
        void Subscribe(string a0, global::System.EventHandler a1);
        void UnSubscribe(string a0, global::System.EventHandler a1);
    }
}
