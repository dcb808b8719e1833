// Stand-in for the host platform's command (SCPI) and UI layer: SAQuantityWithImpedanceDataElement (Keysight.Ccl.Api.UI).
namespace Keysight.Ccl.Api.UI
{
    public class SAQuantityWithImpedanceDataElement : DoubleDataElement
    {
        public Keysight.Dca.Hooks.ImpedanceDataElement ImpedanceDataElement { get; set; }
    }
}
