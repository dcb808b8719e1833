// Stand-in for the host platform's services: ListQueryParameter (BriroDor.Application.ScpiListQuery).
namespace BriroDor.Application.ScpiListQuery
{
    public class ListQueryParameter
    {
        public static object DataElement { get; set; }
        public static bool DoLittleEndian { get; set; }
        public static object OutputFormat { get; set; }
        public static global::Keysight.Ccl.Api.UI.Scpi.DecimalNumericParameter OutputParameter { get; set; }
    }
}
