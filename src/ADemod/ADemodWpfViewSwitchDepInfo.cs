/*
 * Reacts to a change of the "View" selection. Choosing the Attack Time view saves and overrides
 * three FM settings, and choosing another view puts them back. Each setting uses two extra
 * parameters: a register holding the value to restore, and a changed flag that records whether
 * this class overrode the setting. Nothing happens unless the AFP option is licensed, and each
 * Configure method acts only when the measurement's ScpiName is "FM". All the writes happen
 * between DeferResolve and Resolve on the dependency resolver.
 */
using System.Timers;
using BriroDor.InstInterfaces;
using BriroDor.Application;
using BriroDor.Dsp;
using BriroDor.GPSA;
using BriroDor.Types;
using BriroDor.InternalSource;
using Keysight.Ccl.Api;
using Keysight.SA.Data;
using System.Diagnostics.Eventing.Reader;

namespace BriroDor.Measurements.ADemod
{
    // This class is intended as a run-time interface to the dependencies as defined in the .depinfo file.
    // It should live only as long as the measurement is active.
    internal class ADemodWpfViewSwitchDepInfo : WpfSimpleViewSwitchDepInfo
    {
        // Members
        private IMeasurement _theMeas;
        private IEnumParameter _selectedView;

        // Constructor
        public ADemodWpfViewSwitchDepInfo(IDataDictionary data, IMeasurement meas, string[] superiors) : base(data, superiors)
        {
            _theMeas = meas;
            _selectedView = data.SafeGet<IEnumParameter>("View");
        }
        // If there is an overload for FirstChange() in the base class,
        //   you can call it at any time by calling base.FirstChange()
        public override void FirstChange()
        {
            base.FirstChange();

            // The writes below are bracketed by DeferResolve and the Resolve call at the end of
            // this method.
            _dependencyResolver.DeferResolve();

            if (LicenseUtils.IsOptionAFPLicensed)
            {
                // Views not listed leave all three settings as they are.
                switch ((ADemodViews)_selectedView.Value)
                {
                    // ADemod:Attack Time Display We need both continuous mode to be turned OFF and trigger source to be something other than Free Run
                    // And we need each turned back on once the views in other windows to return
                    case ADemodViews.Quad:
                    case ADemodViews.RfSpectrum:
                    case ADemodViews.Demod:
                    case ADemodViews.AfSpectrum:
                        ConfigureContinueState(false);
                        ConfigureTriggers(false);
                        ConfigureAverageState(false);
                        break;
                    case ADemodViews.AttackTime:
                        ConfigureContinueState(true);
                        ConfigureTriggers(true);
                        ConfigureAverageState(true);
                        break;
                }
            }

            _dependencyResolver.Resolve();
        }
        /// <summary>
        /// Entering Attack Time with Free Run stores Free Run in the register, switches the source
        /// to External1 and raises the flag. Leaving with the flag up writes Free Run back and
        /// lowers the flag. Leaving without the flag records the current source in the register,
        /// and any source other than Free Run is left alone on entry.
        /// </summary>
        private void ConfigureTriggers(bool isAttackView)
        {
            if (_theMeas.ScpiName != "FM")
            {
                return;
            }
            var tSource = _data.SafeGet<IEnumParameter>("TriggerSource");
            var reg = _data.SafeGet<IEnumParameter>("TriggerSourceRegister");
            var changed = _data.SafeGet<IBooleanParameter>("TirggerSourceChanged");
            if (isAttackView)
            {
                if ((TriggerSource)tSource.Value == TriggerSource.FreeRun)
                {
                    reg.Value = tSource.Value;
                    tSource.Value = TriggerSource.External1;
                    changed.Value = true;
                }
            }
            else
            {
                if (changed.Value)
                {
                    tSource.Value = reg.Value;
                    changed.Value = false;
                }
                else
                {
                    reg.Value = tSource.Value;
                }
            }
        }
        private void ConfigureAverageState(bool isAttackView)
        {
            if (_theMeas.ScpiName != "FM")
            {
                return;
            }
            var avgState = _data.SafeGet<IBooleanParameter>("Average State");
            var reg = _data.SafeGet<IBooleanParameter>("AverageStateReg");
            var changed = _data.SafeGet<IBooleanParameter>("AverageStateChanged");
            if (isAttackView)
            {
                // Averaging is stored and switched off only if it was on, so leaving the view
                // restores it only in that case.
                if (avgState.Value == true)
                {
                    reg.Value = avgState.Value;
                    avgState.Value = false;
                    changed.Value = true;
                }
            }
            else
            {
                if (changed.Value)
                {
                    avgState.Value = reg.Value;
                    changed.Value = false;
                }
                else
                {
                    reg.Value = avgState.Value;
                }
            }
        }
        private void ConfigureContinueState(bool isAttackView)
        {
            if (_theMeas.ScpiName != "FM")
            {
                return;
            }
            var contState = _data.SafeGet<IBooleanParameter>("Continuous Mode");
            var reg = _data.SafeGet<IBooleanParameter>("ContinuousModeReg");
            var changed = _data.SafeGet<IBooleanParameter>("ContinuousModeChanged");
            if (isAttackView)
            {
                // Follows the same pattern as the average state: continuous mode is turned off for
                // Attack Time, and its earlier value comes back on leaving.
                if (contState.Value == true)
                {
                    reg.Value = contState.Value;
                    contState.Value = false;
                    changed.Value = true;
                }
            }
            else
            {
                if (changed.Value)
                {
                    contState.Value = reg.Value;
                    changed.Value = false;
                }
                else
                {
                    reg.Value = contState.Value;
                }
            }
        }
    }
}
