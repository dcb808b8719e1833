// Stand-in for the host platform's services: ApplicationBase (BriroDor.Application).
namespace BriroDor.Application
{
    public class ApplicationBase
    {
        public void InitRestart(global::Keysight.Ccl.Api.UI.OverlappedOperationEvent a0) { }
        protected virtual void Dispose(bool disposing) { }
        public void DependencyDeferResolve() { }
        public void DependencyResolve(global::BriroDor.Types.DependencyResolveType a0) { }
        public static global::Keysight.Ccl.Api.UI.Scpi.ScpiNode FindOrCreateScpiNode(global::Keysight.Ccl.Api.UI.Scpi.ScpiNode a0, string a1) => default;
        public static global::Keysight.Ccl.Api.UI.Scpi.ScpiNode FindOrCreateScpiNode(global::Keysight.Ccl.Api.UI.Scpi.ScpiNode a0, string a1, global::Keysight.Ccl.Api.UI.Scpi.NumericSuffixDataElement a2) => default;
        public void SavePowerOnPersistents() { }
        public object ApplicationName { get; set; }
        public global::BriroDor.Application.MeasurementBase CurrentMeasurement { get; set; }
        public global::BriroDor.InstInterfaces.IDataDictionary DataDictionary { get; set; }
        public object DependencyResolver { get; set; }
        public bool IsStateRecalling { get; set; }
        public object Measurements { get; set; }
        public global::Keysight.SA.AppCommon.ScpiExtender ScpiExtender { get; set; }
        public object StateSharingManager { get; set; }
        public event global::System.EventHandler PonPersRecalled;
    }
}
