using System;
using System.Collections;
using System.ComponentModel;
using System.Web;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.MacUtilities;
using BriroDor.Vsa;
using Agilent.TMFramework.InstrumentIO;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using Keysight.SA.InstConfInterfaces;
using Keysight.Ccl.Api.UI.Scpi;

namespace BriroDor.Measurements.Harmonics
{
	[DesignerCategory("")]
	public class FrequencyState : FrequencyStateAuto
	{
		IFrequencyParameter m_fundamentalHW;

		public FrequencyState(IDataDictionary state) : base(state)
		{

			// Changes limits
			//Changes max limits
			// Dependency with FreqMax, needed in PreInit case
			Hashtable PlatFormDB = state.SafeGet<Hashtable>("PlatformDatabase");
			
			// This assumes PlatformDatabase holds FreqMax as a boxed double. A missing key or a
			// different boxed type throws during construction.
			double freqMax = (double)PlatFormDB["FreqMax"];
			const double freqMin = 1.0;
			// The fundamental is capped at half the platform maximum so that at least its second
			// harmonic still fits in the instrument range. Example: FreqMax 26.5e9 gives a cap of
			// 13.25e9.
			double fixMax = freqMax / 2.0;
			_Fundamental.MinValue = freqMin;
			_Fundamental.MaxValue = fixMax;

			// created in order to aid dependency resolution
			m_fundamentalHW = new FrequencyParameter();
			m_fundamentalHW.Key = "FundamentalHW";
			// The hardware fundamental uses the same 12-digit accuracy as the hardware tone
			// frequencies below.
			m_fundamentalHW.Accuracy = AccuracyFactory.Complex(12, 0);
			m_fundamentalHW.Value = _Fundamental.DefaultValue;
			m_fundamentalHW.DefaultValue = _Fundamental.DefaultValue;
		}
	}

	[DesignerCategory("")]
	public class HarmonicsAverageStateFactory : AverageStateFactory
	{
		public HarmonicsAverageStateFactory(IDataDictionary data) : base(data, "HARMonics", false, null)
		{

			// Specify defaults for parameters in base class	
            _averageCounter.DefaultValue = 10;
            _averageCounter.MaxValue = 9999;
            _averageCounter.DisplayName = "Avg/Hold Number";
            _averageNumber.DisplayName = "Avg/Hold Number";
            _averageMode.DefaultValue = ExpRepeatParameter.ExpRepeat.Repeat;
        }
	}

	[DesignerCategory("")]
	public class MeasSetupState : MeasSetupStateAuto
	{
		private IFrequencyParameterArray m_toneFreqHW;
        private IFrequencyParameterArray m_vbw;
        private IBooleanParameterArray m_vbwAuto;
        private IFrequencyParameterArray m_span;
        private IBooleanParameter m_measPreset;

		public MeasSetupState(IDataDictionary state) : base(state)
		{

			// Changes limits
			//Changes max limits
			// Dependency with FreqMax, needed in PreInit case
			Hashtable PlatFormDB = state.SafeGet<Hashtable>("PlatformDatabase");

			double freqMax = (double)PlatFormDB["FreqMax"];
			double freqMin = (double)PlatFormDB["FreqMin"];
            double spanMax = (double)PlatFormDB["SpanMax"];


            // This is static declaration of tonefrequency array parameters
            #region Entities to hold state (using existing Harmonic ones)
            m_toneFreqHW = new FrequencyParameterArray();
			m_toneFreqHW.Key = "ToneFrequencyHW";
            m_toneFreqHW.Size = 10;

            m_vbw = new FrequencyParameterArray();
            m_vbw.Key = "ToneVBW";
            m_vbw.Size = 10;

            m_vbwAuto = new BooleanParameterArray();
            m_vbwAuto.Key = "ToneVBWAuto";
            m_vbwAuto.Size = 10;

            m_span = new FrequencyParameterArray();
            m_span.Key = "ToneSpan";
            m_span.Size = 10;
            #endregion

            // The loop bound 10 must match the Size set on every per-tone array above and the
            // TONE<10> SCPI suffix.
            for (int j = 0; j < 10; j++)
			{
				_ToneFrequency[j].MinValue = freqMin;
				_ToneFrequency[j].MaxValue = freqMax;

				// m_toneFreqHW
				m_toneFreqHW[j].DefaultValue = _ToneFrequency[j].DefaultValue;
				m_toneFreqHW[j].Accuracy = AccuracyFactory.Complex(12, 0);

                // Min, max and default are all 5e7, so the per-tone VBW is fixed at this single
                // value.
                m_vbw[j].MinValue = 5e7;
                m_vbw[j].MaxValue = 5e7;
                m_vbw[j].DefaultValue = 5e7;
                m_vbw[j].Value = 5e7;

                m_vbwAuto[j].DefaultValue = m_vbwAuto[j].Value = true;

                m_span[j].MinValue = 0;
                m_span[j].MaxValue = spanMax;
                // Zero span is the per-tone default and the minimum, which means a zero-span
                // measurement at each tone.
                m_span[j].DefaultValue = m_span[j].Value = 0;

				// Setting Entry Quantizer which was get affect when Parameter DataArray entry are being unaccessed.
				_ToneRBW[j].EntryQuantizer = new RbwEntryQuantizer(state);

				// Setting RPG Provider which was get affect when Parameter DataArray entry are being unaccessed.
				_ToneRBW[j].RpgProvider = new RbwRpgProvider(state);

				//Set step provider to same object as used by RpgProvider
				_ToneRBW[j].StepProvider = new RbwStepProvider(state);
			}

            //VBW Parameters has a new Scipicommand and taken out Sweep parameters.
            SetScpiCommand(m_vbw, "[:SENSe]:HARMonics:TONE<10>:BANDwidth:VIDeo", false);
            SetScpiCommandAlias(m_vbw, "[:SENSe]:HARMonics:TONE<10>:BWIDth:VIDeo", false);
            SetScpiCommand(m_vbwAuto, "[:SENSe]:HARMonics:TONE<10>:BANDwidth:VIDeo:AUTO", false);
            SetScpiCommandAlias(m_vbwAuto, "[:SENSe]:HARMonics:TONE<10>:BWIDth:VIDeo:AUTO", false);
            SetScpiCommand(m_span, "[:SENSe]:HARMonics:TONE<10>:SPAN", false);

            m_measPreset = new BooleanParameter();
            m_measPreset.Key = "MeasPresetState";
            m_measPreset.DefaultValue = false;
            m_measPreset.Value = false;
            // The preset marker is excluded from save and recall so that a recalled state never
            // appears to be mid-preset.
            m_measPreset.SaveRecallType = SaveRecallType.Deny;
        }
	}

	[DesignerCategory("")]
	public class NoUiStateFactory : StateFactoryBase
	{
		// Center Frequency parameter 
		IFrequencyParameter m_cf;

		// Input Tacking Frequency parameter 
		IFrequencyParameter m_inputTrackingCf;

		// Span Frequency parameter 
		IFrequencyParameter m_span;

		//Simulation boolean that forces the measurement to run simulated
		IBooleanParameter m_simulation;

		IBooleanParameter m_internalSetting;

		IBooleanParameter m_restart;

		IBooleanParameter m_dirty;

		IBooleanParameterArray m_MaxRbwExceeded;
		IBooleanParameter m_presetting;

		public NoUiStateFactory (IDataDictionary state) : base("NoUiStateFactory")
		{
			m_cf = new FrequencyParameter ();
			m_cf.Key = "Center Frequency";
			// This is only a placeholder. CenterFreqDepInfo recomputes the center from the tones
			// or the fundamental.
			m_cf.DefaultValue = 2220.0;
			m_cf.Value = m_cf.DefaultValue;
			m_cf.SaveRecallType = SaveRecallType.Deny;

			// Dependency with FreqMax and FreqMIn, needed in PreInit case
			Hashtable PlatFormDB = state.SafeGet<Hashtable>("PlatformDatabase");

			m_inputTrackingCf = new FrequencyParameter ();
			m_inputTrackingCf.Key = "InputTrackingCf";
			m_inputTrackingCf.SaveRecallType = SaveRecallType.Deny;

            // The input-tracking limits start from the platform database with zero offset, and
            // CurrentCFMinMaxDepInfo later narrows them to the active CF clip range.
            FreqAdjUtilities.OffsetMaxValueFromDbMax(m_inputTrackingCf, PlatFormDB, 0, state);
            FreqAdjUtilities.OffsetMinValueFromDbMin(m_inputTrackingCf, PlatFormDB, 0, state);

			m_span = new FrequencyParameter ();
			m_span.Key = "Span";
			m_span.DefaultValue = 1e7;
			m_span.Value = m_span.DefaultValue;


			m_internalSetting = new BooleanParameter();
			m_internalSetting.Key = "InternalStateSetting";
			m_internalSetting.Value = false;
			m_internalSetting.SaveRecallType = SaveRecallType.Deny;


			m_simulation = new BooleanParameter ();
			m_simulation.Key = "ForceSimulation";
			m_simulation.Value = m_simulation.DefaultValue = false;
			m_simulation.SaveRecallType = SaveRecallType.Deny;
			SetScpiCommand(m_simulation, "DIAGnostic:HARM:SIMulate");

			m_restart = new BooleanParameter();
			m_restart.Key = "Restart";
			m_restart.SaveRecallType = SaveRecallType.Deny;

			m_dirty = new BooleanParameter();
			m_dirty.Key = "DirtyMarker";
			m_dirty.DefaultValue = false;
			m_dirty.SaveRecallType = SaveRecallType.Deny;
			SetScpiCommand(m_dirty, "DIAGnostic:HARM:DIRT");

			m_MaxRbwExceeded = new BooleanParameterArray();
			m_MaxRbwExceeded.Key = "MaxRbwExceeded";
			m_MaxRbwExceeded.SaveRecallType = SaveRecallType.Deny;
			// Size must be set before indexing. The per-tone loop assumes 10 entries.
			m_MaxRbwExceeded.Size = 10;
			for(int j = 0; j < 10 ; j++)
			    m_MaxRbwExceeded[j].Value = false;

			m_presetting = new BooleanParameter();
			m_presetting.DefaultValue = false;
			m_presetting.Key = "Presetting";
			m_presetting.SaveRecallType = SaveRecallType.Deny;		
		}
	}

	[DesignerCategory("")]
	public class SweepStateFactory : SweepStateAuto
	{
		public SweepStateFactory(IDataDictionary state) : base(state)
		{
			SetScpiCommandAlias (_DwellTimeAuto, "[:SENSe]:HARMonics:SWEeptime:STATe", true, true);
		}
	}	


    #region HELPER CLASSES: (DEPENDENCY, NO UIS, ETC)

    namespace Dependencies
    {
        using BriroDor.Graph;
        using BriroDor.Vsa;
        using global::Common.DR;
        using Keysight.SA.Data;
        using BriroDor.Application;
        using BriroDor.InstInterfaces;
        using BriroDor.MacUtilities;

		// when RBW is changed directly, we need to set RBW Auto
        // to false
		public class RBWDepInfo : DataObjDepInfo
		{
			private static string[] m_sups = new string[] { };
			private IBooleanParameter m_auto;
			private IBooleanParameter m_internalSet;

			public RBWDepInfo(IDataDictionary dict) :
				base(dict.SafeGet<IParameter>("Resolution Band Width"), m_sups, "RBWDepInfo")
			{
				m_auto = dict.SafeGet<IBooleanParameter>("Resolution Bandwidth Auto");
				m_internalSet = dict.SafeGet<IBooleanParameter>("InternalStateSetting");
				base.ConnectDataTouchedEvent();
			}

            // FirstChange is called once per sequence of direct
            //  nav calls.
			public override void FirstChange()
			{
                // internal state setting bypasses this unless it is a UI specific
                // setting.
				if ( m_internalSet.Value )
					return;

				// A direct user edit of RBW turns RBW Auto off. Internal writes skip this so
				// automatic coupling does not disable itself.
				m_auto.Value = false;
			}

            // Adjust is called following execution of observers.
			public override void Adjust()
			{
			}
		}

		public class FreqOffsetDepInfo : DataObjDepInfo
		{
			private static Type[] m_superiors = new Type[] { };

			private IFrequencyParameter m_fundamental;
			private IFrequencyParameter m_fundamentalHW;
			private IFrequencyParameterArray m_tonesHW;
			private IFrequencyParameterArray m_tones;

			public FreqOffsetDepInfo(IDataDictionary info):
				base(info["Frequency Offset"], info, m_superiors)
			{
				m_fundamental = (IFrequencyParameter)info["Fundamental"];
				m_fundamentalHW = (IFrequencyParameter)info["FundamentalHW"];
				m_tones = (IFrequencyParameterArray)info["ToneFrequency"];
				m_tonesHW = (IFrequencyParameterArray)info["ToneFrequencyHW"];
			}

			public override void Adjust ()
			{
				base.Adjust ();
			}
		}

		public class FundamentalDepInfo : DataObjDepInfo
		{
			static string[] s_sups = new string[] { typeof(CurrentCFMinMaxDepInfo).Name, typeof(FreqOffsetDepInfo).Name };

			IDataDictionary _data;

			IBooleanParameter m_auto;
			IBooleanParameter m_internalSet;
			IFrequencyParameter m_offset;
			private IFrequencyParameter m_fundamental;
            private IFrequencyParameter m_limitTracker;
            private IFrequencyParameter m_fundamentalHW;

			public FundamentalDepInfo(IDataDictionary dict) :
				base(dict.SafeGet<IParameter>("Fundamental"), s_sups, typeof(FundamentalDepInfo).Name)
			{
				_data = dict;
				m_auto = dict.SafeGet<IBooleanParameter>("FundamentalAuto");
				m_internalSet = dict.SafeGet<IBooleanParameter>("InternalStateSetting");
				m_offset = dict.SafeGet<IFrequencyParameter>("Frequency Offset");
				m_fundamental = dict.SafeGet<IFrequencyParameter>("Fundamental");
                m_fundamentalHW = dict.SafeGet<IFrequencyParameter>("FundamentalHW");
                m_limitTracker = dict.SafeGet<IFrequencyParameter>("InputTrackingCf");
				base.ConnectDataTouchedEvent();
			}

            // FirstChange is called once per sequence of direct
            //  nav calls.
			public override void FirstChange()
			{
                // internal state setting bypasses this unless it is a UI specific
                // setting.
				if ( m_internalSet.Value )
					return;

				// A direct edit of the fundamental turns FundamentalAuto off, unless
				// InternalStateSetting marks the write as internal.
				m_auto.Value = false;
			}

            // Adjust is called following execution of observers.
			public override void Adjust()
			{
				// as a first step, record the current values needed for
				// updating the upper end of our range table.
				double currOffset = m_fundamental.Value;           

				double newLowerLimit, newUpperLimit;

				// min and max frequency for tones
				GetMinMaxToneFreqs(m_limitTracker, m_offset, out newLowerLimit, out newUpperLimit);

				// fundamental
				if (m_fundamental.MinValue != newLowerLimit ||
					m_fundamental.MaxValue != newUpperLimit )
				{
					// Limits are set together through SetMinMax so that a temporary min > max
					// never occurs while the range shifts.
					ParameterUtility.SetMinMax(m_fundamental, newLowerLimit, newUpperLimit);
				}

				// When the change comes through an instigator, the fundamental is rebuilt as
				// hardware value plus offset, and Visited is left untouched because of the early
				// return.
				if (this._dependencyResolver.Instigator != null)
				{
					ParameterUtility.SetIfNeeded(m_fundamental, m_fundamentalHW.Value + m_offset.Value);
					return;
				}
				else
				{
					var presetting = _data.SafeGet<IBooleanParameter>("Presetting");
					if (presetting.Value)
						m_fundamental.Value = currOffset + m_offset.Value;
				}

				// Clearing Visited lets this dependency run again in a later resolution pass. The
				// instigator branch above returns before reaching this.
				Visited = false;
			}

            // Given an offset limit param and a offset param, this method will calculate new
            // underlying limit params for the lower and uppper bounds of a range table.
            protected static void GetMinMaxToneFreqs(
                IFrequencyParameter trackingParam,
                IFrequencyParameter offset,
                out double newLowerLimit,
                out double newUpperLimit)
            {
                double offsetVal = offset.Value;

                // the reason for the Math.Max here is we usually don't want the tones
                // to go below a certain value even if the inputTrackCF is as low as negative infinity.
                newLowerLimit = Math.Max(1,trackingParam.MinValue) + offsetVal;

                // no reason the take the midpt here, but that gives us a little more 
                // operating room.
                newUpperLimit = ((trackingParam.MaxValue + Math.Max(0, trackingParam.MinValue)) / 2) + offsetVal;
            }
		}

		public class FundamentalHwDepInfo : DataObjDepInfo
		{
			static string[] s_sups = new string[] { typeof(FrequencyOffsetDepInfo).Name, typeof(FundamentalDepInfo).Name };

			IFrequencyParameter m_offset;
			private IFrequencyParameter m_fundamental;
			private IFrequencyParameter m_fundamentalHW;

			public FundamentalHwDepInfo(IDataDictionary dict) :
				base(dict.SafeGet<IParameter>("FundamentalHW"), s_sups)
			{
				m_offset = dict.SafeGet<IFrequencyParameter>("Frequency Offset");
				m_fundamental = dict.SafeGet<IFrequencyParameter>("Fundamental");
				m_fundamentalHW = dict.SafeGet<IFrequencyParameter>("FundamentalHW");
			}

			public override void Adjust()
			{
				// This keeps the rule Fundamental = FundamentalHW + Frequency Offset. It runs
				// after the offset and fundamental dependencies, which are listed as superiors.
				m_fundamentalHW.Value = m_fundamental.Value - m_offset.Value;
			}
		}

		//FundamentalAuto dependency (turn it off when modifying Fundemental
		public class FundamentalAutoDepInfo : DataObjDepInfo
		{
			private static string[] m_sups = new string[] { };


			public FundamentalAutoDepInfo(IDataDictionary dict) : base(dict.SafeGet<IParameter>("FundamentalAuto"), m_sups)
			{}

			public override void Adjust()
			{
			}
		}

		public class ToneFrequencyDepInfo : ParameterArrayDepInfo
		{
			private static string[] s_sups = new string[] { typeof(CurrentCFMinMaxDepInfo).Name, typeof(FreqOffsetDepInfo).Name };

			IFrequencyParameter m_offset;
			IFrequencyParameterArray m_tones;
			IFrequencyParameterArray m_toneFreqHW;
            IFrequencyParameter m_limitTracker;

			public ToneFrequencyDepInfo(IDataDictionary dict) :
				base(dict, "ToneFrequency", s_sups, "ToneFrequency")
			{
				m_offset = dict.SafeGet<IFrequencyParameter>("Frequency Offset");
				m_toneFreqHW = dict.SafeGet<IFrequencyParameterArray>("ToneFrequencyHW");
				m_tones = dict.SafeGet<IFrequencyParameterArray>("ToneFrequency");
                m_limitTracker = dict.SafeGet<IFrequencyParameter>("InputTrackingCf");
			}

			public override void Adjust ()
			{
				// Logic behind following code is to find out whether Frequency offset is +ve or -ve
				// while comparing current and previous value of Frequency Offset
				// when Frequency offset increases, tone limits need to be changed accordingly.
				// similarly, when Frequency offset decereases, tone limits need to be changed accordingly.

				double offset = m_offset.Value;
				double oldOffset = m_offset.PreviousValue;

				// min and max frequency for tones
				double newLowerLimit, newUpperLimit;
				GetMinMaxToneFreqs(m_limitTracker, m_offset, out newLowerLimit, out newUpperLimit);

				// tone frequencies
				int tonesCount = m_tones.Size;
				// When the offset rises, the max is raised first so that the later min raise can
				// never push min above the old max. When the offset falls, the min is lowered
				// first for the same reason. The opposite bound is set after the tone values are
				// rewritten.
				if(offset > oldOffset)
				{
					for(int tone_idx = 0;tone_idx < tonesCount; tone_idx++)
					{
						FreqAdjUtilities.SafeSetMaxValue(m_tones[tone_idx], newUpperLimit);
					}
				}
				else
				{
					for(int tone_idx = 0;tone_idx < tonesCount;tone_idx++)
					{
						FreqAdjUtilities.SafeSetMinValue(m_tones[tone_idx], newLowerLimit);
					}
				}

				// Back-propagate the edit of Tone Frequency to ToneFrequencyHW (but not during Preset when the new Value may exceed the
				// Min/Max values for the new Offset and may be preemptively corrected in due course).
				if(this._dependencyResolver.Instigator != null)
				{
					for (int ch = 0; ch < tonesCount; ch++)
					{
						m_tones[ch].Value = m_toneFreqHW[ch].Value + m_offset.Value;
					}
				}

				// The second bound is set after the tone values move, so the values are already
				// inside the new range when the range narrows on this side.
				if(offset <= oldOffset)
				{
					for(int tone_idx = 0;tone_idx < tonesCount; tone_idx++)
					{
						FreqAdjUtilities.SafeSetMaxValue(m_tones[tone_idx], newUpperLimit);
					}
				}
				else
				{
					for(int tone_idx = 0;tone_idx < tonesCount; tone_idx++)
					{
						FreqAdjUtilities.SafeSetMinValue(m_tones[tone_idx], newLowerLimit);
					}
				}
			}

            public static void GetMinMaxToneFreqs(
                IFrequencyParameter trackingParam,
                IFrequencyParameter offset,
                out double newLowerLimit,
                out double newUpperLimit)
            {
                double offsetVal = offset.Value;
                // Unlike FundamentalDepInfo.GetMinMaxToneFreqs, tones take the full tracker range
                // shifted by the offset, with no clamp at 1 and no halving. Example: tracker
                // 10..26.5e9, offset 100 gives 110..26.5e9+100.
                newLowerLimit = trackingParam.MinValue + offsetVal;
                newUpperLimit = trackingParam.MaxValue + offsetVal;
            }
		}

		public class ToneFrequencyHWDepInfo : ParameterArrayDepInfo
		{
			private static string[] s_sups = new string[] { "ToneFrequency", typeof(FreqOffsetDepInfo).Name };

			IFrequencyParameter m_offset;
			IFrequencyParameterArray m_tones;
			IFrequencyParameterArray m_toneFreqHW;

			public ToneFrequencyHWDepInfo(IDataDictionary dict) :
				base(dict, "ToneFrequencyHW", s_sups, "ToneFrequencyHW")
			{
				m_offset = dict.SafeGet<IFrequencyParameter>("Frequency Offset");
				m_toneFreqHW = dict.SafeGet<IFrequencyParameterArray>("ToneFrequencyHW");
				m_tones = dict.SafeGet<IFrequencyParameterArray>("ToneFrequency");
			}

			public override void Adjust ()
			{
				for(int ch = 0;ch < m_tones.Size; ++ch)
				{
					// Each hardware tone is the displayed tone minus the offset, the inverse of
					// the back-propagation in ToneFrequencyDepInfo.
					m_toneFreqHW[ch].Value = m_tones[ch].Value - m_offset.Value;
				}
			}
		}

        public class CenterFreqDepInfo : DataObjDepInfo
        {
            /// <summary>
            /// Listing these as superiors makes the center and span get recomputed after any change
            /// to tones, active flags, the harmonic count, table state or the hardware fundamental.
            /// </summary>
            static readonly string[] s_sups = new string[] { "FundamentalDepInfo",
                "ToneFrequencyDepInfo",
                "RangeActive",
                "Harmonics",
                "RangeTableState",
                "FundamentalHW" };

            private IFrequencyParameterArray m_tones;
            private IBooleanParameter m_rangeTable;
            private IIntParameter m_harmonics;
            private IBooleanParameterArray m_toneState;
            private IFrequencyParameter m_fundamental;
            private IFrequencyParameter m_cf;
            private IFrequencyParameter m_span;
            private IFrequencyParameter m_limitTracker;

            public CenterFreqDepInfo(IDataDictionary dict) :
                base(dict.SafeGet<IFrequencyParameter>("Center Frequency"), s_sups, "CenterFreqDepInfo")
            {
                m_cf = dict.SafeGet<IFrequencyParameter>("Center Frequency");
                m_span = dict.SafeGet<IFrequencyParameter>("Span");
                // The center is computed from the hardware frequencies, that is without the
                // frequency offset, not from the displayed values.
                m_fundamental = dict.SafeGet<IFrequencyParameter>("FundamentalHW");
                m_tones = dict.SafeGet<IFrequencyParameterArray>("ToneFrequencyHW");
                m_rangeTable = dict.SafeGet<IBooleanParameter>("RangeTableState");
                m_harmonics = dict.SafeGet<IIntParameter>("Harmonics");
                m_toneState = dict.SafeGet<IBooleanParameterArray>("RangeActive");
                m_limitTracker = dict.SafeGet<IFrequencyParameter>("InputTrackingCf");
            }

            public override void Adjust()
            {
                // The start values let the first active tone set both min and max. If the range
                // table is on with no active tone, the center and span are left as they are.
                double min = double.MaxValue;
                double max = double.MinValue;

                if (m_rangeTable.Value)
                {
                    int arrayCount = m_tones.Size;
                    for (int index = 0; index < arrayCount; index++)
                    {
                        if (m_toneState[index].Value == true)
                        {
                            double tone = m_tones[index].Value;
                            min = Math.Min(min, tone);
                            max = Math.Max(max, tone);
                        }
                    }
                    if (min > max)
                        return;
                }
                else
                {
                    min = m_fundamental.Value;
                    // Without the range table, the sweep runs from the fundamental to its highest
                    // harmonic. Example: fundamental 1e9 with 5 harmonics gives 1e9..5e9, CF 3e9,
                    // span 4e9.
                    max = min * m_harmonics.Value;
                }

                // clip the max to the max allowed by the tracker limit
                max = Math.Min(max, m_limitTracker.MaxValue);

                double newCF = (min + max) / 2;
                double newSpan = max - min;

                //only update if value has changed
                if (newCF != m_cf.Value)
                    m_cf.Value = newCF;
                if (newSpan != m_span.Value)
                    m_span.Value = newSpan;
            }
        }

        public class SpanDepInfo : DataObjDepInfo
        {
            static readonly string[] s_sups = new string[] { };

            public SpanDepInfo(IDataDictionary dict) :
                base(dict.SafeGet<IFrequencyParameter>("Span"), s_sups, "SpanDepInfo")
            { }
        }

		public class CurrentCFMinMaxDepInfo : ActiveCFMinMaxDepInfo
		{
			public CurrentCFMinMaxDepInfo(IDataDictionary dic)
				: base(dic)
			{ }

			protected override void CurrentCFMinMaxChanged(double clipMin, double clipMax)
			{
				var lim = _dic.SafeGet<IFrequencyParameter>("InputTrackingCf");
				// The tracker range follows the current CF clip limits. The fundamental and tone
				// dependencies read their limits from it.
				FreqAdjUtilities.SafeSetMinMaxValue(lim, clipMin, clipMax);
			}
		}

		// Adjust Tone parameter array according to 
		// RangeActivestate value. therefore those parameter
		// act accordingly as per Range Table state
		public class RangeTableStateDepInfo : DataObjDepInfo
		{
			private static string[] m_sups = new string[] { };
			IDataDictionary _data;

			public RangeTableStateDepInfo(IDataDictionary state) :
				base(state.SafeGet<IParameter>("RangeTableState"), m_sups, "RangeTableState")
			{
				_data = state;
			}
			public override void FirstChange()
			{
				base.FirstChange();

				// Turning the range table off presets every per-tone array so stale tone settings
				// do not survive into the next use.
				if (!(bool)_externalObj.Value)
				{
					ClearRangeTable();
				}
			}

			private void ClearRangeTable()
			{
				string[] parameterKeys = new string[] {
					"ToneDwellTime",
					"ToneDwellTimeAuto",
					"ToneFrequency",
					"ToneRBW",
					"ToneRBWAuto",
					"RangeActive",
                    "ToneVBW",
                    "ToneVBWAuto"
				};

				foreach (string parameterKey in parameterKeys)
				{
					IParameterArray parameterArray = _data.SafeGet<IParameterArray>(parameterKey);
					parameterArray.Preset();
				}
			}
		}		

		public class ToneRBWAutoDepInfo : ParameterArrayDepInfo
		{
			static string[] m_sups = new string[] { };

			public ToneRBWAutoDepInfo(IDataDictionary state) :
				base(state, "ToneRBWAuto", m_sups, "ToneRBWAuto")
			{}
		}	
		
	}
    #endregion

}
