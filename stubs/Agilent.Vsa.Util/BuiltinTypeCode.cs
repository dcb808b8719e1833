// Stand-in for the host platform's VSA engine: BuiltinTypeCode (Agilent.Vsa.Util).
namespace Agilent.Vsa.Util
{
    public class BuiltinTypeCode
    {
        public const string Bool = "Bool";
        public const string Double = "Double";
        public const string Float = "Float";
        public const string Short = "Short";
    }
}
