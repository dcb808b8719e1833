// Stand-in for the host platform's services: VSATraceDataFormat (Keysight.SA.Hooks), the data types of VSA trace
// arrays as the VSA state takes them: their VARTYPE codes.
namespace Keysight.SA.Hooks
{
    public static class VSATraceDataFormat
    {
        public const short Short16r = 2;
        public const short DataArray32r = 4;
        public const short Double64r = 5;
        public const short Boolean16r = 11;
    }
}
