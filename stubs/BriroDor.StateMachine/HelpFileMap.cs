// Stand-in for the host platform's services: HelpFileMap (BriroDor.StateMachine).
namespace BriroDor.StateMachine
{
    public class HelpFileMap
    {
        public static object SoftwareFeatureList_Spot_Frequency { get; set; }
    }
}
