// Stand-in for the host platform's services: IMeasurement (BriroDor.Application), a measurement of an application.
namespace BriroDor.Application
{
    /// <summary>
    /// Declares a measurement's run control, averaging parameters and dependency-resolve calls; no
    /// behavior is defined here.
    /// </summary>
    public interface IMeasurement
    {
        string Name { get; }
        string ScpiName { get; }
        IApplication ParentApplication { get; }
        global::BriroDor.InstInterfaces.IDataDictionary DataDictionary { get; }
        global::Xsa.Measurement.Core.IMeasConfig MeasConfig { get; }
        global::Keysight.SA.Data.IIntParameter AverageCounter { get; }
        global::Keysight.SA.Data.IIntParameter AverageNumber { get; }
        global::Keysight.SA.Data.IBooleanParameter AverageState { get; }
        global::Keysight.SA.Data.IBooleanParameter ContinuousMode { get; }
        bool IsActive { get; }
        bool IsIdle();
        bool IsCounterSurpassed { get; }
        void Start();
        void Stop();
        void Pause();
        void Resume();
        void AbortAndRestart();
        void AbortAndRestart(bool forceRestart);
        void DeferResolve();
        void Resolve();
        bool IsDeferResolve();
    }
}
