// Stand-in for the host platform's command (SCPI) and UI layer: QueryUIAction (Keysight.Ccl.Api.UI.UIAdapters).
using System;
using Keysight.SA.Data;

namespace Keysight.Ccl.Api.UI.UIAdapters
{
    // Runs a query's handler (after an optional pre-query) with the values of its settings and keeps the answer in the result setting.
    public class QueryUIAction : UIAction
    {
        public static readonly QueryUIAction Empty = new QueryUIAction(null, null);

        public QueryUIAction(Delegate handler, IScpiSetting output, params IScpiSetting[] parameters) : this(null, handler, output, parameters) { }
        // The pre-query runs first with the same values; a caller without one passes null.
        public QueryUIAction(object preQuery, Delegate handler, IScpiSetting output, params IScpiSetting[] parameters)
        {
            PreQuery = preQuery as Delegate; Handler = handler; Result = output; Settings = parameters ?? new IScpiSetting[0];
        }

        public Delegate PreQuery { get; }
        public Delegate Handler { get; }
        public IScpiSetting Result { get; }
        public IScpiSetting[] Settings { get; }

        internal void Execute()
        {
            UIActionInvoker.Invoke(PreQuery, Settings);
            object answer = UIActionInvoker.Invoke(Handler, Settings);
            if (Result != null && Handler != null && Handler.Method.ReturnType != typeof(void)) Result.ObjectValue = answer;
        }
    }
}
