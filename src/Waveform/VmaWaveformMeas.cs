/*
 * Sets up the waveform measurement for VMA mode. When either a 40 MHz digital IF or a wideband
 * digital IF is reported, both IF filter shape parameters start at Flatness. The trigger
 * parameters list Immediate as the only source. The LOCanSweep platform flag chooses the factory
 * form and whether the sync source is All or None. The trigger dependencies are added with all
 * four flags set.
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
    public class VmaWaveformMeas : WaveformMeas
    {
        #region --- Constructors ---

        /// <summary>
        /// Passes MeasMode.Vma to the base; the rest of the setup matches the IQ analyzer waveform
        /// measurement.
        /// </summary>
        public VmaWaveformMeas(IApplication app, Xsa.Measurement.Core.WaveformMeasConfig measConfig) : base(app, measConfig, MeasMode.Vma)
        {
        }

        #endregion

        #region --- Measurement Overrides ---

        protected override void InitializeOtherDataObjects()
        {
            base.InitializeOtherDataObjects();

            var platform = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            // Each platform entry is unboxed to bool directly, so a missing or non-bool entry
            // makes the cast throw.
            if ((bool)platform["DIFB40MAvailable"]
				|| (bool)platform["WBDIFAvailable"])
            {
                var ifFilterParam = _dataDictionary.SafeGet<IEnumParameter>("WAV_IFFilterShape");
                var ifFilterBwcc = _dataDictionary.SafeGet<IEnumParameter>("WAV_IFFilterShapeBwcc");

                // The default is set and then copied into the current value, so both parameters
                // start at Flatness.
                ifFilterParam.Value = ifFilterParam.DefaultValue = ChannelFilterType.Flatness;
                ifFilterBwcc.Value = ifFilterBwcc.DefaultValue = ChannelFilterTypeBwcc.Flatness;
            }
        }

        protected override void CreateTriggerParams(BriroDor.Application.StateFactoryManager factoryManager)
        {
            var platform = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");

            // Without LO sweep, the form with an extra leading true argument is used with
            // PeriodTrigSyncSource.All. With LO sweep, the plain form is used with
            // PeriodTrigSyncSource.None.
            var locan = (bool)platform["LOCanSweep"];
            if (!locan)
            {
                factoryManager.Add(new TriggerParamFactory(
                    true,
                    DataDictionary, ScpiName,
                    true, // include external analog trigger
                    true, // include external IQ trigger
                    MeasConfig.SupportBBIQ,
                    new TriggerSource[] { TriggerSource.Immediate },
                    PeriodTrigSyncSource.All,
                    false, // no frame trigger
                    true,  // init trigger
                    false // no HW trigger holdoff
                    ), true);
            }
            else
            {
                factoryManager.Add(new TriggerParamFactory(
                    DataDictionary, ScpiName,
                    true, // include external analog trigger
                    true, // include external IQ trigger
                    MeasConfig.SupportBBIQ,
                    new TriggerSource[] { TriggerSource.Immediate },
                    PeriodTrigSyncSource.None,
                    false, // no frame trigger
                    true, // init trigger
                    false // no HW trigger holdoff
                    ), true);
            }

            // Created after the factory is registered, so it finds the trigger parameters in the
            // dictionary.
            _triggerParamEvents = new TriggerParamEvents(base.DataDictionary, base.EventsManager);
        }

        protected override void AddTriggerDependencyInfo()
        {
            // Every flag is true, so all four trigger kinds get their dependencies.
            TriggerDepFactory.AddDeps(_dependencyResolver, base.DataDictionary,
                true, //will be dealing with external time trigger
                true, //will be dealing with external analog trigger
                true, //will be dealing with external IQ trigger
                true //will be dealing with frame trigger
                );
        }
        #endregion
    }
}
