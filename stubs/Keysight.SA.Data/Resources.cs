// Stand-in for the host platform's data model: Resources (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class Resources
    {
        public static object CmdFailed { get; set; }
        public static object Custom { get; set; }
        public static object EmptyString { get; set; }
        public static object IDS_Err_Cmd_Not_Allowed { get; set; }
        public static object NoValidResult { get; set; }
        public static object SACOM_Subframe_undefined { get; set; }
    }
}
