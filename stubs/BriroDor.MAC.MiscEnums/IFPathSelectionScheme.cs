// Stand-in for the host platform's measurement engines and signal processing: IFPathSelectionScheme (BriroDor.MAC.MiscEnums).
namespace BriroDor.MAC.MiscEnums
{
    public enum IFPathSelectionScheme
    {
        IFPath20MHz,
        NormalWBDIF,
        MaximumBw,
        IFScheme1,
        Auto,
        LowNoise,
        WBIF,
    }
}
