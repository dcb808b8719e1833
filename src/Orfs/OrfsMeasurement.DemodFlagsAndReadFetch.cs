/*
 * Sets the demodulation selection flags on the shared `m_macMeas` object, reacts to MAC and demod
 * completion events, and builds the numbered read/fetch result arrays. `SetDemodFlags` is the
 * entry point for the flags. It branches on measurement mode and burst type, calls
 * `SetNormalModSchemeFlags` and/or `SetHsrModSchemeFlags`, and then writes the pulse-shape
 * filters, the manual-method state and the selective-sync flags. `OnDemodCompleted` either stops
 * at a sync failure or marks the demod stage done and starts the carrier power measurement.
 * `UpdateMeasReadFetchData` holds `m_lockObj` while it turns an index into a `ListValue`, drawing
 * on `m_macMeas`, `m_traceArray`, `m_bandInfoList` and the stored `m_scpiIndex` arrays through the
 * `ScpiIndexNResults` helpers. `GetCalcDataParameters` decides which trace indexes are valid for
 * frequency and time calc-data requests.
 */
using System;
using System.Collections.Generic;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using Agilent.TMFramework;
using Agilent.TMFramework.InstrumentIO;
using Agilent.TMFramework.DataAnalysis;
using Agilent.TMFramework.DataVisualization;
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog;
using BriroDor.Instrument.Shared.Utils;
using BriroDor.Types;
using BriroDor.MAC;
using S = Keysight.Ccl.Api.UI.DataName;
using BriroDor.GpsaEngine;
using BriroDor.GpsaTypes;
using Keysight.SAPhysics.Interfaces30;
using BriroDor.Dsp;
using Common.Acquire.Hardware;
using System.Drawing;
using HwFilter = Common.Acquire.Hardware.BlockFilter;
using Agilent.TMFrameworkInternal.DataAnalysis;
using BriroDor.Vsa.HardwareExtensions;
using Keysight.Measurement;



namespace BriroDor.Measurements.Orfs
{
    public partial class OrfsMeasurement : MeasurementBase
    {
        /// <summary>
        /// In auto mode the carrier RBW passes through unchanged and isException is ignored.
        /// Otherwise a fixed RBW in Hz is returned: 100000.0 when isException is true, else
        /// 30000.0. Example: isAuto false and isException true gives 100000.0; isAuto true with
        /// modCarrierRbw 30000.0 gives 30000.0 whatever isException is.
        /// </summary>
        private double GetModOffsetRbw(bool isAuto, bool isException, double modCarrierRbw)
        {
            if (isAuto)
            {
                return modCarrierRbw;
            }
            else
            {
                return isException ? 100000.0 : 30000.0;
            }
        }
        

        /// <summary>
        /// Writes the demod selection flags into m_macMeas before acquisition. Only flags that a
        /// branch assigns are changed; every other flag keeps its value from earlier calls. In GMSK
        /// mode a burst type other than Normal, Access, Sync, HsrGsm or HsrMix skips every burst
        /// branch, so HighSymbolRateModeFlag and the per-slot flags stay as they were. The filter,
        /// manual-method and selective-sync steps still run in that case.
        /// </summary>
        private void SetDemodFlags()
        {
            // Set demod flags
            // Currently there is no corresponding flag to instruct DSP neither to do EVM measurement nor demod.
            BriroDor.Types.GsmIncludeExclude oscDecision; // for Gsm537

            // Any mode other than GMSK (the EDGE mode) returns early. ManualMethodStateOn, both pulse-shape filters and the
            // selective sync flags are then left as they were before this call.
            if (m_measMode != MeasMode.GMSK)
            {
                // In the non-GMSK branch, GMSK normal slots and all three normal-burst EDGE
                // schemes are always demodulated. Access, sync and every higher-symbol-rate slot
                // are switched off, whatever the burst type or scheme settings are.
                m_macMeas.DemodGsmNormalSlot = true;  // We need to do the Gmsk demod because we want to measure the EVM too.
                m_macMeas.DemodGsmAccessSlot = false;
                m_macMeas.DemodGsmSyncSlot = false;

                m_macMeas.HighSymbolRateModeFlag = false;

                m_macMeas.DemodEdgeNb8PskSlot = true;
                m_macMeas.DemodEdgeNb16QamSlot = true;
                m_macMeas.DemodEdgeNb32QamSlot = true;
                m_macMeas.DemodEdgeHbQpskSlot = false;
                m_macMeas.DemodEdgeHb16QamSlot = false;
                m_macMeas.DemodEdgeHb32QamSlot = false;
                // Forced to 0, the same code the GMSK branch below writes for a Gaussian HSR
                // filter.
                m_macMeas.HsrPulseShapeFilter = 0;
                // The AQPSK auto-detect setting is cast to Include/Exclude. Only Include turns on
                // demodulation of the OSC downlink slot.
                oscDecision = (BriroDor.Types.GsmIncludeExclude)this.m_aqpskAutoDet.Value;
                m_macMeas.DemodOscDLSlotFlag = (oscDecision == BriroDor.Types.GsmIncludeExclude.Include); // Gsm537

                // SetSelectiveSyncFlags() of edge mod is invalid;  selective Sync only valid in Gsm mod;

                // Note:
                // m_ManualMethodStateOn is not used since we don't use sw demod in edge mod.
                return;
            }

            // Access and sync slot demodulation are cleared first for every burst type in GMSK
            // mode. Neither this method nor its two helpers set them again.
            m_macMeas.DemodGsmAccessSlot = false;
            m_macMeas.DemodGsmSyncSlot = false;

            // Normal, Access and Sync bursts share one path. HSR mode and all three HB slot flags
            // are turned off, and SetNormalModSchemeFlags picks the normal-rate schemes from the
            // auto/manual settings.
            if (this.m_burstType.Value == BriroDor.Types.GsmBurstType.Normal ||
                this.m_burstType.Value == BriroDor.Types.GsmBurstType.Access ||
                this.m_burstType.Value == BriroDor.Types.GsmBurstType.Sync)
            {
                m_macMeas.HighSymbolRateModeFlag = false;

                // Currently there is no corresponding flag to instruct DSP neither to do EVM measurement nor demod.
                // So for mod schemes are not checked, headers are not discriminated here.
                m_macMeas.DemodEdgeHbQpskSlot = false;
                m_macMeas.DemodEdgeHb16QamSlot = false;
                m_macMeas.DemodEdgeHb32QamSlot = false;

                SetNormalModSchemeFlags();  // This does not set m_macMeas.DemodGsmSyncSlot;
            }
            else if (this.m_burstType.Value == BriroDor.Types.GsmBurstType.HsrGsm)
            {
                // For an HSR-only burst every normal-symbol-rate flag is cleared, including the
                // OSC downlink one. Only the HB slots chosen by SetHsrModSchemeFlags remain
                // candidates for demodulation.
                m_macMeas.HighSymbolRateModeFlag = true;
                m_macMeas.DemodGsmNormalSlot = false;
                m_macMeas.DemodEdgeNb8PskSlot = false;
                m_macMeas.DemodEdgeNb16QamSlot = false;
                m_macMeas.DemodEdgeNb32QamSlot = false;
                m_macMeas.DemodOscDLSlotFlag = false; // Gsm537

                SetHsrModSchemeFlags();
            }
            else if (this.m_burstType.Value == BriroDor.Types.GsmBurstType.HsrMix)
            {
                // A mixed burst enables normal-rate and HSR flags together. The two helpers write
                // disjoint sets of flags (five normal-rate flags versus three HB flags), so their
                // call order does not change the result.
                m_macMeas.HighSymbolRateModeFlag = true;

                // So for mod schemes are not checked, headers are not discriminated here.
                SetNormalModSchemeFlags();

                SetHsrModSchemeFlags();
            }

            // Set HSR pulse shape flags

            BriroDor.Types.GsmNsrPulseShapeFilter nsrFilter = (BriroDor.Types.GsmNsrPulseShapeFilter)this.m_nsrPulseShapeFilter.Value;
            // Only Gaussian (code 0) and UserDefined (code 1) are handled. Any other value leaves
            // NsrPulseShapeFilter and the coefficient array exactly as the previous call left
            // them.
            switch (nsrFilter)
            {
                case BriroDor.Types.GsmNsrPulseShapeFilter.Gaussian:
                    m_macMeas.NsrPulseShapeFilter = 0;
                    break;

                case BriroDor.Types.GsmNsrPulseShapeFilter.UserDefined:
                    m_macMeas.NsrPulseShapeFilter = 1;
                    // The coefficient buffer on m_macMeas is reused when it already has the list's
                    // length and is reallocated otherwise, so it always ends up with exactly one
                    // entry per coefficient. An empty list gives a zero-length array and the copy
                    // loop does not run.
                    int length = this.m_udefCoeffsNsrList.Value.Length;
                    if (m_macMeas.UserDefinedFilterCoefNsrV == null || m_macMeas.UserDefinedFilterCoefNsrV.Length != length)
                    {
                        m_macMeas.UserDefinedFilterCoefNsrV = new float[this.m_udefCoeffsNsrList.Value.Length];
                    }

                    // DSP may not support double.
                    float[] destList = m_macMeas.UserDefinedFilterCoefNsrV;
                    ListValue srcList = this.m_udefCoeffsNsrList.Value;

                    for (int i = 0; i < length; i++)
                    {
                        // Each coefficient is read as a double and narrowed to float. Precision
                        // beyond float is rounded away, and a magnitude beyond float range becomes
                        // infinity.
                        double tValue = (double)srcList[i];
                        float tFloatValue = (float)tValue;

                        destList[i] = tFloatValue;
                    }

                    break;

                default:
                    break;
            }

            // HSR filter choices map to codes in a fixed order: Gaussian 0, Wide 1, Narrow 2,
            // VeryNarrow 3, Default 4. Any unlisted value falls back to 0, the same as Gaussian.
            BriroDor.Types.GsmHsrPulseShapeFilter hsrFilter = (BriroDor.Types.GsmHsrPulseShapeFilter)this.m_hsrPulseShapeFilter.Value;
            switch (hsrFilter)
            {
                case BriroDor.Types.GsmHsrPulseShapeFilter.Gaussian:
                    m_macMeas.HsrPulseShapeFilter = 0;
                    break;

                case BriroDor.Types.GsmHsrPulseShapeFilter.Wide:
                    m_macMeas.HsrPulseShapeFilter = 1;
                    break;

                case BriroDor.Types.GsmHsrPulseShapeFilter.Narrow:
                    m_macMeas.HsrPulseShapeFilter = 2;
                    break;

                case BriroDor.Types.GsmHsrPulseShapeFilter.VeryNarrow:
                    m_macMeas.HsrPulseShapeFilter = 3;
                    break;

                case BriroDor.Types.GsmHsrPulseShapeFilter.Default:

                    m_macMeas.HsrPulseShapeFilter = 4;
                    break;

                default:
                    m_macMeas.HsrPulseShapeFilter = 0;
                    break;
            }

            // The manual method is off only when both the normal and the HSR scheme are auto. For
            // example, an auto normal scheme with a manual HSR scheme makes ManualMethodStateOn
            // true. Selective sync below depends on this value, so this assignment must come
            // before that block.
            if (this.m_modSchemeAuto.Value && this.m_modSchemeHsrAuto.Value) // means trace mode
            {
                m_macMeas.ManualMethodStateOn = false;
            }
            else
            {
                m_macMeas.ManualMethodStateOn = true;
            }

            // Set selective sync Flags
            // If we want to find sync slot and we are doing manual method, set selective sync flags.

            m_macMeas.SelectiveSyncForTscSyncFlag = false;

            // Selective sync starts cleared and is turned on only for TSC sync combined with the
            // manual method. When it is on, all ten select flags are reset and then set by burst
            // type. HsrMix enters both the normal and the HSR block, so normal-burst and HB select
            // flags can be true together.
            if (this.m_burstSyncType.Value == BriroDor.Types.GsmBurstSyncType.TscSync && m_macMeas.ManualMethodStateOn)
            {
                // Code analysis requires clear set because they can not determine the uninitialized bools.
                m_macMeas.SelectiveSyncForTscSyncFlag = true;
                // Clearing every select flag first ensures that only flags chosen by the burst
                // blocks below are true. A burst type with no matching block ends with all ten
                // flags false.
                m_macMeas.SSyncTsc_selectNbGmskSlotFlag = false;
                m_macMeas.SSyncTsc_selectNb8PskSlotFlag = false;
                m_macMeas.SSyncTsc_selectNb16QamSlotFlag = false;
                m_macMeas.SSyncTsc_selectNb32QamSlotFlag = false;
                m_macMeas.SSyncTsc_selectHbQpskSlotFlag = false;
                m_macMeas.SSyncTsc_selectHb16QamSlotFlag = false;
                m_macMeas.SSyncTsc_selectHb32QamSlotFlag = false;
                m_macMeas.SSyncTsc_selectNbOscDLSlotFlag = false;
                m_macMeas.SSyncTsc_selectSyncGmskSlotFlag = false;
                m_macMeas.SSyncTsc_selectAccessGmskSlotFlag = false;

                // for normal burst (also contained in mixed burst)
                if (this.m_burstType.Value == BriroDor.Types.GsmBurstType.Normal || this.m_burstType.Value == BriroDor.Types.GsmBurstType.HsrMix)
                {
                    // This branch runs only when the HSR scheme is manual, since both-auto turns
                    // the manual method off. All five normal-burst select flags are set, including
                    // OSC downlink. Unlike DemodOscDLSlotFlag, this does not consult the AQPSK
                    // auto-detect setting.
                    if (this.m_modSchemeAuto.Value)
                    {
                        m_macMeas.SSyncTsc_selectNbGmskSlotFlag = true;
                        m_macMeas.SSyncTsc_selectNb8PskSlotFlag = true;
                        m_macMeas.SSyncTsc_selectNb16QamSlotFlag = true;
                        m_macMeas.SSyncTsc_selectNb32QamSlotFlag = true;
                        m_macMeas.SSyncTsc_selectNbOscDLSlotFlag = true;
                    }
                    else
                    {
                        // Code analysis requires simplification of switch statement
                        switch ((BriroDor.Types.GsmModSchemeType)this.m_modScheme.Value)
                        {
                            // A manual scheme selects exactly one normal-burst select flag. A
                            // scheme value outside the five listed leaves all of them false.
                            case BriroDor.Types.GsmModSchemeType.Gmsk:    // 0
                                m_macMeas.SSyncTsc_selectNbGmskSlotFlag = true;
                                break;

                            case BriroDor.Types.GsmModSchemeType.Eqpsk:      // 1
                                m_macMeas.SSyncTsc_selectNb8PskSlotFlag = true;
                                break;

                            case BriroDor.Types.GsmModSchemeType.E16qam:     // 2
                                m_macMeas.SSyncTsc_selectNb16QamSlotFlag = true;
                                break;

                            case BriroDor.Types.GsmModSchemeType.E32qam:     // 3
                                m_macMeas.SSyncTsc_selectNb32QamSlotFlag = true;
                                break;


                            case BriroDor.Types.GsmModSchemeType.Aqpsk:      // 4
                                m_macMeas.SSyncTsc_selectNbOscDLSlotFlag = true;
                                break;

                            default:
                                break;
                        }
                    }
                }

                // for HSR burst
                if (this.m_burstType.Value == BriroDor.Types.GsmBurstType.HsrGsm || this.m_burstType.Value == BriroDor.Types.GsmBurstType.HsrMix)
                {
                    // For the HB slots: the auto HSR scheme selects all three, and a manual HSR
                    // scheme selects just the matching one. An unlisted value selects none.
                    if (this.m_modSchemeHsrAuto.Value)
                    {
                        m_macMeas.SSyncTsc_selectHbQpskSlotFlag = true;
                        m_macMeas.SSyncTsc_selectHb16QamSlotFlag = true;
                        m_macMeas.SSyncTsc_selectHb32QamSlotFlag = true;
                    }
                    else
                    {
                        // Code analysis requires simplification of switch statement
                        switch ((BriroDor.Types.GsmHsrModSchemeType)this.m_modSchemeHsr.Value)
                        {
                            case BriroDor.Types.GsmHsrModSchemeType.Qpsk:   // 0 EDGE higher symbol rate mode modulation scheme
                                m_macMeas.SSyncTsc_selectHbQpskSlotFlag = true;
                                break;

                            case BriroDor.Types.GsmHsrModSchemeType.E16qam: // 1
                                m_macMeas.SSyncTsc_selectHb16QamSlotFlag = true;
                                break;

                            case BriroDor.Types.GsmHsrModSchemeType.E32qam: // 2
                                m_macMeas.SSyncTsc_selectHb32QamSlotFlag = true;
                                break;

                            default:
                                break;
                        }
                    }
                }

                // for Access burst
                if (this.m_burstType.Value == BriroDor.Types.GsmBurstType.Access)
                {
                    // For an Access burst only the GMSK access select flag can be set. With a
                    // manual scheme it is set only when the scheme is Gmsk; any other scheme
                    // leaves it false.
                    if (this.m_modSchemeAuto.Value)
                    {
                        m_macMeas.SSyncTsc_selectAccessGmskSlotFlag = true;
                    }
                    else
                    {
                        // Code analysis requires simplification of switch statement
                        switch ((BriroDor.Types.GsmModSchemeType)this.m_modScheme.Value)
                        {
                            case BriroDor.Types.GsmModSchemeType.Gmsk:      // 0
                                m_macMeas.SSyncTsc_selectAccessGmskSlotFlag = true;
                                break;

                            default:
                                break;
                        }
                    }
                }

                // for Sync burst
                if (this.m_burstType.Value == BriroDor.Types.GsmBurstType.Sync)
                {
                    // Sync bursts follow the same rule as access bursts, using the sync GMSK
                    // select flag.
                    if (this.m_modSchemeAuto.Value)
                    {
                        m_macMeas.SSyncTsc_selectSyncGmskSlotFlag = true;
                    }
                    else
                    {
                        // Code analysis requires simplification of switch statement
                        switch ((BriroDor.Types.GsmModSchemeType)this.m_modScheme.Value)
                        {
                            case BriroDor.Types.GsmModSchemeType.Gmsk: // 0
                                m_macMeas.SSyncTsc_selectSyncGmskSlotFlag = true;
                                break;

                            default:
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Chooses the normal-symbol-rate demod flags and writes only five of them: GSM normal, the
        /// three NB EDGE flags and OSC downlink. With an auto scheme, or a manual method other than
        /// ModScheme, all four schemes are on and OSC downlink follows the AQPSK auto-detect
        /// setting. Only the ModScheme manual method narrows demodulation to the single selected
        /// scheme.
        /// </summary>
        private void SetNormalModSchemeFlags()
        {
            BriroDor.Types.GsmIncludeExclude oscDecision;

            if (this.m_modSchemeAuto.Value)
            {
                m_macMeas.DemodGsmNormalSlot = true;
                m_macMeas.DemodEdgeNb8PskSlot = true;
                m_macMeas.DemodEdgeNb16QamSlot = true;
                m_macMeas.DemodEdgeNb32QamSlot = true;
                oscDecision = (BriroDor.Types.GsmIncludeExclude)this.m_aqpskAutoDet.Value;
                m_macMeas.DemodOscDLSlotFlag = (oscDecision == BriroDor.Types.GsmIncludeExclude.Include);
                return;
            }

            // All five flags are cleared before the switch, so exactly one stays true. An
            // unrecognized scheme value leaves none on, which means no normal-rate slot is
            // demodulated.
            if ((BriroDor.Types.GsmManualMethod)this.m_manualMethod.Value == BriroDor.Types.GsmManualMethod.ModScheme)
            {
                // Only the selected modulation scheme is demodulated.
                m_macMeas.DemodGsmNormalSlot = false;
                m_macMeas.DemodEdgeNb8PskSlot = false;
                m_macMeas.DemodEdgeNb16QamSlot = false;
                m_macMeas.DemodEdgeNb32QamSlot = false;
                m_macMeas.DemodOscDLSlotFlag = false;

                switch ((BriroDor.Types.GsmModSchemeType)this.m_modScheme.Value)
                {
                    case BriroDor.Types.GsmModSchemeType.Gmsk:       // 0
                        m_macMeas.DemodGsmNormalSlot = true;
                        break;

                    case BriroDor.Types.GsmModSchemeType.Eqpsk:      // 1
                        m_macMeas.DemodEdgeNb8PskSlot = true;
                        break;

                    case BriroDor.Types.GsmModSchemeType.E16qam:     // 2
                        m_macMeas.DemodEdgeNb16QamSlot = true;
                        break;

                    case BriroDor.Types.GsmModSchemeType.E32qam:     // 3
                        m_macMeas.DemodEdgeNb32QamSlot = true;
                        break;

                    case BriroDor.Types.GsmModSchemeType.Aqpsk:      // 4
                        m_macMeas.DemodOscDLSlotFlag = true;
                        break;

                    default:
                        break;
                }
                return;
            }

            // A manual method other than ModScheme reaches here and demodulates every normal-rate
            // scheme, matching the auto branch above.
            m_macMeas.DemodGsmNormalSlot = true;
            m_macMeas.DemodEdgeNb8PskSlot = true;
            m_macMeas.DemodEdgeNb16QamSlot = true;
            m_macMeas.DemodEdgeNb32QamSlot = true;
            oscDecision = (BriroDor.Types.GsmIncludeExclude)this.m_aqpskAutoDet.Value;
            m_macMeas.DemodOscDLSlotFlag = (oscDecision == BriroDor.Types.GsmIncludeExclude.Include);
        }

        /// <summary>
        /// Writes only the three HB slot flags. An auto HSR scheme, or a manual method other than
        /// ModScheme, enables all three; ModScheme enables just the selected one. It reads the same
        /// m_manualMethod as SetNormalModSchemeFlags, so for a mixed burst one setting governs both
        /// helpers.
        /// </summary>
        private void SetHsrModSchemeFlags()
        {
            if (this.m_modSchemeHsrAuto.Value)
            {
                m_macMeas.DemodEdgeHbQpskSlot = true;
                m_macMeas.DemodEdgeHb16QamSlot = true;
                m_macMeas.DemodEdgeHb32QamSlot = true;
                return;
            }

            if ((BriroDor.Types.GsmManualMethod)this.m_manualMethod.Value == BriroDor.Types.GsmManualMethod.ModScheme)
            {
                // Only the selected HSR modulation scheme is demodulated.
                m_macMeas.DemodEdgeHbQpskSlot = false;
                m_macMeas.DemodEdgeHb16QamSlot = false;
                m_macMeas.DemodEdgeHb32QamSlot = false;

                // The three flags were cleared just above, so an HSR scheme value outside the
                // listed cases leaves no HB slot enabled.
                switch ((BriroDor.Types.GsmHsrModSchemeType)this.m_modSchemeHsr.Value)
                {
                    case BriroDor.Types.GsmHsrModSchemeType.Qpsk:   // 0
                        m_macMeas.DemodEdgeHbQpskSlot = true;
                        break;

                    case BriroDor.Types.GsmHsrModSchemeType.E16qam: // 1
                        m_macMeas.DemodEdgeHb16QamSlot = true;
                        break;

                    case BriroDor.Types.GsmHsrModSchemeType.E32qam: // 2
                        m_macMeas.DemodEdgeHb32QamSlot = true;
                        break;

                    default:
                        break;
                }
                return;
            }

            m_macMeas.DemodEdgeHbQpskSlot = true;
            m_macMeas.DemodEdgeHb16QamSlot = true;
            m_macMeas.DemodEdgeHb32QamSlot = true;
        }
        
		/// <summary>
		/// Handles MAC completion by signalling the measurement control to continue. It then clears
		/// the flag marking the zero-span carrier power stage as completed; this happens after the
		/// signal is raised, not before.
		/// </summary>
		private void OnMacCompleted(object source, System.EventArgs args)
        {
            SignalMeasControlEv(MeasControlEv.DoContinueMeas);

            m_zeroSpanCarrierPowerMeasCompleted = false;
        }

        /// <summary>
        /// The sub-thread running flag is set only when the sender is the Orfs MAC. The finally
        /// block clears it on every exit for that sender, including the early sync-failure return
        /// and any exception thrown from the carrier power setup.
        /// </summary>
        private void OnDemodCompleted(object sender, System.EventArgs args)
        {
            if (sender is BriroDor.MAC.Orfs)
            {
                SetSubThreadRunningFlag();
            }
            try
            {
                if (sender is BriroDor.MAC.Orfs) // It is Ok to re enter here since the flags are ok and the MAC is not running
                {
                    if (m_macMeas.SyncFailed)
                    {
                        // On sync failure, the status bits are copied from the MAC and the control
                        // is signalled to continue. The method then returns without setting
                        // m_demodNotRequiredOrCompleted and without starting the carrier power
                        // measurement.
                        _statusBitsManager.SetStatusBits(m_macMeas.StatusBits);  // Need to update m_StatusBits from  m_MacMeas.StatusBits so that Sync failed error can
                        // be put in error queue.
                        SignalMeasControlEv(MeasControlEv.DoContinueMeas);
                        return;
                    }
                }

                // Reached on a successful Orfs MAC demod, or for any sender that is not the Orfs
                // MAC; such senders skip the sync check entirely. The demod stage is marked done
                // before the carrier power measurement is set up and run.
                m_demodNotRequiredOrCompleted = true;
                SetupAndExecuteCarrierPowerMeas();
            }
            finally
            {
                if (sender is BriroDor.MAC.Orfs)
                {
                    ResetSubThreadRunningFlag();
                }
            }
        }

        /// <summary>
        /// Builds the result for a read/fetch index from 0 to 15 while holding m_lockObj for the
        /// whole build, including the ScpiIndex helper calls. Indexes that apply only to one
        /// measurement method return a single NaN under any other method. Trace indexes whose trace
        /// is still null return a single 0.0. Any index outside 0 to 15 returns null.
        /// </summary>
        private ListValue UpdateMeasReadFetchData(int index)
        {
            lock (m_lockObj)
            {
                switch (index)
                {
                    case 0:
                        //  Returns the average power of selected offset frequency channel. Available when Meas Method is Multi-offset.
                        if (m_measMethod.Value == BriroDor.MAC.Orfs.MeasMethod.MultiOffset)
                        {
                            // When no IQ data exists yet, a one-element float list holding 0 is
                            // returned instead of null.
                            if (m_macMeas.IqData == null)
                            {
                                return new SAListValue<float>(new float[1]);
                            }
                            else
                            {
                                return m_macMeas.IqData.GetSAListValue();
                            }
                        }
                        else
                        {
                            return new ListValue(double.NaN);
                        }
                    // The number of values depends on the method: 120 for multi-offset, 4 for
                    // single offset and 5 for adaptive, as built by ScpiIndex1Results.
                    case 1:
                        //  Returns an array of scalar power values for Multi Offset, worst case individual offset frequency channel in single offset, or worst case measurement for adaptive
                        return new ListValue(ScpiIndex1Results());

                    case 2:
                        // Frame averaged trace for single offset from start to stop
                        if (m_measMethod.Value == BriroDor.MAC.Orfs.MeasMethod.SingleOffset)
                        {
                            // Indexes 2 and 3 read m_traceArray slots 0 and 1 for single offset,
                            // and indexes 4 and 5 read slots 2 and 3 for adaptive. A null trace
                            // gives a single 0.0, which differs from the NaN returned under the
                            // wrong method.
                            if (m_traceArray[0].Value != null)
                            {
                                return m_traceArray[0].Value;
                            }
                            else
                            {
                                return new ListValue(0.0);
                            }
                        }
                        else
                        {
                            return new ListValue(double.NaN);
                        }
                    case 3:
                        // Frame averaged trace for single offset from carrier freq to stop
                        if (m_measMethod.Value == BriroDor.MAC.Orfs.MeasMethod.SingleOffset)
                        {
                            if (m_traceArray[1].Value != null)
                            {
                                return m_traceArray[1].Value;
                            }
                            else
                            {
                                return new ListValue(0.0);
                            }
                        }
                        else
                        {
                            return new ListValue(double.NaN);
                        }
                    case 4:
                        // A frequency vs. power data trace which is a merged trace in adaptive method. Not supported in  non-adaptive method.
                        if (m_measMethod.Value == BriroDor.MAC.Orfs.MeasMethod.Adaptive)
                        {
                            if (m_traceArray[2].Value != null)
                            {
                                return m_traceArray[2].Value;
                            }
                            else
                            {
                                return new ListValue(0.0);
                            }
                        }
                        else
                        {
                            return new ListValue(double.NaN);
                        }
                    case 5:
                        // A frequency vs. power data trace which has Gaussian shape and is power-averaged over multiple frames in adaptive method. Not supported in  non-adaptive method.
                        if (m_measMethod.Value == BriroDor.MAC.Orfs.MeasMethod.Adaptive)
                        {
                            if (m_traceArray[3].Value != null)
                            {
                                return m_traceArray[3].Value;
                            }
                            else
                            {
                                return new ListValue(0.0);
                            }
                        }
                        else
                        {
                            return new ListValue(double.NaN);
                        }
                    case 6:
                        //  Returns an array of scalar limits values for Multi Offset
                        if (m_measMethod.Value == BriroDor.MAC.Orfs.MeasMethod.MultiOffset)
                        {
                            // Indexes 6, 8 and 10 return stored result arrays, and only in
                            // multi-offset. Under the other methods each returns a single NaN.
                            return new ListValue(ScpiIndex6Results());
                        }
                        else
                        {
                            return new ListValue(double.NaN);
                        }

                    // Transmit power is returned under every measurement method, with no method
                    // check.
                    case 7:
                        //  Returns transmit power in dBm
                        return new ListValue(m_transmitPowerResult.Value);

                    case 8:
                        //  Returns Delta dB summary values for all supported offsets when measurement is MultiOffset.  Not Supported for adaptive and single offset.
                        if (m_measMethod.Value == BriroDor.MAC.Orfs.MeasMethod.MultiOffset)
                        {
                            return new ListValue(ScpiIndex8Results());
                        }
                        else
                        {
                            return new ListValue(double.NaN);
                        }


                    case 9:
                        // Individual carrier power values [dBm].
                        return new ListValue(ScpiIndex9Results());

                    case 10:
                        // Test limits used, at each offset frequency in the order of test limits defined by standards. In these single scalar values,
                        // the least value in an offset range in the order of test limits defined by standards is taken.  Only valid for non-adaptive
                        if (m_measMethod.Value == BriroDor.MAC.Orfs.MeasMethod.MultiOffset)
                        {
                            return new ListValue(ScpiIndex10Results());
                        }
                        else
                        {
                            return new ListValue(double.NaN);
                        }

                    // No method check applies here. The length comes from the carrier count and
                    // BTS class inside ScpiIndex11Results.
                    case 11:
                        return new ListValue(ScpiIndex11Results());

                    case 12:
                        // Custom Band information.
                        if (m_bandInfoList != null && m_bandInfoList.Length > 0)
                        {
                            // Four values per band, in the same layout as ScpiIndex12Results.
                            // Example: 3 bands give 12 values, ordered offset or absolute centre,
                            // delta power, absolute centre, worst absolute frequency for band 0,
                            // then band 1, then band 2. A null or empty band list gives a single
                            // 0.0.
                            double[] offsetResult = new double[((m_bandInfoList.Length)) * 4];      // 4 Results per band.
                            for (int i = 0; i < ((m_bandInfoList.Length)); i++)
                            {
                                offsetResult[(4 * i)] = m_bandInfoList[i].OffsetFreq;            // Band Center Freq., Offset or Absolute depending on condition.
                                offsetResult[(4 * i) + 1] = m_bandInfoList[i].DeltaPower;          // Delta Power.
                                offsetResult[(4 * i) + 2] = m_bandInfoList[i].AbsFreq;            // Band Center Freq.
                                offsetResult[(4 * i) + 3] = m_bandInfoList[i].WorstAbsFreq;       // Worst Offset Freq of all bands.
                            }
                            return new ListValue(offsetResult);

                        }
                        else
                        {
                            return new ListValue(new double[] { 0.0 });//Just to return something if device is idle.
                        }
                    case 13:
                        // Custom Freq Exception List information.
                        if (m_freqExcepModeListForScpiIndex13 != null && m_freqExcepModeListForScpiIndex13.Length > 0)
                        {
                            // Two values per entry, absolute frequency then exception mode, in the
                            // same layout as ScpiIndex13Results. A null or empty list gives a
                            // single 0.0.
                            double[] freqResult = new double[((m_freqExcepModeListForScpiIndex13.Length)) * 2];      // 2 Results per band.
                            for (int i = 0; i < ((m_freqExcepModeListForScpiIndex13.Length)); i++)
                            {
                                freqResult[(2 * i)] = m_freqExcepModeListForScpiIndex13[i].AbsFreq;            // Band Center Freq.
                                freqResult[(2 * i) + 1] = m_freqExcepModeListForScpiIndex13[i].ExcepMode;      // Exception Mode.
                            }
                            return new ListValue(freqResult);
                        }
                        else
                        {
                            return new ListValue(new double[] { 0.0 });//Just to return something if device is idle.
                        }

                    case 14:
                        //Eerror code 859 returns NAN if W-CDMA and E8 Nb02 eventually for others(GSM/EDGE error this query already). 
                       
                        if ((((BriroDor.MAC.Orfs.MeasType)m_measType.Value) != BriroDor.MAC.Orfs.MeasType.Adaptive) && //  GSM/EDGE we send NAN as MeasType is adaptive
                            (((BriroDor.Types.GsmBtsClass)m_btsClass.Value) != BriroDor.Types.GsmBtsClass.WCDMA) && // WCDMA 
                            (m_radioDevice.Value == BriroDor.Types.RadioDevice.E8) )                                 // E8 
                        {
                            return new ListValue(ScpiIndex14Results());
                        }
                        else
                        {
                            return new ListValue(double.NaN);
                        }

                    case 15:
                        // The license check runs before ScpiIndex15Results. Without the license,
                        // the result is NaN rather than the single zero that an invalid
                        // multicarrier state produces.
                        if (!GsmCommonUtilities.IsEnhancedCLicensed())  // GUI feature, but be accessible in SCPI query:ampt
                        {
                            return new ListValue(double.NaN);
                        }

                        return new ListValue(ScpiIndex15Results());

                    // An unsupported index returns null rather than a NaN list.
                    default:
                        return null;
                }
            }
        }

        /// <summary>
        /// Produces the same value as the multi-offset branch of index 0, but without the
        /// measurement-method check and without taking m_lockObj.
        /// </summary>
        private SAListValue<float> CopyIqDataToSaListValue()
        {
            if (m_macMeas.IqData == null)
            {
                return new SAListValue<float>(new float[1]);
            }
            else
            {
                return m_macMeas.IqData.GetSAListValue();
            }
        }

        /// <summary>
        /// Multi-offset copies the first 120 entries of MultiOffsetResults, and single offset
        /// copies the first 4 of SingleOffsetResults; both results are new arrays. Adaptive packs
        /// the five worst-case values in the order listed below. Any other method value leaves the
        /// result null.
        /// </summary>
        internal double[] ScpiIndex1Results()
        {
            double[] returnValue = null;

            switch ((m_measMethod.Value))
            {
                case BriroDor.MAC.Orfs.MeasMethod.MultiOffset:
                    returnValue = new double[120];
                    for (int i = 0; i < 120; i++)
                    {
                        returnValue[i] = m_macMeas.MultiOffsetResults[i];
                    }
                    break;

                case BriroDor.MAC.Orfs.MeasMethod.SingleOffset:
                    returnValue = new double[4];
                    for (int i = 0; i < 4; i++)
                    {
                        returnValue[i] = m_macMeas.SingleOffsetResults[i];
                    }
                    break;

                case BriroDor.MAC.Orfs.MeasMethod.Adaptive:
                    // worstFrequency        : Freq of MC carrier with wrosed power in adaptive mode
                    // worstOffsetFrequency  : Offset freq. of worst fail in adaptive mode
                    // worstPower            : Power of worst fail in adaptive mode
                    // worstPowerRelativeToLimit : Worst Power of failure relative to limit
                    // worstPowerRelativeToReference : Worst Power relative to reference

                    returnValue = new double[5];
                    returnValue[0] = m_worstFrequency.Value;
                    returnValue[1] = m_worstOffsetFrequency.Value;
                    returnValue[2] = m_worstPower.Value;
                    returnValue[3] = m_worstPowerRelativeToLimit.Value;
                    returnValue[4] = m_worstPowerRelativeToReference.Value;
                    break;
            }

            return returnValue;
        }

        /// <summary>
        /// ScpiIndex6, 8, 9 and 10 return the stored arrays themselves, not copies, so a caller
        /// that writes into the returned array changes the stored results.
        /// </summary>
        internal double[] ScpiIndex6Results()
        {
            return m_scpiIndex6;
        }

        internal double[] ScpiIndex8Results()
        {
            return m_scpiIndex8;
        }

        internal double[] ScpiIndex9Results()
        {
            return m_scpiIndex9;
        }

        internal double[] ScpiIndex10Results()
        {
            return m_scpiIndex10;
        }

        /// <summary>
        /// The length is 16 + 10 × numOfCarriers, and only that many leading entries of
        /// m_scpiIndex11 are copied, so that array must hold at least that many. Example: 4
        /// carriers give 9 + 24 + 7 + 16 = 56 values. WCDMA forces one carrier, giving 26 values
        /// whatever the carrier count parameter says.
        /// </summary>
        internal double[] ScpiIndex11Results()
        {
            // This must be the length of this array 9 + (6 * numOfCarriers) + 7 + (4 * numOfCarriers)...only!
            int numOfCarriers;
            if ((BriroDor.Types.GsmBtsClass)this.m_btsClass.Value == BriroDor.Types.GsmBtsClass.WCDMA )
            {
                numOfCarriers = 1;
            }
            else
            {
                // The carrier count parameter is read through its IParameter<int> view.
                numOfCarriers = ((Keysight.SA.Data.IParameter<int>)this.m_numOfCarriers).Value;
            }

            double[] returnValue = new double[(9 + 6 * numOfCarriers + 7 + (4 * numOfCarriers))];

            for (int i = 0; i < returnValue.Length; i++)
            {
                returnValue[i] = m_scpiIndex11[i];
            }

            return returnValue;
        }

        /// <summary>
        /// Packs four values per band: offset or absolute centre, delta power, absolute centre,
        /// worst absolute frequency. With no bands the result is a one-element array holding 0.
        /// </summary>
        internal double[] ScpiIndex12Results()
        {
            if ((m_bandInfoList != null) && (m_bandInfoList.Length > 0))
            {
                double[] returnValue = new double[(m_bandInfoList.Length) * 4];   // 4 Results per band.
                for (int i = 0; i < ((m_bandInfoList.Length)); i++)
                {
                    returnValue[4 * i] = m_bandInfoList[i].OffsetFreq;             // Band Center Freq., Offset or Absolute depending on condition.
                    returnValue[(4 * i) + 1] = m_bandInfoList[i].DeltaPower;           // Delta Power.
                    returnValue[(4 * i) + 2] = m_bandInfoList[i].AbsFreq;             // Band Center Freq.
                    returnValue[(4 * i) + 3] = m_bandInfoList[i].WorstAbsFreq;        // Worst Offset Freq of all bands.
                }

                return returnValue;

            }
            else
            {
                double[] returnValue = new double[1];
                return returnValue;//Just to return something if device is idle.
            }
        }

        /// <summary>
        /// Packs two values per exception entry: absolute centre frequency, then exception mode.
        /// With no entries the result is a one-element array holding 0.
        /// </summary>
        internal double[] ScpiIndex13Results()
        {
                        if ((m_freqExcepModeListForScpiIndex13 != null) && (m_freqExcepModeListForScpiIndex13.Length > 0))
            {
                double[] returnValue = new double[(m_freqExcepModeListForScpiIndex13.Length) * 2];   // 2 Results per band.
                for (int i = 0; i < ((m_freqExcepModeListForScpiIndex13.Length)); i++)
                {
                    returnValue[(2 * i)] = m_freqExcepModeListForScpiIndex13[i].AbsFreq;             // Band Center Freq.
                    returnValue[(2 * i) + 1] = m_freqExcepModeListForScpiIndex13[i].ExcepMode;      // Exception Mode.
                }

                return returnValue;

            }
            else
            {
                double[] returnValue = new double[1];
                return returnValue;//Just to return something if device is idle.
            }
        }

        /// <summary>
        /// Returns two values: the "Total Power" amplitude parameter from m_data, and the
        /// "ActualMCBtsClass" enum parameter converted to its integer code.
        /// </summary>
        internal double[] ScpiIndex14Results()
        {      
            //Eerror code 859 returns NAN if W-CDMA and E8 Nb02 eventually for others(GSM/EDGE error this query already). 
            double[] itemForIndex14 = new double[2];
            itemForIndex14[0] = ((Keysight.SA.Data.IParameter<double>)this.m_data.SafeGet<Keysight.SA.Data.IAmplitudeParameter>("Total Power")).Value;
            itemForIndex14[1] = (int)((Keysight.SA.Data.IDataObject)this.m_data.SafeGet<Keysight.SA.Data.IEnumParameter>("ActualMCBtsClass")).Value;
            return itemForIndex14;
        }

        /// <summary>
        /// Packs eight values per adaptive band point. In order: absolute centre, offset centre,
        /// their difference (absolute minus offset), delta before, delta after, limit-test pass as
        /// 1.0 or 0.0, exception type, and a worst absolute frequency. An invalid multicarrier
        /// state, or a point count of zero, returns a one-element array holding 0.
        /// </summary>
        internal double[] ScpiIndex15Results()
        {
            if ( !IsScpiIndex15ResultValid() )
            {
                return new double[1];
            }

            int mcCount = 0;

            // Exception points are counted only for non-WCDMA classes. Example: 2 exception and 3
            // non-exception points give 5 points and 40 values for a non-WCDMA class, but 3 points
            // and 24 values for WCDMA.
            if ((BriroDor.Types.GsmBtsClass)m_btsClass.Value != BriroDor.Types.GsmBtsClass.WCDMA )
            {
                mcCount = m_numOfExceptionPointsForAdaptive.Value;
            }

            int exceptionPointsCount = mcCount + m_numOfNonExceptionPointsForAdaptive.Value;

            if (0 == exceptionPointsCount)
            {
                return new double[1];
            }

            double[] returnValue = new double[(int)(exceptionPointsCount * 8)];

            for (int i = 0; i < exceptionPointsCount; ++i)
            {
                double bandAbsCenterFreq = m_bandAbsCenterFreqArray[i].Value;

                returnValue[8 * i] = bandAbsCenterFreq;
                returnValue[8 * i + 1] = m_bandOfstCenterFreqArray[i].Value;
                // The third value is absolute minus offset centre. Example: absolute 900.2e6 and
                // offset 0.2e6 give 900.0e6.
                returnValue[8 * i + 2] = m_bandAbsCenterFreqArray[i].Value - m_bandOfstCenterFreqArray[i].Value;



                int exceptionType = m_bandExceptionTypeArray[i].Value;
                returnValue[8 * i + 3] = m_deltaBeforeArray[i].Value;
                returnValue[8 * i + 4] = m_deltaAfterArray[i].Value;
                returnValue[8 * i + 5] = m_limitTestResultsForAdaptive[i].Value ? 1.0 : 0.0;
                returnValue[8 * i + 6] = m_bandExceptionTypeArray[i].Value;

                // For a non-positive exception type, both delta values are replaced by the
                // DeltaPower of the band whose AbsFreq exactly equals this point's absolute
                // centre, and slot 7 takes that band's worst frequency. When no band matches, the
                // array deltas remain and slot 7 stays 0. A positive type puts the point's own
                // absolute centre in slot 7.
                if (exceptionType <= 0)
                {
                    foreach (BriroDor.MAC.Orfs.BandInfo bandInfo in m_bandInfoList)
                    {
                        if (bandInfo.AbsFreq == bandAbsCenterFreq)
                        {
                            returnValue[8 * i + 3] = bandInfo.DeltaPower;
                            returnValue[8 * i + 4] = bandInfo.DeltaPower;
                            returnValue[8 * i + 7] = bandInfo.WorstAbsFreq;
                            break;
                        }
                    }
                }
                else
                {
                    returnValue[8 * i + 7] = bandAbsCenterFreq;
                }
            }

            return returnValue;
        }

        /// <summary>
        /// The result is valid only when the multicarrier limit exception is on, the exception type
        /// is Multicarrier, and the adaptive limit-test results exist with at least one entry. Any
        /// one condition failing makes it invalid.
        /// </summary>
        private bool IsScpiIndex15ResultValid()
        {
            if ( !m_multiCarrierLimitException.Value ||
                 (BriroDor.MAC.Orfs.TestLimitExceptionType)m_testLimitExceptionType.Value != BriroDor.MAC.Orfs.TestLimitExceptionType.Multicarrier ||
                 m_limitTestResultsForAdaptive == null ||
                 m_limitTestResultsForAdaptive.Size <= 0 )
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The magnifier and complex flag are filled in before any validity check, so they are
        /// computed even for indexes that are then rejected. Indexes from 0 to NUM_OF_SCPI_TRACES −
        /// 1 start as valid. Frequency requests then exclude indexes 1, 6 and 7, and time requests
        /// exclude 0, 1, 6 and 7. Example: index 0 is valid for a frequency request but not for a
        /// time request. The command-type checks only clear validity, so an out-of-range index is
        /// never made valid.
        /// </summary>
        protected override bool GetCalcDataParameters(CalcDataCommandType commandType, int index, out double xMagnifier, out bool isComplex)
        {
            xMagnifier = this.GetXMagnifierOfTrace(index);
            isComplex = this.IsComplexTrace(index);

            bool valid;
            if (0 <= index && index < NUM_OF_SCPI_TRACES)
            {
                valid = true;
            }
            else
            {
                valid = false;
            }

            if (commandType == BriroDor.Application.CalcDataCommandType.Frequency)
            {
                switch (index)
                {
                    case 1:
                    case 6:
                    case 7:
                        valid = false;
                        break;
                    default:
                        break;
                }
            }

            if (commandType == BriroDor.Application.CalcDataCommandType.Time)
            {
                if (index == 0 || index == 1 || index == 6 || index == 7)
                {
                    valid = false;
                }
            }

            return valid;
        }
    }
}
