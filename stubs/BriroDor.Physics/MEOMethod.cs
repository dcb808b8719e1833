// Stand-in for the host platform's physics and hardware layer: MEOMethod (BriroDor.Physics).
namespace BriroDor.Physics
{
    public enum MEOMethod
    {
        ClosedForm,
        BinaryFreqToAmplitude,
    }
}
