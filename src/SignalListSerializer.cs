using System;
using System.Collections.Generic;
using System.IO;                              // for StreamWriter, StreamReader
using BriroDor.Application;                   // for MeasurementDataSerializerBase
using BriroDor.Application.ResourceCatalog;
using BriroDor.GPSA;                        // for AmplitudeUnit
using BriroDor.InstInterfaces;              // for IMessageService
using BriroDor.Serialize;
using Keysight.Ccl.Api;
using Keysight.SA.Data;
using BriroDor.Utils;                       // for SaveRecallHelper
using System.Text;
using files = BriroDor.Application.ResourceCatalog.files;

namespace BriroDor.Measurements
{
    public class SignalListSerializer : MeasResultSerializerBase
    {
        /// <summary>
        /// IMPORTANT:  This particular serializer deals with multiple data objects on the 
        /// data model.
        /// 
        /// DO NOT use the _measurement member on this MeasurementDataSerializerBase
        /// derived class!!
        /// 
        /// Also make sure you pass in the root of the measurement parameters in the 
        /// DataDictionary to account for when this is used by secondary traces on EMI
        /// 
        /// </summary>
        public SignalListSerializer(object measSyncRoot, DataDictionary data, string measName, ISignalListSerializer signalListSerializer)
            : base(measSyncRoot, _keys, data, measNode: "EMI", measName: measName)
        {
            m_signalListSerializer = signalListSerializer;
            m_measName = measName;
            
            _fileHeader.FileType = "SignalList";
            _fileExtension = "csv";
            _fileNameFilter = "SignalL(*.csv)|*.csv";
            FilePrefix = "SignalL";
            // The folder is nested under the measurement name, so traces from different EMI
            // measurements stay apart.
            _initialDirectory = "EMI\\data\\" + measName + "\\SignalList";
            _importable = true;
        }

        protected override bool DoImport(string path, int index, List<IRecallWarning> warnings = null)
        {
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


            StreamReader tr = new StreamReader(path, Encoding.ASCII);
            if (tr == null)
                throw new Exception("The specified file could not be opened.");

            // validate it is the right filetype and trace
            var lines = tr.ReadToEnd().Split(new string[] { "\r\n"},StringSplitOptions.None);
            tr.Close();
            // Line 0 must equal the file type exactly, with case mattering. Line 1 must end with
            // the measurement name, ignoring case, so lists from other measurements are rejected.
            if (lines.Length < 2 || lines[0] != _fileHeader.FileType || !lines[1].ToLower().EndsWith(m_measName.ToLower()))
            {
                IMessageService m = InstrumentServiceProvider.GetService<IMessageService>();
                m.PostErrorMsg(ScpiStatusNumber.BadFile, ApplicationResourceHelper.GetResourceManager(files.Common.CommonResources.kWrongType), files.Common.CommonResources.kWrongType, new object[] { path });
                return false;
            }

            // restart the streamreader
            tr = new StreamReader(path, Encoding.ASCII);
            ImportSignalListString(index, tr.ReadToEnd(), warnings);
            tr.Close();
            tr.Dispose();

            return true;
        }

        /// <summary>
        /// Default Import clients - EMI will set this to its own method
        /// </summary>
        protected virtual void ImportSignalListString(int index, String text, List<IRecallWarning> warnings = null)
        {
            m_signalListSerializer.ImportSignalListString(index, text, warnings);
        }

        protected override bool DoExport(string path, int index)
        {

            // The measurement lock is taken before the data lock. Keeping this same order
            // everywhere avoids deadlocks between export and measurement updates.
            lock (_measSyncRoot)
            {
                lock (DataObject.SyncRoot)
                {
                    StreamWriter tw = new StreamWriter(path, false);
                    ConstructJustHeadersAndParams(tw);  // Write data header

                    // The DATA marker separates the header and parameters from the signal rows.
                    tw.WriteLine("DATA");
                    m_signalListSerializer.ExportSignalListString(tw);

                    tw.Close();
                    tw.Dispose();
                }
            }

            return true;
        }

        protected override void AddResults()
        {
        }

        protected override void WriteFileHeaders(TextWriter tw)
        {
            // The header starts with the SignalList literal. DoImport compares line 0 with the
            // file type, so these two strings must stay the same.
            tw.WriteLine("SignalList");
            tw.WriteLine(_header.DataHeaderLine2);
            tw.WriteLine(_header.DataHeaderLine3);
            tw.WriteLine(_header.DataHeaderLine4);
        }

        protected override void WritePreParamHeaders(TextWriter tw)
        {
            m_signalListSerializer.ExportHeader(tw);
        }

        static string[] _keys = new string[0];
        /// <summary>
        /// Member variables
        /// </summary>
        private ISignalListSerializer m_signalListSerializer;
        private string m_measName;
    }
}
