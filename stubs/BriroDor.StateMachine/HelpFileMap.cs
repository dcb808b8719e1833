// Stand-in for the host platform's services: HelpFileMap (BriroDor.StateMachine).
namespace BriroDor.StateMachine
{
    public class HelpFileMap
    {
        public static string SoftwareFeatureList_Spot_Frequency => nameof(SoftwareFeatureList_Spot_Frequency);
    }
}
