/*
 * Exports one trace of the measurement to a file in the format picked in the save dialog; import
 * is not supported and always returns false.
 */
using System;
using System.Collections.Generic;

using Keysight.SA.Data;
using BriroDor.Application;
using BriroDor.Serialize;
using BriroDor.InstInterfaces;
using BriroDor.Utils;
using BriroDor.MAC;
using AgtVsaAssetsLib;


namespace BriroDor.Measurements.VSA
{
    public class TraceDataSerializer : VsaSerializerBase
    {
		public const BriroDor.Serialize.DataContainerType MyDataContainerType = DataContainerType.TRACE_DATA;
        
        //...................................
        public TraceDataSerializer(MeasurementBase meas) : base(meas as IVsaMeasurementBase)
        {
            // Save-only filter without an all-files entry, since this serializer only exports.
            FileNameFilter = FileDialogFilter(false);            
            FilterIndex = InitialFilterIndex;
            InitialDirectory = @"VSA\data\traces";
            FilePrefix = "Trace";
            _importable = false;
        }
        //............................................
        protected override String DefaultExtension
        {
            get { return "txt"; }
        }
        //.........................................
        protected override bool DoExport(string path, int index)
        {
            try
            {
                if (Measurement.Traces == null)
                    return false;

                // Here index is one-based: index 1 selects Traces[0].
                ITraceView trace = Measurement.Traces[index - 1];
                IBooleanParameter param = Measurement.DataDictionary[NameStringApp.IncludeTraceHdr] as IBooleanParameter;
                bool export_header = param.Value;

                FileData filedata = Measurement.FileData;
                String[] formats = filedata.DialogFormats(VsaFileCanDo.Save);
                string selectedFileFormat;

                // Picks the format by dialog filter position. Below 1 gives an empty format, and
                // past the end clamps to the last format; with three formats, FilterIndex 5 uses
                // formats[2].
                if (FilterIndex < 1 )
                {
                    selectedFileFormat = "";
                }
                else if ( FilterIndex > formats.Length)
                {
                    selectedFileFormat = (String) formats[formats.Length - 1];
                }
                else
                {
                    selectedFileFormat = (String) formats[FilterIndex - 1];
                }
                
                // The header flag comes from IncludeTraceHdr, not from the caller.
                trace.SaveFile(path, selectedFileFormat, export_header);
                
                return true;
            }
            catch
            {
                // Any failure, including a bad trace index, returns false with no message posted.
                return false;
            }
        }
        //.........................................
        protected override bool DoImport(string path, int index, List<IRecallWarning> warnings = null)
        {
            return false;
        }
    }
}
