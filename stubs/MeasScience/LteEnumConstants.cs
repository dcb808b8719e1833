// Stand-in for the host platform's services: LteEnumConstants (MeasScience).
namespace MeasScience
{
    public class LteEnumConstants
    {
    }
}
