// Stand-in for the host platform's command (SCPI) and UI layer: BoolParameter (Keysight.Ccl.Api.UI.Scpi).
namespace Keysight.Ccl.Api.UI.Scpi
{
    public class BoolParameter : ScpiParameter
    {
        public BoolParameter(BooleanDataElement dataElement) : base(dataElement) { }
        public BoolParameter(IScpiBoolean dataElement) : base(dataElement) { }
        public new BooleanDataElement DataElement { get { return base.DataElement as BooleanDataElement; } set { base.DataElement = value; } }
    }
}
