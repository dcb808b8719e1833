// Stand-in for the host platform's services: MaxMixerLevelRule (BriroDor.GPSA), the max mixer level rules. The members are the
// names the measurements use.
namespace BriroDor.GPSA
{
    public enum MaxMixerLevelRule
    {
        Auto,
        Input_Power,
        Taking_Power,
        User_Defined,
    }
}
