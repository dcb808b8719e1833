// Stand-in for the host platform's services: ScpiConstants (BriroDor.Messaging).
namespace BriroDor.Messaging
{
    public class ScpiConstants
    {
        public static string Sense => nameof(Sense);
    }
}
