// Stand-in for the host platform's data model: _inputSignal (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class _inputSignal
    {
        public static event global::System.EventHandler AfterValueChanged;
        public static object PreviousValue { get; set; }
        public static global::BriroDor.Types.SignalInput Value { get; set; }
    }
}
