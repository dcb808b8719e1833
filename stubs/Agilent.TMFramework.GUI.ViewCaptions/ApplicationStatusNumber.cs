// Stand-in for the host platform's services: ApplicationStatusNumber (Agilent.TMFramework.GUI.ViewCaptions).
namespace Agilent.TMFramework.GUI.ViewCaptions
{
    public class ApplicationStatusNumber
    {
        public static object NumericParameterRange { get; set; }
        public static object SettingsConflictDataInvalid { get; set; }
    }
}
