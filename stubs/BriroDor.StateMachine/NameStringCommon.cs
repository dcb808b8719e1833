// Stand-in for the host platform's services: NameStringCommon (BriroDor.StateMachine).
namespace BriroDor.StateMachine
{
    public class NameStringCommon
    {
        public static object DemodLTETimeScaleFactor { get; set; }
        public static object LteAdvEvmSammGeneralMeasEnable { get; set; }
        public static object NumComponentCarriersAtSetup { get; set; }
    }
}
