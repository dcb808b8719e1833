/*
 * Copies a swept measurement's settings from a parameter dictionary onto a MacSweptMeasBase, with
 * one virtual method for each settings group. Each method reads named entries through Extract and
 * writes the results to the shared m_mac object. Output and trigger settings are passed on to
 * InputOutputUtility and TriggerUtils, together with the dictionary or the measurement object.
 */
using System;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.Measurements.Misc;
using PhysicsEnums = BriroDor.MAC.PhysicsEnums;

namespace BriroDor.Measurements.Misc
{
    public class SweptMacSetup
  {
    public virtual void SetupFrequency()
    {
      m_mac.CenterFrequency = Extract<double>("Center Frequency", 1.0E9);
      m_mac.Span = Extract<double>("Span", 100000000.0);
    }

    public virtual void SetupAmplitude()
    {
      m_mac.MechanicalAttenuation = Extract<double>("Mechanical Atten", 10);
      m_mac.ElectricalAttenuation = Extract<double>("Electrical Atten", 0.0);
      m_mac.ElectricalAttenuationBypass = Extract<bool>("Electrical Atten Bypass", true);

      // The band is read only when the preamp is on. A Low band maps to the low mode, and any
      // other band value maps to High.
      var internalPreamp = m_state.SafeGet<IBooleanParameter>("Internal Preamp");
      if (internalPreamp.Value)
      {
        var preampBand = m_state.SafeGet<IEnumParameter>("Internal Preamp Band");
        m_mac.PreAmpMode = preampBand.Value.Equals(Types.PreampBand.Low) ? PhysicsEnums.PreAmpMode.Low : PhysicsEnums.PreAmpMode.High;
      }
      else
      {
        m_mac.PreAmpMode = PhysicsEnums.PreAmpMode.Off;
      }
      // The gain is an on/off switch: any nonzero dB value, for example 10, turns it on, and 0 or
      // a missing entry leaves it off.
      m_mac.IFGain = (Extract<double>("IFGainDb", 0.0) != 0.0);
      m_mac.MaxMixerLevel = Extract<double>("Max Mixer Level", -10.0);
    }

    public virtual void SetupBandwidth()
    {
      m_mac.VideoBW = Extract<double>("Video Bandwidth", 1.0E6);
      m_mac.ResolutionBW = Extract<double>("Resolution Band Width", 1.0E6);
    }

    public virtual void SetupInputOutput()
    {
      m_mac.PreSelectorOffset = Extract<double>("Preselector Adjust", 0.0);
      m_mac.ApplyAmplCorrections = Extract<bool>("AmpcorOn", false);
      m_mac.ApplyMPAdapterAmplCorrections = Extract<bool>("MPAdapterAmpcorOn", false);

      // Output values
      InputOutputUtility.SetOutputValues(m_state, m_mac);
    }

    public virtual void SetupDetector()
    {
      m_mac.DetectorMode = MacEnumConverter.ToMacEnum(Extract<BriroDor.Types.Detector>("Detector", Types.Detector.Pos));
    }

    public virtual void SetupSweepControl()
    {
      m_mac.SweepTime = Extract<double>("Sweep Time", 50e-3);
      m_mac.DataAmount = Extract<int>("Sweep Points", 1001);
    }

    public virtual void SetupTrigger()
    {
      TriggerUtils.SetMacParameters(m_mac, m_state);
    }

    public SweptMacSetup(IDataDictionary dict, MacSweptMeasBase mac)
    {
      m_state = dict;
      m_mac = mac;
    }

    /// <summary>
    /// Falls back to defaultValue only when the entry is absent or is not an IParameter. A present
    /// value of a different type makes the cast throw instead.
    /// </summary>
    public ValType Extract<ValType>(string varName, ValType defaultValue)
    {
      var param = m_state[varName] as IParameter;
      if (param == null) return defaultValue;
      return (ValType)(param.Value);
    }

    /// <summary>
    /// Unlike the overload above, a missing or non-IParameter entry throws an ArgumentException
    /// that names the variable.
    /// </summary>
    public ValType Extract<ValType>(string varName)
    {
      var param = m_state[varName] as IParameter;
      if (param == null) throw new ArgumentException("Item not found: " + varName);
      return (ValType)(param.Value);
    }

    private IDataDictionary m_state;
    private MacSweptMeasBase m_mac;
  }

}
