// Stand-in for the host platform's services: SAScpiCommand (BriroDor.GPSA).
namespace BriroDor.GPSA
{
    public class SAScpiCommand
    {
        public SAScpiCommand(global::Keysight.SA.Data.StringParameter a0, global::Keysight.Ccl.Api.ListPowerParameter a1, global::Keysight.Ccl.Api.UI.UIAdapters.CommandUIAction a2) { }
        public SAScpiCommand() { }
    }
}
