/*
 * Saves and loads limit tables for one measurement as ASCII CSV files, on top of the legacy
 * serializer base. Export and import both first resolve the file name, then pass the stream or its
 * text to the limit functionality object, which produces and parses the limit rows itself.
 * SetEventsShim has to be called before either, since both use that object without a null check.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using BriroDor.InstInterfaces;
using BriroDor.Serialize;
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog.files.Common;
using Keysight.Ccl.Api;

namespace BriroDor.Measurements
{
    public class VmaLimitSerializer : LegacyDataSerializer
    {
        private VmaLimitUiFunctionality _limitFunctionality;
        public VmaLimitSerializer(string modeName, string measName)
        {
            _fileHeader.FileType = "Limit";
            _fileExtension = "csv";
            _fileNameFilter = "Limit Data (*.csv)|*.csv|";
            _importFileNameFilter = "Limit Data (*.csv)|*.csv";

            _filePrefix = "Limit";
            // With modeName "SA" and measName "Swept", the initial directory becomes
            // "SA\data\Swept\limits".
            _initialDirectory = modeName + @"\data\" + measName + @"\limits";

            _importable = true;
        }

        public void SetEventsShim(VmaLimitUiFunctionality shim)
        {
            _limitFunctionality = shim;
        }

        private void AddDefaultPath(ref string fileName)
        {
            // A name with a drive-style colon as its second character, such as "D:\lim.csv", is
            // kept as given; "lim1" becomes AutoFileDirectory + "\lim1"; names shorter than two
            // characters are tested whole.
            string first2Char = fileName.Length >= 2 ? fileName.Substring(0, 2) : fileName;
            if (!first2Char.EndsWith(":")) // full path contains "removable or sharable:"
            {
                string dir = AutoFileDirectory;
                fileName = dir + "\\" + fileName;
            }

            // Add the .csv extension if no extension is included
            int pos = fileName.IndexOf('.');
            // IndexOf scans the whole path, so a dot in a directory name also stops ".csv" from
            // being added.
            if (pos < 0)
            {
                fileName += ".csv";
            }
        }
        
        public bool LimitExport(string path, int index)
        {
            return DoExport(path, index);
        }
        public bool LimitImport(string path, int index)
        {
            return DoImport(path, index);
        }
        protected override bool DoExport(string path, int index)
        {
            AddDefaultPath(ref path);
            // Passing false as the append flag overwrites any existing file.
            StreamWriter writer = new StreamWriter(path, false, Encoding.ASCII);

            if (writer == null)
            {
                throw new Exception("The specified file could not be opened.");
            }

            // The caller's index is zero-based, but the queries take a one-based number, so slot 0
            // is queried as 1; the quotes keep each text as one CSV field.
            _fileHeader.Description = '\"' + _limitFunctionality.DescriptionQuery(index + 1) + '\"';
            _fileHeader.Comment = '\"' + _limitFunctionality.CommentQuery(index + 1) + '\"';

            // The header has to go out before the limit rows, which the functionality object
            // appends to the same writer.
            WriteHeader(writer, false);

            _limitFunctionality.ExportLimitString(writer, index);
            
            writer.Close();
            writer.Dispose();

            return true;
        }

        protected override bool DoImport(string path, int index, List<IRecallWarning> warnings = null)
        {
            AddDefaultPath(ref path);
            // A missing file is reported through the message service and returns false instead of
            // throwing.
            if (!File.Exists(path))
            {
                IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
                messageService.PostErrorMsg(ScpiStatusNumber.FileNameNotFound, path);
                return false;
            }

            FileInfo finfo = new FileInfo(path);
            // A zero-length file is reported as a mass storage error.
            if (finfo != null && finfo.Length <= 0)
            {
                IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
                messageService.PostErrorMsg(ScpiStatusNumber.MassStorageError, ApplicationResourceHelper.GetResourceManager(CommonResources.EmptyFile), CommonResources.EmptyFile, path);
                return false;
            }

            StreamReader reader = new StreamReader(path, Encoding.ASCII);

            if (reader == null)
            {
                throw new Exception("The specified file could not be opened.");
            }
            
            // The whole file goes over as one string, with the zero-based index.
            _limitFunctionality.ImportLimitString(index, reader.ReadToEnd());

            reader.Close();
            reader.Dispose();

            return true;
        }

        public override bool CheckFileExtension(string path)
        {
            // Lower-casing lets ".CSV" pass as well.
            string extn = Path.GetExtension(path).ToLower();

            return (extn == ".csv");

        }
        /// <summary>
        /// The same extension applies to every index and to both import and export.
        /// </summary>
        protected override string GetValidFileExtensions(int index, bool isImport)
        {
            return ".csv";
        }
    }
}
