// Stand-in for the host platform's data model: AppSetting (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class AppSetting
    {
        public static object SaveRecallType { get; set; }
    }
}
