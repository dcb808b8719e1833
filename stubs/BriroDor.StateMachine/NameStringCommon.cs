// Stand-in for the host platform's services: NameStringCommon (BriroDor.StateMachine).
namespace BriroDor.StateMachine
{
    public class NameStringCommon
    {
        public static string DemodLTETimeScaleFactor => nameof(DemodLTETimeScaleFactor);
        public static string LteAdvEvmSammGeneralMeasEnable => nameof(LteAdvEvmSammGeneralMeasEnable);
        public static string NumComponentCarriersAtSetup => nameof(NumComponentCarriersAtSetup);
    }
}
