// Stand-in for the host platform's measurement engines and signal processing: IPulseScanCollectionProvider (BriroDor.MAC).
namespace BriroDor.MAC
{
    public interface IPulseScanCollectionProvider
    {
        global::BriroDor.LogicalLicenseInterfaces.IScanCollection GetSpectrumScans();
    }
}
