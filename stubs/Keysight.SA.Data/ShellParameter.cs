// Stand-in for the host platform's data model: ShellParameter (Keysight.SA.Data), a parameter
// with no value of its own whose SCPI query and command are built by the factories it is given.
using Keysight.Ccl.Api.UI.Scpi;

namespace Keysight.SA.Data
{
    public delegate ScpiQuery ShellQueryFactory(ScpiParameter parameter);
    public delegate ScpiCommand ShellCommandFactory(ScpiParameter parameter);

    public class ShellParameter
    {
        private readonly ShellQueryFactory _query;
        private readonly ShellCommandFactory _command;

        public ShellParameter(ShellQueryFactory query, ShellCommandFactory command) { _query = query; _command = command; }

        public ScpiQuery CreateQuery() { return _query?.Invoke(null); }
        public ScpiCommand CreateCommand() { return _command?.Invoke(null); }

        public ScpiNode CreateScpiNode(string name, bool withCommand, bool withQuery, object numericSuffix, bool p4)
        {
            return new ScpiNode(name, withCommand ? CreateCommand() : null, withQuery ? CreateQuery() : null);
        }

        public string Key { get; set; }
    }
}
