/*
 * Measures audio frequency through the shared audio measurement flow and returns its results
 * through the read/fetch callback. The short name "AUDF" makes ConstructRelationWithMac select the
 * audio-frequency flow. Initialize runs the base setup before RatioReference is looked up as a
 * frequency parameter.
 */
namespace BriroDor.Measurements.Audio
{
	using BriroDor.Application;
	using BriroDor.Data;	
	using BriroDor.Types;
	using Keysight.Ccl.Api.UI;
	using Keysight.NativeMemory.Arrays;	
	using Keysight.SA.Data;

	using LOG = Xsa.Measurement.Core;
    
    public class AudioFreqMeasurement : AudioMeasurement 
    {
        public const string SCPI_NAME = "AUDFreq";
        public const string DISPLAY_NAME = "Audio Frequency";

        IFrequencyParameter _ratioRef;
        
		public AudioFreqMeasurement(IApplication parent, LOG.IMeasConfig measConfig) 
			: base("AUDF", parent, measConfig, SCPI_NAME, DISPLAY_NAME) 
        {
            this.Initialize();
		}

		protected void Initialize()
		{
            base.Initialize();
            this.InitializeDataObjects();
        }        

        private void InitializeDataObjects()
        {
            // The key RatioReference is the same as in the level measurement, but here it is read
            // as a frequency parameter.
            this._ratioRef = this.DataDictionary.SafeGet<IFrequencyParameter>("RatioReference");            
        }

        public override ListValue UpdateMeasReadFetchData(int index)
        {
            switch (index)
            {
                // Index 0 returns the raw acquisition samples. Index 1 returns frequency, ratio,
                // then reference. Any other index gives null.
                case 0:
                    {
                        return new ListValue(_audioMac.AudioAcqData.ToArray());
                    }
                case 1:
                    {
                        return new ListValue(new double[] {
                            _audioFreq.Value,
                            AudioConversionHandler.GetRatioValue(_audioRatioFreq),
                            AudioConversionHandler.GetRefValue(_ratioRef)});
                    }
                default:
                    {
                        return null;
                    }
            }
        }

    }
}    
