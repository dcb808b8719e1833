// Stand-in for the host platform's data model: DepInfoStrings (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public class DepInfoStrings
    {
        public const string ChpIntegBwLteFddDepInfo = "ChpIntegBwLteFddDepInfo";
        public const string ChpIntegBwLteTddDepInfo = "ChpIntegBwLteTddDepInfo";
    }
}
