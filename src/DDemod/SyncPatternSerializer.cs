/*
 * Writes and reads user-defined sync pattern files (.csv) through a
 * UserDefinedSyncPatternUiFunctionality shim. Export resolves the name, overwrites the file as
 * ASCII, writes the base-class header and then lets the shim append the pattern. Import resolves
 * the name, checks that the file exists and is not empty, and passes the whole text to the shim's
 * parser. SetEventsShim has to run before either direction, since both call through the shim;
 * UserDefinedSyncPatternUiFunctionality does this in its constructor.
 */
using System;
using System.IO;
using System.Text;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI.UIAdapters;
using BriroDor.InstInterfaces;
using BriroDor.Application;
using BriroDor.Serialize;
using BriroDor.Utils;
using Keysight.SA.AppCommon;
using System.Collections.Generic;

// The serializer for User Defined Sync Pattern Settings.

namespace BriroDor.Measurements.DDemod
{
    internal class SyncPatternSerializer : DataSerializerBase
    {
        /// <summary>
        /// Null until SetEventsShim is called.
        /// </summary>
        private UserDefinedSyncPatternUiFunctionality _udSyncPatternFunctionality;

        /// <summary>
        /// No measurement is held here, so a successful import restarts nothing; the initial
        /// directory is dirName plus "\SyncPattern".
        /// </summary>
        public SyncPatternSerializer(string dirName)
        {
            _fileHeader.FileType = "Sync Pattern";
            _fileExtension = "csv";
            _fileNameFilter = "Sync Pattern (*.csv)|*.csv|";
            _filePrefix = "SyncPattern";
            _initialDirectory = dirName + "\\" + "SyncPattern";
            _importable = true;
        }

        public void SetEventsShim(UserDefinedSyncPatternUiFunctionality shim)
        {
            _udSyncPatternFunctionality = shim;
        }

        /// <summary>
        /// Bare names go under AutoFileDirectory unless they start with a drive such as "E:", and
        /// ".csv" is added when the path has no '.', e.g. "sync" becomes AutoFileDirectory +
        /// "\sync.csv".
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
                fileName = fileName + ".csv";
        }

        /// <summary>
        /// Entry point used by the SCPI store command; returns the result of DoExport.
        /// </summary>
        public bool ExportSyncPattern(string path, int index)
        {
            return DoExport(path, index);
        }

        public bool ImportSyncPattern(string path, int index)
        {
            return DoImport(path, index);
        }

        /// <summary>
        /// Returns false with an EmptyFilename error for an empty name; otherwise writes the file
        /// and returns true.
        /// </summary>
        protected override bool DoExport(string path, int index)
        {
            if (path.Length < 1)
            {
                IMessageService msg = InstrumentServiceProvider.GetService<IMessageService>();
                msg.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.EmptyFilename, "The file name cannot be empty!");
                return false;
            }

            AddDefaultPath(ref path);

            StreamWriter writer = new StreamWriter(path, false, Encoding.ASCII);
            if (writer == null)
                throw new Exception("The specified file could not be opened.");

            // The header comes first, so the shim's "BitsPerSymbol" and "DATA" lines follow it;
            // the importer skips the first three lines before it looks for the data label.
            WriteHeader(writer, false);
            _udSyncPatternFunctionality.ExportSyncPatternString(writer);
            writer.Close();
            writer.Dispose();

            return true;
        }

        /// <summary>
        /// Checks run in order (non-empty name, file exists, non-zero length), each posting its own
        /// error and returning false before the file is opened.
        /// </summary>
        protected override bool DoImport(string path, int index, List<IRecallWarning> warnings = null)
        {
            if (path.Length < 1)
            {
                IMessageService msg = InstrumentServiceProvider.GetService<IMessageService>();
                msg.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.EmptyFilename, "The file name cannot be empty!");
                return false;
            }

            AddDefaultPath(ref path);

            if (!File.Exists(path))
            {
                IMessageService msg = InstrumentServiceProvider.GetService<IMessageService>();
                msg.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.FileNotFound, path);
                return false;
            }

            FileInfo fi = new FileInfo(path);
            if (fi.Length == 0)				// if the file length is zero...
            {
                IMessageService msg = InstrumentServiceProvider.GetService<IMessageService>();
                msg.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.EmptyFile,
                    ApplicationResourceHelper.GetResourceManager(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.EmptyFile),
                    BriroDor.Application.ResourceCatalog.files.Common.CommonResources.EmptyFile, path);
                return false;
            }

            StreamReader reader = new StreamReader(path, Encoding.ASCII);
            if (reader == null)
            {
                IMessageService msg = InstrumentServiceProvider.GetService<IMessageService>();
                msg.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.EmptyFile, "The specified file could not be opened.");
            }

            // Only the text is passed on, not the path; the reader is closed after the shim
            // returns, whatever its result.
            bool importSucceeded = _udSyncPatternFunctionality.ImportSyncPatternString(reader.ReadToEnd());
            reader.Close();
            reader.Dispose();

            return importSucceeded;
        }

        public override bool CheckFileExtension(string path)
        {
            // The check ignores case: ".CSV" passes, while a name with no extension does not.
            string extName = Path.GetExtension(path).ToLower();
            return extName == ".csv";
        }

        protected override string GetValidFileExtensions(int index, bool isImport)
        {
            return ".csv";
        }
    }
}
