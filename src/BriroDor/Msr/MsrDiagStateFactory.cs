/*
 * Creates one diagnostic boolean parameter, on by default, and binds it to a SCPI command path.
 */
using Keysight.SA.Data;

namespace BriroDor.Msr
{
    public class MsrDiagStateFactory : BriroDor.Application.StateFactoryBase
    {
        public MsrDiagStateFactory() : base("MsrDiagStateFactory")
        {
            _limitPresetState = new BooleanParameter
            {
                Key = "LimitPresetState",
                DefaultValue = true
            };

            // Square brackets mark :STATe as an optional SCPI node.
            SetScpiCommand(_limitPresetState, ":DIAGnostic:LPReset[:STATe]");
        }

        private readonly IBooleanParameter _limitPresetState;
    }
}
