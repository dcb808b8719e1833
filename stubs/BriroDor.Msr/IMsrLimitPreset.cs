// Stand-in for the host platform's services: IMsrLimitPreset (BriroDor.Msr), the limit presets
// that the MSR application offers to its measurements.
namespace BriroDor.Msr
{
    public interface IMsrLimitPreset
    {
        void LimitPresetAcp();
        void LimitPresetSem();
        void LimitPresetSpur();
    }
}
