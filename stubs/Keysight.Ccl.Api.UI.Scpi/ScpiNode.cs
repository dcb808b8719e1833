// Stand-in for the host platform's command (SCPI) and UI layer: ScpiNode (Keysight.Ccl.Api.UI.Scpi).
using System;
using System.Collections.Generic;
using System.Linq;

namespace Keysight.Ccl.Api.UI.Scpi
{
    // A node of the SCPI tree: a mnemonic ("[:SENSe]", "FREQuency"), its aliases, an optional numeric suffix,
    // and the command and query that a header ending at this node runs.
    public class ScpiNode
    {
        private readonly List<string> _mnemonics = new List<string>();

        public ScpiNode(string name) : this(name, (ScpiCommand)null, (ScpiQuery)null) { }
        public ScpiNode(string name, ScpiCommand command) : this(name, command, null) { }
        public ScpiNode(string name, ScpiCommand command, ScpiQuery query)
        {
            Name = ScpiMnemonic.Bare(name, out bool optional);
            IsOptional = optional;
            _mnemonics.Add(Name);
            Command = command;
            Query = query;
        }

        public string Name { get; }
        public bool IsOptional { get; }
        public ScpiCommand Command { get; set; }
        public ScpiQuery Query { get; set; }
        public NumericSuffixDataElement NumericSuffix { get; set; }
        public bool CustomerVisible { get; set; } = true;
        public bool NumericSuffixCustomerVisible { get; set; } = true;
        public ScpiNode Parent { get; private set; }
        public List<ScpiNode> Children { get; } = new List<ScpiNode>();

        public void AddMnemonic(string mnemonic) { _mnemonics.Add(ScpiMnemonic.Bare(mnemonic, out _)); }

        public ScpiNode AddChild(ScpiNode child)
        {
            if (child == null) return null;
            child.Parent?.Children.Remove(child);
            child.Parent = this;
            Children.Add(child);
            return child;
        }
        public ScpiNode AddChild(string name) { return AddChild(new ScpiNode(name)); }
        public ScpiNode AddChild(string name, ScpiCommand command) { return AddChild(new ScpiNode(name, command)); }
        public ScpiNode AddChild(string name, ScpiCommand command, ScpiQuery query) { return AddChild(new ScpiNode(name, command, query)); }

        // The child with this mnemonic, written as in the tree ("FREQuency") or as a header gives it ("FREQ").
        public ScpiNode FindChild(string name)
        {
            string bare = ScpiMnemonic.Bare(name, out _);
            return Children.FirstOrDefault(c => c._mnemonics.Any(m => string.Equals(m, bare, StringComparison.OrdinalIgnoreCase)))
                ?? Children.FirstOrDefault(c => c.Matches(bare));
        }

        // Removes the node from wherever it hangs below this one.
        public ScpiNode DeleteGrandchild(ScpiNode node)
        {
            if (node == null) return null;
            if (Children.Remove(node)) { node.Parent = null; return node; }
            foreach (var child in Children) if (child.DeleteGrandchild(node) != null) return node;
            return null;
        }

        internal bool Matches(string text) { return _mnemonics.Any(m => ScpiMnemonic.Matches(m, text)); }

        // Finds the node that the header segments lead to from here. A segment may carry a numeric suffix;
        // an optional child may be left out. The suffixes met on the way are collected for the handler.
        internal ScpiNode Resolve(IList<string> segments, int index, List<KeyValuePair<ScpiNode, int?>> suffixes)
        {
            if (index == segments.Count)
            {
                // A header that ends here reaches the command of an optional child ("INITiate[:IMMediate]").
                if (Command != null || Query != null) return this;
                foreach (var child in Children)
                    if (child.IsOptional && child.Resolve(segments, index, suffixes) is ScpiNode found && (found.Command != null || found.Query != null)) return found;
                return this;
            }
            string segment = segments[index];
            foreach (var child in Children)
            {
                int? suffix = null;
                bool hit = child.Matches(segment);
                if (!hit)
                {
                    int cut = segment.Length;
                    while (cut > 0 && char.IsDigit(segment[cut - 1])) cut--;
                    if (cut > 0 && cut < segment.Length && child.NumericSuffix != null && child.Matches(segment.Substring(0, cut)))
                    {
                        suffix = int.Parse(segment.Substring(cut));
                        hit = true;
                    }
                }
                if (hit)
                {
                    suffixes.Add(new KeyValuePair<ScpiNode, int?>(child, suffix));
                    var found = child.Resolve(segments, index + 1, suffixes);
                    if (found != null) return found;
                    suffixes.RemoveAt(suffixes.Count - 1);
                }
                if (child.IsOptional)
                {
                    suffixes.Add(new KeyValuePair<ScpiNode, int?>(child, null));
                    var found = child.Resolve(segments, index, suffixes);
                    if (found != null) return found;
                    suffixes.RemoveAt(suffixes.Count - 1);
                }
            }
            return null;
        }
    }
}
