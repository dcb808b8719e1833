// Stand-in for the host platform's VSA engine: Signal2Strings (BriroDor.Vsa).
namespace BriroDor.Vsa
{
    public class Signal2Strings
    {
        public const string DemodLTETimeScaleFactor = "DemodLTETimeScaleFactor";
        public const string DemodLTEUseRelPowerLvls = "DemodLTEUseRelPowerLvls";
        public const string DemodLTE_DL_Count = "DemodLTE_DL_Count";
    }
}
