// Stand-in for the host platform's command (SCPI) and UI layer: DcdMcs (Keysight.Ccl.Api.UI), one
// burst profile's modulation and coding entry; the measurement fills it from its own profile enum.
namespace Keysight.Ccl.Api.UI
{
    public class DcdMcs
    {
        private readonly System.Enum _value;
        private DcdMcs(System.Enum value) { _value = value; }
        public static implicit operator DcdMcs(System.Enum value) { return new DcdMcs(value); }
    }
}
