// Stand-in for the host platform's services: PreviewSettingsUtil (BriroDor.Utils).
namespace BriroDor.Utils
{
    public class PreviewSettingsUtil
    {
    }
}
