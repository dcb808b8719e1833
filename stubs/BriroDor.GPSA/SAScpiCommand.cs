// Stand-in for the host platform's services: SAScpiCommand (BriroDor.GPSA).
namespace BriroDor.GPSA
{
    public class SAScpiCommand
    {
        public SAScpiCommand(global::Keysight.SA.Data.StringParameter stringParameter, global::Keysight.Ccl.Api.ListPowerParameter listPowerParameter, global::Keysight.Ccl.Api.UI.UIAdapters.CommandUIAction commandUIAction) { }
        public SAScpiCommand() { }
    }
}
