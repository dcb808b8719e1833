// Stand-in for the host platform's data model: SCPIStateStorageSubsections (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public class SCPIStateStorageSubsections
    {
        public static global::Keysight.SA.Data.SaveRecallType Common { get; set; }
    }
}
