/*
 * Builds every LTE-Advanced mode-setup parameter that this state factory owns and stores each one
 * in a private field; the constructor is the only code and does nothing else. Almost every
 * parameter follows the same steps: create it, then set its key, default, current value and
 * save/recall type, then register a SCPI command through the base class's SetScpiCommand.
 * Per-carrier arrays take their size from maxNumberOfComponentCarriers and get a command path with
 * the index range "<0,N-1>". Several arrays also expose element 0 under an older single-carrier
 * command. isTDD sets the duplex default, decides whether the UL/DL allocation and DwGPUp arrays
 * exist, picks the slot enum type and decides which NB-IoT and PRACH options are offered.
 */
using System;
using System.Linq;
using System.Resources;
using Keysight.SA.Data;
using BriroDor.Types;
using BriroDor.Measurements.VSA;
using BriroDor.Application;
using BriroDor.Measurements;

namespace BriroDor.Measurements
{
    [System.ComponentModel.DesignerCategory("")]
    public class StateFactoryLteAdvModeSetup : StateFactoryBase
    {
        /// <summary>
        /// maxNumberOfComponentCarriers sets the size of every per-carrier array, the upper end of
        /// the carrier-count ranges and the SCPI index ranges. Element 0 is read from three arrays,
        /// so the count must be at least 1. isTDD is only read here, and its effect is fixed once
        /// construction is done.
        /// </summary>
        public StateFactoryLteAdvModeSetup(BriroDor.InstInterfaces.IDataDictionary data,
            int maxNumberOfComponentCarriers, bool isTDD)
            : base("StateFactoryLteAdvModeSetup")
        {
            ResourceManager rm = new ResourceManager(this.GetType());

            // Create some common step providers.
            FixedProvider spf12Point5kHz = StepFactory.Fixed(100e3);
            // These fixed step providers, together with the one on the line above, are shared
            // further down. The 100e3 and 10e3 providers are used by the per-carrier frequency
            // offsets, the channel-spacing delta and the max BS RF bandwidth knob. The 5e6 and 5e3
            // providers are used by the center frequency offset, the LTE-Adv RF bandwidth and the
            // actual RF center frequency.
            FixedProvider spf12point5khz = StepFactory.Fixed(10e3);
            FixedProvider spf5MHz = StepFactory.Fixed(5e6);
            FixedProvider spf1MHz5 = StepFactory.Fixed(5e3);

            // Created data objects.

            // Parameters
            #region Mode Setup
            m_linkType = new EnumParameter<LteLinkType>();
            m_linkType.Key = "DemodLTELinkType";
            m_linkType.DefaultValue = LteLinkType.UpDown;
            m_linkType.Value = m_linkType.DefaultValue;
            m_linkType.SaveRecallType = SaveRecallType.BothOutOfPreset;
            // Set after the default and value are assigned, so the command is registered on a
            // parameter that is already fully configured; the same order is used throughout the
            // constructor.
            SetScpiCommand(m_linkType, "[:SENSe]:RADio:STANdard:DIRection", true, true);

            m_duplexMode = new EnumParameter<LteDuplexDivisionMode>();
            m_duplexMode.Key = "DemodLTEDuplexMode";
            // The only place where the duplex default depends on isTDD. No SCPI command is
            // registered for this parameter here.
            m_duplexMode.DefaultValue = isTDD ? LteDuplexDivisionMode.TDD : LteDuplexDivisionMode.FDD;
            m_duplexMode.Value = m_duplexMode.DefaultValue;
            m_duplexMode.SaveRecallType = SaveRecallType.BothOutOfPreset;

            // Defaults to true and is registered without a save/recall type, unlike the center
            // frequency offset that follows.
            m_centerFreqAuto = new BooleanParameter();
            m_centerFreqAuto.Key = "CenterFrequencyAuto";
            m_centerFreqAuto.DefaultValue = true;
            m_centerFreqAuto.Value = m_centerFreqAuto.DefaultValue;
            SetScpiCommand(m_centerFreqAuto, "[:SENSe]:FREQuency:CENTer:AUTO", true, true);

            m_centerFreqOffset = new FrequencyParameter();
            m_centerFreqOffset.Key = "CenterFreqOffset";
            m_centerFreqOffset.SaveRecallType = SaveRecallType.BothOutOfPreset;
            m_centerFreqOffset.FormatString = "{0:A13}Hz";
            m_centerFreqOffset.DisplayName = "Center Freq Offset";
            m_centerFreqOffset.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Complex(12);
            // Only the default is set to 0 here; no explicit Value assignment follows, unlike the
            // enum and boolean parameters above.
            m_centerFreqOffset.DefaultValue = 0;
            m_centerFreqOffset.StepProvider = spf5MHz;
            m_centerFreqOffset.RpgProvider = spf1MHz5;
            SetScpiCommand(m_centerFreqOffset, "[:SENSe]:FREQuency:CENTer:OFFSet", true, true);

            m_numComponentCarriers = new IntParameter();
            m_numComponentCarriers.Key = "NumComponentCarriers";
            m_numComponentCarriers.SaveRecallType = SaveRecallType.BothOutOfPreset;
            m_numComponentCarriers.DisplayName = "Num Component Carriers";
            m_numComponentCarriers.DefaultValue = 1;
            m_numComponentCarriers.Value = m_numComponentCarriers.DefaultValue;
            // The carrier count is limited to 1..maxNumberOfComponentCarriers. For example, with 5
            // carriers any value from 1 to 5 is accepted.
            m_numComponentCarriers.MaxValue = maxNumberOfComponentCarriers;
            m_numComponentCarriers.MinValue = 1;
            SetScpiCommand(m_numComponentCarriers, "[:SENSe]:CCARrier<>:COUNt", true, true);

            // A hidden copy of the carrier count with the same 1..N range and no SCPI command. Its
            // value starts from the visible count's default of 1.
            m_numComponentCarriersAtSetup = new IntParameter();
            m_numComponentCarriersAtSetup.Key = "NumComponentCarriersAtSetup";
            m_numComponentCarriersAtSetup.SaveRecallType = SaveRecallType.BothOutOfPreset;
            m_numComponentCarriersAtSetup.DisplayName = "Num Component Carriers";
            m_numComponentCarriersAtSetup.DefaultValue = 1;
            m_numComponentCarriersAtSetup.Value = m_numComponentCarriers.DefaultValue;
            m_numComponentCarriersAtSetup.MaxValue = maxNumberOfComponentCarriers;
            m_numComponentCarriersAtSetup.MinValue = 1;
            m_numComponentCarriersAtSetup.CustomerVisible = false;

            m_selectedComponentCarrier = new EnumParameter<LteAdvComponentCarrier>();
            m_selectedComponentCarrier.Key = "SelectedComponentCarrier";
            m_selectedComponentCarrier.DefaultValue = LteAdvComponentCarrier.CC0;
            m_selectedComponentCarrier.Value = m_selectedComponentCarrier.DefaultValue;
            m_selectedComponentCarrier.SaveRecallType = SaveRecallType.BothOutOfPreset;
            // The same SetCarrierState call, with 1 and true, is made on each of the four
            // LteAdvComponentCarrier and LteAdvExtendedCarrier selector parameters after their
            // defaults are in place.
            LteAdvCommon.ComponentCarrierCommonDepInfo.SetCarrierState(
                m_selectedComponentCarrier, 1, true);

            m_measureCarrierArray = new BooleanParameterArray();
            m_measureCarrierArray.Key = "MeasureCarrier";
            m_measureCarrierArray.SaveRecallType = SaveRecallType.BothOutOfPreset;
            // Size must be assigned before the foreach below, because the loop walks the elements
            // that this size creates.
            m_measureCarrierArray.Size = maxNumberOfComponentCarriers;
            m_measureCarrierArray.DefaultValue = true;

            // Each carrier's element gets both value and default set to true, so at construction
            // every carrier up to the maximum is marked for measurement.
            foreach (IBooleanParameter p in m_measureCarrierArray)
            {
                p.Value = true;
                p.DefaultValue = true;
            }

            // Generates Scpi command string, for example "[:SENSe]:CCARrier<0,5>[:STATe]"
            string cmdStr = "[:SENSe]:CCARrier<0," + (maxNumberOfComponentCarriers - 1).ToString() + ">[:STATe]";
            // Array parameters are registered with one more flag than scalar parameters. With
            // maxNumberOfComponentCarriers = 2, cmdStr becomes "[:SENSe]:CCARrier<0,1>[:STATe]",
            // so the range covers indices 0 and 1.
            SetScpiCommand(m_measureCarrierArray, cmdStr, true, true, true);

            m_ccFreqOffsetArray = new FrequencyParameterArray();
            m_ccFreqOffsetArray.Key = "ComponentCarrierFreqOffsetArray";
            m_ccFreqOffsetArray.SaveRecallType = SaveRecallType.BothOutOfPreset;
			// Sized before the loop, as with the measure-carrier array, so that each carrier gets
			// its own offset element.
			m_ccFreqOffsetArray.Size = maxNumberOfComponentCarriers;
			m_ccFreqOffsetArray.DefaultValue = 0;
			// Offsets are limited to plus or minus 3.5e9 Hz for the whole array; the default of 0
			// puts each carrier at the shared center.
			m_ccFreqOffsetArray.MaximumValue = 3.5E9;
			m_ccFreqOffsetArray.MinimumValue = -3.5E9;

            // Step, knob provider and display name are set on each element rather than on the
            // array, so every carrier's offset steps by 100e3 and uses the 10e3 provider.
            foreach (IFrequencyParameter p in m_ccFreqOffsetArray)
            {
                p.Value = 0;
                p.StepProvider = spf12Point5kHz;
                p.RpgProvider = spf12point5khz;
                p.DisplayName = "Freq Offset";
            }

            cmdStr = "[:SENSe]:CCARrier<0," + (maxNumberOfComponentCarriers - 1).ToString() + ">" + ":FREQuency" + ":OFFSet";
            SetScpiCommand(m_ccFreqOffsetArray, cmdStr, true, true, true);

            // EasyCreateEnumParameterArray receives the default bandwidth. The array's own key and
            // size are then set, and the loop below fills in each element.
            m_demodLteBwArray = EnumParameterArray<LteBWType>.EasyCreateEnumParameterArray(LteBWType.BW20000kHz, true);
            m_demodLteBwArray.CustomerVisible = true;
            m_demodLteBwArray.DefaultValue = LteBWType.BW20000kHz;
            m_demodLteBwArray.DisabledErrorMessage = "";
            m_demodLteBwArray.Key = "ModeDemodLTEBW";
            m_demodLteBwArray.SaveRecallType = SaveRecallType.BothOutOfPreset;
            m_demodLteBwArray.Size = maxNumberOfComponentCarriers;

            // Every element gets the same key "DemodLTEBW", while the array keeps
            // "ModeDemodLTEBW". Elements are told apart by index, not by key.
            for (int i = 0; i < m_demodLteBwArray.Size; i++)
            {
                m_demodLteBwArray[i].CustomerVisible = true;
                m_demodLteBwArray[i].DefaultValue = LteBWType.BW20000kHz;
                m_demodLteBwArray[i].DisplayName = "Demod LTE BW";
                m_demodLteBwArray[i].Value = m_demodLteBwArray[i].DefaultValue;
                m_demodLteBwArray[i].Key = "DemodLTEBW";
            }

            cmdStr = "[:SENSe]:CCARrier<0," + (maxNumberOfComponentCarriers - 1).ToString() + ">" + ":RADio" + ":STANdard" + ":BANDwidth";
            SetScpiCommand(m_demodLteBwArray, cmdStr, true, true, true);

            cmdStr = "[:SENSe]:CCARrier<0," + (maxNumberOfComponentCarriers - 1).ToString() + ">" + ":DEMod" + ":BANDwidth";
            // A second command path ending in :DEMod:BANDwidth is attached to the same bandwidth
            // array, so both SCPI forms reach the same per-carrier values.
            SetScpiCommandAlias(m_demodLteBwArray, cmdStr, true, true, true);

            // for single CC backward compatibility
            m_demodLteBwFirst = m_demodLteBwArray[0];
            // Element 0 of the array is stored separately and given the command path without
            // :CCARrier<>, so single-carrier commands address carrier 0's bandwidth.
            SetScpiCommand(m_demodLteBwFirst, "[:SENSe]:RADio:STANdard:BANDwidth", true, true);

            // Note: enum option scpi string generated in SCPI translation Xml (InstConfig.xml), through resource key + type + name + "String"
            m_mirrorSpectrumArray = EnumParameterArray<LteAdvEvmCommon.SpectrumOrderType>.EasyCreateEnumParameterArray(
                LteAdvEvmCommon.SpectrumOrderType.Normal, true);
            // Built the same way as the bandwidth array: one Normal/mirror choice per carrier,
            // each element keyed "MirrorSpectrum".
            m_mirrorSpectrumArray.CustomerVisible = true;
            m_mirrorSpectrumArray.DefaultValue = LteAdvEvmCommon.SpectrumOrderType.Normal;
            m_mirrorSpectrumArray.DisabledErrorMessage = "";
            m_mirrorSpectrumArray.Key = "ModeDemodLTEMirrorSpectrumArray";
            m_mirrorSpectrumArray.SaveRecallType = SaveRecallType.BothOutOfPreset;
            m_mirrorSpectrumArray.Size = maxNumberOfComponentCarriers;

            for (int i = 0; i < m_mirrorSpectrumArray.Size; i++)
            {
                m_mirrorSpectrumArray[i].CustomerVisible = true;
                m_mirrorSpectrumArray[i].DefaultValue = LteAdvEvmCommon.SpectrumOrderType.Normal;
                m_mirrorSpectrumArray[i].DisplayName = "Demod LTE Mirror Spectrum";
                m_mirrorSpectrumArray[i].Value = m_mirrorSpectrumArray[i].DefaultValue;
                m_mirrorSpectrumArray[i].Key = "MirrorSpectrum";
            }

            cmdStr = "[:SENSe]:CCARrier<0," + (maxNumberOfComponentCarriers - 1).ToString() + ">" + ":SPECtrum";
            SetScpiCommand(m_mirrorSpectrumArray, cmdStr, true, true, true);

            cmdStr = "[:SENSe]" + ":SPECtrum";
            m_mirrorSpectrumFirst = m_mirrorSpectrumArray[0];
            // Element 0 gets the plain "[:SENSe]:SPECtrum" path, the same single-carrier pattern
            // as the bandwidth above.
            SetScpiCommand(m_mirrorSpectrumFirst, cmdStr, true, true);

            // FixedEqMode.
            m_fixedEQModeArray = EnumParameterArray<FixedEQMode>.EasyCreateEnumParameterArray(FixedEQMode.Off, true);
            // No SCPI command is registered for this array or for the fixed EQ register array;
            // each has only a key and defaults.
            m_fixedEQModeArray.CustomerVisible = false;  // override base class and set invisible.
            m_fixedEQModeArray.DefaultValue = FixedEQMode.Off;
            m_fixedEQModeArray.DisabledErrorMessage = "";
            m_fixedEQModeArray.Key = "ModeDemodLTEFixedEQModeArray";
            m_fixedEQModeArray.SaveRecallType = SaveRecallType.BothOutOfPreset;
            m_fixedEQModeArray.Size = maxNumberOfComponentCarriers;

            // The array is hidden, but each element is still marked CustomerVisible. Each
            // element's key comes from NameStringNewMeas.FixedEQMode.
            for (int i = 0; i < m_fixedEQModeArray.Size; i++)
            {
                m_fixedEQModeArray[i].CustomerVisible = true;
                m_fixedEQModeArray[i].DefaultValue = FixedEQMode.Off;
                m_fixedEQModeArray[i].DisplayName = "Demod LTE Fixed EQ Mode";
                m_fixedEQModeArray[i].Value = m_fixedEQModeArray[i].DefaultValue;
                m_fixedEQModeArray[i].Key = NameStringNewMeas.FixedEQMode;
            }

            // FixedEqReg.
			m_fixedEQRegArray = EnumParameterArray<RegisterNum>.EasyCreateEnumParameterArray(RegisterNum.D1, true);
            // Same layout as the fixed EQ mode array: one register choice per carrier, defaulting
            // to D1, with each element's key taken from NameStringMeas.EqualizeReg.
            m_fixedEQRegArray.CustomerVisible = false; // override base class and set invisible.
            m_fixedEQRegArray.DefaultValue = RegisterNum.D1;
            m_fixedEQRegArray.DisabledErrorMessage = "";
            m_fixedEQRegArray.Key = "ModeDemodLTEFixedEQRegArray";
            m_fixedEQRegArray.SaveRecallType = SaveRecallType.BothOutOfPreset;
            m_fixedEQRegArray.Size = maxNumberOfComponentCarriers;

            for (int i = 0; i < m_fixedEQRegArray.Size; i++)
            {
                m_fixedEQRegArray[i].CustomerVisible = true;
                m_fixedEQRegArray[i].DefaultValue = RegisterNum.D1;
                m_fixedEQRegArray[i].DisplayName = "Demod LTE Fixed EQ Register Number";
                m_fixedEQRegArray[i].Value = m_fixedEQRegArray[i].DefaultValue;
                m_fixedEQRegArray[i].Key = NameStringMeas.EqualizeReg;
            }

            // Uses LteAdvExtendedCarrier, which has an All member used as the default, and
            // RecallFirst instead of BothOutOfPreset. It has no SCPI command.
            m_importComponentCarrier = new EnumParameter<LteAdvExtendedCarrier>();
            m_importComponentCarrier.Key = "ImportComponentCarrier";
            m_importComponentCarrier.DefaultValue = LteAdvExtendedCarrier.All;
            m_importComponentCarrier.Value = m_importComponentCarrier.DefaultValue;
            m_importComponentCarrier.SaveRecallType = SaveRecallType.RecallFirst;
            LteAdvCommon.ComponentCarrierCommonDepInfo.SetCarrierState(
                m_importComponentCarrier, 1, true);

            #region TDD dependant

            // The UL/DL allocation and DwGPUp arrays, and the fields that hold their element 0,
            // are only assigned in this branch. In FDD these four fields stay null.
            if (isTDD)
            {
                m_ulDlAllocArray = EnumParameterArray<LteUlDlAllocationType>.EasyCreateEnumParameterArray(LteUlDlAllocationType.Alloc0, true);
                m_ulDlAllocArray.CustomerVisible = true;
                m_ulDlAllocArray.DefaultValue = LteUlDlAllocationType.Alloc0;
                m_ulDlAllocArray.DisabledErrorMessage = "";
                m_ulDlAllocArray.Key = "ModeUlDlAlloc";
                m_ulDlAllocArray.SaveRecallType = SaveRecallType.BothOutOfPreset;
                m_ulDlAllocArray.Size = maxNumberOfComponentCarriers;

                for (int i = 0; i < m_ulDlAllocArray.Size; i++)
                {
                    m_ulDlAllocArray[i].CustomerVisible = true;
                    m_ulDlAllocArray[i].DefaultValue = LteUlDlAllocationType.Alloc0;
                    m_ulDlAllocArray[i].DisplayName = "UlDlAllocation";
                    m_ulDlAllocArray[i].Value = m_ulDlAllocArray[i].DefaultValue;
                    m_ulDlAllocArray[i].Key = "DemodLTEUlDlAllocation";
                }

                // Holds the per-carrier path ending in :ULDL and the path without :CCARrier<> that
                // is applied to element 0 below. For 3 carriers, the first string is
                // "[:SENSe]:CCARrier<0,2>:RADio:STANdard:ULDL".
                string ccUlDlScpiCommand = "[:SENSe]:CCARrier<0," + (maxNumberOfComponentCarriers - 1).ToString() + ">:RADio:STANdard:ULDL";
                string ccUlDlScpiCommand_obsolete = "[:SENSe]:RADio:STANdard:ULDL";
                SetScpiCommand(m_ulDlAllocArray, ccUlDlScpiCommand, true, true, true);
                m_ulDlAllocFirst = m_ulDlAllocArray[0];
                SetScpiCommand(m_ulDlAllocFirst, ccUlDlScpiCommand_obsolete, true, true); // for single CC backward compatibility

                // DownlinkGuardPeriodLength.
                m_dwGPUpLenConfigArray = EnumParameterArray<LteDwGPUpConfigType>.EasyCreateEnumParameterArray(LteDwGPUpConfigType.Config0, true);
                m_dwGPUpLenConfigArray.CustomerVisible = true;
                m_dwGPUpLenConfigArray.DefaultValue = LteDwGPUpConfigType.Config0;
                m_dwGPUpLenConfigArray.DisabledErrorMessage = "";
                m_dwGPUpLenConfigArray.Key = "ModeDwGPUpLenConfig";
                m_dwGPUpLenConfigArray.SaveRecallType = SaveRecallType.BothOutOfPreset;
                m_dwGPUpLenConfigArray.Size = maxNumberOfComponentCarriers;

                for (int i = 0; i < m_dwGPUpLenConfigArray.Size; i++)
                {
                    m_dwGPUpLenConfigArray[i].CustomerVisible = true;
                    m_dwGPUpLenConfigArray[i].DefaultValue = LteDwGPUpConfigType.Config0;
                    m_dwGPUpLenConfigArray[i].DisplayName = "DwGPUpConfig";
                    m_dwGPUpLenConfigArray[i].Value = m_dwGPUpLenConfigArray[i].DefaultValue;
                    m_dwGPUpLenConfigArray[i].Key = "DemodLTEDwGPUpLengthConfig";
                }

                string ccDGPUScpiCommand = "[:SENSe]:CCARrier<0," + (maxNumberOfComponentCarriers - 1).ToString() + ">:RADio:STANdard:DGPU";
                string ccDGPUpScpiCommand_obsolete = "[:SENSe]:RADio:STANdard:DGPU";
                SetScpiCommand(m_dwGPUpLenConfigArray, ccDGPUScpiCommand, true, true, true);
                m_dwGPUpLenConfigFirst = m_dwGPUpLenConfigArray[0];
                SetScpiCommand(m_dwGPUpLenConfigFirst, ccDGPUpScpiCommand_obsolete, true, true); // for single CC backward compatibility
            }

            #endregion TDD dependant

            // FDD or TDD, with or without prereq filter enabled,
            // DLVM always set the global system RF frequency span according to the CC ACLR offset freq list;
            m_lteAdvRfbW = new FrequencyParameter();
            m_lteAdvRfbW.Key = "LteAdvRFBW";
            m_lteAdvRfbW.SaveRecallType = SaveRecallType.BothOutOfPreset;
            m_lteAdvRfbW.FormatString = "{0:A13}Hz";
            m_lteAdvRfbW.DisplayName = "Lte Adv Rf BW";
            m_lteAdvRfbW.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Complex(12);
            m_lteAdvRfbW.StepProvider = spf5MHz;
            m_lteAdvRfbW.RpgProvider = spf1MHz5;
            // The RF bandwidth starts at 5e6 Hz and moves in steps of the 5e6 provider, with the
            // 5e3 provider as its RpgProvider.
            m_lteAdvRfbW.DefaultValue = 5E6;
            m_lteAdvRfbW.Value = m_lteAdvRfbW.DefaultValue;
            // This second assignment is the one that remains after construction, replacing the
            // BothOutOfPreset set a few lines above.
            m_lteAdvRfbW.SaveRecallType = 0;
            // Registered with false as the first flag. The active CC number and the actual RF
            // center frequency below are registered the same way.
            SetScpiCommand(m_lteAdvRfbW, "[:SENSe]:CCARrier<>:RFBWidth", false, true);

            // contiguous or non-contiguous carrier allocation
            m_carrierAllocation = new EnumParameter<LteAdvCarrierAllocType>();
            m_carrierAllocation.Key = "CarrierAllocation";
            m_carrierAllocation.SaveRecallType = SaveRecallType.BothOutOfPreset;
            m_carrierAllocation.DefaultValue = LteAdvCarrierAllocType.Contiguous;
            m_carrierAllocation.Value = m_carrierAllocation.DefaultValue;
            // Defaults to Contiguous. The break point below is a separate carrier selector that
            // starts at CC0.
            SetScpiCommand(m_carrierAllocation, "[:SENSe]:CCARrier<>:CONFig:ALLocation", true, true);

            m_allocationBreakPoint = new EnumParameter<LteAdvComponentCarrier>();
            m_allocationBreakPoint.DisplayName = "Alloc Break Pt";
            m_allocationBreakPoint.Key = "AllocationBreakPoint";
            m_allocationBreakPoint.SaveRecallType = SaveRecallType.BothOutOfPreset;
            m_allocationBreakPoint.DefaultValue = LteAdvComponentCarrier.CC0;
            m_allocationBreakPoint.Value = m_allocationBreakPoint.DefaultValue;
            SetScpiCommand(m_allocationBreakPoint, "[:SENSe]:CCARrier<>:CONFig:ALLocation:NCONtiguous:ABPoint", true, true);
            LteAdvCommon.ComponentCarrierCommonDepInfo.SetCarrierState(
                m_allocationBreakPoint, 1, true);

            // interference settings
            m_interferencePwrPresent = new BooleanParameter();
            m_interferencePwrPresent.Key = "InterferencePwrPresent";
            m_interferencePwrPresent.SaveRecallType = SaveRecallType.BothOutOfPreset;
            m_interferencePwrPresent.DefaultValue = false;
            m_interferencePwrPresent.Value = m_interferencePwrPresent.DefaultValue;
            SetScpiCommand(m_interferencePwrPresent, "[:SENSe]:RADio:IMODulation:INTerference[:STATe]", true, true);

            m_interferenceFreqOffset = new FrequencyParameter();
            m_interferenceFreqOffset.Key = "InterferenceFreqOffset";
            m_interferenceFreqOffset.SaveRecallType = SaveRecallType.BothOutOfPreset;
            m_interferenceFreqOffset.DefaultValue = 5E6;
            // The offset from the edge can range from 0 to 20e6 Hz in 200e3 Hz steps and defaults
            // to 5e6. The step provider is built inline rather than taken from the shared
            // providers.
            m_interferenceFreqOffset.MinValue = 0;
            m_interferenceFreqOffset.MaxValue = 20E6;
            m_interferenceFreqOffset.Value = m_interferenceFreqOffset.DefaultValue;
            m_interferenceFreqOffset.DisplayName = "Freq Offset from Edge";
            m_interferenceFreqOffset.FormatString = "{0:A13}Hz";
            m_interferenceFreqOffset.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Complex(12);
            m_interferenceFreqOffset.StepProvider = StepFactory.Fixed(200e3);
            SetScpiCommand(m_interferenceFreqOffset, "[:SENSe]:RADio:IMODulation:INTerference:FREQuency:OFFSet", true, true);

            m_interferenceSpan = new FrequencyParameter();
            m_interferenceSpan.Key = "InterferenceSpan";
            m_interferenceSpan.SaveRecallType = SaveRecallType.BothOutOfPreset;
            m_interferenceSpan.DefaultValue = 5E6;
            // The span shares the 5e6 default, the 20e6 upper limit and the 200e3 step with the
            // offset, but it cannot go below 200e3 Hz.
            m_interferenceSpan.MinValue = 200E3;
            m_interferenceSpan.MaxValue = 20E6;
            m_interferenceSpan.Value = m_interferenceSpan.DefaultValue;
            m_interferenceSpan.DisplayName = "Span";
            m_interferenceSpan.FormatString = "{0:A13}Hz";
            m_interferenceSpan.StepProvider = StepFactory.Fixed(200e3);
            m_interferenceSpan.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Complex(12);
            SetScpiCommand(m_interferenceSpan, "[:SENSe]:RADio:IMODulation:INTerference:SPAN", true, true);

            m_interferenceOffsetSide = new EnumParameter<LteAdvInterferenceOffsetSide>
            {
                Key = "InterferenceOffsetSide",
                SaveRecallType = SaveRecallType.BothOutOfPreset,
                DefaultValue = LteAdvInterferenceOffsetSide.Positive
            };
            // The object initializer above sets only the default, so the value is copied from it
            // here, after construction.
            m_interferenceOffsetSide.Value = m_interferenceOffsetSide.DefaultValue;
            SetScpiCommand(m_interferenceOffsetSide, "[:SENSe]:RADio:IMODulation:INTerference:SIDE", true, true);

            m_interferenceRegion = new EnumParameter<LteAdvInterferenceRegionType>();
            m_interferenceRegion.Key = "InterferenceRegion";
            m_interferenceRegion.SaveRecallType = SaveRecallType.BothOutOfPreset;
            m_interferenceRegion.DefaultValue = LteAdvInterferenceRegionType.Outer;
            m_interferenceRegion.Value = m_interferenceRegion.DefaultValue;
            SetScpiCommand(m_interferenceRegion, "[:SENSe]:RADio:IMODulation:INTerference:REGion", true, true);

            // measure interval in slots
            m_measInterval = new IntParameter();
            // Display name and suffix come from Lte.LteResources, not from string literals. The
            // interval is limited to 1..20 slots and starts at 1.
            m_measInterval.Key = "LTEPowerMeasureInterval";
            m_measInterval.DisplayName = Lte.LteResources.MeasInterval;
            m_measInterval.FormattedValueSuffix = Lte.LteResources.Slots;
            m_measInterval.MaxValue = 20;
            m_measInterval.MinValue = 1;
            m_measInterval.DefaultValue = 1;
            m_measInterval.Value = m_measInterval.DefaultValue;
            m_measInterval.SaveRecallType = SaveRecallType.BothOutOfPreset;
            SetScpiCommand(m_measInterval, "[:SENSe]:RADio:MINTerval", true, true);

            // analyze demodulation slot
            if (isTDD == true)
            {
                // The field is typed as the non-generic IEnumParameter, so it can hold either the
                // TDD or the FDD slot enum parameter. In both branches the default is S0.
                m_analysisTimeslot = new EnumParameter<TddLteAnalysisSlotSelection>();
                m_analysisTimeslot.DefaultValue = TddLteAnalysisSlotSelection.S0;
            }
            else
            {
                m_analysisTimeslot = new EnumParameter<FddLteAnalysisSlotSelection>();
                m_analysisTimeslot.DefaultValue = FddLteAnalysisSlotSelection.S0;
            }

            // Key, value and SCPI command are set after the branch, so they apply whichever enum
            // type was chosen. Value is taken from the default set inside the branch.
            m_analysisTimeslot.Key = "AnalysisSlot";
            m_analysisTimeslot.Value = m_analysisTimeslot.DefaultValue;
            SetScpiCommand(m_analysisTimeslot, "[:SENSe]:RADio:SLOT", true, true);

            m_nbIotSubcarrierSpacing = new EnumParameter<NBIoTSubCarrierSpacingMode>();
            m_nbIotSubcarrierSpacing.DefaultValue = NBIoTSubCarrierSpacingMode.S15K;
            m_nbIotSubcarrierSpacing.Key = "NbIotSubCarrierSpacing";
            m_nbIotSubcarrierSpacing.Value = m_nbIotSubcarrierSpacing.DefaultValue;
            // The NB-IoT spacing parameter exists in both modes, but it gets a SCPI command only
            // when isTDD is false.
            if (!isTDD)
            {
                SetScpiCommand(m_nbIotSubcarrierSpacing, "[:SENSe]:RADio:NIOT:SUBCarrier:SPACing", true, true);
            }

            m_prachPreambleFormat = new EnumParameter<PRACHPreambleFormat>();
            m_prachPreambleFormat.Key = "PredefPRACHFormat"; //only used by preset
            m_prachPreambleFormat.DefaultValue = PRACHPreambleFormat.OFF;
            m_prachPreambleFormat.Value = m_prachPreambleFormat.DefaultValue;
            m_prachPreambleFormat.SaveRecallType = SaveRecallType.BothOutOfPreset;
            SetScpiCommand(m_prachPreambleFormat, "[:SENSe]:RADio:MEASure", true, true);
            // In FDD the DSRS and P4 members stay in the enum but are disabled. OFF, the default,
            // is not affected.
            if (isTDD == false)
            {
                // Disable TDD only settings in FDD mode
                m_prachPreambleFormat.Members[PRACHPreambleFormat.DSRS].Enabled = false;
                m_prachPreambleFormat.Members[PRACHPreambleFormat.P4].Enabled = false;
            }

            m_cpLengthMode = new EnumParameter<PreCpLengthMode>();
            m_cpLengthMode.Key = "PredefCpLengthMode";
            m_cpLengthMode.DefaultValue = PreCpLengthMode.Normal;
            m_cpLengthMode.Value = m_cpLengthMode.DefaultValue;
            m_cpLengthMode.SaveRecallType = SaveRecallType.BothOutOfPreset;
            SetScpiCommand(m_cpLengthMode, "[:SENSe]:RADio:CPLength", true, true);

            // measure the demodulation slot according to the component carrier's TDD UL/DL configuration
            m_tddConfigRelativeToCC = new EnumParameter<LteAdvComponentCarrier>();
            // Another carrier selector that starts at CC0 and gets the same SetCarrierState call
            // as the other selectors.
            m_tddConfigRelativeToCC.Key = "TddConfigRelativeToComponentCarrier";
            m_tddConfigRelativeToCC.DefaultValue = LteAdvComponentCarrier.CC0;
            m_tddConfigRelativeToCC.Value = m_tddConfigRelativeToCC.DefaultValue;
            m_tddConfigRelativeToCC.SaveRecallType = SaveRecallType.BothOutOfPreset;
            SetScpiCommand(m_tddConfigRelativeToCC, "[:SENSe]:RADio:RCONfig", true, true);
            LteAdvCommon.ComponentCarrierCommonDepInfo.SetCarrierState(
                m_tddConfigRelativeToCC, 1, true);

            // Instrument file bandwidth creates a special type of parameter that formats its value based on file BW instead.
            m_freqValueFormatter = new FrequencyParameter();
            // Has no default, no SCPI command and no display name. Its accuracy is built with
            // Complex(12, -3), unlike the Complex(12) used by the other frequency parameters.
            m_freqValueFormatter.Key = "FrequencyValueFormatter";
            m_freqValueFormatter.FormatString = "{0:A13}Hz";
            m_freqValueFormatter.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Complex(12, -3);
            m_freqValueFormatter.SaveRecallType = SaveRecallType.RecallFirst;

            m_subBlockCenterFrequency = new FrequencyParameterArray();
            m_subBlockCenterFrequency.Key = "SubBlockCenterFreq";
            m_subBlockCenterFrequency.SaveRecallType = SaveRecallType.RecallFirst;
            // Both sub-block arrays have exactly two elements, whatever the carrier count. Neither
            // has a default or a SCPI command, and both use RecallFirst.
            m_subBlockCenterFrequency.Size = 2; // support up to 2 subblocks for now
            // Each element accepts NaN. The sub-block gap below does the same, though its default
            // is 0.
            foreach (IDoubleParameter param in m_subBlockCenterFrequency)
            {
                param.NanAllowed = true;
            }

            m_subBlockBandwidth = new FrequencyParameterArray();
            m_subBlockBandwidth.Key = "SubBlockBandWidth";
            m_subBlockBandwidth.SaveRecallType = SaveRecallType.RecallFirst;
            m_subBlockBandwidth.Size = 2; // support up to 2 subblocks for now
            foreach (IDoubleParameter param in m_subBlockBandwidth)
            {
                param.NanAllowed = true;
            }

            m_subBlockGap = new FrequencyParameter();
            m_subBlockGap.Key = "SubBlockGap";
            m_subBlockGap.DefaultValue = 0;
            m_subBlockGap.SaveRecallType = SaveRecallType.RecallFirst;
            m_subBlockGap.NanAllowed = true;
            #endregion Mode Setup

            #region LTE Preset Features
            // Preset to standard, using SCPI command "[:SENSe]:RADio:STANdard:PRESet", 
            // a combination FDD/TDD standard dependants settings
            m_presetToStandard = new EnumParameter<LteStandards>();
            // Defaults to LTE_6GHz. The two preset parameters after it are created and registered
            // whether isTDD is true or false.
            m_presetToStandard.Key = "ModeLTEPresetToStandardState";
            m_presetToStandard.DefaultValue = LteStandards.LTE_6GHz;
            m_presetToStandard.Value = m_presetToStandard.DefaultValue;
            m_presetToStandard.SaveRecallType = SaveRecallType.BothOutOfPreset;
            SetScpiCommand(m_presetToStandard, "[:SENSe]:RADio:STANdard:PRESet", true, true);

            // Preset to specific UlDl config, TDD duplex only; DLVM internal setting, Do not export.
            m_presetToUlDlConfig = new EnumParameter<LteUlDlAllocationType>();
            // Uses the same enum type and default (Alloc0) as the per-carrier UL/DL allocation
            // array, but is a single value under the :PRESet:ULDL path.
            m_presetToUlDlConfig.Key = "PresetToUlDlConfig";
            m_presetToUlDlConfig.DefaultValue = LteUlDlAllocationType.Alloc0;
            m_presetToUlDlConfig.Value = m_presetToUlDlConfig.DefaultValue;
            m_presetToUlDlConfig.SaveRecallType = SaveRecallType.BothOutOfPreset;
            SetScpiCommand(m_presetToUlDlConfig, "[:SENSe]:RADio:STANdard:PRESet:ULDL", true, true);

            // Preset to specific DwGPUp config, TDD duplex only; DLVM internal setting, Do not export.
            m_presetToDwGPUpLenConfig = new EnumParameter<LteDwGPUpConfigType>();
            m_presetToDwGPUpLenConfig.Key = "PresetToDwGPUpLenConfig";
            m_presetToDwGPUpLenConfig.DefaultValue = LteDwGPUpConfigType.Config0;
            m_presetToDwGPUpLenConfig.Value = m_presetToDwGPUpLenConfig.DefaultValue;
            m_presetToDwGPUpLenConfig.SaveRecallType = SaveRecallType.BothOutOfPreset;
            SetScpiCommand(m_presetToDwGPUpLenConfig, "[:SENSe]:RADio:STANdard:PRESet:DGPU", true, true);
            #endregion LTE preset features

            #region LTE preset to settings for LTE-Advanced
            // LTE-Advanced setup features using comman string ":SENSe:CCARrier<>[:...]"
            m_ccConfigPreset = new EnumParameter<ComponentCarrierConfigPreset>();
            // Has a default of NONE but no explicit Value assignment. Its command is the base of
            // the :CONFig paths used by the RF bandwidth, spacing and ETC parameters below.
            m_ccConfigPreset.Key = "ComponentCarrierConfigPreset";
            m_ccConfigPreset.SaveRecallType = SaveRecallType.BothOutOfPreset;
            m_ccConfigPreset.DefaultValue = ComponentCarrierConfigPreset.NONE;
            SetScpiCommand(m_ccConfigPreset, "[:SENSe]:CCARrier<>:CONFig", true, true);

            // enode-b (eutra) 36.104 Maximum RF Bandwidth 
            m_maxBsRfBw = new FrequencyParameter();
            // Limited to 1.4e6..200e6 Hz with a 40e6 default. SetScpiCommand is called here with
            // only the command string, as it is for the other :CONFig parameters.
            m_maxBsRfBw.Key = "MaxBsRfBw";
            m_maxBsRfBw.SaveRecallType = SaveRecallType.BothOutOfPreset;
            m_maxBsRfBw.DefaultValue = 40E6;
            m_maxBsRfBw.MinValue = 1.4E6; // inclusive min channel BW
            m_maxBsRfBw.MaxValue = 200E6;  // arbitrary upper limit

            m_maxBsRfBw.FormatString = "{0:A13}Hz";
            m_maxBsRfBw.DisplayName = "Max BS RF BW";
            m_maxBsRfBw.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Complex(12);

            // Stepping comes from StepFactory.PPD with SixPPD instead of a fixed step, while the
            // knob uses the shared 100e3 provider.
            m_maxBsRfBw.StepProvider = StepFactory.PPD(SequenceTypeEnum.SixPPD);
            m_maxBsRfBw.RpgProvider = spf12Point5kHz;
            SetScpiCommand(m_maxBsRfBw, "[:SENSe]:CCARrier<>:CONFig:RFBWidth");

            // enode-b (eutra) 36.104 Nominal Channel Spacing
            m_chanSpacingDelta = new FrequencyParameter();
            // The spacing delta can range from -1e6 to 10e6 Hz and defaults to 0, using the 100e3
            // step and 10e3 knob providers.
            m_chanSpacingDelta.Key = "ChanSpacingDelta";
            m_chanSpacingDelta.SaveRecallType = SaveRecallType.BothOutOfPreset;
            m_chanSpacingDelta.DefaultValue = 0;
            m_chanSpacingDelta.MinValue = -1E6;  // arbitrary lower limit
            m_chanSpacingDelta.MaxValue = 10E6;  // arbitrary upper limit

            m_chanSpacingDelta.FormatString = "{0:A13}Hz";
            m_chanSpacingDelta.DisplayName = "LTE FDD";
            m_chanSpacingDelta.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Complex(12);

            m_chanSpacingDelta.StepProvider = spf12Point5kHz;
            m_chanSpacingDelta.RpgProvider = spf12point5khz;
            SetScpiCommand(m_chanSpacingDelta, "[:SENSe]:CCARrier<>:CONFig:SPACing:DELTa");

            // CC Config preset ETC1 setup
            m_etc1MaxCarriers = new IntParameter();
            // The ETC1 carrier count has a fixed range of 1..5 with a default of 5, independent of
            // maxNumberOfComponentCarriers.
            m_etc1MaxCarriers.Key = "ETC1MaxCarriers";
            m_etc1MaxCarriers.SaveRecallType = SaveRecallType.BothOutOfPreset;
            m_etc1MaxCarriers.DefaultValue = 5;
            m_etc1MaxCarriers.MinValue = 1;
            m_etc1MaxCarriers.MaxValue = 5;

            m_etc1MaxCarriers.DisplayName = "Max Component Carriers";
            SetScpiCommand(m_etc1MaxCarriers, "[:SENSe]:CCARrier<>:CONFig:ETC1:CMAX");

            m_etc1ChannelBw = new EnumParameter<LteBWType>();
            m_etc1ChannelBw.Key = "ETC1ChannelBw";
            m_etc1ChannelBw.SaveRecallType = SaveRecallType.BothOutOfPreset;
            m_etc1ChannelBw.DefaultValue = LteBWType.BW20000kHz;
            SetScpiCommand(m_etc1ChannelBw, "[:SENSe]:CCARrier<>:CONFig:ETC1:BANDwidth");

            m_etc1ChannelBwNarrow = new EnumParameter<LteBWType>();
            // Pairs with the ETC1 bandwidth above: that one defaults to BW20000kHz and this
            // narrowest one to BW1400kHz, each with its own command path.
            m_etc1ChannelBwNarrow.Key = "ETC1ChannelBwNarrow";
            m_etc1ChannelBwNarrow.SaveRecallType = SaveRecallType.BothOutOfPreset;
            m_etc1ChannelBwNarrow.DefaultValue = LteBWType.BW1400kHz;
            SetScpiCommand(m_etc1ChannelBwNarrow, "[:SENSe]:CCARrier<>:CONFig:ETC1:BANDwidth:NARRowest");

            // CC Config preset ETC2 setup
            m_etc2MaxCarriers = new IntParameter();
            // Same fixed 1..5 range and default of 5 as ETC1, on the ETC2 :CMAX path.
            m_etc2MaxCarriers.Key = "ETC2MaxCarriers";
            m_etc2MaxCarriers.SaveRecallType = SaveRecallType.BothOutOfPreset;
            m_etc2MaxCarriers.DefaultValue = 5;
            m_etc2MaxCarriers.MinValue = 1;
            m_etc2MaxCarriers.MaxValue = 5;

            m_etc2MaxCarriers.DisplayName = "Max Component Carriers";
            SetScpiCommand(m_etc2MaxCarriers, "[:SENSe]:CCARrier<>:CONFig:ETC2:CMAX");

            m_etc2CarrierArrayBw = EnumParameterArray<LteBWType>.EasyCreateEnumParameterArray(LteBWType.BW20000kHz, true);
            m_etc2CarrierArrayBw.CustomerVisible = true;
            m_etc2CarrierArrayBw.DefaultValue = LteBWType.BW20000kHz;
            m_etc2CarrierArrayBw.DisabledErrorMessage = "";
            m_etc2CarrierArrayBw.Key = "ETC2CarrierBwArray";
            m_etc2CarrierArrayBw.SaveRecallType = SaveRecallType.BothOutOfPreset;
            m_etc2CarrierArrayBw.Size = maxNumberOfComponentCarriers;
            // Unlike the other arrays, each element gets a key numbered from 1. For example, i = 0
            // gives "Carrier BW1" and i = 4 gives "Carrier BW5". This array has no SCPI command.
            for (int i = 0; i < m_etc2CarrierArrayBw.Size; i++)
            {
                m_etc2CarrierArrayBw[i].CustomerVisible = true;
                m_etc2CarrierArrayBw[i].DefaultValue = LteBWType.BW20000kHz;
                m_etc2CarrierArrayBw[i].DisplayName = "Carrier BW";
                m_etc2CarrierArrayBw[i].Value = m_etc2CarrierArrayBw[i].DefaultValue;
                m_etc2CarrierArrayBw[i].Key = "Carrier BW" + (i + 1).ToString();
            }

            m_etc3CarrierSide = new EnumParameter<ComponentCarrierSide>();
            // The key and command path use ETC2, while the field name and the bandwidth below use
            // ETC3. The default side is Neg.
            m_etc3CarrierSide.Key = "ETC2CarrierSide";
            m_etc3CarrierSide.SaveRecallType = SaveRecallType.BothOutOfPreset;
            m_etc3CarrierSide.DefaultValue = ComponentCarrierSide.Neg;
            SetScpiCommand(m_etc3CarrierSide, "[:SENSe]:CCARrier<>:CONFig:ETC2:BANDwidth:SIDE");

            m_etc3ChannelBw = new EnumParameter<LteBWType>();
            m_etc3ChannelBw.Key = "ETC3ChannelBw";
            m_etc3ChannelBw.SaveRecallType = SaveRecallType.BothOutOfPreset;
            m_etc3ChannelBw.DefaultValue = LteBWType.BW20000kHz;
            SetScpiCommand(m_etc3ChannelBw, "[:SENSe]:CCARrier<>:CONFig:ETC3:BANDwidth");

            // Activate CC containing the RF center frequency. (In DLVM, for multi-carrier signal only.)
            _multiCarrierActCCNum = new IntParameter();
            // The upper limit follows maxNumberOfComponentCarriers. It is the only parameter in
            // this group that uses RecallFirst.
            _multiCarrierActCCNum.Key = "Multi-Carrier Active CC Number";
            _multiCarrierActCCNum.SaveRecallType = SaveRecallType.RecallFirst;
            _multiCarrierActCCNum.DisplayName = "Active Component Carrier Number";
            _multiCarrierActCCNum.DefaultValue = 0;
            _multiCarrierActCCNum.Value = _multiCarrierActCCNum.DefaultValue;
            _multiCarrierActCCNum.MaxValue = maxNumberOfComponentCarriers;
            _multiCarrierActCCNum.MinValue = 1;
            SetScpiCommand(_multiCarrierActCCNum, "[:SENSe]:FREQuency:MCARrier:ACTNum", false, true);

            // DLVM calculate the actual center frequency according to the active CC position 
            _actualRFCF = new FrequencyParameter();
            // Shares its format, accuracy and step providers with the center frequency offset.
            // Only the display name and save/recall type are set, and its command is registered
            // with false as the first flag.
            _actualRFCF.Key = "Actual RF Center Frequency";
            _actualRFCF.SaveRecallType = SaveRecallType.BothOutOfPreset;
            _actualRFCF.FormatString = "{0:A13}Hz";
            _actualRFCF.DisplayName = "Carrier Ref Freq";
            _actualRFCF.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Complex(12);
            _actualRFCF.StepProvider = spf5MHz;
            _actualRFCF.RpgProvider = spf1MHz5;
            SetScpiCommand(_actualRFCF, "[:SENSe]:FREQuency:CENTer:RF", false, true);

            #region 45782 eMTC

            // This is an eMTC demod option, disabled by default
            _eMTCAAnalysisEnabled = LteCevmSetupStateFactory.CreateBooleanParam("DemodEMTCAnalysis", "eMTC UL/DL, eMTC Analysis Enabled", false);
            // Built by LteCevmSetupStateFactory.CreateBooleanParam with a key, a display string
            // and a false default. It is then reachable through two command paths: the primary one
            // under :STANdard and an alias without it.
            SetScpiCommand(_eMTCAAnalysisEnabled, "[:SENSe]:RADio:STANdard:EMTC[:STATe]");
            SetScpiCommandAlias(_eMTCAAnalysisEnabled, "[:SENSe]:RADio:EMTC[:STATe]");

            _modeOfOpArray = EnumParameterArray<ModeOfOperationsType>.EasyCreateEnumParameterArray(ModeOfOperationsType.None, true);
            _modeOfOpArray.Key = "ModeOfOperationsArray";
            _modeOfOpArray.SaveRecallType = SaveRecallType.BothOutOfPreset;
            // Sized per carrier like the other arrays. Each element defaults to None and shares
            // the key "ModesOfOperation".
            _modeOfOpArray.Size = maxNumberOfComponentCarriers;

            for (int i = 0; i < _modeOfOpArray.Size; i++)
            {
                _modeOfOpArray[i].CustomerVisible = true;
                _modeOfOpArray[i].DefaultValue = ModeOfOperationsType.None;
                _modeOfOpArray[i].DisplayName = "Modes of Operation";
                _modeOfOpArray[i].Value = _modeOfOpArray[i].DefaultValue;
                _modeOfOpArray[i].Key = "ModesOfOperation";
            }

            // For 4 carriers this gives "[:SENSe]:CCARrier<0,3>:NIOT:RADio:OPERation:MODE".
            cmdStr = "[:SENSe]:CCARrier<0," + (maxNumberOfComponentCarriers - 1).ToString() + ">:NIOT:RADio:OPERation:MODE";
            SetScpiCommand(_modeOfOpArray, cmdStr, true, true, true);

            #endregion

            #endregion LTE-Advanced preset settings
        }

        #region internal use properties

        private IEnumParameter m_linkType;
        private IEnumParameter m_duplexMode;
        private IBooleanParameter m_centerFreqAuto;
        private IFrequencyParameter m_centerFreqOffset;
        private IIntParameter m_numComponentCarriers;

        /// <summary>
        /// Hidden counterpart of m_numComponentCarriers with the same 1..N range and no SCPI
        /// command.
        /// </summary>
        private IIntParameter m_numComponentCarriersAtSetup;
        private IEnumParameter m_selectedComponentCarrier;

        private IFrequencyParameterArray m_ccFreqOffsetArray;
        private IEnumParameterArray<LteBWType> m_demodLteBwArray;
        /// <summary>
        /// Holds element 0 of m_demodLteBwArray, which carries the single-carrier bandwidth
        /// command.
        /// </summary>
        private IEnumParameter<LteBWType> m_demodLteBwFirst;

        private IEnumParameterArray<LteAdvEvmCommon.SpectrumOrderType> m_mirrorSpectrumArray;
        private IEnumParameter<LteAdvEvmCommon.SpectrumOrderType> m_mirrorSpectrumFirst;
        private IEnumParameterArray m_fixedEQModeArray;
        private IEnumParameterArray m_fixedEQRegArray;

        private IEnumParameter m_importComponentCarrier;
        /// <summary>
        /// This field and the three below it are assigned only when isTDD is true; otherwise they
        /// remain null.
        /// </summary>
        private IEnumParameterArray<LteUlDlAllocationType> m_ulDlAllocArray;
        private IEnumParameter<LteUlDlAllocationType> m_ulDlAllocFirst;
        private IEnumParameterArray<LteDwGPUpConfigType> m_dwGPUpLenConfigArray;
        private IEnumParameter<LteDwGPUpConfigType> m_dwGPUpLenConfigFirst;

        private IIntParameter m_measInterval;
        /// <summary>
        /// Typed as the non-generic IEnumParameter so that it can hold the TDD or the FDD slot enum
        /// parameter.
        /// </summary>
        private IEnumParameter m_analysisTimeslot;
        private IEnumParameter m_cpLengthMode;
        private IEnumParameter m_prachPreambleFormat;
        private IEnumParameter m_tddConfigRelativeToCC;
        private IBooleanParameterArray m_measureCarrierArray;

        private IBooleanParameter m_interferencePwrPresent;
        private IFrequencyParameter m_interferenceFreqOffset;
        private IFrequencyParameter m_interferenceSpan;
        private IEnumParameter m_interferenceOffsetSide;
        private IEnumParameter m_interferenceRegion;
        private IEnumParameter m_carrierAllocation;
        private IEnumParameter m_allocationBreakPoint;
        private IFrequencyParameter m_freqValueFormatter;

        private IEnumParameter m_nbIotSubcarrierSpacing;
        /// <summary>
        /// Carrier number limited to 1..maxNumberOfComponentCarriers, with RecallFirst save/recall.
        /// </summary>
        private IIntParameter _multiCarrierActCCNum;
        private IFrequencyParameter _actualRFCF;

        // preset LTE standards.
        private IEnumParameter m_presetToUlDlConfig;
        private IEnumParameter m_presetToDwGPUpLenConfig;

        private IFrequencyParameter m_lteAdvRfbW;
        private IFrequencyParameterArray m_subBlockCenterFrequency;
        private IFrequencyParameterArray m_subBlockBandwidth;
        private IFrequencyParameter m_subBlockGap;
        private IEnumParameter<LteStandards> m_presetToStandard;
        private IEnumParameter m_ccConfigPreset;
        private IFrequencyParameter m_maxBsRfBw;
        private IFrequencyParameter m_chanSpacingDelta;

        private IIntParameter m_etc1MaxCarriers;
        private IEnumParameter m_etc1ChannelBw;
        private IEnumParameter m_etc1ChannelBwNarrow;
        private IIntParameter m_etc2MaxCarriers;
        private IEnumParameterArray m_etc2CarrierArrayBw;
        private IEnumParameter m_etc3CarrierSide;
        private IEnumParameter m_etc3ChannelBw;

        /// <summary>
        /// Created through LteCevmSetupStateFactory rather than with new, and registered under a
        /// primary command and an alias.
        /// </summary>
        private IBooleanParameter _eMTCAAnalysisEnabled;

        // defined in Lte preset, used by lteAdv
        private IEnumParameterArray _modeOfOpArray;
        #endregion internal use properties
    }
}
