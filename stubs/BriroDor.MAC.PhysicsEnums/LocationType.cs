// Stand-in for the host platform's measurement engines and signal processing: LocationType (BriroDor.MAC.PhysicsEnums).
namespace BriroDor.MAC.PhysicsEnums
{
    public enum LocationType
    {
        NotApplicable,
        Unknown,
        NonVolatile,
        Memory,
        Invalid,
        Playback,
        kLegacyLocation,
        Soapp,
        Local,
        Simulation,
        File,
        Lan,
        SinglePort,
        Simulated,
        Rf,
        New,
        Remote,
        Library,
        RFIqHardware,
        LocationLocal,
        Sim,
        Post,
        Baseband,
        Frontend,
        Dac,
        TcpIp,
        Microwave,
        Hardware,
        InstrumentData,
    }
}
