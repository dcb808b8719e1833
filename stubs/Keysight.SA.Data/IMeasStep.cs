// Stand-in for the host platform's data model: IMeasStep (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public interface IMeasStep
    {
        global::TallalorVsaDataLib.VsaDataVector this[short index] { get; set; }
        void LimitState(global::AgtVsaDataLib.IState state);
        void UpdateFromState(global::AgtVsaDataLib.IState state);
        void UpdatePass1(global::AgtVsaDataLib.IState state);
        global::AgtVsaDataLib.IState get_InputItem(int index);
        object get_OutputItem(double index);
        void set_InputItem(double index, object item);
        void set_Parameter(string name, int value);
        string DisplayName { get; set; }
        global::TallalorTrace.ITraceThread IfcTraceThread { get; set; }
        int InputCount { get; set; }
        object MeasSection { get; set; }
        string Name { get; set; }
        int OutputCount { get; set; }
        int index { get; set; }
    }
}
