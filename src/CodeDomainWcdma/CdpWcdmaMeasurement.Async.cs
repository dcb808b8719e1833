/*
 * Copies one finished measurement's results from the MAC measurement object `m_macMeas` into this
 * measurement's trace and scalar-result holders, then packs the scalars. Most vector results go
 * through `ListValueUtil.CopyAndGetSAListValue`, each with its own `_Copy` buffer field, and the
 * returned list becomes the trace value. A few traces pick their source from mode checks
 * (`IsResultOfIorQ`, `IsPackedMode`, `IsBase`), and the detected scramble code is derived
 * arithmetically. Every field must be assigned before the closing `PackScalarResults` calls, which
 * run last.
 */
#region Namespaces


using System.Linq;

using Agilent.Common.MemoryManager;
using BriroDor.MAC;

using Keysight.SA.Data;

using BriroDor.Application;
using BriroDor.Measurements.DemodMeasUtil;
using BriroDor.Instrument.Shared;
using BriroDor.Instrument.Shared.Utils;
using BriroDor.Dsp;
using BriroDor.GpsaEngine;
using BriroDor.MacUtilities;

#endregion

namespace BriroDor.Measurements.CodeDomainWcdma
{
    /// <summary>
    /// Measurement class
    /// </summary>
    public partial class CdpWcdmaMeasurement: MeasurementBase, IIQCaptureMeasurement
    {

        #region Measurement

        /// <summary>
        /// Reads the results from `m_macMeas` and assigns them to result fields; it does not start
        /// or wait for a measurement, so it belongs after the MAC side has produced results.
        /// </summary>
        private void CopyMeasResultsFromMac()
        {
            // get Vector Results from mstate
            m_traceArray[2].Value = ListValueUtil.CopyAndGetSAListValue(m_macMeas.CodeDomainPowerVr, m_CodeDomainPowerVr_Copy);
            // Each trace slot is paired with its own buffer field, so two slots never share a
            // buffer; reusing a buffer for another slot would tie the two trace values to the same
            // storage.
            m_traceArray[3].Value = ListValueUtil.CopyAndGetSAListValue(m_macMeas.SymbolRateVr, m_SymbolRateVr_Copy);
            m_traceArray[4].Value = ListValueUtil.CopyAndGetSAListValue(m_macMeas.ActiveStateVr, m_ActiveStateVr_Copy);
            m_traceArray[5].Value = ListValueUtil.CopyAndGetSAListValue(m_macMeas.SymbolEvmVr, m_symbolEvmVr_Copy);
            m_traceArray[6].Value = ListValueUtil.CopyAndGetSAListValue(m_macMeas.SymbolMagErrorVr, m_symbolMagErrorVr_Copy);
            m_traceArray[7].Value = ListValueUtil.CopyAndGetSAListValue(m_macMeas.SymbolPhaseErrorVr, m_symbolPhaseErrorVr_Copy);
            m_traceArray[8].Value = ListValueUtil.CopyAndGetSAListValue(m_macMeas.CorrectedIqVr, m_correctedIqVr_Copy);
            m_traceArray[9].Value = ListValueUtil.CopyAndGetSAListValue(m_macMeas.SymbolPowerVr, m_symbolPowerVr_Copy);
            m_traceArray[10].Value = ListValueUtil.CopyAndGetSAListValue(m_macMeas.ChipPowerVr, m_chipPowerVr_Copy);
            // Trace 11 takes either the I-or-Q bits or all demod bits, chosen by
            // `IsResultOfIorQ()`. Both branches pass the same `m_demodBitsAllVr_Copy` buffer.
            m_trace11.Value = IsResultOfIorQ() ? ListValueUtil.CopyAndGetSAListValue(
						m_macMeas.DemodBitsIorQVr, m_demodBitsAllVr_Copy) : ListValueUtil.CopyAndGetSAListValue(m_macMeas.DemodBitsAllVr, m_demodBitsAllVr_Copy);
            m_traceDemodBits.Value = ListValueUtil.CopyAndGetSAListValue(m_macMeas.DemodBitsVr, m_demodBitsVr_Copy);
            // In non-packed mode, trace 12 gets the same value object assigned to
            // `m_traceDemodBits` on the line above, so that line must run first or trace 12 would
            // hold the previous measurement's bits.
            m_trace12.Value = IsPackedMode() ? ListValueUtil.CopyAndGetSAListValue(m_macMeas.DemodBitsPackedVr, m_demodBitsPackedVr_Copy) : m_traceDemodBits.Value;

            // new vector result of code errors
            m_traceArray[CDM_VRES_CODE_ERRORS].Value = ListValueUtil.CopyAndGetSAListValue(m_macMeas.CodeDomainErrorVr, m_CodeDomainErrorVr_Copy);

            // new vector result of mod scheme
            m_traceArray[CDM_VRES_MOD_SCHEME].Value = new SAListValue<double>(m_macMeas.ModSchemeSlotVr);

            // new traces
            m_traceSymbolWidth.Value = ListValueUtil.CopyAndGetSAListValue(m_macMeas.SymbolWidthVr, m_SymbolWidthVr_Copy);

            // new EVM result: HARQ-CQI trace is for HSDPA, x axis unit in slot
            WcdmaCommonUtil.CopyToArray(m_macMeas.SlotHarqCqiVr, ref m_slotHArqCqiTrace);
            // `m_slotHArqCqiTrace` is filled by reference through `CopyToArray` and then wrapped
            // in a new `SAListValue`. The mod-scheme trace above instead wraps the MAC array
            // `ModSchemeSlotVr` directly, with no buffer field.
            m_traceSlotHArqCqi.Value = new SAListValue<double>(m_slotHArqCqiTrace);

            // get scalar results from mstate
            // from overall channel measurements
            m_sresSymbolEvmRms.Value = m_macMeas.SymbolEvmRmsSr;
            // Scalar results are plain value assignments from the matching MAC properties, in the
            // order of the panels named in the comments.
            m_sresSymbolEvmPeak.Value = m_macMeas.SymbolEvmPeakSr;
            m_sresSymbolMagError.Value = m_macMeas.SymbolMagErrorSr;
            m_sresSymbolPhaseError.Value = m_macMeas.SymbolPhaseErrorSr;
            m_sresTotalPowerByChip.Value = m_macMeas.TotalPowerByChipSr;
            m_sresAvgChannelPower.Value = m_macMeas.AvgChanPowerSr;
            // A single result field, `m_sresTDpch`, carries `TDpchSr` when `IsBase()` is true and
            // `THsDpcchSr` otherwise, so its meaning depends on that mode.
            m_sresTDpch.Value = IsBase() ? m_macMeas.TDpchSr : m_macMeas.THsDpcchSr;
            m_sresTotalPowerByCdp.Value = m_macMeas.TotalPowerByCdpSr;
            m_sresTotalActivePower.Value = m_macMeas.TotalActivePowerSr;
            m_sresPilotPower.Value = m_macMeas.PilotPowerSr;
            m_sresMaxActivePower.Value = m_macMeas.MaxActivePowerSr;
            m_sresAvgActivePower.Value = m_macMeas.AvgActivePowerSr;
            m_sresMaxInactivePower.Value = m_macMeas.MaxInactivePowerSr;
            m_sresAvgInactivePower.Value = m_macMeas.AvgInactivePowerSr;
            m_sresNumOfActiveChannel.Value = m_macMeas.NumOfActiveChannelsSr;
            m_sresPSchPower.Value = m_macMeas.PSchPowerSr;
            m_sresSSchPower.Value = m_macMeas.SSchPowerSr;
            m_sresDpcchPower.Value = m_macMeas.DpcchPowerSr;
            m_sresDpcchBetaNominal.Value = m_macMeas.DpcchBetaNominalSr;
            m_sresDpcchBetaMeasured.Value = m_macMeas.DpcchBetaMeasuredSr;
            m_sresDpdchBetaNominal.Value = m_macMeas.DpdchBetaNominalSr;
            m_sresDpdchBeta1Measured.Value = m_macMeas.DpdchBeta1MeasuredSr;
            m_sresDpdchBeta2Measured.Value = m_macMeas.DpdchBeta2MeasuredSr;
            m_sresDpdchBeta3Measured.Value = m_macMeas.DpdchBeta3MeasuredSr;
            m_sresDpdchBeta4Measured.Value = m_macMeas.DpdchBeta4MeasuredSr;
            m_sresDpdchBeta5Measured.Value = m_macMeas.DpdchBeta5MeasuredSr;
            m_sresDpdchBeta6Measured.Value = m_macMeas.DpdchBeta6MeasuredSr;
            m_sresIChanAvgActivePower.Value = m_macMeas.IChanAvgActivePowerSr;
            m_sresIChanMaxInactivePower.Value = m_macMeas.IChanMaxInactivePowerSr;
            m_sresQChanAvgActivePower.Value = m_macMeas.QChanAvgActivePowerSr;
            m_sresQChanMaxInactivePower.Value = m_macMeas.QChanMaxInactivePowerSr;
            m_sresHsDpcchBetaNominal.Value = m_macMeas.HsDpcchBetaNominalSr;
            m_sresHsDpcchBetaMeasured.Value = m_macMeas.HsDpcchBetaMeasuredSr;
            // The MAC's `ModSchemeSr` is cast to int for the result field.
            m_sresModScheme.Value = (int)m_macMeas.ModSchemeSr;
            m_sresFirstSlotNumber.Value = m_macMeas.FirstSlotNumChSr;
            m_sresChannelCde.Value = m_macMeas.ChannelCdeSr;
            // `SyncSlotFormatUsed` feeds this numeric result and, further down, the slot-format
            // string result as well.
            m_sresDpcchSlotFormat.Value = m_macMeas.SyncSlotFormatUsed;
            m_sresPrachPreambleSignature.Value = m_macMeas.PreambleSignatureSr;
            m_sresEDpcchBetaNominal.Value = m_macMeas.EDpcchBetaNominalSr;
            m_sresEDpcchBetaMeasured.Value = m_macMeas.EDpcchBetaMeasuredSr;
            m_sresEDpdch1IBetaMeasured.Value = m_macMeas.EDpdchBeta1IMeasuredSr;
            m_sresEDpdch1QBetaMeasured.Value = m_macMeas.EDpdchBeta1QMeasuredSr;
            m_sresEDpdch2IBetaMeasured.Value = m_macMeas.EDpdchBeta2IMeasuredSr;
            m_sresEDpdch2QBetaMeasured.Value = m_macMeas.EDpdchBeta2QMeasuredSr;

            // detected scramble code
            if (m_primaryScrambleCodeAuto.Value)
            {
                // `codeSource` is the integer value of the selected scramble-code type enum.
                int codeSource = (int)m_scrambleCodeType.Value;

                int detectedCode = m_macMeas.DownlinkPrimaryScramblingCodeNoDetected;
                // Subtracts `codeSource * 8192` from the detected code, then shifts right by 4,
                // which divides by 16 and rounds toward negative infinity. For example, with
                // `codeSource` 1 and a detected value of 8352: 8352 − 8192 = 160, and 160 >> 4 =
                // 10. A result below zero stays negative after the shift.
                m_sresDetectedPScrambleCode.Value = (detectedCode - codeSource * 8192) >> 4;
            }
            else
            {
                // When automatic detection is off, `NaN` is stored so the result never shows a
                // code left over from an earlier run.
                m_sresDetectedPScrambleCode.Value = double.NaN;
            }

            // HS-DPCCH summary table:
            m_sresHsDpcchCodeLevel.Value = m_macMeas.HsDpcchCodeLevelSr;
            // These HS-DPCCH assignments are level, code number and IQ phase, taken from MAC
            // scalars of the same name.
            m_sresHsDpcchCodeIndex.Value = m_macMeas.HsDpcchCodeNumberSr;
            m_sresHsDpcchCodeIqPhase.Value = m_macMeas.HsDpcchCodeIqPhaseSr;

            //summary panel 2
            m_sresMeasOffsetSlotIndex.Value = (m_macMeas.FirstPcgIndex + m_macMeas.DemodAnalysisPCGOffset) % NUM_OF_SLOTS_IN_FRAME;
            // The same `SyncSlotFormatUsed` value is converted to its display string here.
            m_sresUplinkDpcchSlotFormatStr.Value = GetUplinkDpcchSlotFormatString(m_macMeas.SyncSlotFormatUsed);
            m_sresIChanAvgInactivePower.Value = m_macMeas.IChanAvgInactivePowerSr;
            m_sresQChanAvgInactivePower.Value = m_macMeas.QChanAvgInactivePowerSr;

            //detailed table
            m_sresDpdch1CodeLevel.Value = m_macMeas.Dpdch1CodeLevelSr;
            m_sresDpdch1CodeIndex.Value = m_macMeas.Dpdch1CodeNumberSr;
            m_sresDpdch2CodeLevel.Value = m_macMeas.Dpdch2CodeLevelSr;
            m_sresDpdch2CodeIndex.Value = m_macMeas.Dpdch2CodeNumberSr;
            m_sresDpdch3CodeLevel.Value = m_macMeas.Dpdch3CodeLevelSr;
            m_sresDpdch3CodeIndex.Value = m_macMeas.Dpdch3CodeNumberSr;
            m_sresDpdch4CodeLevel.Value = m_macMeas.Dpdch4CodeLevelSr;
            m_sresDpdch4CodeIndex.Value = m_macMeas.Dpdch4CodeNumberSr;
            m_sresDpdch5CodeLevel.Value = m_macMeas.Dpdch5CodeLevelSr;
            m_sresDpdch5CodeIndex.Value = m_macMeas.Dpdch5CodeNumberSr;
            m_sresDpdch6CodeLevel.Value = m_macMeas.Dpdch6CodeLevelSr;
            m_sresDpdch6CodeIndex.Value = m_macMeas.Dpdch6CodeNumberSr;

            // EDPDCH detailed table
            m_sresEDpdch1ICodeLevel.Value = m_macMeas.EDpdch1ICodeLevelSr;
            m_sresEDpdch1ICodeIndex.Value = m_macMeas.EDpdch1ICodeNumberSr;
            m_sresEDpdch1QCodeLevel.Value = m_macMeas.EDpdch1QCodeLevelSr;
            m_sresEDpdch1QCodeIndex.Value = m_macMeas.EDpdch1QCodeNumberSr;
            m_sresEDpdch2ICodeLevel.Value = m_macMeas.EDpdch2ICodeLevelSr;
            m_sresEDpdch2ICodeIndex.Value = m_macMeas.EDpdch2ICodeNumberSr;
            m_sresEDpdch2QCodeLevel.Value = m_macMeas.EDpdch2QCodeLevelSr;
            m_sresEDpdch2QCodeIndex.Value = m_macMeas.EDpdch2QCodeNumberSr;

            //DPRACH
            m_sresFirstSlotNumberCh.Value = m_macMeas.FirstSlotNumChSr;

            //view settings panel:
            m_sresNumPilotBits.Value = m_macMeas.NumPilotBitsSr;
            m_sresChannelType.Value = m_macMeas.ChannelTypeSr;
            m_sresSampleRate.Value = m_macMeas.SampleRateSr;
            m_sresCodeLevel.Value = m_macMeas.DemodAnalysisCodeLevel;
            m_sresCodeNumber.Value = m_macMeas.DemodAnalysisCodeIndex;
            // The MAC reports the IQ part as a string; it is converted to the enum type this
            // result field holds.
            m_sresIqPart.Value = ConvertIqPartSringToEnum(m_macMeas.DemodAnalysisIQPart);
            m_sresMeasOffset.Value = m_macMeas.DemodAnalysisPCGOffset;
            m_sresMeasInterval.Value = m_macMeas.DemodAnalysisPCGInterval;


            // from MAC
            m_sresCodeDomainComposite.Value = m_macMeas.Composite;
            // The composite symbol rate is not read from the MAC. It is computed from the
            // composite off code level by `WcdmaDemodCommon.GetSymbolRate`.
            m_sresCodeDomainCompositeSymbolRate.Value = WcdmaDemodCommon.GetSymbolRate(m_macMeas.CompositeOffCodeLevel);

            // Packing runs after every scalar above has been set, so anything added to this method
            // must be assigned before these two calls, or it won't be included in the packed
            // results.
            PackScalarResults();
            PackScalarResults15();
        }
        #endregion
    }
}
