/*
 * Limits the two tone frequencies by the platform database's FreqMax and creates two hardware tone
 * frequency parameters that start at the tones' defaults; the inherited auto-tune callback is
 * replaced by an empty one.
 */
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using BriroDor.InstInterfaces;
using System.Collections;

namespace BriroDor.Measurements.Toi
{
    [System.ComponentModel.DesignerCategory("")]
    public class FrequencyStateFactory : FrequencyStateAuto
	{
		private IFrequencyParameter m_lowerToneHW;
		private IFrequencyParameter m_upperToneHW;

		public FrequencyStateFactory( IDataDictionary state ) : base(state)
        {
            Hashtable platformDatabase = state.SafeGet<Hashtable>("PlatformDatabase");
            // The unboxing cast requires a double stored under FreqMax; a missing key yields null
            // and the cast throws.
            double freqMax = (double)platformDatabase["FreqMax"];
			// The lower tone stops 1000 Hz below the upper tone's limit; with FreqMax 26.5e9 the
			// lower tone maximum is 26.499999e9.
			_LowerTone.MaxValue = freqMax - 1000;
			_UpperTone.MaxValue = freqMax;

			// The keys "Lower Tone HW" and "Upper Tone HW" are the targets that
			// ToiAssignOperation's key table pairs with LowerToneFreq and UpperToneFreq.
			m_lowerToneHW = new FrequencyParameter();
			m_lowerToneHW.Key = "Lower Tone HW";
			m_lowerToneHW.Accuracy = AccuracyFactory.Complex(12, 0);
			m_lowerToneHW.Value = _LowerTone.DefaultValue;
			m_lowerToneHW.DefaultValue = _LowerTone.DefaultValue;

			m_upperToneHW = new FrequencyParameter();
			m_upperToneHW.Key = "Upper Tone HW";
			m_upperToneHW.Accuracy = AccuracyFactory.Complex(12, 0);
			m_upperToneHW.DefaultValue = _UpperTone.DefaultValue;
			m_upperToneHW.Value = m_upperToneHW.DefaultValue;
        }

		/// <summary>
		/// Overridden with an empty body, so no auto-tune work runs when this callback fires.
		/// </summary>
		protected override void AutoTune_Callback() 
        { }
	}
}
