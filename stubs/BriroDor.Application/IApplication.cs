// Stand-in for the host platform's services: IApplication (BriroDor.Application), the application (mode)
// that owns the measurements.
namespace BriroDor.Application
{
    /// <summary>
    /// Declares the members an application exposes; it extends IDataContainer and also hands one
    /// out through DataContainer.
    /// </summary>
    public interface IApplication : global::BriroDor.InstInterfaces.IDataContainer
    {
        void SavePowerOnPersistents();
        string Name { get; }
        global::BriroDor.InstInterfaces.IDataContainer DataContainer { get; }
        global::Keysight.SA.Data.IApplicationInfo ApplicationInfo { get; }
        global::Keysight.Ccl.Api.UI.Scpi.ScpiTree ApplicationTree { get; }
        IMeasurement CurrentMeasurement { get; set; }
        bool IsStateRecalling { get; }
        bool IsSequenceRecalling { get; }
        global::BriroDor.Application.IMeasurement GetMeasurement(string name);
        void Preset(bool full);
        void RestartMeas();
        void DependencyDeferResolve();
        void DependencyResolve(object resolveType);
        event global::System.EventHandler MeasurementSwappedEvent;
        event global::System.EventHandler Presetting;
        event global::System.EventHandler Presetted;
        event global::System.EventHandler StateSaving;
        event global::System.EventHandler StateRecalling;
        event global::System.EventHandler StateRecalled;
    }
}
