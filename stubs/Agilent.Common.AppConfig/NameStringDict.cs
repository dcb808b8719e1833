// Stand-in for the host platform's services: NameStringDict (Agilent.Common.AppConfig).
namespace Agilent.Common.AppConfig
{
    public class NameStringDict
    {
        public static string DemodLTEUseRelPowerLvls => nameof(DemodLTEUseRelPowerLvls);
    }
}
