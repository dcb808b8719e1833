// ReSharper disable CheckNamespace

using System;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Acpr
{
	// (SEAM) ACLR_CARRIER
	// Old comment from: Dependency manager function.
	public class AcpSweepPointsDepInfo : global::Common.DR.DataObjDepInfo
	{
		private IEnumParameter _measurementMethod;
		private readonly bool _isBtsOnly;
		public AcpSweepPointsDepInfo(BriroDor.InstInterfaces.IDataDictionary dic, IEnumParameter measurementMethod, bool isBtsOnly)
			: base(dic.SafeGet<IIntParameter>("Sweep Points"), dic,
				new[]
				{
					// Parameters that are always needed.
					typeof (AcpMethodDepInfo).Name,                         // Measurement method
					typeof (AcpMeasSpanDepInfo).Name,						// Measurement bandwidth
					typeof (RbwDepInfo).Name,								// RBW (NBs, ACP-CFS and ACP-RC)
					"FpowRbwModeDepInfo",									// Bins per RBW (FP only)
					typeof (CarrierMeasurementNoiseBandwidthArrayDepInfo_BS).Name, // FP only
					typeof (CarrierMeasurementNoiseBandwidthArrayDepInfo_MS).Name, // FP only
                    typeof (NumberOfCarriersDepInfo_BS).Name,               // Number of carriers
                    typeof (NumberOfCarriersDepInfo_MS).Name,               // Number of carriers
                    typeof (DeviceSelectionDepInfo).Name,                       // To determine BTS or MS
					typeof (OffsetFrequencyStateArrayDepInfo_BS).Name,			// FP only
					typeof (OffsetFrequencyStateArrayDepInfo_MS).Name,			// FP only
					typeof (OffsetIntegrationBandwidthArrayDepInfo_BS).Name,	// FP only
					typeof (OffsetIntegrationBandwidthArrayDepInfo_MS).Name		// FP only
				},
                typeof (SweepPointsDepInfo).Name)

		{
			_measurementMethod = measurementMethod;
			_isBtsOnly = isBtsOnly;
		}

        public override void Adjust()
		{
		    // _externalObj is the "Sweep Points" parameter passed to the base constructor.
		    var sweepPoints = (IIntParameter) _externalObj; // must be MeasCoreCommon.AcpSweepPointsSRData
		    //*AUG 20, 2008, TT 20070 MC-ACPR: Power Integration Points Becomes 201 After Changing the Measurement Method when FPOW/RBW fails within the condition
			if (_measurementMethod.Value.Equals(MAC.AclrEnum.MeasurementMethod.ConventionalFreqPower))
			{
				// The parameter is enabled before the write and disabled afterward. The value can
				// therefore be set here while staying read-only to the user.
				sweepPoints.Enabled = true;
				sweepPoints.Value = CalcSweepPoint(_data);
				sweepPoints.Enabled = false;
			}
			else
				sweepPoints.Enabled = true;

		}
		
        /// <summary>
        /// Returns the FPOW sweep-point count, which is always odd. When no later step changes the
        /// span, the result is max_bins_per_range * bins_per_range rounded up to odd. For 1024 that
        /// is 819 giving 821, and for 512 it is 409 giving 411.
        /// </summary>
        private int CalcSweepPoint(IDataDictionary dic)
		{
			// The old calculation used the maximum BW for the current setting
			// of Measurement Method (FPOW-BW, FPOW-RBW, or FPOW-Explicit RBW). 
			// The current implementation, which we believe matches the new FPOW 
			// functionality, is that the BW used for the SweepPoints calculation 
			// is the largest which will be chosen when the Max Range in 
			// FpowAuto is chosen. This parallels the functionality of Auto-FPOW.
			
			double span = dic.SafeGet<IFrequencyParameter>("MeasSpan").Value;
		    var platform = dic.SafeGet<System.Collections.Hashtable>("PlatformDatabase");
            // MC FPOW: this can be more than 256 bins/RBW, so we need to base this on Entegra, not PXA/MXA
			string model = BriroDor.InstInterfaces.InstrumentServiceProvider.GetService<BriroDor.InstInterfaces.ISystemApplication>().Model;

            // New FPOW functionality
			//
			// Stepped FFT buckets: current upper limit: 8192 (8316*.8)
			// Min RBW 0.914613 (half of 1.829226) 15K FFT
			// Max RBW 16666 (333333/20)
			// Max bins per RBW: 20
			//
			// Old FFT buckets: 1024*.8 = 819 (current upper limit for old PXA and MXA)
			// Min RBW 40.8058 (half of 81.6116)
			// Max RBW 10K
			// Max bins per RBW: 256

			// Return the correct SweepPoints value given the conditions at the limits.
			// Over the range in between, use either 8192 or 1024*.8, depending on the model.
			// //*TT 21463 lab verified that for 1MHz for FPOW Explicit mode, MC ACPR has Gapped sweep points as X*max_bins/rbw where max_bins is 256/512 based on model.

			// Default to 256 bins per RBW
			int max_bins_per_range = 1024;
		    // Both this test and the one on maxFftFreq must stay in step, because both depend on
		    // the same model and platform condition.
		    if (model.ToUpper().StartsWith("M90XA") && platform.SafeGet<bool>("SteppedBucketsAvailable"))
			    max_bins_per_range = 512;

            // 0.8 is the same as 4/5, the inverse of KeysightAnalyzerLib.FFTBucketPropertiesLib.bins_per_rbw
            double bins_per_range = (Math.Floor(0.8 * max_bins_per_range / 2) * 2 + 1) / max_bins_per_range;
			// From here on, span holds the widened range, and sweep_points_range keeps this value
			// for the final ratio.
			double desired_max_rbw_bins = span / bins_per_range;
			double sweep_points_range = desired_max_rbw_bins;
			span = desired_max_rbw_bins;

            // Get Fpow/Rbw mode
            var mode = (FpowRbwMode) dic.SafeGet<IEnumParameter>("FpowRbwMode").Value;

            // MC FPOW: This can extend this to 500 kHz dsp RBW when emissions need a lower FPOW RBW.
            if (mode == FpowRbwMode.FpowAuto && span < 250000)
            {
                // AFPOW changes RBW to match emissions, so we need to include those in the SP calculation
                double minFpowRbw_Hz = 2.147483647e9;

                // Index 0 is BTS and 1 is MS. It selects which set of arrays and which carrier
                // count are used.
                int radioDeviceIndex = GetRadioDeviceIndex(dic, _isBtsOnly);
                IFrequencyParameterArray carrierNoiseBandwidthArray;
                IBooleanParameterArray offsetFrequencyStateArray;
                IFrequencyParameterArray offsetIntegrationBandwidthArray;

                if (radioDeviceIndex == 0)  // BTS
                {
                    carrierNoiseBandwidthArray = dic.SafeGet<IFrequencyParameterArray>("AcpCarrierMeasurementNoiseBandwidthArray_BS");
                    offsetFrequencyStateArray = dic.SafeGet<IBooleanParameterArray>("AcpOffsetFrequencyStateArrayBS");
                    offsetIntegrationBandwidthArray = dic.SafeGet<IFrequencyParameterArray>("AcpOffsetIntegrationBandwidthArray_BS");
                }
                else        // MS
                {
                    carrierNoiseBandwidthArray = dic.SafeGet<IFrequencyParameterArray>("AcpCarrierMeasurementNoiseBandwidthArray_MS");
                    offsetFrequencyStateArray = dic.SafeGet<IBooleanParameterArray>("AcpOffsetFrequencyStateArrayMS");
                    offsetIntegrationBandwidthArray = dic.SafeGet<IFrequencyParameterArray>("AcpOffsetIntegrationBandwidthArray_MS");
                }

                // Only the first numCarriers entries of the carrier bandwidth array are read.
                IIntParameter numCarriers = dic.SafeGet<IIntParameterArray>("AcpNumberOfCarriers")[radioDeviceIndex];

                // Check carrier measurement bandwidths first
                for (int carrier = 0; carrier < numCarriers.Value; ++carrier)
                {
                    // do FPOW calc as inverse of RBWVsSpan.cpp. Careful that we are using the same integer return as this calculation. 
                    double newRbWFromCarrierBw_Hz = carrierNoiseBandwidthArray[carrier].Value / span * max_bins_per_range;
                    // minFpowRbw_Hz starts above any realistic value, so the first carrier or
                    // enabled offset always replaces it.
                    if (newRbWFromCarrierBw_Hz < minFpowRbw_Hz)
                        minFpowRbw_Hz = newRbWFromCarrierBw_Hz;
                }

                //*TT 21687  options are enabled and SP  changes when the option state and there is need to double-check the ACLR SP with MS/BS and IBW/NBW auto switching on/off.

                for (int offset = 0; offset < offsetFrequencyStateArray.Size; ++offset)
                {
                    // Disabled offsets are skipped, so their integration bandwidth cannot lower
                    // the minimum.
                    if (offsetFrequencyStateArray[offset].Value)
                    {
                        // If an offset measurement is enabled and its IBW determines the RBW, include it in the logic.
                        double newRbWFromOffsetIbw_Hz = offsetIntegrationBandwidthArray[offset].Value / span * max_bins_per_range;
                        if (newRbWFromOffsetIbw_Hz < minFpowRbw_Hz)
                            minFpowRbw_Hz = newRbWFromOffsetIbw_Hz;
                    }
                }

                // The span is shrunk only when the narrowest emission still allows more than 100
                // Hz. It is capped at 250 kHz, which is the same bound used to enter this block.
                if (minFpowRbw_Hz > 100)
                {
                    // This is the inverse of the AFPower emissions logic in RBW vs. Span. We use it here to
                    //   get the span at which the measured emission will force the FPOW RBW to switch from 1 kHz.
                    double maxRangeAtFixedRbw = span * minFpowRbw_Hz / 100;
                    span = Math.Min(maxRangeAtFixedRbw, 250000);
                }
            }

			// Calculate the equivalent desired RBW
			// The points calculation "wants" to use this as the RBW
			int desiredRbw_bins = 2;
			// The current RBW is also used by the ACP-RC branch below, even outside Explicit mode.
			double currentRbw_Hz = dic.SafeGet<IFrequencyParameter>("AcpResolutionBandwidthHW").Value;
			// This branch applies only when the explicit RBW is wider than 2 bins at the current
			// span. Example: span 1e6, 1024 bins, RBW 10 kHz gives floor(10.24)=10 bins, and the
			// span becomes 1024*10000/10 = 1.024e6.
			if (mode == FpowRbwMode.Explicit && currentRbw_Hz > span / max_bins_per_range * desiredRbw_bins)
			{
				desiredRbw_bins = (int) Math.Floor(currentRbw_Hz * max_bins_per_range / span);

				// update span to match
				span = max_bins_per_range * currentRbw_Hz / desiredRbw_bins;
			}

			// The desired bin count is snapped to the nearest supported value at or below it, such
			// as 12 to 10.
			int actualRbw_bins = CalcActualBinsPerRbw(desiredRbw_bins);

			// Another possibility is that we are importing ACP-RC data. 
			// In this case the user may have switched to FPOW RBW instead of 
			// fixed RBW, and we need to modify the span accordingly.
			if (actualRbw_bins != desiredRbw_bins && actualRbw_bins > 2)
			{
				// The span is recomputed so that the snapped bin count still matches
				// currentRbw_Hz.
				span = max_bins_per_range * currentRbw_Hz / actualRbw_bins;

				desiredRbw_bins = actualRbw_bins;
			}

			// Limit value
			double maxFftFreq = 1.0E8;	// Legacy HW: 40MHz
			if (model.ToUpper().StartsWith("M90XA") && platform.SafeGet<bool>("SteppedBucketsAvailable"))
				maxFftFreq = 2.0E8;

			// The clamp comes after all span adjustments, so no earlier step can exceed the
			// hardware FFT width.
			if (span > maxFftFreq)	// Hardware limit
				span = maxFftFreq;

			// Warning if FPOW RBW has become explicit only because Span was reduced.
			if (mode == FpowRbwMode.Explicit && currentRbw_Hz < span / max_bins_per_range * actualRbw_bins)
			{
                var msgService = BriroDor.InstInterfaces.InstrumentServiceProvider.GetService<BriroDor.InstInterfaces.IMessageService>();
                msgService.PostWarningMsg((Enum)MAC.ScpiStatusNumberExtensions.RbwTooNarrow, "RBW too narrow");
			}

			// Final calculation. Take the determined range, divide by what the range #bins WILL be at instrument
			// based on the above and convert to points using 1 point = 1 RBS = 1.25 FFT bin, since samples are summed.
			// N.B. We need to add 15 to the result because the RBS has a trapezoidal window, which means the measurement
			// will cover 148.75% of that value with unity gain. We want whole kHz RBWs, so that requires 15 buckets extra.
			double sweep_points = (max_bins_per_range * bins_per_range * sweep_points_range) / span;
		    // This forces an odd count by rounding up to the next odd integer. Example: 400.3
		    // gives floor(200.65)=200, then 401.
		    var sweepPoints = (int) Math.Floor((sweep_points + 1d) / 2d) * 2 + 1;

		    return sweepPoints;
		}

	    /// <summary>
	    /// Returns 1 only when MS is selected and the measurement is not BTS-only. Otherwise it
	    /// returns 0.
	    /// </summary>
	    private int GetRadioDeviceIndex(IDataDictionary dic, bool isBtsOnly)
	    {
            var radioDeviceArray = dic["Radio Device"] as IEnumParameter<RadioDevice>;
            IFrequencyParameterArray carrierNoiseBandwidthArray = dic.SafeGet<IFrequencyParameterArray>("AcpCarrierMeasurementNoiseBandwidthArray_BS");

            // 1 means Radio Device is MS
            int radioDeviceIndex = 0;
            if (!isBtsOnly && radioDeviceArray.Value == RadioDevice.Ms)
            {
                radioDeviceIndex = 1;
                carrierNoiseBandwidthArray = dic.SafeGet<IFrequencyParameterArray>("AcpCarrierMeasurementNoiseBandwidthArray_MS");
            }

	        return radioDeviceIndex;
	    }

	    private int CalcActualBinsPerRbw(int desiredRbw_bins)
		{
			// We need the actual number of bins per RBW for overload
			// calcs in acquisition. Rather than write a whole new method just for
			// this, I (PSA) just chopped the end off to keep it simple.

			// does all the math necessary to calculate the window settings
			//  RBW in Hz
			//  ComponentCarrierSize = carrier_restbw * 1000/carrier_restbw in numbers of bins per single resolution width (not necessarily to 2 significant figures)

			int actualRbw_bins = desiredRbw_bins;

			// The supported values are 2–10, 15, 20, 30, 50, 75, 100, 150, 200, 300, 500 and 750.
			// Any input between them rounds down, inputs at or below 2 give 2, and inputs of 750
			// or more give 750.
			if (desiredRbw_bins <= 2)
				actualRbw_bins = 2;
			else if (desiredRbw_bins <= 10)
				actualRbw_bins = desiredRbw_bins;
			else if (desiredRbw_bins < 15)
				actualRbw_bins = 10;
			else if (desiredRbw_bins < 20)
				actualRbw_bins = 15;
			else if (desiredRbw_bins < 30)
				actualRbw_bins = 20;
			else if (desiredRbw_bins < 50)
				actualRbw_bins = 30;
			else if (desiredRbw_bins < 75)
				actualRbw_bins = 50;
			else if (desiredRbw_bins < 100)
				actualRbw_bins = 75;
			else if (desiredRbw_bins < 150)
				actualRbw_bins = 100;
			else if (desiredRbw_bins < 200)
				actualRbw_bins = 150;
			else if (desiredRbw_bins < 300)
				actualRbw_bins = 200;
			else if (desiredRbw_bins < 500)
				actualRbw_bins = 300;
			else if (desiredRbw_bins < 750)
				actualRbw_bins = 500;
			else
				actualRbw_bins = 750;

			return actualRbw_bins;
		}
	}
}
