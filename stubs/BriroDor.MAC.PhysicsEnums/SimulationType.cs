// Stand-in for the host platform's measurement engines and signal processing: SimulationType (BriroDor.MAC.PhysicsEnums).
namespace BriroDor.MAC.PhysicsEnums
{
    public enum SimulationType
    {
        DigitalIF,
        Hardware,
        Ads,
        Cw,
        Noise,
        Normal,
        Pulse,
        None_real_measurements,
        SignalAnalyzerSource,
        None,
        NormalMeasurement,
        NoSimulation,
        FileReplay,
        SimOff,
        SG,
        Player,
        PSA,
        VSA,
        Simulate,
        Analysis,
        Live,
    }
}
