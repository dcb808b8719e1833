/*
 * Reacts to a change of the View parameter by saving and restoring FM settings around the
 * AttackTime view. With the AFP option licensed, entering AttackTime turns off continuous mode and
 * averaging and moves an Immediate trigger to IF. The old values go into matching Reg parameters
 * and Changed flags are set. Entering any other listed view restores saved values when a flag is
 * set, or otherwise copies the current values into Reg. Each helper acts only when the
 * measurement's SCPI name is FM, and all the work sits between DeferResolve and Resolve.
 */
using BriroDor.Instrument.Shared;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ADemod
{
    public class ViewSwitchDepInfo : global::Common.DR.DataObjDepInfo
    {
        // Measurement
        private BriroDor.Application.IMeasurement _theMeas;
        private IEnumParameter _selectedView;

        /// <summary>
        /// Owned by View with no superiors passed; FirstChange does all the work.
        /// </summary>
        public ViewSwitchDepInfo(IDataDictionary dict, BriroDor.Application.IMeasurement meas)
            : base(dict.SafeGet<IParameter>("View"), dict)
        {
            _theMeas = meas;
            _selectedView = dict.SafeGet<IEnumParameter>("View");
        }

        public override void FirstChange()
        {
            // First set the restart list, this resolve changes the restart lists only.
            _dependencyResolver.DeferResolve();

            // Without the license no setting is touched, but Resolve is still called.
            bool isAdrmLicensed = LicenseUtils.IsOptionAFPLicensed;

            if (isAdrmLicensed)
            {
                // Quad, RfSpectrum, Demod and AfSpectrum all take the same restore path; a view
                // value not listed here leaves every setting as it is.
                switch ((ADemodViews)_selectedView.Value)
                {
                    case ADemodViews.Quad:
                        ConfigureContinueState(false);
                        ConfigureTriggers(false);
                        ConfigureAverageState(false);
                        break;

                    case ADemodViews.RfSpectrum:
                        ConfigureContinueState(false);
                        ConfigureTriggers(false);
                        ConfigureAverageState(false);
                        break;

                    case ADemodViews.Demod:
                        ConfigureContinueState(false);
                        ConfigureTriggers(false);
                        ConfigureAverageState(false);
                        break;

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
        /// On entering AttackTime, only an Immediate source is swapped to IF; any other source is
        /// left alone and the changed flag keeps its value. On leaving, the saved source is
        /// restored if the flag is set; otherwise the current source is copied into the register.
        /// </summary>
        private void ConfigureTriggers(bool isAttackView)
        {
            if (_theMeas.ScpiName == "FM")
            {
                IEnumParameter trigSource = _data.SafeGet<IEnumParameter>("TriggerSource");
                IEnumParameter trigReg = _data.SafeGet<IEnumParameter>("TriggerSourceRegister");
                IBooleanParameter trigSourceChanged = _data.SafeGet<IBooleanParameter>("TirggerSourceChanged");

                if (isAttackView)
                {
                    if ((BriroDor.Types.TriggerSource)trigSource.Value == BriroDor.Types.TriggerSource.Immediate)
                    {
                        trigReg.Value = trigSource.Value;
                        trigSource.Value = BriroDor.Types.TriggerSource.IF;
                        trigSourceChanged.Value = true;
                    }
                }
                else
                {
                    if (trigSourceChanged.Value)
                    {
                        trigSource.Value = trigReg.Value;
                        trigSourceChanged.Value = false;
                    }
                    else
                    {
                        trigReg.Value = trigSource.Value;
                    }
                }
            }
        }

        /// <summary>
        /// Averaging follows the same save, force-off and restore pattern as the trigger, keyed on
        /// Average State being on rather than on a particular value.
        /// </summary>
        private void ConfigureAverageState(bool isAttackView)
        {
            if (_theMeas.ScpiName == "FM")
            {
                IBooleanParameter avergaeState = _data.SafeGet<IBooleanParameter>("Average State");
                IBooleanParameter avergaeReg = _data.SafeGet<IBooleanParameter>("AverageStateReg");
                IBooleanParameter avergaeStateChanged = _data.SafeGet<IBooleanParameter>("AverageStateChanged");

                if (isAttackView)
                {
                    if (avergaeState.Value)
                    {
                        avergaeReg.Value = avergaeState.Value;
                        avergaeState.Value = false;
                        avergaeStateChanged.Value = true;
                    }
                }
                else
                {
                    if (avergaeStateChanged.Value)
                    {
                        avergaeState.Value = avergaeReg.Value;
                        avergaeStateChanged.Value = false;
                    }
                    else
                    {
                        avergaeReg.Value = avergaeState.Value;
                    }
                }
            }
        }

        /// <summary>
        /// Example: with Continuous Mode on, switching to AttackTime gives ContinuousModeReg true,
        /// Continuous Mode false and ContinuousModeChanged true. Switching on to Demod restores
        /// Continuous Mode to true and clears the flag. If it was already off, nothing is saved,
        /// and the later switch just copies off into the register.
        /// </summary>
        private void ConfigureContinueState(bool isAttackView)
        {
            if (_theMeas.ScpiName == "FM")
            {
                IBooleanParameter continuousMode = _data.SafeGet<IBooleanParameter>("Continuous Mode");
                IBooleanParameter continuousModeReg = _data.SafeGet<IBooleanParameter>("ContinuousModeReg");
                IBooleanParameter continuousModeChanged = _data.SafeGet<IBooleanParameter>("ContinuousModeChanged");

                if (isAttackView)
                {
                    if (continuousMode.Value)
                    {
                        continuousModeReg.Value = continuousMode.Value;
                        continuousMode.Value = false;
                        continuousModeChanged.Value = true;
                    }
                }
                else
                {
                    if (continuousModeChanged.Value)
                    {
                        continuousMode.Value = continuousModeReg.Value;
                        continuousModeChanged.Value = false;
                    }
                    else
                    {
                        continuousModeReg.Value = continuousMode.Value;
                    }
                }
            }
        }
    }
}
