/*
 * Measures audio AC level through the shared audio measurement flow and returns its results
 * through the read/fetch callback. The short name "AUDL" makes ConstructRelationWithMac select the
 * audio-level flow. Initialize runs the base setup before the RatioReference amplitude parameter
 * is looked up.
 */
namespace BriroDor.Measurements.Audio
{
	using BriroDor.Application;
	using BriroDor.Data;	
	using BriroDor.Instrument.Shared;
	using BriroDor.Types;
	using Keysight.Ccl.Api.UI;
	using Keysight.NativeMemory.Arrays;	
	using Keysight.SA.Data;

	using LOG = Xsa.Measurement.Core;
    
    public class AudioAcLevelMeasurement : AudioMeasurement 
    {        
        public const string SCPI_NAME = "AUDLevel";
        public const string DISPLAY_NAME = "Audio AC Level";

        IAmplitudeParameter _ratioRef;

		public AudioAcLevelMeasurement(IApplication parent, LOG.IMeasConfig measConfig) 
			: base("AUDL", parent, measConfig, SCPI_NAME, DISPLAY_NAME) 
        {            
            this.Initialize();
		}        

		protected void Initialize()
		{
            base.Initialize();
            this.InitializeDataObjects();
        }

        /// <summary>
        /// Looks up RatioReference as an amplitude parameter. This is the unit-bearing reference
        /// that index 1 reports after the level and the ratio.
        /// </summary>
        private void InitializeDataObjects()
        {
            this._ratioRef = this.DataDictionary.SafeGet<IAmplitudeParameter>("RatioReference");
        }

        public override ListValue UpdateMeasReadFetchData(int index)
        {
            switch (index)
            {
                // Index 0 returns the raw acquisition samples. Index 1 returns three values:
                // level, ratio, then reference. Any other index gives null.
                case 0:
                    {
                        return new ListValue(_audioMac.AudioAcqData.ToArray());
                    }
                case 1:
                    {
                        return new ListValue(new double[] {
                            _audioLevel.Value,
                            AudioConversionHandler.GetRatioValue(_audioRatioLevel),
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
