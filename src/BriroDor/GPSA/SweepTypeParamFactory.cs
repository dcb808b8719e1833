/*
 * Creates the sweep-type and FFT parameters, giving each one its key and default value. It limits
 * the FFT width to a list of allowed widths read from the platform database. Unless told not to,
 * it binds each user-facing parameter to a SCPI command and query. The platform database is read
 * first because the FFT width range and its stepping come from its "FftWidths" entry. ConnectScpi
 * runs last, once every parameter it binds exists. The hardware sweep type and the settings-alert
 * flag get no SCPI binding.
 */
using BriroDor.Application;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using BriroDor.Measurements;
using Keysight.SA.AppCommon;

namespace BriroDor.GPSA
{
    internal class SweepTypeParamFactory : StateFactoryBase
    {
        private IBooleanParameter _sweepTypeMode;
        private SweepTypeUIEnumParam _sweepTypeUI;
        private SweepTypeHWEnumParam _sweepTypeHW;
        private SweepTypeAutoRuleEnumParam _sweepTypeRule;
        private IBooleanParameter _sweepTypeRuleAuto;
        private IIntParameter _fftsPerSpan;
        private IFrequencyParameter _fftWidth;
        private IBooleanParameter _fftWidthAuto;
        private IBooleanParameter _settingsAlertSet;
        private Hashtable _platform;

        public SweepTypeParamFactory(IDataDictionary state, bool allScpi = true) :
            base("SweepTypeGroup")
        {
            _platform = state.SafeGet<Hashtable>("PlatformDatabase");
            _sweepTypeUI = new SweepTypeUIEnumParam
            {
                Key = "SweepTypeUI",
                DefaultValue = SweepTypeUI.FFT
            };

            _sweepTypeHW = new SweepTypeHWEnumParam
            {
                Key = "Sweep Type",
                DefaultValue = BriroDor.Types.AcquisitionTech.Fft
            };

            _sweepTypeMode = new BooleanParameter()
            {
                Key = "SweepTypeMode",
                DefaultValue = true
            };

            _sweepTypeRule = new SweepTypeAutoRuleEnumParam
            {
                Key = "SweepTypeRule",
                DefaultValue = SwpTypeAutoRule.FFTRule
            };

            _sweepTypeRuleAuto = new BooleanParameter
            {
                Key = "SweepTypeRuleAuto",
                DefaultValue = true
            };

            _fftWidth = new FrequencyParameter()
            {
                Key = "FftWidth",
                DefaultValue = 411900, 
            };
            
            // Minimum and maximum come from the first and last entries, so the list is expected in
            // ascending order; an empty list throws at the index, and a missing entry leaves a
            // null list that fails there too.
            List<double> fftWidthList = (List<double>)_platform["FftWidths"];
            _fftWidth.MinValue = fftWidthList[0];
            _fftWidth.MaxValue = fftWidthList.Last();
            // The one provider built over the width list is set as both entry quantizer and step
            // provider, so entered values and stepping share that same sequence.
            ExplicitSequenceNH nh = new ExplicitSequenceNH(fftWidthList.ToArray());
            ExplicitSequenceProviderNH provider = new ExplicitSequenceProviderNH(nh);
            _fftWidth.EntryQuantizer = provider;
            _fftWidth.StepProvider = provider;
            _fftWidth.AllowReentrantCalls = true;

            _fftWidthAuto = new BooleanParameter()
            {
                Key = "FftWidthAuto",
                DefaultValue = true
            };

            _fftsPerSpan = new IntParameter
            {
                Key = "FftPerSpan",
                DisplayName = "FFTs/Span",
                DefaultValue = 1,
                MinValue = 1,
                MaxValue = 400000,
                AllowReentrantCalls = true
            };
            // This flag is excluded from save and recall and gets no SCPI binding below.
            _settingsAlertSet = new BooleanParameter
            {
                Key = "SettingsAlertSet",
                SaveRecallType = StateSaveRecall.NeverSaveOrRecall,
                DefaultValue = false
            };

            // When allScpi is false, none of these parameters is bound to SCPI.
            if (allScpi)
            {
                ConnectScpi();
            }
        }

        /// <summary>
        /// Each parameter gets the same SCPI path for setting and querying; in SCPI notation,
        /// bracketed parts such as [:SENSe] are optional keywords.
        /// </summary>
        private void ConnectScpi()
        {
            var extender = _scpiExtender;

            // SWEep:TYPE sets the UI sweep type; the hardware sweep type is never bound to SCPI.
            extender.SetScpiCommand(_sweepTypeUI, "[:SENSe]:SWEep:TYPE");
            extender.SetScpiQuery(_sweepTypeUI, "[:SENSe]:SWEep:TYPE");

            extender.SetScpiCommand(_sweepTypeMode, "[:SENSe]:SWEep:TYPE:AUTO");
            extender.SetScpiQuery(_sweepTypeMode, "[:SENSe]:SWEep:TYPE:AUTO");

            extender.SetScpiCommand(_sweepTypeRule, "[:SENSe]:SWEep:TYPE:AUTO:RULes");
            extender.SetScpiQuery(_sweepTypeRule, "[:SENSe]:SWEep:TYPE:AUTO:RULes");

            extender.SetScpiCommand(_sweepTypeRuleAuto, "[:SENSe]:SWEep:TYPE:AUTO:RULes:AUTO[:STATe]");
            extender.SetScpiQuery(_sweepTypeRuleAuto, "[:SENSe]:SWEep:TYPE:AUTO:RULes:AUTO[:STATe]");

            extender.SetScpiCommand(_fftWidth, "[:SENSe]:SWEep:FFT:WIDTh");
            extender.SetScpiQuery(_fftWidth, "[:SENSe]:SWEep:FFT:WIDTh");

            extender.SetScpiCommand(_fftWidthAuto, "[:SENSe]:SWEep:FFT:WIDTh:AUTO");
            extender.SetScpiQuery(_fftWidthAuto, "[:SENSe]:SWEep:FFT:WIDTh:AUTO");

            // The FFTs-per-span count is reached through the FFT span ratio command, within its 1
            // to 400000 range.
            extender.SetScpiCommand(_fftsPerSpan, "[:SENSe]:SWEep:FFT:SPAN:RATio");
            extender.SetScpiQuery(_fftsPerSpan, "[:SENSe]:SWEep:FFT:SPAN:RATio");
        }
    }
}
