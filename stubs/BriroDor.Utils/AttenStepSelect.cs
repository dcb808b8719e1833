// Stand-in for the host platform's services: AttenStepSelect (BriroDor.Utils).
namespace BriroDor.Utils
{
    public class AttenStepSelect
    {
        public static object Atten10dB { get; set; }
        public static object Atten2dB { get; set; }
        public static global::BriroDor.Utils.AttenStepSelect Auto { get; set; }
        public static object Ten { get; set; }
        public static object Two { get; set; }
        public static global::BriroDor.Utils.AttenStepSelect User { get; set; }
    }
}
