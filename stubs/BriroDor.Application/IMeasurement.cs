// Stand-in for the host platform's services: IMeasurement (BriroDor.Application).
namespace BriroDor.Application
{
    public interface IMeasurement
    {
        void Start();
        void Stop();
        void AbortAndRestart();
        void AbortAndRestart(bool a0);
        void DeferResolve();
        bool IsDeferResolve();
        void Pause();
        void Resolve();
        void Resume();
        object AverageCounter { get; set; }
        object AverageNumber { get; set; }
        object AverageState { get; set; }
        object ContinuousMode { get; set; }
        global::BriroDor.InstInterfaces.IDataDictionary DataDictionary { get; set; }
        bool IsActive { get; set; }
        bool IsCounterSurpassed { get; set; }
        object MeasConfig { get; set; }
        string Name { get; set; }
        global::BriroDor.Application.IApplication ParentApplication { get; set; }
        string ScpiName { get; set; }
    }
}
