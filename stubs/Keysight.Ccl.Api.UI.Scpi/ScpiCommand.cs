// Stand-in for the host platform's command (SCPI) and UI layer: ScpiCommand (Keysight.Ccl.Api.UI.Scpi).
using System.Collections.Generic;
using Keysight.Ccl.Api.UI.UIAdapters;
using Keysight.SA.Data;

namespace Keysight.Ccl.Api.UI.Scpi
{
    // A command form of a node: its parameters take the arguments in order, then its action runs.
    public class ScpiCommand
    {
        public ScpiCommand(UIAction action) : this((ScpiParameter[])null, action) { }
        public ScpiCommand(ScpiParameter[] parameters, UIAction action) { Parameters = parameters ?? new ScpiParameter[0]; Action = action; }
        public ScpiCommand(ScpiParameter first, ScpiParameter second, UIAction action) : this(new[] { first, second }, action) { }

        public ScpiParameter[] Parameters { get; }
        public UIAction Action { get; }

        internal void Execute(IList<string> arguments)
        {
            ScpiArguments.Read(Parameters, arguments);
            ScpiArguments.Run(Action);
        }
    }

    internal static class ScpiArguments
    {
        // Each parameter takes the next argument; a list parameter, or a setting that holds a list, takes all that are left.
        internal static void Read(ScpiParameter[] parameters, IList<string> arguments)
        {
            int next = 0;
            foreach (var parameter in parameters)
            {
                if (parameter == null) continue;
                if (next >= arguments.Count)
                {
                    if (parameter.IsOptional) continue;
                    throw new InstrumentException(ScpiStatusNumber.UNEXPECTED_NUMBER_OF_PARAMETERS);
                }
                if (parameter.DataElement is ListDataElement list)
                {
                    var rest = new List<string>();
                    for (; next < arguments.Count; next++) rest.Add(arguments[next]);
                    list.SetTexts(rest);
                }
                else if (parameter.DataElement?.ObjectValue is ListValue)
                {
                    parameter.Accept(string.Join(",", System.Linq.Enumerable.Skip(arguments, next)));
                    next = arguments.Count;
                }
                else parameter.Accept(arguments[next++]);
            }
            if (next < arguments.Count) throw new InstrumentException(ScpiStatusNumber.UNEXPECTED_NUMBER_OF_PARAMETERS);
        }

        internal static void Run(UIAction action)
        {
            switch (action)
            {
                case CommandUIAction command: command.Execute(); break;
                case QueryUIAction query: query.Execute(); break;
                case OverlappedOperationUIAction overlapped: overlapped.Execute(); break;
            }
        }
    }
}
