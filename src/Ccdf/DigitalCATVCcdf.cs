/*
 * Adapts the CCDF measurement for digital cable video and defines two dependency rules it uses.
 * The measurement class follows the digital video pattern: it uses a channel-plan serializer, 8
 * MHz defaults, common DVB state and three disabled trigger sources. Unlike its siblings, its
 * constructor takes measMode before measConfig and swaps them back for the base. One rule
 * recomputes center-frequency limits and the default center frequency from the input port and the
 * platform database. The other sets the information bandwidth from the selected radio standard.
 */
using System;
using System.Collections;
using BriroDor.Serialize;
using BriroDor.Measurements.Misc;
using BriroDor.Application;
using BriroDor.Types;
using BriroDor.SystemInternal;
using Xsa.Measurement.Core;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Ccdf
{
    public class DigitalCATVCcdf : CcdfMeasurement
    {
        private DigitalVideoChanelPlanSerializer _chanPlanSerializer;

        public DigitalCATVCcdf(IApplication app, MeasMode measMode, MeasConfig measConfig)
            : base(app, measConfig, measMode)
        {
            // The cast to the concrete dictionary type throws if DataDictionary is a different
            // implementation.
            _chanPlanSerializer = new DigitalVideoChanelPlanSerializer((Keysight.SA.Data.DataDictionary)DataDictionary, this.ParentApplication.ApplicationInfo.ScpiName);
            DataSerializers.Add(DataContainerType.DigitalVideo, _chanPlanSerializer);
        }

        protected override void InitializeDataObjects(StateFactoryManager factoryManager)
        {
            base.InitializeDataObjects(factoryManager);
            _centerFreqStep.DefaultValue = 8e6;
            _infoBw.DefaultValue = 8e6;
            // Value is set from the new default so the bandwidth starts at 8 MHz, before the
            // radio-standard rule can change it.
            _infoBw.Value = _infoBw.DefaultValue;

            factoryManager.Add(new DVBCommonStateFactory(DataDictionary), true);
        }

        protected override  void CreateTriggerParams(StateFactoryManager factoryManager)
        {
            TriggerParamFactory factory = new TriggerParamFactory(true, DataDictionary, ScpiName, MeasConfig.SupportBBIQ);
            // IF Periodic, Line and GPS PPS are marked unsupported before the factory is added.
            TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.IFPeriodic, false);
            TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.Line, false);
            TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.GPSPPS, false);
            factoryManager.Add(factory, true);
            _triggerParamEvents = new TriggerParamEvents(DataDictionary, EventsManager);
        }

        protected override void AddDependencyInfos()
        {
            base.AddDependencyInfos();
            // The center-frequency limit rule and the bandwidth rule are added after the base
            // rules and before the DVB and cable utilities.
            _dependencyResolver.Add(new DigitalVideoCcdfCFMinMaxDepInfo(DataDictionary));
            DependencyResolver.Add(new DigitalCATVCcdfInfoBWDepInfo(DataDictionary));
            DVBUtilities.AddDependencyInfo(this, _dependencyResolver, DataDictionary);
            DigitalCATVUtilities.AddDependencyInfo(_dependencyResolver, DataDictionary, this);
        }
    }

    public class DigitalVideoCcdfCFMinMaxDepInfo : ActiveCFMinMaxDepInfo
    {
        public DigitalVideoCcdfCFMinMaxDepInfo(BriroDor.InstInterfaces.IDataDictionary dic)
            : base(dic)
        {

        }
        /// <summary>
        /// Runs when the allowed center-frequency range changes; clipMin and clipMax become the new
        /// limits. The default center frequency starts from the platform's CFDefault. Platform
        /// database lookups unbox their values, so a missing key gives null and the cast throws.
        /// </summary>
        protected override void CurrentCFMinMaxChanged(double clipMin, double clipMax)
        {

            IFrequencyParameter paramCF = _dic.SafeGet<IFrequencyParameter>("Center Frequency");
            IEnumParameter paramInputPort = _dic.SafeGet<IEnumParameter>("Input Port");
            IEnumParameter paramRfInputPort = _dic.SafeGet<IEnumParameter>("RF Input Port");

            Hashtable platformDatabase = _dic.SafeGet<Hashtable>("PlatformDatabase");
            ActiveDatabase activeDB = _dic.SafeGet<ActiveDatabase>("ActiveDB");
            double defaultCF = (double)platformDatabase["CFDefault"];

            // update the default center frequency if the RF input port (5500 ONLY) port 1, use different default CF
            bool isInputPortRF = ((SignalInput)paramInputPort.Value).Equals(SignalInput.Rf) && ((RfInputPort)paramRfInputPort.Value).Equals(RfInputPort.RfInput1FixedMixer);
            // The 75 ohm flag can be true only when isInputPortRF is already true.
            bool isSupport75ohn = (bool)platformDatabase["RFInput2_75ohm_Available"] && isInputPortRF;
            bool isPresel = (bool)platformDatabase["RF Preselector Avail"] && isInputPortRF;

            if (isInputPortRF)
            {
                // 5500 set to 75ohn respond input port
                if (isSupport75ohn)
                {
                    defaultCF = (double)platformDatabase["RF2_75ohm_CFDefault"];
                }
                else
                {
                    // This only publishes the exception and does not throw; execution continues
                    // with CFDefault as the default.
                    MessageLogger.Instance.PublishException(new InvalidOperationException("The selected RF Input Port is not valid. Could not set center frequency."));
                }
                // if the current center frequency is larger than the max frequency, set it to the max/2
                if (paramCF.Value > clipMax)
                {
                    // Example: with clipMax 3e9 and a current center frequency of 4e9, the value
                    // becomes 1.5e9. This happens before the new limits are applied below.
                    paramCF.Value = clipMax / 2;
                }

            }
            // Limits are applied before the default is replaced, so defaultCF is set after paramCF
            // already holds the new range.
            FreqAdjUtilities.SafeSetMinMaxValue(paramCF, clipMin, clipMax);
            paramCF.DefaultValue = defaultCF;
        }
    }

    /// <summary>
    /// Keeps the information bandwidth in step with the cable radio standard. The base receives the
    /// bandwidth parameter as its target and DigitalCATVRadioStdDepInfo as the rule it depends on.
    /// </summary>
    public class DigitalCATVCcdfInfoBWDepInfo : global::Common.DR.DataObjDepInfo
    {
        private IEnumParameter _radioStd;
        private IFrequencyParameter _infoBW;

        public DigitalCATVCcdfInfoBWDepInfo(BriroDor.InstInterfaces.IDataDictionary data)
            : base(data.SafeGet<IFrequencyParameter>(NameStrings.InformationBw), data, new Type[] { typeof(DigitalCATVRadioStdDepInfo) })
        {
            _radioStd = data.SafeGet<IEnumParameter>("Radio Std");
            _infoBW = data.SafeGet<IFrequencyParameter>(NameStrings.InformationBw);
        }

        public override void Adjust()
        {
            // J83A gives 8 MHz; J83B and J83C give 6 MHz; any other standard leaves the bandwidth
            // as it was.
            switch ((DigitalCATVModeParamStateFactory.enumRadioStd)_radioStd.Value)
            {
                case DigitalCATVModeParamStateFactory.enumRadioStd.J83A:
                    _infoBW.Value = 8e6;
                    break;
                case DigitalCATVModeParamStateFactory.enumRadioStd.J83B:
                    _infoBW.Value = 6e6;
                    break;
                case DigitalCATVModeParamStateFactory.enumRadioStd.J83C:
                    _infoBW.Value = 6e6;
                    break;
            }
        }
    }
}
