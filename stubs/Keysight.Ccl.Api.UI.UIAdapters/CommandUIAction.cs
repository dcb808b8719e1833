// Stand-in for the host platform's command (SCPI) and UI layer: CommandUIAction (Keysight.Ccl.Api.UI.UIAdapters).
using System;
using Keysight.SA.Data;

namespace Keysight.Ccl.Api.UI.UIAdapters
{
    // Runs a command's handler with the values of its settings; a value the handler returns goes into the target setting.
    public class CommandUIAction : UIAction
    {
        public CommandUIAction(Delegate handler, IScpiSetting target = null, params IScpiSetting[] settings) : this(null, handler, target, settings) { }
        public CommandUIAction(Delegate preCommand, Delegate handler, IScpiSetting target, params IScpiSetting[] settings)
        {
            PreCommand = preCommand; Handler = handler; Target = target; Settings = settings ?? new IScpiSetting[0];
        }
        public CommandUIAction(Delegate handler, IScpiSetting[] settings) : this(handler, null, settings) { }

        public Delegate PreCommand { get; }
        public Delegate Handler { get; }
        public IScpiSetting Target { get; }
        public IScpiSetting[] Settings { get; }

        internal void Execute()
        {
            UIActionInvoker.Invoke(PreCommand, Settings);
            object result = UIActionInvoker.Invoke(Handler, Settings);
            if (Target != null && Handler != null && Handler.Method.ReturnType != typeof(void)) Target.ObjectValue = result;
        }
    }
}
