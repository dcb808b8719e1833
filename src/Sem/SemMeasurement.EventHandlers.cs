/*
 * Builds the SCPI nodes that read and write per-offset sweep-type and boolean arrays, and handles
 * the measurement's reactions to parameter events: auto-couple, the uncal status bit,
 * abort-and-restart triggers and keeping the two view-selection parameters in step. During state
 * recall it edits the saved Hashtable before the base class applies it. For a BTS-only device
 * recalling an MS state, it copies MS values into the BTS slots, and it presets or resets keys
 * that the saved state may lack. It also picks a radio-standard preset table from the measurement
 * mode, radio standard and bandwidth profile, and applies it inside a deferred
 * dependency-resolution batch.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI.UIAdapters;
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog;
using BriroDor.Application.ResourceCatalog.files.Common;
using BriroDor.InstConfiguration;
using BriroDor.InstInterfaces;
using BriroDor.Instrument.Shared;
using BriroDor.MacUtilities;
using BriroDor.Types;
using BriroDor.Vsa.Assets;
using BriroDor.Vsa.LTE.UI.ObjectModel;
using EnumParameter = Keysight.Ccl.Api.UI.Scpi.EnumParameter;
using ListParameter = Keysight.Ccl.Api.UI.Scpi.ListParameter;

namespace BriroDor.Measurements.Sem
{
    public partial class SemMeasurement : MeasurementBase
    {
        /// <summary>
        /// Builds a node whose command takes an ASCII list of SemSweepType values; block input is
        /// off. The command delegate gets the numeric suffix and the parsed list. The query
        /// delegate gets only the suffix and fills the same list, which is then formatted through
        /// the same list parameter. The one-element array and the Swept element serve as the list's
        /// template, not as stored data.
        /// </summary>
        private ScpiNode CreateSweepTypeEnumArrayScpiNode(string nodeName, string nameStringBts, string nameStringMs, NumericSuffixDataElement numericSuffix)
        {
            var delegates = new EnumParameterArrayWithNumericSufficsScpiDelegates<SemSweepType>(DataDictionary, nameStringBts, nameStringMs);
            ListDataElement list = new ListDataElement(new SemSweepType[1]);
            EnumDataElement e_setting = new EnumDataElement((Enum)SemSweepType.Swept);
            EnumParameter parameter = new EnumParameter(e_setting);
            ListParameter lp = new ListParameter(list);
            lp.EnableAsciiListInput = true;
            lp.EnableBlockInput = false;
            lp.InputParameter = parameter;
            lp.OutputFormat = 0;
            lp.OutputParameter = parameter;

            // The settings order, suffix first and then list, is the order in which the command
            // delegate receives them.
            CommandUIAction cua = new CommandUIAction(delegates.CommandDelegate, null, new IScpiSetting[] { numericSuffix, list });

            ScpiCommand sc = new ScpiCommand(new ScpiParameter[] { lp }, cua);

            // The list is passed as the query's result target, so the query writes into it and the
            // shared ListParameter formats it for output.
            QueryUIAction qua = new QueryUIAction(delegates.QueryDelegate, list, new IScpiSetting[] { numericSuffix });

            ScpiQuery sq = new ScpiQuery(null, qua, new ScpiParameter[] { lp });
            return new ScpiNode(nodeName, sc, sq);
        }

        /// <summary>
        /// Same shape as the sweep-type node, but the list items are parsed and formatted as
        /// booleans through a BoolParameter built on a true-valued template.
        /// </summary>
        private ScpiNode CreateBoolArrayScpiNode(string nodeName, string nameStringBts, string nameStringMs, NumericSuffixDataElement numericSuffix)
        {
            var delegates = new BoolParameterArrayWithNumericSufficsScpiDelegates(DataDictionary, nameStringBts, nameStringMs);
            ListDataElement list = new ListDataElement(new bool[] { true });
            BooleanDataElement e_setting = new BooleanDataElement(true);
            BoolParameter parameter = new BoolParameter(e_setting);
            ListParameter lp = new ListParameter(list);
            lp.EnableAsciiListInput = true;
            lp.EnableBlockInput = false;
            lp.InputParameter = parameter;
            lp.OutputFormat = 0;
            lp.OutputParameter = parameter;

            CommandUIAction cua = new CommandUIAction(delegates.CommandDelegate, null, new IScpiSetting[] { numericSuffix, list });

            ScpiCommand sc = new ScpiCommand(new ScpiParameter[] { lp }, cua);

            QueryUIAction qua = new QueryUIAction(delegates.QueryDelegate, list, new IScpiSetting[] { numericSuffix });

            ScpiQuery sq = new ScpiQuery(null, qua, new ScpiParameter[] { lp });
            return new ScpiNode(nodeName, sc, sq);
        }

        #region IMeasurement Members

        /// <summary>
        /// This function will check to see if measurement is in an uncalibrated state and set the status bit
        /// </summary>
        public override void CheckMeasUncal()
        {
            // Mirrors the uncal flag into the questionable-integrity status register: the bit is
            // set while the flag is true and cleared otherwise.
            if (m_MeasUncalState.Value)
            {
                m_messageService.SetStatusBit(StatusQuestionableIntegrityUncal.MeasUncal);
            }
            else
            {
                m_messageService.ClearStatusBit(StatusQuestionableIntegrityUncal.MeasUncal);
            }
        }

        public override void DoAutoCouple(CoupleType option)
        {
            // Auto mode is chosen only when option equals the zero value of CoupleType; any other
            // value turns every coupling listed below off.
            bool isAuto = option == default(CoupleType);

            // The writes below run between DeferResolve and Resolve, so they form one batch before
            // dependencies are resolved, rather than resolving after each flag.
            DependencyResolver.DeferResolve();
            DataDictionary.SafeGet<IBooleanParameter>("Center Frequency Step State").Value = isAuto;

            m_ChannelDetectorState.Value = isAuto;
            foreach (IBooleanParameter item in m_ChanSweepTimeAuto)
            {
                item.Value = isAuto;
            }
            foreach (IBooleanParameter item in m_ChanResBWAuto)
            {
                item.Value = isAuto;
            }
            foreach (IBooleanParameter item in m_ChanVideoBWAuto)
            {
                item.Value = isAuto;
            }
            foreach (IBooleanParameter item in m_ChanVbwRbwRatioAuto)
            {
                item.Value = isAuto;
            }
            // Power-reference auto is a single parameter, unlike the per-channel and per-offset
            // arrays around it.
            m_ChanPwrRefAuto.Value = isAuto;

            // Each offset coupling has separate BTS and MS arrays, and both are set, so the choice
            // holds whichever radio device is active afterwards.
            foreach (IBooleanParameter item in m_OffsetSweepTimeAutoArrayBTS)
            {
                item.Value = isAuto;
            }
            foreach (IBooleanParameter item in m_OffsetSweepTimeAutoArrayMS)
            {
                item.Value = isAuto;
            }
            foreach (IBooleanParameter item in m_OffsetResolutionBWAutoArrayBTS)
            {
                item.Value = isAuto;
            }
            foreach (IBooleanParameter item in m_OffsetResolutionBWAutoArrayMS)
            {
                item.Value = isAuto;
            }
            foreach (IBooleanParameter item in m_OffsetVideoBWAutoArrayBTS)
            {
                item.Value = isAuto;
            }
            foreach (IBooleanParameter item in m_OffsetVideoBWAutoArrayMS)
            {
                item.Value = isAuto;
            }
            foreach (IBooleanParameter item in m_OffsetVbwRbwRatioAutoArrayBTS)
            {
                item.Value = isAuto;
            }
            foreach (IBooleanParameter item in m_OffsetVbwRbwRatioAutoArrayMS)
            {
                item.Value = isAuto;
            }
            DependencyResolver.Resolve();

            // Runs after Resolve, so the advisory message or the cleared message line follows the
            // settled parameter state.
            if (m_messageService != null)
            {
                if (isAuto)
                {
                    m_messageService.PostAdvisoryMsg(ApplicationResourceHelper.GetMessage(CommonResources.AutoCoupleOn));
                }
                else
                {
                    m_messageService.ClearMsgLine();
                }
            }
        }

        private void OnMacCompleted(object source, EventArgs args)
        {
            // Called when the MAC completes, this reports a Completed event to the measurement
            // control.
            SignalMeasControlEv(MeasControlEv.Completed);
        }

        private void optAttenMinClip_DataTouched(object sender, EventArgs e)
        {
            // Touching the minimum-clip option forces automatic attenuation on before the restart,
            // so the restarted measurement already sees the enforced state.
            m_EnforceAutoAtten.Value = true;
            AbortAndRestart(true);
        }

        private void PowerReference_ValueChanged(object sender, EventArgs e)
        {
            // A new power-reference value only matters when it is entered manually, so the
            // measurement restarts only while auto is off.
            if (!m_ChanPwrRefAuto.Value)
            {
                AbortAndRestart();
            }
        }

        private void PowerReferenceState_ValueChanged(object sender, EventArgs e)
        {
            // The state handler restarts only once auto is on, when the reference starts being
            // derived automatically.
            if (m_ChanPwrRefAuto.Value)
            {
                AbortAndRestart();
            }
        }
        protected virtual void m_ViewSelection_ValueChanged(object sender, EventArgs e)
        {
            // Keeps the numeric view index in step with the view enum: AbsPwrFreq maps to 1,
            // RelPwrFreq to 2 and IntegPwr to 3. Other enum values leave the index unchanged.
            switch ((ViewSelectionEnum)m_ViewSelection.Value)
            {
                case ViewSelectionEnum.AbsPwrFreq:
                    m_ViewNumSelection.Value = 1;
                    break;

                case ViewSelectionEnum.RelPwrFreq:
                    m_ViewNumSelection.Value = 2;
                    break;

                case ViewSelectionEnum.IntegPwr:
                    m_ViewNumSelection.Value = 3;
                    break;
            }
        }

        protected virtual void m_ViewNumSelection_ValueChanged(object sender, EventArgs e)
        {
            // The reverse mapping of the handler above: 2 sets RelPwrFreq. Values outside 1 to 3
            // leave the enum unchanged.
            switch (m_ViewNumSelection.Value)
            {
                case 1:
                    m_ViewSelection.Value = ViewSelectionEnum.AbsPwrFreq;
                    break;

                case 2:
                    m_ViewSelection.Value = ViewSelectionEnum.RelPwrFreq;
                    break;

                case 3:
                    m_ViewSelection.Value = ViewSelectionEnum.IntegPwr;
                    break;
            }
        }

        protected void DoAbortAndRestart(Object sender, EventArgs e)
        {
            // Adapts AbortAndRestart to the EventHandler signature so it can be subscribed
            // directly to parameter events.
            AbortAndRestart();
        }

        /// <summary>
        /// Recalls data from the dictionary save registers.
        /// </summary>
        /// <param name="data">List with the settings to be applied</param>
        public override void RecallingState(Hashtable data)
        {
            // The YRefValue limits are widened to ±2000 only when a reference level offset exists
            // in the dictionary, and before the base class applies the recalled reference level.
            if (DataDictionary.Contains("ReferenceLevelOffset"))
            {
                // Alter the ref level limits to those pertinent to SEM.
                IAmplitudeParameter refLevel =
                DataDictionary.SafeGet<IAmplitudeParameter>("YRefValue");
                refLevel.MaxValue = 2000;
                refLevel.MinValue = -2000;
            }

            // Dynamic limits are reset before the recalled values are applied, so the values are
            // checked against fresh limits.
            ResetDynamicLimits();

            // A BTS-only device cannot use MS values directly, so a state saved with Radio Device
            // set to MS has its MS data copied into the BTS entries before it is applied.
            if (IsRadioDeviceBtsOnly)
            {
                if (data.Contains("Radio Device"))
                {
                    if ((RadioDevice)data["Radio Device"] == RadioDevice.MS)
                    {
                        // Channel settings are arrays with BTS at index 0 and MS at index 1, so
                        // these single-key calls copy element 1 into element 0.
                        CopyMsToBts(data, "ChanIntegBW");
                        CopyMsToBts(data, "ChanSpan");
                        CopyMsToBts(data, "ChanSweepTime");
                        CopyMsToBts(data, "ChanSweepTimeAuto");
                        CopyMsToBts(data, "ChanResBW");
                        CopyMsToBts(data, "ChanResBWAuto");
                        CopyMsToBts(data, "ChanVideoBW");
                        CopyMsToBts(data, "ChanVideoBWAuto");
                        CopyMsToBts(data, "ChanVbwRbwRatio");
                        CopyMsToBts(data, "ChanVbwRbwRatioAuto");
                        // - offset
                        CopyMsToBts(data, "OffsetFreqDefineArray");
                        // Offset settings keep BTS and MS in separate keys, so the whole MS array
                        // is copied into the BTS array.
                        CopyMsToBts(data, "OffsetStateMS", "OffsetStateBTS");
                        CopyMsToBts(data, "OffsetStartFrequencyMS", "OffsetStartFrequencyBTS");
                        CopyMsToBts(data, "OffsetStopFrequencyMS", "OffsetStopFrequencyBTS");
                        CopyMsToBts(data, "OffsetRelativeAttenuationMS", "OffsetRelativeAttenuationBTS");
                        CopyMsToBts(data, "OffsetSideMS", "OffsetSideBTS");
                        // - offset sweeptime
                        CopyMsToBts(data, "OffsetSweepTimeAutoMS", "OffsetSweepTimeAutoBTS");
                        // "OffsetSweepTypeAutoMS" and "OffsetSweepTypeAutoBTS" are removed
                        // - offset resolution BW
                        CopyMsToBts(data, "OffsetResolutionBWMS", "OffsetResolutionBWBTS");
                        CopyMsToBts(data, "OffsetResolutionBWAutoMS", "OffsetResolutionBWAutoBTS");
                        // - offset measurement BW
                        CopyMsToBts(data, "OffsetMeasBWMS", "OffsetMeasBWBTS");
                        CopyMsToBts(data, "OffsetSweepTimeMS", "OffsetSweepTimeBTS");
                        // - offset video BW
                        CopyMsToBts(data, "OffsetVideoBWMS", "OffsetVideoBWBTS");
                        CopyMsToBts(data, "OffsetVideoBWAutoMS", "OffsetVideoBWAutoBTS");
                        // - offset VBW/RBW
                        CopyMsToBts(data, "OffsetVbwRbwRatioMS", "OffsetVbwRbwRatioBTS");
                        CopyMsToBts(data, "OffsetVbwRbwRatioAutoMS", "OffsetVbwRbwRatioAutoBTS");
                        // - offset limit
                        CopyMsToBts(data, "OffsetLimitAbsStartMS", "OffsetLimitAbsStartBTS");
                        CopyMsToBts(data, "OffsetLimitAbsStopMS", "OffsetLimitAbsStopBTS");
                        CopyMsToBts(data, "OffsetLimitAbsStopAutoMS", "OffsetLimitAbsStopAutoBTS");
                        CopyMsToBts(data, "OffsetLimitRelStartMS", "OffsetLimitRelStartBTS");
                        CopyMsToBts(data, "OffsetLimitRelStopMS", "OffsetLimitRelStopBTS");
                        CopyMsToBts(data, "OffsetLimitRelStopAutoMS", "OffsetLimitRelStopAutoBTS");
                        CopyMsToBts(data, "OffsetLimitFailMaskMS", "OffsetLimitFailMaskBTS");
                    }
                }
            }

            // "Sweep Type", "ChanSweepTypeAuto", "OffsetSweepTypeBTS", "OffsetSweepTypeMS" are removed
            string[] removedNodeName = { "Sweep Type", "ChanSweepTypeAuto", "OffsetSweepTypeBTS", 
                                           "OffsetSweepTypeMS", "OffsetSweepTypeAutoBTS", "OffsetSweepTypeAutoMS",
                                           "SweepTypeRule"};
            // Keys in this list that the saved state does not contain are preset to defaults, so
            // no value is carried over from the state that was active before recall.
            PresetDataObjNotIncludedInKeys(data, removedNodeName);

            // Without LO sweep capability, the listed keys still in the saved state have every
            // entry whose default is disabled replaced by its default value.
            if (!_loCanSweep)
            {
                OverwriteDefaultValue(data, removedNodeName);
            }

            // Runs last, so the base class applies the Hashtable with all the edits above.
            base.RecallingState(data);
        }

        /// <summary>
        /// Overwrites slot 0 with slot 1 of the saved array in place; for example, {a, b} becomes
        /// {a, b → b, b}. A missing key or an array of one element leaves data unchanged.
        /// </summary>
        private void CopyMsToBts(Hashtable data, string keyName)
        {
            if (data.Contains(keyName))
            {
                object[] objArray = (object[])data[keyName];
                if (objArray.Length > 1)
                {
                    objArray[0] = objArray.GetValue(1);
                }
            }
        }

        /// <summary>
        /// Both keys must be present, or nothing is copied. Copying is element by element over the
        /// BTS array's length, so the MS array must be at least as long, or GetValue throws.
        /// </summary>
        private void CopyMsToBts(Hashtable data, string srcName, string dstName)
        {
            if (data.Contains(srcName) && data.Contains(dstName))
            {
                object[] msArray = (object[])data[srcName];
                object[] btsArray = (object[])data[dstName];
                for (int i = 0; i < btsArray.Length; i++)
                {
                    btsArray[i] = msArray.GetValue(i);
                }
            }
        }

        /// <summary>
        /// For each key present in data, values whose dictionary default is disabled are replaced
        /// with that default: per element for array values and as a whole entry for scalar values.
        /// Absent keys are skipped.
        /// </summary>
        private void OverwriteDefaultValue(Hashtable data, IEnumerable<string> keys)
        {
            foreach (string key in keys)
            {
                if (data.ContainsKey(key))
                {
                    if (data[key] is Array)
                    {
                        object[] objArray = (object[])data[key];
                        var parameterArray = DataDictionary.SafeGet<IParameterArray>(key);
                        // The loop is bounded by the dictionary array's Size, so the saved array
                        // must have at least that many elements.
                        for (int i = 0; i < parameterArray.Size; ++i)
                        {
                            if (parameterArray[i].DefaultEnableState == false)
                            {
                                objArray[i] = parameterArray[i].DefaultValue;
                            }
                        }
                    }
                    else
                    {
                        var data_obj = this.DataDictionary.SafeGet<IParameter>(key);
                        if (data_obj.DefaultEnableState == false)
                        {
                            data[key] = data_obj.DefaultValue;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Presets the live dictionary object for each key missing from data. It tries a parameter
        /// array first and falls back to a single parameter; a key that is neither is skipped.
        /// </summary>
        private void PresetDataObjNotIncludedInKeys(Hashtable data, IEnumerable<string> keys)
        {
            foreach (string key in keys)
            {
                if (!data.ContainsKey(key))
                {
                    IParameterArray parameterArray = DataDictionary[key] as IParameterArray;
                    if (parameterArray != null)
                    {
                        parameterArray.Preset();
                    }
                    else
                    {
                        IParameter parameter = this.DataDictionary[key] as IParameter;
                        if (parameter != null)
                        {
                            parameter.Preset();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Chooses one radio-standard preset table for the current measurement mode and applies it
        /// with true as the second argument. Unlisted modes pass a null table, and the method does
        /// nothing when no mode parameter exists.
        /// </summary>
        protected virtual void OverrideDefaultValuesForEachMode()
        {
            if (m_measMode == null)
            {
                return;
            }
            Hashtable table = null;
            switch ((MeasMode)m_measMode.Value)
            {
                case MeasMode.SAMS:
                    table = RadioStandardOnSem.RadioStdHashtableNone; break;
                case MeasMode.WCDMA:
                    table = RadioStandardOnSem.RadioStdHashtableWcdma; break;
                case MeasMode.WiMAXOFDMA:
                    table = RadioStandardOnSem.RadioStdHashtableWimaxOfdmaBw10MHz; break;
                case MeasMode.CDMA2K:
                    table = RadioStandardOnSem.RadioStdHashtableCdma2k; break;
                case MeasMode.CDMA1XEVDO:
                    table = RadioStandardOnSem.RadioStdHashtableCdma1xEVDO; break;
                case MeasMode.FDDLTEADV:
                    table = RadioStandardOnSem.GetStandardPresetTableFddLte(LteStandards.LteFddUe); break;
                // TDDLTEADV is given the same table as FDDLTEADV, built for LteFddUe.
                case MeasMode.TDDLTEADV:
                    table = RadioStandardOnSem.GetStandardPresetTableFddLte(LteStandards.LteFddUe); break;
                case MeasMode.WLAN:
                    table = RadioStandardOnSem.RadioStdHashtableWlan80211a; break;
                case MeasMode.MSR:
                    table = RadioStandardOnSem.RadioStdHashtableMSR; break;
                default:
                    break;
            }
            SetRadioStdDependentPresetValues(table, true);
        }

        /// <summary>
        /// Overrides default values when RadioStandard value is changed
        /// </summary>
        protected virtual void RadioStandard_ValueChanged(Object sender, EventArgs e)
        {
            if (m_radioStandard == null)
            {
                return;
            }

            // During recall only the channel and offset detector preset values are taken from the
            // standard's table, and the recalled values themselves are left unchanged. A null
            // table or a null entry changes nothing here.
            if (this.ParentApplication.IsStateRecalling)
            {
                // Do not change the value to be recalled.
                Hashtable radioStdHash = GetRadioStdDefaultHash();
                if (radioStdHash != null)
                {
                    object value = radioStdHash["ChannelDetector"];
                    if (value != null)
                    {
                        m_channelDetectorPresetValue.Value = value;
                    }
                    value = radioStdHash["OffsetDetector"];
                    if (value != null)
                    {
                        m_offsetDetectorPresetValue.Value = value;
                    }
                }
            }
            else
            {
                // Outside recall the full table for the new standard is applied.
                DoRadioStandard_ValueChanged();

            }
        }

        /// <summary>
        /// Resolves a preset table from the mode and, for WiMAX OFDMA, from the radio standard and
        /// its bandwidth profile. For example, Wibro with BW8_75MHz returns the same 8.75 MHz table
        /// as Ieee802_16e2005 with BW8_75MHz. The result is null for SAMS, MSR, unlisted modes,
        /// unmatched profiles and LTE modes during recall.
        /// </summary>
        private Hashtable GetRadioStdDefaultHash()
        {
            Hashtable hash = null;
            switch ((MeasMode)m_measMode.Value)
            {
                case MeasMode.SAMS:
                    hash = null; break;
                case MeasMode.WiMAXOFDMA:
                    switch ((WimaxOfdmaRadioStandard)m_radioStandard.Value)
                    {
                        case WimaxOfdmaRadioStandard.Ieee802_16e2005:
                            switch ((WimaxOfdmaPredefBW05)m_presetProfileWimaxOfdmaIeee802_16e2005.Value)
                            {
                                case WimaxOfdmaPredefBW05.BW1_25MHz:
                                    hash = RadioStandardOnSem.RadioStdHashtableWimaxOfdmaBw1_25MHz; break;
                                case WimaxOfdmaPredefBW05.BW3_5MHz:
                                    hash = RadioStandardOnSem.RadioStdHashtableWimaxOfdmaBw3_5MHz; break;
                                case WimaxOfdmaPredefBW05.BW5MHz:
                                    hash = RadioStandardOnSem.RadioStdHashtableWimaxOfdmaBw5MHz; break;
                                case WimaxOfdmaPredefBW05.BW7MHz:
                                    hash = RadioStandardOnSem.RadioStdHashtableWimaxOfdmaBw7MHz; break;
                                case WimaxOfdmaPredefBW05.BW8_75MHz:
                                    hash = RadioStandardOnSem.RadioStdHashtableWimaxOfdmaBw8_75MHz; break;
                                case WimaxOfdmaPredefBW05.BW10MHz:
                                    hash = RadioStandardOnSem.RadioStdHashtableWimaxOfdmaBw10MHz; break;
                                case WimaxOfdmaPredefBW05.BW14MHz:
                                    hash = RadioStandardOnSem.RadioStdHashtableWimaxOfdmaBw14MHz; break;
                                case WimaxOfdmaPredefBW05.BW15MHz:
                                    hash = RadioStandardOnSem.RadioStdHashtableWimaxOfdmaBw15MHz; break;
                                case WimaxOfdmaPredefBW05.BW17_5MHz:
                                    hash = RadioStandardOnSem.RadioStdHashtableWimaxOfdmaBw17_5MHz; break;
                                case WimaxOfdmaPredefBW05.BW20MHz:
                                    hash = RadioStandardOnSem.RadioStdHashtableWimaxOfdmaBw20MHz; break;
                                case WimaxOfdmaPredefBW05.BW28MHz:
                                    hash = RadioStandardOnSem.RadioStdHashtableWimaxOfdmaBw28MHz; break;
                            }   // end switch((WimaxOfdmaPredefBW05)m_presetProfileWimaxOfdmaIeee802_16e2005.Value)
                            break;
                        case WimaxOfdmaRadioStandard.Wibro:
                            switch ((WimaxOfdmaPredefWibro)m_presetProfileWimaxOfdmaWibro.Value)
                            {
                                case WimaxOfdmaPredefWibro.BW4_375MHz:
                                    hash = RadioStandardOnSem.RadioStdHashtableWimaxOfdmaBw4_375MHz; break;
                                case WimaxOfdmaPredefWibro.BW8_75MHz:
                                    hash = RadioStandardOnSem.RadioStdHashtableWimaxOfdmaBw8_75MHz; break;
                                case WimaxOfdmaPredefWibro.BW17_5MHz:
                                    hash = RadioStandardOnSem.RadioStdHashtableWimaxOfdmaBw17_5MHz; break;
                            }   // end switch((WimaxOfdmaPredefWibro)m_presetProfileWimaxOfdmaWibro.Value)
                            break;
                    }   // end switch ((WimaxOfdmaRadioStandard)m_radioStandard.Value)
                    break;
                case MeasMode.FDDLTEADV:
                case MeasMode.TDDLTEADV:
                    // During recall the LTE table is not built, so a recall in LTE mode returns
                    // null and RadioStandard_ValueChanged updates no detector presets.
                    if (!this.ParentApplication.IsStateRecalling)
                    {
                        // The table is chosen by the current RadioStandardType value cast to
                        // LteStandards.
                        hash = RadioStandardOnSem.GetStandardPresetTableFddLte((LteStandards)RadioStandardType.Value);
                    }
                    break;
                case MeasMode.WLAN:
                    hash = GetWLANHash();
                    break;
                case MeasMode.MSR:// MSR stands for "Multi-Standard Radio"
                    break;
            }   // end switch((MeasMode)m_measMode.Value)

            return hash;
        }

        /// <summary>
        /// Returns no table here, so WLAN mode has no radio-standard defaults in this class unless
        /// a derived class overrides this method.
        /// </summary>
        protected virtual Hashtable GetWLANHash()
        {
            return null;
        }

        /// <summary>
        /// Applies the standard's table only when one exists. If resolution is already deferred by
        /// an outer caller, that caller's batch is reused. Otherwise this method opens and closes
        /// its own batch, so a surrounding deferral is never ended early.
        /// </summary>
        protected virtual void DoRadioStandard_ValueChanged()
        {
            Hashtable radioStdHash = GetRadioStdDefaultHash();
            if (radioStdHash != null)
            {
                if (DependencyResolver.IsDeferResolve)
                {
                    SetRadioStdDependentPresetValues(radioStdHash);
                }
                else
                {
                    DependencyResolver.DeferResolve();
                    SetRadioStdDependentPresetValues(radioStdHash);
                    DependencyResolver.Resolve();
                }
            }
        }
        /// <summary>
        /// Applies the table with false as the second argument, unlike
        /// OverrideDefaultValuesForEachMode, which passes true.
        /// </summary>
        private void SetRadioStdDependentPresetValues(Hashtable radioStdHash)
        {
            SetRadioStdDependentPresetValues(radioStdHash, false);
        }
        #endregion
    }
}
