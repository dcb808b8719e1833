// Stand-in for the host platform's command (SCPI) and UI layer: FeatureScpiBuilder (Keysight.Ccl.Api.ApplicationFramework).
using System.Linq;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI.UIAdapters;
using Keysight.SA.Data;
using EnumParameter = Keysight.Ccl.Api.UI.Scpi.EnumParameter;

namespace Keysight.Ccl.Api.ApplicationFramework
{
    // Adds a feature's commands and queries to the SCPI tree, below the given node or the tree's root.
    public class FeatureScpiBuilder
    {
        public FeatureScpiBuilder(ScpiTree tree) : this(tree, null) { }
        public FeatureScpiBuilder(ScpiTree tree, ScpiNode featureRoot) { Tree = tree; FeatureRoot = featureRoot; }

        public ScpiTree Tree { get; }
        public ScpiNode FeatureRoot { get; }

        public void AddSimpleParameterlessCommand(string path, UIAction action) { AddNode(path, new ScpiCommand(action), null); }

        // The command reads its arguments into the parameters; the query replies with them.
        public ScpiNode AddSimpleCommandQueryNode(string path, CommandUIAction command, QueryUIAction query, params ScpiParameter[] parameters)
        {
            return AddNode(path, command == null ? null : new ScpiCommand(parameters, command), query == null ? null : new ScpiQuery(null, query, parameters));
        }

        public ScpiNode AddSimpleCommandQueryNode(string path, CommandUIAction command, QueryUIAction query, params DataElement[] elements)
        {
            return AddSimpleCommandQueryNode(path, command, query, elements.Select(ParameterFor).ToArray());
        }

        private static ScpiParameter ParameterFor(DataElement element)
        {
            switch (element)
            {
                case BooleanDataElement b: return new BoolParameter(b);
                case EnumDataElement e: return new EnumParameter(e);
                case DoubleDataElement d: return new DecimalNumericParameter(d);
                case IntDataElement i: return new DecimalNumericParameter<int>(i);
                default: return new ScpiParameter(element);
            }
        }

        private ScpiNode AddNode(string path, ScpiCommand command, ScpiQuery query)
        {
            if (FeatureRoot == null) return Tree.AddNodeToRoot(path, command, query);
            ScpiNode node = FeatureRoot;
            var parts = path.Split(':').Where(p => p.Length > 0).ToList();
            for (int i = 0; i < parts.Count - 1; i++) node = node.FindChild(parts[i]) ?? node.AddChild(parts[i]);
            return node.AddChild(parts[parts.Count - 1], command, query);
        }
    }
}
