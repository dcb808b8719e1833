/*
 * Sets up the TOI tone frequencies and an immediate auto-tune action. The constructor creates a
 * lower and an upper tone frequency, each paired with a Boolean auto flag that defaults to true.
 * It takes their step sizes from the "Center Frequency Step" entry of the passed state. The
 * auto-tune action is stored in DataDictionary under "m_autoTune" and bound to two SCPI paths, and
 * its callback is AutoTune_Callback, which is empty here unless a subclass overrides it.
 */
using System.ComponentModel;
using System.Threading;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Application;
using Keysight.Ccl.Api.UI.Scpi;

namespace BriroDor.Measurements.Toi
{
    public class FrequencyStateAuto : StateFactoryBase
    {
        #region Data Members
        /// <summary>
        /// An action that holds no value; its callback is wired in the constructor.
        /// </summary>
        protected ImmediateAction _AutoTune;
        /// <summary>   
        /// LowerTone 
        /// </summary>
        protected IFrequencyParameter _LowerTone;
        /// <summary>   
        /// LowerTone 
        /// </summary>
        protected IBooleanParameter _LowerToneAuto;

        /// <summary>   
        /// UpperTone 
        /// </summary>
        protected IFrequencyParameter _UpperTone;
        /// <summary>   
        /// UpperTone 
        /// </summary>
        protected IBooleanParameter _UpperToneAuto;
        #endregion

        public FrequencyStateAuto(IDataDictionary state) : base("FrequencyStateAuto")
        {
            #region AutoTune
            _AutoTune = new ImmediateAction();
            // ThreadStart serves only as a parameterless delegate type here. Because it points at
            // the virtual AutoTune_Callback, the call dispatches to a subclass override if one
            // exists.
            _AutoTune.CallbackDelegate = new ThreadStart(AutoTune_Callback);
            DataDictionary.Add("m_autoTune", _AutoTune);

            SetScpiCommand(_AutoTune, "[:SENSe]:TOI:FREQuency:TUNE:IMMediate");
            SetScpiCommand(_AutoTune, "[:SENSe]:TOINtercept:FREQuency:TUNE:IMMediate");
            #endregion

            #region LowerTone
            _LowerTone = new FrequencyParameter();
            _LowerTone.Key = "Lower Tone";
            _LowerTone.DisplayName = "Lower Tone";
            _LowerTone.MinValue = 10;
            // The lower tone ranges from 10 Hz to 26.999999 GHz. Each limit sits just under the
            // upper tone's matching limit: 1 Hz below at the bottom (10 vs 11) and 1 kHz below at
            // the top (26999999000 vs 27000000000).
            _LowerTone.MaxValue = 26.999999e9;
            _LowerTone.DefaultValue = 13.25e9;
            _LowerTone.Value = _LowerTone.DefaultValue;
            _LowerTone.FormatString = "{0:A13}Hz";
            _LowerTone.Accuracy = AccuracyFactory.Complex(12, 0);
            // Both step sources read the "Center Frequency Step" entry of the state, so the tone
            // steps follow whatever step is stored under that key. The knob source passes an extra
            // 0.1 factor.
            _LowerTone.StepProvider = StepFactory.Param(state, "Center Frequency Step");
            _LowerTone.RpgProvider = StepFactory.Param(state, "Center Frequency Step", 0.1);

            _LowerToneAuto = new BooleanParameter();
            _LowerToneAuto.Key = "Lower Tone Auto";
            _LowerToneAuto.DefaultValue = true;
            _LowerToneAuto.Value = _LowerToneAuto.DefaultValue;

            SetScpiCommand(_LowerTone, "[:SENSe]:TOI:FREQuency:BASE:LOWer");
            SetScpiCommand(_LowerToneAuto, "[:SENSe]:TOI:FREQuency:BASE:LOWer:AUTO");

            SetScpiCommand(_LowerTone, "[:SENSe]:TOINtercept:FREQuency:BASE:LOWer");
            SetScpiCommand(_LowerToneAuto, "[:SENSe]:TOINtercept:FREQuency:BASE:LOWer:AUTO");
            #endregion

            #region UpperTone
            _UpperTone = new FrequencyParameter();
            _UpperTone.Key = "Upper Tone";
            _UpperTone.DisplayName = "Upper Tone";
            _UpperTone.MinValue = 11;
            _UpperTone.MaxValue = 27.0e9;
            // The defaults put the tones 10 MHz apart, at 13.25 GHz and 13.26 GHz, with the upper
            // tone above the lower one.
            _UpperTone.DefaultValue = 13.26e9;
            _UpperTone.Value = _UpperTone.DefaultValue;
            _UpperTone.FormatString = "{0:A13}Hz";
            _UpperTone.Accuracy = AccuracyFactory.Complex(12, 0);
            _UpperTone.StepProvider = StepFactory.Param(state, "Center Frequency Step");
            _UpperTone.RpgProvider = StepFactory.Param(state, "Center Frequency Step", 0.1);

            _UpperToneAuto = new BooleanParameter();
            _UpperToneAuto.Key = "Upper Tone Auto";
            _UpperToneAuto.DefaultValue = true;
            _UpperToneAuto.Value = _UpperToneAuto.DefaultValue;

            SetScpiCommand(_UpperTone, "[:SENSe]:TOI:FREQuency:BASE:UPPer");
            SetScpiCommand(_UpperToneAuto, "[:SENSe]:TOI:FREQuency:BASE:UPPer:AUTO");

            SetScpiCommand(_UpperTone, "[:SENSe]:TOINtercept:FREQuency:BASE:UPPer");
            SetScpiCommand(_UpperToneAuto, "[:SENSe]:TOINtercept:FREQuency:BASE:UPPer:AUTO");
            #endregion
        }

        #region Callbacks
        /// <summary>
        /// AutoTune callback
        /// </summary>
        protected virtual void AutoTune_Callback() { }
        #endregion
    }
}
