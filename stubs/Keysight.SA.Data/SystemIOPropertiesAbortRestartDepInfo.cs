// Stand-in for the host platform's data model: SystemIOPropertiesAbortRestartDepInfo (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class SystemIOPropertiesAbortRestartDepInfo
    {
    }
}
