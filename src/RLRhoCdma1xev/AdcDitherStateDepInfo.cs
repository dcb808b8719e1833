/*
 * Configures the inherited ADC dither-state logic for this measurement by handing the base class
 * the "EVDO Rho AdcDitherState" boolean parameter, the InfoBw and IFGain parameters and the input
 * port.
 */
using System;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Utils;
using BriroDor.Measurements;

namespace BriroDor.Measurements.RLRhoCdma1xev
{
  /// <summary>
  /// Summary description for AdcDitherStateDepInfo.
  /// </summary>
  public class AdcDitherStateDepInfo : AdcDitherStateDepInfoBase
  {
    /// <summary>
    /// The type array names the IF bandwidth, IF gain and signal input port dependency infos that
    /// are tied to this one.
    /// </summary>
    public AdcDitherStateDepInfo(IDataDictionary data)
      : base(
             (IParameter)data.SafeGet<IBooleanParameter>("EVDO Rho AdcDitherState"),
             data,
             false,
             null,
             data.SafeGet<IFrequencyParameter>("InfoBw"),
             data.SafeGet<IBooleanParameter>("IFGain"),
             IoUtils.InputPort,
             new System.Type[] { 
              typeof(IfBwDepInfo),
              typeof(IfGainStateDepInfo),
              typeof(SignalInputPortDepInfo)
            })
    {
    }
  }
}
