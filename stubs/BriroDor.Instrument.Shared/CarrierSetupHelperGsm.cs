// Stand-in for the host platform's physics and hardware layer: CarrierSetupHelperGsm (BriroDor.Instrument.Shared).
namespace BriroDor.Instrument.Shared
{
    public class CarrierSetupHelperGsm
    {
        public void PrepareResources() { }
        public void ReleaseResources() { }
        public bool[] ParameterDataInvalidFlags { get; set; } = new bool[3];
        public CarrierSetupHelperGsm(global::BriroDor.InstInterfaces.IDataDictionary a0, global::BriroDor.MAC.MsrCevmMac a1) { }
        public CarrierSetupHelperGsm() { }
    }
}
