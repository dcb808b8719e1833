/*
 * Exports and imports user-defined filter coefficients as ASCII .csv files through the base
 * serializer's file settings. The constructor sets the file type label, extension, dialog filter,
 * prefix and a FilterCoef subdirectory, and marks the type importable. SetEventsShim must run
 * before any export or import, because both hand the coefficient text to that object for a chosen
 * filter index. Both paths first reject an empty name and complete the path with AddDefaultPath.
 * Import also rejects missing or zero-length files, posting errors and returning false, and
 * restarts the measurement only when the import succeeds.
 */
using System;
using System.IO;
using System.Collections.Generic;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Serialize;
using Keysight.Ccl.Api;

namespace BriroDor.Measurements.DDemod
{
    /// <summary>
    /// FilterCoef serializer
    /// </summary>
    class FilterCoefSerializer : BriroDor.Serialize.DataSerializerBase
    {
        /// <summary>
        /// Null until SetEventsShim is called; DoExport and DoImport dereference it.
        /// </summary>
        private UserDefinedFilterUiFunctionality _udFilterCoefFunctionality;
        private IMeasurement _meas;
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="meas">measurement object</param>
        /// <param name="dirName">directory name</param>
        public FilterCoefSerializer(IMeasurement meas, string dirName)
        {
            _meas = meas;
            _fileHeader.FileType = "Filter Coefficient";
            _fileExtension = "csv";
            _fileNameFilter = "Filter Coefficient (*.csv)|*.csv|";
            _filePrefix = "FilterCoef";
            // A dirName of "C:\Data" gives "C:\Data\FilterCoef".
            _initialDirectory = dirName + "\\FilterCoef";
            _importable = true;

        }
        /// <summary>
        /// Sets _udFilterCoefFunctionality to shim
        /// </summary>
        /// <param name="shim">input user defined filter shim</param>
        public void SetEventsShim(UserDefinedFilterUiFunctionality shim)
        {
            _udFilterCoefFunctionality = shim;

        }

        /// <summary>
        /// Adds the default path to the file name
        /// </summary>
        /// <param name="fileName">Path to the file</param>
        private void AddDefaultPath(ref string fileName)
        {
            // A name counts as rooted only when its first two characters end in ':' (as in
            // "C:..."). Anything else, including a one-character name, gets AutoFileDirectory
            // prepended, so "coef" becomes AutoFileDirectory + "\coef".
            string pathRoot = string.Empty;
            if (fileName.Length > 1)
            {
                pathRoot = fileName.Substring(0, 2);
            }
            if (!pathRoot.EndsWith(":"))
            {
                string defaultPath = AutoFileDirectory;
                fileName = defaultPath + @"\" + fileName;
            }

            // IndexOf finds the first dot anywhere in the path. Only a path with no dot at all
            // gets ".csv" appended, so "coef.txt" keeps its own extension.
            int lastDot = fileName.IndexOf('.');
            if (lastDot < 0)
            {

                fileName = fileName + ".csv";
            }
        }

        /// <summary>
        /// ExportCoef Coefficient
        /// </summary>
        /// <param name="path">Path to the file</param>
        /// <param name="index">Choice of the filter</param>
        public bool ExportFilterCoef(string path, int index)
        {
            return DoExport(path, index);
        }

        /// <summary>
        /// ImportCoef Coefficient
        /// </summary>
        /// <param name="path">Path to the file</param>
        /// <param name="index">Choice of the filter</param>
        public bool ImportFilterCoef(string path, int index)
        {
            return DoImport(path, index);
        }

        protected override bool DoExport(string path, int index)
        {
            // An empty name posts FileNameError and returns false before any file is touched.
            if (path.Length < 1)
            {
                IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
                messageService.PostErrorMsg(ScpiStatusNumber.FileNameError, "The file name cannot be empty!");
                return false;

            }

            AddDefaultPath(ref path);
            
            // The false argument overwrites an existing file instead of appending to it.
            StreamWriter sw = new StreamWriter(path, false, System.Text.Encoding.ASCII);

            if (sw == null)
            {
                throw new Exception("The specified file could not be opened.");
            }
            
            // The header goes in first, then the shim writes the coefficients for the given filter
            // index into the same stream.
            WriteHeader(sw, false);

            _udFilterCoefFunctionality.ExportFilterCoefString(sw, index);

            sw.Close();
            sw.Dispose();

            return true;
        }

        protected override bool DoImport(string path, int index, List<IRecallWarning> warnings = null)
        {
            if (path.Length < 1)
            {
                IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
                messageService.PostErrorMsg(ScpiStatusNumber.FileNameError, "The file name cannot be empty!");
                return false;

            }
            AddDefaultPath(ref path);

            // The check runs on the completed path, so a bare name is looked up in the default
            // directory.
            if (!File.Exists(path))
            {
                IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
                messageService.PostErrorMsg(ScpiStatusNumber.FileNameNotFound, path);
                return false;
            }

            FileInfo fileInfo = new FileInfo(path);
            // An existing but empty file posts the InputEmpty resource message and is rejected.
            if (fileInfo.Length == 0)
            {
               
                IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
                messageService.PostErrorMsg(ScpiStatusNumber.MassStorageError, ApplicationResourceHelper.GetResourceManager(ResourceCatalog.files.Common.CommonResources.InputEmpty), 
                    ResourceCatalog.files.Common.CommonResources.InputEmpty, path);
                return false;
            }

            StreamReader sr = new StreamReader(path, System.Text.Encoding.ASCII);

            if (sr == null)
            {

                IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
                messageService.PostErrorMsg(ScpiStatusNumber.MassStorageError, "The specified file could not be opened.");
            }


            // The whole file text goes to the shim in one string, and the shim's result decides
            // success.
            bool isFilterCoefImportSuccess = _udFilterCoefFunctionality.ImportFilterCoefString(index, sr.ReadToEnd());
            sr.Close();
            sr.Dispose();

            if (isFilterCoefImportSuccess)
            {
                // The restart happens only on success, so a failed import does not interrupt the
                // running measurement.
                _meas.AbortAndRestart();
            }
            return isFilterCoefImportSuccess;
        }

        public override bool CheckFileExtension(string path)
        {
            // The extension is lowercased before comparison, so "COEF.CSV" passes and a path with
            // no extension fails.
            string strExtension = System.IO.Path.GetExtension(path).ToLower();
            return strExtension == ".csv" ? true : false;

        }
		
		  /// <summary>
		  /// Returns ".csv" whatever the index or direction.
		  /// </summary>
		  protected override string GetValidFileExtensions(int index, bool isImport)
        {
            return ".csv";
        }
    }
}
