// Stand-in for the host platform's data model: MeasConfigParams (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public enum MeasConfigParams
    {
        PauseAutoDetectBebopSetup,
    }
}
