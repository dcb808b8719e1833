// Stand-in for the host platform's data model: MeasConfigParams (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public class MeasConfigParams
    {
        public static object PauseAutoDetectBebopSetup { get; set; }
    }
}
