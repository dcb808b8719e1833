// Stand-in for the host platform's command (SCPI) and UI layer: CommandUIAction (Keysight.Ccl.Api.UI.UIAdapters).
using System;
using System.Linq;
using Keysight.SA.Data;

namespace Keysight.Ccl.Api.UI.UIAdapters
{
    // Runs a command's handler with the values of its settings; a value the handler returns goes into the target setting.
    public class CommandUIAction : UIAction
    {
        public CommandUIAction(Delegate handler, IScpiSetting target = null, params IScpiSetting[] parameters) { Handler = handler; Target = target; Settings = parameters ?? new IScpiSetting[0]; }
        public CommandUIAction(Delegate handler, IScpiSetting target = null, DataElement[] dataElements = null) : this(handler, target, (IScpiSetting[])dataElements) { }
        // The pre-command runs first with the same values; either handler may be null.
        public CommandUIAction(object preCommand, Delegate handler, IScpiSetting target, params IScpiSetting[] parameters) : this(handler, target, parameters) { PreCommand = preCommand as Delegate; }

        public Delegate PreCommand { get; }

        public Delegate Handler { get; }
        public IScpiSetting Target { get; }
        public IScpiSetting[] Settings { get; }

        internal void Execute()
        {
            // A handler that takes one value more than the settings give reads the target first.
            var settings = Settings;
            UIActionInvoker.Invoke(PreCommand, settings);
            if (Target != null && Handler != null && Handler.Method.GetParameters().Length == settings.Length + 1)
                settings = new[] { Target }.Concat(settings).ToArray();
            object result = UIActionInvoker.Invoke(Handler, settings);
            if (Target != null && Handler != null && Handler.Method.ReturnType != typeof(void)) Target.ObjectValue = result;
        }
    }
}
