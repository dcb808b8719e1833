using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI.UIAdapters;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using StringParameter = Keysight.Ccl.Api.UI.Scpi.StringParameter;


namespace BriroDor.Measurements
{
   /// <summary>
   /// Helper class for adding commands to the diagnostic SCPI tree.
   /// </summary>
   public static class StoreBebopInfo
   {
      public delegate void ImmediateCommandWithStringParam(string s);


      /// <summary>
      /// Adds SCPI commands to save Bebop data within the Diagnostics subsystem.
      /// :DIAG:<measurementName>:STOR:PAR(ameter)
      /// :DIAG:<measurementName>:STOR:INP:ASC(ii)
      /// :DIAG:<measurementName>:STOR:RES(ult)
      /// </summary>
      /// <param name="tree">Diagnostic tree</param>
      /// <param name="measName">Measurement short name</param>
      /// <param name="storeParamMethodDelegate">Method for saving measurement parameters</param>
      /// <param name="storeOutputMethodDelegate">Method for saving raw results</param>
      public static void AddDiagStoreBebopCommands
         (ScpiTree tree, string measName,
         ImmediateCommandWithStringParam storeParamMethodDelegate,
         ImmediateCommandWithStringParam storeOutputMethodDelegate = null,
         ImmediateCommandWithStringParam storeInputAsciiMethodDelegate = null,
         ImmediateCommandWithStringParam storeBebopAdhMethodDelegate = null)
      {
         // This reuses existing DIAG and measurement branches, so several measurements can
         // register under the same DIAGnostic root without making duplicate nodes.
         ScpiNode storeNode = FindOrAddBranch(tree, "DIAGnostic",
            measName, "STORe");  // :DIAG:WCDMA:STOR

         // One string element and one parameter are shared by every command added below. All of
         // them therefore write the file name argument into the same element.
         StringDataElement strElement = new StringDataElement("");
         // The file name argument is optional, so each command may also be sent with no argument.
         StringParameter strParameter = new StringParameter(strElement) { IsOptional = true };

         AddCommandNode(storeNode, "PARameter", storeParamMethodDelegate, strElement, strParameter);  // :DIAG:WCDMA:STOR:PAR

         // Each optional delegate left null adds no node, so only the PARameter command is sure to
         // exist.
         AddCommandNode(storeNode, "RESult", storeOutputMethodDelegate, strElement, strParameter);  // :DIAG:WCDMA:STOR:RES



         // The INPut branch is created only when it will have an ASCii child, so no empty branch
         // is added.
         if (storeInputAsciiMethodDelegate != null)
         {
            ScpiNode storeInpNode = FindOrAddBranch(storeNode, "INPut");     // :DIAG:WCDMA:STOR:INP

            AddCommandNode(storeInpNode, "ASCii", storeInputAsciiMethodDelegate, strElement, strParameter);  // :DIAG:WCDMA:STOR:INP:ASC
         }
         AddCommandNode(storeNode, "ADH", storeBebopAdhMethodDelegate, strElement, strParameter);  // :DIAG:WCDMA:STOR:ADH
      }


      /// <summary>
      /// Adds a command node for saving. Does nothing when stored node delegate handlers are unassigned.
      /// The SCPI command's single parameter is the name of the file for saving.
      /// </summary>
      /// <param name="parent">Parent SCPI node</param>
      /// <param name="mnemonic">Command mnemonic</param>
      /// <param name="method">Method (delegate) to call when command is exected</param>
      /// <param name="strElement">String element</param>
      /// <param name="strParameter">String paramater object, containing name of data file</param>
      private static void AddCommandNode
         (ScpiNode parent, string mnemonic, ImmediateCommandWithStringParam method,
         StringDataElement strElement, StringParameter strParameter)
      {
         if (method == null)
            return;
         ImmediateCommandWithStringParam strParamterDel = method;
         CommandUIAction action;
         ScpiCommand cmd;
         ScpiNode cmdNode;

         action = new CommandUIAction(strParamterDel, null, new DataElement[] { strElement });
         cmd = new ScpiCommand(new ScpiParameter[] { strParameter }, action);
         // Hidden from the customer-visible command list, but still executable.
         cmdNode = parent.AddChild(new ScpiNode(mnemonic, cmd) { CustomerVisible = false });
      }


      /// <summary>
      /// Locates a node in an SCPI tree. If it does not exist, it is added.
      /// Delimiters for paths are colons (:)
      /// </summary>
      /// <param name="tree">Scpi tree</param>
      /// <param name="root">Root node to start the search</param>
      /// <param name="path">Branch names describing the location being sought.</param>
      /// <returns>Node in the tree</returns>
      private static ScpiNode FindOrAddBranch(ScpiTree tree, string root, params string[] path)
      {
         // The first argument is looked up from the tree root. The later names are walked one
         // level at a time, with any missing level created.
         ScpiNode curNode = tree.FindNode(root) ?? tree.AddNodeToRoot(root);

         foreach (var name in path)
            curNode = FindOrAddBranch(curNode, name);
         return curNode;
      }


      /// <summary>
      /// Locates a child of an SCPI tree node. If it does not exist, it is added.
      /// </summary>
      /// <param name="parent">SCPI tree</param>
      /// <param name="mnemonic">Child's mnemonic</param>
      /// <returns>Child node</returns>
      private static ScpiNode FindOrAddBranch(ScpiNode parent, string mnemonic)
      {
         return parent.FindChild(mnemonic) ?? parent.AddChild(mnemonic);
      }
   }
}
