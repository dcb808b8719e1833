/*
 * Creates and configures the ACPR measurement's data objects. InitializeComponent sets defaults,
 * limits and SCPI bindings, and CreateMembers builds further objects in a fixed order.
 */
using System.ComponentModel;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Drawing;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using License = Keysight.Ccl.Api.Internal.License;
using BriroDor.Application;
using BriroDor.Data;
using BriroDor.Measurements;
using BriroDor.Types;
using System.Resources;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Acpr
{
    using SpectrumWindow = BriroDor.Data.ENumWindow;

    public partial class AcprMeasurement : MeasurementBase, IAcprSpanCalculation, IAcpOuterOffsetSetupValueProvider, IAcpTraceAndNumericResults
    {
        /// <summary>
        /// The underscore-prefixed parameters are configured here but not created here, so they
        /// must already exist when this runs.
        /// </summary>
        private void InitializeComponent()
        {
            //##### Create Data Objects
            m_fullSpan = new Keysight.SA.Data.ImmediateAction();
            m_lastSpan = new Keysight.SA.Data.ImmediateAction();
            m_markerAllOff = new Keysight.SA.Data.ImmediateAction();
            m_markerMax = new Keysight.SA.Data.ImmediateAction();
            m_markerNextLower = new Keysight.SA.Data.ImmediateAction();
            m_markerNextLeft = new Keysight.SA.Data.ImmediateAction();
            m_markerNextRight = new Keysight.SA.Data.ImmediateAction();
            m_markerMin = new Keysight.SA.Data.ImmediateAction();
            m_markerPkToPk = new Keysight.SA.Data.ImmediateAction();
            m_resultTraceArray = new Keysight.SA.Data.SAListParameterArray<float>();
            m_zeroSpanTrace = new Keysight.SA.Data.SAListParameter<float>();
            m_zeroSpanSyncTrace = new Keysight.SA.Data.SAListParameter<float>();
            m_numOfCarriersChangedFlag = new Keysight.SA.Data.BooleanParameter();
            m_referenceCarrierModeChangedFlag = new Keysight.SA.Data.BooleanParameter();
            //
            // ----- m_averageMode
            //

            this.ScpiExtender.SetScpiCommand(_averageMode, "[:SENSe]:ACPower:AVERage:TCONtrol");
            this.ScpiExtender.SetScpiQuery(_averageMode, "[:SENSe]:ACPower:AVERage:TCONtrol");

            //
            // ----- m_averageState
            //
            _averageState.DefaultValue = true;
            _averageState.FormattedValue = "On";
            this.ScpiExtender.SetScpiCommand(_averageState, "[:SENSe]:ACPower:AVERage[:STATe]");
            this.ScpiExtender.SetScpiQuery(_averageState, "[:SENSe]:ACPower:AVERage[:STATe]");

            _averageState.Value = true;
            //
            // ----- m_averageNumber
            //
            _averageNumber.DefaultValue = 10;
            _averageNumber.DisplayName = "Avg/Hold Number";
            _averageNumber.MaxValue = 1000;
            _averageNumber.MinValue = 1;
            _averageNumber.StepProvider = new BriroDor.Measurements.ConstantStepProvider(10);
            this.ScpiExtender.SetScpiCommand(_averageNumber, "[:SENSe]:ACPower:AVERage:COUNt");
            this.ScpiExtender.SetScpiQuery(_averageNumber, "[:SENSe]:ACPower:AVERage:COUNt");
            //
            // ----- m_averageCounter
            //
            _averageCounter.SaveRecallType = SaveRecallTypes.Setting;
            this.ScpiExtender.SetScpiCommand(_averageCounter, null);
            this.ScpiExtender.SetScpiQuery(_averageCounter, null);
            //
            // ----- m_numSetPoints
            //
            this.ScpiExtender.SetScpiCommand(_numSetPoints, null);
            this.ScpiExtender.SetScpiQuery(_numSetPoints, null);
            //
            // ----- m_setPointCounter
            //
            _setPointCounter.SaveRecallType = SaveRecallTypes.Setting;
            this.ScpiExtender.SetScpiCommand(_setPointCounter, null);
            this.ScpiExtender.SetScpiQuery(_setPointCounter, null);
            //
            // ----- m_isPausing
            //
            _isPausing.AllowReentrantCalls = false;
            _isPausing.CustomerVisible = true;
            _isPausing.DisabledErrorMessage = "";
            _isPausing.DisplayName = "";
            _isPausing.FormatProvider = null;
            _isPausing.FormattedValue = "Off";
            _isPausing.Key = "m_isPausing";
            _isPausing.SaveRecallType = SaveRecallTypes.Setting;
            this.ScpiExtender.SetScpiCommand(_isPausing, null);
            this.ScpiExtender.SetScpiQuery(_isPausing, null);
            _isPausing.Value = false;
            _isPausing.WrapAround = true;
            //
            // ----- m_fullSpan
            //
            m_fullSpan.CallbackDelegate = null;
            m_fullSpan.CustomerVisible = true;
            m_fullSpan.DisabledErrorMessage = "";
            m_fullSpan.IsArray = false;
            m_fullSpan.MethodParameters = null;
            m_fullSpan.ScpiParameters = null;
            //
            // ----- m_lastSpan
            //
            m_lastSpan.CallbackDelegate = null;
            m_lastSpan.CustomerVisible = true;
            m_lastSpan.DisabledErrorMessage = "";
            m_lastSpan.IsArray = false;
            m_lastSpan.MethodParameters = null;
            m_lastSpan.ScpiParameters = null;
            //
            // ----- m_markerAllOff
            //
            m_markerAllOff.CallbackDelegate = null;
            m_markerAllOff.CustomerVisible = true;
            m_markerAllOff.DisabledErrorMessage = "";
            m_markerAllOff.IsArray = false;
            m_markerAllOff.MethodParameters = null;
            m_markerAllOff.ScpiParameters = null;
            //
            // ----- m_markerMax
            //
            m_markerMax.CallbackDelegate = null;
            m_markerMax.CustomerVisible = true;
            m_markerMax.DisabledErrorMessage = "";
            m_markerMax.IsArray = true;
            m_markerMax.MethodParameters = null;
            m_markerMax.ScpiParameters = null;
            //
            // ----- m_markerNextLower
            //
            m_markerNextLower.CallbackDelegate = null;
            m_markerNextLower.CustomerVisible = true;
            m_markerNextLower.DisabledErrorMessage = "";
            m_markerNextLower.IsArray = true;
            m_markerNextLower.MethodParameters = null;
            m_markerNextLower.ScpiParameters = null;
            //
            // ----- m_markerNextLeft
            //
            m_markerNextLeft.CallbackDelegate = null;
            m_markerNextLeft.CustomerVisible = true;
            m_markerNextLeft.DisabledErrorMessage = "";
            m_markerNextLeft.IsArray = true;
            m_markerNextLeft.MethodParameters = null;
            m_markerNextLeft.ScpiParameters = null;
            //
            // ----- m_markerNextRight
            //
            m_markerNextRight.CallbackDelegate = null;
            m_markerNextRight.CustomerVisible = true;
            m_markerNextRight.DisabledErrorMessage = "";
            m_markerNextRight.IsArray = true;
            m_markerNextRight.MethodParameters = null;
            m_markerNextRight.ScpiParameters = null;
            //
            // ----- m_markerMin
            //
            m_markerMin.CallbackDelegate = null;
            m_markerMin.CustomerVisible = true;
            m_markerMin.DisabledErrorMessage = "";
            m_markerMin.IsArray = true;
            m_markerMin.MethodParameters = null;
            m_markerMin.ScpiParameters = null;
            //
            // ----- m_markerPkToPk
            //
            m_markerPkToPk.CallbackDelegate = null;
            m_markerPkToPk.CustomerVisible = true;
            m_markerPkToPk.DisabledErrorMessage = "";
            m_markerPkToPk.IsArray = true;
            m_markerPkToPk.MethodParameters = null;
            m_markerPkToPk.ScpiParameters = null;
            //
            // ----- m_resultTraceArray
            //

            this.ScpiExtender.SetArrayScpiCommand(m_resultTraceArray, null, false);
            this.ScpiExtender.SetArrayScpiQuery(m_resultTraceArray, null, false);

            m_resultTraceArray.CustomerVisible = true;
            m_resultTraceArray.DefaultValue = null;
            m_resultTraceArray.DisabledErrorMessage = "";
            m_resultTraceArray.Key = "m_resultTraceArray";
            m_resultTraceArray.SaveRecallType = SaveRecallTypes.None;
            m_resultTraceArray.Size = TRACE_NUM;

            //
            // ----- m_zeroSpanTrace
            //

            this.ScpiExtender.SetScpiCommand(m_zeroSpanTrace, null);
            this.ScpiExtender.SetScpiQuery(m_zeroSpanTrace, null);

            m_zeroSpanTrace.CustomerVisible = true;
            m_zeroSpanTrace.DisabledErrorMessage = "";
            m_zeroSpanTrace.Key = "m_zeroSpanTrace";
            m_zeroSpanTrace.SaveRecallType = SaveRecallTypes.None;
            //
            // ----- m_zeroSpanSyncTrace
            //

            this.ScpiExtender.SetScpiCommand(m_zeroSpanSyncTrace, null);
            this.ScpiExtender.SetScpiQuery(m_zeroSpanSyncTrace, null);
            m_zeroSpanSyncTrace.CustomerVisible = true;
            m_zeroSpanSyncTrace.DisabledErrorMessage = "";
            m_zeroSpanSyncTrace.Key = "m_zeroSpanSyncTrace";
            m_zeroSpanSyncTrace.SaveRecallType = SaveRecallTypes.None;
            //
            // ----- m_numOfCarriersChangedFlag
            //
            m_numOfCarriersChangedFlag.Key = "NumberOfCarriersChangedFlag";
            m_numOfCarriersChangedFlag.DefaultValue = false;
            m_numOfCarriersChangedFlag.Value = false;

            //
            // -----  m_referenceCarrierModeChangedFlag
            //
            m_referenceCarrierModeChangedFlag.Key = "ReferenceCarrierModeChangedFlag";
            m_referenceCarrierModeChangedFlag.DefaultValue = false;
            m_referenceCarrierModeChangedFlag.Value = false;
        }
    }

    public partial class AcprMeasurement
    {
        private void CreateMembers()
        {
            // The factory is disposed before CreateCommonObjects runs, so its scope covers only
            // CreateDataObjects.
            using (StateFactoryManager f = new StateFactoryManager(this.DataDictionary, this.ScpiExtender))
            {
                CreateDataObjects(f);
            }

            CreateCommonObjects();
            ConfigureObjects();
            MappingYAxisUnitParam();

        }
    }
}
