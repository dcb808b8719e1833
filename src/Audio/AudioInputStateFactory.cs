/*
 * Builds the audio input state parameters and binds each to a SCPI command so it can be set and
 * queried remotely. The constructor passes the data dictionary to ConfigureComponent.
 * ConfigureComponent creates the attenuation, range, auto-ranging and DC-path parameters, gives
 * each a default and limits where needed, and marks all four for saving in state files.
 */
using Agilent.Common.MemoryManager;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Instrument.Shared;
using BriroDor.PlatformDatabase;
using BriroDor.Serialize;
using BriroDor.Types;
using BriroDor.Utils;
using Keysight.Ccl.Api.UI;
using System.ComponentModel;
using BriroDor.Application;

namespace BriroDor.Measurements.Audio
{
    [DesignerCategory("")]
    public class AudioInputStateFactory : StateFactoryBase
    {
		private IRelativeAmplitudeParameter _audioAtten;
        private IEnumParameter _audioRange; 
        private IBooleanParameter _audioInputRanging;
        private IBooleanParameter _dcPath;

		public AudioInputStateFactory(IDataDictionary data) : base("AudioInputStateFactory")
		{
			ConfigureComponent(data);
		}

		private void ConfigureComponent(IDataDictionary data)
		{
			_audioAtten = new RelativeAmplitudeParameter();
			_audioAtten.Key = "AudioAtten";
			// The chained assignment makes the starting value equal the default, 0.0, which lies
			// inside the -50 to 100 range set on the next lines.
			_audioAtten.Value = _audioAtten.DefaultValue = 0.0;
			_audioAtten.MinValue = -50.0;
			_audioAtten.MaxValue = 100.0;
			_audioAtten.Accuracy = AccuracyFactory.Fixed(2);
			// StepProvider moves the value by 1 per step and RpgProvider by 0.01. The 0.01 matches
			// the two decimals kept by the fixed accuracy above.
			_audioAtten.StepProvider = new LinearSequenceProvider(1);
			_audioAtten.RpgProvider = new LinearSequenceProvider(0.01);
			_audioAtten.CustomerVisible =true;
			_audioAtten.SaveRecallType = SaveRecallType.StateFile;
			SetScpiCommand(_audioAtten, "[:SENSe]:MRECeive:AUDio:ATTenuation");

			_audioRange = new EnumParameter<AudioRange>();
			_audioRange.Key = "AudioRange";
			_audioRange.Value = _audioRange.DefaultValue = AudioRange.Low;
            _audioRange.CustomerVisible = true;
			_audioRange.SaveRecallType = SaveRecallType.StateFile;
			SetScpiCommand(_audioRange, "[:SENSe]:MRECeive:ARANge");

			// Input ranging starts on, while the DC path below starts off.
			_audioInputRanging = new BooleanParameter();
			_audioInputRanging.Key = "AudioInputRanging";
			_audioInputRanging.Value = _audioInputRanging.DefaultValue = true;
            _audioInputRanging.CustomerVisible = true;
			_audioInputRanging.SaveRecallType = SaveRecallType.StateFile;
			SetScpiCommand(_audioInputRanging, "[:SENSe]:MRECeive:AAUTo");

			_dcPath = new BooleanParameter();
			_dcPath.Key = "AudioDcPath";
			_dcPath.Value = _dcPath.DefaultValue = false;
			_dcPath.CustomerVisible = true;
			_dcPath.SaveRecallType = SaveRecallType.StateFile;
			SetScpiCommand(_dcPath, "[:SENSe]:MRECeive:ADCPath");
		}
    }
}
