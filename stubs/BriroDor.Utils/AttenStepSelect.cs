// Stand-in for the host platform's services: AttenStepSelect (BriroDor.Utils).
namespace BriroDor.Utils
{
    public enum AttenStepSelect
    {
        Atten10dB,
        Atten2dB,
        Auto,
        Ten,
        Two,
        User,
    }
}
