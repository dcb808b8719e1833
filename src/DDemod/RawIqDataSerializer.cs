/*
 * Exports the measurement's raw IQ samples from the data dictionary to a text file, and offers
 * that export as a SCPI command under the production service branch. ConnectSpiderman registers a
 * command whose file-name argument reaches ExportIqRawData(string). That method resolves the path
 * through DoExport and AddDefaultPath and hands an open writer to ExportIqRawData(StreamWriter).
 * Import is not offered: the serializer is marked non-importable and DoImport reads nothing.
 */
using System;
using System.IO;
using System.Text;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI.UIAdapters;
using BriroDor.InstInterfaces;
using BriroDor.Serialize;
using BriroDor.Utils;
using Keysight.SA.AppCommon;
using System.Collections.Generic;
using Keysight.SA.Data;
using StringParameter = Keysight.Ccl.Api.UI.Scpi.StringParameter;

// The serializer for DDemod Raw Data

namespace BriroDor.Measurements.DDemod
{
    internal class RawIqDataSerializer : DataSerializerBase
    {
        /// <summary>
        /// Source of both the interval value and the interleaved IQ array that are read on each
        /// export.
        /// </summary>
        private IDataDictionary _dict;
        /// <summary>
        /// Node name inserted into the SCPI path, e.g. "X" gives
        /// ":SERVice[:PRODuction]:X:STORe:RIQData".
        /// </summary>
        private string _scpiName;

        /// <summary>
        /// The initial directory is dirName plus "\IqData"; _importable false marks this serializer
        /// as export-only.
        /// </summary>
        public RawIqDataSerializer(IDataDictionary dict, string scpiName, string dirName)
        {
            _dict = dict;
            _scpiName = scpiName;
            _fileHeader.FileType = "Raw IQ Data";
            _fileExtension = "txt";
            _fileNameFilter = "Raw IQ Data (*.txt)|*.txt|";
            _filePrefix = "RawIqData";
            _initialDirectory = dirName + "\\" + "IqData";
            _importable = false;
        }

        /// <summary>
        /// Names that do not start with a drive such as "C:" go under AutoFileDirectory, and ".txt"
        /// is added when the path has no '.', e.g. "iq" becomes AutoFileDirectory + "\iq.txt".
        /// </summary>
        private void AddDefaultPath(ref string fileName)
        {
            string drivePath = String.Empty;
            if (fileName.Length > 1)
                drivePath = fileName.Substring(0, 2);

            if (!drivePath.EndsWith(":"))
            {
                string defaultPath = AutoFileDirectory;
                fileName = defaultPath + "\\" + fileName;
            }

            int dotIndex = fileName.IndexOf('.');
            if (dotIndex < 0)
                fileName = fileName + ".txt";
        }

        /// <summary>
        /// The bool from DoExport is discarded, so an empty name shows up only as the posted error.
        /// </summary>
        public void ExportIqRawData(string path)
        {
            DoExport(path, 0);
        }

        protected override bool DoExport(string path, int index)
        {
            if (path.Length < 1)
            {
                IMessageService msg = InstrumentServiceProvider.GetService<IMessageService>();
                msg.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.EmptyFilename, "The file name cannot be empty!");
                return false;
            }

            AddDefaultPath(ref path);

            // The using block disposes the writer even if writing throws; append is false, so any
            // existing file is replaced.
            using (StreamWriter writer = new StreamWriter(path, false, Encoding.ASCII))
            {
                ExportIqRawData(writer);
            }

            return true;
        }

        // Export IQ format : 
        // Row 0 : Actual acquisition sample interval
        // Remaining rows: I <space> Q
        public void ExportIqRawData(StreamWriter sw)
        {
            // Both dictionary values are read at export time, so the file reflects the results
            // current at that moment.
            double actSampRate = (_dict.SafeGet<IDoubleParameter>("ResActualAcqSampleInterval")).Value;
            sw.WriteLine(actSampRate);

            SAListParameter<float> pData =
            _dict.SafeGet<SAListParameter<float>>("ResIqRawDataV");

            // The values are interleaved I,Q and integer division drops an odd trailing element: 5
            // values give 2 rows, built from [0],[1] and [2],[3].
            int numRows = pData.Value.Length / 2;
            float iQVal;
            float qQVal;
            for (int inRow = 0; inRow < numRows; inRow++)
            {
                iQVal = pData.Value[2 * inRow];
                qQVal = pData.Value[2 * inRow + 1];

                sw.WriteLine(iQVal.ToString() + " " + qQVal.ToString());
            }
        }

        /// <summary>
        /// Performs no import: returns true without touching the path or any file.
        /// </summary>
        protected override bool DoImport(string path, int index, List<IRecallWarning> warnings = null)
        {
            return true;
        }

        public override bool CheckFileExtension(string path)
        {
            string extName = Path.GetExtension(path).ToLower();
            return extName == ".txt";
        }

        protected override string GetValidFileExtensions(int index, bool isImport)
        {
            return ".txt";
        }

        /// <summary>
        /// Registers the command only when LicenseUtil.IsDiskAccessAllowed is true; otherwise
        /// nothing is added to the tree.
        /// </summary>
        public void ConnectSpiderman(ScpiTree tree)
        {
            if (LicenseUtil.IsDiskAccessAllowed == true)
            {
                ScpiNode root;

                // The STORe child is found or created under this root before the RIQData leaf is
                // added beneath it.
                root = tree.FindNode(":SERVice[:PRODuction]:" + _scpiName);
                // All leaf node should be created under the parent node ":STORe"
                ScpiUtil.FindOrCreateChildNode(root, "STORe");

                // Export IQ RAW Data
                ScpiCommand exportIqCmd;
                // The parameter and the action share this StringDataElement, which is how the file
                // name given with the command reaches ExportIqRawData.
                StringDataElement fileName = new StringDataElement(String.Empty);
                StringParameter fileNameParam = new StringParameter(fileName);
                // The delegate's string signature selects the ExportIqRawData(string) overload,
                // not the StreamWriter one.
                CommandUIAction exportLogAction = new CommandUIAction(new ExportImportDelegate(ExportIqRawData), null, fileName);
                exportIqCmd = new ScpiCommand(new StringParameter[] { fileNameParam }, exportLogAction);
                tree.AddNodeToRoot(":SERVice[:PRODuction]:" + _scpiName + ":STORe:" + "RIQData", exportIqCmd, null);
            }
        }

        private delegate void ExportImportDelegate(string fileName);
    }
}
