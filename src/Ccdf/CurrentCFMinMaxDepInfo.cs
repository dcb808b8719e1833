/*
 * Recomputes the center-frequency UI limits and defaults after the active min/max changes. The
 * input port, the RF input port 2 hardware, external mixing and the frequency offset are all taken
 * into account. Values come from the platform hashtable and the active database. Finally, the
 * hardware center frequency is set to the UI value minus the offset.
 */
using System;
using System.Collections;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.SA.Data;
using BriroDor.SystemInternal;

namespace BriroDor.Measurements.Ccdf
{
	public class CurrentCFMinMaxDepInfo : ActiveCFMinMaxDepInfo
	{
		public CurrentCFMinMaxDepInfo(IDataDictionary dic) : base(dic)
		{}
		
		protected override void CurrentCFMinMaxChanged(double clipMin, double clipMax)
		{
			InputFreqSetParameter centFreqUI = _dic.SafeGet<InputFreqSetParameter>("Center Frequency UI");
			IFrequencyParameter center_frequency = _dic.SafeGet<IFrequencyParameter>("Center Frequency");
			IFrequencyParameter freqoffset = _dic.SafeGet<IFrequencyParameter>("Frequency Offset");
            IFrequencyParameter freqoffsetRF = _dic.SafeGet<IFrequencyParameter>("Frequency Offset RF");
            IEnumParameter input = _dic.SafeGet<IEnumParameter>("Input Port");
            IEnumParameter rfinput = _dic.SafeGet<IEnumParameter>("RF Input Port");
            Hashtable hashtable = _dic.SafeGet<Hashtable>("PlatformDatabase");
            ActiveDatabase dbActive = _dic.SafeGet<ActiveDatabase>("ActiveDB");

			// The platform default center frequency is the starting point, and the branches below
			// may replace it.
			double cf = (double)hashtable["CFDefault"];
			if(input.Value.Equals(SignalInput.RfPort))
			{
				// An offset that was saved into the RF offset while external mixing was active is
				// moved back here and cleared.
				if(freqoffsetRF.Value != 0)
				{
					freqoffset.Enabled = true;
					freqoffset.Value = freqoffsetRF.Value;
					freqoffsetRF.Value = 0;
				}
				
				// The limits and the default are shifted by the offset, so the UI range is
				// expressed in offset terms.
				clipMax += freqoffset.Value;
				clipMin += freqoffset.Value;
				cf += freqoffset.Value;
			}
			bool isDownConverterConfigured = (input.Value.Equals(SignalInput.RfPort) && rfinput.Value.Equals(RfInputPort.RfInput2));  // downconverter configured here
            bool frq75ohmRFInput2Preselector = (bool)hashtable["RFInput2_75ohm_Available"] && isDownConverterConfigured;
			bool preselRFInput2Preselector = (bool)hashtable["RF Preselector Avail"] && isDownConverterConfigured;
            bool mmWaveRFInput2Preselector = (bool)hashtable["RFInput2mmWaveAvailable"] && isDownConverterConfigured;
            if (isDownConverterConfigured)
            {
                // Checks go in priority order: 75-ohm first, then preselector, then mmWave. If
                // none applies, an exception is published and cf keeps its earlier value.
                if (frq75ohmRFInput2Preselector)
                {
                    cf=(double)hashtable["RF2_75ohm_CFDefault"]+freqoffset.Value; // Default center frequency for 75 ohm RF IN port 2
                }
                else if (preselRFInput2Preselector)
                {
                    cf = (double)hashtable["RFPreselPort2CFDef"]+freqoffset.Value; // Default center frequency of RF Preselctor IN port 2
                }
                else if (mmWaveRFInput2Preselector)
                {
                    cf = (double)hashtable["RF2InputmmWaveCFDefault"] + freqoffset.Value; // Default center frequency of mmwave RF IN port 2
                }
                else
                {
                    MessageLogger.Instance.PublishException(new InvalidOperationException("The selected RF Input Port is not valid. Could not set center frequency."));
                }

                // A UI value above the limit is set to half of it, before the 5-unit margin. For
                // example, a clipMax of 3.6e9 gives 1.8e9.
                if (centFreqUI.Value > clipMax)
                    centFreqUI.Value = clipMax / 2;
            }
            // External mixing uses the midpoint of the hardware limits as the default. Any offset
            // is stored in the RF offset and then zeroed, so the RF-port branch can restore it
            // later.
            if (input.Value.Equals(SignalInput.ExternalMixing))
            {
                double minValue = (double)dbActive["ExmCfHwMin"];
                double maxValue = (double)dbActive["ExmCfHwMax"];
                cf = (minValue + maxValue) / 2;
                ////To avoid masking the CF soft key when External Mixing is selected.
                if (freqoffset.Value != 0)
                {
                    freqoffsetRF.Value = freqoffset.Value;
                }
                freqoffset.Value = 0;
            }
            /////To avoid to hit the boundary limit
			clipMax -= 5;
			// Each limit is pulled in by 5. For example, 10 and 3.6e9 become 15 and 3.6e9 minus 5.
			clipMin += 5;		
			
			centFreqUI.Refresh();
			
			FreqAdjUtilities.SafeSetMinMaxValue(centFreqUI,clipMin,clipMax);
			
			centFreqUI.DefaultValue = cf;
			center_frequency.DefaultValue = cf - freqoffset.Value;
			// For example, a UI value of 1e9 with an offset of 1e6 gives a hardware center
			// frequency of 0.999e9.
			center_frequency.Value = centFreqUI.Value - freqoffset.Value;
			
		}
	}
}
