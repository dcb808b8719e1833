/*
 * Keeps the three gate method choices (FFT, swept, bucketed swept) consistent with the gate
 * control, gate state and sweep type settings. Adjust reads those parameters and enables or
 * disables each choice on the GateMethod enum. It attaches a message to each choice it disables
 * and moves the GateMethod default to a choice that stays enabled. It never writes the GateMethod
 * value itself; it changes only which members are available and what the default is.
 */
using System;
using BriroDor.Application;
using Common.DR;
using BriroDor.Application.ResourceCatalog.files;
using BriroDor.Application.ResourceCatalog.files.Common;
using BriroDor.Data;
using BriroDor.InstInterfaces;
using BriroDor.Measurements;
using BriroDor.Types;
using BriroDor.Utils;
using Keysight.SA.Data;
using Agilent.Physics;

namespace BriroDor.GPSA.Deps
{
    public class GateMethodDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Dependency types for gate state, both sweep type settings and gate control, matching the
        /// four parameters Adjust reads besides GateMethod; passed to the base constructor with the
        /// GateMethod parameter.
        /// </summary>
        static Type[] _sups = new Type[]{typeof (GateStateDepInfo),
                                         typeof (SweepTypeUIDepInfo),
                                         typeof (SweepTypeModeDepInfo),
                                         typeof (GateControlDepInfo)};
        private IBooleanParameter _gateState;
        private IEnumParameter _gateMethod;
        private SweepTypeUIEnumParam _sweepType;
        private IBooleanParameter _sweepAuto;
        private IEnumParameter _gateControl;

        public GateMethodDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IParameter>("GateMethod"), _sups)
        {
            _gateState = dict.SafeGet<IBooleanParameter>("GateState");
            _gateMethod = dict.SafeGet<IEnumParameter>("GateMethod");
            // The concrete cast gives a Value typed as SweepTypeUI, which Adjust compares with
            // SweepTypeUI.FFT without a cast.
            _sweepType = (SweepTypeUIEnumParam)dict["SweepTypeUI"];
            _sweepAuto = dict.SafeGet<IBooleanParameter>("SweepTypeMode");
            _gateControl = dict.SafeGet<IEnumParameter>("GateControl");
        }

        public override void Adjust()
        {
            // Setting Enabled and DisabledErrorMessage on these member infos changes which
            // GateMethod choices are offered and what each disabled choice reports.
            EnumMemberInfo mi0 = _gateMethod.GetEnumMemberInfo(GateMethod.Fft);
            EnumMemberInfo mi1 = _gateMethod.GetEnumMemberInfo(GateMethod.Swept);
            EnumMemberInfo mi2 = _gateMethod.GetEnumMemberInfo(GateMethod.BucketsSwept);
            GateControl setting = (GateControl)_gateControl.Value;
            // External gate control overrides every other rule, whatever the gate state or sweep
            // type: bucketed swept is blocked with the external gate message, FFT and swept stay
            // available, and FFT becomes the default.
            if (setting == GateControl.External)
            {
                mi2.Enabled = false;
                mi0.Enabled = true;
                mi1.Enabled = true;
                SetDefaultValue(GateMethod.Fft);
                mi2.DisabledErrorMessage = ApplicationResourceHelper.GetEnglishMessage(CommonResources.ExternalGateOnButtonTooltip);
                return;
            }

            bool gateIsOn = _gateState.Value;
            if (gateIsOn)
            {
                var sweepTypeUi = _sweepType.Value;
                // sweepAuto is true when the SweepTypeMode flag is false, so both lock cases below
                // apply only in that state; with the flag true the code falls through to the
                // availability check.
                bool sweepAuto = !_sweepAuto.Value;

                // Example: gate on, SweepTypeUI FFT and SweepTypeMode false give bucketedLock, so
                // only bucketed swept stays enabled and becomes the default; the same state with a
                // non-FFT sweep type gives fftLock, which leaves FFT and swept enabled with FFT as
                // the default.
                bool bucketedLock = sweepTypeUi == SweepTypeUI.FFT && sweepAuto;
                bool fftLock = sweepTypeUi != SweepTypeUI.FFT && sweepAuto;

                if (bucketedLock)
                {
                    mi2.Enabled = true;
                    SetDefaultValue(GateMethod.BucketsSwept);
                    mi0.Enabled = false;
                    mi0.DisabledErrorMessage =
                        ApplicationResourceHelper.GetEnglishMessage(
                            CommonResources.FFTChangeSweepModeFirst);
                    mi1.Enabled = false;
                    mi1.DisabledErrorMessage =
                        ApplicationResourceHelper.GetEnglishMessage(
                            CommonResources.SweptChangeSweepModeFirst);
                }
                else if (fftLock)
                {
                    mi1.Enabled = true;
                    mi0.Enabled = true;
                    SetDefaultValue(GateMethod.Fft);
                    mi2.Enabled = false;
                    mi2.DisabledErrorMessage =
                        ApplicationResourceHelper.GetEnglishMessage(
                            CommonResources.UnblankedSpectrumGateRequiresSweptSweepTime);
                }
                else
                {
                    // With the flag true, the result depends only on stepped bucket availability:
                    // if it is available, only bucketed swept is offered; otherwise all three
                    // choices are enabled and FFT is the default. The gate-off branch below
                    // applies the same rule.
                    if (IoUtils.IsSteppedBucketsAvailable)
                    {
                        mi1.Enabled = false;
                        mi0.Enabled = false;
                        mi2.Enabled = true;
                        SetDefaultValue(GateMethod.BucketsSwept);
                        mi1.DisabledErrorMessage =
                            ApplicationResourceHelper.GetEnglishMessage(
                                CommonResources.SweptChangeSweepModeFirst);
                        mi0.DisabledErrorMessage =
                            ApplicationResourceHelper.GetEnglishMessage(
                                CommonResources.FFTChangeSweepModeFirst);

                    }
                    else
                    {
                        mi1.Enabled = true;
                        mi0.Enabled = true;
                        mi2.Enabled = true;
                        SetDefaultValue(GateMethod.Fft);
                    }
                }
            }
            else
            {
                if (IoUtils.IsSteppedBucketsAvailable)
                {
                    mi1.Enabled = false;
                    mi0.Enabled = false;
                    mi2.Enabled = true;
                    SetDefaultValue(GateMethod.BucketsSwept);
                    mi1.DisabledErrorMessage =
                        ApplicationResourceHelper.GetEnglishMessage(
                            CommonResources.SweptChangeSweepModeFirst);
                    mi0.DisabledErrorMessage =
                        ApplicationResourceHelper.GetEnglishMessage(
                            CommonResources.FFTChangeSweepModeFirst);

                }
                else
                {
                    mi1.Enabled = true;
                    mi0.Enabled = true;
                    mi2.Enabled = true;
                    SetDefaultValue(GateMethod.Fft);
                }
            }
        }

        /// <summary>
        /// Writes the default only when it differs, so repeated Adjust calls with unchanged inputs
        /// leave DefaultValue untouched.
        /// </summary>
        private void SetDefaultValue(GateMethod newDefault)
        {
            if (newDefault != (GateMethod)_gateMethod.DefaultValue)
            {
                _gateMethod.DefaultValue = newDefault;
            }
        }
    }
}
