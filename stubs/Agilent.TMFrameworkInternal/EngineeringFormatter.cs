// Stand-in for the host platform's services: EngineeringFormatter (Agilent.TMFrameworkInternal).
namespace Agilent.TMFrameworkInternal
{
    public class EngineeringFormatter
    {
        public static global::System.IFormatProvider Default { get; set; }
    }
}
