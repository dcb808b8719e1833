/*
 * Configures a spectrum emission mask measurement for Digital CATV mode and keeps its preset
 * offset and limit values in step with the radio standard and demodulation type. Setup binds the
 * Radio Std and Demod Type enum parameters and subscribes to their changes. Each handler returns
 * unless the mode is DigitalCATV. It then picks the J83A, J83B 64QAM, J83B 256QAM or J83C preset
 * table and applies it inside a deferred dependency resolution. After a preset, both handlers
 * rerun so the table for the current selections is written again. The constructor, state factory
 * and 8 MHz step mirror CMMBSem; J83A is the default table, and a Digital Video center-frequency
 * rule is added.
 */
using System.Collections;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.PlatformDatabase;
using BriroDor.Serialize;
using Keysight.SA.Data;
using System;
using BriroDor.Types;
using Common.DR;
using Common;

namespace BriroDor.Measurements.Sem
{
    public class DigitalCATVSem : SemMeasurement
    {
        private IEnumParameter m_radioStd;
        private IEnumParameter m_demodType;

        private DigitalVideoChanelPlanSerializer m_ChanPlanSerializer;

        public DigitalCATVSem(BriroDor.Application.IApplication app, Xsa.Measurement.Core.IMeasConfig measConfig, MeasMode measMode)
            : base(app, measConfig, measMode, 6)
        {
            m_ChanPlanSerializer = new DigitalVideoChanelPlanSerializer(DataDictionary, ParentApplication.ApplicationInfo.ScpiName);
            DataSerializers.Add((DataContainerType)MAX_ACQUISITION_TRACE_POINTS, m_ChanPlanSerializer);
        }
        protected override void ConstructMeasResult()
        {
            // Keeps the base result construction, unlike CMMBSem, which replaces it with its own
            // key list.
            base.ConstructMeasResult();
        }
        public override void PrepareResources()
        {
            base.PrepareResources();
        }

        public override void ReleaseResources()
        {
            base.ReleaseResources();
        }

        protected override void CreateMeasGlobalDataObjects(BriroDor.Application.StateFactoryManager stateFactoryManager)
        {
            base.CreateMeasGlobalDataObjects(stateFactoryManager);

            stateFactoryManager.Add(new DVBCommonStateFactory(DataDictionary), true);
        }

        protected override void CreateMeasLocalDataObjects()
        {
            base.CreateMeasLocalDataObjects();
            m_centerFrequencyStep.DefaultValue = 8E6;
        }

        protected override void Initialize()
        {
            base.Initialize();
        }

        protected override void BindModeSetupDataObjectsForEachMode()
        {
            // Unlike the Vma and ZigBee measurements, this class attaches its handlers here at
            // bind time, not in PrepareResources. Each handler is attached only if SafeGet found
            // its parameter.
            m_radioStd = DataDictionary.SafeGet<IEnumParameter>("Radio Std");
            if (m_radioStd != null)
            {
            m_radioStd.ValueChanged += RadioStandard_ValueChanged;
            }
            m_demodType = DataDictionary.SafeGet<IEnumParameter>("Demod Type");
            if (m_demodType != null)
            {
            m_demodType.ValueChanged += DemodType_ValueChanged;
        }
        }

        protected override void AddDependencyInfos()
        {
            base.AddDependencyInfos();
            // The Digital Video center-frequency rule is added right after the base rules, ahead
            // of the DVB and Digital CATV ones.
            _dependencyResolver.Add(new DigitalVideoSemCurrentCFMinMaxDepInfo(DataDictionary));
            DVBUtilities.AddDependencyInfo(this, _dependencyResolver, DataDictionary);
            DigitalCATVUtilities.AddDependencyInfo(_dependencyResolver, DataDictionary, this);
        }

        public override void ConstructRelationWithMac(string appName)
        {
            base.ConstructRelationWithMac(appName);
        }

        protected override void ResetMacParametersOnSetup()
        {
            base.ResetMacParametersOnSetup();
        }

        protected override void OverrideDefaultValuesForEachMode()
        {
            SetRadioStdDependentPresetValues(RadioStandardOnSem.RadioStdHashtable_J83A, true);
        }

        protected override void RadioStandard_ValueChanged(object sender, System.EventArgs e)
        {
            // m_measMode holds the active mode, so a call made while another mode is active
            // changes nothing.
            if ((MeasMode)m_measMode.Value != MeasMode.DigitalCATV)
                return;

            SetOffsetLimitParams_DigitalCATV();
        }

        private void DemodType_ValueChanged(object sender, System.EventArgs e)
        {
            if ((MeasMode)m_measMode.Value != MeasMode.DigitalCATV)
                return;

            SetOffsetLimitParams_DigitalCATV2();
        }

        /// <summary>
        /// Both selections are read without null checks, so this requires both Radio Std and Demod
        /// Type to have been bound. Example: J83B with QAM256 selects
        /// RadioStdHashtable_J83B_256QAM. J83B with a demod value other than QAM64 or QAM256 leaves
        /// the table null, and nothing is applied.
        /// </summary>
        private void SetOffsetLimitParams_DigitalCATV()
        {
            Hashtable radioStdChange = null;

            switch ((DigitalCATVModeParamStateFactory.enumRadioStd)m_radioStd.Value)
            {
                case DigitalCATVModeParamStateFactory.enumRadioStd.J83A:
                    radioStdChange = RadioStandardOnSem.RadioStdHashtable_J83A;
                    break;

                case DigitalCATVModeParamStateFactory.enumRadioStd.J83B:
                    switch ((DigitalCATVModeParamStateFactory.enumDemodType)m_demodType.Value)
                    {
                        case DigitalCATVModeParamStateFactory.enumDemodType.QAM64:
                            radioStdChange = RadioStandardOnSem.RadioStdHashtable_J83B_64QAM;
                            break;

                        case DigitalCATVModeParamStateFactory.enumDemodType.QAM256:
                            radioStdChange = RadioStandardOnSem.RadioStdHashtable_J83B_256QAM;
                            break;
                    }
                    break;

                case DigitalCATVModeParamStateFactory.enumRadioStd.J83C:
                    radioStdChange = RadioStandardOnSem.RadioStdHashtable_J83C;
                    break;
            }

            if (radioStdChange != null)
            {
                // Resolution is deferred only when no caller has already deferred it. A nested
                // call then leaves the single Resolve to that outer caller, so dependent values
                // are recomputed once after all preset values are written.
                bool resolve = !_dependencyResolver.IsDeferResolve;
                if (resolve)
                    _dependencyResolver.DeferResolve();
                SetRadioStdDependentPresetValues(radioStdChange, false);
                if (resolve)
                    _dependencyResolver.Resolve();
            }

        }

        /// <summary>
        /// Only J83B depends on the demod type. J83A and J83C leave the table null, so a demod
        /// change under them keeps the current preset values.
        /// </summary>
        private void SetOffsetLimitParams_DigitalCATV2()
        {
            Hashtable radioStdChange = null;

            switch ((DigitalCATVModeParamStateFactory.enumRadioStd)m_radioStd.Value)
            {
                case DigitalCATVModeParamStateFactory.enumRadioStd.J83B:
                    switch ((DigitalCATVModeParamStateFactory.enumDemodType)m_demodType.Value)
                    {
                        case DigitalCATVModeParamStateFactory.enumDemodType.QAM64:
                            radioStdChange = RadioStandardOnSem.RadioStdHashtable_J83B_64QAM;
                            break;

                        case DigitalCATVModeParamStateFactory.enumDemodType.QAM256:
                            radioStdChange = RadioStandardOnSem.RadioStdHashtable_J83B_256QAM;
                            break;
                    }
                    break;

                case DigitalCATVModeParamStateFactory.enumRadioStd.J83A:
                    break;

                case DigitalCATVModeParamStateFactory.enumRadioStd.J83C:
                    break;
            }

            if (radioStdChange != null)
            {
                bool resolve = !_dependencyResolver.IsDeferResolve;
                if (resolve)
                    _dependencyResolver.DeferResolve();
                SetRadioStdDependentPresetValues(radioStdChange, false);
                if (resolve)
                    _dependencyResolver.Resolve();
            }

        }

        protected override void OnPresetted(object sender, EventArgs e)
        {
            base.OnPresetted(sender, e);
            // The radio standard runs before the demod type; for J83B both calls select the same
            // table, so it is written twice with identical values.
            RadioStandard_ValueChanged(this, EventArgs.Empty);
            DemodType_ValueChanged(this, EventArgs.Empty);
        }
    }
}
