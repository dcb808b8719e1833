// Stand-in for the host platform's services: SAScpiFactory (Keysight.SA.AppCommon).
namespace Keysight.SA.AppCommon
{
    public class SAScpiFactory
    {
        public string GroupName { get; set; }
        public global::Keysight.Ccl.Api.UI.Scpi.ScpiTree ScpiTree { get; set; }
    }
}
