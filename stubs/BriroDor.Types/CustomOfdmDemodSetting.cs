// Stand-in for the host platform's data model: CustomOfdmDemodSetting (BriroDor.Types).
namespace BriroDor.Types
{
    public class CustomOfdmDemodSetting
    {
    }
}
