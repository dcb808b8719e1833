/*
 * Sets up the waveform measurement for the CDMA 1xEV-DO application. It adds the mode dependency
 * objects and the trigger-source dependency object that rewrites the trigger source whenever the
 * radio device changes. At startup it sets a 1.25 MHz default center-frequency step, BbpSync as
 * the trigger source default and value, and a 1.3 MHz information bandwidth.
 */
#region --- Import directives

using BriroDor.InstInterfaces;
using BriroDor.Measurements.Misc;
using BriroDor.Serialize;
using BriroDor.Types;
using BriroDor.Utils;
using BriroDor.InternalSource;
using BriroDor.Application;
using Keysight.SA.Data;
using BriroDor.Application.CDMA1XEVDO;

#endregion --- Import directives

namespace BriroDor.Measurements.Waveform
{
    public class Cdma1xevWaveformMeas : WaveformMeas
    {
        #region --- Constructors ---

        public Cdma1xevWaveformMeas(IApplication app, Xsa.Measurement.Core.WaveformMeasConfig measConfig)
            : base(app, measConfig)
        {
        }

        #endregion

        #region --- Measurement Overrides ---

        protected override void AddDependencyInfos()
        {
            base.AddDependencyInfos ();
            // The mode dependencies, including the radio device handling, are registered before
            // the trigger-source object that is ranked under them.
            CDMA1XEVDO_Mode_DepInfo_Helper.AddModeDependencyInfo(_dependencyResolver, DataDictionary, this, false);
            _dependencyResolver.Add(new CDMA1XEVDO_Waveform_TriggerSourceDepInfo(DataDictionary));
        }

        protected override void InitializeOtherDataObjects()
        {
            base.InitializeOtherDataObjects();
            
            // override the center frequency step default value
            IParameter freqStep = base.DataDictionary.SafeGet<IParameter>("Center Frequency Step");
            // Only the default changes here, so the step takes 1.25 MHz on the next preset; the
            // information bandwidth below also has its value set.
            freqStep.DefaultValue = 1.25e6;

            IEnumParameter<TriggerSource> trigSrc = _dataDictionary.SafeGet<IEnumParameter<TriggerSource>>("TriggerSource");
            TriggerUtils.SetAllTrigSrcDefaultValues(trigSrc, TriggerSource.BbpSync);
            // Both entries start at BbpSync, which matches what the trigger-source dependency
            // writes for any radio device other than MS.
            TriggerUtils.SetAllTrigSrcValues(trigSrc, new TriggerSource[] { TriggerSource.BbpSync, TriggerSource.BbpSync });

            IFrequencyParameter infoBwParam = _dataDictionary.SafeGet<IFrequencyParameter>("WAV_InfoBw");
            infoBwParam.DefaultValue = 1.3e6;
            infoBwParam.Value = infoBwParam.DefaultValue;
        }
        #endregion
    }
}
