/*
 * Imports a recording file into the measurement's playback and turns playback on; export is not
 * supported and always returns false.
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
    public class RecordingSerializer: VsaSerializerBase
    {
		public const BriroDor.Serialize.DataContainerType MyDataContainerType = DataContainerType.RECORDING;
        
        //...................................
        public RecordingSerializer(VsaMeasurementBase meas) : base(meas)
        {
            // Uses the recall filter with an all-files entry appended, then restores the filter
            // choice last saved for this serializer type. FileNameFilter must be set first,
            // because FilterIndex reads it.
            FileNameFilter = FileDialogFilter(true);
            FilterIndex = InitialFilterIndex;
            InitialDirectory = UserUtil.GetProgramFilesPath() + @"\Agilent\89600 VSA\Help\Signals";
        }
        //............................................
        protected override String DefaultExtension
        {
            get { return "sdf"; }
        }
        //.........................................
        protected override bool DoExport(string path, int index)
        {
            return false;
        }
        //.........................................
        protected override bool DoImport(string path, int index, List<IRecallWarning> warnings = null)
        {
            
            try
            {
                // Any exception, including a missing PlaybackOn parameter, makes the import return
                // false without posting a message.
                Measurement.Measurement.Recording.LoadPlaybackFile(path);
                IBooleanParameter param = Measurement.DataDictionary[NameStringRecord.PlaybackOn] as IBooleanParameter;
                if(!param.Value)
                    param.Value = true;
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
