// Stand-in for the host platform's measurement engines and signal processing: SimulationType (BriroDor.MAC.PhysicsEnums).
namespace BriroDor.MAC.PhysicsEnums
{
    public enum SimulationType
    {
        None_real_measurements,
        VSA,
        PSA,
        Player,
        SG,
        None,
        Hardware,
        DigitalIF,
        Noise,
        Pulse,
        Normal,
        Cw,
        Ads,
        Simulate,
        SimOff,
        NoSimulation,
        NormalMeasurement,
        FileReplay,
        SignalAnalyzerSource,
    }
}
