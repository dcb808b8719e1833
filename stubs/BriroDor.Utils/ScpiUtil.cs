// Stand-in for the host platform's services: ScpiUtil (BriroDor.Utils), finds or builds SCPI nodes along a header path.
namespace BriroDor.Utils
{
    public class ScpiUtil
    {
        public static void AddScpiExtender(global::Keysight.SA.AppCommon.SAScpiFactory scpiFactory, global::Keysight.SA.AppCommon.ScpiExtender scpiExtender, string typeName, string extenderName) { }
        public static global::Keysight.Ccl.Api.UI.Scpi.ScpiNode CreateOrUpdateNode(global::Keysight.Ccl.Api.UI.Scpi.ScpiTree tree, string path, global::Keysight.Ccl.Api.UI.Scpi.ScpiCommand command, global::Keysight.Ccl.Api.UI.Scpi.ScpiQuery query)
            => tree?.AddNodeToRoot(path, command, query);
        public static global::Keysight.Ccl.Api.UI.Scpi.ScpiNode CreateOrUpdateNode(global::Keysight.Ccl.Api.UI.Scpi.ScpiNode parent, string path, global::Keysight.Ccl.Api.UI.Scpi.ScpiCommand command, global::Keysight.Ccl.Api.UI.Scpi.ScpiQuery query)
        {
            var node = FindOrCreate(parent, path);
            if (node == null) return null;
            if (command != null) node.Command = command;
            if (query != null) node.Query = query;
            return node;
        }
        public static global::Keysight.Ccl.Api.UI.Scpi.ScpiNode FindOrCreateChildNode(global::Keysight.Ccl.Api.UI.Scpi.ScpiTree tree, string path) => tree?.AddNodeToRoot(path);
        public static global::Keysight.Ccl.Api.UI.Scpi.ScpiNode FindOrCreateChildNode(global::Keysight.Ccl.Api.UI.Scpi.ScpiNode parent, string path) => FindOrCreate(parent, path);
        // Walks the ':'-separated path below the parent, adding the nodes that are not there yet.
        public static global::Keysight.Ccl.Api.UI.Scpi.ScpiNode FindOrCreate(global::Keysight.Ccl.Api.UI.Scpi.ScpiNode parent, string path)
        {
            if (parent == null || path == null) return parent;
            var node = parent;
            // An optional node ("[:SENSe]") is one part, its colon within it, as the tree writes it.
            foreach (global::System.Text.RegularExpressions.Match part in global::System.Text.RegularExpressions.Regex.Matches(path, @"\[[^\]]*\]|[^:\[]+"))
                node = node.FindChild(part.Value) ?? node.AddChild(part.Value);
            return node;
        }
        public static bool IsScpiBwccEnabled(global::BriroDor.InstInterfaces.IDataDictionary data) => default;
    }
}
