// Stand-in for the host platform's services: ScpiExtender (Keysight.SA.AppCommon).
// Keeps the remote command, query and aliases given to each parameter or parameter array (its SCPI table)
// and answers them back; a null command leaves the parameter without one. A state factory's extender holds the
// commands of that factory's settings and passes each on to the extender of the measurement it was built for.
using System.Collections;

namespace Keysight.SA.AppCommon
{
    public class ScpiExtender
    {
        public sealed class Entry
        {
            public string Command;
            public string Query;
            public readonly ArrayList Aliases = new ArrayList();
            public bool SuppressCollisionWarning;
        }

        public Hashtable ScpiTable { get; } = new Hashtable();
        // The extender that each command given here is passed on to (a state factory's: its measurement's).
        internal ScpiExtender Forward;

        Entry For(object parameter)
        {
            var e = ScpiTable[parameter] as Entry;
            if (e == null) ScpiTable[parameter] = e = new Entry();
            return e;
        }
        static string QueryOf(string command) => command == null ? null : command + "?";

        public void SetScpiCommand(object parameter) => SetScpiCommand(parameter, null);
        public void SetScpiCommand(object parameter, string command, bool a2 = false, bool a3 = false, bool a4 = false)
        {
            if (parameter == null) return;
            var e = For(parameter); e.Command = command; if (e.Query == null) e.Query = QueryOf(command);
            Forward?.SetScpiCommand(parameter, command);
        }
        // Keeps a command given through the state factory itself, which the host joins on its own.
        internal void Keep(object parameter, string command, bool alias)
        {
            if (parameter == null || command == null) return;
            var e = For(parameter);
            if (alias) { if (!e.Aliases.Contains(command)) e.Aliases.Add(command); }
            else if (e.Command == null) { e.Command = command; e.Query = QueryOf(command); }
        }
        public void SetScpiQuery(object parameter) => SetScpiQuery(parameter, null);
        public void SetScpiQuery(object parameter, string query, bool a2 = false, bool a3 = false, bool a4 = false)
        {
            if (parameter != null) For(parameter).Query = query;
            Forward?.SetScpiQuery(parameter, query);
        }
        public void SetScpiAlias(object parameter, string alias, bool a2 = false, bool a3 = false, bool a4 = false)
        {
            if (parameter != null && alias != null) For(parameter).Aliases.Add(alias);
            Forward?.SetScpiAlias(parameter, alias);
        }
        public void SetImmediateActionCommand(object action, string command) => SetScpiCommand(action, command);
        public void SuppressAmbiguousMnemonicCollisionWarning(object parameter) { if (parameter != null) For(parameter).SuppressCollisionWarning = true; Forward?.SuppressAmbiguousMnemonicCollisionWarning(parameter); }

        public void SetArrayScpiCommand(object array) => SetScpiCommand(array, null);
        public void SetArrayScpiCommand(object array, string command, bool a2 = false, bool a3 = false, bool a4 = false) => SetScpiCommand(array, command);
        public void SetArrayScpiQuery(object array) => SetScpiQuery(array, null);
        public void SetArrayScpiQuery(object array, string query, bool a2 = false, bool a3 = false, bool a4 = false) => SetScpiQuery(array, query);
        public void SetArrayScpiAlias(object array, string alias, bool a2 = false, bool a3 = false, bool a4 = false) => SetScpiAlias(array, alias);

        public string GetScpiCommand(object parameter) => (ScpiTable[parameter] as Entry)?.Command;
        public string GetScpiQuery(object parameter) => (ScpiTable[parameter] as Entry)?.Query;
        public ArrayList GetScpiAlias(object parameter) => (ScpiTable[parameter] as Entry)?.Aliases ?? new ArrayList();
        public string GetArrayScpiCommand(object array) => GetScpiCommand(array);
        public string GetArrayScpiQuery(object array) => GetScpiQuery(array);
        public ArrayList GetArrayScpiAlias(object array) => GetScpiAlias(array);
    }
}
