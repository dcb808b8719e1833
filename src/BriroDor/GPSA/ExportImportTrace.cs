using System;
using System.Diagnostics;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.UIAdapters;
using Keysight.Ccl.Api.UI.Scpi;
using BriroDor.Utils;
using Keysight.SA.Data;
using EnumParameter = Keysight.Ccl.Api.UI.Scpi.EnumParameter;
using StringParameter = Keysight.Ccl.Api.UI.Scpi.StringParameter;

namespace BriroDor.GPSA
{
    /// <summary>
    /// Object responsible for Export/Import of a Trace.
    /// </summary>
    public class ExportImportTrace
    {
        private UserTraceGroup _traceUI;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="traceUI">Object that has knowledge about how to Export and Import a Trace</param>
        public ExportImportTrace(UserTraceGroup traceUI)
        {
            _traceUI = traceUI;
        }

        /// <summary>
        /// The delegate's parameter order must match the setting array order below, trace first and
        /// then the file name.
        /// </summary>
        private delegate void DoExportTraceDelegate(ExportTraces trace, string fileName);

        private ScpiCommand CreateMmemStoreTraceCommand()
        {
            // T1 is only the initial value of the argument; the parsed command value replaces it
            // before the action runs.
            var traceArg = new EnumDataElement(ExportTraces.T1);
            var traceParameter = new EnumParameter(traceArg);

            var fileArg = new StringDataElement(string.Empty);
            var fileParameter = new StringParameter(fileArg);

            // The settings array ties each parsed SCPI argument to the delegate's parameters in
            // the same order.
            CommandUIAction uiAction = new CommandUIAction(
                        new DoExportTraceDelegate(_traceUI.DoExportTrace), 
                        null,
                        new IScpiSetting[] {traceArg, fileArg});

            // The parameter order here fixes the command syntax: trace, then file name.
            return new ScpiCommand(new ScpiParameter[] {traceParameter, fileParameter}, uiAction);
        }

        /// <summary>
        /// The load command uses WhichTrace while the store command uses ExportTraces, so the two
        /// accept different trace enums.
        /// </summary>
        private delegate void DoImportTraceDelegate(WhichTrace trace, string fileName);

        private ScpiCommand CreateMmemLoadTraceCommand()
        {
            var traceArg = new EnumDataElement(WhichTrace.T1);
            var traceParameter = new EnumParameter(traceArg);

            var fileArg = new StringDataElement(string.Empty);
            var fileParameter = new StringParameter(fileArg);
             
            CommandUIAction uiAction = new CommandUIAction(
                        new DoImportTraceDelegate(_traceUI.DoImportTrace), 
                        null,
                        new IScpiSetting[] { traceArg, fileArg });

            return new ScpiCommand(new ScpiParameter[] {traceParameter, fileParameter}, uiAction);
        }

        /// <summary>
        /// Add the Scpi commands for Export/Import of a Trace.
        /// </summary>
        /// <param name="tree">The root node of the Scpi Tree</param>
        public void AddScpi(ScpiTree tree)
        {
            // With no tree, or when disk access is not licensed, neither the store nor the load
            // command is registered.
            if (tree != null && LicenseUtil.IsDiskAccessAllowed)
            {
                // MMEM:STOR:TRAC:DATA
                var storeTraceCommand = CreateMmemStoreTraceCommand();
                ScpiNode storeDataTraceNode = new ScpiNode("DATA", storeTraceCommand);
                // DATA is attached under an existing TRACe node so that other TRACe children
                // already in the tree are kept.
                ScpiNode storeTreeNode = tree.FindNode("MMEMory:STORe:TRACe");
                if (storeTreeNode != null)
                {
                    // If the scpi tree in application framework already has MMEM:STORe:TRACe
                    // add the DATA child to it
                    storeTreeNode.AddChild(storeDataTraceNode);
                }
                else
                {
                    // If the scpi tree in application framework does not has MMEM:STORe:TRACe
                    // create a new node TRACe then add the DATA child to it.
                    storeTreeNode = tree.FindNode("MMEMory:STORe");
                    ScpiNode storeTRACe = new ScpiNode("TRACe");
                    storeTRACe.AddChild(storeDataTraceNode);
                    storeTreeNode.AddChild(storeTRACe);
                }

                // MMEM:LOAD:TRAC:DATA
                var loadTraceCommand = CreateMmemLoadTraceCommand();
                var loadDataTraceNode = new ScpiNode("DATA", loadTraceCommand);
                // Same rule as the store side: reuse an existing TRACe node, otherwise create one
                // under MMEMory:LOAD.
                var loadTreeNode = tree.FindNode("MMEMory:LOAD:TRACe");
                if (loadTreeNode != null)
                {
                    // If the scpi tree in application framework has MMEM:LOAD:TRACe
                    // add the DATA child to it
                    loadTreeNode.AddChild(loadDataTraceNode);
                }
                else
                {
                    // If the scpi tree in application framework does not has MMEM:LOAD:TRACe
                    // create a new node TRACe then add the DATA child to it.
                    loadTreeNode = tree.FindNode("MMEMory:LOAD");
                    var loadTRACe = new ScpiNode("TRACe");
                    loadTRACe.AddChild(loadDataTraceNode);
                    loadTreeNode.AddChild(loadTRACe);
                }
            }
        }
    }
}
