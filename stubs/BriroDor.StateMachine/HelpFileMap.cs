// Stand-in for the host platform's services: HelpFileMap (BriroDor.StateMachine), the help topic ids of features
// that the measurements' own code does not number. The real map's ids are not here: each topic gets an id of
// its own, clear of the ids the measurements set themselves.
namespace BriroDor.StateMachine
{
    public class HelpFileMap
    {
        public const int SoftwareFeatureList_Spot_Frequency = 60001;
    }
}
