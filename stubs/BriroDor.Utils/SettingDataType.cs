// Stand-in for the host platform's services: SettingDataType (BriroDor.Utils).
namespace BriroDor.Utils
{
    public enum SettingDataType
    {
        None,
        TMComplexSpectrum,
    }
}
