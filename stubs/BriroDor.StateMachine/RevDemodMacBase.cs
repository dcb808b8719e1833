// Stand-in for the host platform's services: RevDemodMacBase (BriroDor.StateMachine), the base of the
// reverse-link demodulation engines: where their data comes from.
namespace BriroDor.StateMachine
{
    public class RevDemodMacBase : global::BriroDor.MAC.MacEngineBase
    {
        public string DataSourceLocation { get; set; }
        public global::BriroDor.MAC.PhysicsEnums.LocationType DataSourceLocationType { get; set; }
        public global::BriroDor.MAC.PhysicsEnums.SimulationType DataSourceSimulationType { get; set; }
    }
}
