// Stand-in for the host platform's command (SCPI) and UI layer: OverlappedOperationUIAction (Keysight.Ccl.Api.UI.UIAdapters).
using System;
using Keysight.SA.Data;

namespace Keysight.Ccl.Api.UI.UIAdapters
{
    // Starts an operation that finishes later: the handler gets an event that it sets when the operation is done.
    public class OverlappedOperationUIAction : UIAction
    {
        public OverlappedOperationUIAction(Delegate handler, IScpiSetting target, params IScpiSetting[] settings) { Handler = handler; Target = target; Settings = settings ?? new IScpiSetting[0]; }

        public Delegate Handler { get; }
        public IScpiSetting Target { get; }
        public IScpiSetting[] Settings { get; }

        internal void Execute()
        {
            foreach (var setting in Settings)
                if (setting is OverlappedOperationEventDataElement element) element.ObjectValue = new OverlappedOperationEvent();
            UIActionInvoker.Invoke(Handler, Settings);
        }
    }
}
