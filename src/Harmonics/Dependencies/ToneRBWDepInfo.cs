using System;
using System.Collections.Generic;
using System.Linq;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Common.DR;
using Keysight.Ccl.Api.UI;
using BriroDor.Types;

#region [Naming Rules - Suppress for this file] // Suppress StyleCop 's4048 ,s1086,SA1300
#pragma warning disable 1591, 169, 108
#endregion [Naming Rules - Suppress for this file] // Suppress StyleCop 's4048 ,s1086,SA1300
namespace BriroDor.Measurements.Harmonics.Dependencies
{
    #region class ToneRBWDepInfo
    /// <summary>
    /// Dependency class for ToneRBW and Resolution Bandwidth.
    /// </summary>
    public class ToneRBWDepInfo : ParameterArrayDepInfo
    {
        private IBooleanParameterArray m_rbwAuto;
        private IFrequencyParameterArray m_toneRbw;
        private IFrequencyParameter m_rbw;
        private IFrequencyParameter m_fundamental;
        private IFrequencyParameterArray m_toneFreq;
        private IBooleanParameterArray m_rbwExceeded;
        private IBooleanParameter m_rangeState;
        private bool m_statusSet;

        /// <summary>
        /// Class Constructor.
        /// </summary>
        /// <param name="state">Dynamic data dictionary.</param>
        public ToneRBWDepInfo(IDataDictionary state)
            : base(state, "ToneRBW", m_sups, "ToneRBW")
        {
            // Each parameter is looked up once here and cached, so Adjust reads the same objects
            // on every call.
            m_rbwAuto = state.SafeGet<IBooleanParameterArray>("ToneRBWAuto");
            m_toneRbw = state.SafeGet<IFrequencyParameterArray>("ToneRBW");
            m_rbw = state.SafeGet<IFrequencyParameter>("Resolution Band Width");
            m_fundamental = state.SafeGet<IFrequencyParameter>("Fundamental");
            m_toneFreq = state.SafeGet<IFrequencyParameterArray>("ToneFrequency");
            m_rbwExceeded = state.SafeGet<IBooleanParameterArray>("MaxRbwExceeded");
            m_rangeState = state.SafeGet<IBooleanParameter>("RangeTableState");
            m_statusSet = false;
            // Hooks the data-touched event so that a user edit to a single tone reaches
            // ElementFirstChanged below.
            ConnectDataTouchedEvent();
        }

        /// <summary>
        /// Override. Set ToneRBWAuto false.
        /// </summary>
        /// <param name="indexThatChanged">Array index.</param>
        public override void ElementFirstChanged(int indexThatChanged)
        {
            // Any edit to one tone's RBW turns auto off for that tone only. The other tones keep
            // their coupling.
            base.ElementFirstChanged(indexThatChanged);
            m_rbwAuto[indexThatChanged].Value = false;
        }

        /// <summary>
        /// Override. Update ToneRBW if ToneRBWAuto is true. Set
        /// systemstatus bit if ToneRBW exceeded Max RBW.
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();
            bool rbwExceeded = false;
            for (int i = 0; i < m_toneRbw.Size; i++)
            {
                double toneRbw;

                // With the range table on, each tone follows its own auto flag. With it off, tone
                // i is fixed at (i + 1) times the main RBW.
                if (m_rangeState.Value)
                {
                    if (m_rbwAuto[i].Value)
                    {
                        // The RBW scales with the tone's frequency relative to the fundamental.
                        // For example, a 3 GHz tone on a 1 GHz fundamental with 10 kHz RBW gives
                        // 30 kHz before quantizing. A zero fundamental gives a divide by zero, so
                        // the result is infinity or NaN rather than an exception.
                        double toneRbwRatio = m_toneFreq[i].Value / m_fundamental.Value;
                        toneRbw = m_rbw.Value * toneRbwRatio;
                        // The value is snapped to the entry resolution. The unquantized toneRbw is
                        // still the value tested against the maximum below.
                        m_toneRbw[i].Value = m_toneRbw[i].EntryQuantizer.AdjustValue(toneRbw);
                    }
                    else
                    {
                        toneRbw = m_toneRbw[i].Value;
                    }
                }
                else
                {
                    // This value is only used for the exceeded check. m_toneRbw is not written in
                    // this branch.
                    toneRbw = m_rbw.Value * (i + 1);
                }

                // Every tone's flag is rewritten on each pass, so a tone that has come back under
                // the limit clears its own flag.
                bool tMrbwExceeded = toneRbw > m_rbw.MaxValue;
                m_rbwExceeded[i].Value = tMrbwExceeded;
                // rbwExceeded stays true once any tone is over the limit.
                rbwExceeded = tMrbwExceeded ? true : rbwExceeded;
            }

            IMessageService ms =
                InstrumentServiceProvider.GetService<IMessageService>();

            // Set/Clear system status bit if ANY RBW exceeded max.
            if (rbwExceeded)
            {
                // m_statusSet makes sure the status bit is set or cleared only on a transition,
                // not on every Adjust.
                if (!m_statusSet)
                {
                    ms.SetStatusBit(StatusQuestionableIntegrity.RbwExceedsMaximumAvailable);
                    m_statusSet = true;
                }
            }
            else
            {
                if (m_statusSet)
                {
                    ms.ClearStatusBit(StatusQuestionableIntegrity.RbwExceedsMaximumAvailable);
                    m_statusSet = false;
                }
            }
        }

        /// <summary>
        /// Superiors.
        /// </summary>
        private static readonly string[] m_sups =
        {
            "ToneRBWAuto",
            "RBWDepInfo",
            "Fundamental",
            "ToneFrequency",
            "RangeTableState"
        };
    }
    #endregion // class ToneRBWDepInfo

    #region class ToneStateDepInfo
    /// <summary>
    /// Dependency class for the SYST:RANG:ACT scpi command.
    /// Only used for preselector adjust.
    /// </summary>
    public class ToneStateDepInfo : ParameterArrayDepInfo
    {
        /// <summary>
        /// Class Constructor.
        /// </summary>
        /// <param name="state">DynamicStateDictionary.</param>
        public ToneStateDepInfo(IDataDictionary state)
            : base(state, "RangeActive", m_sups, "RangeActive")
        {
        }

        /// <summary>
        /// Non-virtual superiors. Used for lookup.
        /// </summary>
        private static string[] m_sups = { };
    }
    #endregion // class ToneStateDepInfo

    #region class ToneDwellTimeAutoDepInfo
    /// <summary>
    /// Dependency class for the SYST:DWEL:TIME:AUTO scpi command.
    /// Only used for preselector adjust.
    /// </summary>
    public class ToneDwellTimeAutoDepInfo : ParameterArrayDepInfo
    {
        /// <summary>
        /// Class Constructor.
        /// </summary>
        /// <param name="state">Named Parameter Dictionary.</param>
        public ToneDwellTimeAutoDepInfo(IDataDictionary state)
            : base(state, "ToneDwellTime", m_sups, "ToneDwellTimeAuto")
        {
        }

        /// <summary>
        /// Non-virtual superiors. Used for lookup.
        /// </summary>
        private static string[] m_sups = { };
    }
    #endregion // class ToneDwellTimeAutoDepInfo

    #region class ToneDwellTimeDepInfo
    /// <summary>
    /// Dependency class for the SYST:DWEL:TIME scpi command.
    /// Only used for preselector adjust.
    /// </summary>
    public class ToneDwellTimeDepInfo : ParameterArrayDepInfo
    {
        private IBooleanParameterArray m_auto;

        /// <summary>
        /// Class Constructor.
        /// </summary>
        /// <param name="state">DynamicStateDictionary.</param>
        public ToneDwellTimeDepInfo(IDataDictionary state)
            : base(state, "ToneDwellTime", m_sups, "ToneDwellTime")
        {
            // These are the per-tone auto flags that ElementFirstChanged turns off.
            m_auto = state.SafeGet<IBooleanParameterArray>("ToneDwellTimeAuto");
            ConnectDataTouchedEvent();
        }

        /// <summary>
        /// Override. Turn auto off on user access.
        /// </summary>
        /// <param name="indexThatChanged">Data Changed.</param>
        public override void ElementFirstChanged(int indexThatChanged)
        {
            base.ElementFirstChanged(indexThatChanged);
            // A user edit to a tone's dwell time turns auto off for that tone.
            m_auto[indexThatChanged].Value = false;
        }

        /// <summary>
        /// Non-virtual superiors. Used for lookup.
        /// </summary>
        private static string[] m_sups = { };
    }
    #endregion // class ToneDwellTimeDepInfo

    #region class RestartDepInfo
    /// <summary>
    /// Dependency class that restarts the measurement when
    /// one of its superiors changes.
    /// </summary>
    public class RestartDepInfo : DependencyInfo
    {
        private IMeasurement m_theMeas;
        private IBooleanParameter m_internalSet;
        private IDataDictionary m_data;

        /// <summary>
        /// Class Constructor.
        /// </summary>
        /// <param name="meas">Measurement to restart.</param>
        /// <param name="dict">Data dictionary.</param>
        public RestartDepInfo(IMeasurement meas, IDataDictionary dict)
            : base(superiors, "RestartDepInfo")
        {
            // The restart target and the internal-setting flag are both fixed at construction.
            m_theMeas = meas;
            m_internalSet = dict.SafeGet<IBooleanParameter>("InternalStateSetting");
            m_data = dict;
        }

        /// <summary>
        /// Override. Restart on first change.
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();
            // A first change restarts the measurement right away instead of waiting for the normal
            // adjust pass.
            Adjust();
        }

        /// <summary>
        /// Override. Mark the data dirty and restart the measurement
        /// unless the state is being set internally.
        /// </summary>
        public override void Adjust()
        {
            // DirtyMarker is optional. When it is not present as a boolean parameter, marking is
            // skipped and the restart check still runs.
            IBooleanParameter dirtyMarker = m_data["DirtyMarker"] as IBooleanParameter;
            if (dirtyMarker != null)
            {
                dirtyMarker.Value = true;
            }

            // While state is being set internally, no restart happens. This stops a batch of
            // internal changes from triggering one abort per change.
            if (!m_internalSet.Value)
            {
                m_theMeas.AbortAndRestart();
            }
        }

        /// <summary>
        /// Superiors.
        /// </summary>
        private static string[] superiors =
        {
            "ForceRestartDepInfo",
            "ElecAttBypassDepInfo",
            "ElecAttenDepInfo",
            "ElecAttenAvailableDepInfo",
            "ElecAttenEnableDepInfo",
            "MAttenDepInfo",
            "PreAdjustForMinClipDepInfo",
            "Internal Preamp",
            "Internal Preamp Band",
            "RBWDepInfo",
            "Resolution Bandwidth Auto",
            "Harmonics",
            "RangeTableState",
            "RangeActive",
            "ToneFrequency",
            "ToneRBW",
            "ToneDwellTime",
            "DwellTimeDepInfo",
            "DwellTimeAuto",
            "Trace Type",
            "ForceSimulation",
            "NoiseCorrections",
            "RefOscDepInfo",
            "ExtFreqRefDepInfo",
            "SignalInputDepInfo",
            "ExtGainPreampDepInfo",
            "InputCouplingDepInfo",
            "FundamentalDepInfo",
            "FundamentalAutoDepInfo",
            "TriggerRestartDepInfo",
            typeof(RefLevelOffsetDepInfo).Name,
            typeof(RefLevelOffsetStateDepInfo).Name,
            "CorrectionRestartDepInfo",
            NameStringDiagAcq.PhysicsSourceLocationType,
            typeof(ImageProtectStateDepInfo).Name,
            typeof(ImageProtectDepInfo).Name,
            typeof(RFInputPowerRangeDepInfo).Name
        };
    }
    #endregion // class RestartDepInfo

    #region class ForceRestartDepInfo
    /// <summary>
    /// Dependency class for the "Restart" data object.
    /// </summary>
    public class ForceRestartDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Class Constructor.
        /// </summary>
        /// <param name="info">Data dictionary.</param>
        public ForceRestartDepInfo(IDataDictionary info)
            : base(info["Restart"], info, m_sups, (string)null)
        {
            // With no superiors, touching "Restart" is the only thing that fires this dependency.
            // RestartDepInfo then reacts to it.
            ConnectDataTouchedEvent();
        }

        /// <summary>
        /// Superiors.
        /// </summary>
        private static Type[] m_sups = { };
    }
    #endregion // class ForceRestartDepInfo

    #region class DwellTimeDepInfo
    /// <summary>
    /// Dependency class for DwellTime and its auto coupling to RBW.
    /// </summary>
    public class DwellTimeDepInfo : DataObjDepInfo
    {
        private IBooleanParameter m_auto;
        private ITimeParameter m_dwellTime;
        private IFrequencyParameter m_rbw;

        /// <summary>
        /// Class Constructor.
        /// </summary>
        /// <param name="dict">Data dictionary.</param>
        public DwellTimeDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IParameter>("DwellTime"), m_sups, "DwellTimeDepInfo")
        {
            m_auto = dict.SafeGet<IBooleanParameter>("DwellTimeAuto");
            m_dwellTime = (ITimeParameter)_externalObj;
            m_rbw = dict.SafeGet<IFrequencyParameter>("Resolution Band Width");
        }

        /// <summary>
        /// Override. Turn auto off on user access.
        /// </summary>
        public override void FirstChange()
        {
            // The first user edit to DwellTime turns auto off, so Adjust stops overwriting the
            // user's value.
            if (m_auto.Value)
            {
                m_auto.Value = false;
            }
        }

        /// <summary>
        /// Override. Update DwellTime from RBW if auto is on.
        /// </summary>
        public override void Adjust()
        {
            if (!m_auto.Value)
            {
                return;
            }

            double autoDwellTime = AutoDwellTime(m_rbw.Value);
            // The value is written only when it differs, which avoids a change notification that
            // would trigger a restart for nothing.
            if (autoDwellTime != m_dwellTime.Value)
            {
                m_dwellTime.Value = autoDwellTime;
            }
        }

        /// <summary>
        /// Computes the auto dwell time for the given RBW.
        /// </summary>
        /// <param name="rbw">Resolution bandwidth.</param>
        /// <returns>Dwell time.</returns>
        public static double AutoDwellTime(double rbw)
        {
            // Dwell time is 200 divided by the RBW, with a floor of 10 ms. For example, 1 kHz
            // gives 0.2 s and 100 kHz gives 0.01 s because of the floor. Zero RBW gives infinity.
            return Math.Max(0.01, 200.0 / rbw);
        }

        /// <summary>
        /// Superiors.
        /// </summary>
        private static string[] m_sups =
        {
            "RBWDepInfo",
            "DwellTimeAuto"
        };
    }
    #endregion // class DwellTimeDepInfo
}
#pragma warning restore 1591
