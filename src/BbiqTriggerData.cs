using Common.DR;
using BriroDor.Types;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    /// <summary>
    ///    Represents the Baseband IQ Measurement's Trigger level
    /// </summary>
    public class BbiqMagTriggerLevelTypeDepInfo : DataObjDepInfo
    {
        static System.Type[] m_sups = { };
        public BbiqMagTriggerLevelTypeDepInfo(IDataDictionary dict)
            : base(dict["BBIQ Mag Trigger Level"], dict, m_sups, null)
        {
        }
    }
    /// <summary>
    ///    Represents the Baseband IQ Measurement's Trigger slope
    /// </summary>
    public class BbiqMagTriggerSlopeDepInfo : DataObjDepInfo
    {
        static System.Type[] m_sups = { };
        public BbiqMagTriggerSlopeDepInfo(IDataDictionary dict)
            : base(dict["BBIQ Mag Trigger Slope"], dict, m_sups, null)
        {
        }
    }

    /// <summary>
    /// Represents the Baseband IQ Measurement's Trigger Delay Dependency Info
    /// </summary>
    public class BbiqMagTriggerDelayDepInfo : DataObjDepInfo
    {

        static System.Type[] m_sups ={};

        public BbiqMagTriggerDelayDepInfo(IDataDictionary dict)
            : base( dict["BBIQ Mag Trigger Delay"], dict, m_sups, null )
        {
            // Touch events make FirstChange run even when the same delay is entered again, so the
            // delay state is still switched on.
            base.ConnectDataTouchedEvent();
        }        

        public override void FirstChange()
        {
            base.FirstChange();

            // Whenever user set a delay, also set the state to true.  This is consistent with other
            // measurements and the user's expectations after hitting Preset, change to this meas, change back to SpecAn and change the trigger mode.
            var triggerState = _data.SafeGet<IBooleanParameter>("BBIQ Mag Trigger Delay State");
            triggerState.Value = true;
            // The negative-delay check runs after the state is enabled, so it sees the delay as
            // active.
            TriggerDelayDepInfo.CheckNegDelay(_data, _externalObj);
        }
    }

    /// <summary>
    ///    Represents the Baseband IQ Measurement's Trigger Delay state
    /// </summary>
    public class BbiqMagTriggerDelayStateDepInfo : DataObjDepInfo
    {
        static System.Type[] m_sups = { };
        public BbiqMagTriggerDelayStateDepInfo(IDataDictionary dict)
            : base(dict["BBIQ Mag Trigger Delay State"], dict, m_sups, null)
        {
        }
    }

    /// <summary>
    ///    Represents the Baseband IQ Demodulation Measurement's "I" Trigger level
    /// </summary>
    public class BbiqIDemodTriggerLevelTypeDepInfo : DataObjDepInfo
    {
        static System.Type[] m_sups = { };
        public BbiqIDemodTriggerLevelTypeDepInfo(IDataDictionary dict)
            : base(dict["BBIQ I Trigger Level"], dict, m_sups, null)
        {
        }
    }
}
