// Stand-in for the host platform's command (SCPI) and UI layer: ScpiQuery (Keysight.Ccl.Api.UI.Scpi).
using System.Collections.Generic;
using System.Linq;
using Keysight.Ccl.Api.UI.UIAdapters;
using Keysight.SA.Data;

namespace Keysight.Ccl.Api.UI.Scpi
{
    // A query form of a node: its parameters take the arguments, its action runs, its results form the reply.
    public class ScpiQuery
    {
        public ScpiQuery(ScpiParameter[] inputData = null, UIAction uiAction = null, params ScpiParameter[] outputData)
        {
            Parameters = inputData ?? new ScpiParameter[0];
            Action = uiAction;
            Results = outputData ?? new ScpiParameter[0];
        }

        public ScpiParameter[] Parameters { get; }
        public UIAction Action { get; }
        public ScpiParameter[] Results { get; }
        public List<UIAction> OptionActions { get; } = new List<UIAction>();

        internal string Execute(IList<string> arguments)
        {
            ScpiArguments.Read(Parameters, arguments);
            ScpiArguments.Run(Action);
            if (Results.Length == 0 && Action is QueryUIAction query && query.Result != null)
                return new ScpiParameter(query.Result).Reply();
            return string.Join(",", Results.Where(r => r != null).Select(r => r.Reply()));
        }
    }
}
