/*
 * Builds the Rtsa sweep and acquisition parameters in the constructor and takes instrument limits
 * and defaults from the PlatformDatabase hashtable in the supplied dictionary. It then binds some
 * of these parameters to settable SCPI commands and others through SetScpiQuery. The power-vs-time
 * acquisition time uses the sixPPD step and knob providers, so arrow keys and the knob move it
 * along a fixed sequence instead of by free amounts. ConnectScpi is separate from the constructor:
 * it attaches a points query to a parameter this factory does not create, using the extender the
 * caller passes.
 */
using System;
using System.Collections;
using System.ComponentModel;
using Keysight.SA.AppCommon;
using BriroDor.Application;
using Keysight.SA.Data;
using BriroDor.GPSA.Deps;
using BriroDor.InstInterfaces;
using BriroDor.PlatformDatabase;
using BriroDor.Vsa.Interfaces;
using Agilent.SAPhysics.RealTimeSA;

namespace BriroDor.Measurements.Rtsa
{
    [DesignerCategory("")]
    public class SweepControlStateFactory : StateFactoryBase
    {
        private ITimeParameter m_PvtSweepTime;
        private IBooleanParameter m_PvtSweepTimeAuto;
        private IIntParameter m_pvtPoints;
        private IBooleanParameter m_PvtOnlyAcquisition;
        private IBooleanParameter m_limitSpectrogramUpdate;
        private IIntParameter m_updateFrequency;
        private IBooleanParameter m_updateFrequencyAuto;
        private IDoubleParameter m_updateInterval;
        private ITimeParameter m_MinSignalDuration;
        private IBooleanParameter m_sweptDensity;
        private IFrequencyParameter _sampleRate;

        /// <summary>
        /// Creates all the Factory items
        /// </summary>
        public SweepControlStateFactory(IDataDictionary data)
            : base("SweepControlStateFactory")
        {
            // InvisibleParameters
            Hashtable pdb = data.SafeGet<Hashtable>("PlatformDatabase");
            // The cast unboxes the table entry directly. A missing key (which returns null) or a
            // value boxed as another numeric type makes this line throw, so the database must hold
            // RTSAIFBW255 as a double.
            double AdcSampleRate255 = (double)pdb["RTSAIFBW255"];
            m_PvtSweepTime = new TimeParameter();
            m_PvtSweepTime.Key = "PvtSweepTime";
            m_PvtSweepTime.DisplayName = "Acquisition Time";
            m_PvtSweepTime.DefaultValue = 0.03;
            m_PvtSweepTime.Value = m_PvtSweepTime.DefaultValue;
            // The lower limit is computed from the database and the sample rate read above for the
            // PowerVsTime result, rather than fixed like the 40 s upper limit.
            m_PvtSweepTime.MinValue = RtsaUtil.GetMinAcqTime(pdb, AdcSampleRate255, ActiveResults.PowerVsTime);
            m_PvtSweepTime.MaxValue = 40.0;
            m_PvtSweepTime.FormatString = "{0:A8}s";
            // RtsaSixPPDStepProvider chooses a floor of 1.0 or 0.1 from the current value and
            // direction before calling the sixPPD sequence. At exactly 1.0 it uses 1.0 when
            // stepping up and 0.1 when stepping down, so stepping down from 1 s can reach values
            // below 1 s.
            m_PvtSweepTime.StepProvider = new RtsaSixPPDStepProvider();
            m_PvtSweepTime.RpgProvider = new SixPPDRpgProvider();
            m_PvtSweepTime.RpgTicksPerRevolution = 12;

            m_PvtSweepTimeAuto = new BooleanParameter();
            m_PvtSweepTimeAuto.Key = "PvtSweepTimeAuto";
            m_PvtSweepTimeAuto.DefaultValue = true;

            m_pvtPoints = new IntParameter();
            m_pvtPoints.Key = "PvtPoints";
            m_pvtPoints.DisplayName = "Points (width)";
            m_pvtPoints.FormatString = "{0:F2}";
            // MinValue, MaxValue and the default are all 1024, which fixes the point count; it is
            // registered below only through SetScpiQuery.
            m_pvtPoints.MaxValue = 1024;
            m_pvtPoints.MinValue = 1024;
            m_pvtPoints.Value = m_pvtPoints.DefaultValue = 1024;

            m_PvtOnlyAcquisition = new BooleanParameter();
            m_PvtOnlyAcquisition.Key = "PvtOnlyAcquisition";
            m_PvtOnlyAcquisition.Value = m_PvtOnlyAcquisition.DefaultValue = true;

            // This update-rate group (limit flag, update frequency with its auto flag, and update
            // interval) gets no SCPI binding in this constructor.
            m_limitSpectrogramUpdate = new BooleanParameter();
            m_limitSpectrogramUpdate.Key = "LimitSpectrogramUpdate";
            m_limitSpectrogramUpdate.DefaultValue = false;
            m_limitSpectrogramUpdate.Value = m_limitSpectrogramUpdate.DefaultValue;

            m_updateFrequency = new IntParameter();
            m_updateFrequency.Key = "UpdateFrequency";
            m_updateFrequency.DefaultValue = 0;
            m_updateFrequency.Value = m_updateFrequency.DefaultValue;
            m_updateFrequencyAuto = new BooleanParameter();
            m_updateFrequencyAuto.Key = "UpdateFrequencyAuto";
            m_updateFrequencyAuto.DefaultValue = true;
            m_updateFrequencyAuto.Value = m_updateFrequencyAuto.DefaultValue;

            m_updateInterval = new TimeParameter();
            m_updateInterval.Key = "UpdateInterval";
            // Falls back to 1.0 only when the key is absent; a key that is present must still hold
            // a boxed double, or the cast throws.
            m_updateInterval.DefaultValue = pdb.Contains("MinimumUpdateInterval") ? (double)pdb["MinimumUpdateInterval"] : 1.0;
            m_updateInterval.Value = m_updateInterval.DefaultValue;

            // The sweep control stuff
            m_MinSignalDuration = new TimeParameter();
            m_MinSignalDuration.Key = "MinSignalDuration";
            m_MinSignalDuration.FormatString = "{0:A4}s";
            m_MinSignalDuration.DefaultValue = 5.97E-6;
            m_MinSignalDuration.Value = m_MinSignalDuration.DefaultValue;


            _sampleRate = new FrequencyParameter();
            _sampleRate.Key = "SampleRate";
            // The sample rate gets no default, limits or value here; only its key and
            // system-restore save type are set.
            _sampleRate.SaveRecallType = SaveRecallType.SystemRestore;
            
            // The swept-density flag, like the PVT-only flag, is exposed only through a
            // DIAGnostic:RTSA command.
            m_sweptDensity = new BooleanParameter { Key = "SweptDensityActive", DefaultValue = false, Value = false };

            // Connect to scpi commands
            SetScpiCommand(m_PvtSweepTime, "[:SENSe]:ACQuisition:TIME:PVTime", true, true);
            SetScpiCommand(m_PvtSweepTimeAuto, "[:SENSe]:ACQuisition:TIME:PVTime:AUTO", true, true);

            // Points, minimum signal duration and sample rate go through SetScpiQuery rather than
            // SetScpiCommand, unlike the settable parameters around them.
            _scpiExtender.SetScpiQuery(m_pvtPoints, "[:SENSe]:ACQuisition:POINts:PVTime");

            _scpiExtender.SetScpiQuery(m_MinSignalDuration, "[:SENSe]:ACQuisition:MSDuration");
            _scpiExtender.SetScpiQuery(_sampleRate, "[:SENSe]:ACQuisition:SRATe");
            SetScpiCommand(m_PvtOnlyAcquisition, "DIAGnostic:RTSA:ACQuisition:PVTOnly");
            SetScpiCommand(m_sweptDensity, "DIAGnostic:RTSA:SWDN");
        }

        /// <summary>
        /// Registers the general ACQuisition:POINts path on whichever points parameter and extender
        /// the caller supplies, not on this factory's _scpiExtender or m_pvtPoints.
        /// </summary>
        public void ConnectScpi(IIntParameter points, ScpiExtender scpiExtender)
        {
            scpiExtender.SetScpiQuery(points, "[:SENSe]:ACQuisition:POINts");
        }
    }
}
