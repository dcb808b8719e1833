#region --- Import directives

using System.Collections;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.Misc;
using BriroDor.Serialize;
using BriroDor.Types;
using BriroDor.Utils;
using BriroDor.InternalSource;
using BriroDor.Application;
using Keysight.SA.Data;

#endregion --- Import directives

namespace BriroDor.Measurements.Waveform
{
    /// <summary>
    /// GSM waveform measurement that adds the GSM mode parameters and restricts triggering to
    /// protocol or external sources.
    /// </summary>
    public class GsmWaveformMeas : WaveformMeas
    {
        #region --- Constructors ---

        public GsmWaveformMeas(IApplication app, Xsa.Measurement.Core.WaveformMeasConfig measConfig)
            : base(app, measConfig)
        {
        }

        #endregion

        #region --- Measurement Overrides ---

        protected override void CreateStateFactory(StateFactoryManager factoryManager)
        {
            base.CreateStateFactory(factoryManager);

            factoryManager.Add(new GsmModeParamFactory(this), true);         
        }
      
        protected override void CreateTriggerParams(StateFactoryManager factoryManager)
        {

            TriggerSource[] availTrigSrcs;
            PeriodTrigSyncSource syncSrc;

            // GSM Wav - radio only has a single HW trigger that does double duty both as IF trigger and RF trigger
            // It will not end up being substituted to post-ADC analog trigger due to current hw platform
            Hashtable platform = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            // If the frame-aligned protocol event key is missing it reads as false, so the
            // external sources are used.
            var frameTrigExists = platform.SafeGet<bool>("Protocol FrameAligned Event Available", false, true);
            if (frameTrigExists)
            {

                // The protocol frame event replaces the external triggers and drops periodic sync.
                availTrigSrcs = new TriggerSource[] { TriggerSource.Protocol };
                syncSrc = PeriodTrigSyncSource.None;
            }

            else
            {
                availTrigSrcs = new TriggerSource[] { TriggerSource.External1, TriggerSource.External2};
                syncSrc = PeriodTrigSyncSource.All;
            }


            factoryManager.Add(new TriggerParamFactory(DataDictionary, ScpiName,
                       true,                                                     // include analog trigger
                       true,                                                     // include IQ trigger
                       MeasConfig.SupportBBIQ,                                   // support BBIQ?
                       availTrigSrcs,
                       syncSrc,
                       false,                                                     // include FrameTrigger
                       true,
                       false), true);                                            // include HW HoldOff
            _triggerParamEvents = new TriggerParamEvents(base.DataDictionary, base.EventsManager);

            // turn off TD on both TRIG:NFRAmeEVENt and TRIG:RFBURSTEVENt
            TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.PreTrigger, false);
            TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.RfBurst, false);
        }

        protected override void InitializeOtherDataObjects()
        {
            base.InitializeOtherDataObjects();

            // Change the infoBW default to 510K

            IFrequencyParameter infoBwParam = _dataDictionary.SafeGet<IFrequencyParameter>("WAV_InfoBw");
            // 510e3 is about twice the 270.833 kHz GSM symbol rate.
            infoBwParam.DefaultValue = 510e3;
            infoBwParam.Value = infoBwParam.DefaultValue;

        }
        protected override void AddDependencyInfos()
        {
            base.AddDependencyInfos();
            GsmModeDepFactory.AddDeps(base.DependencyResolver, base.DataDictionary);
        }

        protected override void AddTriggerDependencyInfo()
        {
            // These arguments are ordered analog, IQ, time, frame, matching the call in the other
            // measurements despite what the comments say.
            TriggerDepFactory.AddDeps(_dependencyResolver, _dataDictionary,
            
                true,  //will be dealing with external analog trigger
                true,  //will be dealing with external IQ trigger
                true, //will be dealing with external time trigger
                true //will be dealing with frame trigger
                );
        }
        #endregion
    }
}
