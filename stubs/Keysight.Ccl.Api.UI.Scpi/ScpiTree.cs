// Stand-in for the host platform's command (SCPI) and UI layer: ScpiTree (Keysight.Ccl.Api.UI.Scpi).
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;

namespace Keysight.Ccl.Api.UI.Scpi
{
    // The command tree of an application: finds the node a command header names, in long or short form and with
    // numeric suffixes, sets the suffix elements and hands the arguments to the node's command or query.
    public class ScpiTree
    {
        private readonly ReaderWriterLock _lock = new ReaderWriterLock();

        public ScpiNode Root { get; } = new ScpiNode(string.Empty);

        public void AcquireReaderLock() { _lock.AcquireReaderLock(Timeout.Infinite); }
        public void ReleaseReaderLock() { _lock.ReleaseReaderLock(); }
        public void AcquireWriterLock() { _lock.AcquireWriterLock(Timeout.Infinite); }
        public void ReleaseWriterLock() { _lock.ReleaseWriterLock(); }

        public ScpiNode AddNodeToRoot(ScpiNode node) { return Root.AddChild(node); }
        public ScpiNode AddNodeToRoot(string path) { return AddNodeToRoot(path, null, null); }
        public ScpiNode AddNodeToRoot(string path, ScpiCommand command) { return AddNodeToRoot(path, command, null); }

        // Adds the path ":MMEMory:STORe:FILTer" below the root, reusing the nodes that are there, and gives its last node the command and query.
        public ScpiNode AddNodeToRoot(string path, ScpiCommand command, ScpiQuery query)
        {
            var parts = SplitPath(path);
            ScpiNode node = Root;
            for (int i = 0; i < parts.Count - 1; i++)
                node = node.FindChild(parts[i]) ?? node.AddChild(parts[i]);
            ScpiNode leaf = node.FindChild(parts[parts.Count - 1]);
            if (leaf == null) return node.AddChild(parts[parts.Count - 1], command, query);
            if (command != null) leaf.Command = command;
            if (query != null) leaf.Query = query;
            return leaf;
        }

        // The node at a path as the tree writes it (":SENSe:FREQuency") or as a header gives it (":FREQ").
        public ScpiNode FindNode(string path)
        {
            var segments = SplitPath(path).Select(s => ScpiMnemonic.Bare(s, out _)).ToList();
            ScpiNode node = Root;
            foreach (var segment in segments)
            {
                node = node.FindChild(segment);
                if (node == null) return Root.Resolve(segments, 0, new List<KeyValuePair<ScpiNode, int?>>());
            }
            return node;
        }

        public void RemoveNode(string path) { RemoveNode(FindNode(path)); }
        public void RemoveNode(ScpiNode node) { if (node != null) Root.DeleteGrandchild(node); }

        // Runs one program message unit, e.g. ":SENS:CHP:FREQ:SPAN 2 MHz" or "TRAC2:DATA?". Returns a query's reply, or null for a command.
        public string Execute(string message)
        {
            string text = message.Trim();
            int gap = text.IndexOfAny(new[] { ' ', '\t' });
            string header = gap < 0 ? text : text.Substring(0, gap);
            string rest = gap < 0 ? string.Empty : text.Substring(gap + 1);
            bool isQuery = header.EndsWith("?");
            if (isQuery) header = header.Substring(0, header.Length - 1);

            var suffixes = new List<KeyValuePair<ScpiNode, int?>>();
            ScpiNode node = Root.Resolve(SplitPath(header), 0, suffixes);
            if (node == null) throw new InstrumentException(ScpiStatusNumber.UndefinedHeader);
            foreach (var pair in suffixes)
            {
                var element = pair.Key.NumericSuffix;
                if (element == null) continue;
                // A header without a suffix gives 1, as SCPI has it; the minimum where the node asks for it or 1 is out of range.
                int value = pair.Value ?? (!element.UseMinimumAsDefault && element.MinValue <= 1 && element.MaxValue >= 1 ? 1 : element.MinValue);
                if (value < element.MinValue || value > element.MaxValue) throw new InstrumentException(ScpiStatusNumber.HeaderSuffixOutOfRange);
                element.Value = value;
            }

            var arguments = SplitArguments(rest);
            if (isQuery)
            {
                if (node.Query == null) throw new InstrumentException(ScpiStatusNumber.UndefinedHeader);
                return node.Query.Execute(arguments);
            }
            if (node.Command == null) throw new InstrumentException(ScpiStatusNumber.UndefinedHeader);
            node.Command.Execute(arguments);
            return null;
        }

        private static List<string> SplitPath(string path)
        {
            // "[:SENSe]:FREQuency" splits into "[:SENSe]" and "FREQuency"; the colon inside brackets stays with its node.
            var parts = new List<string>();
            var current = new StringBuilder();
            int depth = 0;
            foreach (char c in path.Trim())
            {
                // "FILTer[:RRC][:STATe]": an optional node after a mnemonic is a node of its own.
                if (c == '[' && depth == 0 && current.Length > 0) { parts.Add(current.ToString()); current.Clear(); }
                if (c == '[') depth++;
                if (c == ']') depth--;
                if (c == ':' && depth == 0)
                {
                    if (current.Length > 0) parts.Add(current.ToString());
                    current.Clear();
                    continue;
                }
                current.Append(c);
            }
            if (current.Length > 0) parts.Add(current.ToString());
            return parts;
        }

        private static List<string> SplitArguments(string text)
        {
            var arguments = new List<string>();
            if (string.IsNullOrWhiteSpace(text)) return arguments;
            var current = new StringBuilder();
            char quote = '\0';
            foreach (char c in text)
            {
                if (quote != '\0') { if (c == quote) quote = '\0'; current.Append(c); continue; }
                if (c == '"' || c == '\'') { quote = c; current.Append(c); continue; }
                if (c == ',') { arguments.Add(current.ToString().Trim()); current.Clear(); continue; }
                current.Append(c);
            }
            arguments.Add(current.ToString().Trim());
            return arguments;
        }
    }
}
