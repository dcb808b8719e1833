// Stand-in for the host platform's data model: IMeasStep (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public interface IMeasStep
    {
        global::TallalorVsaDataLib.VsaDataVector this[short p0] { get; set; }
        void LimitState(global::AgtVsaDataLib.IState p0);
        void UpdateFromState(global::AgtVsaDataLib.IState p0);
        void UpdatePass1(global::AgtVsaDataLib.IState p0);
        global::AgtVsaDataLib.IState get_InputItem(int p0);
        object get_OutputItem(double p0);
        void set_InputItem(double p0, object p1);
        void set_Parameter(string p0, int p1);
        string DisplayName { get; set; }
        global::TallalorTrace.ITraceThread IfcTraceThread { get; set; }
        int InputCount { get; set; }
        object MeasSection { get; set; }
        string Name { get; set; }
        int OutputCount { get; set; }
        int index { get; set; }
    }
}
