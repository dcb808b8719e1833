// Stand-in for the host platform's command (SCPI) and UI layer: IUserTraces (Keysight.Ccl.Api.UI).
namespace Keysight.Ccl.Api.UI
{
    public interface IUserTraces
    {
        bool AnyTraceDependsUponK();
        bool ClearTraceHistory { get; set; }
        void Copy(global::BriroDor.GPSA.ISpectrum source, int toTrace);
        void Copy(int fromTrace, int toTrace, int depth);
        int Count { get; set; }
        int CurrentCount { get; set; }
        void DisplayChange(int traceIndex, bool display);
        void Exchange(int trace1, int trace2);
        void InitializeTraces(bool all);
        bool LegacyTrace { get; set; }
        bool ModeChange(int traceIndex, global::BriroDor.GPSA.TraceTypes mode);
        int NumOfUserTraces { get; set; }
        bool SpectrogramLegacyTraceActionRequired { get; set; }
        global::BriroDor.GPSA.UserTrace this[int traceIndex] { get; set; }
        bool TraceClearing { get; set; }
        void UpdateChange(int traceIndex, bool update);
        global::BriroDor.GPSA.UserTrace[] UserTraces { get; set; }
        double YAdjustDb { get; set; }
    }
}
