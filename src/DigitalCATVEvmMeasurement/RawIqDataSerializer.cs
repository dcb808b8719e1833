/*
 * Writes raw IQ samples held in the data dictionary to an ASCII text file, and only exports.
 * ConnectSpiderman registers a SCPI command at :SERVice[:PRODuction]:<scpiName>:STORe:RIQData. Its
 * string argument goes to ExportIqRawData(string), which calls DoExport. DoExport rejects an empty
 * name and completes the name with AddDefaultPath. The StreamWriter overload then writes the
 * sample interval, followed by one I/Q pair per line.
 */
using System;
using System.IO;
using System.Text;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI.UIAdapters;
using Keysight.NativeMemory.Arrays;
using BriroDor.Application;
using BriroDor.Data;
using BriroDor.InstInterfaces;
using BriroDor.Serialize;
using BriroDor.Types;
using BriroDor.Utils;
using Keysight.SA.Data;
using StringParameter = Keysight.Ccl.Api.UI.Scpi.StringParameter;


namespace BriroDor.Measurements.DigitalCATVEvmMeasurement
{
    class RawIqDataSerializer : DataSerializerBase
    {
        /// <summary>
        /// Source of the ResActualAcqSampleInterval and ResIqRawDataV entries, both read only when
        /// an export runs.
        /// </summary>
        IDataDictionary _dict;
        /// <summary>
        /// Node name under :SERVice[:PRODuction] that the STORe:RIQData command is attached to.
        /// </summary>
        string _scpiName;
        
        public RawIqDataSerializer(IDataDictionary dict, string scpiName, string dirName)            
        {            
            _dict = dict;
            _scpiName = scpiName;            
            
            _fileHeader.FileType = "Raw IQ Data";
            _fileExtension = "txt";
            _fileNameFilter = "Raw IQ Data (*.txt)|*.txt|";
            _filePrefix = "RawIqData";            
            // Exported files are proposed under an IqData subfolder of the directory given by the
            // caller.
            _initialDirectory = dirName + @"\IqData";
            // Import is switched off here, which matches the DoImport override below that does
            // nothing.
            _importable = false;
        }

        /// <summary>
        /// This function ensures a full path and a valid extension.
        /// </summary>        
        private void AddDefaultPath(ref string fileName)
        {
            // Stays empty for names shorter than two characters, so those always get the auto-file
            // directory prefixed.
            string driveLetter = string.Empty;
            if (fileName.Length > 1)
            {
                driveLetter = fileName.Substring(0, 2);
            }

            // A name whose second character is ':' (e.g. "C:\data") counts as absolute; anything
            // else, e.g. "scan", becomes AutoFileDirectory + "\scan".
            if (!driveLetter.EndsWith(":"))
            {
                string autoFileDirectory = this.AutoFileDirectory;
                string fullPath = autoFileDirectory + @"\" + fileName;
                fileName = fullPath;
            }

            //if there is no existing extension, add the default extension
            int indexOfDot = fileName.IndexOf('.', fileName.LastIndexOf('\\') + 1);
            // The dot is searched only after the last backslash, so dots in folder names are
            // ignored: "D:\v1.2\iq" gets ".txt", while "iq.csv" keeps its own extension.
            if (indexOfDot < 0)
            {
                fileName += ".txt";
            }
        }

        /// <summary>
        /// public function to export raw IQ data
        /// </summary>
        /// <param name="path"></param>
        public void ExportIqRawData(string path)
        {
            DoExport(path, 0);
        }

        protected override bool DoExport(string path, int index)
        {
            // Checked before AddDefaultPath, which would otherwise turn an empty name into a file
            // called ".txt" in the auto-file directory.
            if (path.Length < 1)
            {
                IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
                messageService.PostErrorMsg(ScpiStatusNumber.FileNameError, "The file name cannot be empty!");
                return false;
            }

            AddDefaultPath(ref path);

            // The false argument overwrites any existing file; the using block closes the writer
            // even if writing throws.
            using (StreamWriter sw = new StreamWriter(path, false, System.Text.Encoding.ASCII))
            {
                ExportIqRawData(sw);
            }
            
            return true;
        }

        /// <summary>
        /// public function to export raw IQ data
        /// </summary>
        /// <param name="sw"></param>
        public void ExportIqRawData(StreamWriter sw)
        {
            // The first line of the file is the actual acquisition sample interval, ahead of all
            // sample pairs.
            double resActlInterval = _dict.SafeGet<IDoubleParameter>("ResActualAcqSampleInterval").Value;
            sw.WriteLine(resActlInterval);         

            SAListParameter<float> sourceData = _dict.SafeGet<SAListParameter<float>>("ResIqRawDataV");
            // ResIqRawDataV is interleaved as I,Q,I,Q...; 8 floats give 4 lines, and an odd
            // trailing value is not written.
            int length = sourceData.Value.Length / 2;

            for (int i = 0; i < length; i++)
            {
                sw.WriteLine((sourceData.Value[2 * i]).ToString() + " " + (sourceData.Value[2 * i + 1]).ToString());
            }
        }

        /// <summary>
        /// Import is not supported.
        /// </summary>
        /// <param name="path"></param>
        /// <param name="index"></param>
        protected override bool DoImport(string path, int index, System.Collections.Generic.List<IRecallWarning> warnings = null)
        {
            // there is no import.                
            return true;
        }

        public override bool CheckFileExtension(string path)
        {
            // Path.GetExtension keeps the dot, and ToLower lets ".TXT" match as well.
            string extension = Path.GetExtension(path).ToLower();
            return extension == ".txt";
        }

        protected override string GetValidFileExtensions(int index, bool isImport)
        {
            return ".txt";
        }

        private delegate void ExportImportDelegate(string fileName);
        public void ConnectSpiderman(ScpiTree tree)
        {
            // Without disk access the command is never registered.
            if (LicenseUtil.IsDiskAccessAllowed)
            {
                ScpiNode node = tree.FindNode(":SERVice[:PRODuction]:" + _scpiName);
                // Makes sure the STORe child exists before the full command path is added to the
                // root.
                ScpiUtil.FindOrCreateChildNode(node, "STORe");

                // A CommandUIAction is the delegate function which is called when the ":SERVice[:PRODuction]:<name>:STORe:RIQData" SCPI is sent.
                StringDataElement fileNameState = new StringDataElement(string.Empty);
                StringParameter stringParam = new StringParameter(fileNameState);
                // The string-typed delegate binds the ExportIqRawData(string) overload. The action
                // and the string parameter share fileNameState, which carries the command's file
                // name argument.
                var SetExportAction = new CommandUIAction(new ExportImportDelegate(this.ExportIqRawData), (IScpiSetting)null, fileNameState);
                ScpiCommand AddRifleScope = new ScpiCommand(new ScpiParameter[] { stringParam }, SetExportAction);
                tree.AddNodeToRoot(":SERVice[:PRODuction]:" + _scpiName + ":STORe:RIQData", AddRifleScope, null);
            }
        }
    }    
}
