// Stand-in for the host platform's services: ApplicationStatusNumber (Agilent.TMFramework.GUI.ViewCaptions).
namespace Agilent.TMFramework.GUI.ViewCaptions
{
    public enum ApplicationStatusNumber
    {
        NumericParameterRange,
        SettingsConflictDataInvalid,
    }
}
