// Stand-in for the host platform's data model: IxSAConfiguration (Keysight.SA.InstConfInterfaces), the instrument's configuration service.
namespace Keysight.SA.InstConfInterfaces
{
    public class IxSAConfiguration
    {
        public ProductFamilyEnum CurrentFamilyConfigName { get => CurrentFamilyConfig.ProductFamily; set => CurrentFamilyConfig.ProductFamily = value; }
        public FamilyConfig CurrentFamilyConfig { get; } = new FamilyConfig();
        public class FamilyConfig
        {
            public ProductFamilyEnum ProductFamily { get; set; }
        }
    }
}
