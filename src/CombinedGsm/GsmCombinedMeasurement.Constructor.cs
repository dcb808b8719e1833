/*
 * Builds the combined GSM/EDGE measurement and copies its settings into the m_macMeas object. The
 * constructor fetches shared services, names the measurement and calls Initialize, which runs
 * setup steps in a fixed order. CreateStateFactories registers parameter factories in a temporary
 * manager, then changes the zero-span marker parameters (defaults, limits, display names),
 * attaches step and knob providers to 12 markers and binds SCPI immediate actions. The remaining
 * helpers read data dictionary parameters, convert platform enums to MAC enums, work out gate
 * level and polarity, and sort and merge ORFS offset lists.
 */
#region Using directives
using System;
using System.Threading;
using System.Collections;
using System.Collections.Generic;
using Agilent.Common.MemoryManager;

using BriroDor.Application;
using BriroDor.PlatformDatabase;
using BriroDor.Instrument.Shared;
using BriroDor.Vsa;
using BriroDor.MAC;
using BriroDor.MAC.ListInfo;
using BriroDor.MAC.PhysicsEnums;
using BriroDor.Measurements.Misc;
using BriroDor.Measurements.MarkerDepInfos;
using BriroDor.Measurements.PvT;
using BriroDor.Types;
using Agilent.TMFramework.InstrumentIO;
using BriroDor.Dsp;
using BriroDor.InstInterfaces;

using BriroDor.Vsa.HardwareExtensions;
using BriroDor.Vsa.HardwareExtensions.Interfaces;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using MarkerXStepProvider = BriroDor.Measurements.MarkerDepInfos.MarkerXStepProvider;
using MarkerXRpgProvider = BriroDor.Measurements.MarkerDepInfos.MarkerXRpgProvider;
#endregion

namespace BriroDor.Measurements.CombinedGsm
{
	public partial class GsmCombinedMeasurement : MeasurementBase, ISAMMeasurement
	{		
		/// <summary>
		/// Zero-span state is always copied, but the sweep settings are copied when either zero
		/// span or harmonics is on, so a harmonics run also gets center frequency, RBW, VBW, sweep
		/// time, points and detector even with zero span off.
		/// </summary>
		void SetZeroSpanMeasParameters()
		{
            IBooleanParameter zeroSpanState = DataDictionary.SafeGet<IBooleanParameter>("ZeroSpanState");
            IBooleanParameter harmonicsState = DataDictionary.SafeGet<IBooleanParameter>("HarmonicsState");
			m_macMeas.ZeroSpanState = zeroSpanState.Value;
			if (zeroSpanState.Value || harmonicsState.Value)
			{
				m_macMeas.AmplitudeAdjustment = InputOutputUtility.GetExtGainValue(DataDictionary, true);
                m_macMeas.ZeroSpanCenterFreq = DataDictionary.SafeGet<IDoubleParameter>("Center Frequency").Value;
                m_macMeas.ResolutionBW = DataDictionary.SafeGet<IDoubleParameter>("Resolution Band Width").Value;
                // The enum parameter's value is cast to FilterType and then mapped, so a shape
                // with no MAC equivalent becomes Gaussian.
                m_macMeas.ResolutionBWType = ConvertRbwTypeEnum((FilterType)DataDictionary.SafeGet<IEnumParameter>("Resolution Bandwidth Shape").Value);
                m_macMeas.VideoBW = DataDictionary.SafeGet<IDoubleParameter>("Video Bandwidth").Value;
                m_macMeas.SweepTime = DataDictionary.SafeGet<IDoubleParameter>("Sweep Time").Value;
                m_macMeas.SweepPoints = DataDictionary.SafeGet<IIntParameter>("Sweep Points").Value;
				m_macMeas.DetectorMode = ConvertDetectorMode((BriroDor.Types.Detector)DataDictionary.SafeGet<IEnumParameter>("Detector").Value);
			}
		}

		/// <summary>
		/// Harmonics state is always copied; the count, interval and actual frequency list are
		/// copied only when harmonics is on, so earlier values stay on m_macMeas while it is off.
		/// </summary>
		void SetHarmonicsMeasParameters()
		{
            IBooleanParameter harmonicsState = DataDictionary.SafeGet<IBooleanParameter>("HarmonicsState");
			m_macMeas.HarmonicsState = harmonicsState.Value;
			if (harmonicsState.Value)
			{
                m_macMeas.NumOfHarmonics = DataDictionary.SafeGet<IIntParameter>("NumOfHarmonics").Value;
                m_macMeas.HarmonicsInterval = DataDictionary.SafeGet<IDoubleParameter>("HarmonicsInterval").Value;
                // The explicit cast requires ToArray on this list parameter to yield a double[];
                // any other array type throws InvalidCastException here.
                m_macMeas.HarmonicsFreqList = (double[])DataDictionary.SafeGet<IListParameter>("HarmonicsFreqListActual").Value.ToArray();
			}
		}		

		/// <summary>
		/// Only Flattop maps to Flattop; Gaussian and every other shape map to Gaussian.
		/// </summary>
		BriroDor.MAC.PhysicsEnums.RBWType ConvertRbwTypeEnum(FilterType rbwShape)
		{
			switch (rbwShape)
			{
				case FilterType.Gaussian:	return BriroDor.MAC.PhysicsEnums.RBWType.Gaussian;
				case FilterType.Flattop:	return BriroDor.MAC.PhysicsEnums.RBWType.Flattop;
				default:					return BriroDor.MAC.PhysicsEnums.RBWType.Gaussian;
			}
		}

		/// <summary>
		/// Auto and Normal both map to MaxPeak, and any detector not listed falls back to
		/// RmsAverage, the same as Average.
		/// </summary>
		BriroDor.MAC.PhysicsEnums.DetectorMode ConvertDetectorMode(BriroDor.Types.Detector detector)
		{
			switch (detector)
			{
				case BriroDor.Types.Detector.Auto:			return BriroDor.MAC.PhysicsEnums.DetectorMode.MaxPeak;
				case BriroDor.Types.Detector.Normal:			return BriroDor.MAC.PhysicsEnums.DetectorMode.MaxPeak;
				case BriroDor.Types.Detector.Minimum:			return BriroDor.MAC.PhysicsEnums.DetectorMode.MinPeak;
				case BriroDor.Types.Detector.Sample:			return BriroDor.MAC.PhysicsEnums.DetectorMode.Sample;
				case BriroDor.Types.Detector.Negative:		return BriroDor.MAC.PhysicsEnums.DetectorMode.NegPeak;
				case BriroDor.Types.Detector.Average:			return BriroDor.MAC.PhysicsEnums.DetectorMode.RmsAverage;
				case BriroDor.Types.Detector.VoltageAverage:	return BriroDor.MAC.PhysicsEnums.DetectorMode.VoltAverage;
				default:										return BriroDor.MAC.PhysicsEnums.DetectorMode.RmsAverage;
			}
		}

		//Utility functions after adding list sweep
		//-----------------------------------------------------------------------------------------------------
		/// <summary>
		/// Compare info to get the right order of segment
		/// </summary>
		/// <param name="freqOffs">Frequency offsets in the list</param>
		/// <param name="rbw">resolusion bandwidths in the list</param>
		/// <param name="offsIndex">Indexes of IQ data for each segment, merged when two segments are equal</param>
		/// <param name="num">Total real segment number, the array length means the maximum limit segment number</param>
		int alignOrfsParams(ref double[] freqOffs, ref double[] rbw, List<int>[] offsIndex, int num)
		{
			// Bubble sort over the first num entries, ascending by frequency offset and then by
			// RBW. The three arrays are swapped together so each offsIndex list stays with its
			// pair, and equal pairs are merged into one. Returns the count of distinct pairs, and
			// entries past that count are left stale. Example: freqOffs {400k,200k,400k}, rbw all
			// 30k, lists {A,B,C}; the first swap gives {200k,400k,400k} with {B,A,C}; the merge
			// then leaves freqOffs {200k,400k}, lists {B, C+A}, and returns 2.
			for (int i = 1; i < num; i++)
			{
				// The bound num - i shrinks because each pass pushes the largest pair to the end,
				// and it shrinks further whenever a merge lowers num.
				for (int j = 0; j < num - i; j++)
				{
					{
						// increase ascendingly with freqOffs, rbw
						if (freqOffs[j] > freqOffs[j + 1])
						{
							double tempVal = freqOffs[j];
							freqOffs[j] = freqOffs[j + 1];
							freqOffs[j + 1] = tempVal;

							tempVal = rbw[j];
							rbw[j] = rbw[j + 1];
							rbw[j + 1] = tempVal;
							
							List<int> tempIdx = offsIndex[j];
							offsIndex[j] = offsIndex[j + 1];
							offsIndex[j + 1] = tempIdx;
						}
						else if (freqOffs[j] == freqOffs[j + 1])
						{
							// Offsets tie, so order by RBW instead, swapping all three arrays in
							// the same way.
							if (rbw[j] > rbw[j + 1])
							{
								double tempVal = freqOffs[j];
								freqOffs[j] = freqOffs[j + 1];
								freqOffs[j + 1] = tempVal;

								tempVal = rbw[j];
								rbw[j] = rbw[j + 1];
								rbw[j + 1] = tempVal;

								List<int> tempIdx = offsIndex[j];
								offsIndex[j] = offsIndex[j + 1];
								offsIndex[j + 1] = tempIdx;

							}
							else if (rbw[j] == rbw[j + 1])
							{
								// Identical offset and RBW: lower num first, so the copies below
								// shift exactly the entries from j+1 up to the new end one slot
								// left over position j.
								num--;
								Array.Copy(freqOffs, j + 1, freqOffs, j, num - j);
								Array.Copy(rbw, j + 1, rbw, j, num - j);

								// The list at j is held here before the shift below overwrites
								// that slot.
								List<int> idx = offsIndex[j];

								Array.Copy(offsIndex, j + 1, offsIndex, j, num - j);							
								// The list shifted into slot j (formerly j+1) takes on the removed
								// entry's IQ indexes, so no segment index is lost. That list is
								// changed in place.
								offsIndex[j].AddRange(idx);

								// Stepping back lets the loop's j++ compare slot j again with the
								// neighbor just shifted in.
								j--;
							}
						}
					}
				}
			}
			return num;
		}

		/// <summary>
		/// Maps the list gate source to the ListInfo enum; Period becomes Periodic, and any
		/// unlisted value stays None.
		/// </summary>
		ListInfoGateSource getGateSource(HWAccListGateSource gsType)
		{
			ListInfoGateSource gs = ListInfoGateSource.None;
			switch (gsType)
			{
				case HWAccListGateSource.None:
					gs = ListInfoGateSource.None;
					break;
				case HWAccListGateSource.ExtFront:
					gs = ListInfoGateSource.ExtFront;
					break;
				case HWAccListGateSource.ExtRear:
					gs = ListInfoGateSource.ExtRear;
					break;
				case HWAccListGateSource.Period:
					gs = ListInfoGateSource.Periodic;
					break;
				case HWAccListGateSource.RfBurst:
					gs = ListInfoGateSource.RFBurst;
					break;
			}
			return gs;
		}

        /// <summary>
        /// Sets gate level and polarity on m_macMeas from the trigger parameters of the chosen
        /// source. Polarity is taken only from an RF burst or external slope parameter. For
        /// Periodic only the level may change, and for None nothing does, so earlier values stay in
        /// place.
        /// </summary>
        void SetMacGateParams(HWAccListGateSource gsType)
        {
            IEnumParameter polarityParam = null;
            switch (gsType)
            {
                case HWAccListGateSource.RfBurst:
                    m_macMeas.GateLevel = getRFBurstTriggerLevelAbs();
                    polarityParam = DataDictionary.SafeGet<IEnumParameter>("RFBurst Trigger Slope");
                    break;
                case HWAccListGateSource.ExtRear:
                    // In the external array trigger parameters, element 0 is used for the rear
                    // input and element 1 for the front input.
                    m_macMeas.GateLevel = DataDictionary.SafeGet<IAmplitudeParameterArray>("External Array Trigger Level")[0].Value;
                    polarityParam = DataDictionary.SafeGet<IEnumParameterArray>("External Array Trigger Slope")[0];
                    break;
                case HWAccListGateSource.ExtFront:
                    m_macMeas.GateLevel = DataDictionary.SafeGet<IAmplitudeParameterArray>("External Array Trigger Level")[1].Value;
                    polarityParam = DataDictionary.SafeGet<IEnumParameterArray>("External Array Trigger Slope")[1];
                    break;
                case HWAccListGateSource.Period:
                    // The periodic gate level follows its sync source, and a sync source of None
                    // leaves the gate level as it was.
                    PeriodTrigSyncSource syncSrc = (PeriodTrigSyncSource)DDUtil.ExtractEnumVal(DataDictionary, "Periodic Timer Sync Source");
                    switch (syncSrc)
                    {
                        case PeriodTrigSyncSource.None:
                            break;
                        case PeriodTrigSyncSource.External1:
                            m_macMeas.GateLevel = DataDictionary.SafeGet<IDoubleParameter>("External1 Trigger Level").Value;
                            break;
                        case PeriodTrigSyncSource.External2:
                            m_macMeas.GateLevel = DataDictionary.SafeGet<IDoubleParameter>("External2 Trigger Level").Value;
                            break;
                        case PeriodTrigSyncSource.RfBurst:
                            m_macMeas.GateLevel = getRFBurstTriggerLevelAbs();
                            break;
                    }
                    break;
                case HWAccListGateSource.None:
                    break;
                default:
                    break;
            }
            // Polarity is written only when a slope parameter was picked, and only for Positive or
            // Negative slopes; other values leave it as it was.
            if (polarityParam != null)
            {
                switch ((Slope)polarityParam.Value)
                {
                    case Slope.Positive:
                        m_macMeas.GatePolarity = GatePolarity.Positive;
                        break;
                    case Slope.Negative:
                        m_macMeas.GatePolarity = GatePolarity.Negative;
                        break;
                    default:
                        break;
                }
            }
        } 

        /// <summary>
        /// Returns the RF burst trigger level in dBm. Absolute mode reads the absolute parameter.
        /// Relative mode adds the relative offset to the detected peak power, for example -10 dBm
        /// peak plus -20 dB gives -30 dBm. Any other level type returns -25.0.
        /// </summary>
        double getRFBurstTriggerLevelAbs()
        {
			// Defaults to negative
			double rBurstAmpAbsolute = -25.0;

            // RFB abs level
            RfBurstTriggerLevelType rfBurstTriggerLevelType = (RfBurstTriggerLevelType)DataDictionary.SafeGet<IEnumParameter>("RFBurst Trigger Level Type").Value;
            switch (rfBurstTriggerLevelType)
            {
                case RfBurstTriggerLevelType.Absolute:
					IAmplitudeParameter ap = DataDictionary.SafeGet<IAmplitudeParameter>("RFBurst Trigger Level Abs");
					// Setting the parameter's unit to dBm before reading makes Value come back in
					// dBm; the unit change stays on the stored parameter.
					ap.AmplitudeUnit.Value = AntennaAmplitudeUnit.Dbm;
                    rBurstAmpAbsolute = ap.Value;
                    break;
                case RfBurstTriggerLevelType.Relative:
					double fundAmpMod = DDUtil.ExtractDoubleVal(DataDictionary, "DetectedPeakPowerLevelRFBurstRel");
					// A detected peak at or below -200 is not used, and the absolute level is used
					// in its place.
					if (fundAmpMod > -200.0)
					{
						double relativeRBurstLevel = DDUtil.ExtractDoubleVal(DataDictionary, "RFBurst Trigger Level Rel");
						// RF burst absolute in dBm = ModpAbs + RBurstRel
						rBurstAmpAbsolute = fundAmpMod + relativeRBurstLevel;
					}
					else
					{
						IAmplitudeParameter apAbs = DataDictionary.SafeGet<IAmplitudeParameter>("RFBurst Trigger Level Abs");
						apAbs.AmplitudeUnit.Value = AntennaAmplitudeUnit.Dbm;
						rBurstAmpAbsolute = apAbs.Value;
					}
					break;
            }
            return rBurstAmpAbsolute;
        }
		
		/// <summary>
		/// Returns true when no element is true, including a zero-size array. The cast throws if
		/// the key does not hold a boolean parameter array.
		/// </summary>
		bool IsAllValueFalse(IDataDictionary data, string key)
		{
			IBooleanParameterArray boolParam = (IBooleanParameterArray)data.SafeGet(key);
			bool isAllFalse = true;
			for (int si = 0; si < boolParam.Size; si ++)
			{
				if (boolParam[si].Value)
				{
					isAllFalse = false;
					break;
				}
			}
			return isAllFalse;
		}

        /// <summary>
        /// Exposes the manager created during Initialize.
        /// </summary>
        public SAMManager SAMManager
        {
            get { return m_manager; }
        }

        /// <summary>
        /// Exposes the marker data handler created in CreateStateFactories.
        /// </summary>
        public CGSMMarkerDataHandler MarkerDataHandler
        {
            get { return m_markerDataHandler; }
        }

        // extra data for marker measurements and market
        ArraySegmentEx<float> m_IQRawDataTrace_Copy = new ArraySegmentEx<float>();

		/// <summary>
		/// Calls Initialize during construction, so every parameter and factory exists before the
		/// MeasReadFetch and the result serializer are set up.
		/// </summary>
		public GsmCombinedMeasurement(string name, IApplication parent, Xsa.Measurement.Core.IMeasConfig measConfig) : base(name, parent, measConfig)
		{
			m_messageService = InstrumentServiceProvider.GetService<IMessageService>();
			ScpiName = "CGSM";
            DisplayName = "Combined|GSM/EDGE";
            // The 'as' cast leaves m_platformDB null if the entry is missing or is not a
            // Hashtable.
            m_platformDB = DataDictionary.SafeGet("PlatformDatabase") as Hashtable;
            // Starts in the aborted state before any measurement has run.
            m_isAborted = true;
			Initialize();

			_measReadFetch = new MeasReadFetch(ScpiName, 25, true, 
                new MeasReadFetch.ListValueQueryDelagate(this.UpdateMeasReadFetchData));
            InitializeMeasResultSerializer();
		}
		
		public override void CheckMeasUncal() { }

		#region GsmPvt measurement UI init and parameter forwarding handlers
		/// <summary>
		/// Base initialization runs first, and the display title is set before the members, state
		/// factories, SAM manager, object references, DR and events are set up in this order.
		/// </summary>
		protected override void Initialize()
		{
			base.Initialize();
			// Initialize the display title.
			_viewAdapter.InitializeDisplayTitle("Combined GSM/EDGE", MeasurementViewAdapter.DisplayTitleScpi.Custom);
			CreateMembers();
			CreateStateFactories();
			CreateSamManager();
			GetObjectReference();
			InitializeDR();

			InitializeEvents();
		}

		/// <summary>
		/// Makes 8 region lists of 25 RegionParameters each, while the old-region list is one flat
		/// list of 8 × 25 = 200 entries.
		/// </summary>
		void CreateMembers()
		{
			m_RegionParameterList = new ArrayList[8];

			m_OldRegionParameterList = new ArrayList();

            for(int i=0; i<m_RegionParameterList.Length; i++)
            {
                m_RegionParameterList[i] = new ArrayList();
                for (int j = 0; j < 25; j++)
                {
                    m_RegionParameterList[i].Add(new RegionParameters());
                    m_OldRegionParameterList.Add(new RegionParameters());
                }
            }
		}

		void CreateStateFactories()
		{
			// Collects every factory added below, and is disposed at the end of this method.
			StateFactoryManager mgr = new StateFactoryManager(base.DataDictionary, ScpiExtender);

		    mgr.Add(new DiagAcqParamFactory(_dataDictionary, ScpiName), true);
			m_diagDataAcqEventHandlers = new DiagAcqParamEventHandlers(base.DataDictionary, ScpiName);

			// Mask preset
			ImmediateAction action = new ImmediateAction();
			action.CallbackDelegate = new ImmediateActionCallBack(FirePresetMask);
			// Binds the PvT mask preset SCPI command to FirePresetMask.
			base.ScpiExtender.SetImmediateActionCommand(action, ":CALCulate:CGSM:PVTime:MASK:PRESet");

// Trigger
			TriggerParamFactory triggerParamFactory = new TriggerParamFactory(base.DataDictionary, ScpiName, true, true, MeasConfig.SupportBBIQ, 
				TriggerUtils.StandardRFBurstTriggerSources, PeriodTrigSyncSource.RfBurst, false, true, false);
			mgr.Add(triggerParamFactory, true);
			_triggerParamEvents = new TriggerParamEvents(base.DataDictionary, EventsManager);

// Attenuation
            mgr.Add(new AttenParamFactory(base.DataDictionary), true);
            // Mechanical attenuation auto is turned off for both the default and the current
            // value.
            IBooleanParameter useMechAttenAuto = base.DataDictionary.SafeGet<IBooleanParameter>("UseMechAttenAuto");
            useMechAttenAuto.DefaultValue = false;
            useMechAttenAuto.Value = false;

// Preselector
            mgr.Add(new PreselectorParamStateFactory(base.DataDictionary), true);
            _preselectorEvents = new PreselectorParamEvents(base.DataDictionary, EventsManager);

// Microwave path
            mgr.Add(new MicrowavePathStateFactory(base.DataDictionary), true);

// Average
            mgr.Add(new AverageStateFactory(base.DataDictionary, ScpiName), true);
            // The default SCPI entries for average type and count are removed, and the count is
            // then exposed as a query under the CGSM average path.
            ScpiTable.Remove(DataDictionary["Average Type"]);
            ScpiTable.Remove(DataDictionary["Average Number"]);
            ScpiExtender.SetScpiQuery(DataDictionary.SafeGet<IIntParameter>("Average Number"), "[:SENSe]:CGSM:AVERage:COUNt");

// GSM
			mgr.Add(new GsmModeParamFactory(this), true);

// Sense
			mgr.Add(new SenseStateFactory(DataDictionary), true);

// Calc
			mgr.Add(new CalcStateFactory(), true);

// Display
			mgr.Add(new DisplayStateFactory(DataDictionary), true);

// Result
			mgr.Add(new ResultStateFactory(DataDictionary), true);

// Create additional data obj dependencies if any
			mgr.Add(new InternalDataObjStateFactory(base.DataDictionary), true);

// Zero Span options
            mgr.Add(new SweptCommonParamFactory(base.DataDictionary, "CGSM:ZSPan"), true);
            // The RBW and sweep time auto parameters added by the swept factory are unsubscribed
            // from the manager.
            mgr.Unsubscribe(new string[] { "Resolution Bandwidth Auto", "Sweep Time Auto" });

            // The zero-span marker measurement defaults to a 3 MHz RBW and VBW.
            DataDictionary.SafeGet<IDoubleParameter>("Resolution Band Width").DefaultValue = 3e6;
            DataDictionary.SafeGet<IDoubleParameter>("Resolution Band Width").DisplayName = "Marker Meas. Resolution BW";
            DataDictionary.SafeGet<IDoubleParameter>("Video Bandwidth").DefaultValue = 3e6;
            DataDictionary.SafeGet<IDoubleParameter>("Video Bandwidth").DisplayName = "Marker Meas. Video BW";

            // Marker sweep points range from 2 to 20001, with 1001 as the default.
            DataDictionary.SafeGet<IIntParameter>("Sweep Points").MinValue = 2;
            DataDictionary.SafeGet<IIntParameter>("Sweep Points").MaxValue = 20001;
            DataDictionary.SafeGet<IIntParameter>("Sweep Points").DefaultValue = 1001;
            DataDictionary.SafeGet<IIntParameter>("Sweep Points").DisplayName = "Marker Meas. Sweep Points";

            DataDictionary.SafeGet<IDoubleParameter>("Sweep Time").MinValue = 1e-6;
            DataDictionary.SafeGet<IDoubleParameter>("Sweep Time").MaxValue = 4000.0;
            DataDictionary.SafeGet<IDoubleParameter>("Sweep Time").DisplayName = "Marker Meas. Sweep Time";

            // The harmonics interval starts at the sweep time default, so this must run after the
            // swept factory has set up Sweep Time.
            DataDictionary.SafeGet<IDoubleParameter>("HarmonicsInterval").Value = DataDictionary.SafeGet<IDoubleParameter>("Sweep Time").DefaultValue;

            mgr.Add(new DetectorParamFactory("CGSM:ZSPan"), true);
            mgr.Unsubscribe(new string[] { "Detector Auto" });
            DataDictionary.SafeGet<IEnumParameter>("Detector").DefaultValue = Detector.Normal;
            DataDictionary.SafeGet<IEnumParameter>("Detector").DisplayName = "Marker Meas. Detector";
            DataDictionary.SafeGet<IEnumParameter>("Resolution Bandwidth Shape").DisplayName = "Marker Meas. RBW Shape";

            DataDictionary.SafeGet<IBooleanParameter>("Video Bandwidth Auto").DefaultValue = true;
            DataDictionary.SafeGet<IBooleanParameter>("Video Bandwidth Auto").DisplayName = "Marker Meas. VBW Auto";

            // Changes to the SCPI harmonics frequency list go to
            // HarmonicsFreqListSCPI_ValueChanged.
            DataDictionary.SafeGet<IListParameter>("HarmonicsFreqListSCPI").ValueChanged += new EventHandler(HarmonicsFreqListSCPI_ValueChanged);

// Marker
			m_markerDataHandler = new CGSMMarkerDataHandler(12, base.DataDictionary);
			mgr.Add(new MarkerStateFactory(12, m_markerDataHandler), true);
            IDoubleParameterArray markerXvalues = DataDictionary.SafeGet<IDoubleParameterArray>("MarkerXValue");
            IDoubleParameterArray markerSpan    = DataDictionary.SafeGet<IDoubleParameterArray>("MarkerBandSpan");
            IDoubleParameterArray markerLeft    = DataDictionary.SafeGet<IDoubleParameterArray>("MarkerBandLeft");
            IDoubleParameterArray markerRight   = DataDictionary.SafeGet<IDoubleParameterArray>("MarkerBandRight");
            IDoubleParameter sweepTimeParam     = DataDictionary.SafeGet<IDoubleParameter>("Sweep Time");
            IIntParameter sweepPointsParam      = DataDictionary.SafeGet<IIntParameter>("Sweep Points");
            // For each marker, X steps come from sweep time, and X knob steps and band span, left
            // and right steps use both sweep time and sweep points.
            for (int i = 0; i < 12; i++)
            {
                markerXvalues[i].StepProvider = new MarkerXStepProvider(sweepTimeParam);
                markerXvalues[i].RpgProvider = new MarkerXRpgProvider(sweepTimeParam, sweepPointsParam);

                markerSpan[i].StepProvider  = new MarkerWidthStepProvider(sweepTimeParam, sweepPointsParam);
                markerSpan[i].RpgProvider   = new MarkerWidthRpgProvider(sweepTimeParam, sweepPointsParam);

                markerLeft[i].StepProvider  = new MarkerWidthStepProvider(sweepTimeParam, sweepPointsParam);
                markerLeft[i].RpgProvider   = new MarkerWidthRpgProvider(sweepTimeParam, sweepPointsParam);

                markerRight[i].StepProvider = new MarkerWidthStepProvider(sweepTimeParam, sweepPointsParam);
                markerRight[i].RpgProvider  = new MarkerWidthRpgProvider(sweepTimeParam, sweepPointsParam);
            }

			// Special marker Action
			// :CALCulate:CGSM:ZSPan:MARKer<>:AOFF
			action = new ImmediateAction();
			action.CallbackDelegate = new System.Action(m_markerDataHandler.MarkerAllOff);
			base.ScpiExtender.SetImmediateActionCommand(action, ":CALCulate:CGSM:ZSPan:MARKer<>:AOFF");

			// :CALCulate:CGSM:ZSPan:MARKer<n>:MAXimum
			action = new ImmediateAction();
			// IsArray lets the marker suffix choose which of the 12 markers MarkerPeakSearch acts
			// on, and the same action is also stored in the data dictionary under
			// "PeakSearchAction".
			action.IsArray = true;
			action.CallbackDelegate = new MarkerPeakSearchDelegate(m_markerDataHandler.MarkerPeakSearch);
			base.ScpiExtender.SetImmediateActionCommand(action, string.Format(":CALCulate:CGSM:ZSPan:MARKer<{0}>:MAXimum", 12.ToString()));
			base.DataDictionary.Add("PeakSearchAction", action);

			// The handler is initialized only after its factory, providers and actions are
			// registered.
			m_markerDataHandler.Initialize();

// SAM
			mgr.Add(new SAMDisplayStateFactory(typeof(ViewSelect), ViewSelect.RESULT, "CGSM"), true);

			mgr.Dispose(); // just releases the list and clears the temporary StateFactories list
		}
		#endregion
	}
}
