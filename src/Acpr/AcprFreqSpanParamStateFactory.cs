/*
 * Builds the ACP frequency parameters on top of SharedFreqStateFactory, and binds each one to its
 * SCPI command. The constructor first works out defaults for the measurement mode. It then applies
 * the center frequency default to the inherited hardware parameter and creates Span. After that it
 * creates the measurement center and span, which copy their values from the center hardware and
 * Span, and finally the two switches. Span's maximum and the MSR center default are read from the
 * platform database.
 */
namespace BriroDor.Measurements.Acpr
{
  using System;
  using System.Collections;
  using System.ComponentModel;
  using System.Collections.Generic;
  using Agilent.Physics;
  using BriroDor.Application;
  using BriroDor.Application.ResourceCatalog;
  using Keysight.SA.Data;
  using BriroDor.InstInterfaces;
  using BriroDor.Utils;

  [DesignerCategory("")]
  public class AcprFreqSpanParamStateFactory : SharedFreqStateFactory
  {
    private IFrequencyParameter _span; 
    private IFrequencyParameter _measCenterFrequency;
    private IFrequencyParameter _measSpan;
    private IBooleanParameter _partialSweep;
    private IBooleanParameter _xAutoScaling;

    /// <summary>
    /// The table is looked up in the data dictionary again on every access. Reads such as the
    /// SpanMax and CFDefault entries cast their results straight to double.
    /// </summary>
    private Hashtable PlatformDatabase
    {
      get 
      {
        return _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
      }
    }

    public IFrequencyParameter Span
    {
      get { return _span; }
    }

    public IFrequencyParameter MeasCenterFrequency
    {
      get { return _measCenterFrequency; }
    }

    public IFrequencyParameter MeasSpan
    {
      get { return _measSpan; }
    }

    public IBooleanParameter PartialSweep
    {
      get { return _partialSweep; }
    }

    public IBooleanParameter XAutoScaling
    {
      get { return _xAutoScaling; }
    }

    /// <summary>
    /// The order is required: Span must exist before MeasSpan copies its limits, and the center
    /// hardware default must be set before MeasCenterFrequency reads it.
    /// </summary>
    public AcprFreqSpanParamStateFactory(IDataDictionary data, IApplication parentApp, MeasMode measMode, bool supportExtMixing) 
      : base(data, parentApp, BuildExcludeList(measMode), false, supportExtMixing)
    {
      var defaultValue = GetDefaultValue(measMode);
      ConfigureCenterFrequencyHw(defaultValue);
      CreateSpanDataObject(defaultValue);
      CreateMeasCenterFrequencyDataObject();
      CreateMeasSpanDataObject();
      CreatePartialSweepDataObject();
      CreateXAutoScalingDataObject();
    }

    /// <summary>
    /// In MSR mode the base factory gets an empty table. Every other mode passes the "Center
    /// Frequency UI" and "Frequency Offset" keys to the base constructor.
    /// </summary>
    static Hashtable BuildExcludeList(MeasMode measMode)
    {
      if (measMode == MeasMode.MSR)
        return new Hashtable();
      else
        return new Hashtable { { "Center Frequency UI", true }, { "Frequency Offset", true } };
    }

    private void ConfigureCenterFrequencyHw(Dictionary<string, double> defaultValue)
    {
      // If the base factory left the center hardware parameter null, no default is applied here.
      if (_centerHW == null)
        return;
      _centerHW.DefaultValue = (double)defaultValue["Center Frequency"];
    }

    private void CreateSpanDataObject(Dictionary<string, double> defaultValue)
    {
      // Default and current value both come from the mode table, for example 24.6848e6 for WCDMA.
      // The range runs from 10 up to the platform's SpanMax. FormattedValue is a fixed literal and
      // is not derived from Value.
      _span = new FrequencyParameter
      {
        CustomerVisible = true,
        DefaultValue = (double)defaultValue["Span"],
        DisabledErrorMessage = "",
        DisplayNameGetMethod = new DisplayNameDelegate(() => SoftpanelResources.Span),
        DynamicMax = null,
        DynamicMin = null,
        EntryQuantizer = null,
        FormatString = "{0:A9}Hz",
        FormattedValue = "24.6848000 MHz",
        Key = "Span",
        MaxValue = (double)PlatformDatabase["SpanMax"],
        MinValue = 10,
        NanAllowed = false,
        SaveRecallType = SaveType.DiscAndMeasDepState,
        StepProvider = new ThreePPDStepProvider(),
        RpgProvider = new DigitStepProvider(3),
        Value = (double)defaultValue["Span"]
      };
      SetScpiCommand(_span, "[:SENSe]:ACPower:FREQuency:SPAN");
    }

    private void CreateMeasCenterFrequencyDataObject()
    {
      // Takes a snapshot of the center hardware's default and current value at construction. With
      // SaveType.None, it is not saved or recalled.
      _measCenterFrequency = new FrequencyParameter()
      {
        Key = "MeasCenterFrequency",
        SaveRecallType = SaveType.None,
        DefaultValue = _centerHW.DefaultValue,
        Value = _centerHW.Value
      };
      SetScpiCommand(_measCenterFrequency, "[:SENSe]:ACPower:SWEep:PARTial:CENTer", false, true);
    }

    private void CreateMeasSpanDataObject()
    {
      // Copies Span's limits and default as they stand after CreateSpanDataObject; the current
      // value is then set to that default.
      _measSpan = new FrequencyParameter()
      {
        Key = "MeasSpan",
        SaveRecallType = SaveType.None,
        MaxValue = _span.MaxValue,
        MinValue = _span.MinValue,
        DefaultValue = _span.DefaultValue,
      };
      _measSpan.Value = _measSpan.DefaultValue;
      SetScpiCommand(_measSpan, "[:SENSe]:ACPower:SWEep:PARTial:SPAN", false, true);
    }

    private void CreatePartialSweepDataObject()
    {
      // Off by default, and saved together with the disc and measurement-dependent state.
      _partialSweep = new BooleanParameter()
      {
        Key = "PartialSweep",
        SaveRecallType = SaveType.DiscAndMeasDepState,
        DefaultValue = false,
        Value = false,
      };
      SetScpiCommand(_partialSweep, "[:SENSe]:ACPower:SWEep:PARTial[:STATe]");
    }

    private void CreateXAutoScalingDataObject()
    {
      _xAutoScaling = new BooleanParameter()
      {
        Key = "XAutoScaling",
        SaveRecallType = SaveType.DiscAndMeasDepState,
        DefaultValue = false,
        Value = false,
      };
      // Both SCPI forms are bound to the same parameter, so either command path reaches it.
      SetScpiCommand(_xAutoScaling, ":DISPlay:ACPower:VIEW1:WINDow:TRACe:X[:SCALe]:COUPle");
      SetScpiCommand(_xAutoScaling, ":DISPlay:ACPower:WINDow:TRACe:X[:SCALe]:COUPle");
    }

    /// <summary>
    /// The two keys built here are the ones read by ConfigureCenterFrequencyHw and
    /// CreateSpanDataObject.
    /// </summary>
    private Dictionary<string, double> GetDefaultValue(MeasMode measMode)
    {
      var defaultValues = new Dictionary<string, double>();
      double cFDefault = GetCenterFrequencyHwDefaultValue(measMode);
      double spanDefault = GetSpanDefaultValue(measMode);
      defaultValues.Add("Center Frequency", cFDefault);
      defaultValues.Add("Span", spanDefault);
      return defaultValues;
    }

    private double GetCenterFrequencyHwDefaultValue(MeasMode measMode)
    {
      // MSR takes its center default from the platform database; every other mode uses 1e9.
      if (measMode == MeasMode.MSR)
      {
        return (double)PlatformDatabase["CFDefault"];
      }
      else
      {
        return 1e9;
      }
    }

    private double GetSpanDefaultValue(MeasMode measMode)
    {
      // Maps each measurement mode to its default span. SAMS and TDSCDMA both give 8e6, for
      // example.
      switch (measMode)
      {
        case MeasMode.SAMS:
          return 8e6;
        case MeasMode.WCDMA:
          return 24.6848e6;
        case MeasMode.TDSCDMA:
          return 8e6;
        case MeasMode.WiMAXOFDMA:
          return 50e6;
        case MeasMode.CDMA2K:
          return 4.5e6;
        case MeasMode.CDMA1XEVDO:
          return 4.05e6;
        case MeasMode.DigitalVideo:
          return 40e6;
        case MeasMode.DTMB:
          return 72e6;
        case MeasMode.ISDBT:
          return 30e6;
        case MeasMode.CMMB:
          return 72e6;
        case MeasMode.DigitalCATV:
          return 40e6;
        // MSR, FDDLTEADV, TDDLTEADV and NR5G all share a 25e6 default.
        case MeasMode.MSR:
        case MeasMode.FDDLTEADV:
        case MeasMode.TDDLTEADV:
        case MeasMode.NR5G:
          return 25e6;
        case MeasMode.ZigBee:
          return 50e6;
        case MeasMode.Vma:
          return 50e6;
        default:
#pragma warning disable 612
          // An unlisted mode triggers a debug assertion, then falls back to 8e6, the same value as
          // SAMS.
          AssertUtil.DebugAssert("AcprFreqSpanParamStateFactory", false, " Unknow measurement mode: " + measMode);
#pragma warning restore 612
          return 8e6;
      }
    }
  }
}
