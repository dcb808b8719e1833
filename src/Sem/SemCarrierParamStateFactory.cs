/*
 * Builds the parameter set for a two-element carrier configuration of a spectrum emission mask
 * (SEMask) measurement and registers most parameters under SCPI paths. The constructor runs
 * ConfigureComponents once. It reads the platform database hashtable for the span ceiling, the LO
 * sweep capability and the RBW/VBW value tables, then creates each parameter. Most parameters are
 * two-element arrays: element 0 pairs with sweepPointsBts[0] and element 1 with sweepPointsMs[0].
 * Creation order matters because later parameters reuse earlier ones. The sweep-time providers
 * take the span elements, the sweep-time limit reuses the sweep-time providers, and the video-BW
 * values copy the resolution-BW values.
 */
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Utils;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.Sem
{
	/// <summary>
	/// Parameter factory for the carrier settings, built on StateFactoryBase and configured
	/// entirely from its constructor.
	/// </summary>
	[DesignerCategory("")]
	public class SemCarrierParamStateFactory : StateFactoryBase
	{
		private Keysight.SA.Data.IFrequencyParameterArray m_chanIntegBwArray;
		private Keysight.SA.Data.IFrequencyParameterArray m_chanSpanArray;
		/// <summary>
		/// Protected, so derived factories can reach the sweep-time array; each element carries
		/// span- and point-count-aware entry, step and knob providers.
		/// </summary>
		protected Keysight.SA.Data.ITimeParameterArray m_chanSweepTime;
		private Keysight.SA.Data.ITimeParameterArray m_chanSweepTimeLimit;
		private Keysight.SA.Data.ITimeParameterArray m_chanFftTimeLimit;
		private Keysight.SA.Data.ITimeParameterArray m_chanEstimatedFftTime;
		private Keysight.SA.Data.IBooleanParameterArray m_chanSweepTimeAuto;
		private Keysight.SA.Data.IFrequencyParameterArray m_chanResBW;
		private Keysight.SA.Data.IBooleanParameterArray m_chanResBWAuto;
		private Keysight.SA.Data.IFrequencyParameterArray m_chanVideoBW;
		private Keysight.SA.Data.IBooleanParameterArray m_chanVideoBWAuto;
		private Keysight.SA.Data.IDoubleParameterArray m_chanVbwRbwRatio;
		private Keysight.SA.Data.IBooleanParameterArray m_chanVbwRbwRatioAuto;
		private Keysight.SA.Data.IAmplitudeParameter m_chanPwrRef;
		private Keysight.SA.Data.IBooleanParameter m_chanPwrRefAuto;
		private Keysight.SA.Data.IAmplitudeParameter m_chanPSDRef;
		private Keysight.SA.Data.IAmplitudeParameter m_chanPeakRef;
		/// <summary>
		/// Protected sweep-type array; its elements are enabled only when the platform reports the
		/// LO can sweep.
		/// </summary>
		protected Keysight.SA.Data.IEnumParameterArray m_sweepType;
		private Keysight.SA.Data.IBooleanParameterArray _sweepTypeAuto;
		private Keysight.SA.Data.IEnumParameterArray m_chanLOMode;
		private Keysight.SA.Data.IEnumParameterArray m_chanLOModeFft;
		private Keysight.SA.Data.IBooleanParameter m_ifDitheringState;
		private Keysight.SA.Data.IBooleanParameter m_imageProtectionState;

		/// <summary>
		/// The name string goes to the base class. The empty InitializeComponent runs first, then
		/// ConfigureComponents builds every parameter from the dictionary and the two sweep-point
		/// arrays.
		/// </summary>
		public SemCarrierParamStateFactory(IDataDictionary dic, Keysight.SA.Data.IEnumParameter mode,
			Keysight.SA.Data.IIntParameterArray sweepPointsBts, Keysight.SA.Data.IIntParameterArray sweepPointsMs)
			: base("SemCarrierParamStateFactory")
		{
			InitializeComponent();
			ConfigureComponents(dic, mode, sweepPointsBts, sweepPointsMs);
		}

		#region VS Generated Code
		private void InitializeComponent()
		{
		}
		#endregion

		#region Stream File Configuration
		private void ConfigureComponents(BriroDor.InstInterfaces.IDataDictionary dic, 
			Keysight.SA.Data.IEnumParameter mode, 
			Keysight.SA.Data.IIntParameterArray sweepPointsBts, Keysight.SA.Data.IIntParameterArray sweepPointsMs)
		{
			// platDb must be present and hold the keys read below. A null table makes the indexer
			// on the next line throw, and a missing SpanMax entry makes the unboxing cast throw.
			Hashtable platDb = dic.SafeGet<Hashtable>("PlatformDatabase");
			// The unboxing cast needs the stored object to be a boxed double exactly; a boxed
			// float or int throws InvalidCastException.
			double spanMax = (double)platDb["SpanMax"];
			
			m_chanIntegBwArray = new Keysight.SA.Data.FrequencyParameterArray();
			// The integration BW defaults to 3.84 MHz and may range from 1 kHz up to the
			// platform's SpanMax.
			m_chanIntegBwArray.DefaultValue = 3.84e6;
			m_chanIntegBwArray.MinimumValue = 1000;
			m_chanIntegBwArray.MaximumValue = spanMax;
			m_chanIntegBwArray.Key = "ChanIntegBW";
			m_chanIntegBwArray.Size = 2;
			m_chanIntegBwArray.SaveRecallType = Keysight.SA.Data.SaveRecallType.Mode;
			// The BANDwidth path and the BWIDth alias both address this same parameter array.
			SetScpiCommand(m_chanIntegBwArray, "[:SENSe]:SEMask:BANDwidth<2>:INTegration", false);
			SetScpiCommandAlias(m_chanIntegBwArray, "[:SENSe]:SEMask:BWIDth<2>:INTegration", false);

			// Computed once and reused below for the enable state of the sweep-type parameters.
			bool isLoSweepable = PlatformUtils.LOCanSweep(platDb);

			// Each element receives its own copy of the array-level default as both DefaultValue
			// and Value, so both channels start at 3.84 MHz. Each element also gets its own
			// step-provider instances.
			for (int i = 0; i < m_chanIntegBwArray.Size; i++)
			{
				m_chanIntegBwArray[i].DisplayName = "Chan Integ BW";
				m_chanIntegBwArray[i].DefaultValue = m_chanIntegBwArray.DefaultValue;
				m_chanIntegBwArray[i].Value = m_chanIntegBwArray.DefaultValue;
				m_chanIntegBwArray[i].RpgProvider = new DigitStepProvider(3);
				m_chanIntegBwArray[i].StepProvider = new SixPPDStepProvider();
			}

			m_chanSpanArray = new Keysight.SA.Data.FrequencyParameterArray();
			// The span defaults to 5 MHz and shares the 1 kHz to SpanMax range with the
			// integration BW. It must exist before the sweep-time loop, which passes
			// m_chanSpanArray[i] into its providers.
			m_chanSpanArray.DefaultValue = 5e6;
			m_chanSpanArray.MinimumValue = 1000;
			m_chanSpanArray.MaximumValue = spanMax;
			m_chanSpanArray.Key = "ChanSpan";
			m_chanSpanArray.Size = 2;
			m_chanSpanArray.SaveRecallType = Keysight.SA.Data.SaveRecallType.Mode;
			SetScpiCommand(m_chanSpanArray, "[:SENSe]:SEMask:FREQuency<2>:SPAN", false);

			for (int i = 0; i < m_chanSpanArray.Size; i++)
			{
				m_chanSpanArray[i].DisplayName = "Chan Span";
				m_chanSpanArray[i].DefaultValue = m_chanSpanArray.DefaultValue;
				m_chanSpanArray[i].Value = m_chanSpanArray.DefaultValue;
				m_chanSpanArray[i].RpgProvider = new DigitStepProvider(3);
				m_chanSpanArray[i].StepProvider = new SixPPDStepProvider();
			}

			m_chanSweepTime = new Keysight.SA.Data.TimeParameterArray();
			// The sweep time defaults to 0.0034 s (3.4 ms). The array itself sets no minimum or
			// maximum; the range is set per element in the loop below.
			m_chanSweepTime.DefaultValue = 0.0034;
			m_chanSweepTime.Key = "ChanSweepTime";
			m_chanSweepTime.Size = 2;
			m_chanSweepTime.SaveRecallType = Keysight.SA.Data.SaveRecallType.Mode;
			SetScpiCommand(m_chanSweepTime, "[:SENSe]:SEMask:SWEep<2>[:TIME]", false);

			for (int i = 0; i < m_chanSweepTime.Size; i++)
			{
				m_chanSweepTime[i].DisplayName = isLoSweepable ? "Chan Sweep Time" : "Chan Sweep Time";
				m_chanSweepTime[i].DefaultValue = m_chanSweepTime.DefaultValue;
				// The 100 ns to 4000 s limits must be set before the providers below are built,
				// because SweepTimeSetProvider receives MaxValue and MinValue as constructor
				// arguments.
				m_chanSweepTime[i].MaxValue = 4000;
				m_chanSweepTime[i].MinValue = 1e-7;
				m_chanSweepTime[i].Value = m_chanSweepTime.DefaultValue;

				// Element 0 uses sweepPointsBts[0] and element 1 uses sweepPointsMs[0]. Only the
				// first entry of each sweep-points array is read. Each element is also tied to the
				// span element with the same index.
				if (i == 0)
				{
					// The entry quantizer, step provider and knob (Rpg) provider all receive the
					// same span element and point count. The Rpg provider also receives the
					// sweep-time element itself.
					m_chanSweepTime[i].EntryQuantizer = new SweepTimeSetProvider(DataDictionary, m_chanSpanArray[i], sweepPointsBts[0],
						m_chanSweepTime[i].MaxValue, m_chanSweepTime[i].MinValue);
					m_chanSweepTime[i].StepProvider = new SweepTimeStepProvider(DataDictionary, m_chanSpanArray[i], sweepPointsBts[0]);
					m_chanSweepTime[i].RpgProvider = new SweepTimeRpgProvider(DataDictionary, m_chanSpanArray[i], sweepPointsBts[0],
						m_chanSweepTime[i]);
				}
				else
				{
					m_chanSweepTime[i].EntryQuantizer = new SweepTimeSetProvider(DataDictionary, m_chanSpanArray[i], sweepPointsMs[0],
						m_chanSweepTime[i].MaxValue, m_chanSweepTime[i].MinValue);
					m_chanSweepTime[i].StepProvider = new SweepTimeStepProvider(DataDictionary, m_chanSpanArray[i], sweepPointsMs[0]);
					m_chanSweepTime[i].RpgProvider = new SweepTimeRpgProvider(DataDictionary, m_chanSpanArray[i], sweepPointsMs[0],
						m_chanSweepTime[i]);
				}
			}

			m_chanSweepTimeLimit = new Keysight.SA.Data.TimeParameterArray();
			m_chanSweepTimeLimit.Key = "ChanSweepTimeLimit";
			m_chanSweepTimeLimit.MaximumValue = 4000;
			// The limit's minimum is 1 ms, higher than the 100 ns minimum of the sweep time. No
			// default, per-element value or SCPI command is set for this array here.
			m_chanSweepTimeLimit.MinimumValue = 0.001;
			m_chanSweepTimeLimit.Size = 2;
			// Choose DefaultConfiguration to save/recall the limit
			m_chanSweepTimeLimit.SaveRecallType = Keysight.SA.Data.SaveRecallType.Default;

			// The limit elements share the sweep-time provider instances rather than copying them.
			// Limit entries are therefore quantized against the same span element and point count
			// as the matching sweep time.
			m_chanSweepTimeLimit[0].EntryQuantizer = m_chanSweepTime[0].EntryQuantizer;
			m_chanSweepTimeLimit[0].StepProvider = m_chanSweepTime[0].StepProvider;
			m_chanSweepTimeLimit[0].RpgProvider = m_chanSweepTime[0].RpgProvider;
			m_chanSweepTimeLimit[1].EntryQuantizer = m_chanSweepTime[1].EntryQuantizer;
			m_chanSweepTimeLimit[1].StepProvider = m_chanSweepTime[1].StepProvider;
			m_chanSweepTimeLimit[1].RpgProvider = m_chanSweepTime[1].RpgProvider;

			// FFT Time Limit, refer to m_chanSweepTimeLimit
			// Choose DefaultConfiguration to save/recall the limit
			m_chanFftTimeLimit = new Keysight.SA.Data.TimeParameterArray();
			m_chanFftTimeLimit.Key = "ChanFftTimeLimit";
			m_chanFftTimeLimit.MaximumValue = 4000;
			// Unlike the sweep-time limit, the FFT limit keeps the 100 ns minimum and gets no
			// entry quantizer.
			m_chanFftTimeLimit.MinimumValue = 1e-7;
			m_chanFftTimeLimit.Size = 2;
			m_chanFftTimeLimit.SaveRecallType = Keysight.SA.Data.SaveRecallType.Default;

			// A single step-provider instance and a single Rpg-provider instance are shared by
			// both FFT-limit elements.
			SixPPDStepProvider scpiStepper = new SixPPDStepProvider();
			SixPPDRpgProvider rpgStepper = new SixPPDRpgProvider();
			m_chanFftTimeLimit[0].StepProvider = scpiStepper;
			m_chanFftTimeLimit[0].RpgProvider = rpgStepper;
			m_chanFftTimeLimit[1].StepProvider = scpiStepper;
			m_chanFftTimeLimit[1].RpgProvider = rpgStepper;

			// The estimated FFT sweep time
			m_chanEstimatedFftTime = new Keysight.SA.Data.TimeParameterArray();
			m_chanEstimatedFftTime.Key = "ChanEstimatedFftTime";
			m_chanEstimatedFftTime.Size = 2;
			m_chanEstimatedFftTime.SaveRecallType = Keysight.SA.Data.SaveRecallType.Default;

			m_chanSweepTimeAuto = new Keysight.SA.Data.BooleanParameterArray();
			// Sweep-time auto starts true on both channels.
			m_chanSweepTimeAuto.DefaultValue = true;
			m_chanSweepTimeAuto.Key = "ChanSweepTimeAuto";
			m_chanSweepTimeAuto.Size = 2;
			m_chanSweepTimeAuto.SaveRecallType = Keysight.SA.Data.SaveRecallType.Mode;
			SetScpiCommand(m_chanSweepTimeAuto, "[:SENSe]:SEMask:SWEep<2>[:TIME]:AUTO", false);

			for (int i = 0; i < m_chanSweepTimeAuto.Size; i++)
			{
				m_chanSweepTimeAuto[i].DefaultValue = m_chanSweepTimeAuto.DefaultValue;
				m_chanSweepTimeAuto[i].Value = m_chanSweepTimeAuto.DefaultValue;
			}

			// These casts are reference conversions. A missing key yields null here instead of
			// throwing, and the null is then passed to ExplicitSequence.
			double[] rbwTenPercent = (double[])platDb["RbwSetTenPercent"];
			ExplicitSequence<double> rbwStepSequence = new ExplicitSequence<double>(rbwTenPercent);
			// One quantizer instance is built from the RBW table and reused as the entry quantizer
			// of both RBW elements.
			ExplicitSequenceProvider<double> rbwStepQuantizer = new ExplicitSequenceProvider<double>(rbwStepSequence);

			double[] vbwRpg = (double[])platDb["VbwSetRpgTenPercent"];
			ExplicitSequence<double> vbwsSteppers = new ExplicitSequence<double>(vbwRpg);
			// The VBW knob table becomes one quantizer shared by both VBW elements.
			ExplicitSequenceProvider<double> vbwsSetQuantizer = new ExplicitSequenceProvider<double>(vbwsSteppers);


			m_chanResBW = new Keysight.SA.Data.FrequencyParameterArray();
			// The RBW defaults to 75 kHz within a 1 Hz to 8 MHz range.
			m_chanResBW.DefaultValue = 75000;
			m_chanResBW.MaximumValue = 8.0e6;
			m_chanResBW.MinimumValue = 1;
			m_chanResBW.Key = "ChanResBW";
			m_chanResBW.Size = 2;
			m_chanResBW.SaveRecallType = Keysight.SA.Data.SaveRecallType.Mode;
			SetScpiCommand(m_chanResBW, "[:SENSe]:SEMask:BANDwidth<2>[:RESolution]", false);
			SetScpiCommandAlias(m_chanResBW, "[:SENSe]:SEMask:BWIDth<2>[:RESolution]", false);


			for (int i = 0; i < m_chanResBW.Size; i++)
			{
				m_chanResBW[i].DisplayName = "Chan Res BW";
				m_chanResBW[i].DefaultValue = m_chanResBW.DefaultValue;
				m_chanResBW[i].Value = m_chanResBW.DefaultValue;
				m_chanResBW[i].StepProvider = new TwoPPDStepProvider();
				// Entry values snap to the RBW table through the shared quantizer, and the knob
				// steps through the same table. Arrow steps use a separate TwoPPDStepProvider.
				m_chanResBW[i].RpgProvider = new PredefinedStepProvider(rbwTenPercent);
				m_chanResBW[i].EntryQuantizer = rbwStepQuantizer;
			}

			m_chanResBWAuto = new Keysight.SA.Data.BooleanParameterArray();
			// RBW auto starts false on both channels, while VBW auto (below) starts true.
			m_chanResBWAuto.DefaultValue = false;
			m_chanResBWAuto.Key = "ChanResBWAuto";
			m_chanResBWAuto.Size = 2;
			m_chanResBWAuto.SaveRecallType = Keysight.SA.Data.SaveRecallType.Mode;

			SetScpiCommand(m_chanResBWAuto, "[:SENSe]:SEMask:BANDwidth<2>[:RESolution]:AUTO", false);
			SetScpiCommandAlias(m_chanResBWAuto, "[:SENSe]:SEMask:BWIDth<2>[:RESolution]:AUTO", false);

			for (int i = 0; i < m_chanResBWAuto.Size; i++)
			{
				m_chanResBWAuto[i].DefaultValue = m_chanResBWAuto.DefaultValue;
				m_chanResBWAuto[i].Value = m_chanResBWAuto.DefaultValue;
			}

			m_chanVideoBW = new Keysight.SA.Data.FrequencyParameterArray();
			// The VBW default follows the RBW default of 75 kHz, but the VBW range runs up to 50
			// MHz.
			m_chanVideoBW.DefaultValue = m_chanResBW.DefaultValue;
			m_chanVideoBW.Key = "ChanVideoBW";
			m_chanVideoBW.MaximumValue = 50.0e6;
			m_chanVideoBW.MinimumValue = 1;
			m_chanVideoBW.SaveRecallType = Keysight.SA.Data.SaveRecallType.Mode;
			m_chanVideoBW.Size = 2;

			for (int i = 0; i < m_chanVideoBW.Size; i++)
			{
				// Copies each RBW element's current value, which is 75 kHz because the RBW loop
				// above has already run. Moving this block above the RBW setup would copy
				// uninitialized values.
				m_chanVideoBW[i].Value = m_chanResBW[i].Value;
			}
			SetScpiCommand(m_chanVideoBW, "[:SENSe]:SEMask:BANDwidth<2>:VIDeo", false);
			SetScpiCommandAlias(m_chanVideoBW, "[:SENSe]:SEMask:BWIDth<2>:VIDeo", false);


			for (int i = 0; i < m_chanVideoBW.Size; i++)
			{
				m_chanVideoBW[i].DisplayName = "Chan Video BW";
				// Unlike RBW, the VBW uses the same VBW table for entry, step and knob, with a new
				// PredefinedStepProvider per element.
				m_chanVideoBW[i].EntryQuantizer = vbwsSetQuantizer;
				m_chanVideoBW[i].StepProvider = new PredefinedStepProvider(vbwRpg);
				m_chanVideoBW[i].RpgProvider = new PredefinedStepProvider(vbwRpg);
			}

			m_chanVideoBWAuto = new Keysight.SA.Data.BooleanParameterArray();
			m_chanVideoBWAuto.DefaultValue = true;
			m_chanVideoBWAuto.Key = "ChanVideoBWAuto";
			m_chanVideoBWAuto.SaveRecallType = Keysight.SA.Data.SaveRecallType.Mode;
			m_chanVideoBWAuto.Size = 2;
			// Both elements are set explicitly; the array has exactly two elements, as the Size
			// line above establishes.
			m_chanVideoBWAuto[0].Value = m_chanVideoBWAuto.DefaultValue;
			m_chanVideoBWAuto[1].Value = m_chanVideoBWAuto.DefaultValue;

			SetScpiCommand(m_chanVideoBWAuto, "[:SENSe]:SEMask:BANDwidth<2>:VIDeo:AUTO", false);
			SetScpiCommandAlias(m_chanVideoBWAuto, "[:SENSe]:SEMask:BWIDth<2>:VIDeo:AUTO", false);


			m_chanVbwRbwRatio = new Keysight.SA.Data.DoubleParameterArray();
			// The VBW/RBW ratio defaults to 1 and may range from 0.00001 to 3e6.
			m_chanVbwRbwRatio.DefaultValue = 1;
			m_chanVbwRbwRatio.Key = "ChanVbwRbwRatio";
			m_chanVbwRbwRatio.MaximumValue = 3.0e6;
			m_chanVbwRbwRatio.MinimumValue = 0.00001;
			m_chanVbwRbwRatio.SaveRecallType = Keysight.SA.Data.SaveRecallType.Mode;
			m_chanVbwRbwRatio.Size = 2;
			SetScpiCommand(m_chanVbwRbwRatio, "[:SENSe]:SEMask:BANDwidth<2>:VIDeo:RATio", false);
			SetScpiCommandAlias(m_chanVbwRbwRatio, "[:SENSe]:SEMask:BWIDth<2>:VIDeo:RATio", false);

			for (int i = 0; i < m_chanVbwRbwRatio.Size; i++)
			{
				m_chanVbwRbwRatio[i].DisplayName = "Chan VBW/RBW Ratio";
				m_chanVbwRbwRatio[i].Value = m_chanVbwRbwRatio.DefaultValue;
				// Five decimal places are enough to display the smallest allowed ratio, 0.00001.
				m_chanVbwRbwRatio[i].FormatString = "{0:F5}";
				m_chanVbwRbwRatio[i].StepProvider = new TwoPPDStepProvider();
				m_chanVbwRbwRatio[i].RpgProvider = new TwoPPDStepProvider();
			}

			m_chanVbwRbwRatioAuto = new Keysight.SA.Data.BooleanParameterArray();
			m_chanVbwRbwRatioAuto.DefaultValue = false;
			m_chanVbwRbwRatioAuto.Key = "ChanVbwRbwRatioAuto";
			m_chanVbwRbwRatioAuto.SaveRecallType = Keysight.SA.Data.SaveRecallType.Mode;
			m_chanVbwRbwRatioAuto.Size = 2;
			m_chanVbwRbwRatioAuto[0].Value = m_chanVbwRbwRatioAuto.DefaultValue;
			m_chanVbwRbwRatioAuto[1].Value = m_chanVbwRbwRatioAuto.DefaultValue;

			SetScpiCommand(m_chanVbwRbwRatioAuto, "[:SENSe]:SEMask:BANDwidth<2>:VIDeo:RATio:AUTO", false);
			SetScpiCommandAlias(m_chanVbwRbwRatioAuto, "[:SENSe]:SEMask:BWIDth<2>:VIDeo:RATio:AUTO", false);

				// A single scalar, not an array, so the total-power reference is one value shared
				// by both channels. The default of -200 dBm equals its minimum, and NaN is
				// accepted as a value.
				m_chanPwrRef = new Keysight.SA.Data.AmplitudeParameter();
				m_chanPwrRef.AllowReentrantCalls = false;
				m_chanPwrRef.DefaultValue = -200;
				m_chanPwrRef.DisabledErrorMessage = "";
				m_chanPwrRef.DisplayName = "Total Power Ref";
				m_chanPwrRef.DynamicMax = null;
				m_chanPwrRef.DynamicMin = null;
				m_chanPwrRef.EntryQuantizer = null;
				m_chanPwrRef.FormattedValue = "0.000 dBm";
				m_chanPwrRef.FormatString = "{0:A5}dBm";
				m_chanPwrRef.Key = "PowerReference";
				m_chanPwrRef.MaxValue = 200;
				m_chanPwrRef.MinValue = -200;
				m_chanPwrRef.NanAllowed = true;
				// Value is assigned after the min and max are set, so the default of -200 falls
				// inside the just-defined range.
				m_chanPwrRef.Value = m_chanPwrRef.DefaultValue;
				m_chanPwrRef.SaveRecallType = Keysight.SA.Data.SaveRecallType.Mode;
				SetScpiCommand(m_chanPwrRef, "[:SENSe]:SEMask:CARRier[:POWer]");
				// The power reference has fixed accuracy 2 and steps 1 dB per arrow key and 0.1 dB
				// per knob click. The PSD and peak references below use the same scheme.
				m_chanPwrRef.Accuracy = AccuracyFactory.Fixed(2);
				m_chanPwrRef.StepProvider = new ConstantStepProvider(1);
				m_chanPwrRef.RpgProvider = new ConstantStepProvider(0.1);

			// The auto flag is also scalar and starts true. It is registered with the two-argument
			// SetScpiCommand, as are the other scalar parameters here.
			m_chanPwrRefAuto = new Keysight.SA.Data.BooleanParameter();
			m_chanPwrRefAuto.DefaultValue = true;
			m_chanPwrRefAuto.Key = "ChanPwrRefAuto";
			m_chanPwrRefAuto.SaveRecallType = Keysight.SA.Data.SaveRecallType.Mode;
			SetScpiCommand(m_chanPwrRefAuto, "[:SENSe]:SEMask:CARRier:AUTO[:STATe]");
			m_chanPwrRefAuto.Value = m_chanPwrRefAuto.DefaultValue;

			m_chanPSDRef = new Keysight.SA.Data.AmplitudeParameter();
			m_chanPSDRef.DefaultValue = -200;
			m_chanPSDRef.DisplayName = "PSD Ref";
			m_chanPSDRef.EntryQuantizer = null;
			m_chanPSDRef.FormattedValue = "0.000 dBm";
			// The PSD reference differs from the other two references only by the "/Hz" suffix,
			// its format string and its SCPI path.
			m_chanPSDRef.FormattedValueSuffix = "/Hz";
			m_chanPSDRef.FormatString = "{0:A5} dBm";
			m_chanPSDRef.Key = "PSDReference";
			m_chanPSDRef.MaxValue = 200;
			m_chanPSDRef.MinValue = -200;
			m_chanPSDRef.DefaultValue = -200;
			m_chanPSDRef.NanAllowed = true;
			m_chanPSDRef.Value = m_chanPSDRef.DefaultValue;
			m_chanPSDRef.Accuracy = AccuracyFactory.Fixed(2);
			m_chanPSDRef.StepProvider = new ConstantStepProvider(1);
			m_chanPSDRef.RpgProvider = new ConstantStepProvider(.1);
			m_chanPSDRef.SaveRecallType = Keysight.SA.Data.SaveRecallType.Mode;

			SetScpiCommand(m_chanPSDRef, "[:SENSe]:SEMask:CARRier:CPSD");

			// The peak reference is configured the same way as the total-power reference, with a
			// -200 to 200 range, a -200 default and NaN allowed.
			m_chanPeakRef = new Keysight.SA.Data.AmplitudeParameter();
			m_chanPeakRef.AllowReentrantCalls = false;
			m_chanPeakRef.DefaultValue = -200;
			m_chanPeakRef.DisabledErrorMessage = "";
			m_chanPeakRef.DisplayName = "Spectrum Peak Ref";
			m_chanPeakRef.DynamicMax = null;
			m_chanPeakRef.DynamicMin = null;
			m_chanPeakRef.EntryQuantizer = null;
			m_chanPeakRef.FormattedValue = "0.000 dBm";
			m_chanPeakRef.FormatString = "{0:A5}dBm";
			m_chanPeakRef.Key = "PeakReference";
			m_chanPeakRef.MaxValue = 200;
			m_chanPeakRef.MinValue = -200;
			m_chanPeakRef.NanAllowed = true;
			m_chanPeakRef.Value = m_chanPeakRef.DefaultValue;
			m_chanPeakRef.SaveRecallType = Keysight.SA.Data.SaveRecallType.Mode;
			SetScpiCommand(m_chanPeakRef, "[:SENSe]:SEMask:CARRier:PEAK[:POWer]");
			m_chanPeakRef.Accuracy = AccuracyFactory.Fixed(2);
			m_chanPeakRef.StepProvider = new ConstantStepProvider(1);
			m_chanPeakRef.RpgProvider = new ConstantStepProvider(.1);

			// Created with Swept as its initial value. After resizing to two, each element is
			// reset to Swept explicitly.
			m_sweepType = Keysight.SA.Data.EnumParameterArray<SemSweepType>.EasyCreateEnumParameterArray(SemSweepType.Swept, true);
			m_sweepType.Key = "Sweep Type";
			m_sweepType.Size = 2;
			m_sweepType.DefaultValue = SemSweepType.Swept;
			for (int i = 0; i < m_sweepType.Size; i++)
			{
				m_sweepType[i].Value = m_sweepType.DefaultValue;
				// When the LO cannot sweep, both sweep-type elements start disabled and return to
				// disabled as their default enable state.
				m_sweepType[i].DefaultEnableState = isLoSweepable;
				m_sweepType[i].Enabled = m_sweepType[i].DefaultEnableState;
			}
			m_sweepType.SaveRecallType = Keysight.SA.Data.SaveRecallType.Mode;
			SetScpiCommand(m_sweepType, "[:SENSe]:SEMask:SWEep<2>:TYPE", false);

			_sweepTypeAuto = new Keysight.SA.Data.BooleanParameterArray();
			_sweepTypeAuto.Key = "ChanSweepTypeAuto";
			_sweepTypeAuto.Size = 2;
			_sweepTypeAuto.DefaultValue = true;
			// The loop bound comes from m_sweepType.Size. Both arrays are sized 2 here, so every
			// auto element is covered.
			for (int i = 0; i < m_sweepType.Size; i++)
			{
				_sweepTypeAuto[i].DefaultEnableState = isLoSweepable;
				_sweepTypeAuto[i].Enabled = _sweepTypeAuto[i].DefaultEnableState;
			}
			// The enable state is applied both to each element and to the array as a whole, so
			// when the LO cannot sweep, the whole auto setting is unavailable.
			_sweepTypeAuto.Enabled = isLoSweepable;
			_sweepTypeAuto.SaveRecallType = Keysight.SA.Data.SaveRecallType.Mode;
			SetScpiCommand(_sweepTypeAuto, "[:SENSe]:SEMask:SWEep<2>:TYPE:AUTO", false);

			// The swept and FFT LO-mode arrays start at Coupled, use Default save/recall and
			// receive no SCPI command in this factory.
			m_chanLOMode = Keysight.SA.Data.EnumParameterArray<ServiceLoModeType>.EasyCreateEnumParameterArray(ServiceLoModeType.Coupled, true);
			m_chanLOMode.Key = "ChanLOMode";
			m_chanLOMode.Size = 2;
			m_chanLOMode.SaveRecallType = Keysight.SA.Data.SaveRecallType.Default;

			m_chanLOModeFft = Keysight.SA.Data.EnumParameterArray<ServiceLoModeType>.EasyCreateEnumParameterArray(ServiceLoModeType.Coupled, true);
			m_chanLOModeFft.Key = "ChanLOModeFft";
			m_chanLOModeFft.Size = 2;
			m_chanLOModeFft.SaveRecallType = Keysight.SA.Data.SaveRecallType.Default;
			
				// The dithering parameter is always created with the value true. Its SCPI command
				// is registered only when IoUtils reports IF dithering as available.
				m_ifDitheringState = new Keysight.SA.Data.BooleanParameter();
				m_ifDitheringState.Key = "IF Dithering";
				m_ifDitheringState.DefaultValue = true;
				m_ifDitheringState.Value = true;
				if (IoUtils.IsIfDitheringAvailable)
				{
					SetScpiCommand(m_ifDitheringState, "[:SENSe]:SWEep:IF:DITHer");
				}

				// Image protection follows the same pattern: it is always created as true, and the
				// SCPI path is added only when the hardware reports support.
				m_imageProtectionState = new Keysight.SA.Data.BooleanParameter();
				m_imageProtectionState.Key = "Image Protection";
				m_imageProtectionState.DefaultValue = true;
				m_imageProtectionState.Value = true;
				if (IoUtils.IsImageProtectionAvailable)
				{
					SetScpiCommand(m_imageProtectionState, "[:SENSe]:SWEep:IMAGeprot");
				}
		}
		#endregion
	}
}
