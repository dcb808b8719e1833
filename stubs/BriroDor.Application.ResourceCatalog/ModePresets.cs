// Stand-in for the host platform's services: ModePresets (BriroDor.Application.ResourceCatalog).
namespace BriroDor.Application.ResourceCatalog
{
    public class ModePresets
    {
        public enum MeasModes
        {
            Spectrum,
        }
    }
}
