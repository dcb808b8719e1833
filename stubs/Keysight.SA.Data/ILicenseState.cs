// Stand-in for the host platform's data model: ILicenseState (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public interface ILicenseState<T>
    {
        bool IsLicensed(object p0);
    }
}
