/*
 * Imports and exports ENR tables as CSV files through the device-data base class. Import is
 * allowed only while the dictionary's "SNS Attached" flag is true; otherwise an error message is
 * posted and import returns false without reading the file.
 */
using BriroDor.InstInterfaces;
using BriroDor.Serialize;
using BriroDor.Types;
using System.Collections.Generic;
using Keysight.Ccl.Api;
using Keysight.SA.Data;


namespace BriroDor.Measurements.NoiseFigure
{
    public class NoiseFigureSNSDataSerializer : DeviceDataSerializerBase
    {
        private IDataDictionary m_MeasData;

        public NoiseFigureSNSDataSerializer(string appName, IDataDictionary data) : base(DeviceDataType.ENR)
        {
            _fileHeader.FileType = "ENR";
            _fileExtension = "csv";
            _fileNameFilter = "ENR(*.csv)|*.csv";
            _filePrefix = "ENR";
            _importable = true;

            _initialDirectory = appName + "\\data\\Noise Figure\\SNSData";

            _fileExtension = "csv";
            m_MeasData = data;
        }

        protected override bool DoImport(string path, int index, List<IRecallWarning> warnings = null)
        {
            if (!m_MeasData.SafeGet<IBooleanParameter>("SNS Attached").Value)
            {
                var mService = InstrumentServiceProvider.GetService<IMessageService>();

                mService.PostErrorMsg(ScpiStatusNumber.CommunicationError, "SNS is not connected.");
                return false;
            }

            // Only path and index are passed on, so the base import runs with its default warnings
            // argument.
            return base.DoImport(path, index);
        }
    }
}
