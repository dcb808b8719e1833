/*
 * Collects the sweep-type and FFT parameters already held in a shared state dictionary and hands
 * them out through read-only properties. The constructor fills each field once, by looking up a
 * string key. Those keys must match the ones SweepTypeParamFactory gives its parameters, so
 * renaming a key on only one side breaks the link. Nothing here creates or changes a parameter;
 * the group only exposes what the dictionary holds when it is built.
 */
using System.Collections;
using Keysight.SA.AppCommon;

namespace BriroDor.GPSA
{
    using System;
    using Keysight.SA.Data;
    using BriroDor.InstInterfaces;
    using Keysight.SA.Hooks;

    public class SweepTypeGroup 
    {
        private IBooleanParameter _sweepTypeMode;
        private SweepTypeUIEnumParam _sweepTypeUI;
        private SweepTypeHWEnumParam _sweepTypeHW;
        private SweepTypeAutoRuleEnumParam _sweepTypeRule;
        private IBooleanParameter _sweepTypeRuleAuto;
        private IIntParameter _fftsPerSpan;
        private IFrequencyParameter _fftWidth;
        private IBooleanParameter _fftWidthAuto;
        private Hashtable _platform;

        /// <summary>
        /// Builds the group from a state dictionary that is expected to already hold the parameters
        /// under the keys used below.
        /// </summary>
        public SweepTypeGroup( IDataDictionary state, bool allScpi = true)
        {
            _platform = state.SafeGet<Hashtable>("PlatformDatabase");
            
            _sweepTypeUI = state.SafeGet<SweepTypeUIEnumParam>("SweepTypeUI");
            // The hardware sweep type is stored under "Sweep Type", with a space, unlike every
            // other key here, and it must match the factory exactly.
            _sweepTypeHW = state.SafeGet<SweepTypeHWEnumParam>("Sweep Type");
            _sweepTypeMode = state.SafeGet<IBooleanParameter>("SweepTypeMode");
            _sweepTypeRule = state.SafeGet<SweepTypeAutoRuleEnumParam>("SweepTypeRule");
            _sweepTypeRuleAuto = state.SafeGet<IBooleanParameter>("SweepTypeRuleAuto");
            _fftWidth = state.SafeGet<IFrequencyParameter>("FftWidth");
            _fftWidthAuto = state.SafeGet<IBooleanParameter>("FftWidthAuto");
            // The key is "FftPerSpan", singular, while the property is FftsPerSpan; the factory
            // uses the same singular key.
            _fftsPerSpan = state.SafeGet<IIntParameter>("FftPerSpan");
        }

        public SweepTypeHWEnumParam SweepTypeHW
        {
            get
            {
                return _sweepTypeHW;
            }
        }

        public SweepTypeUIEnumParam SweepTypeUI
        {
            get
            {
                return _sweepTypeUI;
            }
        }

        public IBooleanParameter SweepTypeMode
        {
            get
            {
                return _sweepTypeMode;
            }
        }

        public SweepTypeAutoRuleEnumParam SweepTypeRule
        {
            get { return _sweepTypeRule; }
        }

        public IBooleanParameter SweepTypeRuleAuto
        {
            get { return _sweepTypeRuleAuto; }
        }

        public IIntParameter FftsPerSpan 
        {  
            get{ return _fftsPerSpan; } 
        }

        public IFrequencyParameter FftWidth  
        { 
            get { return _fftWidth; } 
        }

        public IBooleanParameter FftWidthAuto
        {
            get { return _fftWidthAuto; }
        }
    }
}
