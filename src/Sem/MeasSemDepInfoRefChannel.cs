/*
 * Computes the reference-channel sweep-point count and sweep time for LTE-Advanced SEM, choosing
 * the method by the PowerReferenceType setting. LteAdvSemRefChannelSweepPointsDepInfo writes one
 * device's integer sweep-point parameter. Its BTS and MS subclasses take that parameter from the
 * SweepPointsBts or SweepPointsMs array and build the superiors list.
 * LteAdvSemRefChannelSweepTimeDepInfo writes ChanSweepTimeLimit and ChanLOMode for its device,
 * summing results of CalculateCoupledSweepTime overloads that all end in one swept-time routine.
 * Both classes read carrier layout from the static LteAdvEntireCarrierInfo state.
 */
using System;
using System.Collections.Generic;
using Agilent.MeasApplications.SA;
using BriroDor.Types;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.LteAdvCommon;
using BriroDor.GPSA.Rules;
using BriroDor.GPSA;
using BriroDor.Utils;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Sem
{
  /// <summary>
  /// Base for the per-device sweep-point dependency infos. The external object is the IIntParameter
  /// that Adjust overwrites. _deviceIndex picks the ChanSpan entry and is passed to every
  /// SemUtilities sweep-point call.
  /// </summary>
  public class LteAdvSemRefChannelSweepPointsDepInfo : global::Common.DR.DataObjDepInfo
  {
    private readonly int _deviceIndex;

    public LteAdvSemRefChannelSweepPointsDepInfo(IIntParameter dataObj, IDataDictionary dictionary, int deviceIndex, string[] superiors, string depInfoName)
      : base(dataObj, dictionary, superiors, depInfoName)
    {
      _deviceIndex = deviceIndex;
    }

    public override void Adjust()
    {
      // The external object must be an IIntParameter; the subclasses supply one taken from an
      // integer parameter array.
      IIntParameter parameter = (IIntParameter)this.ExternalObject;
      IEnumParameter powerRefTypeParameter = _data.SafeGet<IEnumParameter>(LteAdvSemAcquisitionNames.PowerReferenceType);

      // The raw enum value is cast straight to PowerRefType. Any value outside the handled cases
      // reaches the default branch, which calls AssertUtil.DebugAssert and then throws
      // InvalidOperationException, so the parameter is not written.
      PowerRefTypeStateFactory.PowerRefType powerRefType =
        (PowerRefTypeStateFactory.PowerRefType)powerRefTypeParameter.Value;
      
      switch (powerRefType)
      {
        /************************** L and R *****************************/
        case PowerRefTypeStateFactory.PowerRefType.LandRCarriers:
          
          // When all reference carriers are measured, the left/right choice is ignored and the
          // count covers the RF bandwidth or both subblocks; the break leaves the switch.
          if (_data.SafeGet<IBooleanParameter>(LteAdvSemAcquisitionNames.MeasAllRefCarriers).Value)
          {
            parameter.Value = CalcMeasAllSweepPoint();
            break;
          }

          // In the inner multi-carrier layout, the count is the sum for the highest carrier of
          // subblock 1 and the lowest carrier of subblock 2. Subblocks are numbered from 1. Either
          // lookup can return null, and a null carrier is then skipped.
          if (SemUtilities.IsInnerMc(_data))
          {
            int numPoints = 0;

            LteAdvSingleCarrierInfo carrierInner, carrierOuter;
            carrierInner = LteAdvEntireCarrierInfo.GetSubblockHighestCarrierInfo(1);
            if (carrierInner != null)
            {
              numPoints += SemUtilities.CalculateSweepPointsMc(_data, carrierInner.Index, _deviceIndex);
            }

            carrierOuter = LteAdvEntireCarrierInfo.GetSubblockLowestCarrierInfo(2);

            if (carrierOuter != null)
            {
              numPoints += SemUtilities.CalculateSweepPointsMc(_data, carrierOuter.Index, _deviceIndex);
            }

            // If neither carrier was found, or both counts came out zero, the count for carrier
            // index 0 is used instead.
            if (numPoints == 0)
            {
              numPoints = SemUtilities.CalculateSweepPointsMc(_data, 0, _deviceIndex);
            }

            parameter.Value = numPoints;

          }
          else // non mc
          {            
            // Otherwise the lower and upper active carriers are counted. When only one index is
            // active, both match and it is counted once; for example, lower = upper = 2 gives the
            // points for carrier 2 only.
            int lower = LteAdvEntireCarrierInfo.LowerActiveCarrierIndex;
            int upper = LteAdvEntireCarrierInfo.UpperActiveCarrierIndex;

            parameter.Value = SemUtilities.CalculateSweepPointsMc(_data, lower, _deviceIndex);
            if (lower != upper)
            {
              parameter.Value += SemUtilities.CalculateSweepPointsMc(_data, upper, _deviceIndex);
            }
          }

          break;

        /************************ RF Bandwidth ****************************/
        case PowerRefTypeStateFactory.PowerRefType.RFBandwidth:
          // The RF-bandwidth reference uses a single span equal to the whole RF bandwidth.
          parameter.Value = SemUtilities.CalculateSweepPoints(_data, LteAdvEntireCarrierInfo.RFBW, _deviceIndex);
          break;

        /************************ Max Power Carrier ****************************/
        case PowerRefTypeStateFactory.PowerRefType.MaxPwrCarrier:
        case PowerRefTypeStateFactory.PowerRefType.MaxPwrCarrierInSubBlock:
          {
            // A result of 1 takes this device's ChanSpan entry as the span. Any other value is
            // handled as two subblocks, numbered 1 and 2.
            int numCompCarriers = SemUtilities.MaxNumOfSubblockMc(_data);
            IFrequencyParameterArray chanSpanPa;
            if (numCompCarriers == 1)
            {
              chanSpanPa = _data.SafeGet<IFrequencyParameterArray>(LteAdvAcquisitionNames.ChanSpan);
              parameter.Value = SemUtilities.CalculateSweepPoints(_data, chanSpanPa[_deviceIndex].Value, _deviceIndex);
            }
            else  // 2 component carriers
            {
              bool disabled0 = LteAdvEntireCarrierInfo.CheckSubblockAllCarriersDisable(1);
              bool disabled1 = LteAdvEntireCarrierInfo.CheckSubblockAllCarriersDisable(2);

              // A subblock whose carriers are all disabled is dropped, unless both are. If both or
              // neither are disabled, both SubBlockBw values are counted as spans. If only
              // subblock 1 is disabled, only subblock 2 is counted, and the reverse.
              if (disabled0 == disabled1)
              {
                // All Carriers Enable or all Carriers Disable.
                double centerFreq0 = LteAdvEntireCarrierInfo.SubBlockBw(1);
                double centerFreq1 = LteAdvEntireCarrierInfo.SubBlockBw(2);
                parameter.Value =
                  SemUtilities.CalculateSweepPoints(_data, centerFreq0, _deviceIndex) +
                  SemUtilities.CalculateSweepPoints(_data, centerFreq1, _deviceIndex);
              }
              else if (disabled1)
              {
                double centerFreq = LteAdvEntireCarrierInfo.SubBlockBw(1);
                parameter.Value = SemUtilities.CalculateSweepPoints(_data, centerFreq, _deviceIndex);
              }
              else
              {
                double centerFreq = LteAdvEntireCarrierInfo.SubBlockBw(2);
                parameter.Value = SemUtilities.CalculateSweepPoints(_data, centerFreq, _deviceIndex);
              }
            }
          }
          break;

        /************************ component Carrier ****************************/
        case PowerRefTypeStateFactory.PowerRefType.CarrierIndex:
          {
            if (_data.SafeGet<IBooleanParameter>(LteAdvSemAcquisitionNames.MeasAllRefCarriers).Value)
            {
              parameter.Value = CalcMeasAllSweepPoint();
              break;
            }

            IIntParameter intParam = _data.SafeGet<IIntParameter>(LteAdvSemAcquisitionNames.CarrierIndex);
            // The CarrierIndex setting is 1-based and the carrier list is 0-based, so a setting of
            // 1 selects carrier 0.
            parameter.Value = SemUtilities.CalculateSweepPointsMc(_data, intParam.Value - 1, _deviceIndex);

          }
          break;

        /*************************** Manual ***********************************/
        case PowerRefTypeStateFactory.PowerRefType.Manual:
          {
            // In the Manual case only measure-all sets a count, spanning the RF bandwidth.
            // Otherwise the break leaves the parameter at its previous value.
            if (_data.SafeGet<IBooleanParameter>(LteAdvSemAcquisitionNames.MeasAllRefCarriers).Value)
            {
              parameter.Value = SemUtilities.CalculateSweepPoints(_data, LteAdvEntireCarrierInfo.RFBW, _deviceIndex);
              break;
            }
          }

          break;
        /*************************** default ***********************************/

        default:
          AssertUtil.DebugAssert("LteAdvSemRefChannelSweepPointsDepInfo.Adjust", false, "Unknown PowerRefType", "Unknown PowerRefType: " + (PowerRefTypeStateFactory.PowerRefType)powerRefTypeParameter.Value, null);
          throw new InvalidOperationException("LteAdvSemRefChannelSweepPointsDepInfo.Adjust detected unknown PowerRefType: " + (PowerRefTypeStateFactory.PowerRefType)powerRefTypeParameter.Value);

      }
    }

    /// <summary>
    /// Returns the points for measuring all reference carriers. A single subblock gives one
    /// RF-bandwidth span; otherwise the result is the sum for the SubBlockBw spans of subblocks 1
    /// and 2 only. The initial 1 is overwritten on both paths.
    /// </summary>
    private int CalcMeasAllSweepPoint()
    {
      int sweepPoints = 1;

      int componentCarriers = SemUtilities.MaxNumOfSubblockMc(_data);

      if (componentCarriers == 1)
      {
        sweepPoints = SemUtilities.CalculateSweepPoints(_data, LteAdvEntireCarrierInfo.RFBW, _deviceIndex);
      }
      else
      {
        double centerFreq0 = LteAdvEntireCarrierInfo.SubBlockBw(1);
        double centerFreq1 = LteAdvEntireCarrierInfo.SubBlockBw(2);
        sweepPoints = SemUtilities.CalculateSweepPoints(_data, centerFreq0, _deviceIndex) +
         SemUtilities.CalculateSweepPoints(_data, centerFreq1, _deviceIndex);
      }
      return sweepPoints;
    }

  }

  /// <summary>
  /// BTS variant, fixed to device index 0, whose external object is SweepPointsBts[0].
  /// </summary>
  public class LteAdvSemRefChannelBtsSweepPointsDepInfo : LteAdvSemRefChannelSweepPointsDepInfo
  {
    private const int deviceIndexForBts = 0;

    public LteAdvSemRefChannelBtsSweepPointsDepInfo(IDataDictionary dictionary)
      : base(ExtractExternalObject(dictionary), dictionary, deviceIndexForBts, ConstructSuperiors(), "SweepPointsDepInfo_BtsRefCh")
    {
    }

    /// <summary>
    /// Names passed to the base as superiors. This list differs from the MS list only in the
    /// acquisition-span dependency-info name.
    /// </summary>
    private static string[] ConstructSuperiors()
    {
      List<string> superiors = new List<string>();

      superiors.Add(LteAdvSemAcquisitionNames.PowerReferenceType);
      superiors.Add(LteAdvSemAcquisitionNames.CarrierRefFreq);
      superiors.Add(LteAdvSemAcquisitionNames.ComponentCarrierFreqOffsetArray);
      superiors.Add(LteAdvSemAcquisitionNames.NumComponentCarriers);
      superiors.Add(LteAdvSemAcquisitionNames.CarrierAllocation);
      superiors.Add(LteAdvSemAcquisitionNames.AllocationBreakPoint);
      superiors.Add(LteAdvSemAcquisitionNames.CarrierIndex);
      superiors.Add(LteAdvSemAcquisitionNames.MeasureCarrier);
      superiors.Add("SemIntegBwDepInfo0");
      superiors.Add("SemIntegBwDepInfo1");
      superiors.Add("SemIntegBwDepInfo2");
      superiors.Add("SemIntegBwDepInfo3");
      superiors.Add("SemIntegBwDepInfo4");
      superiors.Add(typeof(TotalSpanDepInfo).Name);
      superiors.Add("AcquisitionSpanDepInfo_BtsRefCh");
      superiors.Add(typeof(NonContiguousMeasRegionDepInfo).Name);
      superiors.Add("MeasAllRefCarriersDepInfo");

      return superiors.ToArray();
    }

    /// <summary>
    /// Static because it runs inside the base-constructor argument list, where no instance member
    /// is available yet.
    /// </summary>
    private static IIntParameter ExtractExternalObject(IDataDictionary dictionary)
    {
      IIntParameterArray arrayParam = dictionary.SafeGet<IIntParameterArray>("SweepPointsBts");
      return arrayParam[deviceIndexForBts];
    }
  }

  /// <summary>
  /// MS variant. It passes device index 1 to the base for span and sweep-point calculations, while
  /// its external object is entry 0 of the SweepPointsMs array.
  /// </summary>
  public class LteAdvSemRefChannelMsSweepPointsDepInfo : LteAdvSemRefChannelSweepPointsDepInfo
  {
    private const int deviceIndexForMs = 1;

    public LteAdvSemRefChannelMsSweepPointsDepInfo(IDataDictionary dictionary)
      : base(ExtractExternalObject(dictionary), dictionary, deviceIndexForMs, ConstructSuperiors(), "SweepPointsDepInfo_MsRefCh")
    {
    }

    private static string[] ConstructSuperiors()
    {
      List<string> superiors = new List<string>();

      superiors.Add(LteAdvSemAcquisitionNames.PowerReferenceType);
      superiors.Add(LteAdvSemAcquisitionNames.CarrierRefFreq);
      superiors.Add(LteAdvSemAcquisitionNames.ComponentCarrierFreqOffsetArray);
      superiors.Add(LteAdvSemAcquisitionNames.NumComponentCarriers);
      superiors.Add(LteAdvSemAcquisitionNames.CarrierAllocation);
      superiors.Add(LteAdvSemAcquisitionNames.AllocationBreakPoint);
      superiors.Add(LteAdvSemAcquisitionNames.CarrierIndex);
      superiors.Add(LteAdvSemAcquisitionNames.MeasureCarrier);
      superiors.Add("SemIntegBwDepInfo0");
      superiors.Add("SemIntegBwDepInfo1");
      superiors.Add("SemIntegBwDepInfo2");
      superiors.Add("SemIntegBwDepInfo3");
      superiors.Add("SemIntegBwDepInfo4");
      superiors.Add(typeof(TotalSpanDepInfo).Name);
      superiors.Add("AcquisitionSpanDepInfo_MsRefCh");
      superiors.Add(typeof(NonContiguousMeasRegionDepInfo).Name);
      superiors.Add("MeasAllRefCarriersDepInfo");

      return superiors.ToArray();
    }

    private static IIntParameter ExtractExternalObject(IDataDictionary dictionary)
    {
      IIntParameterArray arrayParam = dictionary.SafeGet<IIntParameterArray>("SweepPointsMs");
      return arrayParam[0];
    }
  }

  /// <summary>
  /// The external object is the ChanSweepTimeLimit entry for radioDeviceIndex, fixed at
  /// construction. The sweep time rule comes from the caller and is passed through to every
  /// swept-time calculation. The auto rule is always the default constant.
  /// </summary>
  public class LteAdvSemRefChannelSweepTimeDepInfo : global::Common.DR.DataObjDepInfo
  {
    readonly int m_radioDeviceIndex;
    readonly ISweepTimeRule _sweepTimeRule;
    const SwpTimeAutoRule _sweepTimeAutoRule = SwpTimeAutoRule.SWPAUTORULE_DEFAULT;

    public LteAdvSemRefChannelSweepTimeDepInfo(IDataDictionary dictionary, int radioDeviceIndex, ISweepTimeRule sweepTimeRule, string[] superiors, string name)
      : base(dictionary.SafeGet<ITimeParameterArray>(LteAdvAcquisitionNames.ChanSweepTimeLimit)[radioDeviceIndex], dictionary, superiors, name)
    {
      _sweepTimeRule = sweepTimeRule;
      m_radioDeviceIndex = radioDeviceIndex;
    }

    public override void Adjust()
    {
      SetSweepTime();
    }

    private void SetSweepTime()
    {
      // totalSweepTime sums the per-carrier times. carrierLoMode starts at Auto and ends as the
      // mode from the last calculation made; that last mode is what gets written to ChanLOMode.
      double totalSweepTime = 0;

      double carrierSweepTime;
      ServiceLoModeType carrierLoMode = ServiceLoModeType.ServiceLoModeAuto;

      IEnumParameter powerRefTypeParameter = _data.SafeGet<IEnumParameter>(LteAdvSemAcquisitionNames.PowerReferenceType);

      PowerRefTypeStateFactory.PowerRefType powerRefType =
        (PowerRefTypeStateFactory.PowerRefType)powerRefTypeParameter.Value;

      switch (powerRefType)
      {
        /**************************** LAndR ********************************/
        case PowerRefTypeStateFactory.PowerRefType.LandRCarriers:
          if (_data.SafeGet<IBooleanParameter>(LteAdvSemAcquisitionNames.MeasAllRefCarriers).Value)
          {
            totalSweepTime = CalcMeasAllSweepTime(out carrierLoMode);
            break;
          }

          // This follows the same carrier choice as the sweep-point count. If both carriers are
          // missing, or their times sum to zero, carrier index 0 is timed instead.
          if (SemUtilities.IsInnerMc(_data))
          {
            LteAdvSingleCarrierInfo carrierInner = LteAdvEntireCarrierInfo.GetSubblockHighestCarrierInfo(1);
            if (carrierInner != null)
            {
              CalculateCoupledSweepTime(_data,
                                       carrierInner.Index,
                                       m_radioDeviceIndex,
                                       _sweepTimeRule,
                                       out carrierSweepTime,
                                       out carrierLoMode);

              totalSweepTime += carrierSweepTime;
            }

            LteAdvSingleCarrierInfo carrierOuter
              = LteAdvEntireCarrierInfo.GetSubblockLowestCarrierInfo(2);

            if (carrierOuter != null)
            {
              CalculateCoupledSweepTime(_data,
                                       carrierOuter.Index,
                                       m_radioDeviceIndex,
                                       _sweepTimeRule,
                                       out carrierSweepTime,
                                       out carrierLoMode);

              totalSweepTime += carrierSweepTime;
            }

            if (totalSweepTime == 0)
            {
              CalculateCoupledSweepTime(_data, 0, m_radioDeviceIndex, _sweepTimeRule,
                                        out carrierSweepTime, out carrierLoMode);
              totalSweepTime += carrierSweepTime;
            }
          }

          else // non mc
          {
            // If only one carrier is active, lower equals upper and its time is added once. When
            // two are timed, the LO mode written later is the upper carrier's.
            int lower = LteAdvEntireCarrierInfo.LowerActiveCarrierIndex;
            int upper = LteAdvEntireCarrierInfo.UpperActiveCarrierIndex;

            CalculateCoupledSweepTime(_data, lower, m_radioDeviceIndex, _sweepTimeRule, out carrierSweepTime, out carrierLoMode);

            totalSweepTime += carrierSweepTime;
            if (lower != upper)
            {
              CalculateCoupledSweepTime(_data, upper, m_radioDeviceIndex, _sweepTimeRule, out carrierSweepTime, out carrierLoMode);
              totalSweepTime += carrierSweepTime;
            }
          }
          break;

        /**************************** RF Bandwidth ********************************/
        case PowerRefTypeStateFactory.PowerRefType.RFBandwidth:
          // An int followed by a double binds to the span overload, which is centered on
          // RFBWCenterFrequency. Calls with two ints and a rule bind to the carrier overload
          // instead, so swapping argument types changes which calculation runs.
          CalculateCoupledSweepTime(_data, m_radioDeviceIndex,
                                      LteAdvEntireCarrierInfo.RFBW,
                                      out carrierSweepTime,
                                      out carrierLoMode);

          totalSweepTime += carrierSweepTime;
          break;

        /**************************** Max Power Carrier ********************************/
        case PowerRefTypeStateFactory.PowerRefType.MaxPwrCarrier:
        case PowerRefTypeStateFactory.PowerRefType.MaxPwrCarrierInSubBlock:
          int numSubblock = SemUtilities.MaxNumOfSubblockMc(_data);
          if (numSubblock == 1)
          {
            IFrequencyParameterArray span = _data.SafeGet<IFrequencyParameterArray>(LteAdvAcquisitionNames.ChanSpan);

            CalculateCoupledSweepTime(_data,
                                      m_radioDeviceIndex,
                                      span[m_radioDeviceIndex].Value,
                                      out carrierSweepTime,
                                      out carrierLoMode);

            totalSweepTime += carrierSweepTime;
          }
          else // 2 component carriers
          {
            // Each subblock is timed at its own center with its SubBlockBw as span. The times of
            // fully disabled subblocks are then removed, unless every subblock is disabled.
            double sumOfDisabledCarriers = 0;
            for (int subblockId = 0; subblockId < numSubblock; subblockId++)
            {
              // subblock Id is the base 1 size
              int subblockIdx = subblockId + 1;
              double centerFreq = LteAdvEntireCarrierInfo.SubBlockCenterFreq(subblockIdx);
              double span = LteAdvEntireCarrierInfo.SubBlockBw(subblockIdx);

              int sweepPoints = SemUtilities.CalculateSweepPoints(_data, span, m_radioDeviceIndex);
              IFrequencyParameterArray chanRbwPa = _data.SafeGet<IFrequencyParameterArray>(LteAdvAcquisitionNames.ChanResBW);
              IFrequencyParameterArray chanVbwPa = _data.SafeGet<IFrequencyParameterArray>(LteAdvAcquisitionNames.ChanVideoBW);

              CalculateCoupledSweepTime(_data, centerFreq, span, chanRbwPa[m_radioDeviceIndex].Value,
               chanVbwPa[m_radioDeviceIndex].Value, sweepPoints, m_radioDeviceIndex,
               _sweepTimeRule, out carrierSweepTime, out carrierLoMode);

              if (LteAdvEntireCarrierInfo.CheckSubblockAllCarriersDisable(subblockIdx))
              {
                sumOfDisabledCarriers += carrierSweepTime;
              }

              totalSweepTime += carrierSweepTime;
            }
            // Example: subblock 1 takes 2 ms and subblock 2 takes 3 ms but is fully disabled; the
            // total of 5 ms drops to 2 ms. If both were disabled, the total equals the disabled
            // sum and stays at 5 ms.
            if ((sumOfDisabledCarriers > 0) & (totalSweepTime != sumOfDisabledCarriers))
            {
              totalSweepTime -= sumOfDisabledCarriers;
            }
          }
          break;

        /**************************** Component Carrier ********************************/
        case PowerRefTypeStateFactory.PowerRefType.CarrierIndex:
          {
            if (_data.SafeGet<IBooleanParameter>(LteAdvSemAcquisitionNames.MeasAllRefCarriers).Value)
            {
              totalSweepTime = CalcMeasAllSweepTime(out carrierLoMode);
              break;
            }
          }

          // This line is reached only when measure-all is off, because the break inside the block
          // leaves the switch. The 1-based setting is converted to a 0-based carrier index.
          IIntParameter intParam = _data.SafeGet<IIntParameter>(LteAdvSemAcquisitionNames.CarrierIndex);

          CalculateCoupledSweepTime(_data, intParam.Value - 1, m_radioDeviceIndex, _sweepTimeRule,
                                    out carrierSweepTime, out carrierLoMode);

          totalSweepTime += carrierSweepTime;
          break;

        /**************************** Manual ********************************/
        case PowerRefTypeStateFactory.PowerRefType.Manual:

          if (_data.SafeGet<IBooleanParameter>(LteAdvSemAcquisitionNames.MeasAllRefCarriers).Value)
          {
            CalculateCoupledSweepTime(_data, m_radioDeviceIndex, LteAdvEntireCarrierInfo.RFBW,
                                     out carrierSweepTime, out carrierLoMode);

            totalSweepTime += carrierSweepTime;
            break;
          }

          // Manual without measure-all writes -1 as the sweep time, and the LO mode stays Auto.
          totalSweepTime = -1;
          break;

        /**************************** Unknown ********************************/
        default:
          AssertUtil.DebugAssert("LteAdvSemRefChannelSweepTimeDepInfo", false, "Unknown PowerRefType", "Unknown PowerRefType: " + (PowerRefTypeStateFactory.PowerRefType)powerRefTypeParameter.Value, null);
          throw new InvalidOperationException("LteAdvSemRefChannelSweepTimeDepInfo detected unknown PowerRefType: " + (PowerRefTypeStateFactory.PowerRefType)powerRefTypeParameter.Value);
      }

      // Save to data dictionary
      ITimeParameter sweepTimePa = (ITimeParameter)_externalObj;
      sweepTimePa.Value = totalSweepTime;

      IEnumParameter loModeArrayParameter = _data.SafeGet<IEnumParameterArray>(LteAdvAcquisitionNames.ChanLOMode)[m_radioDeviceIndex];
      loModeArrayParameter.Value = carrierLoMode;
    }

    /// <summary>
    /// Times one span centered on the RF-bandwidth center, using this device's ChanResBW and
    /// ChanVideoBW entries, the sweep-point count for that span, and the instance's sweep time
    /// rule.
    /// </summary>
    private void CalculateCoupledSweepTime(IDataDictionary dic,
      int radioDeviceIndex,
      double refSpan,
      out double sweepTime,
      out ServiceLoModeType loModeType)
    {
      int sweepPoints = SemUtilities.CalculateSweepPoints(dic, refSpan, radioDeviceIndex);
      IFrequencyParameterArray chanRbwPa = dic.SafeGet<IFrequencyParameterArray>(LteAdvAcquisitionNames.ChanResBW);
      IFrequencyParameterArray chanVbwPa = dic.SafeGet<IFrequencyParameterArray>(LteAdvAcquisitionNames.ChanVideoBW);

      double centerFreq = LteAdvEntireCarrierInfo.RFBWCenterFrequency;
      CalculateCoupledSweepTime(dic, centerFreq, refSpan,
                                chanRbwPa[radioDeviceIndex].Value, chanVbwPa[radioDeviceIndex].Value,
                                sweepPoints, radioDeviceIndex,
                                _sweepTimeRule, out sweepTime, out loModeType);

    }

    /// <summary>
    /// Times one carrier from the 0-based carrier list, using its CarrierFrequency as center and
    /// its ChannelSpacing as span. An index outside the list fails in the list indexer.
    /// </summary>
    internal static void CalculateCoupledSweepTime(IDataDictionary dic,
      int carrierIndex,
      int radioDeviceIndex,
      ISweepTimeRule sweepTimeRule,
      out double sweepTime,
      out ServiceLoModeType loModeType)
    {
      LteAdvSingleCarrierInfo carrier = LteAdvEntireCarrierInfo.LteAdvCarrierInfoList[carrierIndex];
      double centerFreq = carrier.CarrierFrequency;
      double span = carrier.ChannelSpacing;

      IFrequencyParameterArray chanRbwPa = dic.SafeGet<IFrequencyParameterArray>(LteAdvAcquisitionNames.ChanResBW);
      IFrequencyParameterArray chanVbwPa = dic.SafeGet<IFrequencyParameterArray>(LteAdvAcquisitionNames.ChanVideoBW);
      int sweepPoints = SemUtilities.CalculateSweepPoints(dic, span, radioDeviceIndex);
      CalculateCoupledSweepTime(dic, centerFreq, span,
                                    chanRbwPa[radioDeviceIndex].Value, chanVbwPa[radioDeviceIndex].Value,
                                    sweepPoints, radioDeviceIndex,
                                    sweepTimeRule, out sweepTime, out loModeType); ;
    }

    /// <summary>
    /// Calculate the sweep time based on the "auto" rule for each UL channel according to specifide
    /// center frequency and span .
    /// The caller of this method is responsible to set the rbw, vbw and sweepPoints.
    /// </summary>
    /// <param name="dic">IDataDictionary of current instrument.</param>
    /// <param name="centerFreq">UL channel's center frequency</param>
    /// <param name="span">UL channel's span</param>
    /// <param name="rbw">UL channel's RBW</param>
    /// <param name="vbw"> UL channel's VBW</param>
    /// <param name="sweepPoints">UL channel's sweep points</param>
    /// <param name="radioDeviceIndex">UL channel's index.</param>
    /// <param name="sweepTimeRule">current sweep time rule other than this info.</param>
    /// <param name="sweepTime">calculated sweep time.</param>
    /// <param name="loModeType">type of the LO mode for the channel.</param>
    internal static void CalculateCoupledSweepTime(IDataDictionary dic, double centerFreq, double span,
              double rbw, double vbw, int sweepPoints, int radioDeviceIndex,
              ISweepTimeRule sweepTimeRule, out double sweepTime, out ServiceLoModeType loModeType)
    {
      // The LO mode comes first, from GetSemLOMode with FFT acquisition and the dynamic-range
      // sweep-type flag; it is converted to the service enum. The swept-time calculation then uses
      // it along with this device's filter type, the channel detector, the gate settings, the
      // compensated gate delay and the preselector setup.
      System.Collections.Hashtable plat = dic.SafeGet<System.Collections.Hashtable>("PlatformDatabase");
      IEnumParameter sweepTypeParam = dic.SafeGet<IEnumParameter>(LteAdvSemAcquisitionNames.SweepTypeRule);
      bool dynamicRangeMode = ((SemSweepTypeRule)sweepTypeParam.Value == SemSweepTypeRule.DynamicRange);
      MAC.PhysicsEnums.LOMode semLOMode =
        MAC.Utilities.GetSemLOMode(centerFreq, span, rbw, AcquisitionTech.Fft, dynamicRangeMode, plat);

      loModeType = SweepTimeLimitDepInfo.ConvertToServiceLOMode(semLOMode);

      sweepTime = SweepTimeLimitDepInfo.CalculateSweptTime(
         centerFreq,
         span,
         rbw,
         (FilterType)(object)dic.SafeGet<IEnumParameterArray>(LteAdvAcquisitionNames.ChanFilterType)[radioDeviceIndex].Value,
         vbw,
         sweepPoints,
         ChannelDetector(dic),
         (GateControl)(object)dic.SafeGet<IEnumParameter>(LteAdvAcquisitionNames.GateControl).Value,
         dic.SafeGet<IBooleanParameter>(LteAdvAcquisitionNames.GateState).Value,
         dic.SafeGet<ITimeParameter>(LteAdvAcquisitionNames.CompensatedGateDelay).Value,
         loModeType,
         _sweepTimeAutoRule,
         sweepTimeRule,
         MicrowavePathStateUtility.SetupUsePreselector(dic));
    }

    #region ========== Private depInfo methods ==========

    /// <summary>
    /// Measure-all time: one RF-bandwidth span for a single subblock; otherwise the sum over all
    /// subblocks, each at its own center and SubBlockBw span. The returned LO mode is the one from
    /// the last subblock timed, or Auto if none is timed.
    /// </summary>
    private double CalcMeasAllSweepTime(out ServiceLoModeType loModeType)
    {
      double totalSweepTime = 0;
      loModeType = ServiceLoModeType.ServiceLoModeAuto;

      double carrierSweepTime;

      int numSubblock = SemUtilities.MaxNumOfSubblockMc(_data);
      if (numSubblock == 1)
      {
        CalculateCoupledSweepTime(_data,
                                  m_radioDeviceIndex,
                                  LteAdvEntireCarrierInfo.RFBW,
                                  out carrierSweepTime,
                                  out loModeType);

        totalSweepTime += carrierSweepTime;
      }
      // 2 component carriers
      else
      {
        for (int subblockId = 0; subblockId < numSubblock; subblockId++)
        {
          // subblock Id is the base 1 size
          int subblockIdx = subblockId + 1;
          double centerFreq = LteAdvEntireCarrierInfo.SubBlockCenterFreq(subblockIdx);
          double span = LteAdvEntireCarrierInfo.SubBlockBw(subblockIdx);

          int sweepPoints = SemUtilities.CalculateSweepPoints(_data, span, m_radioDeviceIndex);
          IFrequencyParameterArray chanRbwPa = _data.SafeGet<IFrequencyParameterArray>(LteAdvAcquisitionNames.ChanResBW);
          IFrequencyParameterArray chanVbwPa = _data.SafeGet<IFrequencyParameterArray>(LteAdvAcquisitionNames.ChanVideoBW);

          CalculateCoupledSweepTime(_data, centerFreq, span, chanRbwPa[m_radioDeviceIndex].Value,
           chanVbwPa[m_radioDeviceIndex].Value, sweepPoints, m_radioDeviceIndex,
           _sweepTimeRule, out carrierSweepTime, out loModeType);

          totalSweepTime += carrierSweepTime;
        }
      }

      return totalSweepTime;
    }

    /// <summary>
    /// Reads the ChannelDetector enum parameter and maps it through
    /// SweepTimeDepInfo.SwitchDetectorEnum to the Detector type that the swept-time calculation
    /// takes.
    /// </summary>
    private static Detector ChannelDetector(IDataDictionary dic)
    {
      IEnumParameter detectorPa = dic.SafeGet<IEnumParameter>(LteAdvAcquisitionNames.ChannelDetector); ;
      return SweepTimeDepInfo.SwitchDetectorEnum(detectorPa);
    }

    #endregion
  }
}
