/*
 * Builds the limit-line parameters of an APD measurement, wires them to SCPI, and converts one
 * limit to and from a comma-separated text form. The constructor creates per-limit arrays of size
 * ApdMeasurement.LIMIT_NUM, indexed from 0, and "Stored"/Swap arrays set up the same way under
 * their own keys. It also creates single-value "Limit1" parameters, each bound to an LLINe command
 * through SetScpiCommand, and registers itself in the measurement's data dictionary. Every
 * command, query and delete method takes a 1-based limit or trace number and subtracts one before
 * indexing. ImportLimitString reuses DeleteLimit, DescriptionCommand and CommentCommand to rebuild
 * a limit and then turns it on; ExportLimitString writes the reverse form.
 */
using System;
using System.Text;
using System.Windows.Forms;
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog;
using BriroDor.InstInterfaces;
using BriroDor.Utils;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.SA.Data;
using IDataObject = Keysight.SA.Data.IDataObject;
using DataObject = Keysight.SA.Data.DataObject;
using BriroDor.Instrument.Shared.Utils;
using BriroDor.GPSA;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using ListParameter = Keysight.SA.Data.ListParameter;
using StringParameter = Keysight.SA.Data.StringParameter;

namespace BriroDor.Measurements.Apd
{
    [System.ComponentModel.DesignerCategory("")]
    public class LimitLineStateFactory : StateFactoryBase, ILimitLineSerializer
    {
        /// <summary>
        /// Data dictionary of the measurement. The constructor reads Impedance and Y Axis Unit from
        /// it and adds the two delete actions and this factory to it. ImportLimitString also reads
        /// PerMHzState from it.
        /// </summary>
        private IDataDictionary m_data;
        private ApdMeasurement m_apdMeas;
        /// <summary>
        /// SCPI name of the measurement, spliced into the ":CALCulate:&lt;name&gt;:LLINe..." paths
        /// built in the constructor and in ConnectSpidermanLegacy.
        /// </summary>
        private string m_measNode;
        private IImpedanceParameter m_impedance;

        #region Limit Line Parameters

        /// <summary>
        /// 1-based number of the limit cleared by the "Delete Current Limit" action. It defaults to
        /// 1, the first limit.
        /// </summary>
        private IIntParameter m_selectLimit;
        private IBooleanParameterArray m_limitDisplay;
        private IBooleanParameterArray m_limitDisplayStored;
        private IBooleanParameter m_limitTest;
        private ImmediateAction m_deleteLimit;
        private ImmediateAction m_deleteAll;
        private IEnumParameterArray m_apdMethod;
        private IEnumParameterArray m_distLevAtPrblty;
        /// <summary>
        /// Swap and Stored arrays have the same size, element settings and defaults as their main
        /// arrays, but carry their own keys.
        /// </summary>
        private IEnumParameterArray m_distLevAtPrbltySwap;
        /// <summary>
        /// Probability for each limit under the distance-level method, defaulting to 0.1. Export
        /// writes it as the "Prblty" line and import sets it from one.
        /// </summary>
        private IDoubleParameterArray m_distLevAtProbValue;
        /// <summary>
        /// Distance level for each limit under the probability method, held in dBm. Import converts
        /// it from the file's amplitude unit and export converts it back to the Y axis unit.
        /// </summary>
        private IAmplitudeParameterArray m_prbltyAtDistLev;
        private IAmplitudeParameterArray m_prbltyAtDistLevSwap;

        /// <summary>
        /// Frequency X lists in Hz, one per limit. The DistLevel and Probability methods each keep
        /// their own X and Y lists, and import and export pick a pair by m_apdMethod.
        /// </summary>
        private IListParameterArray m_limitXDistLevel;
        private IListParameterArray m_limitXDistLevelSwap;
        private IListParameterArray m_limitXPrblty;
        private IListParameterArray m_limitXPrbltySwap;
        /// <summary>
        /// Element templates for the distance-level Y lists: dBm values bounded to ±1000. The bound
        /// matches the 1000 and -1000 that import stores for infinite points and the 1000 that
        /// export treats as a clipped point.
        /// </summary>
        private IAmplitudeParameterArray m_absoluteLimitAmpls;
        private IDoubleParameterArray m_absoluteLimitPblty;
        private IListParameterArray m_limitYDistLevel;
        private IListParameterArray m_limitYDistLevelSwap;
        private IEnumParameter m_prbltyLimit;
        private IListParameterArray m_limitYPrblty;
        private IListParameterArray m_limitYPrbltySwap;
        /// <summary>
        /// Trace each limit is tested against, restricted to Measured and Measured2.
        /// </summary>
        private IEnumParameterArray m_limitTraceType;
        /// <summary>
        /// Description and comment text per limit, kept as string lists indexed by limit number
        /// minus one.
        /// </summary>
        private IListParameter m_description;
        private IListParameter m_comment;

        #endregion


        #region Limit State Parameter Copies


        /// <summary>
        /// Single-value counterparts of the per-limit settings, each a separate object with its own
        /// value. They are tied to LLINe SCPI commands through SetScpiCommand.
        /// </summary>
        private IBooleanParameter m_limitDisplayLimit1;
        private IEnumParameter m_apdMethodLimit1;
        private IEnumParameter m_distLevAtPrbltyLimit1;
        private IAmplitudeParameter m_prbltyAtDistLevLimit1;

        private IListParameter m_limitXDistLevelLimit1;

        private IListParameter m_limitXPrbltyLimit1;

        private IListParameter m_limitYDistLevelLimit1;
        private IListParameter m_limitYPrbltyLimit1;
        private IEnumParameter m_limitTraceLimit1;
        private IBooleanParameter _isLimitUpperInPerMHz;
        private IBooleanParameter m_limitsTableEditorState;

        #endregion

        /// <summary>
        /// Expects meas to be an ApdMeasurement that also implements IDataContainer; either cast
        /// throws InvalidCastException otherwise.
        /// </summary>
        public LimitLineStateFactory(IMeasurement meas)
            : base("LimitLinesStateFactory")
        {

            this.m_apdMeas = (ApdMeasurement)meas;
            m_data = ((IDataContainer)meas).DataDictionary;
            this.m_measNode = meas.ScpiName;

            m_impedance = m_data.SafeGet<IImpedanceParameter>("Impedance");

            m_selectLimit = new IntParameter();
            m_selectLimit.Key = "SelectedLimit";
            // Limit numbers start at 1, so the default selects the first limit.
            m_selectLimit.Value = m_selectLimit.DefaultValue = 1;
            m_selectLimit.SaveRecallType = SaveRecallType.Instrument;

            m_limitDisplay = new BooleanParameterArray();
            m_limitDisplay.Size = ApdMeasurement.LIMIT_NUM;
            m_limitDisplay.Key = "LimitDisplay";

            // Every limit starts hidden.
            for (int i = 0; i < ApdMeasurement.LIMIT_NUM; i++)
            {
                m_limitDisplay[i].Value = m_limitDisplay[i].DefaultValue = false;
                m_limitDisplay[i].WrapAround = true;
            }

            m_limitDisplayLimit1 = new BooleanParameter();
            m_limitDisplayLimit1.Key = "Limit Display Limit1";
            m_limitDisplayLimit1.Value = m_limitDisplayLimit1.DefaultValue = false;
            m_limitDisplayLimit1.WrapAround = true;
            SetScpiCommand(m_limitDisplayLimit1, ":CALCulate:" + m_measNode + ":LLINe:DISPlay");

            m_limitDisplayStored = new BooleanParameterArray();
            m_limitDisplayStored.Size = ApdMeasurement.LIMIT_NUM;
            m_limitDisplayStored.Key = "LimitDisplayStored";

            for (int i = 0; i < ApdMeasurement.LIMIT_NUM; i++)
            {
                m_limitDisplayStored[i].Value = m_limitDisplayStored[i].DefaultValue = false;
                m_limitDisplayStored[i].WrapAround = true;
            }

            m_limitTest = new BooleanParameter();
            m_limitTest.Key = "LimitTest";
            m_limitTest.Value = m_limitTest.DefaultValue = true;
            m_limitTest.SaveRecallType = SaveRecallType.Mode;
            SetScpiCommand(m_limitTest, ":CALCulate:" + m_measNode + ":LLINe:TEST");

            m_deleteLimit = new ImmediateAction();
            m_data.Add("Delete Current Limit", m_deleteLimit);
            // The action stored in m_data under "Delete Current Limit" deletes whichever limit
            // m_selectLimit names. The field is then reassigned to an array action built from
            // DeleteLimit, and that second action is the one given the DELete SCPI command.
            m_deleteLimit.CallbackDelegate = new ImmediateActionDelegate(() => DeleteLimit(m_selectLimit.Value));
            m_deleteLimit = HppCclUtil.ImmediateActionArray(DeleteLimit);
            SetScpiCommand(m_deleteLimit, ":CALCulate:" + m_measNode + ":LLINe:DELete");

            m_deleteAll = new ImmediateAction();
            m_data.Add("Delete All Limits", m_deleteAll);
            // Deleting all limits runs DeleteLimit once per limit number.
            m_deleteAll.CallbackDelegate = new ImmediateActionDelegate(DeleteAllLimits);
            SetScpiCommand(m_deleteAll, ":CALCulate:" + m_measNode + ":LLINe:ALL:DELete");

            m_apdMethod = new EnumParameterArray<APDMethod>();
            m_apdMethod.Size = ApdMeasurement.LIMIT_NUM;
            m_apdMethod.Key = "APD Method";
            m_apdMethod.SaveRecallType = SaveRecallType.Mode;
            foreach (IEnumParameter par in m_apdMethod)
            {
                // Each element gets a member table built from APDMethod and starts at DistLevel.
                // Import and export treat DistLevel as the distance-level branch and any other
                // value as the probability branch.
                par.Members = new EnumMemberInfoHashtable(typeof(APDMethod), null);
                par.DefaultValue = par.Value = APDMethod.DistLevel;
            }

            m_apdMethodLimit1 = new EnumParameter<APDMethod>();
            m_apdMethodLimit1.Key = "APD Method Limit1";
            m_apdMethodLimit1.SaveRecallType = SaveRecallType.Mode;
            m_apdMethodLimit1.Members = new EnumMemberInfoHashtable(typeof(APDMethod), null);
            m_apdMethodLimit1.DefaultValue = m_apdMethodLimit1.Value = APDMethod.DistLevel;
            SetScpiCommand(m_apdMethodLimit1, ":CALCulate:" + m_measNode + ":LLINe:METHod");

            m_distLevAtPrblty = new EnumParameterArray<Probability>();
            m_distLevAtPrblty.Size = ApdMeasurement.LIMIT_NUM;
            m_distLevAtPrblty.Key = "Dist Level At Prblty";
            m_distLevAtPrblty.SaveRecallType = SaveRecallType.Measurement;
            foreach (IEnumParameter par in m_distLevAtPrblty)
            {
                par.Members = new EnumMemberInfoHashtable(typeof(Probability), null);
                par.DefaultValue = par.Value = Probability.NegOne;
            }

            m_distLevAtPrbltyLimit1 = new EnumParameter<Probability>();
            m_distLevAtPrbltyLimit1.Key = "Dist Level At Prblty Limit1";
            m_distLevAtPrbltyLimit1.SaveRecallType = SaveRecallType.Measurement;

            m_distLevAtPrbltyLimit1.Members = new EnumMemberInfoHashtable(typeof(Probability), null);
            m_distLevAtPrbltyLimit1.DefaultValue = m_distLevAtPrbltyLimit1.Value = Probability.NegOne;

            SetScpiCommand(m_distLevAtPrbltyLimit1, ":CALCulate:" + m_measNode + ":LLINe:METHod:DLEVel:PROBability");

            m_distLevAtPrbltySwap = new EnumParameterArray<Probability>();
            m_distLevAtPrbltySwap.Size = ApdMeasurement.LIMIT_NUM;
            m_distLevAtPrbltySwap.Key = "DistLevelAtPrbltyStored";
            m_distLevAtPrbltySwap.SaveRecallType = SaveRecallType.Measurement;
            foreach (IEnumParameter par in m_distLevAtPrbltySwap)
            {
                par.Members = new EnumMemberInfoHashtable(typeof(Probability), null);
                par.DefaultValue = par.Value = Probability.NegOne;
            }

            m_distLevAtProbValue = new DoubleParameterArray();
            m_distLevAtProbValue.Key = "Dist Level At Prblty Value";
            m_distLevAtProbValue.Size = ApdMeasurement.LIMIT_NUM;
            m_distLevAtProbValue.SaveRecallType = SaveRecallType.Measurement;
            foreach (IDoubleParameter par in m_distLevAtProbValue)
            {
                par.Value = par.DefaultValue = 0.1;
            }

            m_prbltyAtDistLev = new AmplitudeParameterArray();
            m_prbltyAtDistLev.Size = ApdMeasurement.LIMIT_NUM;
            m_prbltyAtDistLev.Key = "Prblty At Dist Level";
            m_prbltyAtDistLev.SaveRecallType = SaveRecallType.Measurement;
            for (int i = 0; i < ApdMeasurement.LIMIT_NUM; i++)
            {
                // Each element is linked to the dictionary's Y Axis Unit and Impedance parameters.
                // The range is unbounded, and NaN is allowed and is the default, so an unset level
                // is representable.
                m_prbltyAtDistLev[i].AmplitudeUnit = m_data.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");
                m_prbltyAtDistLev[i].Impedance = m_data.SafeGet<IImpedanceParameter>("Impedance");
                m_prbltyAtDistLev[i].MinValue = Double.NegativeInfinity;
                m_prbltyAtDistLev[i].MaxValue = Double.PositiveInfinity;
                m_prbltyAtDistLev[i].NanAllowed = true;
                m_prbltyAtDistLev[i].DefaultValue = Double.NaN;
                m_prbltyAtDistLev[i].Key = "Signal List Amptd" + i;
                m_prbltyAtDistLev[i].FormatString = "{0:A5} dBm";
            }

            m_prbltyAtDistLevLimit1 = new AmplitudeParameter();
            m_prbltyAtDistLevLimit1.Key = "Prblty At Dist Level Limit1";
            m_prbltyAtDistLevLimit1.SaveRecallType = SaveRecallType.Measurement;
            m_prbltyAtDistLevLimit1.AmplitudeUnit = m_data.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");
            m_prbltyAtDistLevLimit1.Impedance = m_data.SafeGet<IImpedanceParameter>("Impedance");
            m_prbltyAtDistLevLimit1.MinValue = Double.NegativeInfinity;
            m_prbltyAtDistLevLimit1.MaxValue = Double.PositiveInfinity;
            m_prbltyAtDistLevLimit1.NanAllowed = true;
            m_prbltyAtDistLevLimit1.DefaultValue = Double.NaN;
            m_prbltyAtDistLevLimit1.FormatString = "{0:A5} dBm";
            SetScpiCommand(m_prbltyAtDistLevLimit1, ":CALCulate:" + m_measNode + ":LLINe:METHod:PROBability:DLEVel");

            m_prbltyAtDistLevSwap = new AmplitudeParameterArray();
            m_prbltyAtDistLevSwap.Size = ApdMeasurement.LIMIT_NUM;
            m_prbltyAtDistLevSwap.Key = "PrbltyAtDistLevelStored";
            m_prbltyAtDistLevSwap.SaveRecallType = SaveRecallType.Measurement;
            for (int i = 0; i < ApdMeasurement.LIMIT_NUM; i++)
            {
                m_prbltyAtDistLevSwap[i].AmplitudeUnit = m_data.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");
                m_prbltyAtDistLevSwap[i].Impedance = m_data.SafeGet<IImpedanceParameter>("Impedance");
                m_prbltyAtDistLevSwap[i].MinValue = Double.NegativeInfinity;
                m_prbltyAtDistLevSwap[i].MaxValue = Double.PositiveInfinity;
                m_prbltyAtDistLevSwap[i].NanAllowed = true;
                m_prbltyAtDistLevSwap[i].DefaultValue = Double.NaN;
                m_prbltyAtDistLevSwap[i].Key = "Signal List Amptd" + i;
                m_prbltyAtDistLevSwap[i].FormatString = "{0:A5} dBm";
            }

            m_limitXDistLevel = new ListParameterArray();
            m_limitXDistLevel.Size = ApdMeasurement.LIMIT_NUM;
            m_limitXDistLevel.Key = "Limit X Dist Level";
            m_limitXDistLevel.SaveRecallType = SaveRecallType.Measurement;

            // Each limit's X list gets its own TimeFreqParameter element template in Hz. Its step
            // providers know the limit index i and use a step of 1.0, or 0.1 with 24
            // RpgTicksPerRevolution. Lists hold up to 2000 points and start empty.
            for (int i = 0; i < ApdMeasurement.LIMIT_NUM; i++)
            {
                var param = new TimeFreqParameter();
                param.InternalUnit = TimeFrequencyUnit.Hertz;
                param.FormatString = "{0:A15} Hz";
                param.FrequencyAccuracy = AccuracyFactory.Fixed(3);
                param.FrequencyPrecision = new Precision(15, 3);
                param.TimeAccuracy = AccuracyFactory.Relative(6);
                param.StepProvider = new LimitXStepProvider(m_data, i, 1.0);
                param.RpgTicksPerRevolution = 24;
                param.RpgProvider = new LimitXStepProvider(m_data, i, 0.1);

                IListParameter par = m_limitXDistLevel[i];
                par.ElementType = param;
                par.MaxLength = 2000;
                par.DefaultValue = par.Value = new ListValue(new double[0]);
                par.DisplayName = "Frequency";
            }

            m_limitXDistLevelLimit1 = new ListParameter();
            m_limitXDistLevelLimit1.Key = "Limit X Dist Level Limit1";
            m_limitXDistLevelLimit1.SaveRecallType = SaveRecallType.Measurement;
            // This template is built for index 0. Both Limit1 X lists use it as their element
            // type; the probability one reuses the same object.
            var limitXParam = new TimeFreqParameter();
            limitXParam.InternalUnit = TimeFrequencyUnit.Hertz;
            limitXParam.FormatString = "{0:A15} Hz";
            limitXParam.FrequencyAccuracy = AccuracyFactory.Fixed(3);
            limitXParam.FrequencyPrecision = new Precision(15, 3);
            limitXParam.TimeAccuracy = AccuracyFactory.Relative(6);
            limitXParam.StepProvider = new LimitXStepProvider(m_data, 0, 1.0);
            limitXParam.RpgTicksPerRevolution = 24;
            limitXParam.RpgProvider = new LimitXStepProvider(m_data, 0, 0.1);
            m_limitXDistLevelLimit1.ElementType = limitXParam;
            m_limitXDistLevelLimit1.MaxLength = 2000;
            m_limitXDistLevelLimit1.DefaultValue = m_limitXDistLevelLimit1.Value = new ListValue(new double[0]);
            m_limitXDistLevelLimit1.DisplayName = "Frequency";
            SetScpiCommand(m_limitXDistLevelLimit1, ":CALCulate:" + m_measNode + ":LLINe:DLEVel:CONTrol[:DATA]");

            m_limitXDistLevelSwap = new ListParameterArray();
            m_limitXDistLevelSwap.Size = ApdMeasurement.LIMIT_NUM;
            m_limitXDistLevelSwap.Key = "LimitXDistLevelStored";
            m_limitXDistLevelSwap.SaveRecallType = SaveRecallType.Measurement;

            for (int i = 0; i < ApdMeasurement.LIMIT_NUM; i++)
            {
                var param = new TimeFreqParameter();
                param.InternalUnit = TimeFrequencyUnit.Hertz;
                param.FormatString = "{0:A15} Hz";
                param.FrequencyAccuracy = AccuracyFactory.Fixed(3);
                param.FrequencyPrecision = new Precision(15, 3);
                param.TimeAccuracy = AccuracyFactory.Relative(6);
                param.StepProvider = new LimitXStepProvider(m_data, i, 1.0);
                param.RpgTicksPerRevolution = 24;
                param.RpgProvider = new LimitXStepProvider(m_data, i, 0.1);

                IListParameter par = m_limitXDistLevelSwap[i];
                par.ElementType = param;
                par.MaxLength = 2000;
                par.DefaultValue = par.Value = new ListValue(new double[0]);
                par.DisplayName = "Frequency";
            }

            m_limitXPrblty = new ListParameterArray();
            m_limitXPrblty.Size = ApdMeasurement.LIMIT_NUM;
            m_limitXPrblty.Key = "Limit X Prblty";
            m_limitXPrblty.SaveRecallType = SaveRecallType.Measurement;

            for (int i = 0; i < ApdMeasurement.LIMIT_NUM; i++)
            {
                var param = new TimeFreqParameter();
                param.InternalUnit = TimeFrequencyUnit.Hertz;
                param.FormatString = "{0:A15} Hz";
                param.FrequencyAccuracy = AccuracyFactory.Fixed(3);
                param.FrequencyPrecision = new Precision(15, 3);
                param.TimeAccuracy = AccuracyFactory.Relative(6);
                param.StepProvider = new LimitXStepProvider(m_data, i, 1.0);
                param.RpgTicksPerRevolution = 24;
                param.RpgProvider = new LimitXStepProvider(m_data, i, 0.1);

                IListParameter par = m_limitXPrblty[i];
                par.ElementType = param;
                par.MaxLength = 2000;
                par.DefaultValue = par.Value = new ListValue(new double[0]);
                par.DisplayName = "Frequency";
            }

            m_limitXPrbltyLimit1 = new ListParameter();
            m_limitXPrbltyLimit1.Key = "Limit X Prblty Limit1";
            m_limitXPrbltyLimit1.SaveRecallType = SaveRecallType.Measurement;
            m_limitXPrbltyLimit1.ElementType = limitXParam;
            m_limitXPrbltyLimit1.MaxLength = 2000;
            m_limitXPrbltyLimit1.DefaultValue = m_limitXPrbltyLimit1.Value = new ListValue(new double[0]);
            m_limitXPrbltyLimit1.DisplayName = "Frequency";
            SetScpiCommand(m_limitXPrbltyLimit1, ":CALCulate:" + m_measNode + ":LLINe:PROBability:CONTrol[:DATA]");

            m_limitXPrbltySwap = new ListParameterArray();
            m_limitXPrbltySwap.Size = ApdMeasurement.LIMIT_NUM;
            m_limitXPrbltySwap.Key = "LimitXPrbltyStored";
            m_limitXPrbltySwap.SaveRecallType = SaveRecallType.Measurement;

            for (int i = 0; i < ApdMeasurement.LIMIT_NUM; i++)
            {
                var param = new TimeFreqParameter();
                param.InternalUnit = TimeFrequencyUnit.Hertz;
                param.FormatString = "{0:A15} Hz";
                param.FrequencyAccuracy = AccuracyFactory.Fixed(3);
                param.FrequencyPrecision = new Precision(15, 3);
                param.TimeAccuracy = AccuracyFactory.Relative(6);
                param.StepProvider = new LimitXStepProvider(m_data, i, 1.0);
                param.RpgTicksPerRevolution = 24;
                param.RpgProvider = new LimitXStepProvider(m_data, i, 0.1);

                IListParameter par = m_limitXPrbltySwap[i];
                par.ElementType = param;
                par.MaxLength = 2000;
                par.DefaultValue = par.Value = new ListValue(new double[0]);
                par.DisplayName = "Frequency";
            }

            m_absoluteLimitAmpls = new AmplitudeParameterArray();
            m_absoluteLimitAmpls.Size = ApdMeasurement.LIMIT_NUM;
            m_absoluteLimitAmpls.Key = "LimitAbsAmpls";
            m_absoluteLimitAmpls.DefaultValue = 0;
            m_absoluteLimitAmpls.SaveRecallType = SaveRecallType.Measurement;

            for (int i = 0; i < ApdMeasurement.LIMIT_NUM; i++)
            {
                // Amplitude template for limit i. Its step providers know i, and its ±1000 dBm
                // range also bounds every Y list that uses it as an element type.
                IAmplitudeParameter par = m_absoluteLimitAmpls[i];
                par.FormatString = "{0:F2} dBm";
                par.Accuracy = AccuracyFactory.Fixed(2);
                par.InternalUnit = AntennaAmplitudeUnit.dBm;
                par.Impedance = m_data.SafeGet<IImpedanceParameter>("Impedance");
                par.StepProvider = new LimitYDistLevelStepProvider(m_data, i, 1);
                par.RpgTicksPerRevolution = 24;
                par.RpgProvider = new LimitYDistLevelStepProvider(m_data, i, 0.1);
                par.MaxValue = 1000;
                par.MinValue = -1000;
            }

            m_limitYDistLevel = new ListParameterArray();
            m_limitYDistLevel.Size = ApdMeasurement.LIMIT_NUM;
            m_limitYDistLevel.Key = "Limit Y Dist Level";
            m_limitYDistLevel.SaveRecallType = SaveRecallType.Measurement;

            for (int i = 0; i < ApdMeasurement.LIMIT_NUM; i++)
            {
                IListParameter par = m_limitYDistLevel[i];
                // The Y list for limit i uses template i, so its entries are dBm values limited to
                // ±1000.
                par.ElementType = m_absoluteLimitAmpls[i];
                par.MaxLength = 2000;
                par.DefaultValue = par.Value = new ListValue(new double[0]);
                par.DisplayName = "Dist Level (E limit)";
            }

            m_limitYDistLevelLimit1 = new ListParameter();
            m_limitYDistLevelLimit1.Key = "Limit Y Dist Level Limit1";
            m_limitYDistLevelLimit1.SaveRecallType = SaveRecallType.Measurement;
            // Limit1 Y lists reuse the templates of index 0.
            m_limitYDistLevelLimit1.ElementType = m_absoluteLimitAmpls[0];
            m_limitYDistLevelLimit1.MaxLength = 2000;
            m_limitYDistLevelLimit1.DefaultValue = m_limitYDistLevelLimit1.Value = new ListValue(new double[0]);
            m_limitYDistLevelLimit1.DisplayName = "Dist Level (E limit)";
            SetScpiCommand(m_limitYDistLevelLimit1, ":CALCulate:" + m_measNode + ":LLINe:DLEVel[:DATA]");

            m_limitYDistLevelSwap = new ListParameterArray();
            m_limitYDistLevelSwap.Size = ApdMeasurement.LIMIT_NUM;
            m_limitYDistLevelSwap.Key = "LimitYDistLevelStored";
            m_limitYDistLevelSwap.SaveRecallType = SaveRecallType.Measurement;

            for (int i = 0; i < ApdMeasurement.LIMIT_NUM; i++)
            {
                IListParameter par = m_limitYDistLevelSwap[i];
                par.ElementType = m_absoluteLimitAmpls[i];
                par.MaxLength = 2000;
                par.DefaultValue = par.Value = new ListValue(new double[0]);
                par.DisplayName = "Dist Level (E limit)";
            }

            m_absoluteLimitPblty = new DoubleParameterArray();
            m_absoluteLimitPblty.Size = ApdMeasurement.LIMIT_NUM;
            m_absoluteLimitPblty.Key = "Limit Abs Prblty";
            m_absoluteLimitPblty.DefaultValue = 0;
            m_absoluteLimitPblty.SaveRecallType = SaveRecallType.Measurement;

            for (int i = 0; i < ApdMeasurement.LIMIT_NUM; i++)
            {
                // This loop sets the accuracy of the probability elements.
                IDoubleParameter par = m_absoluteLimitPblty[i];
                // Probability entries are shown to 9 fixed digits, while the Y lists using them
                // display with {0:F8}.
                par.Accuracy = AccuracyFactory.Fixed(9);
            }

            m_limitYPrblty = new ListParameterArray();
            m_limitYPrblty.Size = ApdMeasurement.LIMIT_NUM;
            m_limitYPrblty.Key = "Limit Y Prblty";
            m_limitYPrblty.SaveRecallType = SaveRecallType.Measurement;

            for (int i = 0; i < ApdMeasurement.LIMIT_NUM; i++)
            {
                IListParameter par = m_limitYPrblty[i];
                par.ElementType = m_absoluteLimitPblty[i];
                par.MaxLength = 2000;
                par.DefaultValue = par.Value = new ListValue(new double[0]);
                par.DisplayName = "Prblty (ρ limit)";
                par.FormatString = "{0:F8}";
            }

            m_limitYPrbltyLimit1 = new ListParameter();
            m_limitYPrbltyLimit1.Key = "Limit Y Prblty Limit1";
            m_limitYPrbltyLimit1.SaveRecallType = SaveRecallType.Measurement;
            m_limitYPrbltyLimit1.ElementType = m_absoluteLimitPblty[0];
            m_limitYPrbltyLimit1.MaxLength = 2000;
            m_limitYPrbltyLimit1.DefaultValue = m_limitYPrbltyLimit1.Value = new ListValue(new double[0]);
            m_limitYPrbltyLimit1.DisplayName = "Prblty (? limit)";
            m_limitYPrbltyLimit1.FormatString = "{0:F8}";
            SetScpiCommand(m_limitYPrbltyLimit1, ":CALCulate:" + m_measNode + ":LLINe:PROBability[:DATA]");

            m_limitYPrbltySwap = new ListParameterArray();
            m_limitYPrbltySwap.Size = ApdMeasurement.LIMIT_NUM;
            m_limitYPrbltySwap.Key = "LimitYPrbltyStored";
            m_limitYPrbltySwap.SaveRecallType = SaveRecallType.Measurement;

            for (int i = 0; i < ApdMeasurement.LIMIT_NUM; i++)
            {
                IListParameter par = m_limitYPrbltySwap[i];
                par.ElementType = m_absoluteLimitPblty[i];
                par.MaxLength = 2000;
                par.DefaultValue = par.Value = new ListValue(new double[0]);
                par.DisplayName = "Prblty (ρ limit)";
                par.FormatString = "{0:F8}";
            }
            m_prbltyLimit = new EnumParameter<Probability>();
            m_prbltyLimit.Key = "Prblty Enum Limit";
            m_prbltyLimit.DefaultValue = Probability.NegOne;
            m_prbltyLimit.AllowReentrantCalls = true;

            // Trace members are listed explicitly, so only Measured and Measured2 can be selected,
            // with MEASured and MEASured2 as their SCPI forms.
            EnumMemberInfoHashtable traceMembers = new EnumMemberInfoHashtable();
            traceMembers.Add(new EnumMemberInfo(TraceType.Measured, "Measured", "MEASured", 1, true, true));
            traceMembers.Add(new EnumMemberInfo(TraceType.Measured2, "Measured2", "MEASured2", 2, true, true));

            m_limitTraceType = new EnumParameterArray<TraceType>(traceMembers);
            m_limitTraceType.Size = ApdMeasurement.LIMIT_NUM;
            m_limitTraceType.Key = "Limit Trace Type";
            for (int i = 0; i < ApdMeasurement.LIMIT_NUM; i++)
            {
                m_limitTraceType[i].DefaultValue = TraceType.Measured;
                m_limitTraceType[i].Value = TraceType.Measured;
            }

            // The Limit1 trace copy is built with the same two members, given indexes 0 and 1.
            m_limitTraceLimit1 = new EnumParameter<TraceType>(false, null);
            m_limitTraceLimit1.Key = "Limit Trace Limit1";
            m_limitTraceLimit1.Members.Add(EnumUtils.CreateEnumMemberInfo(TraceType.Measured, 0, true));
            m_limitTraceLimit1.Members.Add(EnumUtils.CreateEnumMemberInfo(TraceType.Measured2, 1, true));
            m_limitTraceLimit1.DefaultValue = TraceType.Measured;
            m_limitTraceLimit1.Value = TraceType.Measured;
            SetScpiCommand(m_limitTraceLimit1, ":CALCulate:" + m_measNode + ":LLINe:TRACe");


            // Description and comment lists hold empty-default strings and are capped at LIMIT_NUM
            // entries. Their default value holds a single empty string.
            m_description = new ListParameter();
            m_description.Key = "LimitDescription";
            m_description.SaveRecallType = SaveRecallType.Mode;
            IStringParameter stringParam = new StringParameter();
            stringParam.DisplayName = "Description";
            stringParam.Value = stringParam.DefaultValue = "";
            m_description.ElementType = stringParam;
            m_description.MaxLength = ApdMeasurement.LIMIT_NUM;
            m_description.DefaultValue = m_description.Value = new ListValue(new string[] { "" });
            m_comment = new ListParameter();
            m_comment.Key = "LimitComment";
            m_comment.SaveRecallType = SaveRecallType.Mode;
            stringParam = new StringParameter();
            stringParam.DisplayName = "Comment";
            stringParam.Value = stringParam.DefaultValue = "";
            m_comment.ElementType = stringParam;
            m_comment.MaxLength = ApdMeasurement.LIMIT_NUM;
            m_comment.DefaultValue = m_comment.Value = new ListValue(new string[] { "" });
            m_limitsTableEditorState = new BooleanParameter();
            m_limitsTableEditorState.Key = "LimitsTableEditorState";
            m_limitsTableEditorState.DefaultValue = false;
            m_limitsTableEditorState.Value = m_limitsTableEditorState.DefaultValue;
                       
            // Registers this factory in the measurement's data dictionary under
            // "LimitParamFactory".
            m_data.Add("LimitParamFactory", this);

            _isLimitUpperInPerMHz = new BooleanParameter();
            _isLimitUpperInPerMHz.Key = "IsLimitUpperInPerMHz";
            _isLimitUpperInPerMHz.DefaultValue = false;
            _isLimitUpperInPerMHz.Value = _isLimitUpperInPerMHz.DefaultValue;
            _isLimitUpperInPerMHz.SaveRecallType = SaveRecallType.Measurement;
        }

        #region Scpi Handling

        public void ConnectScpi(ScpiTree tree)
        {
            // All SCPI wiring happens in ConnectSpidermanLegacy.
            ConnectSpidermanLegacy(tree);
        }

        public void ConnectSpidermanLegacy(ScpiTree tree)
        {
            // Looks up the LLINe node by its short path and gives it a numeric suffix. limitSuffix
            // supplies the suffix number to every callback below, which treats it as a 1-based
            // limit number.
            ScpiNode llineNode = tree.FindNode(":CALC:APD:LLIN");
            llineNode.NumericSuffix = new NumericSuffixDataElement(1);
            NumericSuffixDataElement limitSuffix = llineNode.NumericSuffix;

            ScpiCommand cmd;
            ScpiQuery query;
            // Description and comment get a command and query built as string-parameter arrays on
            // limitSuffix. DescriptionCommand and DescriptionQuery, and their comment
            // counterparts, therefore receive the limit number as their first argument.
            HppCclUtil.StringParmArray(DescriptionCommand, 300, "", limitSuffix, DescriptionQuery, out cmd, out query);
            tree.AddNodeToRoot(":CALCulate:APD:LLINe:DESCription", cmd, query);
            HppCclUtil.StringParmArray(CommentCommand, 300, "", limitSuffix, CommentQuery, out cmd, out query);
            tree.AddNodeToRoot(":CALCulate:APD:LLINe:COMMent", cmd, query);

            // One IntDataElement and one DecimalNumericParameter are shared by all four
            // point-count queries; each QueryUIAction pairs them with a different callback.
            IntDataElement intDataElement = new IntDataElement(0);
            DecimalNumericParameter<int> intParameter = new DecimalNumericParameter<int>(intDataElement);
            UIAdapters.QueryUIAction action = new UIAdapters.QueryUIAction(new int_Delegate_int(QueryDLevelXPoints), intDataElement, limitSuffix);
            query = new ScpiQuery(null, action, intParameter);

            // DLEVel and CONTrol children are added under the suffixed LLINe node before the
            // POINts query path is attached from the root.
            ScpiNode dlScpiNode = llineNode.AddChild("DLEVel");
            dlScpiNode.AddChild("CONTrol");
            tree.AddNodeToRoot(":CALCulate:APD:LLINe:DLEVel:CONTrol:POINts", null, query);

            action = new UIAdapters.QueryUIAction(new int_Delegate_int(QueryProbabilityXPoints), intDataElement, limitSuffix);
            query = new ScpiQuery(null, action, intParameter);

            ScpiNode prbltyScpiNode = llineNode.AddChild("PROBability");
            prbltyScpiNode.AddChild("CONTrol");
            tree.AddNodeToRoot(":CALCulate:APD:LLINe:PROBability:CONTrol:POINts", null, query);

            // This count and the probability count below read the same X lists as the
            // CONTrol:POINts queries.
            action = new UIAdapters.QueryUIAction(new int_Delegate_int(QueryDLevelPoints), intDataElement, limitSuffix);
            query = new ScpiQuery(null, action, intParameter);
            tree.AddNodeToRoot(":CALCulate:APD:LLINe:DLEVel:POINts", null, query);

            action = new UIAdapters.QueryUIAction(new int_Delegate_int(QueryProbabilityPoints), intDataElement, limitSuffix);
            query = new ScpiQuery(null, action, intParameter);
            tree.AddNodeToRoot(":CALCulate:APD:LLINe:PROBability:POINts", null, query);

            BooleanDataElement booleanDataElement = new BooleanDataElement(false);
            BoolParameter booleanParameter = new BoolParameter(booleanDataElement);
            // FAIL for a limit is answered from the measurement's LimitHandler, using the suffix
            // as the limit number.
            action = new UIAdapters.QueryUIAction(new bool_Delegate_int(QueryLimitFail), booleanDataElement, limitSuffix);
            query = new ScpiQuery(null, action, booleanParameter);
            tree.AddNodeToRoot(":CALCulate:" + m_measNode + ":LLINe:FAIL", null, query);

            // The trace node has its own numeric suffix, separate from the limit suffix, and
            // QueryTraceFail receives that suffix as a 1-based trace number.
            ScpiNode traceNode = tree.AddNodeToRoot(":CALCulate:" + m_measNode + ":TRACe");
            traceNode.NumericSuffix = new NumericSuffixDataElement(2);
            NumericSuffixDataElement traceSuffix = traceNode.NumericSuffix;

            booleanDataElement = new BooleanDataElement(false);
            booleanParameter = new BoolParameter(booleanDataElement);
            action = new UIAdapters.QueryUIAction(new bool_Delegate_int(QueryTraceFail), booleanDataElement, traceSuffix);
            query = new ScpiQuery(null, action, booleanParameter);
            traceNode.AddChild("FAIL", null, query);
        }

        /// <summary>
        /// Resets one limit, given by its 1-based number, to defaults: both X lists, both Y lists,
        /// method, display flag, trace, probability enum and distance level, then clears its
        /// description and comment. m_distLevAtProbValue and the Swap/Stored arrays are not in the
        /// list and keep their values. Example: DeleteLimit(2) resets index 1 of each array.
        /// </summary>
        public void DeleteLimit(int limit)
        {
            limit--;

            IDataObject[] prm = new IDataObject[]{
                m_limitXDistLevel[limit],
                m_limitXPrblty[limit],
                m_limitYDistLevel[limit],
                m_limitYPrblty[limit],
                m_apdMethod[limit],
                m_limitDisplay[limit],
                m_limitTraceType[limit],
                m_distLevAtPrblty[limit],
                m_prbltyAtDistLev[limit]
            };
            foreach (DataObject dObj in prm)
            {
                // Only parameters whose value differs from their default are reassigned.
                if (dObj.Value != dObj.DefaultValue)
                    dObj.Value = dObj.DefaultValue;
            }
            // Description and comment take the 1-based number, hence limit + 1 after the
            // decrement.
            DescriptionCommand(limit + 1, "");
            CommentCommand(limit + 1, "");

        }

        public void DeleteAllLimits()
        {
            // The loop runs from 1 to LIMIT_NUM to match DeleteLimit's 1-based argument.
            for (int i = 1; i <= ApdMeasurement.LIMIT_NUM; i++)
            {
                DeleteLimit(i);
            }
        }

        /// <summary>
        /// Writes one limit's description, by 1-based number, into a copy of the current list and
        /// assigns a new ListValue built from it. Text longer than 60 characters posts a
        /// TooMuchData error and keeps only the first 60. Example: 75 characters store characters 0
        /// to 59, and the call still completes.
        /// </summary>
        public void DescriptionCommand(int limit, string data)
        {
            limit--;
            string[] descriptionArray = (string[])m_description.Value.ToArray();

            if (data.Length > 60)
            {
                IMessageService srv = InstrumentServiceProvider.GetService<IMessageService>();
                srv.PostErrorMsg(ScpiStatusNumber.TooMuchData, "");
                descriptionArray[limit] = data.Substring(0, 60);
            }
            else
            {
                descriptionArray[limit] = data;
            }

            m_description.Value = new ListValue(descriptionArray);
        }

        /// <summary>
        /// Applies the same 60-character rule as DescriptionCommand to the comment list.
        /// </summary>
        public void CommentCommand(int limit, string data)
        {
            limit--;
            string[] commentArray = (string[])m_comment.Value.ToArray();

            if (data.Length > 60)
            {
                IMessageService srv = InstrumentServiceProvider.GetService<IMessageService>();
                srv.PostErrorMsg(ScpiStatusNumber.TooMuchData, "");
                commentArray[limit] = data.Substring(0, 60);
            }
            else
            {
                commentArray[limit] = data;
            }
            m_comment.Value = new ListValue(commentArray);
        }

        private delegate void ImmediateActionDelegate();
        /// <summary>
        /// Delegate shapes for the QueryUIAction callbacks: a suffix number goes in, and a point
        /// count or fail flag comes out.
        /// </summary>
        private delegate int int_Delegate_int(int limitNum);
        private delegate bool bool_Delegate_int(int num);


        /// <summary>
        /// Point counts are the length of the limit's X list. Both DLEVel counts read
        /// m_limitXDistLevel, and both PROBability counts read m_limitXPrblty.
        /// </summary>
        private int QueryDLevelXPoints(int limitNum)
        {
            return m_limitXDistLevel[limitNum - 1].Value.Length;
        }

        private int QueryProbabilityXPoints(int limitNum)
        {
            return m_limitXPrblty[limitNum - 1].Value.Length;
        }

        private int QueryDLevelPoints(int limitNum)
        {
            return m_limitXDistLevel[limitNum - 1].Value.Length;
        }

        private int QueryProbabilityPoints(int limitNum)
        {
            return m_limitXPrblty[limitNum - 1].Value.Length;
        }

        private bool QueryLimitFail(int limitNum)
        {
            // Returns true only when the limit's LimitPass entry is TestFail; any other state
            // reads as false.
            return m_apdMeas.LimitHandler.LimitPass[limitNum - 1] == ApdLimit.TestFail;
        }

        private bool QueryTraceFail(int traceNum)
        {
            // Same test against TracePass, indexed by trace number minus one.
            return m_apdMeas.LimitHandler.TracePass[traceNum - 1] == ApdLimit.TestFail;
        }

        public string DescriptionQuery(int limitNum)
        {
            // Casts the element at limit number minus one back to string.
            return (string)m_description.Value[limitNum - 1];
        }

        public string CommentQuery(int limitNum)
        {
            return (string)m_comment.Value[limitNum - 1];
        }
        #endregion


        /// <summary>
        /// Writes one limit, by 0-based index, to sw. It writes unit headers, the method, that
        /// method's level, "DATA", and then one "MHz, value" row per point. Output goes through sw
        /// line by line.
        /// </summary>
        public string ExportLimitString(StreamWriter sw, int limit)
        {
            StringBuilder sb = new StringBuilder();

            // Frequencies are written in MHz: Hz values are multiplied by 1E-6 below, so 1.5E9 Hz
            // becomes 1500.
            sw.WriteLine("Frequency Unit, MHz");

            IAmplitudeUnitParameter yAxisUnit = m_data.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");
            sw.WriteLine("Amplitude Unit, " + YAxisUnitsStateFactory.ConvertYAxisUnitToString(yAxisUnit));

            bool clampYLims = false;

            sw.WriteLine("APD Method, " + m_apdMethod[limit].Value);
            // Under DistLevel, the header carries the probability and the Y values are levels
            // converted to the Y axis unit. Otherwise the header carries the distance level
            // converted from dBm, and the Y values are probabilities written unconverted.
            if ((APDMethod)m_apdMethod[limit].Value == APDMethod.DistLevel)
            {
                clampYLims = true;
                sw.WriteLine("Prblty, " + m_distLevAtProbValue[limit].Value);
            }
            else
                sw.WriteLine("Dist Level, " + YAxisConversion.ConvertFromDbm(m_prbltyAtDistLev[limit].Value, yAxisUnit, m_impedance));

            double frequencyScalar = 1E-6;

            sw.WriteLine("DATA");
            double infScalar = 1000;
            // clampYLims picks the X and Y lists of the limit's method.
            double[] xPoints = clampYLims ? (double[])m_limitXDistLevel[limit].Value.ToArray() : (double[])m_limitXPrblty[limit].Value.ToArray();
            double[] yPoints = (double[])(clampYLims ? m_limitYDistLevel[limit].Value.ToArray() : m_limitYPrblty[limit].Value.ToArray());
            // yPointsClip keeps the stored values before conversion, so the clip test compares
            // against the dBm sentinel 1000 whatever the display unit.
            double[] yPointsClip = (double[])yPoints.Clone();

            if (clampYLims)
                YAxisConversion.ConvertFromDbm(yPoints, yAxisUnit, m_data.SafeGet<IImpedanceParameter>("Impedance"));

            bool prevPointClipped = false;
            // The loop stops at the shorter of the two lists. Points stored as 1000 are not
            // written, and each run of them produces one blank line. Example: Y [-20, 1000, 1000,
            // -25] at 10, 20, 30, 40 MHz writes "10, -20", a blank line, then "40, -25".
            for (int j = 0; j < xPoints.Length && j < yPoints.Length; j++)
            {
                if (yPointsClip[j] == infScalar)
                {
                    if (!prevPointClipped)
                    {
                        prevPointClipped = true;
                        sw.WriteLine("");
                    }
                }
                else
                {
                    sw.WriteLine(xPoints[j] * frequencyScalar + ", " + yPoints[j]);
                    prevPointClipped = false;
                }
            }

            return sb.ToString();
        }

        public void ImportLimitString(int limit, string text)
        {
            Regex stripSpacesAroundCommas = new Regex(@"\s*,\s*");
            Regex stripMultipleSpaces = new Regex(@"\s+");
            Regex singleArgFreqCmd = new Regex(@"freq\w* int\w*");
            Regex singleArgAmplCmd = new Regex(@"amp\w* int\w*");

            // Splits on CRLF, CR or LF, so files from any platform give the same lines.
            string[] lines = text.Split(new string[] { "\r\n", "\r", "\n" }, StringSplitOptions.None);

            limit--;

            // File frequencies are in MHz and are scaled to Hz when stored.
            double frequencyScalar = 1E6;

            bool usingMarkerForAddingLimitPoints = false;
            // DefaultValue is the Y given to gap points. It starts at +infinity until an APD
            // Method line sets it to +infinity for DistLevel or 0 for Probability.
            XYList points = new XYList(Double.PositiveInfinity);

            // Surrounding spaces, quotes and tabs are trimmed. A text with fewer than three lines
            // throws at this indexing.
            DescriptionCommand(limit + 1, lines[1].Trim(new char[] { ' ', '\"', '\t' }));
            CommentCommand(limit + 1, lines[2].Trim(new char[] { ' ', '\"', '\t' }));

            // Amplitudes are read as dBm until an amplitude unit line appears.
            AntennaAmplitudeUnit ampUnit = AntennaAmplitudeUnit.dBm;

            for (int j = 5; j < lines.Length; j++)
            {

                // Whitespace around commas is removed during the split: "10 , -20" gives ["10",
                // "-20"], and a blank line gives [""].
                string[] lineArgs = stripSpacesAroundCommas.Split(lines[j].Trim());

                // A blank line after at least one point arms the gap marker. Blank lines before
                // the first point are ignored.
                if (lineArgs[0] == "")
                {
                    if (points.Length > 0)
                    {
                        if (!usingMarkerForAddingLimitPoints)
                        {
                            usingMarkerForAddingLimitPoints = true;
                        }
                    }
                }
                else if (lineArgs.Length == 2)
                {
                    double w;
                    if (double.TryParse(lineArgs[0], out w))
                    {
                        // The gap closes at the next numeric row with two points at DefaultValue:
                        // one at points.LastX and one at the new frequency. Example: rows "10,
                        // -20", blank, "30, -25" give (10E6, -20), (10E6, inf), (30E6, inf),
                        // (30E6, -25) under DistLevel.
                        if (usingMarkerForAddingLimitPoints)
                        {
                            points.Add(new XYPair(points.LastX, points.DefaultValue));
                            points.Add(new XYPair(frequencyScalar * double.Parse(lineArgs[0]), points.DefaultValue));
                            usingMarkerForAddingLimitPoints = false;
                        }

                        double freq;
                        double val;
                        // A point is added only if both fields parse. For example, "10, abc" adds
                        // nothing, though a pending gap is still inserted.
                        if (double.TryParse(lineArgs[0], out freq) && double.TryParse(lineArgs[1], out val))
                            points.Add(new XYPair(frequencyScalar * freq, val));
                    }
                    else
                    {
                        // Labels are lowercased and runs of whitespace are collapsed to one space,
                        // so "APD   Method" matches "apd method".
                        string label = stripMultipleSpaces.Replace(lineArgs[0].ToLower(), " ");
                        string parameterString = lineArgs[1].ToLower();

                        // An amplitude unit line fails the whole import if its per-MHz state
                        // differs from the instrument's current state. Otherwise it resets the
                        // limit, which clears anything set by earlier method, level and point
                        // lines, so this line must come before them. Description and comment are kept.
                        if (label == "amplitude unit")
                        {
                            ampUnit = YAxisUnitsStateFactory.ConvertStringToYAxisUnit(parameterString);

                            bool isPerMHz = m_data.SafeGet<IBooleanParameter>("PerMHzState").Value;
                            if (isPerMHz != PerMHzUtilities.IsPerMHz(ampUnit))
                                throw new Exception(String.Format(MessageResource.MsgImportRelUnitMismatch, (isPerMHz) ? EnumDisplayNames.CommonOff : EnumDisplayNames.CommonOn));

                            DeleteLimit(limit + 1);
                            DescriptionCommand(limit + 1, lines[1].Trim(new char[] { ' ', '\"', '\t' }));
                            CommentCommand(limit + 1, lines[2].Trim(new char[] { ' ', '\"', '\t' }));
                        }
                        else if (String.Compare(label, "apd method") == 0)
                        {
                            // The method and the gap default change together, so gap points
                            // written after this line use the new method's default.
                            if (parameterString.Substring(0, 9) == "distlevel")
                            {
                                m_apdMethod[limit].Value = APDMethod.DistLevel;
                                points.DefaultValue = Double.PositiveInfinity;
                            }
                            else if (parameterString.Substring(0, 11) == "probability")
                            {
                                m_apdMethod[limit].Value = APDMethod.Probability;
                                points.DefaultValue = 0;
                            }
                        }
                        else if (String.Compare(label, "dist level") == 0)
                        {
                            // The level is converted to dBm using the amplitude unit seen so far.
                            // A value that does not parse is ignored.
                            double distLvl;
                            if (double.TryParse(parameterString, out distLvl))
                                m_prbltyAtDistLev[limit].Value = YAxisConversion.ConvertToDbm(distLvl, ampUnit, m_data.SafeGet<IImpedanceParameter>("Impedance"));
                        }
                        else if (String.Compare(label, "prblty") == 0)
                        {
                            double prblty;
                            if (double.TryParse(parameterString, out prblty))
                                m_distLevAtProbValue[limit].Value = prblty;
                        }

                        //Ignored Labels
                        else if ((String.Compare(label, "data") == 0) || (String.Compare(label, "frequency unit") == 0))
                        {
                        }
                        else
                        {
                            // An unknown label aborts the import; settings already changed for
                            // this limit stay changed.
                            throw new Exception("Import limit : Don't understand \"" + label + "\"");
                        }
                    }
                }
            }

            double[] x;
            double[] y;

            // Points are split into parallel X and Y arrays, in the order they were added.
            points.toArray(out x, out y);
            double[] yOriginal = (double[])y.Clone();

            // Under DistLevel, Y values are converted from ampUnit to dBm. Infinite points,
            // detected in yOriginal because y has been converted, are then stored as ±1000, the
            // bounds of m_absoluteLimitAmpls and the value export treats as clipped.
            if ((APDMethod)m_apdMethod[limit].Value == APDMethod.DistLevel)
            {
                YAxisConversion.ConvertToDbm(y, ampUnit, m_data.SafeGet<IImpedanceParameter>("Impedance"));
                for (int i = 0; i < y.Length; i++)
                {
                    if (yOriginal[i] == double.PositiveInfinity)
                        y[i] = 1000;
                    if (yOriginal[i] == double.NegativeInfinity)
                        y[i] = -1000;
                }
                m_limitXDistLevel[limit].Value = new ListValue((Array)x);
                m_limitYDistLevel[limit].Value = new ListValue(y);
            }
            else
            {
                // Probability Y values are stored as read, with no unit conversion.
                m_limitXPrblty[limit].Value = new ListValue((Array)x);
                m_limitYPrblty[limit].Value = new ListValue(y);
            }

            // The imported limit is shown whatever its previous display state.
            m_limitDisplay[limit].Value = true;
        }
    }
}
