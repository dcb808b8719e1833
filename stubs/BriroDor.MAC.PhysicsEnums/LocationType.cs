// Stand-in for the host platform's measurement engines and signal processing: LocationType (BriroDor.MAC.PhysicsEnums).
namespace BriroDor.MAC.PhysicsEnums
{
    public enum LocationType
    {
        Post,
        Local,
        Soapp,
        Rf,
        Sim,
        File,
        Lan,
        Frontend,
        RFIqHardware,
        Simulation,
        Baseband,
        Remote,
        Library,
        NotApplicable,
        Hardware,
        InstrumentData,
        Simulated,
        SinglePort,
        Dac,
        LocationLocal,
        Playback,
        Microwave,
        TcpIp,
        kLegacyLocation,
        Invalid,
        NonVolatile,
        Memory,
        Unknown,
        New,
        Simulate,
        AgilentTester,
    }
}
