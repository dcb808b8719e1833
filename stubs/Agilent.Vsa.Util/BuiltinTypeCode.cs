// Stand-in for the host platform's VSA engine: BuiltinTypeCode (Agilent.Vsa.Util), the element
// type codes of the engine's arrays and vectors (the COM variant type numbers).
namespace Agilent.Vsa.Util
{
    public static class BuiltinTypeCode
    {
        public const short Short = 2;
        public const short Float = 4;
        public const short Double = 5;
        public const short Bool = 11;
    }
}
