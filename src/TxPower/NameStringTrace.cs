/*
 * Holds the string keys that name the transmit-power measurement's traces and trace metadata. Each
 * key carries the same "TXP_" prefix, so all trace entries share one namespace.
 */
#region Using directives


using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Application;
using ADS = Keysight.SA.Data;

#endregion

namespace BriroDor.Measurements.TxPower {
  [System.ComponentModel.DesignerCategory("")]
  public class NameStringTrace {
    /// <summary>
    /// Each constant is a compile-time string, so any code that reads or writes the matching trace
    /// must use the same key.
    /// </summary>
    public const string RawIQDataTrace = "TXP_RawIQDataTrace";
    public const string RfEnvelopeTrace = "TXP_RfEnvelopeTrace";
    public const string MaxHoldTrace = "TXP_MaxHoldTrace";
    public const string MinHoldTrace = "TXP_MinHoldTrace";
    public const string ThresholdTrace = "TXP_ThresholdTrace";
    public const string RfEnvTraceLength = "TXP_RfEnvTraceLength";
    public const string TraceList = "TXP_TraceList";
  }
}
