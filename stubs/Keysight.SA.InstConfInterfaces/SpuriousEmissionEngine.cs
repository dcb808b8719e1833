// Stand-in for the host platform's data model: SpuriousEmissionEngine (Keysight.SA.InstConfInterfaces).
namespace Keysight.SA.InstConfInterfaces
{
    public class SpuriousEmissionEngine
    {
        public class ResultRecord
        {
        }
    }
}
