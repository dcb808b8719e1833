// Stand-in for the host platform's measurement engines and signal processing: FlexCapLteCevmMeasurement (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class FlexCapLteCevmMeasurement
    {
        protected virtual void Initialize() { }
        protected virtual void InitializeDLParameters() { }
        protected virtual void SetupBebopParamsSub() { }
        public FlexCapLteCevmMeasurement(BriroDor.MAC.Sequencer.LteCevmFddInterface p0) { }
        public FlexCapLteCevmMeasurement() { }
    }
}
