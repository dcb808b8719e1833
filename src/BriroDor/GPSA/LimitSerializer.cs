using System;
using System.IO;
using System.Text;
using BriroDor.Measurements.StateFactories;
using BriroDor.InstInterfaces;
using BriroDor.Vsa;
using BriroDor.Visuals;
using BriroDor.FPGA;
using BriroDor.Serialize;
using BriroDor.Application;
using BriroDor.Application.Controls;
using System.Collections.Generic;

namespace BriroDor.GPSA
{
    /// <summary>
    /// Serializing routines.
    /// </summary>
    internal class LimitSerializer : LegacyDataSerializer
    {
        private LimitUiFunctionality m_limitFunctionality;

        /// <summary>
        /// Files default to the limits folder under the given directory and to CSV; legacy .lim
        /// files are accepted only for import.
        /// </summary>
        public LimitSerializer(string dirName)
        {
            _fileHeader.FileType = Keysight.SA.FileHeader.FileType.Limit.ToString();//Limit
            _fileExtension = "csv";
            _fileNameFilter = "Limit Data (*.csv)|*.csv|";
            _importFileNameFilter = "Limit Data (*.csv)|*.csv|Legacy Limit Data (*.lim)|*.lim";
            _filePrefix = Keysight.SA.FileHeader.FileType.Limit.ToString();//"Limit";
            _initialDirectory = dirName + "\\data\\limits";
            _importable = true;
        }

        /// <summary>
        /// Must be called before export or import, which call through this object.
        /// </summary>
        public void SetEventsShim(LimitUiFunctionality shim)
        {
            m_limitFunctionality = shim;
        }

        /// <summary>
        /// Add default path and *.csv if necessary
        /// </summary>
        /// <param name="fileName">input file name</param>
        private void AddDefaultPath(ref string fileName)
        {
            // A name without a drive prefix such as "C:" is placed in the automatic file
            // directory.
            string drive = fileName.Length >= 2 ? fileName.Substring(0, 2) : fileName;
            if (!drive.EndsWith(":"))
            {
                string path = AutoFileDirectory;
                fileName = path + "\\" + fileName;

            }

            // Any dot anywhere in the name counts as an extension, so a dotted folder name also
            // suppresses ".csv".
            int pos = fileName.IndexOf('.');
            if (pos < 0) // Could not find . in the filename, 
            {
                fileName = fileName + ".csv";
            }
        }

        /// <summary>
        /// Data export fuction called by LimitUiFunctionality::FileExport
        /// </summary>
        /// <param name="path">pass in infomation about the data</param>
        /// <returns></returns>
        public bool LimitExport(string path, int index)
        {
            return DoExport(path, index);
        }

        /// <summary>
        /// Data Import fuction called by LimitUiFunctionality::FileImport
        /// </summary>
        /// <param name="path">pass in infomation about the data</param>
        /// <returns></returns>
        public bool LimitImport(string path, int index)
        {
            return DoImport(path, index);
        }

        /// <summary>
        /// Save the limit data via ui functionality shim.
        /// </summary>
        /// <param name="path">pass in infomation about the data</param>
        /// <returns></returns>
        protected override bool DoExport(string path, int index)
        {
            AddDefaultPath(ref path);
            StreamWriter sr = new StreamWriter(path, false, ASCIIEncoding.ASCII);

            if (sr == null)
            {
                throw new Exception("The specified file could not be opened.");
            }

            // Queries take one based limit numbers while index is zero based, so limit 0 is
            // queried as 1.
            _fileHeader.Description = "\"" + m_limitFunctionality.DescriptionQuery(index + 1) + "\""; // GPSA limit indexes are zero based.
            _fileHeader.Comment = "\"" + m_limitFunctionality.CommentQuery(index + 1) + "\"";

            // Header is written before the table, so a reader sees description and comment first.
            WriteHeader(sr, false);
            //...now write to the file what was passed into the procedure
            m_limitFunctionality.ExportLimitString(sr, index);

            sr.Close();
            sr.Dispose();

            return true;
        }

        /// <summary>
        /// Initialize a streamreader with limit file, read line by line, parse, convert to array and insert into limit
        /// </summary>
        /// <param name="path">pass in infomation about the data</param>
        /// <returns></returns>
        protected override bool DoImport(string path, int index, List<IRecallWarning> warnings = null)
        {
            AddDefaultPath(ref path);
            // A missing file posts an instrument error and returns false instead of throwing.
            if (!File.Exists(path))
            {
                var messageService = InstrumentServiceProvider.GetService<IMessageService>();
                messageService.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.FILE_MISSING, path);
                return false;
            }
            FileInfo info = new FileInfo(path);
            // An empty file is reported with a distinct error and never handed to the parser.
            if (info.Length == 0)  // file was empty
            {
                var messageService = InstrumentServiceProvider.GetService<IMessageService>();
                messageService.PostErrorMsg((Keysight.Ccl.Api.ScpiStatusNumber)(-250), 
                    ApplicationResourceHelper.GetResourceManager(ResourceCatalog.files.Common.CommonResources.FileIsEmpty), 
                    ResourceCatalog.files.Common.CommonResources.FileIsEmpty, 
                    path);
                return false;
            }
            StreamReader st = new StreamReader(path, ASCIIEncoding.ASCII);

            if (st == null)
            {
                throw new Exception("The specified file could not be opened.");
            }

            // The whole file is read at once and parsed by the UI shim for the given limit.
            m_limitFunctionality.ImportLimitString(index, st.ReadToEnd());
            st.Close();
            st.Dispose();

            return true;
        }

        /// <summary>
        /// check if the file is a valid type to import/export
        /// </summary>
        /// <param name="path">pass in infomation about the data</param>
        /// <returns></returns>
        public override bool CheckFileExtension(string path)
        {
            //read file extension
            string ext = Path.GetExtension(path).ToLower();

            // Case is ignored, so ".CSV" is accepted.
            return ((ext == ".csv") || (ext == ".lim"));
        }

        protected override string GetValidFileExtensions(int index, bool isImport)
        {
            return (".csv, .lim");
        }
    }
}
