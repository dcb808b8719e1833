// Stand-in for the host platform's command (SCPI) and UI layer: NameStringDemodConfig (Keysight.Ccl.Api.UI.Scpi).
namespace Keysight.Ccl.Api.UI.Scpi
{
    // Keys of the data dictionary.
    public static class NameStringDemodConfig
    {
        public const string DemodLTELinkType = "DemodLTELinkType";
        public const string LteAdvEvmSelectedComponentCarrier = "LteAdvEvmSelectedComponentCarrier";
    }
}
