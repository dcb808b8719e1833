// Stand-in for the host platform's services: NameStringDict (Agilent.Common.AppConfig).
namespace Agilent.Common.AppConfig
{
    public class NameStringDict
    {
        public static object DemodLTEUseRelPowerLvls { get; set; }
    }
}
