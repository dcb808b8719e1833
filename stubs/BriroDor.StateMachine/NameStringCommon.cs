// Stand-in for the host platform's services: NameStringCommon (BriroDor.StateMachine).
namespace BriroDor.StateMachine
{
    public class NameStringCommon
    {
        public static string DemodLTETimeScaleFactor => nameof(DemodLTETimeScaleFactor);
        public static global::Keysight.SA.Data.SettingKeyString LteAdvEvmSammGeneralMeasEnable => new global::Keysight.SA.Data.SettingKeyString("LteAdvEvmSammGeneralMeasEnable");
        public static string NumComponentCarriersAtSetup => nameof(NumComponentCarriersAtSetup);
    }
}
