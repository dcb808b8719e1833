// Stand-in for the host platform's command (SCPI) and UI layer: SettingAttribute (Keysight.Ccl.Api.UI.Scpi).
namespace Keysight.Ccl.Api.UI.Scpi
{
    public class SettingAttribute
    {
        public enum SaveRecallType
        {
            MeasSettingRequired,
        }
    }
}
