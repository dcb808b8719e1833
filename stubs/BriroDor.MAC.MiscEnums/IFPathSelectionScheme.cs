// Stand-in for the host platform's measurement engines and signal processing: IFPathSelectionScheme (BriroDor.MAC.MiscEnums).
namespace BriroDor.MAC.MiscEnums
{
    public enum IFPathSelectionScheme
    {
        IFScheme1,
        IFPath20MHz,
        NormalWBDIF,
        MaximumBw,
        Auto,
        WBIF,
        LowNoise,
    }
}
