/*
 * Channel power measurement for the DigitalCATV mode. The constructor registers a digital video
 * channel plan serializer as the OperationMode data serializer.
 * BindModeSetupDataObjectsForEachMode subscribes to "Radio Std" and "Demod Type". Their handlers
 * set integration bandwidth, RRC filter bandwidth and alpha, and sweep time auto. Each handler
 * works inside a single deferred dependency resolution. SetModeDependentDefaultValue writes a
 * fixed set of mode defaults. OnPresetted reruns both handlers, so values that depend on the
 * standard replace the preset defaults. Many overrides only forward to the base class.
 */
using System;
using BriroDor.Application;
using BriroDor.Graph.DrawEngine;
using Keysight.Ccl.Api.UI;
using BriroDor.Measurements;
using Keysight.SA.Data;
using BriroDor.Data;
using BriroDor.Dsp;
using BriroDor.Instrument.Shared;
using BriroDor.SystemInternal;
using BriroDor.InstInterfaces;
using BriroDor.MacUtilities;
using BriroDor.Serialize;

namespace BriroDor.Measurements.ChannelPower
{
    public class DigitalCATVChp : ChpMeasurement
    {
        private IEnumParameter m_demodType;
        private DigitalVideoChanelPlanSerializer m_ChanPlanSerializer = null;

        public DigitalCATVChp(IApplication parent, Xsa.Measurement.Core.IMeasConfig measConfig, MeasMode measMode)
            : base(parent, measConfig, measMode)
        {
            // DataDictionary is cast to the concrete DataDictionary type, and a dictionary of
            // another type throws InvalidCastException here.
            m_ChanPlanSerializer = new DigitalVideoChanelPlanSerializer((Keysight.SA.Data.DataDictionary)DataDictionary, ParentApplication.ApplicationInfo.ScpiName);
            DataSerializers.Add(DataContainerType.OperationMode, m_ChanPlanSerializer);
        }

        protected override void Initialize()
        {
            StateFactoryManager stateFactoryManager = new StateFactoryManager(DataDictionary, ScpiExtender);
            // The DVB common state factory is added before base.Initialize() runs, and the flag
            // true is passed as given.
            stateFactoryManager.Add(new DVBCommonStateFactory(DataDictionary), true);
            

            base.Initialize();
        }

        protected override void BindModeSetupDataObjectsForEachMode()
        {
            // m_radioStandard is an inherited field. Either lookup may give null, so each
            // subscription is guarded. The handlers also return early while either field is null.
            m_radioStandard = DataDictionary.SafeGet<IEnumParameter>("Radio Std");
            m_demodType = DataDictionary.SafeGet<IEnumParameter>("Demod Type");

            if (m_radioStandard != null)
            {
                m_radioStandard.ValueChanged += new EventHandler(RadioStandard_ValueChanged);
            }
            if (m_demodType != null)
            {
                m_demodType.ValueChanged += new EventHandler(DemodType_ValueChanged);
            }
        }

        protected override void ConnectWithScpiAndSaveRecallMarker()
        {
            base.ConnectWithScpiAndSaveRecallMarker();
        }

        protected override void MappingYAxisUnitParam()
        {
            base.MappingYAxisUnitParam();
        }

        protected override void SetModeDependentDefaultValue()
        {
            // Mode defaults are written straight into the shared dictionary.
            SetDefaultValues(DataDictionary);
        }

        private void SetDefaultValues(IDataDictionary dictionary)
        {
           // None of these lookups is null-checked, unlike the ones in
           // BindModeSetupDataObjectsForEachMode, so every key listed here has to exist.
           IIntParameter numOfsamples = dictionary.SafeGet<IIntParameter>("Average Number");
            // Each parameter gets DefaultValue first and then Value, so a preset and the current
            // state both start from the same number.
            numOfsamples.DefaultValue = 10;
            numOfsamples.Value = numOfsamples.DefaultValue;

            IFrequencyParameter integBW = dictionary.SafeGet<IFrequencyParameter>("Integ BW");
            integBW.DefaultValue = 8e6;
            integBW.Value = integBW.DefaultValue;

            IFrequencyParameter span = dictionary.SafeGet<IFrequencyParameter>("Span");
            span.DefaultValue = 1e7;
            span.Value = span.DefaultValue;

            IFrequencyParameter rBW = dictionary.SafeGet<IFrequencyParameter>("Resolution Band Width");
            // RBW is fixed at 3.9 kHz because RBW auto is set off just below. The VBW default of
            // 39 kHz is ten times that, but VBW auto stays on.
            rBW.DefaultValue = 3900.0;
            rBW.Value = rBW.DefaultValue;

            IBooleanParameter rBWAuto = dictionary.SafeGet<IBooleanParameter>("Resolution Bandwidth Auto");
            rBWAuto.DefaultValue = false;
            rBWAuto.Value = rBWAuto.DefaultValue;

            IFrequencyParameter VBW = dictionary.SafeGet<IFrequencyParameter>("Video Bandwidth");
            VBW.DefaultValue = 39000.0;
            VBW.Value = VBW.DefaultValue;

            IBooleanParameter vbwAuto = dictionary.SafeGet<IBooleanParameter>("Video Bandwidth Auto");
            vbwAuto.DefaultValue = true;
            vbwAuto.Value = vbwAuto.DefaultValue;

            IFrequencyParameter rrcFilterBW = dictionary.SafeGet<IFrequencyParameter>("RRC Filter BW");
            // The RRC defaults are 8 MHz and alpha 0.15 with the filter off. The radio standard
            // handler later overwrites bandwidth and alpha for each standard.
            rrcFilterBW.DefaultValue = 8e6;
            rrcFilterBW.Value = rrcFilterBW.DefaultValue;

            IDoubleParameter rrcFilterAlpha = dictionary.SafeGet<IDoubleParameter>("RRC Filter Alpha");
            rrcFilterAlpha.DefaultValue = 0.15;
            rrcFilterAlpha.Value = rrcFilterAlpha.DefaultValue;

            IBooleanParameter rrcFilterState = dictionary.SafeGet<IBooleanParameter>("RRC Filter State");
            rrcFilterState.DefaultValue = false;
            rrcFilterState.Value = rrcFilterState.DefaultValue;

            IIntParameter sweepPoints = dictionary.SafeGet<IIntParameter>("Sweep Points");
            // 2001 sweep points by default.
            sweepPoints.DefaultValue = 2001;
            sweepPoints.Value = sweepPoints.DefaultValue;

            IBooleanParameter detectorAuto = dictionary.SafeGet<IBooleanParameter>("Detector Auto");
            detectorAuto.DefaultValue = false;
            detectorAuto.Value = detectorAuto.DefaultValue;
        }

        protected override void InitDependencyResolver()
        {
            // The measurement's own dependency infos are added before
            // base.InitDependencyResolver(), so they precede whatever the base registers.
            _dependencyResolver.Add(new DigitalVideoChpCurrentCFMinMaxDepInfo(DataDictionary));
            DVBUtilities.AddDependencyInfo(this, _dependencyResolver, DataDictionary);
            DigitalCATVUtilities.AddDependencyInfo(_dependencyResolver, DataDictionary, this);
            base.InitDependencyResolver();
        }
        /// <summary>
        /// Defining the process of results
        /// </summary>
        protected override void OnProcessResults()
        {
            base.OnProcessResults();
        }

        /// <summary>
        /// Empty override, so the base version of this step is skipped for this measurement.
        /// </summary>
        protected override void DoProcessResultsForVideoApps()
        {
            //do nothing
        }

        protected override void OnPresetted(object sender, EventArgs e)
        {          
            // Base preset runs first, then both handlers reapply values for the current standard
            // and demod type. Radio standard runs before demod type, and for J83B both of them
            // write the same values.
            base.OnPresetted(sender, e);

            RadioStandard_ValueChanged(this, EventArgs.Empty);
            DemodType_ValueChanged(this, EventArgs.Empty);
        }

        protected override void OnPresetting(object sender, EventArgs e)
        {
            base.OnPresetting(sender, e);
        }

        public override void PrepareResources()
        {
            base.PrepareResources();
            // The parameter is optional, so Contains is checked before SafeGet.
            if (this.DataDictionary.Contains("UnitConversionForYAxisUnit"))
            {
                IAmplitudeParameter yAxisRelativeParam = DataDictionary.SafeGet<IAmplitudeParameter>("UnitConversionForYAxisUnit");
                // The format string is rebuilt from the parameter's current AmplitudeUnit with
                // four A-format digits, so it follows unit changes made before this call.
                yAxisRelativeParam.FormatString = "{0:A4}" + yAxisRelativeParam.AmplitudeUnit;
            }
        }

        public override void RadioStandard_ValueChanged(object sender, EventArgs e)
        {
            if ((MeasMode)m_measMode.Value != MeasMode.DigitalCATV) //only for the mode control
                return;

            // Guards the casts below; if either parameter was missing at bind time nothing is
            // changed.
            if (m_radioStandard == null || m_demodType == null)
                return;

            // This is true only when no deferral is already active. In that case this handler
            // starts a batch and resolves it at the end. If an outer caller has already deferred,
            // resolving is left to that caller.
            bool exitDependencyResolve = !_dependencyResolver.IsDeferResolve; 
            if (exitDependencyResolve) _dependencyResolver.DeferResolve();
            
            // A standard that matches no case changes no value, but the batch opened above is
            // still resolved.
            switch ((DigitalCATVModeParamStateFactory.enumRadioStd)m_radioStandard.Value)
            {
                // J83A uses an 8 MHz integration bandwidth with a 6.9 MHz RRC filter and alpha
                // 0.15.
                case DigitalCATVModeParamStateFactory.enumRadioStd.J83A:
                    m_IntegBW.Value = 8e6;
                    m_RRCFilterBW.Value = 6.9e6;
                    m_RRCFilterAlpha.Value = 0.15;
                    m_SweepTimeAutoMan.Value = true;
                    break;
                case DigitalCATVModeParamStateFactory.enumRadioStd.J83B:
                    m_IntegBW.Value = 6e6;
                    // J83B values depend on the demod type: QAM64 gives 5.056941 MHz and alpha
                    // 0.18, and QAM256 gives 5.360537 MHz and alpha 0.12. For any other demod type
                    // the RRC values keep what they held before, while the 6 MHz integration
                    // bandwidth and sweep time auto are still set.
                    if ((DigitalCATVModeParamStateFactory.enumDemodType)m_demodType.Value == DigitalCATVModeParamStateFactory.enumDemodType.QAM64)
                    {
                        m_RRCFilterBW.Value = 5.056941e6;
                        m_RRCFilterAlpha.Value = 0.18;
                    }
                    else if ((DigitalCATVModeParamStateFactory.enumDemodType)m_demodType.Value == DigitalCATVModeParamStateFactory.enumDemodType.QAM256)
                    {
                        m_RRCFilterBW.Value = 5.360537e6;
                        m_RRCFilterAlpha.Value = 0.12;
                    }
                    m_SweepTimeAutoMan.Value = true;
                    break;
                // J83C uses a 6 MHz integration bandwidth with a 5.274 MHz RRC filter and alpha
                // 0.13.
                case DigitalCATVModeParamStateFactory.enumRadioStd.J83C:
                    m_IntegBW.Value = 6e6;
                    m_RRCFilterBW.Value = 5.274e6;
                    m_RRCFilterAlpha.Value = 0.13;
                    m_SweepTimeAutoMan.Value = true;
                    break;
            }

            if (exitDependencyResolve) _dependencyResolver.Resolve();
        }

        /// <summary>
        /// Only J83B depends on demod type, so for every other standard this handler changes
        /// nothing. Its J83B branch repeats the one in RadioStandard_ValueChanged, and the two must
        /// hold the same numbers so the result does not depend on which parameter changed last.
        /// </summary>
        private void DemodType_ValueChanged(object sender, EventArgs e)
        {
            if ((MeasMode)m_measMode.Value != MeasMode.DigitalCATV) //only for the mode control
                return;

            if (m_radioStandard == null || m_demodType == null)
                return;

            // Uses the same deferral rule as the radio standard handler: resolve only if this call
            // started the batch.
            bool exitDependencyResolve = !_dependencyResolver.IsDeferResolve; 
            if (exitDependencyResolve) _dependencyResolver.DeferResolve();

            switch ((DigitalCATVModeParamStateFactory.enumRadioStd)m_radioStandard.Value)
            {
                case DigitalCATVModeParamStateFactory.enumRadioStd.J83B:
                    m_IntegBW.Value = 6e6;
                    if ((DigitalCATVModeParamStateFactory.enumDemodType)m_demodType.Value == DigitalCATVModeParamStateFactory.enumDemodType.QAM64)
                    {
                        m_RRCFilterBW.Value = 5.056941e6;
                        m_RRCFilterAlpha.Value = 0.18;
                    }
                    else if ((DigitalCATVModeParamStateFactory.enumDemodType)m_demodType.Value == DigitalCATVModeParamStateFactory.enumDemodType.QAM256)
                    {
                        m_RRCFilterBW.Value = 5.360537e6;
                        m_RRCFilterAlpha.Value = 0.12;
                    }
                    m_SweepTimeAutoMan.Value = true;
                    break;
            }
            if (exitDependencyResolve) _dependencyResolver.Resolve();
        }

        protected override ListValue UpdateMeasReadFetchData(int index)
        {
            return base.UpdateMeasReadFetchData(index);
        }         
    }   
}
