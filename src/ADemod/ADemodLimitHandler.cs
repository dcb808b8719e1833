/*
 * Groups a fixed number of ADemodLimit objects and reads and writes single limits as ASCII CSV
 * files. The handler builds limit i over the i-th buffer of each array it is given, so every array
 * needs at least numLimits entries. It also routes each limit's DataChanged to its own
 * DataChanged, which calls Execute. On export the serializer writes a header and lets
 * LimitsStateFactory write that limit's data. On import it passes the file text to the factory,
 * then calls SetLimitHandler on the measurement for the same index.
 */
using System;
using System.IO;
using System.Text;

using Agilent.Common.MemoryManager;
using BriroDor.Application;
using BriroDor.GPSA;
using BriroDor.InstInterfaces;
using Keysight.Ccl.Api;


namespace BriroDor.Measurements.ADemod
{
    // ----------------------------------------------
    // ADemodLimitHandler: handles a prioritized list of limits
    // ----------------------------------------------
    public class ADemodLimitHandler
    {
        int _numLimits;
        ADemodLimit[] _limit;
        IDataDictionary _data;
        ADemodMeasurement _meas;

        public ADemodLimitHandler(IDataDictionary data, ADemodMeasurement meas, int numLimits, ArraySegmentEx<float>[] limitlines)
        {
            _data = data;
            _numLimits = numLimits;

            _limit = new ADemodLimit[numLimits];

            _meas = meas;
            for (int i = 0; i < _numLimits; i++)
            {
                _limit[i] = new ADemodLimit(_data, meas, i, limitlines[i]);
                // The lambda ties every limit to this handler, so an XY assignment on any limit
                // reaches Execute.
                _limit[i].DataChanged = ()=>{ DataChanged(); };
            }
        }
        public ADemodLimitHandler(IDataDictionary data, ADemodMeasurement meas, int numLimits
                , ArraySegmentEx<double>[] limitLineXArray, ArraySegmentEx<double>[] limitLineYArray, ArraySegmentEx<double>[] limitLineXDisplayArray, ArraySegmentEx<double>[] limitLineYDisplayArray)
        {
            _data = data;
            _numLimits = numLimits;

            _limit = new ADemodLimit[numLimits];

            _meas = meas;
            for (int i = 0; i < _numLimits; i++)
            {
                _limit[i] = new ADemodLimit(_data, meas, i, limitLineXArray[i], limitLineYArray[i], limitLineXDisplayArray[i], limitLineYDisplayArray[i]);
                // Same wiring as above, for limits that use separate X/Y and display arrays.
                _limit[i].DataChanged = ()=>{ DataChanged(); };
            }
        }

        public void DataChanged()
        {
            Execute();
        }

        public void Execute()
        {
        }

        /// <summary>
        /// Returns 0.
        /// </summary>
        public int CLimit()
        {
            int clim = 0;

            return clim;
        }

        // simple accessor functions
        public int NumLimits { get { return _numLimits; } }
        /// <summary>
        /// Valid indexes run from 0 to NumLimits - 1; any other value throws
        /// IndexOutOfRangeException from the array.
        /// </summary>
        public ADemodLimit this[int i] { get { return _limit[i]; } }
    }

    #region Limits
    // ----------------------------------------------
    // ADemodLimitSerializer
    // ----------------------------------------------
    public class ADemodLimitSerializer : BriroDor.Serialize.DataSerializerBase
    {
        private LimitsStateFactory _limitParamFactory;
        private ADemodMeasurement _meas;

        /// <summary>
        /// All file settings are assigned before LoadData runs on the base class.
        /// </summary>
        public ADemodLimitSerializer(LimitsStateFactory limitParamFactory, string measNode, ADemodMeasurement theMeas)
        {
            _limitParamFactory = limitParamFactory;
            _meas = theMeas;
            _fileHeader.FileType = "Limit";

            _fileExtension = "csv"; // save as CSV file
            // Import only support CSV
            _fileNameFilter = "Limit Data (*.csv)|*.csv|";

            _filePrefix = "Limit";

            // Put under ADEMOD folder
            _initialDirectory = "ADEMOD\\data\\Limits";

            _importable = true;
            LoadData();
        }

        // returns success: if true, file was successfully opened for writing
        protected override bool DoExport(string path, int index)
        {
            // The append argument is false, so an existing file is overwritten.
            StreamWriter xWriter = new StreamWriter(path, false, Encoding.ASCII);
            if (xWriter == null)
            {
                throw new Exception("The specified file could not be opened.");
            }

            // export _limitParams[index] only
            _fileHeader.Description = "\"" + _limitParamFactory.DescriptionQuery(index + 1) + "\"";
            // The factory queries take index + 1, a one-based number, while ExportLimitString
            // takes the zero-based index. The added quotes keep any comma in the text inside one
            // CSV field.
            _fileHeader.Comment = "\"" + _limitParamFactory.CommentQuery(index + 1) + "\"";

            // export HEADER
            WriteHeader(xWriter, false);

            // The factory writes the limit data after the header, into the same writer, before it
            // is closed.
            _limitParamFactory.ExportLimitString(xWriter, index);
            xWriter.Close();
            xWriter.Dispose();

            return true;
        }

        // returns success: if true, file was successfully opened for reading
        protected override bool DoImport(string path, int index, System.Collections.Generic.List<BriroDor.Serialize.IRecallWarning> warnings = null)
        {
            // Check again if the file exists or not
            if (!System.IO.File.Exists(path))
            {
                IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
                messageService.PostErrorMsg(ScpiStatusNumber.SCPI_STATUS_NUM_FILE_NAME_NOT_FOUND, path);
                return false;
            }

            // Check file size == 0
            var lFile = new FileInfo(path);
            // A zero-length file is rejected with a mass storage error before any reading, and
            // nothing is imported.
            if (lFile.Length == 0)
            {
                IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
                messageService.PostErrorMsg(ScpiStatusNumber.SCPI_STATUS_NUM_MASS_STORAGE_ERROR, BriroDor.Application.ApplicationResourceHelper.GetResourceManager(ResourceCatalog.files.Common.CommonResources.Const_Empty_File), ResourceCatalog.files.Common.CommonResources.Const_Empty_File, path);
                return false;
            }

            StreamReader xReader = new StreamReader(path, Encoding.ASCII);
            if (xReader == null)
            {
                throw new Exception("The specified file could not be opened.");
            }
            // The whole file is read as a single string and parsed by the factory.
            ImportLimitString(index, xReader.ReadToEnd());
            xReader.Close();
            xReader.Dispose();

            return true;
        }

        protected virtual void ImportLimitString(int index, string text)
        {    
            // import the _limitParams[index] only
            _limitParamFactory.ImportLimitString(index, text);
            // Runs after the factory import, for the same index.
            _meas.SetLimitHandler(index, true); 
        }

        // Check file type before import (csv) - return true if matches, false otherwise.
        public override bool CheckFileExtension(string path)
        {
            // The extension is compared in lower case, so "Limit.CSV" passes.
            string fileExtension = System.IO.Path.GetExtension(path).ToLower();
            return fileExtension == ".csv";
        }

        protected override string GetValidFileExtensions(int index, bool isImport)
        {
            // only .csv is allowed for limit import
            return ".csv";
        }
    }
    #endregion
}
