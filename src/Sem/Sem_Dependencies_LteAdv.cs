/*
 * Works out FFT and sweep times for spectrum emission mask segments and builds the lists of
 * dependency names that several LTE-Advanced gate rules are given. The two abstract bases share
 * one Adjust sequence. First a subclass supplies a center frequency and span. From those it
 * derives the times and LO mode, and Adjust writes them into the bound parameters. The gate rule
 * subclasses differ mainly in their superiors lists, which add fixed entries and then one block of
 * names for each offset index. The inner offset classes measure the offset region against
 * sub-block 1 and search for the nearest active carrier next to the gap between sub-blocks 1 and
 * 2.
 */
using BriroDor.Application;
using BriroDor.GPSA.Rules;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.LteAdvCommon;
using BriroDor.Types;
using Common.DR;
using Keysight.SA.Data;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BriroDor.Measurements.Sem
{
  /// <summary>
  /// Base for rules that fill in a minimum FFT time, an estimated FFT time and an FFT LO mode; the
  /// estimated time parameter goes to the base constructor, and the other two are kept here so
  /// Adjust can set them.
  /// </summary>
  public abstract class FftTimeLimitDepInfoBase : DataObjDepInfo
  {
    /// <summary>
    /// Receives the minimum sweep time that Adjust gets from CalculateSweepTimes; it is written on
    /// every Adjust call, alongside the estimated time.
    /// </summary>
    private readonly ITimeParameter _minFftTime;
    /// <summary>
    /// Receives the LO mode chosen by CalculateSweepTimes, stored as the enum value itself.
    /// </summary>
    private readonly IEnumParameter _segmentLOModeFft;
    /// <summary>
    /// Read only through SweepTypeRule, so subclasses can branch on the rule while they calculate.
    /// </summary>
    private readonly IEnumParameter _sweepTypeRule;

    /// <summary>
    /// Subclasses return the absolute center and span of the segment whose timing is being worked
    /// out; Adjust passes both straight to CalculateSweepTimes.
    /// </summary>
    protected abstract void CalculateCenterFreqAndSpan(out double centerFreq, out double span);
    /// <summary>
    /// Subclasses turn the center and span into the two times and the LO mode; all three out values
    /// are written back without any further change.
    /// </summary>
    protected abstract void CalculateSweepTimes(double centerFreq, double span, out double minfFftTime, out double estimatedFftTime, out ServiceLoModeType loModeTypeFft);

    public FftTimeLimitDepInfoBase(ITimeParameter minFftTime, ITimeParameter estimatedFftTime, IEnumParameter segmentLOModeFft, IEnumParameter sweepTypeRule, string[] superiors, string depInfoName)
      : base(estimatedFftTime, superiors, depInfoName)
    {
      _minFftTime = minFftTime;
      _segmentLOModeFft = segmentLOModeFft;
      _sweepTypeRule = sweepTypeRule;
    }

    /// <summary>
    /// Order matters here: center and span have to exist before the sweep times can be calculated,
    /// and nothing is written to any parameter until both abstract calls have returned.
    /// </summary>
    public override void Adjust()
    {
      double centerFreq;
      double span;
      CalculateCenterFreqAndSpan(out centerFreq, out span);

      double minimumSweepTime, estimatedSweepTime;
      ServiceLoModeType loModeType;
      CalculateSweepTimes(centerFreq, span, out minimumSweepTime, out estimatedSweepTime, out loModeType);

      // The external object is expected to be a time parameter; any other type makes this cast
      // throw before any value has been written.
      ITimeParameter fftTime = (ITimeParameter)_externalObj;

      // The estimated time goes to the external object, and the minimum time goes to the
      // separately held parameter, so the two results are never swapped.
      fftTime.Value = estimatedSweepTime;
      _minFftTime.Value = minimumSweepTime;

      _segmentLOModeFft.Value = loModeType;
    }

    /// <summary>
    /// Casts the stored enum value to SemSweepTypeRule on each read, so it always reflects the
    /// parameter's current value.
    /// </summary>
    protected SemSweepTypeRule SweepTypeRule => (SemSweepTypeRule)_sweepTypeRule.Value;
  }

  /// <summary>
  /// Sweep-time counterpart of the FFT base: it computes one sweep time plus an LO mode and writes
  /// them into the external time parameter and the LO mode parameter.
  /// </summary>
  public abstract class SweepTimeLimitDepInfoBase : DataObjDepInfo
  {
    private readonly IEnumParameter _segmentLOMode;
    private readonly IEnumParameter _sweepTypeRule;

    protected abstract void CalculateCenterFreqAndSpan(out double centerFreq, out double span);
    /// <summary>
    /// Unlike the FFT variant, this has a single sweep time output and no minimum.
    /// </summary>
    protected abstract void CalculateSweepTimes(double centerFreq, double span, out double sweepTime, out ServiceLoModeType loModeType);

    public SweepTimeLimitDepInfoBase(ITimeParameter sweepTime, IEnumParameter segmentLOMode, IEnumParameter sweepTypeRule, string[] superiors, string depInfoName)
      : base(sweepTime, superiors, depInfoName)
    {
      _segmentLOMode = segmentLOMode;
      _sweepTypeRule = sweepTypeRule;
    }

    /// <summary>
    /// Takes the same two steps as the FFT base: center and span first, then times. It writes two
    /// outputs instead of three.
    /// </summary>
    public override void Adjust()
    {
      double centerFreq;
      double span;
      CalculateCenterFreqAndSpan(out centerFreq, out span);

      double sweepTime;
      ServiceLoModeType loModeType;
      CalculateSweepTimes(centerFreq, span, out sweepTime, out loModeType);

      // The cast throws if the external object is not an ITimeParameter, and in that case neither
      // value is written.
      ITimeParameter externalSweepTime = (ITimeParameter)_externalObj;

      externalSweepTime.Value = sweepTime;
      _segmentLOMode.Value = loModeType;
    }

    /// <summary>
    /// Gives subclasses the current sweep type rule, cast from the enum parameter's value.
    /// </summary>
    protected SemSweepTypeRule SweepTypeRule => (SemSweepTypeRule)_sweepTypeRule.Value;
  }

  #region Parameter rules

  #region Lte Adv FFT GAP's Gate Holdoff
  /// <summary>
  /// Gate holdoff rule for LTE-Advanced, given a superiors list built from numberOfOffsets along
  /// with the reference carrier and gate settings.
  /// </summary>
  public class LteAdvSemGateHoldoffDepInfo : SemGateHoldoffDepInfo
  {
    public LteAdvSemGateHoldoffDepInfo(IDataDictionary dict, int numberOfOffsets)
      : base(dict, BuildSuperiors(numberOfOffsets))
    {
    }

    /// <summary>
    /// Builds 25 fixed names and then 20 per offset. For example, numberOfOffsets = 3 gives 25 + 60
    /// = 85 entries. Zero or a negative count skips the loop and leaves 25.
    /// </summary>
    static string[] BuildSuperiors(int numberOfOffsets)
    {

      // The order of names follows the existing comments: TotalSpanDepInfo is placed ahead of
      // CenterFreqDepInfo.
      List<string> superiors = new List<string>();

      // Make sure that Total Span is adjusted before Center Freq is
      superiors.Add("TotalSpanDepInfo");
      // nameof gives the bare class name as a string, so this entry changes if the class is
      // renamed, while the quoted literals below do not.
      superiors.Add(nameof(CenterFreqDepInfo));

      // These are used to calculate gate holdoff runtime
      superiors.Add("SweepPointsDepInfo_BtsRefCh");
      superiors.Add("SweepPointsDepInfo_MsRefCh");
      superiors.Add("SweepTimeDepInfo_BtsRefCh");
      superiors.Add("SweepTimeDepInfo_MsRefCh");
      superiors.Add("ChannelDetectorDepInfo");
      superiors.Add("OffsetDetectorDepInfo");
      superiors.Add("VbwDepInfo_BtsRefCh");
      superiors.Add("VbwDepInfo_MsRefCh");
      superiors.Add("RbwDepInfo_BtsRefCh");
      superiors.Add("RbwDepInfo_MsRefCh");
      superiors.Add(DataDictionary.ChanRbwFilterTypeDepInfoBTS);
      superiors.Add(DataDictionary.ChanRbwFilterTypeDepInfoMS);
      superiors.Add(DataDictionary.OffsetStateDepInfo_BTS);
      superiors.Add(DataDictionary.OffsetStateDepInfo_MS);
      superiors.Add(DataDictionary.InnerOffsetStateDepInfo_BTS);
      superiors.Add(DataDictionary.InnerOffsetStateDepInfo_MS);
      superiors.Add(nameof(GateMethodDepInfo));
      superiors.Add(nameof(GateControlDepInfo));
      superiors.Add(nameof(GateDelayDepInfo));
      superiors.Add(nameof(GateLengthDepInfo));
      superiors.Add(nameof(GateHoldoffAutoDepInfo));
      // This is used to find the minimum center freq and max span
      superiors.Add(DataDictionary.CarrierAllocation);
      // We need to know the sweep point limit for the gapless sweep case.
      superiors.Add(DataDictionary.NonContiguousMeasRegionDepInfo);

      // Superiors for Offset
      for (int i = 0; i < numberOfOffsets; i++)
      {
        // Index i is appended directly, giving names such as SweepPointsDepInfo_BtsOffset0 for the
        // first offset; the per-offset names therefore have to use zero-based suffixes.
        superiors.Add($"SweepPointsDepInfo_BtsOffset{i}");
        superiors.Add($"SweepPointsDepInfo_MsOffset{i}");
        superiors.Add($"SweepTimeDepInfo_BtsOffset{i}");
        superiors.Add($"SweepTimeDepInfo_MsOffset{i}");
        superiors.Add($"VbwDepInfo_BtsOffset{i}");
        superiors.Add($"VbwDepInfo_MsOffset{i}");
        superiors.Add($"RbwDepInfo_BtsOffset{i}");
        superiors.Add($"RbwDepInfo_MsOffset{i}");
        superiors.Add($"OffsetRbwFilterTypeDepInfo_BTS{i}");
        superiors.Add($"OffsetRbwFilterTypeDepInfo_MS{i}");

        // Each offset also gets an Inner copy of the same ten kinds of name, so each index adds 20
        // entries in all.
        superiors.Add($"InnerSweepPointsDepInfo_BtsOffset{i}");
        superiors.Add($"InnerSweepPointsDepInfo_MsOffset{i}");
        superiors.Add($"InnerSweepTimeDepInfo_BtsOffset{i}");
        superiors.Add($"InnerSweepTimeDepInfo_MsOffset{i}");
        superiors.Add($"InnerVbwDepInfo_BtsOffset{i}");
        superiors.Add($"InnerVbwDepInfo_MsOffset{i}");
        superiors.Add($"InnerRbwDepInfo_BtsOffset{i}");
        superiors.Add($"InnerRbwDepInfo_MsOffset{i}");
        superiors.Add($"InnerOffsetRbwFilterTypeDepInfo_BTS{i}");
        superiors.Add($"InnerOffsetRbwFilterTypeDepInfo_MS{i}");
      }

      // Returned as an array because that is the form the base constructor accepts.
      return superiors.ToArray();
    }

    /// <summary>
    /// Fills a new list with the reference carrier entries first and the offset entries after them,
    /// so in the returned list every reference entry comes before every offset entry.
    /// </summary>
    protected override List<SemGateUtil.ParametersForGate> CreateParametersForGateList(IDataDictionary dic)
    {
      List<SemGateUtil.ParametersForGate> parameters = new List<SemGateUtil.ParametersForGate>();
      SemGateUtil.CreateReferenceCarrierParamsMc(dic, parameters);
      SemGateUtil.CreateOffsetParamsMc(dic, parameters);
      return parameters;
    }
  }
  #endregion

  #region Lte Adv FFT GAP's Gate Minimum Fast
  /// <summary>
  /// Minimum-fast gate rule for LTE-Advanced; like the holdoff rule, its superiors depend on the
  /// number of offsets.
  /// </summary>
  public class LteAdvSemGateMinFastDepInfo : SemGateMinFastDepInfo
  {
    public LteAdvSemGateMinFastDepInfo(IDataDictionary dict, int numberOfOffsets)
      : base(dict, BuildSuperiors(numberOfOffsets))
    {
    }

    /// <summary>
    /// Builds 15 fixed names and then 12 per offset, so numberOfOffsets = 2 yields 15 + 24 = 39
    /// names.
    /// </summary>
    static string[] BuildSuperiors(int numberOfOffsets)
    {

      List<string> superiors = new List<string>();

      // Center frequency, upper side maximum span and radio device come first in this list.
      superiors.Add(nameof(CenterFreqDepInfo));
      superiors.Add(nameof(UpperSideMaxSpanDepInfo));
      superiors.Add(nameof(RadioDeviceDepInfo));
      // We need measured carrier information (carrier center freq, measurement mode , and EM mode) from rule base class.
      // To be noted that the measurement carrier information are already updated by rule base class and
      // in scpi command execution order they are already updated before All Gate's depinfo are called.
      //
      // If adding a parameter in here, make sure it's added in the GAP base class's BuildSuperiors()
      superiors.Add("RbwDepInfo_BtsRefCh");
      superiors.Add("RbwDepInfo_MsRefCh");
      superiors.Add("VbwDepInfo_BtsRefCh");
      superiors.Add("VbwDepInfo_MsRefCh");
      superiors.Add(DataDictionary.ChanRbwFilterTypeDepInfoBTS);
      superiors.Add(DataDictionary.ChanRbwFilterTypeDepInfoMS);
      superiors.Add(DataDictionary.OffsetStateDepInfo_BTS);
      superiors.Add(DataDictionary.OffsetStateDepInfo_MS);
      superiors.Add(DataDictionary.InnerOffsetStateDepInfo_BTS);
      superiors.Add(DataDictionary.InnerOffsetStateDepInfo_MS);
      // Superior for sweep LO mode and code
      superiors.Add(DataDictionary.CarrierAllocation);
      // Superiors for non-contiguous configuration
      superiors.Add(DataDictionary.NonContiguousMeasRegionDepInfo);

      // Superiors for Offset
      for (int i = 0; i < numberOfOffsets; i++)
      {
        // For each offset index this adds RBW, VBW and filter type names, each for BTS and MS and
        // each in outer and Inner form.
        superiors.Add($"RbwDepInfo_BtsOffset{i}");
        superiors.Add($"RbwDepInfo_MsOffset{i}");
        superiors.Add($"InnerRbwDepInfo_BtsOffset{i}");
        superiors.Add($"InnerRbwDepInfo_MsOffset{i}");
        superiors.Add($"VbwDepInfo_BtsOffset{i}");
        superiors.Add($"VbwDepInfo_MsOffset{i}");
        superiors.Add($"InnerVbwDepInfo_BtsOffset{i}");
        superiors.Add($"InnerVbwDepInfo_MsOffset{i}");
        superiors.Add($"OffsetRbwFilterTypeDepInfo_BTS{i}");
        superiors.Add($"OffsetRbwFilterTypeDepInfo_MS{i}");
        superiors.Add($"InnerOffsetRbwFilterTypeDepInfo_BTS{i}");
        superiors.Add($"InnerOffsetRbwFilterTypeDepInfo_MS{i}");
      }

      return superiors.ToArray();
    }

    /// <summary>
    /// Assembles the gate parameter list in the same way as the holdoff rule: reference carrier
    /// entries, then offset entries.
    /// </summary>
    protected override List<SemGateUtil.ParametersForGate> CreateParametersForGateList(IDataDictionary dic)
    {
      List<SemGateUtil.ParametersForGate> parameters = new List<SemGateUtil.ParametersForGate>();
      SemGateUtil.CreateReferenceCarrierParamsMc(dic, parameters);
      SemGateUtil.CreateOffsetParamsMc(dic, parameters);
      return parameters;
    }
  }
  #endregion

  #region Lte Adv FFT GAP's Gate Reference Offset
  /// <summary>
  /// Reference gate rule for LTE-Advanced. It has no VBW or sweep entries and adds eight names per
  /// offset.
  /// </summary>
  public class LteAdvSemGateReferenceDepInfo : SemGateReferenceDepInfo
  {
    public LteAdvSemGateReferenceDepInfo(IDataDictionary dict, int numberOfOffsets)
      : base(dict, BuildSuperiors(numberOfOffsets))
    {
    }

    /// <summary>
    /// Builds 11 fixed names and then 8 per offset, so numberOfOffsets = 4 yields 11 + 32 = 43
    /// names.
    /// </summary>
    static string[] BuildSuperiors(int numberOfOffsets)
    {

      List<string> superiors = new List<string>();

      superiors.Add(nameof(RadioDeviceDepInfo));
      // We need measured carrier information (carrier center freq, measurement mode , and EM mode) from rule base class.
      // To be noted that the measurement carrier information are already updated by rule base class and
      // in scpi command execution order they are already updated before All Gate's depinfo are called.
      //
      // If adding a parameter in here, make sure it's added in the GAP base class's BuildSuperiors()
      superiors.Add("RbwDepInfo_BtsRefCh");
      superiors.Add("RbwDepInfo_MsRefCh");
      superiors.Add(DataDictionary.ChanRbwFilterTypeDepInfoBTS);
      superiors.Add(DataDictionary.ChanRbwFilterTypeDepInfoMS);
      superiors.Add(DataDictionary.OffsetStateDepInfo_BTS);
      superiors.Add(DataDictionary.OffsetStateDepInfo_MS);
      superiors.Add(DataDictionary.InnerOffsetStateDepInfo_BTS);
      superiors.Add(DataDictionary.InnerOffsetStateDepInfo_MS);
      // superiors for inner sweep LO mode, code and ob interpolation
      superiors.Add(DataDictionary.CarrierAllocation);
      // Superiors for non-contiguous configuration
      superiors.Add(DataDictionary.NonContiguousMeasRegionDepInfo);

      // Superiors for Offset
      for (int i = 0; i < numberOfOffsets; i++)
      {
        // For each offset this lists only RBW and RBW filter type names, in BTS/MS and outer/Inner
        // forms.
        superiors.Add($"RbwDepInfo_BtsOffset{i}");
        superiors.Add($"RbwDepInfo_MsOffset{i}");
        superiors.Add($"InnerRbwDepInfo_BtsOffset{i}");
        superiors.Add($"InnerRbwDepInfo_MsOffset{i}");
        superiors.Add($"OffsetRbwFilterTypeDepInfo_BTS{i}");
        superiors.Add($"OffsetRbwFilterTypeDepInfo_MS{i}");
        superiors.Add($"InnerOffsetRbwFilterTypeDepInfo_BTS{i}");
        superiors.Add($"InnerOffsetRbwFilterTypeDepInfo_MS{i}");
      }

      return superiors.ToArray();
    }

    /// <summary>
    /// First asks SemUtilities whether the data is in the inner multi-carrier case, then passes
    /// that flag as the last argument. The three arrays returned therefore depend on that flag as
    /// well as on the radio device.
    /// </summary>
    protected override void GetOffsetDataObjects(RadioDevice radioDeviceValue, out IBooleanParameterArray offsetStateArray,
      out IFrequencyParameterArray offsetRbwArray, out IEnumParameterArray offsetRbwTypeArray)
    {
      bool isInnerMc = SemUtilities.IsInnerMc(_data);
      SemUtilities.GetOffsetDataObjects(_data, radioDeviceValue, out offsetStateArray, out offsetRbwArray, out offsetRbwTypeArray, isInnerMc);
    }
  }
  #endregion

  #region Lte Adv FFT GAP's Compensated Gate Delay
  /// <summary>
  /// Compensated gate delay rule for LTE-Advanced. Its superiors include the gate delay, the gate
  /// length and the delay compensation rules.
  /// </summary>
  public class LteAdvSemCompensatedGateDelayDepInfo : SemCompensatedGateDelayDepInfo
  {
    public LteAdvSemCompensatedGateDelayDepInfo(IDataDictionary dict, int numberOfOffsets)
      : base(dict, BuildSuperiors(numberOfOffsets))
    {
    }

    /// <summary>
    /// Builds 14 fixed names and then 8 per offset, so numberOfOffsets = 1 yields 22 names.
    /// </summary>
    static string[] BuildSuperiors(int numberOfOffsets)
    {

      List<string> superiors = new List<string>();

      superiors.Add(nameof(RadioDeviceDepInfo));
      superiors.Add(nameof(GateDelayDepInfo));
      superiors.Add(nameof(GateLengthDepInfo));
      superiors.Add(nameof(GateDelayCompensationDepInfo));
      superiors.Add("RbwDepInfo_BtsRefCh");
      superiors.Add("RbwDepInfo_MsRefCh");
      superiors.Add(DataDictionary.OffsetStateDepInfo_BTS);
      superiors.Add(DataDictionary.OffsetStateDepInfo_MS);
      superiors.Add(DataDictionary.ChanRbwFilterTypeDepInfoBTS);
      superiors.Add(DataDictionary.ChanRbwFilterTypeDepInfoMS);
      superiors.Add(DataDictionary.InnerOffsetStateDepInfo_BTS);
      superiors.Add(DataDictionary.InnerOffsetStateDepInfo_MS);
      // superiors for inner sweep LO mode, code and ob interpolation
      superiors.Add(DataDictionary.CarrierAllocation);
      // Superiors for non-contiguous configuration
      superiors.Add(DataDictionary.NonContiguousMeasRegionDepInfo);

      // Superiors for Offset
      for (int i = 0; i < numberOfOffsets; i++)
      {
        superiors.Add($"RbwDepInfo_BtsOffset{i}");
        superiors.Add($"RbwDepInfo_MsOffset{i}");
        superiors.Add($"InnerRbwDepInfo_BtsOffset{i}");
        superiors.Add($"InnerRbwDepInfo_MsOffset{i}");
        superiors.Add($"OffsetRbwFilterTypeDepInfo_BTS{i}");
        superiors.Add($"OffsetRbwFilterTypeDepInfo_MS{i}");
        superiors.Add($"InnerOffsetRbwFilterTypeDepInfo_BTS{i}");
        superiors.Add($"InnerOffsetRbwFilterTypeDepInfo_MS{i}");
      }

      return superiors.ToArray();
    }

    /// <summary>
    /// Gets its offset arrays the same way as the reference rule: it computes the inner
    /// multi-carrier flag on each call and hands it to SemUtilities.
    /// </summary>
    protected override void GetOffsetDataObjects(RadioDevice radioDeviceValue, out IBooleanParameterArray offsetStateArray,
      out IFrequencyParameterArray offsetRbwArray, out IEnumParameterArray offsetRbwTypeArray)
    {
      bool isInnerMc = SemUtilities.IsInnerMc(_data);
      SemUtilities.GetOffsetDataObjects(_data, radioDeviceValue, out offsetStateArray, out offsetRbwArray, out offsetRbwTypeArray, isInnerMc);
    }
  }
  #endregion

  #region Lte Adv FFT GAP's Compensated Gate Length
  /// <summary>
  /// Compensated gate length rule for LTE-Advanced. Its base is built from an IMeasurement rather
  /// than from a data dictionary.
  /// </summary>
  public class LteAdvSemCompensatedGateLengthDepInfo : SemCompensatedGateLengthDepInfo
  {
    public LteAdvSemCompensatedGateLengthDepInfo(IMeasurement measurement, int numberOfOffsets)
      : base(measurement, BuildSuperiors(numberOfOffsets))
    {
    }

    /// <summary>
    /// Builds 15 fixed names, which include GateStateDepInfo, and then 8 per offset. For example,
    /// numberOfOffsets = 2 gives 31 names.
    /// </summary>
    static string[] BuildSuperiors(int numberOfOffsets)
    {

      List<string> superiors = new List<string>();

      superiors.Add(nameof(RadioDeviceDepInfo));
      superiors.Add(nameof(GateStateDepInfo));
      superiors.Add(nameof(GateDelayDepInfo));
      superiors.Add(nameof(GateLengthDepInfo));
      superiors.Add(nameof(GateDelayCompensationDepInfo));
      superiors.Add("RbwDepInfo_BtsRefCh");
      superiors.Add("RbwDepInfo_MsRefCh");
      superiors.Add(DataDictionary.OffsetStateDepInfo_BTS);
      superiors.Add(DataDictionary.OffsetStateDepInfo_MS);
      // These two channel filter type names are written as quoted literals here, while the other
      // gate rules take them from DataDictionary members.
      superiors.Add("ChanRbwFilterTypeDepInfoBTS");
      superiors.Add("ChanRbwFilterTypeDepInfoMS");
      superiors.Add(DataDictionary.InnerOffsetStateDepInfo_BTS);
      superiors.Add(DataDictionary.InnerOffsetStateDepInfo_MS);
      // superiors for inner sweep LO mode, code and ob interpolation
      superiors.Add(DataDictionary.CarrierAllocation);
      // Superiors for non-contiguous configuration
      superiors.Add(DataDictionary.NonContiguousMeasRegionDepInfo);

      // Superiors for Offset
      for (int i = 0; i < numberOfOffsets; i++)
      {
        superiors.Add($"RbwDepInfo_BtsOffset{i}");
        superiors.Add($"RbwDepInfo_MsOffset{i}");
        superiors.Add($"InnerRbwDepInfo_BtsOffset{i}");
        superiors.Add($"InnerRbwDepInfo_MsOffset{i}");
        superiors.Add($"OffsetRbwFilterTypeDepInfo_BTS{i}");
        superiors.Add($"OffsetRbwFilterTypeDepInfo_MS{i}");
        superiors.Add($"InnerOffsetRbwFilterTypeDepInfo_BTS{i}");
        superiors.Add($"InnerOffsetRbwFilterTypeDepInfo_MS{i}");
      }

      return superiors.ToArray();
    }

    /// <summary>
    /// Computes the inner multi-carrier flag on every call, so a change in carrier layout shows up
    /// the next time the arrays are requested.
    /// </summary>
    protected override void GetOffsetDataObjects(RadioDevice radioDeviceValue, out IBooleanParameterArray offsetStateArray,
      out IFrequencyParameterArray offsetRbwArray, out IEnumParameterArray offsetRbwTypeArray)
    {
      bool isInnerMc = SemUtilities.IsInnerMc(_data);
      SemUtilities.GetOffsetDataObjects(_data, radioDeviceValue, out offsetStateArray, out offsetRbwArray, out offsetRbwTypeArray, isInnerMc);
    }
  }
  #endregion

  #region Lte Adv FFT GAP's Gate Filter Type
  /// <summary>
  /// Gate filter type rule for LTE-Advanced; its superiors include FilterTypeDepInfo, and it has no
  /// gate timing entries.
  /// </summary>
  public class LteAdvSemGateFilterTypeDepInfo : SemGateFilterTypeDepInfo
  {
    public LteAdvSemGateFilterTypeDepInfo(IDataDictionary dataDictionary, int numberOfOffsets)
      : base(dataDictionary, BuildSuperiors(numberOfOffsets))
    {
    }

    /// <summary>
    /// Builds 10 fixed names and then 8 per offset, so numberOfOffsets = 3 yields 34 names.
    /// </summary>
    static string[] BuildSuperiors(int numberOfOffsets)
    {

      List<string> superiors = new List<string>();

      superiors.Add(nameof(RadioDeviceDepInfo));
      superiors.Add(nameof(FilterTypeDepInfo));
      superiors.Add("RbwDepInfo_BtsRefCh");
      superiors.Add("RbwDepInfo_MsRefCh");
      superiors.Add(DataDictionary.OffsetStateDepInfo_BTS);
      superiors.Add(DataDictionary.OffsetStateDepInfo_MS);
      superiors.Add(DataDictionary.InnerOffsetStateDepInfo_BTS);
      superiors.Add(DataDictionary.InnerOffsetStateDepInfo_MS);
      // superiors for inner sweep LO mode, code and ob interpolation
      superiors.Add(DataDictionary.CarrierAllocation);
      // Superiors for non-contiguous configuration
      superiors.Add(DataDictionary.NonContiguousMeasRegionDepInfo);

      // Superiors for Offset
      for (int i = 0; i < numberOfOffsets; i++)
      {
        superiors.Add($"RbwDepInfo_BtsOffset{i}");
        superiors.Add($"RbwDepInfo_MsOffset{i}");
        superiors.Add($"InnerRbwDepInfo_BtsOffset{i}");
        superiors.Add($"InnerRbwDepInfo_MsOffset{i}");
        superiors.Add($"OffsetRbwFilterTypeDepInfo_BTS{i}");
        superiors.Add($"OffsetRbwFilterTypeDepInfo_MS{i}");
        superiors.Add($"InnerOffsetRbwFilterTypeDepInfo_BTS{i}");
        superiors.Add($"InnerOffsetRbwFilterTypeDepInfo_MS{i}");
      }

      return superiors.ToArray();
    }

    /// <summary>
    /// Delegates to SemUtilities with the inner multi-carrier flag in the same way as the other
    /// LTE-Advanced gate rules.
    /// </summary>
    protected override void GetOffsetDataObjects(RadioDevice radioDeviceValue, out IBooleanParameterArray offsetStateArray,
      out IFrequencyParameterArray offsetRbwArray, out IEnumParameterArray offsetRbwTypeArray)
    {
      bool isInnerMc = SemUtilities.IsInnerMc(_data);
      SemUtilities.GetOffsetDataObjects(_data, radioDeviceValue, out offsetStateArray, out offsetRbwArray, out offsetRbwTypeArray, isInnerMc);
    }
  }
  #endregion
  #endregion

  #region Gate Time

  /// <summary>
  /// FFT time rule for an inner offset. It places the offset region relative to sub-block 1 rather
  /// than relative to the channel, and it searches only the carriers next to the sub-block gap.
  /// </summary>
  internal class LteAdvSemInnerOffsetFftTimeDepInfo : LteAdvSemOffsetFftTimeDepInfo
  {
    /// <summary>
    /// Holds sub-block 1 center, bandwidth and highest carrier index. All three are refreshed on
    /// every CalculateCenterFreqAndSpan call.
    /// </summary>
    private double _subblock1Center;
    private double _subblock1BW;
    private int _subblock1CarrierIndex;

    /// <summary>
    /// Passes every argument through to the base unchanged and does nothing else.
    /// </summary>
    public LteAdvSemInnerOffsetFftTimeDepInfo(ITimeParameter minFftTime, ITimeParameter estimatedFftTime, IEnumParameter segmentLOModeFft, IEnumParameter sweepTypeRule,
      IFrequencyParameter rbw, IFrequencyParameter chanSpan, IFrequencyParameter chanIntegBw, IFrequencyParameter chanRbw,
      IFrequencyParameter chanCenterFreq, IFrequencyParameter startFreq, IFrequencyParameter stopFreq, IIntParameter measBw, IEnumParameter frequencyDefine,
      IEnumParameter rbwType, IFrequencyParameter vbw, IIntParameter sweepPoints, IEnumParameter detector, IBooleanParameter gateState,
      ITimeParameter compensatedGateLength, IEnumParameter gateControl, ISweepTimeRule sweepTimeRule, IDataDictionary data, string[] superiors, string depInfoName) :
      base(minFftTime, estimatedFftTime, segmentLOModeFft, sweepTypeRule, rbw, chanSpan, chanIntegBw, chanRbw, chanCenterFreq, startFreq, stopFreq, measBw, frequencyDefine,
      rbwType, vbw, sweepPoints, detector, gateState, compensatedGateLength, gateControl, sweepTimeRule, data, superiors, depInfoName)
    { }

    /// <summary>
    /// Gets inner start and stop frequencies relative to sub-block 1, using the sub-block values it
    /// has just refreshed, and converts their midpoint to an absolute center.
    /// </summary>
    protected override void CalculateCenterFreqAndSpan(out double centerFreq, out double span)
    {
      _subblock1Center = LteAdvEntireCarrierInfo.SubBlockCenterFreq(1);
      _subblock1BW = LteAdvEntireCarrierInfo.SubBlockBw(1);
      // Uses the Index of sub-block 1's highest carrier, whether or not that carrier is active;
      // the closest carrier search below uses only active carriers.
      _subblock1CarrierIndex = LteAdvEntireCarrierInfo.GetSubblockHighestCarrierInfo(1).Index;

      double innerStartFreq;
      double innerStopFreq;
      SemUtilities.CalcRelativeInnerStartAndStopFreqWithMeasBwMc(StartFreq.Value, StopFreq.Value, MeasBw.Value,
          Rbw.Value, (InnerOffsetFreqDefineType)FrequencyDefine.Value, out innerStartFreq, out innerStopFreq,
          _subblock1Center, _subblock1BW, _subblock1CarrierIndex);

      // Shifts the relative midpoint by sub-block 1's center. For example, an inner start of 5e6
      // and stop of 10e6 with a center of 1.9e9 give a center of 1.9075e9 and a span of 5e6.
      centerFreq = (innerStartFreq + innerStopFreq) * 0.5 + _subblock1Center;
      span = (innerStopFreq - innerStartFreq);
      // If stop is at or below start, for example start 10e6 and stop 8e6 giving -2e6, the span is
      // replaced with 1.0.
      if (span <= 0)
      {
        span = 1.0;// dummy span to prevent future failure.
      }
    }

    /// <summary>
    /// Uses the same static search as the inner sweep time rule, so FFT and swept timing pick the
    /// same nearest carrier.
    /// </summary>
    protected override void SearchClosestCarrier(double offsetCenterFreq, double offsetSpan,
      out double closestOffsetDeltaFreq, out double farthestOffsetDeltaFreq)
    {
      LteAdvSemInnerOffsetSweepTimeDepInfo.SearchClosestCarrierInner(offsetCenterFreq, offsetSpan,
        out closestOffsetDeltaFreq, out farthestOffsetDeltaFreq);
    }
  }

  /// <summary>
  /// Swept-time counterpart of the inner FFT rule. It also overrides both denominators so they are
  /// measured against sub-block 1.
  /// </summary>
  internal class LteAdvSemInnerOffsetSweepTimeDepInfo : LteAdvSemOffsetSweepTimeDepInfo
  {
    /// <summary>
    /// Set in CalculateCenterFreqAndSpan and read by CalculateDenominator1 and
    /// CalculateDenominator2, so those two methods use whatever that method stored most recently.
    /// Before its first call, all three fields hold 0.
    /// </summary>
    private double _subblock1Center;
    private double _subblock1BW;
    private int _subblock1CarrierIndex;

    public LteAdvSemInnerOffsetSweepTimeDepInfo(ITimeParameter sweepTime, IEnumParameter segmentLOMode, IEnumParameter sweepTypeRule,
      IFrequencyParameter rbw, IFrequencyParameter chanSpan, IFrequencyParameter chanIntegBw, IFrequencyParameter chanRbw,
      IFrequencyParameter chanCenterFreq, IFrequencyParameter startFreq, IFrequencyParameter stopFreq, IIntParameter measBw, IEnumParameter frequencyDefine,
      IEnumParameter rbwType, IFrequencyParameter vbw, IIntParameter sweepPoints, IEnumParameter detector,
      IBooleanParameter gateState, ITimeParameter compensatedGateDelay, IEnumParameter gateControl, ISweepTimeRule sweepTimeRule,
      IDataDictionary data, string[] superiors, string depInfoName) :
      base(sweepTime, segmentLOMode, sweepTypeRule, rbw, chanSpan, chanIntegBw, chanRbw, chanCenterFreq, startFreq, stopFreq, measBw,
      frequencyDefine, rbwType, vbw, sweepPoints, detector, gateState, compensatedGateDelay, gateControl, sweepTimeRule, data, superiors, depInfoName)
    { }

    /// <summary>
    /// Uses the same logic as the FFT inner rule: relative inner edges around sub-block 1, then an
    /// absolute center, with a non-positive span replaced by 1.0.
    /// </summary>
    protected override void CalculateCenterFreqAndSpan(out double centerFreq, out double span)
    {
      _subblock1Center = LteAdvEntireCarrierInfo.SubBlockCenterFreq(1);
      _subblock1BW = LteAdvEntireCarrierInfo.SubBlockBw(1);
      _subblock1CarrierIndex = LteAdvEntireCarrierInfo.GetSubblockHighestCarrierInfo(1).Index;

      double innerStartFreq;
      double innerStopFreq;
      SemUtilities.CalcRelativeInnerStartAndStopFreqWithMeasBwMc(StartFreq.Value, StopFreq.Value, MeasBw.Value,
          Rbw.Value, (InnerOffsetFreqDefineType)FrequencyDefine.Value, out innerStartFreq, out innerStopFreq,
          _subblock1Center, _subblock1BW, _subblock1CarrierIndex);

      // The midpoint plus the sub-block 1 center gives an absolute frequency; the span is left in
      // relative terms, because the shift cancels out in the difference.
      centerFreq = (innerStartFreq + innerStopFreq) * 0.5 + _subblock1Center;
      span = (innerStopFreq - innerStartFreq);
      if (span <= 0)
      {
        span = 1.0;// dummy span to prevent future failure.
      }
    }

    /// <summary>
    /// Takes the inner skirt margin for sub-block 1 and subtracts half the channel RBW. For
    /// example, a margin of 100e3 with ChanRbw 30e3 gives 85e3.
    /// </summary>
    protected override double CalculateDenominator1()
    {
      double adjustedInnerSkirtMargin = SemUtilities.CalcInnerSkirtMarginMc(
        StartFreq.Value, MeasBw.Value, Rbw.Value, (InnerOffsetFreqDefineType)FrequencyDefine.Value, _subblock1Center, _subblock1BW, _subblock1CarrierIndex);
      return adjustedInnerSkirtMargin - ChanRbw.Value * 0.5;
    }

    /// <summary>
    /// Returns 1% of whichever is larger, the carrier's SEM integration bandwidth or the channel
    /// RBW. For example, 4.5e6 and 30e3 give 45e3.
    /// </summary>
    protected override double CalculateDenominator2()
    {
      // The carrier index saved earlier is used as a position in LteAdvCarrierInfoList, so it has
      // to match that list's ordering.
      LteAdvSingleCarrierInfo carrierInfo = LteAdvEntireCarrierInfo.LteAdvCarrierInfoList[_subblock1CarrierIndex];
      return 0.01 * Math.Max(carrierInfo.SEM_IntegBW, ChanRbw.Value);
    }

    protected override void SearchClosestCarrier(double offsetCenterFreq, double offsetSpan,
      out double closestOffsetDeltaFreq, out double farthestOffsetDeltaFreq)
    {
      SearchClosestCarrierInner(offsetCenterFreq, offsetSpan, out closestOffsetDeltaFreq, out farthestOffsetDeltaFreq);
    }

    /// <summary>
    /// Looks only at the two carriers that border the gap: the highest active carrier of sub-block
    /// 1 and the lowest active carrier of sub-block 2. It then reports how far the near and far
    /// edges of the offset are from the chosen carrier's sweep center.
    /// </summary>
    internal static void SearchClosestCarrierInner(double offsetCenterFreq, double offsetSpan,
      out double closestOffsetDeltaFreq, out double farthestOffsetDeltaFreq)
    {
      // The running minimum edge distance and the chosen sweep center are shared by ref across
      // each candidate call, so a later candidate can replace an earlier one.
      double closestCarrierMinEdgeFreq = double.MaxValue;
      double closestCarrierSweepCenter = 0;
      LteAdvSingleCarrierInfo subblock1HighestActiveCarrierInfo = LteAdvEntireCarrierInfo.GetSubblockHighestActiveCarrierInfo(1);
      if (subblock1HighestActiveCarrierInfo != null)
      {
        OffsetSweepTimeLimitDepInfo.SearchClosestCarrierEdgeFreq(subblock1HighestActiveCarrierInfo.CarrierFrequency, subblock1HighestActiveCarrierInfo.SEM_IntegBW,
          offsetCenterFreq, offsetSpan, ref closestCarrierMinEdgeFreq, ref closestCarrierSweepCenter);
      }
      LteAdvSingleCarrierInfo subblock2LowestActiveCarrierInfo = LteAdvEntireCarrierInfo.GetSubblockLowestActiveCarrierInfo(2);
      if (subblock2LowestActiveCarrierInfo != null)
      {
        OffsetSweepTimeLimitDepInfo.SearchClosestCarrierEdgeFreq(subblock2LowestActiveCarrierInfo.CarrierFrequency, subblock2LowestActiveCarrierInfo.SEM_IntegBW,
          offsetCenterFreq, offsetSpan, ref closestCarrierMinEdgeFreq, ref closestCarrierSweepCenter);
      }
      // If neither border carrier is active, it falls back to the first entry of the carrier list,
      // so the search always has at least one carrier to look at.
      if (subblock1HighestActiveCarrierInfo == null && subblock2LowestActiveCarrierInfo == null)
      {
        LteAdvSingleCarrierInfo defaultCarrierInfo = LteAdvEntireCarrierInfo.LteAdvCarrierInfoList[0];
        OffsetSweepTimeLimitDepInfo.SearchClosestCarrierEdgeFreq(defaultCarrierInfo.CarrierFrequency, defaultCarrierInfo.SEM_IntegBW,
            offsetCenterFreq, offsetSpan, ref closestCarrierMinEdgeFreq, ref closestCarrierSweepCenter);
      }

      // Measures both offset edges against the chosen sweep center. For an offset center of 20e6
      // and span of 10e6 with a carrier at 0, the edges are 15e6 and 25e6 away.
      closestOffsetDeltaFreq = Math.Abs(offsetCenterFreq - offsetSpan / 2 - closestCarrierSweepCenter);
      farthestOffsetDeltaFreq = Math.Abs(offsetCenterFreq + offsetSpan / 2 - closestCarrierSweepCenter);
      // If the carrier lies above the offset, the upper edge is nearer. For example, with the
      // carrier at 30e6 the distances are 15e6 and 5e6, and the swap makes closest 5e6 and
      // farthest 15e6, so closest never exceeds farthest.
      if (farthestOffsetDeltaFreq < closestOffsetDeltaFreq)
      {
        double temp = closestOffsetDeltaFreq;
        closestOffsetDeltaFreq = farthestOffsetDeltaFreq;
        farthestOffsetDeltaFreq = temp;
      }
    }
  }

  #endregion Gate Time
}
