// Stand-in for the host platform's data model: StatusDefs (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class StatusDefs
    {
        public static global::Keysight.Ccl.Api.ScpiStatusNumber StatusNumExecuteError { get; set; }
        public static global::Keysight.Ccl.Api.ScpiStatusNumber StatusNumSettingsConflict { get; set; }
    }
}
