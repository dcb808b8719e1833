/*
 * Serves stored trace results to read and fetch queries and tells the calc-data command path each
 * trace's x-axis scale, complex flag and which requests it accepts. It also reacts to a diagnostic
 * change of data source by updating the acquisition settings and restarting. It keeps snapshots of
 * the mode and post-process settings so later comparisons can tell whether firmware must be
 * reloaded or results recalculated. Finally, it copies the last acquired IQ block into the capture
 * buffer of a parent application that supports IQ capture. It also holds small helpers that read
 * device type, capture interval and HSDPA state from the measurement's parameters.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Timers;
using System.Xml.Serialization;

using Keysight.Ccl.Api.UI;

using Agilent.TMFrameworkInternal;
using Agilent.TMFrameworkInternal.InstrumentIO;
using Agilent.TMFrameworkInternal.DataVisualization;

using Agilent.Physics;
using BriroDor.Application;
using BriroDor.MAC;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.PlatformDatabase;
using BriroDor.Dsp;
using BriroDor.GpsaTypes;

using BriroDor.Instrument.Shared;

using Keysight.SA.Data;
using Keysight.SA.Hooks;
using Keysight.Dca.Hooks;

using Keysight.Ccl.Api.UI.Scpi;

using WcdmaEnums = BriroDor.Measurements.WcdmaEnums;

using BriroDor.Measurements.TestModel;

using Keysight.NativeMemory.Arrays;

namespace BriroDor.Measurements.CodeDomainWcdma
{
    #region CodeDomainCdpWcdmaMeasurement

    /// <summary>
    /// Code  Measurement
    /// </summary>
    public partial class CdpWcdmaMeasurement : MeasurementBase, IIQCaptureMeasurement
    {
        #region private methods
        /// <summary>
        /// Maps a trace result index to its stored ListValue for read and fetch. For most traces
        /// the enum index doubles as the slot in m_traceArray. When the slot is null or empty, a
        /// ListValue built from 0.0 is returned, so a caller always gets an object rather than
        /// null. An index outside the listed cases yields the invalid-scalar marker instead.
        /// </summary>
        private ListValue UpdateMeasReadFetchData(int index)
        {
            switch (index)
            {
                case (int)CdmaCdpTraceResults.IqRaw:
                    // The raw IQ trace is not read from m_traceArray; its data comes from
                    // CopyIqRawData.
                    return CopyIqRawData();
                case (int)CdmaCdpTraceResults.Accumulated:
                    // A null Value and a zero-length Value are treated alike: both fall back to a
                    // ListValue of 0.0. The same two-part check repeats for every cached trace
                    // below.
                    if ((m_traceArray[1].Value != null) && (m_traceArray[1].Value.Length != 0))
                        return m_traceArray[1].Value;
                    else
                        return new ListValue(0.0);
                case (int)CdmaCdpTraceResults.Spectrum:
                    if ((m_traceArray[2].Value != null) && (m_traceArray[2].Value.Length != 0))
                        return m_traceArray[2].Value;
                    else
                        return new ListValue(0.0);
                case (int)CdmaCdpTraceResults.SpectrumUncati:
                    if ((m_traceArray[3].Value != null) && (m_traceArray[3].Value.Length != 0))
                        return m_traceArray[3].Value;
                    else
                        return new ListValue(0.0);
                case (int)CdmaCdpTraceResults.Ber:
                    if ((m_traceArray[4].Value != null) && (m_traceArray[4].Value.Length != 0))
                        return m_traceArray[4].Value;
                    else
                        return new ListValue(0.0);
                case (int)CdmaCdpTraceResults.CompositeEvm:
                    if ((m_traceArray[5].Value != null) && (m_traceArray[5].Value.Length != 0))
                        return m_traceArray[5].Value;
                    else
                        return new ListValue(0.0);
                case (int)CdmaCdpTraceResults.CompositeMag:
                    if ((m_traceArray[6].Value != null) && (m_traceArray[6].Value.Length != 0))
                        return m_traceArray[6].Value;
                    else
                        return new ListValue(0.0);
                case (int)CdmaCdpTraceResults.FrequencyErrorVector:
                    if ((m_traceArray[7].Value != null) && (m_traceArray[7].Value.Length != 0))
                        return m_traceArray[7].Value;
                    else
                        return new ListValue(0.0);
                case (int)CdmaCdpTraceResults.Iq:
                    if ((m_traceArray[8].Value != null) && (m_traceArray[8].Value.Length != 0))
                        return m_traceArray[8].Value;
                    else
                        return new ListValue(0.0);
                case (int)CdmaCdpTraceResults.PccpchCompRef:
                    if ((m_traceArray[9].Value != null) && (m_traceArray[9].Value.Length != 0))
                        return m_traceArray[9].Value;
                    else
                        return new ListValue(0.0);
                case (int)CdmaCdpTraceResults.PccpchMeaRef:
                    if ((m_traceArray[10].Value != null) && (m_traceArray[10].Value.Length != 0))
                        return m_traceArray[10].Value;
                    else
                        return new ListValue(0.0);
                case (int)CdmaCdpTraceResults.PdschCompRef:
                    // These two traces live in dedicated fields m_trace11 and m_trace12 rather
                    // than in m_traceArray slots 11 and 12.
                    if ((m_trace11.Value != null) && (m_trace11.Value.Length != 0))
                        return m_trace11.Value;
                    else
                        return new ListValue(0.0);
                case (int)CdmaCdpTraceResults.PchCompRef:
                    if ((m_trace12.Value != null) && (m_trace12.Value.Length != 0))
                        return m_trace12.Value;
                    else
                        return new ListValue(0.0);
                case (int)CdmaCdpTraceResults.VresCodeErrors:
                    // The variable-rate traces are addressed through named constants rather than
                    // literal slot numbers.
                    if ((m_traceArray[CDM_VRES_CODE_ERRORS].Value != null) && (m_traceArray[CDM_VRES_CODE_ERRORS].Value.Length != 0))
                        return m_traceArray[CDM_VRES_CODE_ERRORS].Value;
                    else
                        return new ListValue(0.0);
                case (int)CdmaCdpTraceResults.VresModScheme:
                    if ((m_traceArray[CDM_VRES_MOD_SCHEME].Value != null) && (m_traceArray[CDM_VRES_MOD_SCHEME].Value.Length != 0))
                        return m_traceArray[CDM_VRES_MOD_SCHEME].Value;
                    else
                        return new ListValue(0.0);
                case (int)CdmaCdpTraceResults.RawEvm:
                    // RawEvm is read from the m_traceArray slot whose index equals the constant
                    // NUM_OF_SLOTS_IN_FRAME.
                    if ((m_traceArray[NUM_OF_SLOTS_IN_FRAME].Value != null) && (m_traceArray[NUM_OF_SLOTS_IN_FRAME].Value.Length != 0))
                        return m_traceArray[NUM_OF_SLOTS_IN_FRAME].Value;
                    else
                        return new ListValue(0.0);
                default:
                    // Any index not matched above, including CdmaCdpTraceResults.Max, returns a
                    // ListValue holding INVALID_SCALAR_RESULT_VALUE.
                    return new ListValue(CdpWcdmaMeasurement.INVALID_SCALAR_RESULT_VALUE);
            }
        }


        /// <summary>
        /// Gets the axis parameters of the specified trace
        /// </summary>
        /// <param name="commandType">Type of the Calc Data MAC Command</param>
        /// <param name="index">Index of the Result Trace</param>
        /// <param name="xMagnifier">X Axis Magnifier</param>
        /// <param name="isComplex">Complex Data</param>
        /// <returns>Gets true if considered the execution of the Calc Data command, false otherwise</returns>
        protected override bool GetCalcDataParameters(CalcDataCommandType commandType, int index, out double xMagnifier, out bool isComplex)
        {
            // Both out values are set before any validity test, because C# requires out parameters
            // to be assigned on every path. They are filled even when the method ends up returning
            // false.
            xMagnifier = GetXMagnifierOfTrace(index);
            isComplex = IsComplexTrace(index);
            // Starts as valid only for indexes 0 through Max-1. The checks below can then only
            // veto a request, never accept an out-of-range index.
            bool result = ((index >= 0) && (index < (int)CdmaCdpTraceResults.Max));
            // The accumulated trace refuses an X-array request even though its index is in range.
            // For example, GetXArray with Accumulated returns false.
            if (commandType == CalcDataCommandType.GetXArray
                && index == (int)CdmaCdpTraceResults.Accumulated)
            {
                result = false;
            }
            // Scalar requests are refused for the raw IQ and accumulated traces. For example,
            // GetScalar with IqRaw returns false, while GetScalar with Spectrum stays true.
            if (commandType == CalcDataCommandType.GetScalar)
            {
                if (index == (int)CdmaCdpTraceResults.IqRaw
                    || index == (int)CdmaCdpTraceResults.Accumulated)
                {
                    result = false;
                }
            }
            return result;
        }


        /// <summary>
        /// Gets X axis magnifier of the trace.
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        protected virtual double GetXMagnifierOfTrace(int index)
        {
            // Only the raw IQ trace is scaled by the sample rate held in m_sresSampleRate. Every
            // other trace, including invalid indexes, reports a magnifier of 1.
            if (index == (int)CdmaCdpTraceResults.IqRaw)
            {
                return m_sresSampleRate.Value;
            }
            return 1;
        }

        /// <summary>
        /// Reports whether a trace holds I/Q pairs rather than real values. IqRaw and Iq are always
        /// complex. Unlisted and out-of-range indexes, including RawEvm, fall to the default and
        /// report false.
        /// </summary>
        protected virtual bool IsComplexTrace(int index)
        {
            switch (index)
            {
                case (int)CdmaCdpTraceResults.IqRaw:
                    return true;
                case (int)CdmaCdpTraceResults.Accumulated:
                    return false;
                case (int)CdmaCdpTraceResults.Spectrum:
                    return false;
                case (int)CdmaCdpTraceResults.SpectrumUncati:
                    return false;
                case (int)CdmaCdpTraceResults.Ber:
                    return false;
                case (int)CdmaCdpTraceResults.CompositeEvm:
                    return false;
                case (int)CdmaCdpTraceResults.CompositeMag:
                    return false;
                case (int)CdmaCdpTraceResults.FrequencyErrorVector:
                    return false;
                case (int)CdmaCdpTraceResults.Iq:
                    return true;
                case (int)CdmaCdpTraceResults.PccpchCompRef:
                    return false;
                case (int)CdmaCdpTraceResults.PccpchMeaRef:
                    return false;
                case (int)CdmaCdpTraceResults.PdschCompRef:
                    if (m_iqBranch.Value == WcdmaEnums.DemodIqBranchType.IQ_COMBINED || IsBase())
                        return true;
                    else
                        return false;
                case (int)CdmaCdpTraceResults.PchCompRef:
                    if (m_iqBranch.Value == WcdmaEnums.DemodIqBranchType.IQ_COMBINED || IsBase())
                        return true;
                    else
                        return false;
                case (int)CdmaCdpTraceResults.VresCodeErrors:
                    return false;
                case (int)CdmaCdpTraceResults.VresModScheme:
                    return false;
                default:
                    return false;
            }
        }

        #region DiagnosticsLabelPanel event handling

        /// <summary>
        /// Update Diagnostics Acquisition Label Ignore Input File Selection and Observation
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// 
        private void DiagDataAcqParamGroup_UpdateDiagAcqData(object sender, EventArgs e)
        {
            // Precondition: e must be a DiagAcqEventArgs. The 'as' cast otherwise gives null, and
            // the property reads below would throw.
            DiagAcqEventArgs args = e as DiagAcqEventArgs;

            // The new physics source settings go to m_macMeas first, so the acquisition it drives
            // uses them.
            m_macMeas.PhysicsLocationType = args.PhysicsSourceLocationType;
            m_macMeas.PhysicsSourceLocation = args.PhysicsSourceLocation;
            m_macMeas.PhysicsSimulationType = args.SimulationType;
            // The shared IQ acquisition object is optional. When it exists, its named variables
            // get the same three values so both acquisition paths agree.
            if (m_commonIQAcq != null)
            {
                m_commonIQAcq.Variables["DataSourceLocation"].Value = args.PhysicsSourceLocation;
                m_commonIQAcq.Variables["DataSourceLocationType"].Value = args.PhysicsSourceLocationType;
                m_commonIQAcq.Variables["DataSourceSimulationType"].Value = args.SimulationType;
            }

            // Restarts the measurement so the next acquisition runs against the newly chosen data
            // source.
            AbortAndRestart();
        }
        #endregion

        #region Mode snapshot
        /// <summary>
        /// Sanpshot mode parameter group
        /// </summary>
        private void TakeSnapShotModeParameterGroup()
        {
            // Records the settings that IsModeParameterChanged later compares. Call this after a
            // firmware load so the snapshot reflects what is loaded.
            m_modeParameterGroup.DeviceSelection.Value = m_radioDevice.Value;
            m_modeParameterGroup.HsdpaEnable.Value = m_hsdpaEnable.Value;
            m_modeParameterGroup.CaptureIntervalScpi.Value = m_captureIntervalScpi.Value;
        }

        /// <summary>
        /// Compare Between mode parameter group and current Parameter help to determine whether we need to re-load FW
        /// </summary>
        /// <returns></returns>
        private bool IsModeParameterChanged()
        {
            // Only the device selection and the side of the 3 threshold the capture interval sits
            // on count as a change. For example, 2 to 3 is no change, but 3 to 3.5 crosses into
            // long mode and is a change.
            if (m_modeParameterGroup.DeviceSelection.Value != m_radioDevice.Value ||
                (m_captureIntervalScpi.Value > 3 && m_modeParameterGroup.CaptureIntervalScpi.Value <= 3) ||
                (m_captureIntervalScpi.Value <= 3 && m_modeParameterGroup.CaptureIntervalScpi.Value > 3))
                return true;

            return false;
        }
        #endregion

        #region PostProcess snapshot

        /// <summary>
        /// Sanpshot postprocess parameter group
        /// </summary>
        private void TakeSnapShotPostprocessParamGroup()
        {
            // Copies every post-process setting into the snapshot group, which
            // IsPostprocessParamGroupConsistent checks against later. Both symbol-boundary values
            // are stored whatever the device type.
            m_postProcessParamGroup.MeasType.Value = m_measType.Value;
            m_postProcessParamGroup.SymbolRate.Value = m_symbolRate.Value;
            m_postProcessParamGroup.CodeNumber.Value = m_codeNumber.Value;
            m_postProcessParamGroup.ModScheme.Value = m_modScheme.Value;
            m_postProcessParamGroup.IqBranch.Value = m_iqBranch.Value;
            m_postProcessParamGroup.MeasInterval.Value = m_measInterval.Value;
            m_postProcessParamGroup.MeasOffset.Value = m_measOffset.Value;
            m_postProcessParamGroup.Spectrum.Value = m_spectrum.Value;
            m_postProcessParamGroup.SymbolBoundaryBs.Value = m_symbolBoundaryBs.Value;
            m_postProcessParamGroup.SymbolBoundaryMs.Value = m_symbolBoundaryMs.Value;
            m_postProcessParamGroup.ActiveSetThreshold.Value = m_activeSetThreshold.Value;
            m_postProcessParamGroup.ActiveSetThresholdAuto.Value = m_activeSetThresholdAuto.Value;
            m_postProcessParamGroup.DtxBurstDetect.Value = m_dtxBurstDetect.Value;
            m_postProcessParamGroup.TxDiversityIqAxisRotationScpi.Value = m_txDiversityIqAxisRotationScpi.Value;
            m_postProcessParamGroup.PichCodeNumber.Value = m_pichCodeNumber.Value;
            m_postProcessParamGroup.MichCodeNumber.Value = m_michCodeNumber.Value;
            m_postProcessParamGroup.MichCodeNumberEnable.Value = m_michCodeNumberEnable.Value;
            m_postProcessParamGroup.FrequencyCompensation.Value = m_frequencyCompensation.Value;
            m_postProcessParamGroup.PhaseCompensation.Value = m_phaseCompensation.Value;
            m_postProcessParamGroup.FrequencyErrorToleranceRange.Value = m_frequencyErrorToleranceRange.Value;
            m_postProcessParamGroup.SchSuppression.Value = m_schSuppression.Value;
            m_postProcessParamGroup.MultiChannelEstimator.Value = m_multiChannelEstimator.Value;
            m_postProcessParamGroup.TimingEstimation.Value = m_timingEstimation.Value;
            m_postProcessParamGroup.TDpch.Value = m_tDpch.Value;
            m_postProcessParamGroup.TDpchAuto.Value = m_tDpchAuto.Value;
            m_postProcessParamGroup.PackedMode.Value = m_packedMode.Value;
            m_postProcessParamGroup.CodeDomainComposite.Value = m_codeDomainComposite.Value;
            m_postProcessParamGroup.CodeDomainCompositeSymbolRate.Value = m_codeDomainCompositeSymbolRate.Value;
            m_postProcessParamGroup.THsDpcch.Value = m_tHsDpcch.Value;
            m_postProcessParamGroup.UplinkDpchConfig.Value = m_uplinkDpchConfig.Value;
        }

        /// <summary>
        /// Compare Between postprocess parameter group and current Parameter help to determine whether we need to re-calculate 
        /// </summary>
        /// <returns></returns>
        private bool IsPostprocessParamGroupConsistent()
        {
            // Returns false at the first setting that differs from the snapshot. It returns true
            // only when all listed settings match and the custom active channel list reports no
            // change.
            if (m_measType.Value != m_postProcessParamGroup.MeasType.Value)
            {
                return false;
            }
            if (m_symbolRate.Value != m_postProcessParamGroup.SymbolRate.Value)
            {
                return false;
            }
            if (m_codeNumber.Value != m_postProcessParamGroup.CodeNumber.Value)
            {
                return false;
            }
            if (m_modScheme.Value != m_postProcessParamGroup.ModScheme.Value)
            {
                return false;
            }
            if (m_iqBranch.Value != m_postProcessParamGroup.IqBranch.Value)
            {
                return false;
            }
            if (m_measInterval.Value != m_postProcessParamGroup.MeasInterval.Value)
            {
                return false;
            }
            if (m_measOffset.Value != m_postProcessParamGroup.MeasOffset.Value)
            {
                return false;
            }
            if (m_spectrum.Value != m_postProcessParamGroup.Spectrum.Value)
            {
                return false;
            }
            // Only the symbol boundary for the current device type is compared. A change to the
            // mobile-side boundary while in base-station mode leaves the snapshot consistent.
            if (IsBase() &&
                m_symbolBoundaryBs.Value != m_postProcessParamGroup.SymbolBoundaryBs.Value)
            {
                return false;
            }
            if (!IsBase() &&
                 m_symbolBoundaryMs.Value != m_postProcessParamGroup.SymbolBoundaryMs.Value)
            {
                return false;
            }
            if (m_activeSetThreshold.Value != m_postProcessParamGroup.ActiveSetThreshold.Value)
            {
                return false;
            }
            if (m_activeSetThresholdAuto.Value != m_postProcessParamGroup.ActiveSetThresholdAuto.Value)
            {
                return false;
            }
            if (m_dtxBurstDetect.Value != m_postProcessParamGroup.DtxBurstDetect.Value)
            {
                return false;
            }
            if (m_txDiversityIqAxisRotationScpi.Value != m_postProcessParamGroup.TxDiversityIqAxisRotationScpi.Value)
            {
                return false;
            }
            if (m_pichCodeNumber.Value != m_postProcessParamGroup.PichCodeNumber.Value)
            {
                return false;
            }
            if (m_michCodeNumber.Value != m_postProcessParamGroup.MichCodeNumber.Value)
            {
                return false;
            }
            if (m_michCodeNumberEnable.Value != m_postProcessParamGroup.MichCodeNumberEnable.Value)
            {
                return false;
            }
            if (m_frequencyCompensation.Value != m_postProcessParamGroup.FrequencyCompensation.Value)
            {
                return false;
            }
            if (m_phaseCompensation.Value != m_postProcessParamGroup.PhaseCompensation.Value)
            {
                return false;
            }
            if (m_frequencyErrorToleranceRange.Value != m_postProcessParamGroup.FrequencyErrorToleranceRange.Value)
            {
                return false;
            }
            if (m_schSuppression.Value != m_postProcessParamGroup.SchSuppression.Value)
            {
                return false;
            }
            if (m_multiChannelEstimator.Value != m_postProcessParamGroup.MultiChannelEstimator.Value)
            {
                return false;
            }
            if (m_timingEstimation.Value != m_postProcessParamGroup.TimingEstimation.Value)
            {
                return false;
            }
            if (m_tDpch.Value != m_postProcessParamGroup.TDpch.Value)
            {
                return false;
            }
            if (m_tHsDpcch.Value != m_postProcessParamGroup.THsDpcch.Value)
            {
                return false;
            }
            if (m_tDpchAuto.Value != m_postProcessParamGroup.TDpchAuto.Value)
            {
                return false;
            }
            if (m_packedMode.Value != m_postProcessParamGroup.PackedMode.Value)
            {
                return false;
            }
            if (m_codeDomainComposite.Value != m_postProcessParamGroup.CodeDomainComposite.Value)
            {
                return false;
            }
            if (m_codeDomainCompositeSymbolRate.Value != m_postProcessParamGroup.CodeDomainCompositeSymbolRate.Value)
            {
                return false;
            }
            if (m_uplinkDpchConfig.Value != m_postProcessParamGroup.UplinkDpchConfig.Value)
            {
                return false;
            }
            // A change in the custom active channel list forces recalculation even when every
            // scalar setting matches.
            if (GetCustomActiveChanneListChanged())
            {
                return false;
            }
            return true;
        }

        #endregion

        #endregion

        #region Public methods

        // store raw data from mac to capture's buffer
        public void StoreRawdataToCaptureBuffer()
        {
            //avoid wait loop IQData
            Pause();

            // Works only when the parent application implements IIQCaptureApplication. Each early
            // exit below calls Resume to balance the Pause above.
            IIQCaptureApplication IQCaptureApp = this.ParentApplication as IIQCaptureApplication;

            if (IQCaptureApp == null)
            {
                Resume();
                return;
            }

            // Without an acquisition table there is nothing to hand over, so the method resumes
            // and exits.
            if (m_macMeas.IQAcquisitionTable == null)
            {
                Resume();
                return;
            }

            // The table is handed to the capture application before its contents are validated.
            // The later early exits therefore leave this assignment in place.
            IQCaptureApp.IQDataTable = m_macMeas.IQAcquisitionTable;

            // All three entries must be present and non-null: sample data, point count and sample
            // interval. Missing any one of them ends the transfer.
            bool isDataEmpty = !m_macMeas.IQAcquisitionTable.Contains("DataFloat") ||
                m_macMeas.IQAcquisitionTable["DataFloat"] == null;
            bool isCountEmpty = !m_macMeas.IQAcquisitionTable.Contains("ActualAcquisitionPoints") ||
                m_macMeas.IQAcquisitionTable["ActualAcquisitionPoints"] == null;
            bool isIntervalEmpty = !m_macMeas.IQAcquisitionTable.Contains("SampleInterval") ||
                 m_macMeas.IQAcquisitionTable["SampleInterval"] == null;

            if (isDataEmpty || isCountEmpty || isIntervalEmpty)
            {
                Resume();
                return;
            }

            // extract sampleRate
            double interval = (double)m_macMeas.IQAcquisitionTable["SampleInterval"];
            // A zero interval would make the rate below infinite, so the transfer stops.
            if (interval == 0)
            {
                Resume();
                return;
            }
            // Sample rate is the reciprocal of the interval. For example, an interval of 0.5e-6
            // gives a rate of 2e6.
            this.m_sampleRate.Value = 1 / interval;

            // copy raw data
            float[] iqData = m_macMeas.IQAcquisitionTable["DataFloat"] as float[];
            // Each acquired point takes two floats in DataFloat, so the copy length is twice this
            // count.
            int iqCount = (int)m_macMeas.IQAcquisitionTable["ActualAcquisitionPoints"];

            // The copy happens only if the float array holds at least 2 * iqCount values. For
            // example, 1000 points need at least 2000 floats; otherwise the capture buffer is left
            // unchanged.
            if (iqData != null && iqData.Length >= iqCount * 2)
            {
                // The buffer is allocated on first use. Afterwards it is resized to the needed
                // length, so an existing buffer is reused across captures.
                if (IQCaptureApp.CaptureBuffer == null)
                {
                    IQCaptureApp.CaptureBuffer = new SingleArray(iqCount * 2);
                }

                (IQCaptureApp.CaptureBuffer as NativeArray<float>).Resize(iqCount * 2);
                // Copies 2 * iqCount floats from the start of iqData into the start of the capture
                // buffer.
                NativeArray.CopyFrom(IQCaptureApp.CaptureBuffer as NativeArray<float>, iqData, 0, 0, iqCount * 2);
                // Points the table's DataFloat entry at the capture buffer, so readers of
                // IQDataTable see the copied data.
                IQCaptureApp.IQDataTable["DataFloat"] = IQCaptureApp.CaptureBuffer;
            }

            Resume();
        }

        /// <summary>
        /// Judge Current Whether Is Base Mode
        /// </summary>
        /// <returns></returns>
        private bool IsBase()
        {
            // Base-station mode holds only when the radio device is BTS; any other device value
            // counts as mobile.
            RadioDevice value = m_radioDevice.Value;

            return value == RadioDevice.BTS;
        }

        //Judge Whether the capture interval is in long mode
        private bool IsLongMode()
        {
            // Long mode means a capture interval strictly above 3. An interval of exactly 3 is not
            // long mode, which matches the threshold used in IsModeParameterChanged.
            double captureInterval = m_captureIntervalScpi.Value;
            if (captureInterval > 3)
            {
                return true;
            }
            return false;
        }

        //Judge Whether HSDPA enable
        private bool IsHsdpaEnable()
        {
            // HSDPA counts as enabled only when the platform database grants the license and the
            // user setting is on. A missing HSDPALicense entry is treated as unlicensed.
            bool isHsdpaLic = false;

            if (m_platformDB.Contains("HSDPALicense"))
            {
                isHsdpaLic = (bool)m_platformDB["HSDPALicense"];
            }
            bool hsdpaOn = m_hsdpaEnable.Value;
            return isHsdpaLic && hsdpaOn;
        }

        private bool IsHspaPlusEnable()
        {
            // Reads the boolean parameter registered under the name "Hspa Plus Enable" in m_data
            // and returns its current value.
            return m_data.SafeGet<IBooleanParameter>("Hspa Plus Enable").Value;
        }


        #endregion
    }
    #endregion
}
