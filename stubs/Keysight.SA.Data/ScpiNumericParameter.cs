// Stand-in for the host platform's data model: ScpiNumericParameter<T> (Keysight.SA.Data), a numeric
// SCPI argument read into its typed data element.
using Keysight.Ccl.Api.UI;

namespace Keysight.SA.Data
{
    public class ScpiNumericParameter<T> : Keysight.Ccl.Api.UI.Scpi.ScpiNumericParameter
    {
        public ScpiNumericParameter(IScpiSetting dataElement) : base(dataElement) { }
        public new TypedDataElement<T> DataElement { get { return base.DataElement as TypedDataElement<T>; } set { base.DataElement = value; } }
    }
}
