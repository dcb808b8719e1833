/*
 * Applies fixed frequency-range presets (CISPR A, B, C, D, CD and E, plus six MIL-Std bands) to
 * one scan range whose settings live in a shared data dictionary. The constructor looks up or
 * registers one ImmediateAction per preset in that dictionary, each wired to a Do method, and then
 * caches the per-range parameter arrays and platform data. A SCPI PRESet command under the range
 * node passes the range number and band to DoCisprPresets. That method refuses the change while a
 * scan, remeasure or FM step is active, except during a single-range End_Stop scan, and otherwise
 * stores the range and dispatches. Each Do method writes start, stop, RBW, step and their mode
 * flags into the slot for the 1-based selected range, then sets the EMC standard and the Y-axis
 * unit and marks the state as preset.
 */
using System;
using System.Collections;
using System.Linq;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Types;
using BriroDor.Vsa.Interfaces;
using Ccl = Keysight.Ccl;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using EnumParameter = Keysight.Ccl.Api.UI.Scpi.EnumParameter;
using EmcStandard = BriroDor.Types.EmcStandard;

namespace BriroDor.Measurements.FrequencyScan
{
    /// <summary>
    /// An empty designer category keeps Visual Studio from opening this component class in its
    /// designer view.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class RangePresetStateFactory : StateFactoryBase
    {
        #region Constructors

        /// <summary>
        /// Registers the preset actions before CreateDataObjects runs, so the per-range arrays and
        /// other parameters must already be in the dictionary when this class is constructed.
        /// </summary>
        public RangePresetStateFactory(IDataDictionary data)
            : base("CisprPresetStateFactory")
        {
            m_data = data;

            // This flag is built here rather than read from the dictionary, and it is saved and
            // recalled with the instrument state. It starts false, and every Do method sets it to
            // true.
            m_wasRangePreset = new BooleanParameter();
            m_wasRangePreset.Key = NameStrings.WasRangePreset;
            m_wasRangePreset.SaveRecallType = SaveRecallType.State;
            m_wasRangePreset.Value = m_wasRangePreset.DefaultValue = false;

            // Always use the same instance of these actions.
            m_cisprA = m_data[NameStrings.CisprA] as ImmediateAction;
            // The callback is attached only when a new action is created. An action that is
            // already in the dictionary keeps the callback it had, so all factories share one
            // action per preset key.
            if (m_cisprA == null)
            {
                m_cisprA = new ImmediateAction();
                m_data.Add(NameStrings.CisprA, m_cisprA);
                m_cisprA.CallbackDelegate = new ImmediateActionDelegate(DoCisprA);
            }

            m_cisprB = m_data[NameStrings.CisprB] as ImmediateAction;
            if (m_cisprB == null)
            {
                m_cisprB = new ImmediateAction();
                m_data.Add(NameStrings.CisprB, m_cisprB);
                m_cisprB.CallbackDelegate = new ImmediateActionDelegate(DoCisprB);
            }

            m_cisprC = m_data[NameStrings.CisprC] as ImmediateAction;
            if (m_cisprC == null)
            {
                m_cisprC = new ImmediateAction();
                m_data.Add(NameStrings.CisprC, m_cisprC);
                m_cisprC.CallbackDelegate = new ImmediateActionDelegate(DoCisprC);
            }

            m_cisprD = m_data[NameStrings.CisprD] as ImmediateAction;
            if (m_cisprD == null)
            {
                m_cisprD = new ImmediateAction();
                m_data.Add(NameStrings.CisprD, m_cisprD);
                m_cisprD.CallbackDelegate = new ImmediateActionDelegate(DoCisprD);
            }

            m_cisprCD = m_data[NameStrings.CisprCD] as ImmediateAction;
            if (m_cisprCD == null)
            {
                m_cisprCD = new ImmediateAction();
                m_data.Add(NameStrings.CisprCD, m_cisprCD);
                m_cisprCD.CallbackDelegate = new ImmediateActionDelegate(DoCisprCD);
            }

            m_cisprE = m_data[NameStrings.CisprE] as ImmediateAction;
            if (m_cisprE == null)
            {
                m_cisprE = new ImmediateAction();
                m_data.Add(NameStrings.CisprE, m_cisprE);
                m_cisprE.CallbackDelegate = new ImmediateActionDelegate(DoCisprE);
            }

            // The MIL-Std actions follow the same lookup-or-create pattern as the CISPR ones.
            m_milStd1k = m_data[NameStrings.MILStd_1kHz] as ImmediateAction;
            if (m_milStd1k == null)
            {
                m_milStd1k = new ImmediateAction();
                m_data.Add(NameStrings.MILStd_1kHz, m_milStd1k);
                m_milStd1k.CallbackDelegate = new ImmediateActionDelegate(DoMILStd_1kHz);
            }

            m_milStd10k = m_data[NameStrings.MILStd_10kHz] as ImmediateAction;
            if (m_milStd10k == null)
            {
                m_milStd10k = new ImmediateAction();
                m_data.Add(NameStrings.MILStd_10kHz, m_milStd10k);
                m_milStd10k.CallbackDelegate = new ImmediateActionDelegate(DoMILStd_10kHz);
            }

            m_milStd150k = m_data[NameStrings.MILStd_150kHz] as ImmediateAction;
            if (m_milStd150k == null)
            {
                m_milStd150k = new ImmediateAction();
                m_data.Add(NameStrings.MILStd_150kHz, m_milStd150k);
                m_milStd150k.CallbackDelegate = new ImmediateActionDelegate(DoMILStd_150kHz);
            }

            m_milStd30M = m_data[NameStrings.MILStd_30MHz] as ImmediateAction;
            if (m_milStd30M == null)
            {
                m_milStd30M = new ImmediateAction();
                m_data.Add(NameStrings.MILStd_30MHz, m_milStd30M);
                m_milStd30M.CallbackDelegate = new ImmediateActionDelegate(DoMILStd_30MHz);
            }

            m_milStd1G = m_data[NameStrings.MILStd_1GHz] as ImmediateAction;
            if (m_milStd1G == null)
            {
                m_milStd1G = new ImmediateAction();
                m_data.Add(NameStrings.MILStd_1GHz, m_milStd1G);
                m_milStd1G.CallbackDelegate = new ImmediateActionDelegate(DoMILStd_1GHz);
            }

            m_milStdMore1G = m_data[NameStrings.MILStd_More1GHz] as ImmediateAction;
            if (m_milStdMore1G == null)
            {
                m_milStdMore1G = new ImmediateAction();
                m_data.Add(NameStrings.MILStd_More1GHz, m_milStdMore1G);
                m_milStdMore1G.CallbackDelegate = new ImmediateActionDelegate(DoMILStd_More1GHz);
            }

            // Runs last so that the cached references come from the same dictionary the actions
            // were registered in.
            CreateDataObjects();
        }

        #endregion

        #region Scpi Connect

        /// <summary>
        /// Hooks the PRESet subcommand onto the range node. For example, FSC:RANG2:PRES CISPRB ends
        /// up calling DoCisprPresets(2, CISPRB).
        /// </summary>
        public void ConnectScpi(Ccl.Api.UI.Scpi.ScpiTree tree)
        {
            ScpiNode range = tree.FindNode("[:SENSe]:FSCan:RANGe");

            // Make an instance of the numeric suffix
            // this is what sets the selected range parameter.  
            NumericSuffixDataElement rangeSuffix = range.NumericSuffix;

            // CISPRA is only the initial value of the element. The enumerated SCPI parameter
            // overwrites it on each command.
            EnumDataElement bandElement = new EnumDataElement(RangePreset.CISPRA);

            // Single command with two parameters
            var action = new Ccl.Api.UI.UIAdapters.CommandUIAction(
                new Delegate_int_enum(DoCisprPresets),
                null,                                       // no queryUI
                new IScpiSetting[] { rangeSuffix, bandElement });

            // This command has one enumerated parameter
            var command = new ScpiCommand(
                new ScpiParameter[] { new EnumParameter(bandElement) },
                action);

            // No query handler is passed, so PRESet can only be set and not queried.
            range.AddChild("PRESet", command, null);
        }

        #endregion

        #region Private/Protected

        /// <summary>
        /// Caches the references once. The Do methods then write straight into these objects
        /// instead of looking them up on every call.
        /// </summary>
        private void CreateDataObjects()
        {
            m_rangeStart = m_data.SafeGet<IFrequencyParameterArray>(NameStrings.RangeStartFreq);
            m_rangeStop = m_data.SafeGet<IFrequencyParameterArray>(NameStrings.RangeStopFreq);
            m_startFreqMode = m_data.SafeGet<IBooleanParameter>(NameStrings.StartFrequencyState);
            m_stopFreqMode = m_data.SafeGet<IBooleanParameter>(NameStrings.StopFrequencyState);

            m_rangeRbwMode = m_data.SafeGet<IBooleanParameterArray>(NameStrings.RangeRBWMode);
            m_rangeRbw = m_data.SafeGet<IFrequencyParameterArray>(NameStrings.RangeRBW);

            m_rangeStepMode = m_data.SafeGet<IBooleanParameterArray>(NameStrings.RangeStepMode);
            m_rangeStep = m_data.SafeGet<IFrequencyParameterArray>(NameStrings.RangeStep);

            m_rangeMeasTime = m_data.SafeGet<ITimeParameterArray>(NameStrings.RangeMeasTime);
            m_rangePointPerRBW = m_data.SafeGet<IIntParameterArray>(NameStrings.RangePPRBW);

            m_selectedRange = m_data.SafeGet<IIntParameter>(NameStrings.SelectedRange);
            m_emcStandard = m_data.SafeGet<IEnumParameter>(BriroDor.Names.EmcStandard);
            // The platform table supplies StopDefaultNominal, which the CISPR E and MIL above-1
            // GHz presets use as the upper frequency limit.
            platformDB = m_data.SafeGet<Hashtable>("PlatformDatabase");
        }

        // SCPI entry point for invoking Cispr Presets
        public void DoCisprPresets(int range, RangePreset band)
        {
            // These run-state flags and the sequence settings are read fresh from the dictionary
            // on each call because they change while measurements run.
            IBooleanParameter isScanStopped = m_data[NameStrings.IsScanStopped] as IBooleanParameter;
            IBooleanParameter isFMStopped = m_data[NameStrings.IsFMStopped] as IBooleanParameter;
            IBooleanParameter isRemeasStopped = m_data[NameStrings.IsRemeasStopped] as IBooleanParameter;

            IIntParameter rangeNumberStateOn = m_data[NameStrings.RangeNumberStateOn] as IIntParameter;
            IEnumParameter scanSequence = m_data[NameStrings.ScanSequence] as IEnumParameter;
            // The preset is blocked if any one of the scan, remeasure or FM steps has not stopped.
            if (!isScanStopped.Value || !isRemeasStopped.Value || !isFMStopped.Value)
            {
                // The single exception is an End_Stop sequence with exactly one range turned on
                // while only the scan is active. In that case the preset is still applied.
                if ((ScanSequence)scanSequence.Value == ScanSequence.End_Stop && rangeNumberStateOn.Value == 1 && !isScanStopped.Value)
                {
                    CisprPresets(range, band);
                }

                else if ((ScanSequence)scanSequence.Value == ScanSequence.End_Stop && rangeNumberStateOn.Value > 1 && !isScanStopped.Value)
                {
                    // Multiple ranges are being scanned - post message error
                    ISAResourceManagerFactory resourceManagerFactory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
                    // The error text comes from the EMIReceiver resource set by key and is posted
                    // as a settings conflict. No range values are changed.
                    ISAResourceManager resourceManager = resourceManagerFactory.GetResourceManager("EMIReceiver");
                    IMessageService ms = InstrumentServiceProvider.GetService<IMessageService>();
                    ms.PostErrorMsg(ScpiStatusNumber.SettingsConflict, resourceManager.GetMessage("EMIReceiver.MultipleRangeScanning"));
                    return;
                }
                else
                {
                    // Measurement is running - post message error
                    ISAResourceManagerFactory resourceManagerFactory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
                    // This case covers a remeasure or FM step that is running, or a scan in any
                    // other sequence. The preset is rejected with a settings-conflict error.
                    ISAResourceManager resourceManager = resourceManagerFactory.GetResourceManager("EMIReceiver");
                    IMessageService ms = InstrumentServiceProvider.GetService<IMessageService>();
                    ms.PostErrorMsg(ScpiStatusNumber.SettingsConflict, resourceManager.GetMessage("EMIReceiver.MeasurementRunning"));
                    return;

                }
            }
            else
            {
                // Nothing is running, so the preset is applied directly.
                CisprPresets(range, band);
            }
        }


        // Set Cispr Preset 
        private void CisprPresets(int range, RangePreset band)
        {
            // The range has to be stored before dispatch because every Do method derives its array
            // index from m_selectedRange. The new selection stays in place afterwards, even if the
            // band matches no case below.
            m_selectedRange.Value = range;

            // A band value not listed here changes only the selected range.
            switch (band)
            {
                case RangePreset.CISPRA:
                    DoCisprA();
                    break;
                case RangePreset.CISPRB:
                    DoCisprB();
                    break;
                case RangePreset.CISPRC:
                    DoCisprC();
                    break;
                case RangePreset.CISPRD:
                    DoCisprD();
                    break;
                case RangePreset.CISPRCD:
                    DoCisprCD();
                    break;
                case RangePreset.CISPRE:
                    DoCisprE();
                    break;
                case RangePreset.MIL1K:
                    DoMILStd_1kHz();
                    break;
                case RangePreset.MIL10K:
                    DoMILStd_10kHz();
                    break;
                case RangePreset.MIL150K:
                    DoMILStd_150kHz();
                    break;
                case RangePreset.MIL30M:
                    DoMILStd_30MHz();
                    break;
                case RangePreset.MIL1G:
                    DoMILStd_1GHz();
                    break;
                case RangePreset.MILGT1G:
                    DoMILStd_More1GHz();
                    break;
            }
        }


        /// <summary>
        /// The unit is applied only if that enum member is currently enabled. Otherwise the Y-axis
        /// unit is left as it was.
        /// </summary>
        private void SetYAxisUnit(AntennaAmplitudeUnit unit)
        {
            var yunit = m_data.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");
            if (yunit.GetEnumMemberInfo(unit).Enabled == true)
            {
                yunit.Value = unit;
            }
        }

        // Set Range to CISPR A
        public void DoCisprA()
        {
            // Selected ranges are 1-based and the arrays are 0-based, so range 1 writes slot 0.
            int arrayIdx = m_selectedRange.Value - 1;

            m_rangeStart[arrayIdx].Value = 9000.0;
            m_rangeStop[arrayIdx].Value = 150000.0;
            m_rangePointPerRBW[arrayIdx].Value = 2;
            m_rangeRbw[arrayIdx].Value = 200.0;
            m_rangeRbwMode[arrayIdx].Value = true;
            // The step spreads the span over a fixed count: (150000 - 9000) / 1410 = 100 Hz.
            m_rangeStep[arrayIdx].Value = (m_rangeStop[arrayIdx].Value - m_rangeStart[arrayIdx].Value) / 1410.0;
            m_rangeStepMode[arrayIdx].Value = true;

            m_emcStandard.Value = EmcStandard.CISPR;
            SetYAxisUnit(AntennaAmplitudeUnit.dBuVAvrm);
            m_wasRangePreset.Value = true;

            // The start and stop mode flags are set true by every preset.
            m_startFreqMode.Value = true;
            m_stopFreqMode.Value = true;
        }


        // Set Range to CISPR B
        public void DoCisprB()
        {
            int arrayIdx = m_selectedRange.Value - 1;

            m_rangeStart[arrayIdx].Value = 150000.0;
            m_rangeStop[arrayIdx].Value = 30000000.0;
            m_rangePointPerRBW[arrayIdx].Value = 2;
            m_rangeRbw[arrayIdx].Value = 9000.0;
            m_rangeRbwMode[arrayIdx].Value = true;
            // Both operands are doubles, so the integer divisor still gives floating division:
            // 29,850,000 / 6634 ≈ 4499.5 Hz.
            m_rangeStep[arrayIdx].Value = (m_rangeStop[arrayIdx].Value - m_rangeStart[arrayIdx].Value) / 6634;
            m_rangeStepMode[arrayIdx].Value = true;

            m_emcStandard.Value = EmcStandard.CISPR;
            SetYAxisUnit(AntennaAmplitudeUnit.dBuVAvrm);
            m_wasRangePreset.Value = true;

            m_startFreqMode.Value = true;
            m_stopFreqMode.Value = true;
        }

        // Set Range to CISPR C 
        public void DoCisprC()
        {
            int arrayIdx = m_selectedRange.Value - 1;

            m_rangeStart[arrayIdx].Value = 30000000.0;
            m_rangeStop[arrayIdx].Value = 300000000.0;
            m_rangePointPerRBW[arrayIdx].Value = 2;
            m_rangeRbw[arrayIdx].Value = 120000.0;
            m_rangeRbwMode[arrayIdx].Value = true;
            // The span of 270 MHz divided by 4500 gives a 60 kHz step.
            m_rangeStep[arrayIdx].Value = (m_rangeStop[arrayIdx].Value - m_rangeStart[arrayIdx].Value) / 4500.0;
            m_rangeStepMode[arrayIdx].Value = true;

            m_emcStandard.Value = EmcStandard.CISPR;
            SetYAxisUnit(AntennaAmplitudeUnit.dBuVAvrm);
            m_wasRangePreset.Value = true;

            m_startFreqMode.Value = true;
            m_stopFreqMode.Value = true;
        }

        // Set Range to CISPR D
        public void DoCisprD()
        {
            int arrayIdx = m_selectedRange.Value - 1;

            m_rangeStart[arrayIdx].Value = 300000000.0;
            m_rangeStop[arrayIdx].Value = 1000000000.0;
            m_rangePointPerRBW[arrayIdx].Value = 2;
            m_rangeRbw[arrayIdx].Value = 120000.0;
            // This preset writes the step mode before the step and the RBW mode last. The other
            // presets write the RBW mode first. The step works out to 700 MHz / 11666 ≈ 60003.4
            // Hz.
            m_rangeStepMode[arrayIdx].Value = true;
            m_rangeStep[arrayIdx].Value = (m_rangeStop[arrayIdx].Value - m_rangeStart[arrayIdx].Value) / 11666;
            m_rangeRbwMode[arrayIdx].Value = true;

            m_emcStandard.Value = EmcStandard.CISPR;
            SetYAxisUnit(AntennaAmplitudeUnit.dBuVAvrm);
            m_wasRangePreset.Value = true;

            m_startFreqMode.Value = true;
            m_stopFreqMode.Value = true;
        }

        // Set Range to CISPR CD
        public void DoCisprCD()
        {
            int arrayIdx = m_selectedRange.Value - 1;

            m_rangeStart[arrayIdx].Value = 30000000.0;
            m_rangeStop[arrayIdx].Value = 1000000000.0;
            m_rangePointPerRBW[arrayIdx].Value = 2;
            m_rangeRbw[arrayIdx].Value = 120000.0;
            m_rangeRbwMode[arrayIdx].Value = true;
            // Covers C and D together: 970 MHz / 16166 ≈ 60002.5 Hz.
            m_rangeStep[arrayIdx].Value = (m_rangeStop[arrayIdx].Value - m_rangeStart[arrayIdx].Value) / 16166;
            m_rangeStepMode[arrayIdx].Value = true;

            m_emcStandard.Value = EmcStandard.CISPR;
            SetYAxisUnit(AntennaAmplitudeUnit.dBuVAvrm);
            m_wasRangePreset.Value = true;

            m_startFreqMode.Value = true;
            m_stopFreqMode.Value = true;
        }

        // Set Range to CISPR E
        public void DoCisprE()
        {
            int arrayIdx = m_selectedRange.Value - 1;
            // The unboxing cast requires the platform table to hold a boxed double under
            // StopDefaultNominal.
            double maxFreqNom = (double)platformDB["StopDefaultNominal"];

            m_rangeStart[arrayIdx].Value = 1000000000.0;
            // Stop is capped at 18 GHz or the platform's nominal maximum, whichever is lower. For
            // example, a maximum of 8.4 GHz gives a stop of 8.4 GHz.
            m_rangeStop[arrayIdx].Value = Math.Min(18000000000.0, maxFreqNom);
            m_rangePointPerRBW[arrayIdx].Value = 2;
            m_rangeRbw[arrayIdx].Value = 1000000.0;
            m_rangeRbwMode[arrayIdx].Value = true;
            // The sweep-point count comes from the platform maximum rather than from a fixed
            // divisor.
            int defSweepPoint = EmiUtilities.GetCisprEorMILStd_More1GHzDefaultSweepPoint(maxFreqNom);
            // The divisor is points minus one, so both ends count as points. For example, 17001
            // points over 1 to 18 GHz would give a step of 17 GHz / 17000 = 1 MHz.
            m_rangeStep[arrayIdx].Value = (m_rangeStop[arrayIdx].Value - m_rangeStart[arrayIdx].Value) / (defSweepPoint - 1.0);
            m_rangeStepMode[arrayIdx].Value = true;

            // The CISPR presets leave the range measurement time as it was. Only the MIL presets
            // set it.
            m_emcStandard.Value = EmcStandard.CISPR;
            SetYAxisUnit(AntennaAmplitudeUnit.dBuVAvrm);
            m_wasRangePreset.Value = true;

            m_startFreqMode.Value = true;
            m_stopFreqMode.Value = true;
        }

        // Set Range to MIL-Std 1k
        public void DoMILStd_1kHz()
        {
            int arrayIdx = m_selectedRange.Value - 1;

            // Frequencies are in Hz, so this band runs from 30 Hz to 1 kHz. The step is 970 / 194
            // = 5 Hz.
            m_rangeStart[arrayIdx].Value = 30.0;
            m_rangeStop[arrayIdx].Value = 1000.0;
            m_rangePointPerRBW[arrayIdx].Value = 2;
            m_rangeRbw[arrayIdx].Value = 10.0;
            m_rangeRbwMode[arrayIdx].Value = true;
            m_rangeStep[arrayIdx].Value = (m_rangeStop[arrayIdx].Value - m_rangeStart[arrayIdx].Value) / 194;
            m_rangeStepMode[arrayIdx].Value = true;
            // Measurement time is in seconds. This lowest band uses 0.15 s, and the other MIL
            // presets use 0.015 s.
            m_rangeMeasTime[arrayIdx].Value = 0.15;

            m_emcStandard.Value = EmcStandard.MIL;
            SetYAxisUnit(AntennaAmplitudeUnit.dBuVAvrm);
            m_wasRangePreset.Value = true;

            m_startFreqMode.Value = true;
            m_stopFreqMode.Value = true;
        }

        // Set Range to MIL-Std-10kHz
        public void DoMILStd_10kHz()
        {
            int arrayIdx = m_selectedRange.Value - 1;

            m_rangeStart[arrayIdx].Value = 1000.0;
            m_rangeStop[arrayIdx].Value = 10000.0;
            m_rangePointPerRBW[arrayIdx].Value = 2;
            m_rangeRbw[arrayIdx].Value = 100.0;
            m_rangeRbwMode[arrayIdx].Value = true;
            // The span is 9000 Hz and 9000 / 180 gives a 50 Hz step.
            m_rangeStep[arrayIdx].Value = (m_rangeStop[arrayIdx].Value - m_rangeStart[arrayIdx].Value) / 180;
            m_rangeStepMode[arrayIdx].Value = true;
            m_rangeMeasTime[arrayIdx].Value = 0.015;
            
            m_emcStandard.Value = EmcStandard.MIL;
            SetYAxisUnit(AntennaAmplitudeUnit.dBuVAvrm);
            m_wasRangePreset.Value = true;

            m_startFreqMode.Value = true;
            m_stopFreqMode.Value = true;
        }

        // Set Range to MIL-Std-150k
        public void DoMILStd_150kHz()
        {
            int arrayIdx = m_selectedRange.Value - 1;

            m_rangeStart[arrayIdx].Value = 10000.0;
            m_rangeStop[arrayIdx].Value = 150000.0;
            m_rangePointPerRBW[arrayIdx].Value = 2;
            m_rangeRbw[arrayIdx].Value = 1000.0;
            m_rangeRbwMode[arrayIdx].Value = true;
            // The span is 140000 Hz and 140000 / 280 gives a 500 Hz step.
            m_rangeStep[arrayIdx].Value = (m_rangeStop[arrayIdx].Value - m_rangeStart[arrayIdx].Value) / 280;
            m_rangeStepMode[arrayIdx].Value = true;
            m_rangeMeasTime[arrayIdx].Value = 0.015;

            m_emcStandard.Value = EmcStandard.MIL;
            SetYAxisUnit(AntennaAmplitudeUnit.dBuVAvrm);
            m_wasRangePreset.Value = true;

            m_startFreqMode.Value = true;
            m_stopFreqMode.Value = true;
        }

        // Set Range to MIL-Std 30M
        public void DoMILStd_30MHz()
        {
            int arrayIdx = m_selectedRange.Value - 1;

            m_rangeStart[arrayIdx].Value = 150000.0;
            m_rangeStop[arrayIdx].Value = 30000000.0;
            m_rangePointPerRBW[arrayIdx].Value = 2;
            m_rangeRbw[arrayIdx].Value = 10000.0;
            m_rangeRbwMode[arrayIdx].Value = true;
            // The span of 29,850,000 Hz divided by 5970 gives a 5 kHz step.
            m_rangeStep[arrayIdx].Value = (m_rangeStop[arrayIdx].Value - m_rangeStart[arrayIdx].Value) / 5970;
            m_rangeStepMode[arrayIdx].Value = true;
            m_rangeMeasTime[arrayIdx].Value = 0.015;

            m_emcStandard.Value = EmcStandard.MIL;
            SetYAxisUnit(AntennaAmplitudeUnit.dBuVAvrm);
            m_wasRangePreset.Value = true;

            m_startFreqMode.Value = true;
            m_stopFreqMode.Value = true;
        }

        // Set Range to MIL-Std-1GHz
        public void DoMILStd_1GHz()
        {
            int arrayIdx = m_selectedRange.Value - 1;

            m_rangeStart[arrayIdx].Value = 30000000.0;
            m_rangeStop[arrayIdx].Value = 1000000000.0;
            m_rangePointPerRBW[arrayIdx].Value = 2;
            m_rangeRbw[arrayIdx].Value = 100000.0;
            m_rangeRbwMode[arrayIdx].Value = true;
            // The span of 970 MHz divided by 19400 gives a 50 kHz step.
            m_rangeStep[arrayIdx].Value = (m_rangeStop[arrayIdx].Value - m_rangeStart[arrayIdx].Value) / 19400;
            m_rangeStepMode[arrayIdx].Value = true;
            m_rangeMeasTime[arrayIdx].Value = 0.015;

            m_emcStandard.Value = EmcStandard.MIL;
            SetYAxisUnit(AntennaAmplitudeUnit.dBuVAvrm);
            m_wasRangePreset.Value = true;

            m_startFreqMode.Value = true;
            m_stopFreqMode.Value = true;
        }

        // Set Range to MIL-Std-Greater than 1Ghz
        public void DoMILStd_More1GHz()
        {
            int arrayIdx = m_selectedRange.Value - 1;
            // The frequencies and step match CISPR E. This preset differs by setting the
            // measurement time and the MIL standard.
            double maxFreqNom = (double)platformDB["StopDefaultNominal"];

            m_rangeStart[arrayIdx].Value = 1000000000.0;
            m_rangeStop[arrayIdx].Value = Math.Min(18000000000.0, maxFreqNom);
            m_rangePointPerRBW[arrayIdx].Value = 2;
            m_rangeRbw[arrayIdx].Value = 1000000.0;
            m_rangeRbwMode[arrayIdx].Value = true;
            int defSweepPoint = EmiUtilities.GetCisprEorMILStd_More1GHzDefaultSweepPoint(maxFreqNom);
            m_rangeStep[arrayIdx].Value = (m_rangeStop[arrayIdx].Value - m_rangeStart[arrayIdx].Value) / (defSweepPoint - 1.0);
            m_rangeStepMode[arrayIdx].Value = true;
            m_rangeMeasTime[arrayIdx].Value = 0.015;

            m_emcStandard.Value = EmcStandard.MIL;
            SetYAxisUnit(AntennaAmplitudeUnit.dBuVAvrm);
            m_wasRangePreset.Value = true;

            m_startFreqMode.Value = true;
            m_stopFreqMode.Value = true;
        }

        #endregion

        #region Member Variables

        /// <summary>
        /// These hold the dictionary-shared action instances that the constructor finds or creates,
        /// one for each preset key.
        /// </summary>
        private ImmediateAction m_cisprA = null;

        private ImmediateAction m_cisprB = null;

        private ImmediateAction m_cisprC = null;

        private ImmediateAction m_cisprD = null;

        private ImmediateAction m_cisprCD = null;

        private ImmediateAction m_cisprE = null;

        private ImmediateAction m_milStd1k = null;

        private ImmediateAction m_milStd10k = null;

        private ImmediateAction m_milStd150k = null;

        private ImmediateAction m_milStd30M = null;

        private ImmediateAction m_milStd1G = null;

        private ImmediateAction m_milStdMore1G = null;

        /// <summary>
        /// This is the shared dictionary that supplies every parameter and action used by this
        /// class.
        /// </summary>
        private IDataDictionary m_data;

        /// <summary>
        /// Each parameter array has one element per scan range and is indexed by the selected range
        /// minus one.
        /// </summary>
        private IFrequencyParameterArray m_rangeStart;

        private IFrequencyParameterArray m_rangeStop;

        private IBooleanParameterArray m_rangeRbwMode;

        private IFrequencyParameterArray m_rangeRbw;

        private IBooleanParameterArray m_rangeStepMode;

        private IFrequencyParameterArray m_rangeStep;
        
        private ITimeParameterArray m_rangeMeasTime;

        private IIntParameterArray m_rangePointPerRBW;

        /// <summary>
        /// This is 1-based. CisprPresets writes it before any Do method reads it.
        /// </summary>
        private IIntParameter m_selectedRange;

        private IEnumParameter m_emcStandard;

        /// <summary>
        /// The platform table is read by key and cast on each use by the above-1 GHz presets.
        /// </summary>
        private Hashtable platformDB;

        /// <summary>
        /// This is the state-saved flag that records that a range preset has been applied.
        /// </summary>
        private IBooleanParameter m_wasRangePreset;

        private IBooleanParameter m_startFreqMode;

        private IBooleanParameter m_stopFreqMode;

        /// <summary>
        /// The callback signature for the ImmediateAction entries: no arguments, so each Do method
        /// reads its target range from m_selectedRange.
        /// </summary>
        public delegate void ImmediateActionDelegate();

        /// <summary>
        /// The SCPI handler signature takes the numeric suffix as the range and the enumerated
        /// parameter as the band.
        /// </summary>
        public delegate void Delegate_int_enum(int range, RangePreset band);

        #endregion
    }
}
