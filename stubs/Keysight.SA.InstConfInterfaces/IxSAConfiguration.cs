// Stand-in for the host platform's data model: IxSAConfiguration (Keysight.SA.InstConfInterfaces).
namespace Keysight.SA.InstConfInterfaces
{
    public class IxSAConfiguration
    {
        public object CurrentFamilyConfigName { get; set; }
    }
}
