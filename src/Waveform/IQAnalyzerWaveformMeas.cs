/*
 * Sets up the basic-mode waveform measurement for the IQ analyzer. When the platform reports
 * either a 40 MHz digital IF or a wideband digital IF, both IF filter shape parameters start at
 * Flatness. The trigger parameters use Immediate as the only listed source. The LOCanSweep
 * platform flag chooses between two factory forms that differ in the sync source and an extra
 * leading argument. The trigger dependencies are added with all four kinds enabled.
 */
#region --- Import directives

using System.Collections;
using System.Linq;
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
    public class IQAnalyzerWaveformMeas : WaveformMeas
    {
        #region --- Constructors ---

        /// <summary>
        /// Passes MeasMode.BASIC to the base, which is where this class differs from the VMA
        /// waveform measurement.
        /// </summary>
        public IQAnalyzerWaveformMeas(IApplication app, Xsa.Measurement.Core.WaveformMeasConfig measConfig)
            : base(app, measConfig, MeasMode.BASIC)
        {
        }

        #endregion

        #region --- Measurement Overrides ---

        protected override void InitializeOtherDataObjects()
        {
            base.InitializeOtherDataObjects();

            var platform = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            // Both platform entries are unboxed straight to bool, so each key must exist and hold
            // a bool, or the cast throws.
            if ((bool)platform["DIFB40MAvailable"]
                || (bool)platform["WBDIFAvailable"])
            {
                var ifFilterParam = _dataDictionary.SafeGet<IEnumParameter>("WAV_IFFilterShape");
                var ifFilterBwcc = _dataDictionary.SafeGet<IEnumParameter>("WAV_IFFilterShapeBwcc");

                // The chained assignment sets the default first and then copies that same value
                // into the current value, once for each filter shape parameter.
                ifFilterParam.Value = ifFilterParam.DefaultValue = ChannelFilterType.Flatness;
                ifFilterBwcc.Value = ifFilterBwcc.DefaultValue = ChannelFilterTypeBwcc.Flatness;
            }
        }


        protected override void CreateTriggerParams(StateFactoryManager factoryManager)
        {
            var platform = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");

            // Chooses between two factory forms. Without LO sweep, the form with an extra leading
            // true argument and PeriodTrigSyncSource.All is used. With LO sweep, the plain form
            // and PeriodTrigSyncSource.None are used. All other arguments are the same.
            var locan = (bool)platform["LOCanSweep"];
            if (!locan)
            {
                factoryManager.Add(new TriggerParamFactory(true, DataDictionary, ScpiName,
                                                           true,                // include analog trigger
                                                           true,                // include IQ trigger
                                                           MeasConfig.SupportBBIQ,// support BBIQ?
                                                           new TriggerSource[] { TriggerSource.Immediate }, PeriodTrigSyncSource.All,
                                                           false,                                    // include FrameTrigger
                                                           true, false), true);   // include HW HoldOff
            }
            else
            {
                factoryManager.Add(new TriggerParamFactory(DataDictionary, ScpiName,
                                                           true,                // include analog trigger
                                                           true,                // include IQ trigger
                                                           MeasConfig.SupportBBIQ, // support BBIQ?
                                                           new TriggerSource[] { TriggerSource.Immediate }, PeriodTrigSyncSource.None,
                                                           false,                                    // include FrameTrigger
                                                           true, false), true);   // include HW HoldOff
            }

            // The trigger events object is created after the factory is registered, so it works on
            // a dictionary that already holds the trigger parameters.
            _triggerParamEvents = new TriggerParamEvents(base.DataDictionary, base.EventsManager);
        }

        protected override void AddTriggerDependencyInfo()
         {
             // All four flags are true, so dependencies are added for the external analog,
             // external IQ, time and frame triggers.
             TriggerDepFactory.AddDeps(_dependencyResolver, base.DataDictionary,
                 true,   //will be dealing with external analog trigger
                 true,   //will be dealing with external IQ trigger
                 true,   //will be dealing with external time trigger
                 true    //will be dealing with frame trigger
                 );
         }
        #endregion
    }
}
