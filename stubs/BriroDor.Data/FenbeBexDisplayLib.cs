// Stand-in for the host platform's data model: FenbeBexDisplayLib (BriroDor.Data).
namespace BriroDor.Data
{
    public class FenbeBexDisplayLib
    {
        public enum VsaBandPowerType
        {
            Power,
            ACPR,
            DensityStandard,
            DensityACPR,
        }
    }
}
