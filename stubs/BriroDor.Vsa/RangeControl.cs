// Stand-in for the host platform's VSA engine: RangeControl (BriroDor.Vsa).
namespace BriroDor.Vsa
{
    public class RangeControl
    {
        public object[] PeakToAveragePowerRatio { get; set; }
        public object[] Range { get; set; }
        public object[] RangeTable { get; set; }
        public object MixerLevel(int p0) { return default; }
        public void SetRange(int p0, object p1, object p2, object p3) { }
        public void SetRoles(System.Collections.ObjectModel.Collection<System.Collections.ObjectModel.Collection<object>> p0, System.Collections.Generic.List<BriroDor.VsaAssets.LogicalChannelId> p1, Keysight.SA.Data.HardwareConfigurationInfo p2, string p3) { }
    }
}
