/*
 * Copies the results of a MAC waveform measurement into named parameters of a data dictionary,
 * then derives autoscale flags and a dBFs value from them. Parameters are looked up by name once
 * at construction. PrepareResources allocates copy buffers, which GetMacResults and
 * FillWithInvalidValues resize or fill and publish, and ReleaseResources frees them. So those two
 * methods belong between a prepare and a release. GetMacResults publishes either the DPD lookup
 * tables and scalar or the voltage and envelope traces with their scalars, and Go then sets
 * autoscale flags and dBFs. When fast capture is supported and active, Go and the non-DPD path of
 * GetMacResults return without writing anything.
 */
using System;
using System.Linq;
using BriroDor.MAC;
using BriroDor.InstInterfaces;
using BriroDor.Utils;
using System.Diagnostics;
using Agilent.Common.MemoryManager;
using Keysight.NativeMemory.Arrays;
using BriroDor.Instrument.Shared.Utils;
using Xsa.Measurement.Core;
using BriroDor.Utils;
using Math = System.Math;
using Keysight.SA.Data;
using Agilent.Common.Data;

namespace BriroDor.Measurements.Waveform
{
    public class ResultsGenerator
    {
        private ArrayManager<float> m_ArrayManagerFloat;

        /// <summary>
        /// Source of every trace and scalar copied here; this class only reads from it.
        /// </summary>
        private BriroDor.MAC.Waveform m_MacMeas;
        private IDataDictionary m_data;
        private IMeasurementStatusBitsManager m_statusBitsManager;
        private bool m_useExtGainBtsMs;
        /// <summary>
        /// Taken from the configuration at construction; only when true are the
        /// FastCaptureActivated checks in GetMacResults and Go made.
        /// </summary>
        private bool m_FastCaptureSupported;

        //Tables
        private SingleArray m_RawIQDataTrace_Copy;
        /// <summary>
        /// Local buffers that the published list values are built from; their sizes follow the last
        /// resize in GetMacResults, or stay at one element after PrepareResources.
        /// </summary>
        private SingleArray m_RfEnvelopeTrace_Copy;
        private SingleArray m_ITrace_Copy;
        private SingleArray m_QTrace_Copy;

        private SingleArray _dpdLutAmAmV_Copy;
        private SingleArray _dpdLutAmPmV_Copy;
        private SingleArray _dpdLutXV_Copy;

        /// <summary>
        /// Dictionary list parameters that receive the trace and DPD copies; each is resolved once
        /// in Initialize.
        /// </summary>
        private NativeSingleListParameter m_RawIQDataTrace;
        private NativeSingleListParameter m_RfEnvelopeTrace;
        private NativeSingleListParameter m_ITrace;
        private NativeSingleListParameter m_QTrace;

        private NativeSingleListParameter _dpdLutAmAmV;
        private NativeSingleListParameter _dpdLutAmPmV;
        private NativeSingleListParameter _dpdLutXV;
        private NativeSingleListParameter _dpdScalarResultTrace;

        private IIntParameter m_RfEnvTraceLength;
        private IIntParameter m_ITraceLength;
        private IIntParameter m_QTraceLength;

        private ITimeParameter m_TriggerErrorOffset;
        private IBooleanParameter m_DoYAutoScale_RfEnv;
        private IBooleanParameter m_DoYAutoScale_IQ;
        private IBooleanParameter m_DirectAdcState;
        private IIntParameter m_UsedAcqPoints;
        private ITimeParameter m_UsedCaptureTime;
        private IEnumParameter m_IFGain;
        private IBooleanParameter m_IFGainHw;
        private ITimeParameter m_SampleInterval;
        private ITimeParameter m_StartTime;
        private ITimeParameter m_StopTime;
        private IAmplitudeParameter m_MinCurrentRfEnvPwr;
        private IAmplitudeParameter m_MaxCurrentRfEnvPwr;
        private IAmplitudeParameter m_MeanCurrentPwr;
        private IAmplitudeParameter m_MeanAveragedPwr;
        private IRelativeAmplitudeParameter m_PeakToMean;
        private IAmplitudeParameter m_MaxCurrentIQPwr;
        private IAmplitudeParameter m_MinCurrentIQPwr;
        private IAmplitudeParameter m_ClippingLevel;
        private IBooleanParameter m_averageState;
        private IIntParameter m_averageCounter;

        /// <summary>
        /// Builds a new array on each read from the current parameter values, so it reflects
        /// whatever GetMacResults or FillWithInvalidValues last wrote.
        /// </summary>
        public double[] ScpiIndex1Results
        {
            get 
            {
                return GetScpiIndex1Result(); 
            }
        }
        


        public SingleArray RfEnvelopeTrace_Copy{ get { return m_RfEnvelopeTrace_Copy; } }
        public SingleArray RawIQDataTrace_Copy { get { return m_RawIQDataTrace_Copy; } }

        /// <summary>
        /// Single reused slot holding the DPD scalar: DiffEVM in GetMacResults, 0 in
        /// FillWithInvalidValues.
        /// </summary>
        private float[] _dpdScalarResultArray = new float[1];

        /// <summary>
        /// Both configuration flags are copied here, so later configuration changes are not seen by
        /// this instance.
        /// </summary>
        public ResultsGenerator(BriroDor.MAC.Waveform macMeas, 
            IDataDictionary data, 
            IMeasurementStatusBitsManager statusBitsMgr,
            IMeasConfig measurementConfig,
             Agilent.Common.MemoryManager.ArrayManager<float> arrayManagerFloat)
        {
            m_MacMeas = macMeas;
            m_data = data;
            m_statusBitsManager = statusBitsMgr;
            m_useExtGainBtsMs = measurementConfig.UseExtGainBtsMs;
            m_FastCaptureSupported = measurementConfig.SupportFastCapture;
            m_ArrayManagerFloat = arrayManagerFloat;
        
            Initialize();
        }

        /// <summary>
        /// Resolves parameters by name once and caches them; dpdEnable, FastCaptureActivated, dBFs
        /// and ActiveIFDB are instead looked up at each use.
        /// </summary>
        private void Initialize()
        {
            //Lookup results acccumulated storage parameters
            m_RawIQDataTrace = m_data.SafeGet<NativeSingleListParameter>("WAV_RawIQDataTrace");
            m_RfEnvelopeTrace = m_data.SafeGet<NativeSingleListParameter>("WAV_RfEnvelopeTrace");
            m_ITrace = m_data.SafeGet<NativeSingleListParameter>("WAV_ITrace");
            m_QTrace = m_data.SafeGet<NativeSingleListParameter>("WAV_QTrace");
            _dpdLutAmAmV = m_data.SafeGet<NativeSingleListParameter>("dpdLutAmAmV");
            _dpdLutAmPmV = m_data.SafeGet<NativeSingleListParameter>("dpdLutAmPmV");
            _dpdLutXV = m_data.SafeGet<NativeSingleListParameter>("dpdLutXV");
            _dpdScalarResultTrace = m_data.SafeGet<NativeSingleListParameter>("ScalarResults");

            m_RfEnvTraceLength = m_data.SafeGet<IIntParameter>("WAV_RfEnvTraceLength");
            m_ITraceLength = m_data.SafeGet<IIntParameter>("WAV_ITraceLength");
            m_QTraceLength = m_data.SafeGet<IIntParameter>("WAV_QTraceLength");
            m_DoYAutoScale_RfEnv = m_data.SafeGet<IBooleanParameter>("WAV_DoYAutoScale_RfEnv");
            m_DoYAutoScale_IQ = m_data.SafeGet<IBooleanParameter>("WAV_DoYAutoScale_IQ");
            m_DirectAdcState = m_data.SafeGet<IBooleanParameter>("DirectADC");
            m_UsedAcqPoints = m_data.SafeGet<IIntParameter>("WAV_ActualAcqPoints");
            m_UsedCaptureTime = m_data.SafeGet<ITimeParameter>("WAV_Used_CaptureTime");
            m_SampleInterval = m_data.SafeGet<ITimeParameter>("WAV_SampleInterval");
            m_IFGain = m_data.SafeGet<IEnumParameter>("WAV_IFGain");
            m_IFGainHw = m_data.SafeGet<IBooleanParameter>("WAV_IFGainHW");
            m_StartTime = m_data.SafeGet<ITimeParameter>("WAV_StartTime");
            m_StopTime = m_data.SafeGet<ITimeParameter>("WAV_StopTime");
            m_MinCurrentRfEnvPwr = m_data.SafeGet<IAmplitudeParameter>("WAV_MinCUrPwr");
            m_MaxCurrentRfEnvPwr = m_data.SafeGet<IAmplitudeParameter>("WAV_MaxCurPwr");
            m_MeanCurrentPwr = m_data.SafeGet<IAmplitudeParameter>("WAV_MeanCurrentPwr");
            m_MeanAveragedPwr = m_data.SafeGet<IAmplitudeParameter>("WAV_MeanPwr");
            m_PeakToMean = m_data.SafeGet<IRelativeAmplitudeParameter>("WAV_PeakToMean");
            m_MaxCurrentIQPwr = m_data.SafeGet<IAmplitudeParameter>("WAV_MaxCurrentIQPwr");
            m_MinCurrentIQPwr = m_data.SafeGet<IAmplitudeParameter>("WAV_MinCurrentIQPwr");
            m_ClippingLevel = m_data.SafeGet<IAmplitudeParameter>("ClippingLevel");
            m_averageState = m_data.SafeGet<IBooleanParameter>("Average State");
            m_averageCounter = m_data.SafeGet<IIntParameter>("Average Counter");
            m_TriggerErrorOffset = m_data.SafeGet<ITimeParameter>("WAV_TriggerErrorOffset");

        }

        #region Prepare and Release
        /// <summary>
        /// Allocates one-element copy buffers. GetMacResults resizes the trace and DPD buffers
        /// before copying into them. Every call here
        /// must be paired with a call to ReleaseResources.
        /// </summary>
        public void PrepareResources()
        {
            // One element is only a starting size; GetMacResults resizes each buffer to the source
            // length before copying into it.
            m_RawIQDataTrace_Copy = ArrayUtil.Allocate(m_RawIQDataTrace_Copy, 1);
            m_RfEnvelopeTrace_Copy = ArrayUtil.Allocate(m_RfEnvelopeTrace_Copy, 1);
            m_ITrace_Copy = ArrayUtil.Allocate(m_ITrace_Copy, 1);
            m_QTrace_Copy = ArrayUtil.Allocate(m_QTrace_Copy, 1);

            _dpdLutXV_Copy = ArrayUtil.Allocate(_dpdLutXV_Copy, 1);
            _dpdLutAmAmV_Copy = ArrayUtil.Allocate(_dpdLutAmAmV_Copy, 1);
            _dpdLutAmPmV_Copy = ArrayUtil.Allocate(_dpdLutAmPmV_Copy, 1);
        }

        /// <summary>
        /// Frees all seven copy buffers; PrepareResources must run again before GetMacResults or
        /// FillWithInvalidValues touch them.
        /// </summary>
        public void ReleaseResources()
        {
            ArrayUtil.Release(ref m_RawIQDataTrace_Copy);
            ArrayUtil.Release(ref m_RfEnvelopeTrace_Copy);
            ArrayUtil.Release(ref m_ITrace_Copy);
            ArrayUtil.Release(ref m_QTrace_Copy);

            ArrayUtil.Release(ref _dpdLutXV_Copy);
            ArrayUtil.Release(ref _dpdLutAmAmV_Copy);
            ArrayUtil.Release(ref _dpdLutAmPmV_Copy);
        }

        #endregion

        /// <summary>
        /// Publishes one of two result sets, the DPD tables when dpdEnable is set and otherwise the
        /// normal traces and scalars, so in DPD mode the normal results keep their earlier values.
        /// </summary>
        public void GetMacResults()
        {
            //First Check to see if we DPD Corrected.
            IBooleanParameter dpdEnable = m_data.SafeGet<IBooleanParameter>("dpdEnable");
            if (dpdEnable.Value)
            {
                // Each DPD buffer is resized to its source length before the copy, so a 256-entry
                // table yields a 256-element buffer.
                _dpdLutAmAmV_Copy.Resize(m_MacMeas.DpdLutAmAmV.Length);
                _dpdLutAmPmV_Copy.Resize(m_MacMeas.DpdLutAmPmV.Length);
                _dpdLutXV_Copy.Resize(m_MacMeas.DpdLutXV.Length);
                _dpdLutAmAmV.Value = ListValueUtil.CopyAndGetListValue(m_MacMeas.DpdLutAmAmV, _dpdLutAmAmV_Copy);
                _dpdLutAmPmV.Value = ListValueUtil.CopyAndGetListValue(m_MacMeas.DpdLutAmPmV, _dpdLutAmPmV_Copy);
                _dpdLutXV.Value = ListValueUtil.CopyAndGetListValue(m_MacMeas.DpdLutXV, _dpdLutXV_Copy);
                // DiffEVM is narrowed from double to float to fit the single-element scalar list.
                _dpdScalarResultArray[0] = (float) m_MacMeas.DiffEVM;
                _dpdScalarResultTrace.Value = new NativeSingleListValue(_dpdScalarResultArray);
                // Use the Data coming from the Dpd Engine and not the non-Dpd Data
                return;
            }

            // Checked only after the DPD branch, so DPD results are still published while fast
            // capture is active.
            if (m_FastCaptureSupported)
            {
                IBooleanParameter isFast = m_data.SafeGet<IBooleanParameter>("FastCaptureActivated");
                if (isFast.Value) return;
            }

            //Get Volt Trace and scalars from MAC module:
            m_UsedAcqPoints.Value = m_MacMeas.ActualAcquisitionPoints;
            // Stop time is set to the same acquisition time as the used capture time; start time
            // is not written here.
            m_UsedCaptureTime.Value = m_MacMeas.ActualAcqTime;
            m_StopTime.Value = m_MacMeas.ActualAcqTime;
            m_SampleInterval.Value = m_MacMeas.SampleInterval;
            m_ClippingLevel.Value = m_MacMeas.ClippingLevel;
            m_MinCurrentRfEnvPwr.Value = m_MacMeas.MinCurRfEnvPwr;
            m_MaxCurrentRfEnvPwr.Value = m_MacMeas.MaxCurRfEnvPwr;
            m_MaxCurrentIQPwr.Value = m_MacMeas.MaxCurIQPwr;
            m_MinCurrentIQPwr.Value = m_MacMeas.MinCurIQPwr;
            m_MeanCurrentPwr.Value = m_MacMeas.MeanCurPwr;
            m_MeanAveragedPwr.Value = m_MacMeas.MeanAvgPwr;
            m_PeakToMean.Value = m_MacMeas.PeakToMeanRatio;
            // Trace-length parameters take the MAC array lengths, while the copy buffers below are
            // sized from the used acquisition points.
            m_RfEnvTraceLength.Value = m_MacMeas.IQ_dBm_Avg.Length;
            m_ITraceLength.Value = m_MacMeas.I_Volts.Length;
            m_QTraceLength.Value = m_MacMeas.Q_Volts.Length;
            m_TriggerErrorOffset.Value = m_MacMeas.TriggerInterpolatorTime;

            // Raw IQ holds two floats per acquisition point, e.g. 1000 points give a 2000-element
            // buffer.
            m_RawIQDataTrace_Copy.Resize(m_UsedAcqPoints.Value * 2);
            m_RfEnvelopeTrace_Copy.Resize(m_UsedAcqPoints.Value);
            m_ITrace_Copy.Resize(m_UsedAcqPoints.Value);
            m_QTrace_Copy.Resize(m_UsedAcqPoints.Value);

            //Copy the data from the MAC module
            m_RawIQDataTrace.Value = ListValueUtil.CopyAndGetListValue(m_MacMeas.IQ_Volts, m_RawIQDataTrace_Copy);

            if (m_DirectAdcState.Value)
            {
                m_RfEnvelopeTrace.Value = ListValueUtil.CopyAndGetListValue(m_MacMeas.I_Volts, m_RfEnvelopeTrace_Copy);
            }
            else
            {
                m_RfEnvelopeTrace.Value = ListValueUtil.CopyAndGetListValue(m_MacMeas.IQ_dBm_Avg, m_RfEnvelopeTrace_Copy);
                 
            }
            m_ITrace.Value = ListValueUtil.CopyAndGetListValue(m_MacMeas.I_Volts, m_ITrace_Copy);
            m_QTrace.Value = ListValueUtil.CopyAndGetListValue(m_MacMeas.Q_Volts, m_QTrace_Copy);
        }

        /// <summary>
        /// Does nothing when fast capture is active. Otherwise it sets the autoscale flags, then
        /// computes dBFs only for direct ADC and writes the -999 sentinel otherwise.
        /// </summary>
        public void Go()
        {
            if (m_FastCaptureSupported)
            {
                IBooleanParameter isFast = m_data.SafeGet<IBooleanParameter>("FastCaptureActivated");
                if (isFast.Value) return;
            }

            //Scale Y axis of IQ traces:
            DoYAutoScale();

            //Compute diff measurement (dBFs)
            if (m_DirectAdcState.Value)
            {
                DoDbFullScaleCalculation();
            }
            else
            {
                m_data.SafeGet<IAmplitudeParameter>("dBFs").Value = -999;
            }
        }

        /// <summary>
        /// Fills the buffers at their current sizes and publishes them. The envelope trace gets
        /// -999 as a power sentinel, and the voltage and DPD data get 0. Sample interval,
        /// acquisition points, times, clipping level, trace lengths and dBFs are left as they were.
        /// </summary>
        public void FillWithInvalidValues()
        {
            //Fill result traces with invalid data
            m_RawIQDataTrace_Copy.Fill(0);
            m_RfEnvelopeTrace_Copy.Fill(-999);
            m_ITrace_Copy.Fill(0);
            m_QTrace_Copy.Fill(0);

            _dpdLutAmAmV_Copy.Fill(0);
            _dpdLutAmPmV_Copy.Fill(0);
            _dpdLutXV_Copy.Fill(0);

            m_RawIQDataTrace.Value = new NativeSingleListValue(m_RawIQDataTrace_Copy);
            m_RfEnvelopeTrace.Value = new NativeSingleListValue(m_RfEnvelopeTrace_Copy);
            m_ITrace.Value = new NativeSingleListValue(m_ITrace_Copy);
            m_QTrace.Value = new NativeSingleListValue(m_QTrace_Copy);

            _dpdLutAmAmV.Value = new NativeSingleListValue(_dpdLutAmAmV_Copy);
            _dpdLutAmPmV.Value = new NativeSingleListValue(_dpdLutAmPmV_Copy);
            _dpdLutXV.Value = new NativeSingleListValue(_dpdLutXV_Copy);

            _dpdScalarResultArray[0] = 0;
            _dpdScalarResultTrace.Value = new NativeSingleListValue(_dpdScalarResultArray);

            //Fill result parameters with invalid values
            m_MinCurrentRfEnvPwr.Value = -999;
            m_MaxCurrentRfEnvPwr.Value = -999;
            m_MeanCurrentPwr.Value = -999;
            m_MeanAveragedPwr.Value = -999;
            // Peak-to-mean is a ratio, so 0 is used here instead of -999.
            m_PeakToMean.Value = 0;
            m_MaxCurrentIQPwr.Value = -999;
            m_MinCurrentIQPwr.Value = -999;
        }

    /// <summary>
    /// The integer acquisition point count is widened to double; callers rely on this fixed element
    /// order.
    /// </summary>
    private double[] GetScpiIndex1Result()
        {            
            //Return array for scpi call
            double[] arrayResult = new double[]           
                {
                m_SampleInterval.Value, 
                m_MeanCurrentPwr.Value, 
                m_MeanAveragedPwr.Value, 
                m_UsedAcqPoints.Value, 
                m_PeakToMean.Value,
                m_MaxCurrentRfEnvPwr.Value,
		        m_MinCurrentRfEnvPwr.Value
                };
            return arrayResult;
         }


        /// <summary>
        /// Autoscale is on when averaging is off or the average counter is below 2, e.g. counter 1
        /// gives true and counter 2 gives false, and it is cleared for every later averaged result.
        /// </summary>
        private void DoYAutoScale()
        {
            if (!m_averageState.Value)
            {
                m_DoYAutoScale_RfEnv.Value = true;
                m_DoYAutoScale_IQ.Value = true;
            }
            else
            {
                if (m_averageCounter.Value < 2)
                {
                    m_DoYAutoScale_RfEnv.Value = true;
                    m_DoYAutoScale_IQ.Value = true;
                }
                else
                {
                    m_DoYAutoScale_RfEnv.Value = false;
                    m_DoYAutoScale_IQ.Value = false;
                }
            }
        }
        /// <summary>
        /// Takes the larger magnitude of the max and min IQ values and divides it by the matching
        /// full-scale count from the active IF database. The ratio is converted with 20·log10, e.g.
        /// magnitude 1 over full scale 2 gives about -6.02 dB.
        /// </summary>
        private void DoDbFullScaleCalculation()
        {
            double dBFs = -999;
            ActiveIFDatabase dbIFDB = m_data.SafeGet<ActiveIFDatabase>("ActiveIFDB");

            double posPwrMax = Math.Abs(m_MaxCurrentIQPwr.Value);
            double negPwrMax = Math.Abs(m_MinCurrentIQPwr.Value);
            // On a tie the positive full scale is used.
            if (negPwrMax > posPwrMax)
            {
                if (negPwrMax == 0.0)
                {
                    // A value of 0.0 will result in -Infinity
                    return;
                }

                // The negative full scale is negated to get a positive divisor, and the assertion
                // requires that result to be positive.
                int negInverse = -1 * dbIFDB.CurrentNegFullScale;
                AssertUtil.DebugAssert(
                    "Full Scale denominator must be positive",
                    (negInverse > 0));

                dBFs = 20.0 * Math.Log10(negPwrMax / negInverse);
            }
            else
            {
                // Reaching here with zero means both magnitudes are zero; returning skips the
                // write, so dBFs keeps its previous value instead of -999.
                if (posPwrMax == 0.0)
                {
                    // A value of 0.0 will result in -Infinity
                    return;
                }

                int pos = dbIFDB.CurrentPosFullScale;
                AssertUtil.DebugAssert(
                    "Full Scale denominator must be positive",
                    (pos > 0));

                dBFs = 20.0 * Math.Log10(posPwrMax / pos);
            }
            // Written only when one of the branches computed a value.
            m_data.SafeGet<IAmplitudeParameter>("dBFs").Value = dBFs;
        }

        
    }
}
