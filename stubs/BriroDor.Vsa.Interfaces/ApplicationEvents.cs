// Stand-in for the host platform's VSA engine: ApplicationEvents (BriroDor.Vsa.Interfaces).
namespace BriroDor.Vsa.Interfaces
{
    public class ApplicationEvents
    {
        public const string StateRecalled = "StateRecalled";
    }
}
