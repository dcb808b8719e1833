// Stand-in for the host platform's services: StatusQuestionableFreq (Keysight.SA.Hooks).
namespace Keysight.SA.Hooks
{
    public enum StatusQuestionableFreq
    {
        FortyEightHundredMhzRefUnlocked,
        HundredMhzRefUnlocked,
        LOUnlocked,
    }
}
