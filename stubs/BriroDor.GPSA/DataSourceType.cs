// Stand-in for the host platform's services: DataSourceType (BriroDor.GPSA), where the sweep engine
// takes its data from.
namespace BriroDor.GPSA
{
    public enum DataSourceType
    {
        Instrument,
        Simulate,
        PhysicsAvenger,
        File,
    }
}
