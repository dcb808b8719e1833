// Stand-in for the host platform's services: IApplication (BriroDor.Application).
namespace BriroDor.Application
{
    public interface IApplication
    {
        void Preset(bool a0);
        bool IsSequenceRecalling { get; set; }
        event global::System.EventHandler MeasurementSwappedEvent;
        void DependencyDeferResolve();
        void DependencyResolve(object a0);
        object GetMeasurement(string a0);
        void RestartMeas();
        object ApplicationInfo { get; set; }
        global::Keysight.Ccl.Api.UI.Scpi.ScpiTree ApplicationTree { get; set; }
        global::BriroDor.Application.IMeasurement CurrentMeasurement { get; set; }
        object DataContainer { get; set; }
        global::BriroDor.InstInterfaces.IDataDictionary DataDictionary { get; set; }
        bool IsStateRecalling { get; set; }
        string Name { get; set; }
        event global::System.EventHandler Presetted;
        event global::System.EventHandler Presetting;
        event global::System.EventHandler StateRecalled;
        event global::System.EventHandler StateRecalling;
        event global::System.EventHandler StateSaving;
    }
}
