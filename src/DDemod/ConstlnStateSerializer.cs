/*
 * Writes and reads user-defined constellation state files (.csd) through a
 * UserDefinedConstlnStateUiFunctionality shim, which supplies the file content on export and
 * parses the text on import. Both directions first turn a bare name into a full path with
 * AddDefaultPath and then open the file as ASCII. Export overwrites the file and leaves all of its
 * content to the shim. Import checks that the file exists and is not empty, reads it whole and
 * closes it, and only after a successful parse aborts and restarts the measurement. SetEventsShim
 * must be called before either direction is used, since both call through the shim.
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

// The serializer for User Defined Constellation State.
// Handle Export/Import of .csd files containing Constellation State sentences.

namespace BriroDor.Measurements.DDemod
{
    internal class ConstlnStateSerializer : DataSerializerBase
    {
        /// <summary>
        /// Set only by SetEventsShim; export and import both call through it, so while it is still
        /// null they throw a NullReferenceException.
        /// </summary>
        private UserDefinedConstlnStateUiFunctionality _udConstlnStateFunctionality;
        /// <summary>
        /// Measurement that is aborted and restarted after a successful import; export does not use
        /// it.
        /// </summary>
        private BriroDor.Application.IMeasurement _meas;

        /// <summary>
        /// Sets the base-class file metadata; the initial directory is dirName plus
        /// "\ConstlnState", e.g. "D:\User" gives "D:\User\ConstlnState".
        /// </summary>
        public ConstlnStateSerializer(BriroDor.Application.IMeasurement meas, string dirName)
        {
            _meas = meas;
            _fileHeader.FileType = "Constellation State";
            _fileExtension = "csd";
            _fileNameFilter = "Constellation State (*.csd)|*.csd|";
            _filePrefix = "ConstlnState";
            _initialDirectory = dirName + "\\" + "ConstlnState";
            _importable = true;
        }

        public void SetEventsShim(UserDefinedConstlnStateUiFunctionality shim)
        {
            _udConstlnStateFunctionality = shim;
        }

        /// <summary>
        /// Resolves a user-supplied name: anything that does not start with a drive such as "D:" is
        /// placed under AutoFileDirectory, and ".csd" is appended when the resulting path contains
        /// no '.'. For example "state1" becomes AutoFileDirectory + "\state1.csd", while "D:\x.csd"
        /// is left unchanged.
        /// </summary>
        private void AddDefaultPath(ref string fileName)
        {
            string drivePath = String.Empty;
            // Names of zero or one character keep drivePath empty, so they always get the default
            // directory.
            if ( fileName.Length > 1 )
                drivePath = fileName.Substring(0, 2);

            if ( !drivePath.EndsWith(":") )
            {
                string defaultPath = AutoFileDirectory;
                fileName = defaultPath + "\\" + fileName;
            }

            int dotIndex = fileName.IndexOf('.');
            if ( dotIndex < 0 )
                fileName = fileName + ".csd";
        }

        public bool ExportConstellationState(string path, int index)
        {
            return DoExport(path, index);
        }

        public bool ImportConstellationState(string path, int index)
        {
            return DoImport(path, index);
        }

        /// <summary>
        /// Returns false after posting EmptyFilename for an empty name; otherwise returns true once
        /// the shim has written to the file.
        /// </summary>
        protected override bool DoExport(string path, int index)
        {
            if ( path.Length < 1 )
            {
                IMessageService msg = InstrumentServiceProvider.GetService<IMessageService>();
                msg.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.EmptyFilename, "The file name cannot be empty!");
                return false;
            }

            AddDefaultPath(ref path);

            // append is false, so an existing file at the resolved path is overwritten.
            StreamWriter writer = new StreamWriter(path, false, Encoding.ASCII);
            if ( writer == null )
                throw new Exception("The specified file could not be opened.");

            _udConstlnStateFunctionality.ExportConstlnState(writer, index);
            writer.Close();
            writer.Dispose();

            return true;
        }

        /// <summary>
        /// Validates in order (non-empty name, resolved path exists, non-zero length), posting a
        /// specific error and returning false at the first failure, before any file is opened.
        /// </summary>
        protected override bool DoImport(string path, int index, List<IRecallWarning> warnings = null)
        {
            if ( path.Length < 1 )
            {
                IMessageService msg = InstrumentServiceProvider.GetService<IMessageService>();
                msg.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.EmptyFilename, "The file name cannot be empty!");
                return false;
            }

            AddDefaultPath(ref path);

            if ( !File.Exists(path) )
            {
                IMessageService msg = InstrumentServiceProvider.GetService<IMessageService>();
                msg.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.FileNotFound, path);
                return false;
            }

            FileInfo fi = new FileInfo(path);
            if ( fi.Length == 0 )				// if the file length is zero...
            {
                IMessageService msg = InstrumentServiceProvider.GetService<IMessageService>();
                msg.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.EmptyFile, 
                    ApplicationResourceHelper.GetResourceManager(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.EmptyFile), 
                    BriroDor.Application.ResourceCatalog.files.Common.CommonResources.EmptyFile, path);
                return false;
            }

            StreamReader reader = new StreamReader(path, Encoding.ASCII);
            if ( reader == null )
            {
                IMessageService msg = InstrumentServiceProvider.GetService<IMessageService>();
                msg.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.EmptyFile, "The specified file could not be opened.");
            }

            // The shim receives both the resolved path and the complete file text; its result
            // decides both the return value and whether the measurement restarts.
            bool importSucceeded = _udConstlnStateFunctionality.ImportConstlnStateString(path, reader.ReadToEnd());
            reader.Close();
            reader.Dispose();

            // Aborts the measurement if needed, because new import file may have different format.
            // Warning: This must be called here, because if measurement fails, we will not get return control to
            // this class and the reader file is left open, so we can't delete this file afterwards.
            if ( importSucceeded == true )
                _meas.AbortAndRestart();

            return importSucceeded;
        }

        public override bool CheckFileExtension(string path)
        {
            // The comparison ignores case: "A.CSD" gives ".CSD", which is lowered to ".csd" and
            // passes, while a name without an extension yields "" and fails.
            string extName = Path.GetExtension(path).ToLower();
            return extName == ".csd";
        }

        /// <summary>
        /// Returns the same single extension whatever the index or import direction.
        /// </summary>
        protected override string GetValidFileExtensions(int index, bool isImport)
        {
            return ".csd";
        }
    }
}
