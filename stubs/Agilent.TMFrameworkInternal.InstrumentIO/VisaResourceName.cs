// Stand-in for the host platform's services: VisaResourceName (Agilent.TMFrameworkInternal.InstrumentIO).
namespace Agilent.TMFrameworkInternal.InstrumentIO
{
    public class VisaResourceName
    {
        public static bool IsValid(string address) => default;
    }
}
