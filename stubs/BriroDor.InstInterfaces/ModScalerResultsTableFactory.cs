// Stand-in for the host platform's data model: ModScalerResultsTableFactory (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public class ModScalerResultsTableFactory
    {
        public static double NotPerformed { get; set; }
    }
}
