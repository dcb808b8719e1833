// Stand-in for the host platform's command (SCPI) and UI layer: IUserTraces (Keysight.Ccl.Api.UI).
namespace Keysight.Ccl.Api.UI
{
    public interface IUserTraces
    {
        bool AnyTraceDependsUponK();
        bool ClearTraceHistory { get; set; }
        void Copy(global::BriroDor.GPSA.ISpectrum a0, int a1);
        void Copy(int a0, int a1, int a2);
        int Count { get; set; }
        int CurrentCount { get; set; }
        void DisplayChange(int a0, bool a1);
        void Exchange(int a0, int a1);
        void InitializeTraces(bool a0);
        bool LegacyTrace { get; set; }
        bool ModeChange(int a0, global::BriroDor.GPSA.TraceTypes a1);
        int NumOfUserTraces { get; set; }
        bool SpectrogramLegacyTraceActionRequired { get; set; }
        global::BriroDor.GPSA.UserTrace this[int a0] { get; set; }
        bool TraceClearing { get; set; }
        void UpdateChange(int a0, bool a1);
        global::BriroDor.GPSA.UserTrace[] UserTraces { get; set; }
        double YAdjustDb { get; set; }
    }
}
