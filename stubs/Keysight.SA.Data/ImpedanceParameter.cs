// Stand-in for the host platform's data model: ImpedanceParameter (Keysight.SA.Data), in ohms.
namespace Keysight.SA.Data
{
    public class ImpedanceParameter : DoubleParameter, IImpedanceParameter
    {
        public ImpedanceParameter() { DefaultValue = 50.0; Value = 50.0; }
    }
}
