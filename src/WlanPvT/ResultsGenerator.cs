/*
 * Turns one WLAN power-versus-time acquisition into published results: scalar values, traces and a
 * pass/fail verdict. GetMacResults pulls raw I/Q, power-squared samples, ramp timings and levels
 * from the PvTWlan object into bound dictionary parameters and local buffers. DoAverage then
 * converts power to dBm, applies Log or Rms averaging, slices the ramp-up and ramp-down traces,
 * updates the max/min hold traces and publishes each trace through its _Copy buffer.
 * DoLimitChecking compares the ramp times with their limits. GetScpiIndex1Result packs the scalars
 * into the index-1 SCPI array. GetMacResults must run before DoAverage, because DoAverage sizes
 * its buffers from the acquisition point count and sample interval that GetMacResults writes.
 */
using System;
using System.Windows.Forms;
using BriroDor.GpsaTypes;
using Keysight.SA.Data;
using MemMgr = Agilent.Common.MemoryManager;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.InstConfInterfaces;
using BriroDor.Instrument.Shared;
using BriroDor.Instrument.Shared.Utils;
using BriroDor.MAC;
using BriroDor.Utils;
using Application = System.Windows.Forms.Application;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Hooks;
using Keysight.SAPhysics;
using BriroDor.Dsp;
using BriroDor.Types;


namespace BriroDor.Measurements.WlanPvT
{
  public class ResultsGenerator : ResultsGeneratorBase
  {
    //Const
    private const int MAX_ACQ_POINTS = 4194304;

    //member variables
    private IDataDictionary m_data; //pointer to data dictionary for parameter registration
    private PvTWlan m_MacMeas;
    private IBooleanParameter m_averageState;
    private IIntParameter m_averageCounter;
    private IEnumParameter m_AverageType;
    /// <summary>
    /// Set by InitializeMaxMinHoldTrace so that the next DoAverage restarts both hold traces from
    /// the current acquisition. DoAverage clears it once it has been used.
    /// </summary>
    private bool m_NeedToInitMaxMin = false;
    private IBooleanParameter m_MaxHoldState;
    private IBooleanParameter m_MinHoldState;
    /// <summary>
    /// Single versus continuous sweep. NeedToInitializeMaxMinHold reads it to decide whether an
    /// unaveraged acquisition resets the hold traces.
    /// </summary>
    private bool m_ContMode;
    /// <summary>
    /// Copied from the measurement in GetMacResults and cleared by ClearResults. When it is false,
    /// DoLimitChecking does nothing.
    /// </summary>
    private bool m_BurstFound;
    private SAListParameter<float> m_RawIQDataScpi;
    private SAListParameter<float> m_RfEnvelopeTraceScpi;
    private SAListParameter<float> m_RampUpTraceScpi;
    private SAListParameter<float> m_RampDownTraceScpi;
    private SAListParameter<float> m_MaxHoldTrace;
    private SAListParameter<float> m_MinHoldTrace;
    /// <summary>
    /// Running hold traces in dBm. UpdateMaxMinHoldTrace folds each new acquisition into them point
    /// by point.
    /// </summary>
    private MemMgr.ArraySegmentEx<float> m_MaxHold_IQ_dBm = new MemMgr.ArraySegmentEx<float>();
    private MemMgr.ArraySegmentEx<float> m_MinHold_IQ_dBm = new MemMgr.ArraySegmentEx<float>();
    private IIntParameter m_RfEnvTraceLength;
    private bool m_ClimitsFail = false;
    private bool m_RampUpFail = false;
    private bool m_RampDownFail = false;
    private IFrequencyParameter m_CenterFrequency;
    private IIntParameter m_AcqPoints;
    private IFrequencyParameter m_IFBW;
    private IEnumParameter m_IFFilterShape;
    private ITimeParameter m_SampleInterval;
    private IIntParameter m_ActualAcqPoints;
    private ITimeParameter m_ActualSampleInterval;
    private IIntParameter m_DisplayStartPoint;
    private ITimeParameter m_ResultCaptureTime;
    private ITimeParameter m_StartTime;
    private ITimeParameter m_StopTime;
    private IRelativeAmplitudeParameter m_ExtGainPreamp;
    private IRelativeAmplitudeParameter m_ExtGainMS;
    private IRelativeAmplitudeParameter m_ExtGainBTS;
    private IEnumParameter m_ExtGainValueSelection;
    private IAmplitudeParameter m_MeanPower;
    private ITimeParameter m_BurstWidthTime;
    private ITimeParameter m_RampUpTime;
    private ITimeParameter m_RampDownTime;
    private ITimeParameter m_BurstStartTime;
    private ITimeParameter m_BurstStopTime;
    private ITimeParameter m_RampUpStartTime;
    private ITimeParameter m_RampUpStopTime;
    private ITimeParameter m_RampDownStartTime;
    private ITimeParameter m_RampDownStopTime;
    private ITimeParameter m_MaxRampDownTime;
    private ITimeParameter m_MaxRampUpTime;
    private ITimeParameter m_RampTimeLength;
    private IRelativeAmplitudeParameter m_RampUpStartLevel;
    private IRelativeAmplitudeParameter m_RampDownStartLevel;
    private IRelativeAmplitudeParameter m_RampUpStopLevel;
    private IRelativeAmplitudeParameter m_RampDownStopLevel;
    private IAmplitudeParameter m_MaxPower;
    private IBooleanParameter m_DoYAutoScale_RfEnv;
    private double m_DspMarginTime;
    private IAmplitudeParameter m_RampUpStartLevel_dBm;
    private IAmplitudeParameter m_RampDownStartLevel_dBm;
    private IAmplitudeParameter m_RampUpStopLevel_dBm;
    private IAmplitudeParameter m_RampDownStopLevel_dBm;
    private IEnumParameter m_MaskSelection;
    private IListParameter m_CustLowMaskAbs;
    private IListParameter m_CustLowMaskRel;
    private IListParameter m_CustLowMaskTime;
    private IIntParameter m_CustLowMaskPoint;
    private IListParameter m_CustUpMaskAbs;
    private IListParameter m_CustUpMaskRel;
    private IListParameter m_CustUpMaskTime;
    private IIntParameter m_CustUpMaskPoint;
    private IEnumParameter m_LimitFail;


    //Local copies of results for SA use
    private MemMgr.ArraySegmentEx<float> m_RawData = new MemMgr.ArraySegmentEx<float>();
    private MemMgr.ArraySegmentEx<float> m_RawData_Copy = new MemMgr.ArraySegmentEx<float>();
    private MemMgr.ArraySegmentEx<float> m_IQ_MagSqr = new MemMgr.ArraySegmentEx<float>();
    private MemMgr.ArraySegmentEx<float> m_IQ_MagSqr_Avg = new MemMgr.ArraySegmentEx<float>();
    private MemMgr.ArraySegmentEx<float> m_IQ_dBm = new MemMgr.ArraySegmentEx<float>();
    private MemMgr.ArraySegmentEx<float> m_IQ_dBm_Avg = new MemMgr.ArraySegmentEx<float>();
    private MemMgr.ArraySegmentEx<float> m_IQ_dBm_Avg_Copy = new MemMgr.ArraySegmentEx<float>();
    private MemMgr.ArraySegmentEx<float> m_MaxHold_IQ_dBm_Copy = new MemMgr.ArraySegmentEx<float>();
    private MemMgr.ArraySegmentEx<float> m_MinHold_IQ_dBm_Copy = new MemMgr.ArraySegmentEx<float>();
    private MemMgr.ArraySegmentEx<float> m_RampUpTrace = new MemMgr.ArraySegmentEx<float>();
    private MemMgr.ArraySegmentEx<float> m_RampDownTrace = new MemMgr.ArraySegmentEx<float>();
    private MemMgr.ArraySegmentEx<float> m_RampUpTrace_Copy = new MemMgr.ArraySegmentEx<float>();
    private MemMgr.ArraySegmentEx<float> m_RampDownTrace_Copy = new MemMgr.ArraySegmentEx<float>();

    /// <summary>
    /// Write-only. Callers must set it before DoAverage for the hold-reset decision to follow the
    /// current sweep mode.
    /// </summary>
    public bool ContMode
    {
      set { m_ContMode = value; }
    }

    public bool LastBurstFound
    {
      get { return m_BurstFound; }
    }

    /// <summary>
    /// Reading this property converts any leftover -999 sentinels in four stored parameters to NaN,
    /// so the read has side effects.
    /// </summary>
    public double[] ScpiIndex1Results
    {
      get { return GetScpiIndex1Result(); }
    }


    public IIntParameter AcqPoints
    {
      get { return m_AcqPoints; }
    }


    public IIntParameter ActualAcqPoints
    {
      get { return m_ActualAcqPoints; }
    }

    public ITimeParameter ResultCaptureTime
    {
      get { return m_ResultCaptureTime; }
    }

    public IFrequencyParameter IFBW
    {
      get { return m_IFBW; }
    }

    public IIntParameter DisplayStartPoint
    {
      get { return m_DisplayStartPoint; }
    }

    public ITimeParameter SampleInterval
    {
      get { return m_SampleInterval; }
    }

    public ITimeParameter ActualSampleInterval
    {
      get { return m_ActualSampleInterval; }
    }

    public ITimeParameter StartTime
    {
      get { return m_StartTime; }
    }

    public ITimeParameter StopTime
    {
      get { return m_StopTime; }
    }

    public MemMgr.ArraySegmentEx<float> RawIQDataArray
    {
      get { return m_RawData; }
    }

    public MemMgr.ArraySegmentEx<float> RawIQDataArray_Copy
    {
      get { return m_RawData_Copy; }
    }

    /// <summary>
    /// Returns the published copy of the averaged trace, not the working buffer that DoAverage
    /// overwrites.
    /// </summary>
    public MemMgr.ArraySegmentEx<float> IQ_dBm_Avg
    {
      get { return m_IQ_dBm_Avg_Copy; }
    }

    public MemMgr.ArraySegmentEx<float> MaxHoldTrace
    {
      get { return m_MaxHold_IQ_dBm_Copy; }
    }

    public MemMgr.ArraySegmentEx<float> MinHoldTrace
    {
      get { return m_MinHold_IQ_dBm_Copy; }
    }

    public bool ClimitsFail
    {
      get { return m_ClimitsFail; }
    }

    public SAListParameter<float> RampUpTraceScpi
    {
      get { return m_RampUpTraceScpi; }
    }

    public SAListParameter<float> RampDownTraceScpi
    {
      get { return m_RampDownTraceScpi; }
    }


    //methods

    public ResultsGenerator(IMeasurement theMeas, PvTWlan macMeas, IDataDictionary data, IApplication parentApp,
      IMeasurementStatusBitsManager statusBitsMgr)
    {
      // BindResultData already calls PrepareResources, which runs InitializeArrays and
      // ClearResults. The InitializeArrays call below therefore just resets the buffers a second
      // time.
      m_MacMeas = macMeas;
      m_data = data;

      BindResultData();
      InitializeArrays();

      m_BurstFound = false;
    }

    /// <summary>Binds the result registrations, registering any
    /// required values if they are not already registered.
    /// </summary>
    void BindResultData()
    {
      // SafeBind registers a name in the dictionary if it is not yet there. SafeGet only looks up
      // a name, so those parameters must already be registered by the time this runs.
      m_RawIQDataScpi = DicUtil.SafeBind(m_data, "PVT_RawIQData", typeof(SAListParameter<float>)) as SAListParameter<float>;
      m_RfEnvelopeTraceScpi = DicUtil.SafeBind(m_data, "PVT_RfEnvelopeTrace", typeof(SAListParameter<float>)) as SAListParameter<float>;

      m_MaxHoldTrace = m_data.SafeGet<SAListParameter<float>>("PVT_MaxHoldTrace");
      m_MinHoldTrace = m_data.SafeGet<SAListParameter<float>>("PVT_MinHoldTrace");
      m_RampUpTraceScpi = m_data.SafeGet<SAListParameter<float>>("PVT_RampUpTrace");
      m_RampDownTraceScpi = m_data.SafeGet<SAListParameter<float>>("PVT_RampDownTrace");

      m_MaxHoldState = DicUtil.SafeBind(m_data, "PVT_MaxHoldState", typeof(IBooleanParameter)) as IBooleanParameter;
      m_MinHoldState = DicUtil.SafeBind(m_data, "PVT_MinHoldState", typeof(IBooleanParameter)) as IBooleanParameter;
      m_RfEnvTraceLength = DicUtil.SafeBind(m_data, "PVT_RfEnvTraceLength", typeof(IIntParameter)) as IIntParameter;
      m_DoYAutoScale_RfEnv = DicUtil.SafeBind(m_data, "PVT_DoYAutoScale_RfEnv", typeof(IBooleanParameter)) as IBooleanParameter;

      m_CenterFrequency = DicUtil.SafeBind(m_data, "Center Frequency", typeof(IFrequencyParameter)) as IFrequencyParameter;
      // The measurement's point count is bound under the PVT_ActualAcqPoints name. The separate
      // m_ActualAcqPoints field is created in PrepareResources.
      m_AcqPoints = DicUtil.SafeBind(m_data, "PVT_ActualAcqPoints", typeof(IIntParameter)) as IIntParameter;
      m_ResultCaptureTime = DicUtil.SafeBind(m_data, "PVT_CaptureTime", typeof(ITimeParameter)) as ITimeParameter;
      m_IFBW = DicUtil.SafeBind(m_data, "PVT_InfoBwResult", typeof(IFrequencyParameter)) as IFrequencyParameter;
      m_IFFilterShape = DicUtil.SafeBind(m_data, "PVT_IFFilterType", typeof(IEnumParameter)) as IEnumParameter;
      m_DisplayStartPoint = DicUtil.SafeBind(m_data, "PVT_DisplayStartPoint", typeof(IIntParameter)) as IIntParameter;
      m_SampleInterval = DicUtil.SafeBind(m_data, "PVT_SampleInterval", typeof(ITimeParameter)) as ITimeParameter;
      m_ActualSampleInterval = DicUtil.SafeBind(m_data, "PVT_ActualSampleInterval", typeof(ITimeParameter)) as ITimeParameter;
      m_StartTime = DicUtil.SafeBind(m_data, "Start Frequency", typeof(ITimeParameter)) as ITimeParameter;
      m_StopTime = DicUtil.SafeBind(m_data, "Stop Frequency", typeof(ITimeParameter)) as ITimeParameter;
      m_averageState = DicUtil.SafeBind(m_data, "Average State", typeof(IBooleanParameter)) as IBooleanParameter;
      m_averageCounter = DicUtil.SafeBind(m_data, "Average Counter", typeof(IIntParameter)) as IIntParameter;
      m_AverageType = DicUtil.SafeBind(m_data, "Average Type PvT", typeof(IEnumParameter)) as IEnumParameter;

      m_ExtGainPreamp = m_data.SafeGet<IRelativeAmplitudeParameter>("ExtGainPreampDb");
      m_ExtGainMS = m_data.SafeGet<IRelativeAmplitudeParameter>("ExtGainMsDb");
      m_ExtGainBTS = m_data.SafeGet<IRelativeAmplitudeParameter>("ExtGainBtsDb");
      m_ExtGainValueSelection = m_data.SafeGet<IEnumParameter>("ExternalGainValueSelection");

      m_MeanPower = m_data.SafeGet<IAmplitudeParameter>("PVT_MeanPower");
      m_MaxPower = m_data.SafeGet<IAmplitudeParameter>("PVT_MaxPower");
      m_BurstWidthTime = m_data.SafeGet<ITimeParameter>("PVT_BurstWidthTime");
      m_RampUpTime = m_data.SafeGet<ITimeParameter>("PVT_RampUp");
      m_RampDownTime = m_data.SafeGet<ITimeParameter>("PVT_RampDown");
      m_BurstStartTime = m_data.SafeGet<ITimeParameter>("PVT_BurstStart");
      m_BurstStopTime = m_data.SafeGet<ITimeParameter>("PVT_BurstStop");
      m_RampUpStartTime = m_data.SafeGet<ITimeParameter>("PVT_RampUpStart");
      m_RampUpStopTime = m_data.SafeGet<ITimeParameter>("PVT_RampUpStop");
      m_RampDownStartTime = m_data.SafeGet<ITimeParameter>("PVT_RampDownStart");
      m_RampDownStopTime = m_data.SafeGet<ITimeParameter>("PVT_RampDownStop");
      m_MaxRampUpTime = m_data.SafeGet<ITimeParameter>("PvT_MaxRampUpTime");
      m_MaxRampDownTime = m_data.SafeGet<ITimeParameter>("PvT_MaxRampDownTime");
      m_RampTimeLength = m_data.SafeGet<ITimeParameter>("PvT_RampTimeLength");

      m_RampUpStartLevel = m_data.SafeGet<IRelativeAmplitudeParameter>("PvT_UpStartLevel");
      m_RampDownStartLevel = m_data.SafeGet<IRelativeAmplitudeParameter>("PvT_DownStartLevel");
      m_RampUpStopLevel = m_data.SafeGet<IRelativeAmplitudeParameter>("PvT_UpEndLevel");
      m_RampDownStopLevel = m_data.SafeGet<IRelativeAmplitudeParameter>("PvT_DownEndLevel");
      m_RampUpStartLevel_dBm = m_data.SafeGet<IAmplitudeParameter>("PVT_PowerOnStartLevel");
      m_RampUpStopLevel_dBm = m_data.SafeGet<IAmplitudeParameter>("PVT_PowerOnStopLevel");
      m_RampDownStartLevel_dBm = m_data.SafeGet<IAmplitudeParameter>("PVT_PowerDownStartLevel");
      m_RampDownStopLevel_dBm = m_data.SafeGet<IAmplitudeParameter>("PVT_PowerDownStopLevel");

      m_MaskSelection = m_data.SafeGet<IEnumParameter>("PvT_MaskSelection");
      m_CustLowMaskAbs = m_data.SafeGet<IListParameter>("PvT_CustLowMaskAbs");
      m_CustLowMaskRel = m_data.SafeGet<IListParameter>("PvT_CustLowMaskRel");
      m_CustLowMaskTime = m_data.SafeGet<IListParameter>("PvT_CustLowMaskTime");
      m_CustLowMaskPoint = m_data.SafeGet<IIntParameter>("PvT_CustLowMaskPoint");
      m_CustUpMaskAbs = m_data.SafeGet<IListParameter>("PvT_CustUpMaskAbs");
      m_CustUpMaskRel = m_data.SafeGet<IListParameter>("PvT_CustUpMaskRel");
      m_CustUpMaskTime = m_data.SafeGet<IListParameter>("PvT_CustUpMaskTime");
      m_CustUpMaskPoint = m_data.SafeGet<IIntParameter>("PvT_CustUpMaskPoint");
      m_LimitFail = m_data.SafeGet<IEnumParameter>("PvT_Fail");

      // Must stay last in this method: ClearResults writes to many of the parameters bound above
      // and would dereference null if it ran earlier.
      PrepareResources();
    }

    /// Prepares the internal data.
    public void PrepareResources()
    {
      InitializeArrays();
      // A standalone IntParameter that is not registered in the dictionary. Its value is visible
      // only through the ActualAcqPoints property and slot 15 of the SCPI index array. It must
      // exist before ClearResults writes to it.
      m_ActualAcqPoints = new IntParameter();
      ClearResults();
    }


    /// Resets the internal arrays.
    public void ReleaseResources()
    {
      InitializeArrays();
    }


    public void ClearResults()
    {
      m_BurstFound = false;

      // Clears the timing results to zero and most measured values to -999. GetScpiIndex1Result
      // treats anything below -998 as "no result" and reports it as NaN.
      m_SampleInterval.Value = (double)Keysight.SAPhysics.Unit.Second(0);
      m_AcqPoints.Value = (int)0;
      m_ResultCaptureTime.Value = (double)Keysight.SAPhysics.Unit.Second(0);
      m_StartTime.Value = (double)Keysight.SAPhysics.Unit.Second(0);
      // The stop time mirrors the capture time, so a cleared capture gives a 0 to 0 time span.
      m_StopTime.Value = m_ResultCaptureTime.Value;
      m_ActualAcqPoints.Value = (int)0;
      m_ActualSampleInterval.Value = (double)Keysight.SAPhysics.Unit.Second(0);
      m_DisplayStartPoint.Value = -999;
      m_MeanPower.Value = -999.0;
      m_MaxPower.Value = -999.0;
      m_BurstWidthTime.Value = -999.0;
      m_RampUpTime.Value = -999.0;
      m_RampDownTime.Value = -999.0;
      m_BurstStartTime.Value = -999.0;
      m_BurstStopTime.Value = -999.0;
      m_RampUpStartTime.Value = -999.0;
      m_RampUpStopTime.Value = -999.0;
      m_RampDownStartTime.Value = -999.0;
      m_RampDownStopTime.Value = -999.0;
    }


    protected override void OnAllocateArraySegments(object sender, EventArgs args)
    {
      base.OnAllocateArraySegments(sender, args);
      // Reserves the full capacity once, then sets the logical length to 0. Later Resize calls
      // only change the length within the reserved capacity.
      AllocSegment(m_RawData, 8 * 1024 * 1024).Resize(0);
      AllocSegment(m_RawData_Copy, 8 * 1024 * 1024).Resize(0);
      AllocSegment(m_IQ_dBm, MAX_ACQ_POINTS).Resize(0);
      AllocSegment(m_IQ_dBm_Avg, MAX_ACQ_POINTS).Resize(0);
      AllocSegment(m_IQ_dBm_Avg_Copy, MAX_ACQ_POINTS).Resize(0);
      AllocSegment(m_MaxHold_IQ_dBm, MAX_ACQ_POINTS).Resize(0);
      AllocSegment(m_MinHold_IQ_dBm, MAX_ACQ_POINTS).Resize(0);
      AllocSegment(m_MaxHold_IQ_dBm_Copy, MAX_ACQ_POINTS).Resize(0);
      AllocSegment(m_MinHold_IQ_dBm_Copy, MAX_ACQ_POINTS).Resize(0);
      AllocSegment(m_IQ_MagSqr, MAX_ACQ_POINTS).Resize(0);
      AllocSegment(m_IQ_MagSqr_Avg, MAX_ACQ_POINTS).Resize(0);
      AllocSegment(m_RampUpTrace, MAX_ACQ_POINTS).Resize(0);
      AllocSegment(m_RampDownTrace, MAX_ACQ_POINTS).Resize(0);
      AllocSegment(m_RampUpTrace_Copy, MAX_ACQ_POINTS).Resize(0);
      AllocSegment(m_RampDownTrace_Copy, MAX_ACQ_POINTS).Resize(0);

    }

    /// <summary>
    /// Empties every buffer without giving back the capacity reserved in OnAllocateArraySegments.
    /// The same method serves both prepare and release.
    /// </summary>
    private void InitializeArrays()
    {
      m_RawData.Resize(0);
      m_RawData_Copy.Resize(0);
      m_IQ_dBm.Resize(0);
      m_IQ_dBm_Avg.Resize(0);
      m_IQ_dBm_Avg_Copy.Resize(0);
      m_MaxHold_IQ_dBm.Resize(0);
      m_MinHold_IQ_dBm.Resize(0);
      m_MaxHold_IQ_dBm_Copy.Resize(0);
      m_MinHold_IQ_dBm_Copy.Resize(0);
      m_IQ_MagSqr.Resize(0);
      m_IQ_MagSqr_Avg.Resize(0);
      m_RampUpTrace.Resize(0);
      m_RampDownTrace.Resize(0);
      m_RampUpTrace_Copy.Resize(0);
      m_RampDownTrace_Copy.Resize(0);
    }

    public void GetMacResults()
    {
      m_BurstFound = m_MacMeas.BurstFound;

      // The actual sample interval is stored first because the display start point below is
      // divided by it.
      m_ActualSampleInterval.Value = m_MacMeas.Actual_SampleInterval;
      m_AcqPoints.Value = m_MacMeas.Entire_AcquisitionPoints;
      m_ResultCaptureTime.Value = m_MacMeas.Entire_AcquisitionTime;
      m_StartTime.Value = (double)Keysight.SAPhysics.Unit.Second(0);
      m_StopTime.Value = m_ResultCaptureTime.Value;
      // m_AcqPoints and m_ActualAcqPoints both get the full acquisition point count. DoAverage
      // sizes its buffers from m_AcqPoints.
      m_ActualAcqPoints.Value = m_MacMeas.Entire_AcquisitionPoints;
      m_IFBW.Value = m_MacMeas.Actual_IFBW;

      m_RampUpStartLevel_dBm.Value = m_MacMeas.RampUpStartLevel_dBm;
      m_RampDownStartLevel_dBm.Value = m_MacMeas.RampDownStartLevel_dBm;
      m_RampUpStopLevel_dBm.Value = m_MacMeas.RampUpStopLevel_dBm;
      m_RampDownStopLevel_dBm.Value = m_MacMeas.RampDownStopLevel_dBm;

      // Converts the display start time to a sample index. For example, 2e-6 s / 1e-8 s gives
      // point 200. Convert.ToInt32 rounds halves to even, and a zero interval would make the
      // quotient infinite, which Convert.ToInt32 rejects with an exception.
      m_DisplayStartPoint.Value = Convert.ToInt32(m_MacMeas.LatestDisplayStartTime / m_ActualSampleInterval.Value); //LatestDisplayStartTime

      // Buffers are resized to the source length before CopyTo, so the local copy matches this
      // acquisition's length, not the previous one's.
      m_RawData.Resize(m_MacMeas.RawData.Length);
      m_RawData_Copy.Resize(m_MacMeas.RawData.Length);
      m_IQ_MagSqr.Resize(m_MacMeas.IQ_Data_MagSqr.Length);

      m_MacMeas.RawData.CopyTo(m_RawData);
      m_MacMeas.IQ_Data_MagSqr.CopyTo(m_IQ_MagSqr);

      double rampTimeLength = m_RampTimeLength.Value / 2.0;
      int numRampPoints = Convert.ToInt32(rampTimeLength / m_ActualSampleInterval.Value);


      m_DspMarginTime = m_MacMeas.DisplayMarginTime;

      m_RampUpStartTime.Value = m_MacMeas.RampUpStartTime;
      m_RampUpStopTime.Value = m_MacMeas.RampUpStopTime;
      m_RampUpTime.Value = m_MacMeas.RampUpTime;
      m_RampDownStartTime.Value = m_MacMeas.RampDownStartTime;
      m_RampDownStopTime.Value = m_MacMeas.RampDownStopTime;
      m_RampDownTime.Value = m_MacMeas.RampDownTime;

      m_MeanPower.Value = m_MacMeas.MeanPower;
      m_MaxPower.Value = m_MacMeas.MaxPower;
      // Burst width spans from the start of the ramp up to the end of the ramp down. For example,
      // 0.5e-3 s - 0.1e-3 s gives 0.4e-3 s. Burst start and stop below reuse those same two times.
      m_BurstWidthTime.Value = m_MacMeas.RampDownStopTime - m_MacMeas.RampUpStartTime;

      m_BurstStartTime.Value = m_MacMeas.RampUpStartTime;
      m_BurstStopTime.Value = m_MacMeas.RampDownStopTime;

    }

    /// <summary>
    /// Copies a window of src into dst, cut short at the end of src. For example, with a source of
    /// 1000 points, start 900 and length 200, only 100 points are copied and dst is resized to 100.
    /// </summary>
    private void CopyArray(MemMgr.ArraySegmentEx<float> src, int start, int length, ref MemMgr.ArraySegmentEx<float> dst)
    {
      int copyLength = Math.Min(length, src.Length - start);

      if (dst.Length != copyLength) dst.Resize(copyLength);

      for (int i = 0; i < copyLength; i++) dst[i] = src[start + i];
    }

    public void DoAverage()
    {
      // All three averaging buffers are sized to the acquisition point count from GetMacResults.
      // ConvertWattToDBm below resizes m_IQ_dBm again to the length of the source array.
      m_IQ_MagSqr_Avg.Resize(m_AcqPoints.Value);
      m_IQ_dBm.Resize(m_AcqPoints.Value);
      m_IQ_dBm_Avg.Resize(m_AcqPoints.Value);

      // Ramp trace length in samples is the full ramp window divided by the sample interval. For
      // example, 20e-6 s / 1e-8 s gives 2000 points for each of the ramp-up and ramp-down traces.
      int rampTraceLength = Convert.ToInt32(m_RampTimeLength.Value / m_ActualSampleInterval.Value);

      m_RampUpTrace.Resize(rampTraceLength);
      m_RampDownTrace.Resize(rampTraceLength);
      m_RampUpTrace_Copy.Resize(rampTraceLength);
      m_RampDownTrace_Copy.Resize(rampTraceLength);

      // The unaveraged dBm trace of this acquisition. It feeds Log averaging and the max/min hold
      // traces.
      ConvertWattToDBm(m_MacMeas.IQ_Data_MagSqr, m_IQ_dBm);

      if (m_averageState.Value)
      {

        AverageTypePvT avgType = (AverageTypePvT)m_AverageType.Value;

        switch (avgType)
        {
          // Log averaging averages the dBm values themselves, then converts the result back to
          // power-squared so that both averaged buffers stay consistent.
          case AverageTypePvT.Log:
            MathUtilities.VectorAverage(m_IQ_dBm, m_IQ_dBm_Avg, m_AcqPoints.Value, m_averageCounter.Value, MathUtilities.VectorAverageType.Linear);

            ConvertDbmToWatt(m_IQ_dBm_Avg, m_IQ_MagSqr_Avg);
            break;

          // Rms averaging averages in the linear power-squared domain and only then converts to
          // dBm. For the same input, this gives a different result from Log averaging.
          case AverageTypePvT.Rms:
            MathUtilities.VectorAverage(m_MacMeas.IQ_Data_MagSqr, m_IQ_MagSqr_Avg, m_AcqPoints.Value, m_averageCounter.Value, MathUtilities.VectorAverageType.Linear);

            ConvertWattToDBm(m_IQ_MagSqr_Avg, m_IQ_dBm_Avg);
            break;
        }
 
      }
      else
      {
        // With averaging off, the averaged buffers just take the first m_AcqPoints samples of this
        // acquisition.
        m_MacMeas.IQ_Data_MagSqr.CopyTo(m_IQ_MagSqr_Avg, 0, 0, m_AcqPoints.Value);
        m_IQ_dBm.CopyTo(m_IQ_dBm_Avg, 0, 0, m_AcqPoints.Value);
      }

      m_RfEnvelopeTraceScpi.Value = ListValueUtil.CopyAndGetSAListValue(m_IQ_dBm_Avg, m_IQ_dBm_Avg_Copy);
      m_RawIQDataScpi.Value = ListValueUtil.CopyAndGetSAListValue(m_RawData, m_RawData_Copy);
      // The published envelope length, not m_AcqPoints, sets where the ramp-down slice starts
      // below.
      m_RfEnvTraceLength.Value = m_RfEnvelopeTraceScpi.Value.Length;

      // The ramp-up trace is the first rampTraceLength points of the averaged envelope, and the
      // ramp-down trace is the last ones. For example, with 10000 points and a length of 2000, the
      // ramp-down slice starts at index 8000.
      int endIndex = m_RfEnvTraceLength.Value - rampTraceLength;
      CopyArray(m_IQ_dBm_Avg, 0, rampTraceLength, ref m_RampUpTrace);
      CopyArray(m_IQ_dBm_Avg, endIndex, rampTraceLength, ref m_RampDownTrace);

      m_RampUpTraceScpi.Value = ListValueUtil.CopyAndGetSAListValue(m_RampUpTrace, m_RampUpTrace_Copy);
      m_RampDownTraceScpi.Value = ListValueUtil.CopyAndGetSAListValue(m_RampDownTrace, m_RampDownTrace_Copy);

      // The hold traces restart either when the sweep or averaging state requires it or when a
      // caller has asked through InitializeMaxMinHoldTrace. They are fed the unaveraged m_IQ_dBm
      // trace.
      bool initializeMaxMinHold = NeedToInitializeMaxMinHold() || m_NeedToInitMaxMin;
      UpdateMaxMinHoldTrace(m_IQ_dBm, initializeMaxMinHold);
      if (m_NeedToInitMaxMin) { m_NeedToInitMaxMin = false; }
      DoYAutoScale();
    }
    public void DoLimitChecking(bool useNewRegionLimits)
    {
      // Without a detected burst, the previous fail flags and the max-power parameter stay as they
      // are.
      if (!m_BurstFound) return;

      CalcPowerResult();
      CalcSlotResult();
    }

    /// <summary>
    /// Takes effect only at the next DoAverage, which resets both hold traces to that acquisition's
    /// trace.
    /// </summary>
    public void InitializeMaxMinHoldTrace()
    {
      m_NeedToInitMaxMin = true;
    }
    /// <summary>
    /// The result is true when averaging is on and the average counter is below 2, or when
    /// averaging is off in single-sweep mode. The second check uses the same test outside the burst
    /// check, so the burst state does not change the result.
    /// </summary>
    private bool NeedToInitializeMaxMinHold()
    {
      bool ret = false;
      if (m_BurstFound)
      {
        if ((m_averageState.Value && m_averageCounter.Value < 2) || (!m_ContMode && !m_averageState.Value))
        {
          //Produce a pwr vs time plot for a single Tburst.
          ret = true;
        }
      }

      if ((m_averageState.Value && m_averageCounter.Value < 2) || (!m_ContMode && !m_averageState.Value))
      {
        // produce a plot of the most recent Tburst..
        ret = true;
      }

      return ret;
    }

    private void CalcPowerResult()
    {

    }
    /// <summary>
    /// Finds the peak dBm of this acquisition and sets the ramp fail flags. It then derives the
    /// overall limit verdict from the PvT_Fail selection. It reads m_IQ_dBm[0], so it needs at
    /// least one point.
    /// </summary>
    private void CalcSlotResult()
    {
      double maxpwr = 0.0;

      maxpwr = m_IQ_dBm[0];

      for (int i = 0; i < m_AcqPoints.Value; ++i)
      {
        double currentMag = m_IQ_dBm[i];
        if (maxpwr < currentMag)
          maxpwr = currentMag;
      }

      m_ClimitsFail = false;
      m_RampUpFail = false;
      m_RampDownFail = false;

      // Each ramp fails only when its measured time is strictly greater than its limit. A ramp
      // exactly at the limit passes.
      if (m_RampUpTime.Value > m_data.SafeGet<IDoubleParameter>("PvT_MaxRampUpTime").Value)
        m_RampUpFail = true;
      if (m_RampDownTime.Value > m_data.SafeGet<IDoubleParameter>("PvT_MaxRampDownTime").Value)
        m_RampDownFail = true;

      // BOTH fails only if both ramps fail, UP and DOWN look at one ramp each, and any other
      // selection acts like BOTH. For example, with only the ramp up failing, UP gives a fail
      // while BOTH gives a pass.
      switch ((Fail)m_LimitFail.Value)
      {
        case Fail.BOTH:
          m_ClimitsFail = m_RampUpFail && m_RampDownFail ? true : false;
          break;
        case Fail.UP:
          m_ClimitsFail = m_RampUpFail ? true : false;
          break;
        case Fail.DOWN:
          m_ClimitsFail = m_RampDownFail ? true : false;
          break;
        default:
          m_ClimitsFail = m_RampUpFail && m_RampDownFail ? true : false;
          break;
      }

      // The name is registered if it does not exist yet. It receives the peak plus 10 dB, so a
      // peak of -5 dBm is stored as 5.
      IAmplitudeParameter maxPwr = BriroDor.Utils.DicUtil.SafeBind(m_data,"PVT_MaxPwrInLastAcqOrAutoAtten", typeof(IAmplitudeParameter)) as IAmplitudeParameter;
      maxPwr.Value = maxpwr + 10.0;
    }

    /// <summary>
    /// Builds the 16-value index-1 result array. Ramp times and ramp limits are scaled from seconds
    /// to microseconds, so 1.2e-6 s is reported as 1.2. Burst width and data spacing stay in
    /// seconds.
    /// </summary>
    private double[] GetScpiIndex1Result()
    {
      // Replaces the -999 sentinel in the stored parameter itself, so later readers of these
      // parameters also see NaN instead of -999.
      if (m_MeanPower.Value < -998)
        m_MeanPower.Value = System.Double.NaN;
      if (m_BurstWidthTime.Value < -998)
        m_BurstWidthTime.Value = System.Double.NaN;
      if (m_RampUpTime.Value < -998)
        m_RampUpTime.Value = System.Double.NaN;
      if (m_RampDownTime.Value < -998)
        m_RampDownTime.Value = System.Double.NaN;

      // The boolean fail flags are reported as 1.0 for fail and 0.0 for pass.
      double ClimitsFail = 0.0;
      if (m_ClimitsFail == true)
        ClimitsFail = 1.0;
      double RampUpFail = 0.0;
      if (m_RampUpFail == true)
        RampUpFail = 1.0;
      double RampDownFail = 0.0;
      if (m_RampDownFail == true)
        RampDownFail = 1.0;

      double[] retArr = {
                            -999.0, //Don't send data points here because it is not needed.
                            m_RampUpTime.Value*1e6, // Turn on ramp time
                            m_RampDownTime.Value*1e6, // Turn off ramp time
                            ClimitsFail, // Climits fail
                            RampUpFail,//Up mask test fail
                            RampDownFail,//Down mask test fail
                            m_RampUpStartLevel_dBm.Value, //Turn on ramp start level
                            m_RampDownStartLevel_dBm.Value, //Turn off ramp start level
                            m_RampUpStopLevel_dBm.Value,//Turn on ramp end level
                            m_RampDownStopLevel_dBm.Value,//Turn off ramp end level
                            m_MaxRampUpTime.Value*1e6, //Turn on ramp limit
                            m_MaxRampDownTime.Value*1e6,//Turn off ramp limit
                            m_MeanPower.Value, // Burst Mean Power
                            m_BurstWidthTime.Value, // Burst Width
                            m_ActualSampleInterval.Value, // Data spacing
                            m_ActualAcqPoints.Value // Actual acquire points
                   };

      return retArr;
    }

    /// <summary>
    /// Reuses arrayLocal when it already has the source length. Otherwise it replaces arrayLocal
    /// with a clone, which is why the parameter is passed by ref. The int and bool overloads below
    /// follow the same rule.
    /// </summary>
    private void GetMacResultArray(double[] arrayFromMac, ref double[] arrayLocal)
    {
      if (arrayLocal == null || arrayLocal.Length != arrayFromMac.Length)
      {
        arrayLocal = (double[])arrayFromMac.Clone();
      }
      else
      {
        Array.Copy(arrayFromMac, arrayLocal, arrayFromMac.Length);
      }
    }

    private void GetMacResultArray(int[] arrayFromMac, ref int[] arrayLocal)
    {
      if (arrayLocal == null || arrayLocal.Length != arrayFromMac.Length)
      {
        arrayLocal = (int[])arrayFromMac.Clone();
      }
      else
      {
        Array.Copy(arrayFromMac, arrayLocal, arrayFromMac.Length);
      }
    }

    private void GetMacResultArray(bool[] arrayFromMac, ref bool[] arrayLocal)
    {
      if (arrayLocal == null || arrayLocal.Length != arrayFromMac.Length)
      {
        arrayLocal = (bool[])arrayFromMac.Clone();
      }
      else
      {
        Array.Copy(arrayFromMac, arrayLocal, arrayFromMac.Length);
      }
    }

    /// <summary>
    /// Returns the first index holding the largest value, because ties do not replace an earlier
    /// peak. An empty array gives 0, and NaN entries are never picked.
    /// </summary>
    private int FindPeakIndex(double[] input)
    {
      int inputPts = input.Length;

      //find the peak
      double peakLevel = double.MinValue;
      int peakIndex = 0;
      for (int j = 0; j < inputPts; j++)
      {
        if (input[j] > peakLevel)
        {
          peakLevel = input[j];
          peakIndex = j;
        }
      }
      return peakIndex;
    }


    /// <summary>
    /// Returns the gain for the selected source: PreAmp, BTS, or MS for any other selection. A
    /// missing selection parameter or a missing gain parameter gives 0 dB.
    /// </summary>
    private double GetExtGainValue()
    {
      if (m_ExtGainValueSelection != null)
      {
        if ((ExtGain)m_ExtGainValueSelection.Value == ExtGain.PreAmp)
        {
          return m_ExtGainPreamp == null ? 0.0 : (double)m_ExtGainPreamp.Value;
        }

        if ((ExtGain)m_ExtGainValueSelection.Value == ExtGain.BTS)
        {
          return m_ExtGainBTS == null ? 0.0 : (double)m_ExtGainBTS.Value;
        }

        return m_ExtGainMS == null ? 0.0 : (double)m_ExtGainMS.Value;
      }
      else return 0.0;
    }

    /// <summary>
    /// Y autoscale is requested when averaging is off or on its first averaged acquisition (counter
    /// below 2). Once more acquisitions are averaged, it is turned off so the scale stays put.
    /// </summary>
    private void DoYAutoScale()
    {
      if (m_averageState.Value)
      {
        if (m_averageCounter.Value < 2)
        {
          m_DoYAutoScale_RfEnv.Value = true;
        }
        else
        {
          m_DoYAutoScale_RfEnv.Value = false;
        }
      }
      else
      {
        m_DoYAutoScale_RfEnv.Value = true;
      }
    }

    /// <summary>
    /// dBm = 10 * log10(power-squared) + the input conversion factor from IoUtils. For example,
    /// 1e-3 gives -30 plus the factor. A zero sample gives negative infinity.
    /// </summary>
    private void ConvertWattToDBm(MemMgr.ArraySegmentEx<float> input, MemMgr.ArraySegmentEx<float> output)
    {
      int inputPts = input.Length;
      output.Resize(inputPts);

      double conversionFactor = IoUtils.GetVoltsSqToDbmForInput();

      for (int i = 0; i < inputPts; i++)
      {
        output[i] = (float)(10 * Math.Log10(input[i]) + conversionFactor);
      }
    }

    /// <summary>
    /// Squares each voltage before applying the same 10 * log10 plus factor as ConvertWattToDBm.
    /// The result goes into a new array.
    /// </summary>
    private double[] ConvertVoltToDBm(double[] input)
    {
      double[] output = new double[input.Length];

      double conversionFactor = IoUtils.GetVoltsSqToDbmForInput();

      for (int i = 0; i < input.Length; i++)
      {
        output[i] = input[i] * input[i];

        output[i] = 10 * Math.Log10(output[i]) + conversionFactor;
      }
      return output;
    }

    /// <summary>
    /// The inverse of ConvertWattToDBm: it removes the factor and undoes the log. A Log-averaged
    /// dBm trace passed through here returns to the power-squared domain.
    /// </summary>
    private void ConvertDbmToWatt(MemMgr.ArraySegmentEx<float> input, MemMgr.ArraySegmentEx<float> output)
    {
      int inputPts = input.Length;

      output.Resize(inputPts);
      double conversionFactor = IoUtils.GetVoltsSqToDbmForInput();

      for (int i = 0; i < inputPts; i++)
      {
        output[i] = (float)Math.Pow(10, ((input[i] - conversionFactor) / 10));
      }
    }

    private double[] ConvertWattSqrRootToWatt(double[] input)
    {
      double[] output = new double[input.Length];

      for (int i = 0; i < input.Length; i++)
      {
        output[i] = input[i] * input[i];
      }
      return output;
    }

    private double[] ConvertIQToMagSqr(double[] input)
    {
      int dataPoints = input.Length / 2;
      double[] output = new double[dataPoints];

      for (int i = 0; i < dataPoints; i++)
      {
        output[i] = input[2 * i] * input[2 * i] + input[2 * i + 1] * input[2 * i + 1];
      }
      return output;
    }

    /// <summary>
    /// The loop runs over output's length, so input must have at least that many elements.
    /// </summary>
    private void ConvertToSqrRoot(double[] input, double[] output)
    {
      int loopLength = output.Length;
      for (int i = 0; i < loopLength; i++)
      {
        output[i] = Math.Sqrt(input[i]);
      }
    }

    /// <summary>
    /// A size change or an initialize request restarts a hold trace from input. Otherwise each
    /// point keeps the larger (max hold) or smaller (min hold) of the held value and the new value.
    /// For example, held -40 and new -35 dBm gives max -35 and min -40.
    /// </summary>
    private void UpdateMaxMinHoldTrace(MemMgr.ArraySegmentEx<float> input, bool initialize)
    {
      //copy data for display reasons
      if (m_MaxHoldState.Value)
      {
        if (m_MaxHold_IQ_dBm.Length != input.Length)
        {
          m_MaxHold_IQ_dBm.Resize(input.Length);
          input.CopyTo(m_MaxHold_IQ_dBm);
        }
        else if (initialize)
        {
          input.CopyTo(m_MaxHold_IQ_dBm);
        }
      }

      if (m_MinHoldState.Value)
      {
        if (m_MinHold_IQ_dBm.Length != input.Length)
        {
          m_MinHold_IQ_dBm.Resize(input.Length);
          input.CopyTo(m_MinHold_IQ_dBm);
        }
        else if (initialize)
        {
          input.CopyTo(m_MinHold_IQ_dBm);
        }
      }

      if (m_MaxHoldState.Value || m_MinHoldState.Value)
      {
        // On initialization, the hold traces already equal input, so the point-by-point comparison
        // is skipped.
        if (!initialize)
        {
          for (int i = 0; i < input.Length; ++i)
          {
            if (m_MaxHoldState.Value && m_MaxHold_IQ_dBm[i] < input[i])
              m_MaxHold_IQ_dBm[i] = input[i];
            if (m_MinHoldState.Value && m_MinHold_IQ_dBm[i] > input[i])
              m_MinHold_IQ_dBm[i] = input[i];
          }
        }

        // Only enabled hold traces are published. A disabled trace keeps its last published value.
        if (m_MaxHoldState.Value)
          m_MaxHoldTrace.Value = ListValueUtil.CopyAndGetSAListValue(m_MaxHold_IQ_dBm, m_MaxHold_IQ_dBm_Copy);
        if (m_MinHoldState.Value)
          m_MinHoldTrace.Value = ListValueUtil.CopyAndGetSAListValue(m_MinHold_IQ_dBm, m_MinHold_IQ_dBm_Copy);
      }
    }

  }
}
