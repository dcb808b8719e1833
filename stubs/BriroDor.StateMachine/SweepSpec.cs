// Stand-in for the host platform's services: SweepSpec (BriroDor.StateMachine).
namespace BriroDor.StateMachine
{
    public class SweepSpec
    {
        public enum DataSourceType
        {
            FileFreqResp,
            Instrument,
        }
        public enum SimulationType
        {
            SweepData,
        }
    }
}
