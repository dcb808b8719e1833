// Stand-in for the host platform's services: LteCevmBebopSetupHelper (BriroDor.GpsaTypes).
namespace BriroDor.GpsaTypes
{
    public class LteCevmBebopSetupHelper
    {
        public void SetupBebopParams() { }
        public LteCevmBebopSetupHelper(object p0, BriroDor.MAC.LteCevmMac p1) { }
        public LteCevmBebopSetupHelper() { }
        public LteCevmBebopSetupHelper(Keysight.SA.Data.DataDictionary p0, BriroDor.MAC.LteCevmMac p1) { }
    }
}
