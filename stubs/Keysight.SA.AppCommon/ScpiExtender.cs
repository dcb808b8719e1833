// Stand-in for the host platform's services: ScpiExtender (Keysight.SA.AppCommon).
// Keeps the remote command, query and aliases given to each parameter or parameter array (its SCPI table)
// and answers them back; a null command leaves the parameter without one.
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
        }
        public void SetScpiQuery(object parameter) => SetScpiQuery(parameter, null);
        public void SetScpiQuery(object parameter, string query, bool a2 = false, bool a3 = false, bool a4 = false)
        {
            if (parameter != null) For(parameter).Query = query;
        }
        public void SetScpiAlias(object parameter, string alias, bool a2 = false, bool a3 = false, bool a4 = false)
        {
            if (parameter != null && alias != null) For(parameter).Aliases.Add(alias);
        }
        public void SetImmediateActionCommand(object action, string command) => SetScpiCommand(action, command);
        public void SuppressAmbiguousMnemonicCollisionWarning(object parameter) { if (parameter != null) For(parameter).SuppressCollisionWarning = true; }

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
