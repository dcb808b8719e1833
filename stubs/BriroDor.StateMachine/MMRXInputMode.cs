// Stand-in for the host platform's services: MMRXInputMode (BriroDor.StateMachine).
namespace BriroDor.StateMachine
{
    public enum MMRXInputMode
    {
        AudioMonoInput,
        AudioStereoInput,
        CalibrationInput,
    }
}
