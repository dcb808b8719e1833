// Stand-in for the host platform's services: LteCevmBebopSetupHelper (BriroDor.GpsaTypes).
namespace BriroDor.GpsaTypes
{
    /// <summary>
    /// Every member is empty; all arguments are ignored.
    /// </summary>
    public class LteCevmBebopSetupHelper
    {
        public void SetupBebopParams() { }
        public LteCevmBebopSetupHelper(object paramSet, BriroDor.MAC.LteCevmMac mac) { }
        public LteCevmBebopSetupHelper() { }
        public LteCevmBebopSetupHelper(Keysight.SA.Data.DataDictionary paramSet, BriroDor.MAC.LteCevmMac mac) { }
    }
}
