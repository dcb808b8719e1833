/*
 * Builds the numeric result arrays returned for SCPI queries, reading per-offset parameter arrays
 * and choosing which ones to read from the reference type held in m_MeasType. Some arrays are
 * post-processed so that NaN becomes -999, and some the other way round. The same part of the
 * class loads setup values into m_MacMeas before a run: amplitude adjustment, trigger and output
 * settings, one reference carrier, offsets, merged and scaled trace ranges, gating and
 * combined-sweep selection. InitializeEvents ties parameter changes to restart and frequency
 * handlers. UpdateTraces copies the traces computed by m_MacMeas into the result trace parameters.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Keysight.Dca.Hooks;
using BriroDor.Application;
using BriroDor.Graph.DrawEngine;
using BriroDor.Hooks;
using BriroDor.MAC;
using BriroDor.Measurements.Misc;
using BriroDor.Types;
using Keysight.SA.Data;
using BriroDor.Application.ResourceCatalog;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.Sem
{
    using FilterType = BriroDor.MAC.Sem.FilterType;
    public partial class SemMeasurement : MeasurementBase
    {
        #region scpi

        /// <summary>
        /// MeaPwrSem
        /// </summary>
        /// <returns></returns>
        public virtual double[] ScpiIndex5Results()
        {
            // Array layout is two leading slots for the reference, then two entries per offset;
            // for example, with 5 offsets the length is 12 and indexes 2 to 11 hold offset data.
            var temp = NUM_OF_OFFSETS * 2 + 2;
            var allData = new double[temp];

            // The stored value is cast to the reference enum, and any value not listed falls into
            // the default branch, which behaves like Integration.
            var currentRef = (BriroDor.MAC.Sem.RefType)m_MeasType.Value;
            switch (currentRef)
            {
                case BriroDor.MAC.Sem.RefType.Integration:
                default:
                    // ipwr value
                    allData[0] = m_ChanPwrRef.Value;
                    // Slot 1 always carries -999 as a placeholder, whichever reference type is
                    // active.
                    allData[1] = -999;

                    // offset values
                    for (var i = 2; i < temp; i++)
                    {
                        // The source arrays are indexed with the same i, so they share this layout
                        // and their slots 0 and 1 are never read here.
                        allData[i] = m_OffsetIntegLevel[i].Value;
                    }
                    break;
                case BriroDor.MAC.Sem.RefType.Psd:
                    // ref value
                    allData[0] = m_ChanPSDRef.Value;
                    allData[1] = -999;

                    // offset values
                    for (var i = 2; i < temp; i++)
                    {
                        // Psd reports the PSD reference in slot 0 and PSD levels per offset.
                        allData[i] = m_OffsetPSD[i].Value;
                    }
                    break;
                case BriroDor.MAC.Sem.RefType.Peak:
                    // ref value
                    allData[0] = m_ChanPeakRef.Value;
                    allData[1] = -999;

                    // offset values
                    for (int i = 2; i < temp; i++)
                    {
                        // Peak reads the same PSD offset array as Psd; only slot 0 differs,
                        // holding the peak reference.
                        allData[i] = m_OffsetPSD[i].Value;
                    }
                    break;
            }

            // No NaN conversion is applied here, so a NaN offset value is returned as NaN.
            return allData;
        }

        /// <summary>
        /// MeaRatioIRelPower
        /// </summary>
        /// <returns></returns>
        public virtual double[] ScpiIndex6Results()
        {
            var temp = NUM_OF_OFFSETS * 2 + 2;
            var allData = new double[temp];

            // Both reference slots are filled with -999 because this result has no reference
            // value.
            allData[0] = -999;
            allData[1] = -999;
            // Integration reads integration ratios; Psd, Peak and any other value read PSD ratios.
            if ((BriroDor.MAC.Sem.RefType)m_MeasType.Value == BriroDor.MAC.Sem.RefType.Integration)
            {
                for (var i = 2; i < temp; i++)
                {
                    allData[i] = m_OffsetIntegRatio[i].Value;
                }
            }
            else
            {
                for (int i = 2; i < temp; i++)
                {
                    allData[i] = m_OffsetPSDRatio[i].Value;
                }
            }
            // Any NaN is overwritten with -999 in place, so a missing ratio reads as -999 in the
            // reply.
            return ConvertNaNto999(allData);
        }

        /// <summary>
        /// MeaRatioIPass
        /// </summary>
        /// <returns></returns>
        public virtual double[] ScpiIndex7Results()
        {
            var temp = NUM_OF_OFFSETS * 2 + 2;
            var allData = new double[temp];

            allData[0] = -999;
            allData[1] = -999;
            for (var i = 2; i < temp; i++)
            {
                // Pass/fail values are copied unchanged, with no NaN conversion.
                allData[i] = m_PassFailSCPI[i].Value;
            }

            return allData;
        }

        /// <summary>
        /// MeaRatioIMinMarginPass
        /// </summary>
        /// <returns></returns>
        public virtual double[] ScpiIndex8Results()
        {
            // Each call builds a new array through ScpiIndex7Results, so the two queries return
            // equal values but never the same array instance.
            return ScpiIndex7Results();
        }

        /// <summary>
        /// MeaRatioIMinMarginFreq
        /// </summary>
        /// <returns></returns>
        public virtual double[] ScpiIndex9Results()
        {
            var temp = NUM_OF_OFFSETS * 2 + 2;
            var allData = new double[temp];

            allData[0] = -999;
            allData[1] = -999;
            for (var i = 2; i < temp; i++)
            {
                // Margin frequencies share the offset layout, and NaN entries become -999 on
                // return.
                allData[i] = m_OffsetMinMarginFrequency[i].Value;
            }

            return ConvertNaNto999(allData);
        }

        /// <summary>
        /// MeaRatioIMinMarginLevel
        /// </summary>
        /// <returns></returns>
        public virtual double[] ScpiIndex10Results()
        {
            var temp = NUM_OF_OFFSETS * 2 + 2;
            var allData = new double[temp];

            allData[0] = -999;
            allData[1] = -999;
            // Outside Integration the PSD level array is reported in place of the margin level
            // array.
            if ((BriroDor.MAC.Sem.RefType)m_MeasType.Value == BriroDor.MAC.Sem.RefType.Integration)
            {
                for (var i = 2; i < temp; i++)
                {
                    allData[i] = m_OffsetMinMarginLevel[i].Value;
                }
            }
            else
            {
                for (int i = 2; i < temp; i++)
                {
                    allData[i] = m_OffsetPSD[i].Value;
                }
            }
            return ConvertNaNto999(allData);
        }

        /// <summary>
        /// MeaRatioIMinMarginLevelRatio
        /// </summary>
        /// <returns></returns>
        public virtual double[] ScpiIndex11Results()
        {
            var temp = NUM_OF_OFFSETS * 2 + 2;
            var allData = new double[temp];

            allData[0] = -999;
            allData[1] = -999;
            // Outside Integration the PSD ratio array is reported in place of the margin level
            // ratio array.
            if ((BriroDor.MAC.Sem.RefType)m_MeasType.Value == BriroDor.MAC.Sem.RefType.Integration)
            {
                for (var i = 2; i < temp; i++)
                {
                    allData[i] = m_OffsetMinMarginLevelRatio[i].Value;
                }
            }
            else
            {
                for (int i = 2; i < temp; i++)
                {
                    allData[i] = m_OffsetPSDRatio[i].Value;
                }
            }
            return ConvertNaNto999(allData);
        }

        /// <summary>
        /// MeaPwrSemPeakRef
        /// </summary>
        /// <returns></returns>
        public virtual double ScpiIndex12Results()
        {
            double scpiIndex12Results;
            // Only the Peak reference type returns a real value; every other type yields -999.
            if ((BriroDor.MAC.Sem.RefType)m_MeasType.Value == BriroDor.MAC.Sem.RefType.Peak)
            {
                scpiIndex12Results = m_ChanPeakRef.Value;
            }
            else
            {
                scpiIndex12Results = -999;
            }

            // A NaN peak reference is also reported as -999.
            return ConvertNaNto999(scpiIndex12Results);
        }

        /// <summary>
        /// MeaRatio
        /// </summary>
        /// <returns></returns>
        public virtual double[] ScpiIndex14Results()
        {
            // Ten values per offset, five for each of its two entries; for example, offset 1 with
            // j = 1 fills indexes 15 to 19 from source index 5.
            double[] scpiIndex14Results = new double[NumOfOffset * 10];

            switch ((BriroDor.MAC.Sem.RefType)m_MeasType.Value)
            {
                case BriroDor.MAC.Sem.RefType.Integration:
                default:
                    for (int loopOffsetIndex = 0; loopOffsetIndex < NUM_OF_OFFSETS; loopOffsetIndex++)
                    {
                        // Maps the loop index to the source index, skipping the two leading
                        // reference slots: offset 0 reads 2 and 3, offset 1 reads 4 and 5.
                        int offsetIndex = loopOffsetIndex * 2 + 2;

                        for (int j = 0; j < 2; j++)
                        {
                            // Columns per entry are ratio, level, margin-level ratio, margin level
                            // and margin frequency, in that order.
                            scpiIndex14Results[loopOffsetIndex * 10 + j * 5] = m_OffsetIntegRatio[offsetIndex + j].Value;
                            scpiIndex14Results[loopOffsetIndex * 10 + j * 5 + 1] = m_OffsetIntegLevel[offsetIndex + j].Value;
                            scpiIndex14Results[loopOffsetIndex * 10 + j * 5 + 2] = m_OffsetMinMarginLevelRatio[offsetIndex + j].Value;
                            scpiIndex14Results[loopOffsetIndex * 10 + j * 5 + 3] = m_OffsetMinMarginLevel[offsetIndex + j].Value;
                            scpiIndex14Results[loopOffsetIndex * 10 + j * 5 + 4] = m_OffsetMinMarginFrequency[offsetIndex + j].Value;
                        }
                    }
                    break;
                case BriroDor.MAC.Sem.RefType.Psd:
                    for (int loopOffsetIndex = 0; loopOffsetIndex < NUM_OF_OFFSETS; loopOffsetIndex++)
                    {
                        int offsetIndex = loopOffsetIndex * 2 + 2;

                        for (int j = 0; j < 2; j++)
                        {
                            // In Psd mode columns 0 and 1 still come from the integration arrays;
                            // only columns 2 and 3 switch to the PSD arrays.
                            scpiIndex14Results[loopOffsetIndex * 10 + j * 5] = m_OffsetIntegRatio[offsetIndex + j].Value;
                            scpiIndex14Results[loopOffsetIndex * 10 + j * 5 + 1] = m_OffsetIntegLevel[offsetIndex + j].Value;
                            scpiIndex14Results[loopOffsetIndex * 10 + j * 5 + 2] = m_OffsetPSDRatio[offsetIndex + j].Value;
                            scpiIndex14Results[loopOffsetIndex * 10 + j * 5 + 3] = m_OffsetPSD[offsetIndex + j].Value;
                            scpiIndex14Results[loopOffsetIndex * 10 + j * 5 + 4] = m_OffsetMinMarginFrequency[offsetIndex + j].Value;
                        }
                    }
                    break;
                case BriroDor.MAC.Sem.RefType.Peak:
                    for (int loopOffsetIndex = 0; loopOffsetIndex < NUM_OF_OFFSETS; loopOffsetIndex++)
                    {
                        int offsetIndex = loopOffsetIndex * 2 + 2;

                        for (int j = 0; j < 2; j++)
                        {
                            // In Peak mode the integration columns are set to NaN rather than
                            // read.
                            scpiIndex14Results[loopOffsetIndex * 10 + j * 5] = double.NaN; // MeaPwrSemIOffsetIntegRatio
                            scpiIndex14Results[loopOffsetIndex * 10 + j * 5 + 1] = double.NaN; // MeaPwrSemIOffsetIntegLev
                            scpiIndex14Results[loopOffsetIndex * 10 + j * 5 + 2] = m_OffsetPSDRatio[offsetIndex + j].Value; // MeaRatioIOffsetPsdRatio
                            scpiIndex14Results[loopOffsetIndex * 10 + j * 5 + 3] = m_OffsetPSD[offsetIndex + j].Value; // MeaPwrSemIOffsetPsdLev
                            scpiIndex14Results[loopOffsetIndex * 10 + j * 5 + 4] = m_OffsetMinMarginFrequency[offsetIndex + j].Value; // MeaRatioIOffsetMarginFreq
                        }
                    }
                    break;
            }

            // This result uses the opposite convention: values equal to -999 become NaN, so a
            // missing value reads as NaN here.
            return Convert999toNaN(scpiIndex14Results);
        }

        public virtual double[] ScpiIndex15Results()
        {
            // Holds one value per offset entry, with no leading reference slots.
            double[] scpiIndex15Results = new double[NumOfOffset * 2];

            for (int i = 0; i < NUM_OF_OFFSETS * 2; i++)
            {
                // The +2 skips the source's reference slots, so output index 0 comes from source
                // index 2.
                scpiIndex15Results[i] = m_OffsetMinMargin[i + 2].Value;
            }

            return Convert999toNaN(scpiIndex15Results);
        }
        #endregion scpi

        #region Protected Methods
        /// <summary>
        /// Scalar form: returns -999 for NaN and the input unchanged otherwise.
        /// </summary>
        protected double ConvertNaNto999(double input)
        {
            if (double.IsNaN(input))
            {
                input = -999;
            }

            return input;
        }

        /// <summary>
        /// Modifies the given array in place and returns that same reference; a null input is
        /// returned as null.
        /// </summary>
        protected double[] ConvertNaNto999(double[] input)
        {
            if (input != null)
            {
                for (int i = 0; i < input.Length; i++)
                {
                    if (double.IsNaN(input[i]))
                    {
                        input[i] = -999;
                    }
                }
            }

            return input;
        }

        /// <summary>
        /// Converts in place and returns the same array; null passes through unchanged.
        /// </summary>
        protected double[] Convert999toNaN(double[] input)
        {
            if (input != null)
            {
                for (int i = 0; i < input.Length; i++)
                {
                    // Only values exactly equal to -999 are converted, so -999.5, for example, is
                    // kept.
                    if (input[i] == -999)
                    {
                        input[i] = double.NaN;
                    }
                }
            }

            return input;
        }

        protected virtual void ResetMacParametersOnSetup()
        {
            // Adjustment is external gain minus the reference level offset when that parameter
            // exists; gain 10 and offset 3 give 7, and a missing offset leaves the gain as is.
            var amplitudeAdjustment = GetExtGainValue();
            var offset = DataDictionary.SafeGetIfExists<IRelativeAmplitudeParameter>("ReferenceLevelOffsetUI");
            if (offset != null)
            {
                amplitudeAdjustment -= offset.Value;
            }

            m_MacMeas.AmplitudeAdjustment = amplitudeAdjustment;

            // Trigger, output, channel, offset and merged-trace settings are pushed in this order,
            // all into the same m_MacMeas.
            TriggerUtils.SetMacParameters(m_MacMeas, DataDictionary);

            InputOutputUtility.SetOutputValues(DataDictionary, m_MacMeas);
            SetMacChannelParameters();
            SetMacOffsetParameters();

            SetMergedTraceSettings();

            m_MacMeas.CompensatedGateDelay = DataDictionary.SafeGet<ITimeParameter>("CompensatedGateDelay").Value;
            // Gate method is converted from the physics enum to the MAC form before assignment.
            m_MacMeas.GateMethod = EnumMappingUtils.ToMac((Agilent.Physics.GateMethod)m_GateMethod.Value);
            m_MacMeas.IsTdscdmaMode = false;
            m_MacMeas.IsWlanMode = false;
            // Combined sweep is turned on only for the CW, WiMAXOFDMA and WCDMA modes; every other
            // mode leaves it off.
            var useCombinedSweep = false;
            if((MeasMode)m_measMode.Value == MeasMode.CW || (MeasMode)m_measMode.Value == MeasMode.WiMAXOFDMA || (MeasMode)m_measMode.Value == MeasMode.WCDMA)
            {
                useCombinedSweep = true;
            }
            m_MacMeas.UseCombinedSweep = useCombinedSweep;

            var centerFreq = DataDictionary.SafeGet<IFrequencyParameter>("ViewCenterFreq").Value;
            var span = DataDictionary.SafeGet<IFrequencyParameter>("ViewSpan").Value;
            var freqOffset = GetFrequencyOffset();
            // Scaled range is center plus or minus half the span, shifted down by the frequency
            // offset; center 1 GHz, span 20 MHz and offset 0 give 990 MHz to 1010 MHz.
            m_MacMeas.ScaledTraceStartFreq = centerFreq - span * 0.5 - freqOffset;
            m_MacMeas.ScaledTraceStopFreq = centerFreq + span * 0.5 - freqOffset;

            // Signal ID is read only when the configuration supports external mixing; otherwise
            // the MAC value is left as it was.
            if (this.MeasConfig.SupportExternalMixing)
            {
                m_MacMeas.SignalIdActive = DataDictionary.SafeGet<IBooleanParameter>("SigID").Value;
            }

            // Software preselection is assigned only when supported, using the current trace type.
            if (this.MeasConfig.Support_SW_Preselection)
            {
                AssignOperationUtility.AssignSwPreselection(m_setupAssistant, (BriroDor.Types.TraceType)m_TraceType.Value);
            }
        }

        protected virtual void SetMergedTraceSettings()
        {
            // Copies the stored merged range into m_MacMeas; derived classes can override this to
            // supply their own range.
            m_MacMeas.MergedTraceStartFreq = m_MergedTraceStartFreq;
            m_MacMeas.MergedTraceStopFreq = m_MergedTraceStopFreq;
        }

        protected virtual void SetMacChannelParameters()
        {
            // Selects which element of every per-device channel array is used for the reference
            // carrier.
            var radioDevInd = _radioDeviceIndex.Value;
            var refCarrier = new BriroDor.MAC.Sem.RefCarrier();
            refCarrier.CenterFrequency = CenterFrequencyDataObject.Value;
            refCarrier.IntegBW = m_ChanIntegBW[radioDevInd].Value;
            refCarrier.Span = m_ChanSpan[radioDevInd].Value;
            refCarrier.SweepTime = m_ChanSweepTime[radioDevInd].Value;
            refCarrier.SweepTimeState = m_ChanSweepTimeAuto[radioDevInd].Value;
            refCarrier.ResBW = m_ChanResBW[radioDevInd].Value;
            refCarrier.VideoBW = m_ChanVideoBW[radioDevInd].Value;
            refCarrier.PwrRef = m_ChanPwrRef.Value;
            refCarrier.PsdRef = m_ChanPSDRef.Value;
            refCarrier.PeakRef = m_ChanPeakRef.Value;

            // set the accquisition tech
            SetAcqTechAndLOMode(ref refCarrier, (SemSweepType)m_ChanSweepType[radioDevInd].Value, (BriroDor.Types.ServiceLoModeType)DataDictionary.SafeGet<IEnumParameterArray>("ChanLOMode")[radioDevInd].Value, (BriroDor.Types.ServiceLoModeType)DataDictionary.SafeGet<IEnumParameterArray>("ChanLOModeFft")[radioDevInd].Value);

            // ConvertAverageType accepts only Log and Rms; any other average type throws here and
            // stops setup.
            refCarrier.AverageType = ConvertAverageType((SemAverageType)_refAverageType.Value);

            // PwrRefType = RefLevel (1) PwrRefType = PowerIBW (2)
            var powerRefType = BriroDor.MAC.Sem.PowerReferenceTypeEnum.RefLevel;
            // Auto reference on keeps RefLevel; turning it off selects the power measured in the
            // integration bandwidth.
            if (!m_ChanPwrRefAuto.Value)
            {
                powerRefType = BriroDor.MAC.Sem.PowerReferenceTypeEnum.PowerInIbw;
            }

            refCarrier.PowerReferenceType = powerRefType;

            // Sets the filter shape and its noise-bandwidth ratio for the channel RBW; a filter
            // type not listed is treated as Gaussian.
            switch (m_ChanRbwFilterType[radioDevInd].Value)
            {
                case FilterType.Gaussian:
                    refCarrier.FilterType = BriroDor.MAC.Sem.FilterType.Gaussian;
                    refCarrier.NoiseBWRatio = GetNbwRatio(FilterType.Gaussian, m_ChanResBW[radioDevInd].Value);
                    break;
                case FilterType.Flattop:
                    refCarrier.FilterType = BriroDor.MAC.Sem.FilterType.Flattop;
                    refCarrier.NoiseBWRatio = GetNbwRatio(FilterType.Flattop, m_ChanResBW[radioDevInd].Value);
                    break;
                default:// default Gaussian
                    refCarrier.FilterType = BriroDor.MAC.Sem.FilterType.Gaussian;
                    refCarrier.NoiseBWRatio = GetNbwRatio(FilterType.Gaussian, m_ChanResBW[radioDevInd].Value);
                    break;
            }

            refCarrier.CarrierParameters = null;       // only used in WLAN mode, but other modes reuse the stored RefCarrier, so clear it

            // Device 0 takes its reference trace length from the BTS sweep points; every other
            // device takes element 0 of the MS sweep points.
            if (radioDevInd == 0)
            {
                refCarrier.CalcRefTraceLength = m_sweepPointsBts[0].Value;
            }
            else
            {
                refCarrier.CalcRefTraceLength = m_sweepPointsMs[0].Value;	// m_sweepPointsMs[0] or m_sweepPointsMs[1] are fine.
            }

            // After this the list holds exactly one carrier: it is created on the first call and
            // cleared on later calls.
            if (m_MacMeas.RefCarriers == null)
            {
                m_MacMeas.RefCarriers = new List<BriroDor.MAC.Sem.RefCarrier>(1);
            }
            else
            {
                m_MacMeas.RefCarriers.Clear();
            }

            m_MacMeas.RefCarriers.Add(refCarrier);
        }

        /// <summary>
        /// Acquisition tech comes from the sweep type; Swept picks the swept LO mode, and any other
        /// tech picks the FFT LO mode.
        /// </summary>
        protected void SetAcqTechAndLOMode(ref BriroDor.MAC.Sem.RefCarrier refCarrier, SemSweepType sweepType, BriroDor.Types.ServiceLoModeType loModeSwept, BriroDor.Types.ServiceLoModeType loModeFft)
        {
            // setting the acquisition tech
            refCarrier.AcqTech = SemUtilities.ConvertToAcquisitionTech(sweepType);
            // Passed by ref, so these assignments reach the caller's variable even if the carrier
            // is a value type.
            var loMode = (refCarrier.AcqTech == BriroDor.Types.AcquisitionTech.Swept) ? loModeSwept : loModeFft;
            refCarrier.LoMode = SweepTimeLimitDepInfo.ConvertToPhyEnumsLOMode(loMode);
        }

        /// <summary>
        /// Same selection as the carrier overload, applied to one offset's settings.
        /// </summary>
        protected void SetAcqTechAndLOMode(ref BriroDor.MAC.Sem.OffsetParameter offset, SemSweepType sweepType, BriroDor.Types.ServiceLoModeType loModeSwept, BriroDor.Types.ServiceLoModeType loModeFft)
        {
            // setting the acquisition tech
            offset.AcqTech = SemUtilities.ConvertToAcquisitionTech(sweepType);
            var loMode = (offset.AcqTech == BriroDor.Types.AcquisitionTech.Swept) ? loModeSwept : loModeFft;
            offset.LoMode = SweepTimeLimitDepInfo.ConvertToPhyEnumsLOMode(loMode);
        }

        /// <summary>
        /// Maps Log and Rms to the instrument enum; any other value throws NotImplementedException.
        /// </summary>
        protected Instrument.Shared.AverageEnums.AverageType ConvertAverageType(SemAverageType semAverageType)
        {
            switch (semAverageType)
            {
                case SemAverageType.Log:
                    return Instrument.Shared.AverageEnums.AverageType.Log;

                case SemAverageType.Rms:
                    return Instrument.Shared.AverageEnums.AverageType.Rms;

                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Handlers are added with +=, not replaced, so a second call would make each event run its
        /// handler twice.
        /// </summary>
        protected virtual void InitializeEvents()
        {
            m_ViewSelection.ValueChanged += m_ViewSelection_ValueChanged;
            m_ViewNumSelection.ValueChanged += m_ViewNumSelection_ValueChanged;
            // Diagnostic acquisition updates and the input, coupling, reference oscillator and
            // reference frequency changes all restart the measurement.
            m_DiagDataAcqParamGroup.UpdateDiagAcqData += DoAbortAndRestart;
            m_rfSignalInput.ValueChanged += DoAbortAndRestart;
            m_inputCoupling.ValueChanged += DoAbortAndRestart;
            m_refOscSrc.ValueChanged += DoAbortAndRestart;
            m_refFreq.ValueChanged += DoAbortAndRestart;
            // One delegate instance is shared by the center frequency, lower-side stop frequency
            // and maximum offset span, so all three run OnFrequencyChanged.
            EventHandler handler = OnFrequencyChanged;
            CenterFrequencyDataObject.ValueChanged += handler;
            m_maxActiveStopFreqInLowerSide.ValueChanged += handler;
            m_OffsetMaxSpan.ValueChanged += handler;
            InitializeExtGainEvents();
            // The attenuation clip object may be null, and it is subscribed only when present.
            if (m_optAttenMinClip != null)
            {
                m_optAttenMinClip.DataTouched += optAttenMinClip_DataTouched;
            }
            m_preselectorAdjust.ValueChanged += DoAbortAndRestart;
            // All three reference values share one handler; the auto-state flag has its own.
            m_ChanPwrRef.ValueChanged += PowerReference_ValueChanged;
            m_ChanPSDRef.ValueChanged += PowerReference_ValueChanged;
            m_ChanPeakRef.ValueChanged += PowerReference_ValueChanged;
            m_ChanPwrRefAuto.ValueChanged += PowerReferenceState_ValueChanged;
            // Assigned rather than added, so it replaces any earlier callback.
            m_MarkerAllOff.CallbackDelegate = new Action(MarkerAllOffCalled);
        }

        protected override double GetStartFrequency(double cf)
        {
            // Start is the center frequency minus the largest active stop frequency on the lower
            // side; 1 GHz minus 15 MHz gives 985 MHz.
            double startFreq = cf - m_maxActiveStopFreqInLowerSide.Value;
            return startFreq;
        }

        private void UpdateTraces()
        {
            // Point count is taken from the all-offsets trace and applied to both the total and
            // the valid number of points.
            int statLength = m_MacMeas.TraceOffsetAll.Length;

            // update the result traces
            m_ResultTraceArray[0].Value = BriroDor.Instrument.Shared.Utils.ListValueUtil.CopyAndGetSAListValue(m_MacMeas.TraceOffsetAll, m_traceSegmentArray[0]);
            // The limit traces are copied with their own segment objects, matching the result
            // trace at the same index.
            m_ResultTraceArray[1].Value = BriroDor.Instrument.Shared.Utils.ListValueUtil.CopyAndGetSAListValue(m_MacMeas.TraceLimitAbsolute, m_traceSegmentArray[1]);
            m_ResultTraceArray[2].Value = BriroDor.Instrument.Shared.Utils.ListValueUtil.CopyAndGetSAListValue(m_MacMeas.TraceLimitRelative, m_traceSegmentArray[2]);
            m_ResultTraceArray[3].Value = BriroDor.Instrument.Shared.Utils.ListValueUtil.CopyAndGetSAListValue(m_MacMeas.TraceLimitCombined, m_traceSegmentArray[3]);

            m_resultTraceHolders.NumberOfPoints = statLength;
            m_resultTraceHolders.ValidNumberOfPoints = statLength;
        }

        private void UpdateTraces(double centerFreq, double span, double freqOffset)
        {
            // Recomputes the scaled range with the same formula as setup, then recalculates before
            // copying, since UpdateTraces reads the traces that RecalcTrace produces.
            m_MacMeas.ScaledTraceStartFreq = centerFreq - span * 0.5 - freqOffset;
            m_MacMeas.ScaledTraceStopFreq = centerFreq + span * 0.5 - freqOffset;
            m_MacMeas.RecalcTrace();
            UpdateTraces();
        }
        #endregion Protected Methods
    }
}
