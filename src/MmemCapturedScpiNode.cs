/*
 * Adds a CAPTured child under the MMEMory:STORe and MMEMory:LOAD SCPI nodes, so a remote command
 * carrying a file name exports or imports capture buffer 0. Each child binds a StringDataElement
 * both to the command's StringParameter and to a CommandUIAction, whose delegate receives the
 * name. The delegates call ExportData or ImportData, which resolve the name against the
 * save/recall service's default directory for that data type. The nodes are added only when the
 * license allows disk access.
 */
using System;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI.UIAdapters;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api;
using BriroDor.Utils;
using BriroDor.InstInterfaces;
using BriroDor.Serialize;
using System.IO;
using Keysight.SA.Data;
using StringParameter = Keysight.Ccl.Api.UI.Scpi.StringParameter;

namespace BriroDor.Measurements
{
    public class MmemCapturedScpiNode
    {
        public MmemCapturedScpiNode()
        {
        }

        /// <summary>
        /// Used for STORe case as only one name is needed to convey the information needed
        /// </summary>
        public delegate void MmemStoreDelegate(string path);

        /// <summary>
        /// Used for LOAD case
        /// </summary>
        public delegate void MmemLoadDelegate(string path);
 
        /// <summary>
        /// The MMEMory:STORe and MMEMory:LOAD nodes are used without a null check, so they must
        /// already exist in the tree before this is called.
        /// </summary>
        public static void AddScpiMmemCapturedNode(ScpiTree theTree)
        {
            if (LicenseUtil.IsDiskAccessAllowed)
            {
                AddMmemStoreNode(theTree);
                AddMmemLoadNode(theTree);
            }

        }
        private static void AddMmemStoreNode(ScpiTree theTree)
        {
            ScpiNode mmemLearnNode = theTree.FindNode("MMEMory:STORe");
            // The same element is given to the SCPI parameter and to the action's setting list,
            // which ties the command's string argument to the store delegate.
            StringDataElement nameParam = new StringDataElement("");
            StringParameter fileParam = new StringParameter(nameParam);
            CommandUIAction uiAction = new CommandUIAction(
                new MmemStoreDelegate(DoMmemStorCaptured),
                null, new IScpiSetting[] { nameParam });
            ScpiCommand mmemLearn = new ScpiCommand(new ScpiParameter[] { fileParam }, uiAction);

            ScpiNode newch2 = new ScpiNode("CAPTured", mmemLearn);
            mmemLearnNode.AddChild(newch2);
        }

        /// <summary>
        /// Always exports the capture buffer at index 0.
        /// </summary>
        public static void DoMmemStorCaptured(string path)
        {
            ExportData(path, DataContainerType.CaptureBuffer, 0);
        }
        /// <summary>
        /// This is an implementation for exporting data without prompting the user through the UI
        /// Extension of SaveRecall.Core.DoExport
        /// </summary>
        /// <param name="filename">Name or path of file to save to</param>
        /// <param name="type">The type of data to save</param>
        /// <param name="index">Index of the data to save</param>
        public static void ExportData(string filename, DataContainerType type, int index)
        {
            ISaveRecallService saveRecall = InstrumentServiceProvider.GetService<ISaveRecallService>();

            // Path.Combine keeps a rooted filename as is, so an absolute path overrides the
            // default directory and a bare name such as "cap.csv" lands inside it.
            string filepath = Path.Combine(saveRecall.GetDataDefaultDirectory(type, null), filename);
            // The path is passed by ref, so the service may change it; the changed value is not
            // used afterwards.
            saveRecall.DoExportDataToFile(ref filepath, type, index);
        }
        private static void AddMmemLoadNode(ScpiTree theTree)
        {
            ScpiNode mmemLoadNode = theTree.FindNode("MMEMory:LOAD");
            // Mirrors the store node: the shared element carries the file name into the load
            // delegate.
            StringDataElement nameParam = new StringDataElement("");
            StringParameter fileParam = new StringParameter(nameParam);
            CommandUIAction uiAction = new CommandUIAction(
                new MmemLoadDelegate(DoMmemLoadCaptured),
                null, new IScpiSetting[] { nameParam });
            ScpiCommand mmemLoad = new ScpiCommand(new ScpiParameter[] { fileParam }, uiAction);

            ScpiNode newch2 = new ScpiNode("CAPTured", mmemLoad);
            mmemLoadNode.AddChild(newch2);
        }

        /// <summary>
        /// Always imports into the capture buffer at index 0.
        /// </summary>
        public static void DoMmemLoadCaptured(string path)
        {
            ImportData(path, DataContainerType.CaptureBuffer, 0);
        }
        /// <summary>
        /// This is an implementation for importing data without prompting the user through the UI
        /// Extension of SaveRecall.Core.DoImport
        /// </summary>
        /// <param name="filename">Name or path of file to load from</param>
        /// <param name="type">The type of data to load</param>
        /// <param name="index">Index of the data to load</param>
        public static void ImportData(string filename, DataContainerType type, int index)
        {
            ISaveRecallService saveRecall = InstrumentServiceProvider.GetService<ISaveRecallService>();
            // Resolved the same way as in ExportData, so a relative name is looked up in the
            // default directory for the data type.
            string filepath = Path.Combine(saveRecall.GetDataDefaultDirectory(type, null), filename);
            saveRecall.DoImportDataFromFile(filepath, type, index);
        }
    }
}
