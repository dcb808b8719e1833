// Stand-in for the host platform's measurement engines and signal processing: IFAutomationType (BriroDor.MAC.MiscEnums).
namespace BriroDor.MAC.MiscEnums
{
    public enum IFAutomationType
    {
    }
}
