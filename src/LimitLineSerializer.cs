using System;
using System.Collections.Generic;
using System.IO;                              // for StreamWriter, StreamReader
using System.Text;
using BriroDor.Application;                   // for MeasurementDataSerializerBase
using BriroDor.Application.ResourceCatalog;
using BriroDor.InstInterfaces;               // for IMessageService
using BriroDor.Serialize;                   // for LegacyDataSerializer
using BriroDor.Utils;                        // for SaveRecallHelper
using Keysight.Ccl.Api;
using Keysight.SA.Data;
using files = BriroDor.Application.ResourceCatalog.files;


namespace BriroDor.Measurements
{
    public class LimitLineSerializer : LegacyDataSerializer
    {        
        // constructor for all LimitLine traces
        public LimitLineSerializer(ILimitLineSerializer limitParamFactory, string measNode, IMeasurement theMeas)
        {
            m_limitParamFactory = limitParamFactory;
            m_meas = theMeas;

            _fileHeader.FileType = "Limit";
            _fileExtension = "csv";
            _fileNameFilter = "Limit Data (*.csv)|*.csv|";
            _importFileNameFilter = "Limit Data (*.csv)|*.csv|Legacy Limit Data (*.lim)|*.lim";
            _filePrefix = "Limit";
            // The limit folder is nested under the measurement node, so each EMI measurement keeps
            // its own limits.
            _initialDirectory = "EMI\\data\\" + measNode + "\\Limits";

            _importable = true;
            // restore the last limit location (.000 file path) from the settings file here
            LoadData();
        }

        public override string FolderDirectory
        {
            get
            {
                // see if it is on the admin pages and simply return that, if not go get it normally
                var eFileLocation = ((IDataContainer)m_meas).DataDictionary.SafeGet<IEnumParameter>("Emi Import Limit Def Directory");
                // The preloaded choice overrides the normal folder with the EMC limits folder
                // under the personal folder.
                if ((DefaultDirectory)eFileLocation.Value == DefaultDirectory.Preloaded)
                {
                    // Go to an alternate location for the limit files as it is EMC on the user settings
                    // folder when the electronic limit lines are found there
                    string personalDirectory = SaveRecallHelper.GetPersonalFolder();
                    return Path.Combine(personalDirectory, @"EMC Limits and Ampcor\Limits");
                }
                return base.FolderDirectory;
            }
        }

        public override string LastFilePath
        {
            get
            {
                return base.LastFilePath;
            }
            // The setter is a deliberate no-op, so an imported limit path never becomes the
            // remembered last path.
            set
            {
              // never want an import Limit Def path in the sa\data\limit directory so ignoring it here.
            }
        }

        protected override bool DoExport(string path, int index)
        {
            StreamWriter tw = new StreamWriter(path, false, Encoding.ASCII);


            if (tw == null)
                throw new Exception("The specified file could not be opened.");

            // The factory indexes limit lines from 1, so the zero-based index is shifted by one.
            // Description and comment are wrapped in quotes for the CSV header.
            _fileHeader.Description = "\"" + m_limitParamFactory.DescriptionQuery(index+1) + "\"";
            _fileHeader.Comment = "\"" + m_limitParamFactory.CommentQuery(index+1) + "\"";

            WriteHeader(tw);  // Write data header

            // The header must be written before the limit data, because both go into the same
            // file.
            m_limitParamFactory.ExportLimitString(tw, index);

            tw.Close();
            tw.Dispose();

            return true;
        }

        protected override bool DoImport(string path, int index, List<IRecallWarning> warnings = null)
        {
            // A missing file and an empty file are each reported through the message service and
            // return false without throwing.
            if (!File.Exists(path))         // if file not found, post message and return
            {
                IMessageService m = InstrumentServiceProvider.GetService<IMessageService>();
                m.PostErrorMsg(ScpiStatusNumber.FileNameNotFound, path);
                return false;
            }

            // Check to see if the file is empty
            FileInfo fileInfo = new FileInfo(path);
            if (fileInfo.Length == 0)
            {
                IMessageService m2 = InstrumentServiceProvider.GetService<IMessageService>();
                m2.PostErrorMsg(ScpiStatusNumber.BadFile, ApplicationResourceHelper.GetResourceManager(files.Common.CommonResources.kBadFile), files.Common.CommonResources.kBadFile, new object[] { path });
                return false;
            }


            // The file is read as ASCII, so any non-ASCII byte will not come through as its
            // original character.
            StreamReader tr = new StreamReader(path, Encoding.ASCII);

            if (tr == null)
                throw new Exception("The specified file could not be opened.");
 
            ImportLimitString(index, tr.ReadToEnd());
            tr.Close();
            tr.Dispose();

            return true;
        }

        /// <summary>
        /// Notifying an EMI measurement after the import pushes the new values into the matching
        /// measurement limit parameter. Other measurements are only loaded.
        /// </summary>
        protected virtual void ImportLimitString(int index, string text)
        {
            m_limitParamFactory.ImportLimitString(index, text);

            // this is to force the measurement parameter value to get updated 
            // This causes the update of the corresponding factory limit line parameter
            if (m_meas is IEMIMeasurement)
                ((IEMIMeasurement)m_meas).SetLimitHandler(index, true);
        }

        /// <summary>
        /// The extension is lowercased, so .CSV and .LIM are accepted too.
        /// </summary>
        public override bool CheckFileExtension(string path)
        {
            string ext = System.IO.Path.GetExtension(path).ToLower();
            return ext == ".csv" || ext == ".lim";
        }

        protected override string GetValidFileExtensions(int index, bool isImport)
        {
            return ".csv, .lim";
        }


        /// <summary>
        /// Member variables
        /// </summary>
        private ILimitLineSerializer m_limitParamFactory;
        IMeasurement m_meas;
        
    }//end of class
}//end of namespace
