/*
 * Keeps two resolution bandwidth values in step for ACP: the UI RBW parameter and the hardware RBW
 * parameter, adjusted as a dependency bucket over span, RBW auto, filter shape, filter bandwidth,
 * measurement method and center frequency. FirstChange and Adjust both go through
 * SyncValueUIandHW, which derives the hardware value from the UI value by filter shape and
 * bandwidth. Both also go through CheckLimitforSteppedBucket, which clamps the UI value and
 * resyncs. Adjust also computes RBW from span when auto is on, caps it for FFT, and reinstalls the
 * display format and entry step table. Two small buckets enable the filter bandwidth choice only
 * for Gaussian shape and wrap the measurement method.
 */
using System;
using System.Collections;
using Keysight.SA.Data;
using BriroDor.Types;
using Common.DR;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.Vsa.HardwareExtensions;
using AclrEnum = BriroDor.MAC.AclrEnum;

namespace BriroDor.Measurements
{
	public class AcpRbwDepInfo : DataObjDepInfo
	{
		/// <summary>
		/// Takes each parameter directly. The type array handed to the base names the span, RBW
		/// auto, filter shape, filter bandwidth, measurement method and center frequency buckets as
		/// superiors.
		/// </summary>
		public AcpRbwDepInfo(IFrequencyParameter rbwUI, IFrequencyParameter rbwHW,
			IFrequencyParameter vbw, IEnumParameter filterType, IEnumParameter filterBw, 
			IFrequencyParameter span,
			IBooleanParameter isRbwAuto, IEnumParameter measMethod, IDataDictionary data)
			: base(rbwUI,
			new Type[]{typeof(SpanDepInfo), 
          	typeof(RbwAutoDepInfo),
			typeof(AcpRbwFilterTypeDepInfo),
			typeof(AcpRbwFilterBwDepInfo),
			typeof(AcpMethodDepInfo),
            typeof(CenterFreqDepInfo)})
		{
			_name = typeof(RbwDepInfo).Name;
			m_rbwUI = rbwUI;
			m_rbwHW = rbwHW;
			m_filterType = filterType;
			m_filterBw = filterBw;
			m_span = span;
			m_isRbwAuto = isRbwAuto;
			m_measMethod = measMethod;
			_data = data;
		}

		/// <summary>
		/// Looks up every parameter in the data dictionary by its key, and takes the superiors list
		/// from the caller instead of a fixed one.
		/// </summary>
		public AcpRbwDepInfo( IDataDictionary data, Type[] superiours)
			: base(data.SafeGet<IFrequencyParameter>("Resolution Band Width"), superiours)
		{
			_name = typeof(RbwDepInfo).Name;
			m_rbwUI = data.SafeGet<IFrequencyParameter>("Resolution Band Width");
			m_rbwHW = data.SafeGet<IFrequencyParameter>("AcpResolutionBandwidthHW");
			m_filterType = data.SafeGet<IEnumParameter>("Resolution Bandwidth Shape");
			m_filterBw = data.SafeGet<IEnumParameter>("AcpFilterBandwidth");
			m_span = data.SafeGet<IFrequencyParameter>("Span");
			m_isRbwAuto = data.SafeGet<IBooleanParameter>("Resolution Bandwidth Auto");
			m_measMethod = data.SafeGet<IEnumParameter>("AcpMeasurementMethod");
			_data = data;
		}

		public override void FirstChange()
		{
			// FirstChange switches RBW auto off, so Adjust then skips the span-based calculation
			// and keeps this value.
			m_isRbwAuto.Value = false;

			// The FFT method allows at most 30 kHz, so a 100 kHz entry becomes 30 kHz before the
			// hardware value is derived.
			if ((AclrEnum.MeasurementMethod)m_measMethod.Value == AclrEnum.MeasurementMethod.Fft 
					&& m_rbwUI.Value > 30e3)
			{
				m_rbwUI.Value = 30e3;
			}

			CheckLimitforSteppedBucket();
			// Sync runs last so the hardware RBW follows every clamp applied above it.
			SyncValueUIandHW();
		}

		public override void Adjust()
		{
			// With no instigator, the hardware value is first re-derived from the current UI
			// value.
			if (_dependencyResolver.Instigator == null)
				SyncValueUIandHW();

			// Sweep BW depends on Span and Filter Type
			if (m_isRbwAuto.Value)
			{
				// Auto RBW is span divided by 106, capped at 3 MHz. A 10 MHz span gives about 94.3
				// kHz; a 1 GHz span gives about 9.43 MHz and is clamped to 3 MHz.
				double rbw = CalculateRbw();
				if (rbw > 3e6)
				{
					m_rbwHW.Value = 3e6;
				}
				else
				{
					m_rbwHW.Value = rbw;
				}

				// In auto, the UI value comes from the hardware value. Gaussian -3 dB and the
				// non-Gaussian shapes copy it; Gaussian -6 dB multiplies it by 1.414, so 3 MHz of
				// hardware shows as 4.242 MHz.
				if ((FilterType)m_filterType.Value == FilterType.Gaussian)
				{
					switch ((Acpr.FilterBW)m_filterBw.Value)
					{
						case Acpr.FilterBW.Minus3dB:
							m_rbwUI.Value = m_rbwHW.Value;
							break;

						case Acpr.FilterBW.Minus6dB:
							m_rbwUI.Value = m_rbwHW.Value * 1.414; // Gaussian Filter -6dB = 1.414 BW (from Gaussian math)
							break;
					}
				}
				else
					m_rbwUI.Value = m_rbwHW.Value; 
			}

			// The FFT cap is applied again after the auto calculation, and the hardware value is
			// re-derived only when the cap lowers the UI value.
			if ((AclrEnum.MeasurementMethod)m_measMethod.Value == AclrEnum.MeasurementMethod.Fft 
					&& m_rbwUI.Value > 30e3)
			{
				m_rbwUI.Value = 30e3;
				SyncValueUIandHW();
			}

			CheckLimitforSteppedBucket();

			// Format and step table are refreshed last so they match the final filter settings and
			// value.
			AdjustDisplayFormat();
			SelectRbwEntryQuantizer();
		}

		protected virtual double CalculateRbw()
		{
			// Virtual, so a derived bucket can replace this span-to-RBW rule.
			return m_span.Value / c_SpanRbwRatio;
		}


		/// <summary>
		/// Flattop and Gaussian -3 dB copy the UI value to hardware. Gaussian -6 dB divides by
		/// 1.407, so 1 MHz becomes about 710.7 kHz, except that 9.7 MHz maps to exactly 8 MHz.
		/// Other shapes leave hardware unchanged; the display format is refreshed either way.
		/// </summary>
		private void SyncValueUIandHW()
		{
			if ((FilterType)m_filterType.Value == FilterType.Flattop)
			{
				m_rbwHW.Value = m_rbwUI.Value;
			}
			else if ((FilterType)m_filterType.Value == FilterType.Gaussian)
			{
				// If Auto is ON, and Span change, sync value between Rbw UI and Hw
				if ((Acpr.FilterBW)m_filterBw.Value == Acpr.FilterBW.Minus3dB)
				{
					m_rbwHW.Value = m_rbwUI.Value;
				}
				else if ((Acpr.FilterBW)m_filterBw.Value == Acpr.FilterBW.Minus6dB)
				{
					// Setting RBW to 10 MHz and then Peak Search results in resolution bandwidth changing to 7 MHz
					// If 10 MHz, the converted BW ( back / by 1.4073 ) will be 7100100, which will be quantize to 7.1 MHz and then display
					// Therefore need to check for this value and set accordingly
					if (m_rbwUI.Value == 9.7e6) // user selected 9.7, will be this number after 1.414 multiplication
						m_rbwHW.Value = 8.0e6; // appropriate number after dividing
					else
						m_rbwHW.Value = m_rbwUI.Value / 1.407; // Gaussian Filter 6dB = 1.4073 BW (from Gaussian math)
				}

			}
			AdjustDisplayFormat();
		}

		/// <summary>
		/// Gaussian -6 dB always uses the A3 format. Otherwise values of 4 MHz and above use A1 and
		/// smaller ones use A2.
		/// </summary>
		private void AdjustDisplayFormat()
		{
			if ((FilterType)m_filterType.Value == FilterType.Gaussian && (Acpr.FilterBW)m_filterBw.Value == Acpr.FilterBW.Minus6dB)
			{
				m_rbwUI.FormatString = "{0:A3}Hz";
			}
			else if (m_rbwUI.Value >= 4e6)
			{
				m_rbwUI.FormatString = "{0:A1}Hz";
			}
			else
			{
				m_rbwUI.FormatString = "{0:A2}Hz";
			}
		}

		private void SelectRbwEntryQuantizer() 
		{
			// Step tables come from the PlatformDatabase hashtable. Each branch casts its entry to
			// double[] and installs it as the UI parameter's entry quantizer through an explicit
			// sequence provider.
			Hashtable stepSizes = _data.SafeGet<Hashtable>("PlatformDatabase");
			
			if ((FilterType)m_filterType.Value == FilterType.Gaussian)
			{
				if ((Acpr.FilterBW)m_filterBw.Value == Acpr.FilterBW.Minus3dB)
				{
					double[] StepValues = (double[])stepSizes["RbwSetTenPercent"];
					Keysight.Ccl.Api.UI.ExplicitSequence rbwSequence = 
						new Keysight.Ccl.Api.UI.ExplicitSequence(StepValues);
					Keysight.Ccl.Api.UI.ExplicitSequenceProvider floatRepeatableProvider = 
						new Keysight.Ccl.Api.UI.ExplicitSequenceProvider(rbwSequence);
					((INumericParameter) m_rbwUI).EntryQuantizer = floatRepeatableProvider;

					// After the -3 dB table and an 8 MHz maximum are installed, the current value
					// is written back and then replaced by the hardware value, leaving UI equal to
					// hardware.
					m_rbwUI.MaxValue = 8e6;
					double valueOnEntry = m_rbwUI.Value;
					m_rbwUI.Value = valueOnEntry;
					m_rbwUI.Value = m_rbwHW.Value;
				}
				else if ((Acpr.FilterBW)m_filterBw.Value == Acpr.FilterBW.Minus6dB)
				{
					double[] StepValues =(double[])stepSizes["RbwSixdBTable"];
					
						Keysight.Ccl.Api.UI.ExplicitSequence rbwSequence = 
							new Keysight.Ccl.Api.UI.ExplicitSequence(StepValues);
						Keysight.Ccl.Api.UI.ExplicitSequenceProvider floatRepeatableProvider = 
							new Keysight.Ccl.Api.UI.ExplicitSequenceProvider(rbwSequence);
						((INumericParameter) m_rbwUI).EntryQuantizer = floatRepeatableProvider;

						m_rbwUI.MaxValue = 9.7e6;
						// The UI value is rebuilt as hardware times 1.407 (3 MHz gives 4.221 MHz).
						// Hardware is then re-derived from the resulting UI value, with the 9.7
						// MHz maximum mapping to 8 MHz as in SyncValueUIandHW.
						m_rbwUI.Value = m_rbwHW.Value * 1.407;
						m_rbwHW.Value = (m_rbwUI.Value == 9.7e6) ? 8e6 : m_rbwUI.Value / 1.407;
				}
			}
			else if ((FilterType)m_filterType.Value == FilterType.Flattop)
			{
				// Flattop uses its own table with the same 8 MHz maximum and ends with UI equal to
				// hardware. Any other shape keeps its existing quantizer and maximum.
				double[] StepValues =(double[])stepSizes["RbwFlattopTable"];
				
					Keysight.Ccl.Api.UI.ExplicitSequence rbwSequence = 
						new Keysight.Ccl.Api.UI.ExplicitSequence(StepValues);
					Keysight.Ccl.Api.UI.ExplicitSequenceProvider floatRepeatableProvider = 
						new Keysight.Ccl.Api.UI.ExplicitSequenceProvider(rbwSequence);
					((INumericParameter) m_rbwUI).EntryQuantizer = floatRepeatableProvider;

					m_rbwUI.MaxValue = 8e6;
					double valueOnEntry = m_rbwUI.Value;
					m_rbwUI.Value = valueOnEntry;
					m_rbwUI.Value = m_rbwHW.Value;
			}
		}

				protected virtual void CheckLimitforSteppedBucket()
		{
			// In stepped-buckets mode only, RBW is limited to the maximum allowed at the span's
			// lower edge, center minus half span. A 1 GHz center with a 100 MHz span checks at 950
			// MHz. Each clamp resyncs hardware.
			if( InputOutputUtility.IsSteppedBucketsModeSupported(_data) )
            {
                IFrequencyParameter centerFreq = _data.SafeGet<IFrequencyParameter>("Center Frequency");

                 double maxRbwFromFreq = FreqAdjUtilities.GetMaxRbwFromFreq( centerFreq.Value - m_span.Value/2.0d );
				if( m_rbwUI.Value > maxRbwFromFreq )
				{
					m_rbwUI.Value = maxRbwFromFreq;
                    SyncValueUIandHW();
				}


				// RBW may also not exceed a nonzero span, so a 20 kHz span pulls a 30 kHz RBW down
				// to 20 kHz. Zero span skips this check.
				if( m_span.Value > 0 && m_rbwUI.Value > m_span.Value )
				{
					m_rbwUI.Value = m_span.Value;
                    SyncValueUIandHW();
				}
			}

		}

		private IFrequencyParameter m_rbwUI, m_rbwHW;
		private IEnumParameter m_filterType, m_filterBw;
		private IBooleanParameter m_isRbwAuto;
		private IFrequencyParameter m_span;
		private IEnumParameter m_measMethod;

		private static readonly double c_SpanRbwRatio = 106.0;
	}

	public class AcpRbwFilterTypeDepInfo : DataObjDepInfo
	{
		public AcpRbwFilterTypeDepInfo(IDataDictionary dict)
			: base(dict.SafeGet("Resolution Bandwidth Shape") as IEnumParameter, dict)
		{
		}
	}

	public class AcpRbwFilterBwDepInfo : DataObjDepInfo
	{
		public AcpRbwFilterBwDepInfo(IEnumParameter filterBw, IEnumParameter filterType)
			: base(filterBw, new Type[]{typeof(AcpRbwFilterTypeDepInfo)})
		{
			m_filterBw = filterBw;
			m_filterType = filterType;
		}

		/// <summary>
		/// The filter bandwidth choice is enabled only for Gaussian shape; every other shape
		/// disables it.
		/// </summary>
		public override void Adjust()
		{
			if ((FilterType)m_filterType.Value == FilterType.Gaussian)
			{
				m_filterBw.Enabled = true;
			}
			else
			{
				m_filterBw.Enabled = false;
			}
		}

		private IEnumParameter m_filterBw;
		private IEnumParameter m_filterType;
	}
	public class AcpMethodDepInfo : DataObjDepInfo
	{
		public AcpMethodDepInfo(IEnumParameter measMethod)
			: base(measMethod)
		{
		}
	}

}
