// Stand-in for the host platform's data model: ISADataElement (Keysight.SA.Data), the data element a
// parameter hands the SCPI and UI layers. Its inner element carries the value; HookSetValue writes a
// value into it, which reaches the parameter.
namespace Keysight.SA.Data
{
    public interface ISADataElement
    {
        Keysight.Ccl.Api.UI.DataElement InnerDataElement { get; }
        void HookSetValue(Keysight.Ccl.Api.UI.DataElement innerDataElement, object value, bool notify);
    }

    // The element of any data object: its value is the object's value.
    public class DataObjectElement : Keysight.Ccl.Api.UI.DataElement, ISADataElement
    {
        readonly DataObject _owner;
        public DataObjectElement(DataObject owner) { _owner = owner; }
        public override object ObjectValue { get { return _owner.Value; } set { _owner.Value = value; OnValueChanged(); } }
        public Keysight.Ccl.Api.UI.DataElement InnerDataElement { get { return this; } }
        public void HookSetValue(Keysight.Ccl.Api.UI.DataElement innerDataElement, object value, bool notify) { (innerDataElement ?? this).ObjectValue = value; }
    }
}
