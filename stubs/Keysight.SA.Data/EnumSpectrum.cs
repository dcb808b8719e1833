// Stand-in for the host platform's data model: EnumSpectrum (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class EnumSpectrum
    {
        public static global::Keysight.SA.Data.EnumSpectrum Invert { get; set; }
    }
}
