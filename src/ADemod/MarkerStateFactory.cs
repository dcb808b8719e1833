/*
 * Builds the marker settings for the measurement named by MeasNode and binds them to SCPI commands
 * and immediate actions. The constructor creates one parameter array per marker property, each
 * sized to MarkerConst.ActiveMarkerCount, and gives every element its default. Most arrays get a
 * command under :CALCulate:<MeasNode>:MARKer. It also registers actions in the data dictionary:
 * all off, marker to center, zero delta and four peak searches. The peak searches are handled by a
 * PeakSearchHandler built over the same dictionary. The nested step providers work out how far
 * marker X and Y move per step or knob tick, reading the marker's trace and the current scale
 * settings from the shared dictionary on every call.
 */
using System;
using System.Collections;

using BriroDor.Application;
using BriroDor.Hooks;
using BriroDor.InstInterfaces;
using BriroDor.PlatformDatabase;
using BriroDor.Serialize;
using BriroDor.Types;

using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

using Keysight.SA.InstConfInterfaces;

namespace BriroDor.Measurements.ADemod
{
    /// <summary>
    /// Keeps the created parameters in private fields and the shared dictionary in m_data. Its
    /// public methods are the callbacks bound to the immediate actions set up in the constructor.
    /// </summary>
    internal class MarkerStateFactory : StateFactoryBase
    {
        /// Constructor
        public MarkerStateFactory(IDataDictionary data, String MeasNode)
            : base("MarkerStateFactory")
        {
            // The dictionary is kept so the callbacks and every step provider, all built over this
            // same instance, read the current settings from it at the moment they run rather than
            // values copied here.
            m_data = data;
            var database = data.SafeGet<Hashtable>("PlatformDatabase");
            var peakSearchHandler = new PeakSearchHandler(data);

            // Every per-marker command hangs off this path. For MeasNode "FM" it reads
            // :CALCulate:FM:MARKer<N>, with N the marker count, so the mode command becomes
            // :CALCulate:FM:MARKer<N>:MODE. Commands that are not per-marker arrays, such as AOFF
            // and the table state, use the empty MARKer<> form instead.
            String scpiNodePath = ":CALCulate:" + MeasNode +":MARKer<" + (int)MarkerConst.ActiveMarkerCount +">";

            //select marker
            m_selectMarker = new IntParameter();
            // SelectedMarker is 1-based, ranges from 1 to the marker count and steps by 1.
            // MarkerZeroDelta subtracts 1 from it to index the per-marker arrays, so this range
            // keeps that index inside the arrays.
            m_selectMarker.Key = "SelectedMarker";
            m_selectMarker.MinValue = 1;
            m_selectMarker.MaxValue = (int)MarkerConst.ActiveMarkerCount;
            m_selectMarker.Value = m_selectMarker.DefaultValue = 1;
            m_selectMarker.StepProvider = new LinearSequenceProvider(1);

            //mode - off, normal
            m_markerMode = new EnumParameterArray<MarkerMode>(new EnumMemberInfoHashtable(typeof(MarkerMode)));
            // All per-marker arrays use the same size, so index i refers to marker i + 1 in each
            // of them. Every marker starts Off.
            m_markerMode.Size = (int)MarkerConst.ActiveMarkerCount;
            m_markerMode.Key = "MarkerMode";
            for (int i = 0; i < (int)MarkerConst.ActiveMarkerCount; i++)
            {
                m_markerMode[i].Value = m_markerMode[i].DefaultValue = MarkerMode.Off;
            }

            SetScpiCommand(m_markerMode, scpiNodePath + ":MODE");
            
            //array of state for each marker
            m_markerStates = new BooleanParameterArray();
            // Per-marker flags, all false by default. Unlike its neighbours, this array gets no
            // SCPI command here.
            m_markerStates.Size = (int)MarkerConst.ActiveMarkerCount;
            m_markerStates.Key = "MarkerState";
            for (int i = 0; i < m_markerStates.Size; i++)
            {
                m_markerStates[i].DefaultValue = false;
                m_markerStates[i].Value = false;
            }

            //array of X for each marker
            m_markerX = new TimeFreqParameterArray();
            // Marker X accepts any value, including NaN, and NaN is its default. Both X providers
            // return a NaN value unchanged, so stepping cannot move a marker whose X is still NaN.
            // Each element gets its own step and knob providers bound to its index, so the step
            // size follows that marker's own trace.
            m_markerX.Size = (int)MarkerConst.ActiveMarkerCount;
            m_markerX.Key = "MarkerX";
            for (int i = 0; i < (int)MarkerConst.ActiveMarkerCount; i++)
            {
                m_markerX[i].MinValue = Double.NegativeInfinity;
                m_markerX[i].MaxValue = +Double.PositiveInfinity;
                m_markerX[i].NanAllowed = true;
                m_markerX[i].Value = m_markerX[i].DefaultValue = double.NaN; 
                m_markerX[i].StepProvider = new MarkerXStepProvider(data, i);
                m_markerX[i].RpgTicksPerRevolution = 160;
                m_markerX[i].RpgProvider = new MarkerXRpgProvider(data, i);
                // Both frequency and time accuracy are set on each element because the internal
                // unit is time while the format string carries a Hz suffix.
                m_markerX[i].InternalUnit = TimeFrequencyUnit.Time;
                m_markerX[i].DisplayName = "Marker " + (i + 1);
                m_markerX[i].FormatString = "{0:A12}Hz";
                m_markerX[i].FrequencyAccuracy = AccuracyFactory.Fixed(0);
                m_markerX[i].FrequencyPrecision = new Precision(15, 0);
                m_markerX[i].TimeAccuracy = AccuracyFactory.Relative(6);
            }
            SetScpiCommand(m_markerX, scpiNodePath + ":X");

            //delta array of X for each marker
            m_markerXAbs = new DoubleParameterArray();
            // Same open, NaN-defaulted range as MarkerX, but as plain doubles with no step
            // providers and no SCPI command.
            m_markerXAbs.Size = (int)MarkerConst.ActiveMarkerCount;
            m_markerXAbs.Key = "MarkerXAbs";
            for (int i = 0; i < (int)MarkerConst.ActiveMarkerCount; i++)
            {
                m_markerXAbs[i].MinValue = Double.NegativeInfinity;
                m_markerXAbs[i].MaxValue = +Double.PositiveInfinity;
                m_markerXAbs[i].NanAllowed = true;
                m_markerXAbs[i].Value = m_markerXAbs[i].DefaultValue = double.NaN;
            }

            //X formatted for this measurement
            m_markerXFormat = new BooleanParameterArray();
            m_markerXFormat.Size = (int)MarkerConst.ActiveMarkerCount;
            m_markerXFormat.Key = "MarkerXFormatChanged";

            //Y - 2 in 1 parameter because of relative shift
            m_markerY = new SwitchableParameterArray();
            // Each MarkerY element holds three parameters added in a fixed order: the regular dBm
            // value, the relative dB value, and then a third one chosen by MeasNode.
            // ActiveParameterIndex, set at the end of each loop pass, picks which one is in use.
            m_markerY.Size = (int)MarkerConst.ActiveMarkerCount;
            m_markerY.Key = "MarkerY";

            for (int i = 0; i < (int)MarkerConst.ActiveMarkerCount; i++)
            {
                //regular
                IDoubleParameter param = new DoubleParameter();
                param.FormatString = "{0:F2}";
                param.FormattedValueSuffix = "dBm";
                param.Accuracy = AccuracyFactory.Fixed(3);
                param.MinValue = Double.NegativeInfinity;
                param.MaxValue = +Double.PositiveInfinity;
                param.NanAllowed = true;
                param.Value = param.DefaultValue = double.NaN;
                param.DisplayName = "Marker Y";
                m_markerY[i].AddParameter(param);
                // Every Y parameter gets two providers over the same marker index. The third
                // constructor argument is the number of divisions per tick, so the step provider
                // moves one display division per step and the knob provider one hundredth of a
                // division per tick.
                param.StepProvider = new MarkerYStepProvider(m_data, i, 1);
                param.RpgProvider = new MarkerYStepProvider(m_data, i, 0.01);
                param.RpgTicksPerRevolution = 160;

                //relative
                IRelativeAmplitudeParameter paramRel = new RelativeAmplitudeParameter();
                paramRel.FormatString = "{0:F3} dB";
                paramRel.Accuracy = AccuracyFactory.Fixed(3);
                paramRel.MinValue = Double.NegativeInfinity;
                paramRel.MaxValue = +Double.PositiveInfinity;
                paramRel.NanAllowed = true;
                paramRel.Value = paramRel.DefaultValue = double.NaN;
                paramRel.DisplayName = "Marker Y";
                paramRel.StepProvider = new MarkerYStepProvider(m_data, i, 1);
                paramRel.RpgProvider = new MarkerYStepProvider(m_data, i, 0.01);
                paramRel.RpgTicksPerRevolution = 160;
                m_markerY[i].AddParameter(paramRel);

                //frequency-error for FM
                if (MeasNode == "FM" || MeasNode == "FMSTereo")
                {
                    // For FM and FMSTereo the third parameter is a frequency value in Hz with
                    // fixed accuracy. Every other node gets a value with relative accuracy whose
                    // suffix is % for AM and rad for anything else.
                    IDoubleParameter paramFreq = new DoubleParameter();
                    paramFreq.FormatString = "{0:A4}";
                    paramFreq.FormattedValueSuffix = "Hz";
                    paramFreq.Accuracy = AccuracyFactory.Fixed(3);
                    paramFreq.MinValue = Double.NegativeInfinity;
                    paramFreq.MaxValue = +Double.PositiveInfinity;
                    paramFreq.NanAllowed = true;
                    paramFreq.Value = paramFreq.DefaultValue = double.NaN;
                    paramFreq.DisplayName = "Marker Y";
                    paramFreq.StepProvider = new MarkerYStepProvider(m_data, i, 1);
                    paramFreq.RpgProvider = new MarkerYStepProvider(m_data, i, 0.01);
                    paramFreq.RpgTicksPerRevolution = 160;
                    m_markerY[i].AddParameter(paramFreq);                    
                }
                else
                {
                    IDoubleParameter paramOther = new DoubleParameter();
                    paramOther.FormatString = "{0:A4}";
                    paramOther.FormattedValueSuffix = MeasNode == "AM" ? "%" : "rad";
                    paramOther.Accuracy = AccuracyFactory.Relative(4);
                    paramOther.MinValue = Double.NegativeInfinity;
                    paramOther.MaxValue = +Double.PositiveInfinity;
                    paramOther.NanAllowed = true;
                    paramOther.Value = paramOther.DefaultValue = double.NaN;
                    paramOther.DisplayName = "Marker Y";
                    paramOther.StepProvider = new MarkerYStepProvider(m_data, i, 1);
                    paramOther.RpgProvider = new MarkerYStepProvider(m_data, i, 0.01);
                    paramOther.RpgTicksPerRevolution = 160;
                    m_markerY[i].AddParameter(paramOther); 
                }

                // The regular dBm parameter is active for every marker at start. The relative and
                // node-specific parameters are only used after something switches this index.
                m_markerY[i].ActiveParameterIndex = (int)MarkerYType.Regular;
            }

            SetScpiCommand(m_markerY, scpiNodePath + ":Y");

            //array of referenced marker number for each marker
            m_refMarker = new IntParameterArray();
            // Each marker references the next one, and the last wraps back to marker 1. With a
            // count of N, element i defaults to ((i + 1) mod N) + 1, so for i = N - 1 the modulo
            // gives 0 and the result is 1. References are excluded from save and recall. Entry
            // goes through a MarkerRefSequenceProvider that is given the count, the marker's own
            // number and the element.
            m_refMarker.Size = (int)MarkerConst.ActiveMarkerCount;
            m_refMarker.Key = "MarkerRef";
            m_refMarker.SaveRecallType = SaveRecallType.SaveRecallExclude;
            for (int i = 0; i < (int)MarkerConst.ActiveMarkerCount; i++)
            {
                m_refMarker[i].DefaultValue = ((i + 1) % (int)MarkerConst.ActiveMarkerCount) + 1;  // i = 0(mkr1)  => mkr2, i = 1(mkr2)  => mkr3, ... i = 5(mkr6)  => mkr7
                m_refMarker[i].Value = m_refMarker[i].DefaultValue;                              // i = 6(mkr7)  => mkr8, ... i = 10(mkr11) => mkr12, i = 11(mkr12) => mkr1;

                m_refMarker[i].MaxValue = (int)MarkerConst.ActiveMarkerCount;
                m_refMarker[i].MinValue = 1;
                m_refMarker[i].EntryQuantizer = new MarkerRefSequenceProvider((int)MarkerConst.ActiveMarkerCount, i + 1, m_refMarker[i]);
            }

            SetScpiCommand(m_refMarker, scpiNodePath + ":REFerence");

            //trace
            if (((ISaveRecallable)m_data).Name != "FMSTereo")
            {
                // Outside FMSTereo the trace choices are listed one by one so that some appear
                // only under a condition: RF Envelope and Demod Raw need the AFP license option,
                // and Demod Ref needs WPF presentation. Each entry pairs an enum member with a
                // display name and a SCPI mnemonic. The branch test uses the dictionary's Name
                // rather than MeasNode. The step providers make the same test, so they cast the
                // stored value to the enum type built here.
                EnumMemberInfoHashtable memInfo = new EnumMemberInfoHashtable();
                memInfo.Add(new EnumMemberInfo(MarkerTrace.RfSpectrum, "RF Spectrum", "RFSPectrum", 0));
                memInfo.Add(new EnumMemberInfo(MarkerTrace.Demod, "Demod", "DEMod", 1));
                memInfo.Add(new EnumMemberInfo(MarkerTrace.DemodAvg, "Demod Avg", "DAVerage", 4));
                memInfo.Add(new EnumMemberInfo(MarkerTrace.DemodMax, "Demod Max", "DMAXimum", 2));
                memInfo.Add(new EnumMemberInfo(MarkerTrace.DemodMin, "Demod Min", "DMINimum", 3));
                memInfo.Add(new EnumMemberInfo(MarkerTrace.AfSpectrum, "AF Spectrum", "AFSPectrum", 5));

                if (LicenseUtils.IsOptionAFPLicensed)
                {
                    memInfo.Add(new EnumMemberInfo(MarkerTrace.RfEnvelope, "RF Envelope", "RFENvelope", 6));
                    memInfo.Add(new EnumMemberInfo(MarkerTrace.DemodRaw, "Demod Raw", "DRAW", 7));
                }

                if (ADemodUtils.IsWpfPresentation())
                    memInfo.Add(new EnumMemberInfo(MarkerTrace.DemodRef, "Demod Ref", "DREF", 8));

                m_markerTrace = new EnumParameterArray<MarkerTrace>(memInfo);

                m_markerTrace.Size = (int)MarkerConst.ActiveMarkerCount;
                m_markerTrace.Key = "MarkerTraceNum";

                for (int i = 0; i < (int)MarkerConst.ActiveMarkerCount; i++)
                {
                    m_markerTrace[i].Value = m_markerTrace[i].DefaultValue = MarkerTrace.RfSpectrum;
                }
            }
            else
            {
                // FMSTereo uses the MarkerTrace_Stereo enum with all of its members. Both branches
                // store the array under the key MarkerTraceNum, the key the step providers look
                // up, so renaming it would break marker stepping.
                m_markerTrace = new EnumParameterArray<MarkerTrace_Stereo>(new EnumMemberInfoHashtable(typeof(MarkerTrace_Stereo)));

                m_markerTrace.Size = (int)MarkerConst.ActiveMarkerCount;
                m_markerTrace.Key = "MarkerTraceNum";
                for (int i = 0; i < (int)MarkerConst.ActiveMarkerCount; i++)
                {
                    m_markerTrace[i].Value = m_markerTrace[i].DefaultValue = MarkerTrace_Stereo.RfSpectrum;
                }
            }

            SetScpiCommand(m_markerTrace, scpiNodePath + ":TRACe");

            //trace Auto
            m_markerTraceAutoInit = new BooleanParameterArray();
            // Trace auto starts on for every marker.
            m_markerTraceAutoInit.Size = (int)MarkerConst.ActiveMarkerCount;
            m_markerTraceAutoInit.Key = "MarkerTraceAuto";
            for (int i = 0; i < (int)MarkerConst.ActiveMarkerCount; i++)
            {
                m_markerTraceAutoInit[i].Value = m_markerTraceAutoInit[i].DefaultValue = true;
            }

            SetScpiCommand(m_markerTraceAutoInit, scpiNodePath + ":TRACe:AUTO");

            //Marker connected lines            
            m_markerLines = new BooleanParameterArray();
            m_markerLines.Size = (int)MarkerConst.ActiveMarkerCount;
            m_markerLines.Key = "MarkerLines";
            for (int i = 0; i < (int)MarkerConst.ActiveMarkerCount; i++)
                m_markerLines[i].Value = m_markerLines[i].DefaultValue = false;

			// In the command path, the bracketed [:STATe] node is optional, following SCPI
			// convention.
			SetScpiCommand(m_markerLines, scpiNodePath + ":LINes[:STATe]");
						
            // A single setting for all markers rather than a per-marker array. It defaults to XPos
            // and gets no SCPI command here.
            m_fixedMarkerAdj = new EnumParameter<fixedMarkerAdjType>();
            m_fixedMarkerAdj.Key = "FixedMarkerAdj";
            m_fixedMarkerAdj.DefaultValue = fixedMarkerAdjType.XPos;
            m_fixedMarkerAdj.Value = m_fixedMarkerAdj.DefaultValue;

            // All Off is a single action, not an array, so its command uses MARKer<> with no
            // count. Its callback builds a fresh MarkerAllOffImmAction on every run.
            m_allOff = new ImmediateAction();
            m_allOff.CallbackDelegate = new MarkerAllOffDelegate(MarkerAllOff);
            DataDictionary.Add("AllOffAction", m_allOff);//save all markers
            String ModPath = ":CALCulate:" + MeasNode + ":MARKer<>";
            String commandPath = ModPath + ":AOFF";
            this.SetScpiCommand(m_allOff, commandPath);

            m_mkrToCF = new ImmediateAction();
            m_mkrToCF.CallbackDelegate = new MarkerToCFDelegate(MarkerToCF);
            m_mkrToCF.IsArray = true;  //otherwise the GUI will not draw the Marker To CF control
            // This same IntDataElement instance is the method parameter of Marker To CF and of all
            // four peak search actions. It supplies the integer passed to their callbacks.
            IntDataElement mkrDataElement = new IntDataElement(1);
            m_mkrToCF.MethodParameters = new DataElement[] {mkrDataElement,};

            // Actions are stored in DataDictionary under these names before their SCPI commands
            // are bound. The peak search actions below follow the same pattern.
            DataDictionary.Add("m_mkrToCF", m_mkrToCF);
            SetScpiCommand(m_mkrToCF, scpiNodePath + "[:SET]:CENTer");

            /* This function is required because the Keysight Command Expert does not display
             * Commands with wildcards when executing in GUI mode.
             */
            ImmediateAction zeroDeltaAction = new ImmediateAction();
            // Zero delta is only registered in the dictionary, with no SCPI command. It acts on
            // the currently selected marker through MarkerZeroDelta.
            zeroDeltaAction.CallbackDelegate = new Action(MarkerZeroDelta);
            DataDictionary.Add("ZeroDeltaAction", zeroDeltaAction);

            // The peak search callbacks are methods of the PeakSearchHandler created at the top of
            // the constructor, so searches run against the same dictionary. Like Marker To CF,
            // each is an array action taking the marker number.
            m_maxPeakSearch = new ImmediateAction();
            m_maxPeakSearch.CallbackDelegate = new MarkerPeakSearchDelegate(peakSearchHandler.MarkerMaxPeakSearch);
            m_maxPeakSearch.IsArray = true;
            m_maxPeakSearch.MethodParameters = new DataElement[] {mkrDataElement,};

            DataDictionary.Add("m_maxPeakSearch", m_maxPeakSearch);
            SetScpiCommand(m_maxPeakSearch, scpiNodePath + ":MAXimum");

            m_minPeakSearch = new ImmediateAction();
            m_minPeakSearch.CallbackDelegate = new MarkerPeakSearchDelegate(peakSearchHandler.MarkerMinPeakSearch);
            m_minPeakSearch.IsArray = true;
            m_minPeakSearch.MethodParameters = new DataElement[] {mkrDataElement,};

            DataDictionary.Add("m_minPeakSearch", m_minPeakSearch);
            SetScpiCommand(m_minPeakSearch, scpiNodePath + ":MINimum");

            m_peakToPeakSearch = new ImmediateAction();
            m_peakToPeakSearch.CallbackDelegate = new MarkerPeakSearchDelegate(peakSearchHandler.MarkerPeakToPeakSearch);
            m_peakToPeakSearch.IsArray = true;
            m_peakToPeakSearch.MethodParameters = new DataElement[] {mkrDataElement,};

            DataDictionary.Add("m_peakToPeakSearch", m_peakToPeakSearch);
            SetScpiCommand(m_peakToPeakSearch, scpiNodePath + ":PTPeak");

            m_nextPeakSearch = new ImmediateAction();
            m_nextPeakSearch.CallbackDelegate = new MarkerPeakSearchDelegate(peakSearchHandler.MarkerNextPeakSearch);
            m_nextPeakSearch.IsArray = true;
            m_nextPeakSearch.MethodParameters = new DataElement[] { mkrDataElement, };

            DataDictionary.Add("m_nextPeakSearch", m_nextPeakSearch);
            // Next peak is bound as a NEXT sub-node of the MAXimum command rather than as a node
            // of its own.
            SetScpiCommand(m_nextPeakSearch, scpiNodePath + ":MAXimum:NEXT");

			//  FMS stereo does not have a marker table
            if (MeasNode != "FMSTereo")
            {
                // marker table
                m_markerTableState = new BooleanParameter();
                // The table state and the two delta flag arrays are created only when MeasNode is
                // not FMSTereo. For that node these fields stay null.
                m_markerTableState.Key = "MarkerTableState";
                m_markerTableState.DefaultValue = false;      // ON/OFF state in 15-2 is not controlled in measurement code, but inapp code.
                m_markerTableState.Value = m_markerTableState.DefaultValue;
                m_markerTableState.SaveRecallType = SaveRecallType.SaveRecallExclude; // also as defined in a5.  don't want to save/recall marker table state until the Apr release version.

                // The table's SCPI command is bound only when the AFP option is licensed. Without
                // it the parameter still exists, with its default of off.
                if (LicenseUtils.IsOptionAFPLicensed)
                {
                    SetScpiCommand(m_markerTableState, ":CALCulate:" + MeasNode + ":MARKer<>:TABLe[:STATe]");
                }

                // Per-marker X and Y delta flags, all false by default.
                m_markerXDeltaFlag = new BooleanParameterArray();
                m_markerXDeltaFlag.Size = (int)MarkerConst.ActiveMarkerCount;
                m_markerXDeltaFlag.Key = "MarkerXDeltaFlag";
                for (int i = 0; i < (int)MarkerConst.ActiveMarkerCount; i++)
                {
                    m_markerXDeltaFlag[i].Value = m_markerXDeltaFlag[i].DefaultValue = false;
                }

                m_markerYDeltaFlag = new BooleanParameterArray();
                m_markerYDeltaFlag.Size = (int)MarkerConst.ActiveMarkerCount;
                m_markerYDeltaFlag.Key = "MarkerYDeltaFlag";
                for (int i = 0; i < (int)MarkerConst.ActiveMarkerCount; i++)
                {
                    m_markerYDeltaFlag[i].Value = m_markerYDeltaFlag[i].DefaultValue = false;
                }
            }
        }  //end MarkerStateFactory()

        /// <summary>
        /// Parameterless signature matching MarkerAllOff, used to wrap it as the AOFF action's
        /// callback.
        /// </summary>
        private delegate void MarkerAllOffDelegate();
        /// <summary>
        /// Runs a new all-off action built on the shared dictionary. It takes no arguments,
        /// matching the parameterless delegate above.
        /// </summary>
        public void MarkerAllOff()
        {
            MarkerAllOffImmAction allOff = new MarkerAllOffImmAction(m_data);

            if (allOff != null)
            {
                allOff.Execute();
            }
        }

        /// <summary>
        /// Signature taking the marker number, matching MarkerToCF and the integer method parameter
        /// of its action.
        /// </summary>
        private delegate void MarkerToCFDelegate(int mkrNum);
        /// <summary>
        /// Executes a new MarkerToCFImmAction over the shared dictionary for the marker number
        /// received through the action's integer parameter.
        /// </summary>
        public void MarkerToCF(int mkrNum)
        {
            MarkerToCFImmAction mkrToCF = new MarkerToCFImmAction(m_data);

            if (mkrToCF != null)
            {
                mkrToCF.Execute(mkrNum);
            }
        }

        /// <summary>
        /// Converts the 1-based selected marker into an array index and switches only that marker's
        /// mode to ZeroDelta. With SelectedMarker 3 it sets element 2. Other markers and all trace,
        /// X and Y values are left as they are.
        /// </summary>
        public void MarkerZeroDelta()
        {
            int index = m_selectMarker.Value - 1;
            IEnumParameter mMode = m_markerMode[index];
            mMode.Value = MarkerMode.ZeroDelta;
        }

        /// <summary>
        /// Signature shared by the four peak search callbacks on PeakSearchHandler: a single
        /// integer marker number.
        /// </summary>
        private delegate void MarkerPeakSearchDelegate(int mkrNum);

        //Step provider for marker X
        public class MarkerXStepProvider : INumericStepProvider<double>
        {
            /// <summary>
            /// The shared dictionary is read on every call, so the step follows the current span,
            /// sweep time and trace of this marker.
            /// </summary>
            IDataDictionary m_data;
            int m_markerIndex;

            public MarkerXStepProvider(IDataDictionary state, int markerIndex)
            {
                m_data = state;
                m_markerIndex = markerIndex;
            }

            /// <summary>
            /// Moves X by one tenth of the current range per step. Counts above 1 or below -1 are
            /// clamped, so only the direction matters, and a count of 0 gives no move. Example: RF
            /// Spectrum with a 10 MHz span gives div = 1 MHz; from 100 MHz a count of 3 is clamped
            /// to 1 and the result is 101 MHz.
            /// </summary>
            public double GetNextValue(double curVal, int stepCount)
            {
                double div = 0.0;

                if (Double.IsNaN(curVal))
                {
                    return curVal;
                }
                if (stepCount > 1)
                {
                    stepCount = 1;
                }
                if (stepCount < -1)
                {
                    stepCount = -1;
                }
                
                // The same Name test as in the constructor decides which enum the MarkerTraceNum
                // value is cast to. A trace with no case leaves div at 0, so the value comes back
                // unchanged.
                if (((ISaveRecallable)m_data).Name != "FMSTereo")
                {
                    MarkerTrace trace = (MarkerTrace)((IEnumParameterArray)m_data.SafeGet<IEnumParameterArray>("MarkerTraceNum"))[m_markerIndex].Value;
                    switch (trace)
                    {
                        case MarkerTrace.RfSpectrum:
                            div = ((IFrequencyParameter)m_data.SafeGet<IFrequencyParameter>("Span")).Value * 0.1;
                            break;

                        case MarkerTrace.Demod:
                        case MarkerTrace.DemodMax:
                        case MarkerTrace.DemodMin:
                        case MarkerTrace.DemodAvg:
                        case MarkerTrace.DemodRef:
                            div = ((ITimeParameter)m_data.SafeGet<ITimeParameter>("Sweep Time")).Value * 0.1;
                            break;

                        case MarkerTrace.AfSpectrum:
                            div = (((IFrequencyParameter)m_data.SafeGet<IFrequencyParameter>("AFStopFreq")).Value - ((IFrequencyParameter)m_data.SafeGet<IFrequencyParameter>("AFStartFreq")).Value) * 0.1;
                            break;

                        case MarkerTrace.RfEnvelope:
                        case MarkerTrace.DemodRaw:
                            // Envelope and raw traces step by ten sample intervals instead of a
                            // fraction of the sweep. With a 1 µs interval each step moves 10 µs.
                            div = ((ITimeParameter)m_data.SafeGet<ITimeParameter>("PostDemodActualSampleInterval")).Value * 10.0;
                            break;
                    }
                }
                else
                {
                    MarkerTrace_Stereo trace_stereo = (MarkerTrace_Stereo)((IEnumParameterArray)m_data.SafeGet<IEnumParameterArray>("MarkerTraceNum"))[m_markerIndex].Value;
                    switch (trace_stereo)
                    {
                        case MarkerTrace_Stereo.RfSpectrum:
                            div = ((IFrequencyParameter)m_data.SafeGet<IFrequencyParameter>("Span")).Value * 0.1;
                            break;

                        case MarkerTrace_Stereo.MPXDemod:
                        case MarkerTrace_Stereo.MPXDemodMax:
                        case MarkerTrace_Stereo.MPXDemodMin:
                        case MarkerTrace_Stereo.MPXDemodAvg:
                        case MarkerTrace_Stereo.MonoDemod:
                        case MarkerTrace_Stereo.MonoDemodMax:
                        case MarkerTrace_Stereo.MonoDemodMin:
                        case MarkerTrace_Stereo.MonoDemodAvg:
                        case MarkerTrace_Stereo.StereoDemod:
                        case MarkerTrace_Stereo.StereoDemodMax:
                        case MarkerTrace_Stereo.StereoDemodMin:
                        case MarkerTrace_Stereo.StereoDemodAvg:
                        case MarkerTrace_Stereo.LeftDemod:
                        case MarkerTrace_Stereo.LeftDemodMax:
                        case MarkerTrace_Stereo.LeftDemodMin:
                        case MarkerTrace_Stereo.LeftDemodAvg:
                        case MarkerTrace_Stereo.RightDemod:
                        case MarkerTrace_Stereo.RightDemodMax:
                        case MarkerTrace_Stereo.RightDemodMin:
                        case MarkerTrace_Stereo.RightDemodAvg:
                            div = ((ITimeParameter)m_data.SafeGet<ITimeParameter>("Sweep Time")).Value * 0.1;
                            break;

                        case MarkerTrace_Stereo.MPXSpectrum:
                        case MarkerTrace_Stereo.MonoSpectrum:
                        case MarkerTrace_Stereo.StereoSpectrum:
                        case MarkerTrace_Stereo.LeftSpectrum:
                        case MarkerTrace_Stereo.RightSpectrum:
                            div = (((IFrequencyParameter)m_data.SafeGet<IFrequencyParameter>("AFStopFreq")).Value - ((IFrequencyParameter)m_data.SafeGet<IFrequencyParameter>("AFStartFreq")).Value) * 0.1;
                            break;
                    }
                }

                return curVal + (div * stepCount);
            }
        }

        //***********************************************************************************************
        //Step provider for marker X  -  finer than regular MarkerXStepProvider
        public class MarkerXRpgProvider : INumericStepProvider<double>
        {
            IDataDictionary m_data;
            int m_markerIndex;

            public MarkerXRpgProvider(IDataDictionary state, int markerIndex)
            {
                m_data = state;
                m_markerIndex = markerIndex;
            }

            /// <summary>
            /// Unlike the step provider, ticks are not clamped, so a fast turn of n ticks moves n
            /// thousandths of the range. For example, a 10 MHz span and 5 ticks move X by 5 × 10
            /// kHz = 50 kHz. Envelope and raw traces move one sample interval per tick, and an
            /// unmatched trace leaves div at 0.
            /// </summary>
            public double GetNextValue(double curVal, int adjustedTicks)
            {
                double div = 0.0;

                if (Double.IsNaN(curVal))
                {
                    return curVal;
                }

                if (((ISaveRecallable)m_data).Name != "FMSTereo")
                {
                    MarkerTrace trace = (MarkerTrace)((IEnumParameterArray)m_data.SafeGet<IEnumParameterArray>("MarkerTraceNum"))[m_markerIndex].Value;
                    switch (trace)
                    {
                        case MarkerTrace.RfSpectrum:
                            div = ((IFrequencyParameter)m_data.SafeGet<IFrequencyParameter>("Span")).Value * 0.001;
                            break;

                        case MarkerTrace.Demod:
                        case MarkerTrace.DemodMax:
                        case MarkerTrace.DemodMin:
                        case MarkerTrace.DemodAvg:
                        case MarkerTrace.DemodRef:
                            div = ((ITimeParameter)m_data.SafeGet<ITimeParameter>("Sweep Time")).Value * 0.001;
                            break;
	
                        case MarkerTrace.AfSpectrum:
                            div = (((IFrequencyParameter)m_data.SafeGet<IFrequencyParameter>("AFStopFreq")).Value - ((IFrequencyParameter)m_data.SafeGet<IFrequencyParameter>("AFStartFreq")).Value) * 0.001;
                            break;

                        case MarkerTrace.RfEnvelope:
                        case MarkerTrace.DemodRaw:
                            div = ((ITimeParameter)m_data.SafeGet<ITimeParameter>("PostDemodActualSampleInterval")).Value;
                            break;
                    }
                }
                else
                {
                    MarkerTrace_Stereo trace_stereo = (MarkerTrace_Stereo)((IEnumParameterArray)m_data.SafeGet<IEnumParameterArray>("MarkerTraceNum"))[m_markerIndex].Value;
                    switch (trace_stereo)
                    {
                        case MarkerTrace_Stereo.RfSpectrum:
                            div = ((IFrequencyParameter)m_data.SafeGet<IFrequencyParameter>("Span")).Value * 0.001;
                            break;

                        case MarkerTrace_Stereo.MPXDemod:
                        case MarkerTrace_Stereo.MPXDemodMax:
                        case MarkerTrace_Stereo.MPXDemodMin:
                        case MarkerTrace_Stereo.MPXDemodAvg:
                        case MarkerTrace_Stereo.MonoDemod:
                        case MarkerTrace_Stereo.MonoDemodMax:
                        case MarkerTrace_Stereo.MonoDemodMin:
                        case MarkerTrace_Stereo.MonoDemodAvg:
                        case MarkerTrace_Stereo.StereoDemod:
                        case MarkerTrace_Stereo.StereoDemodMax:
                        case MarkerTrace_Stereo.StereoDemodMin:
                        case MarkerTrace_Stereo.StereoDemodAvg:
                        case MarkerTrace_Stereo.LeftDemod:
                        case MarkerTrace_Stereo.LeftDemodMax:
                        case MarkerTrace_Stereo.LeftDemodMin:
                        case MarkerTrace_Stereo.LeftDemodAvg:
                        case MarkerTrace_Stereo.RightDemod:
                        case MarkerTrace_Stereo.RightDemodMax:
                        case MarkerTrace_Stereo.RightDemodMin:
                        case MarkerTrace_Stereo.RightDemodAvg:
                            div = ((ITimeParameter)m_data.SafeGet<ITimeParameter>("Sweep Time")).Value * 0.001;
                            break;

                        case MarkerTrace_Stereo.MPXSpectrum:
                        case MarkerTrace_Stereo.MonoSpectrum:
                        case MarkerTrace_Stereo.StereoSpectrum:
                        case MarkerTrace_Stereo.LeftSpectrum:
                        case MarkerTrace_Stereo.RightSpectrum:
                            div = (((IFrequencyParameter)m_data.SafeGet<IFrequencyParameter>("AFStopFreq")).Value - ((IFrequencyParameter)m_data.SafeGet<IFrequencyParameter>("AFStartFreq")).Value) * 0.001;
                            break;
                    }
                }

                return curVal + (div * adjustedTicks);
            }
        }

        /// Step provider for marker Y
        public class MarkerYStepProvider : INumericStepProvider<double>
        {
            IDataDictionary m_data;

            int m_markerIndex;
            //number of divisions to step per RPG TICK
            double _nDivs;

            /// <summary>
            /// The constructor passes 1 here for the step provider and 0.01 for the knob provider.
            /// The product of this value and the tick count is the number of divisions moved.
            /// </summary>
            public MarkerYStepProvider(IDataDictionary state, int markerIndex, double nDivs)
            {
                m_data = state;
                m_markerIndex = markerIndex;
                _nDivs = nDivs;
            }

            /// <summary>
            /// Linear traces add scale per division × divisions × ticks. For example, a
            /// YScalePerDiv1 of 10 with nDivs 1 and 2 ticks adds 20 to the RF spectrum value. Each
            /// trace family reads its own scale key, YScalePerDiv1 to YScalePerDiv5, at call time.
            /// </summary>
            public double GetNextValue(double curVal, int adjustedTicks)
            {
                double delta = _nDivs * adjustedTicks;

                if (Double.IsNaN(curVal))
                {
                    return curVal;
                }

                if (((ISaveRecallable)m_data).Name != "FMSTereo")
                {
                    MarkerTrace trace = (MarkerTrace)(((IEnumParameterArray)m_data.SafeGet<IEnumParameterArray>("MarkerTraceNum"))[m_markerIndex]).Value;
                    switch (trace)
                    {
                        case MarkerTrace.RfSpectrum:
                            double rfStep = ((INumericParameter)m_data.SafeGet<INumericParameter>("YScalePerDiv1")).Value;
                            return curVal + (rfStep * delta);

                        case MarkerTrace.Demod:
                        case MarkerTrace.DemodMax:
                        case MarkerTrace.DemodMin:
                        case MarkerTrace.DemodAvg:
                        case MarkerTrace.DemodRef:
                            double demodStep = ((INumericParameter)m_data.SafeGet<INumericParameter>("YScalePerDiv2")).Value;
                            return curVal + (demodStep * delta);

                        // The AF spectrum value is stepped on a log scale: it is multiplied by
                        // 10^(delta × scale / 20). From 1.0 with a scale of 10 and one division
                        // the result is 10^0.5 ≈ 3.162. The result is clamped to 1e-12..1e12. A
                        // current value of 0 gives Log10 = -∞ and ends at 1e-12, while a negative
                        // value gives NaN, which passes both comparisons and is returned.
                        case MarkerTrace.AfSpectrum:
                            double afStep = ((INumericParameter)m_data.SafeGet<INumericParameter>("YScalePerDiv3")).Value;
                            double tmpVal = Math.Pow(10.0, Math.Log10(curVal) + (delta * afStep / 20));
                            if (tmpVal > 1e12) tmpVal = 1e12;
                            if (tmpVal < 1e-12) tmpVal = 1e-12;
                            return tmpVal;

                        case MarkerTrace.RfEnvelope:
                            double reStep = ((INumericParameter)m_data.SafeGet<INumericParameter>("YScalePerDiv4")).Value;
                            return curVal + (reStep * delta);

                        case MarkerTrace.DemodRaw:
                            double drStep = ((INumericParameter)m_data.SafeGet<INumericParameter>("YScalePerDiv5")).Value;
                            return curVal + (drStep * delta);

                        // Trace types with no case here return 0.0 instead of
                        // the current value, so stepping on them moves the marker Y to zero.
                        default:
                            return 0.0;
                    }
                }
                else
                {
                    // In the stereo branch, all demod traces share YScalePerDiv2, and all spectra
                    // use the log-scale rule with YScalePerDiv3. There is no envelope or raw case
                    // here.
                    MarkerTrace_Stereo trace = (MarkerTrace_Stereo)(((IEnumParameterArray)m_data.SafeGet<IEnumParameterArray>("MarkerTraceNum"))[m_markerIndex]).Value;
                    switch (trace)
                    {
                        case MarkerTrace_Stereo.RfSpectrum:
                            double rfStep = ((INumericParameter)m_data.SafeGet<INumericParameter>("YScalePerDiv1")).Value;
                            return curVal + (rfStep * delta);

                        case MarkerTrace_Stereo.MPXDemod:
                        case MarkerTrace_Stereo.MPXDemodMax:
                        case MarkerTrace_Stereo.MPXDemodMin:
                        case MarkerTrace_Stereo.MPXDemodAvg:
                        case MarkerTrace_Stereo.MonoDemod:
                        case MarkerTrace_Stereo.MonoDemodMax:
                        case MarkerTrace_Stereo.MonoDemodMin:
                        case MarkerTrace_Stereo.MonoDemodAvg:
                        case MarkerTrace_Stereo.StereoDemod:
                        case MarkerTrace_Stereo.StereoDemodMax:
                        case MarkerTrace_Stereo.StereoDemodMin:
                        case MarkerTrace_Stereo.StereoDemodAvg:
                        case MarkerTrace_Stereo.LeftDemod:
                        case MarkerTrace_Stereo.LeftDemodMax:
                        case MarkerTrace_Stereo.LeftDemodMin:
                        case MarkerTrace_Stereo.LeftDemodAvg:
                        case MarkerTrace_Stereo.RightDemod:
                        case MarkerTrace_Stereo.RightDemodMax:
                        case MarkerTrace_Stereo.RightDemodMin:
                        case MarkerTrace_Stereo.RightDemodAvg:
                            double demodStep = ((INumericParameter)m_data.SafeGet<INumericParameter>("YScalePerDiv2")).Value;
                            return curVal + (demodStep * delta);

                        case MarkerTrace_Stereo.MPXSpectrum:
                        case MarkerTrace_Stereo.MonoSpectrum:
                        case MarkerTrace_Stereo.StereoSpectrum:
                        case MarkerTrace_Stereo.LeftSpectrum:
                        case MarkerTrace_Stereo.RightSpectrum:
                            double afStep = ((INumericParameter)m_data.SafeGet<INumericParameter>("YScalePerDiv3")).Value;
                            double tmpVal = Math.Pow(10.0, Math.Log10(curVal) + (delta * afStep / 20));
                            if (tmpVal > 1e12) tmpVal = 1e12;
                            if (tmpVal < 1e-12) tmpVal = 1e-12;
                            return tmpVal;

                        default:
                            return 0.0;
                    }
                }
            }
        }



        #region Pal3 Members

        /// <summary>
        /// The dictionary handed in at construction. The All Off, Marker To CF and zero delta
        /// callbacks work through it.
        /// </summary>
        private IDataDictionary m_data;

        // marker table
        private IBooleanParameter m_markerTableState;
        /// <summary>
        /// Like the table state, these flags are created only when MeasNode is not FMSTereo.
        /// </summary>
        private IBooleanParameterArray m_markerXDeltaFlag;
        private IBooleanParameterArray m_markerYDeltaFlag;

        #endregion
            
        //Marker Variables
        private IIntParameter m_selectMarker;
        /// <summary>
        /// The MarkerMode array. MarkerZeroDelta writes to it through the selected index.
        /// </summary>
        private IEnumParameterArray m_markerMode;
        private IBooleanParameterArray m_markerStates;
        /// <summary>
        /// Per-marker X values whose step and knob providers look up MarkerTraceNum in the
        /// dictionary.
        /// </summary>
        private ITimeFreqParameterArray m_markerX;
        private IDoubleParameterArray m_markerXAbs;   // will contain delta X values

        /// <summary>
        /// Each element switches between the regular, relative and node-specific Y parameters.
        /// </summary>
        private ISwitchableParameterArray m_markerY;

        private IIntParameterArray m_refMarker;
        /// <summary>
        /// Typed as IEnumParameterArray because it holds either MarkerTrace or MarkerTrace_Stereo
        /// values, depending on the dictionary Name.
        /// </summary>
        private IEnumParameterArray m_markerTrace;
        private IBooleanParameterArray  m_markerTraceAutoInit;
        private IBooleanParameterArray  m_markerXFormat;
        private IBooleanParameterArray  m_markerLines;
        private IEnumParameter m_fixedMarkerAdj;

        private ImmediateAction m_allOff;//reset all markers
        private ImmediateAction m_mkrToCF;//set center frequency to selected marker

        //peak search
        private ImmediateAction m_maxPeakSearch;
        /// <summary>
        /// The min, peak-to-peak and next peak actions share the marker number parameter with the
        /// max search.
        /// </summary>
        private ImmediateAction m_minPeakSearch;
        private ImmediateAction m_peakToPeakSearch;
        private ImmediateAction m_nextPeakSearch;

    }  //end  MarkerStateFactory
}  //end namespace
