/*
 * Builds and fetches the measurement's parameters and result vectors, and answers result queries
 * by index. GetAppDatabase must run before CreateDataObjects, because the center frequency limits
 * and defaults are read from m_platformDB and the display factory is given m_data.
 * CreateDataObjects adds parameter factories to one StateFactoryManager and then fetches the
 * parameters it needs by key from DataDictionary. Where a parameter may already exist, such as the
 * center frequency or its step, the existing one is reused and otherwise a new one is created;
 * either way its limits and defaults are then set here. CreateMeasReadFetch relies on
 * m_ResultsVectors from CreateDataObjects, and its delegate UpdateMeasReadFetchData maps each
 * query index to raw IQ data, scalar results, a result vector or an invalid-result placeholder.
 */
using System;
using System.Collections;
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.MAC.PhysicsEnums;
using BriroDor.Measurements.Misc;
using BriroDor.Types;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ISDBTEvmMeasurement
{
    public partial class ISDBTEvmMeasurement : MeasurementBase, IIQCaptureMeasurement
    {
        /// <summary>
        /// The parent application serves as the data container. m_platformDB is the hashtable that
        /// supplies the frequency limits and defaults unboxed to double below, so an entry that is
        /// not a boxed double fails there with an InvalidCastException.
        /// </summary>
        private void GetAppDatabase()
        {
            IDataContainer dataContainer = _parentApp;

            if (dataContainer != null)
            {
                m_data = dataContainer.DataDictionary;
                m_platformDB = m_data.SafeGet<Hashtable>("PlatformDatabase");
            }
            else
            {
                throw new Exception("Could not cast m_parentApp into IDataContainer");
            }
        }
        /// <summary>
        /// Both counters get the same handling: save/recall type NtFilterAll, a null SCPI command
        /// and query, and a fixed key string.
        /// </summary>
        private void ConnectWithScpiAndSaveRecall()
        {
            this._numSetPoints.SaveRecallType = SaveRecallType.NtFilterAll;
            this.ScpiExtender.SetScpiCommand(this._numSetPoints, null);
            this.ScpiExtender.SetScpiQuery(this._numSetPoints, null);
            this._numSetPoints.Key = "Number of Set Points";

            this._setPointCounter.SaveRecallType = SaveRecallType.NtFilterAll;
            this.ScpiExtender.SetScpiCommand(this._setPointCounter, null);
            this.ScpiExtender.SetScpiQuery(this._setPointCounter, null);
            this._setPointCounter.Key = "Set Point Counter";
        }
        /// <summary>
        /// Each factory is added with true, and the SafeGet lookups that follow come after the Add
        /// calls before them. Moving a lookup above a factory changes which parameters are present
        /// when it runs.
        /// </summary>
        private void CreateDataObjects()
        {
            var stateFactoryManager = new StateFactoryManager(DataDictionary, ScpiExtender);
            stateFactoryManager.Add(new DiagAcqParamFactory(DataDictionary, ScpiName, null), true);
            this.m_diagAcqParamsEvents = new DiagAcqParamEventHandlers(DataDictionary, ScpiName);
            // The diagnostic acquisition events are set to a DAC physics source location with no
            // signal input.
            this.m_diagAcqParamsEvents.PhysicsSourceLocationType = LocationType.Dac;
            this.m_diagAcqParamsEvents.SignalInput = Types.SignalInput.None;

            stateFactoryManager.Add(new TriggerParamFactory(DataDictionary, ScpiName, MeasConfig.SupportBBIQ), true);
            this._triggerParamEvents = new TriggerParamEvents(DataDictionary, EventsManager);
            TriggerDepFactory.AddDeps(_dependencyResolver, DataDictionary, true, false, true, true);
            // External trigger 1, External 2 and IF power are marked as unsupported trigger
            // sources for this measurement.
            TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.ExternalTriggerOne, false);
            TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.External2, false);
            TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.IfPower, false);
            // Runs after the trigger factory has been added and the trigger dependencies
            // registered.
            BindTriggerLevelsToScalePerDiv();

            _averageMode = DataDictionary.SafeGet<IExpRepeatParameter>("Average Mode");
            _averageState = DataDictionary.SafeGet<IBooleanParameter>("Average State");
            _averageNumber = DataDictionary.SafeGet<IIntParameter>("Average Number");
            _averageCounter = DataDictionary.SafeGet<IIntParameter>("Average Counter");
            // Only the label shown to the user changes; the lookup key stays "Average Number".
            this._averageNumber.DisplayName = "Avg/Hold Number";

            stateFactoryManager.Add(new IQCommonParamFactory(DataDictionary), true);

            #region Center Frequency

            // A center frequency parameter already in the dictionary is reused; otherwise an
            // input-frequency set parameter is built with its SCPI root and node strings and the
            // platform database.
            if (DataDictionary.Contains("Center Frequency"))
            {
                m_CenterFreq = DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency");
            }
            else
            {
                m_CenterFreq = Keysight.SA.Data.InputFreqSetParameter.CreateInputFreqSetParameter
                    ("[:SENSe]:FREQuency", ":CENTer", m_platformDB, "ISDBT-EVM:CF");
            }

            m_CenterFreq.Accuracy = AccuracyFactory.Complex(11, 0);
            m_CenterFreq.FormatString = "{0:A11}Hz";
            m_CenterFreq.Key = "Center Frequency";
            // The parameter is stored under its key whether it was reused or newly created.
            DataDictionary.Add("Center Frequency", m_CenterFreq);
            m_CenterFreq.DisplayName = BriroDor.Application.ResourceCatalog.SoftpanelResources.CenterFreq;

            // The cast succeeds only when the parameter is an InputFreqSetParameter, for example
            // when it was created just above. Its per-input sub-parameters then get separate
            // limits.
            Keysight.SA.Data.InputFreqSetParameter cfSetParam = m_CenterFreq as Keysight.SA.Data.InputFreqSetParameter;

            if (cfSetParam != null)
            {
                IFrequencyParameter cfRF = cfSetParam.GetFreqParm(BriroDor.Types.SignalInput.Rf);
                // 4.74e8 Hz is a 474 MHz RF default. Value is set after DefaultValue, so the
                // current value starts at that default.
                cfRF.DefaultValue = 4.74e8;
                cfRF.Value = cfRF.DefaultValue;
                cfRF.MaxValue = (double)m_platformDB["FreqMax"];
                cfRF.MinValue = (double)m_platformDB["FreqMin"];

                // The BbIQ default and range come entirely from the platform database rather than
                // from constants.
                IFrequencyParameter cfBbiq = cfSetParam.GetFreqParm(BriroDor.Types.SignalInput.BbIQ);
                cfBbiq.DefaultValue = (double)m_platformDB["BbiqCFDefault"];
                cfBbiq.Value = cfBbiq.DefaultValue;
                cfBbiq.MinValue = (double)m_platformDB["BbiqFreqMin"];
                cfBbiq.MaxValue = (double)m_platformDB["BbiqFreqMax"];
            }
            else
            {
                // In this fallback the dictionary's parameter is not saved or recalled. Its remote
                // command is set up separately below.
                m_CenterFreq = DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency");
                m_CenterFreq.Accuracy = AccuracyFactory.Complex(11, 0);
                m_CenterFreq.Key = "Center Frequency";
                m_CenterFreq.FormatString = "{0:A11}Hz";
                m_CenterFreq.FormattedValue = "10.000000000 GHz";
                m_CenterFreq.MaxValue = (double)m_platformDB["FreqMax"];
                m_CenterFreq.MinValue = (double)m_platformDB["FreqMin"];
                m_CenterFreq.DefaultValue = (double)m_platformDB["CFDefault"];
                m_CenterFreq.Value = m_CenterFreq.DefaultValue;
                m_CenterFreq.SaveRecallType = SaveRecallType.None;
                m_CenterFreq.DisplayName = BriroDor.Application.ResourceCatalog.SoftpanelResources.CenterFreq;
            }

            // A set parameter creates its own SCPI commands for each input; otherwise only the
            // plain center frequency command is registered on m_CenterFreq.
            if (cfSetParam != null)
            {
                cfSetParam.CreateScpi(ScpiExtender);
            }
            else
            {
                ScpiExtender.SetScpiCommand(m_CenterFreq, "[:SENSe]:FREQuency:CENTer");
            }

            #endregion

            #region Center Frequency Step

            // The step parameter is reused if present and created otherwise. Its accuracy, limits,
            // default and value are then overwritten in both cases.
            if (DataDictionary.Contains("Center Frequency Step"))
            {
                m_centerFreqStep = DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency Step");
            }
            else
            {
                m_centerFreqStep = new FrequencyParameter();
                m_centerFreqStep.Key = "Center Frequency Step";
                DataDictionary.Add("Center Frequency Step", m_centerFreqStep);
            }
            m_centerFreqStep.Accuracy = AccuracyFactory.Complex(11, 0);
            m_centerFreqStep.FormatString = "{0:A11}Hz";
            m_centerFreqStep.DisplayName = BriroDor.Application.ResourceCatalog.SoftpanelResources.CFStep;
            // Default step is 8 MHz (8e6 Hz), allowed from 100 Hz to 50 GHz (50.0e9 Hz). Value is
            // reset to that default and the step is excluded from save/recall.
            m_centerFreqStep.DefaultValue = 8e6;
            m_centerFreqStep.MaxValue = 50.0e9;
            m_centerFreqStep.MinValue = 100;
            m_centerFreqStep.Value = m_centerFreqStep.DefaultValue;
            m_centerFreqStep.SaveRecallType = SaveRecallType.None;

            if (DataDictionary.Contains("Center Frequency Step State"))
            {
                m_centerFreqStepState = DataDictionary.SafeGet<IBooleanParameter>("Center Frequency Step State");
            }
            else
            {
                m_centerFreqStepState = new BooleanParameter();
                m_centerFreqStepState.Key = "Center Frequency Step State";
                DataDictionary.Add("Center Frequency Step State", m_centerFreqStepState);
            }

            m_centerFreqStepState.DisplayName = "";
            // The step state defaults to on and is reset to it. Unlike the step itself, it uses
            // FilterExceptFactory for save/recall.
            m_centerFreqStepState.DefaultValue = true;
            m_centerFreqStepState.Value = m_centerFreqStepState.DefaultValue;
            m_centerFreqStepState.SaveRecallType = SaveRecallType.FilterExceptFactory;

            #endregion

            #region Attenuation

            stateFactoryManager.Add(new AttenParamFactory(DataDictionary), true);
            // Both default and current value are set to false, so automatic mechanical attenuation
            // stays off even after a reset to defaults.
            this.DataDictionary.SafeGet<IBooleanParameter>("UseMechAttenAuto").DefaultValue = false;
            this.DataDictionary.SafeGet<IBooleanParameter>("UseMechAttenAuto").Value = false;
            m_MechAtten = this.DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten");
            m_AutoCalcMechAtten = this.DataDictionary.SafeGet<IDoubleParameter>("AutoCalcMechAttenValue");
            m_ElecAtten = this.DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Electrical Atten");
            m_AutoCalcElecAtten = this.DataDictionary.SafeGet<IDoubleParameter>("AutoCalcElecAttenValue");
            m_ElecAttenOnOff = this.DataDictionary.SafeGet<IBooleanParameter>("Electrical Atten State");
            m_ElecAttBypass = this.DataDictionary.SafeGet<IBooleanParameter>("Electrical Atten Bypass");
            m_ElecAttenAvailable = this.DataDictionary.SafeGet<IBooleanParameter>("ElecAttenuationAvailable");
            m_TotalAttenuation = this.DataDictionary.SafeGet<IRelativeAmplitudeParameter>("TotalAtten");
            m_EnforceAutoAtten = DataDictionary.SafeGet<IBooleanParameter>("_EnforceAutoAtten");

            #endregion

            #region Preselector

            stateFactoryManager.Add(new PreselectorParamStateFactory(DataDictionary), true);
            m_PreselAdjust = DataDictionary.SafeGet<IFrequencyParameter>("Preselector Adjust");
            this._preselectorEvents = new PreselectorParamEvents(DataDictionary, EventsManager);
            // Unlike the center frequency step, this parameter is always newly created and added
            // under its own Key, with dither on by default.
            m_adcDitherState = new BooleanParameter();
            m_adcDitherState.Key = "AdcDitherState";
            DataDictionary.Add(m_adcDitherState.Key, m_adcDitherState);
            m_adcDitherState.DefaultValue = true;
            m_adcDitherState.Value = m_adcDitherState.DefaultValue;

            #endregion

            stateFactoryManager.Add(new XScaleParamsStateFactory(DataDictionary), true);
            stateFactoryManager.Add(new YScaleParamsStateFactory(DataDictionary), true);
            stateFactoryManager.Add(new DisplayParmsStateFactory(m_data), true);
            // The view enum and its numeric form are paired in InitDependencyResolver, where each
            // dependency info takes both fields.
            this.m_ViewType = DataDictionary.SafeGet<IEnumParameter>("DispViewType");
            this.m_ViewTypeNum = DataDictionary.SafeGet<IIntParameter>("DispViewTypeNum");
            this.m_apertureForGD = DataDictionary.SafeGet<IDoubleParameter>("Aperture");
            stateFactoryManager.Add(new PeakTableStateFactory(DataDictionary), true);

            //Meas Setup Params
            stateFactoryManager.Add(new MeasSetupStateFactory(this, DataDictionary), true);
            m_NormalizeState = DataDictionary.SafeGet<IBooleanParameter>("NormalizeState");
            m_RefTraceExistFlag = DataDictionary.SafeGet<IBooleanParameter>("RefTraceExistFlag");

            #region IF Gain

            m_IfGainAutoMan = DataDictionary.SafeGet<IBooleanParameter>("IFGainAuto");
            m_IfGainOnOff = DataDictionary.SafeGet<IBooleanParameter>("IFGain");
            // IF gain on/off changes go through the same restart registration used for
            // m_dataSource in InitializeDataObjectHandlers.
            RegisterWithRestartHandler(m_IfGainOnOff);

            #endregion

            //Results State Params
            stateFactoryManager.Add(new ResultsStateFactory(), true);
            // m_ResultsVectors and m_InvalidResults are indexed the same way.
            // UpdateMeasReadFetchData returns the invalid-results entry at an index when the
            // vector there holds no valid data.
            this.m_ResultsVectors = DataDictionary.SafeGet<
                SAListParameterArray<float>>("MeasReadFetch");
            this.m_InvalidResults = DataDictionary.SafeGet<SAListParameterArray<float>>(
                    "MEAS/READ/FETC Invalid Results");
            // Per-segment results; each of MER, MagE and PE has a plain vector and a Pk-prefixed
            // counterpart, and the per-layer and per-super-segment groups below follow the same
            // pattern.
            this.m_MERvsSegmentV = DataDictionary.SafeGet<SAListParameter<float>>("MERvsSegment");
            this.m_PkMERvsSegmentV = DataDictionary.SafeGet<SAListParameter<float>>("PkMERvsSegment");
            this.m_MagEvsSegmentV = DataDictionary.SafeGet<SAListParameter<float>>("MagEvsSegment");
            this.m_PkMagEvsSegmentV = DataDictionary.SafeGet<SAListParameter<float>>("PkMagEvsSegment");
            this.m_PEvsSegmentV = DataDictionary.SafeGet<SAListParameter<float>>("PEvsSegment");
            this.m_PkPEvsSegmentV = DataDictionary.SafeGet<SAListParameter<float>>("PkPEvsSegment");

            this.m_MERvsLayerV = DataDictionary.SafeGet<SAListParameter<float>>("MERvsLayer");
            this.m_PkMERvsLayerV = DataDictionary.SafeGet<SAListParameter<float>>("PkMERvsLayer");
            this.m_MagEvsLayerV = DataDictionary.SafeGet<SAListParameter<float>>("MagEvsLayer");
            this.m_PkMagEvsLayerV = DataDictionary.SafeGet<SAListParameter<float>>("PkMagEvsLayer");
            this.m_PEvsLayerV = DataDictionary.SafeGet<SAListParameter<float>>("PEvsLayer");
            this.m_PkPEvsLayerV = DataDictionary.SafeGet<SAListParameter<float>>("PkPEvsLayer");

            this.m_MERvsSuperSegmentV = DataDictionary.SafeGet<SAListParameter<float>>("MERvsSuperSegment");
            this.m_PkMERvsSuperSegmentV = DataDictionary.SafeGet<SAListParameter<float>>("PkMERvsSuperSegment");
            this.m_MagEvsSuperSegmentV = DataDictionary.SafeGet<SAListParameter<float>>("MagEvsSuperSegment");
            this.m_PkMagEvsSuperSegmentV = DataDictionary.SafeGet<SAListParameter<float>>("PkMagEvsSuperSegment");
            this.m_PEvsSuperSegmentV = DataDictionary.SafeGet<SAListParameter<float>>("PEvsSuperSegment");
            this.m_PkPEvsSuperSegmentV = DataDictionary.SafeGet<SAListParameter<float>>("PkPEvsSuperSegment");

            #region Marker

            // The handler is created first because the marker factory takes it as an argument, and
            // it is initialized only after that factory has been added.
            this.m_markerDataHandler =new MarkerDataHandler(MarkerDataHandler.MARKER_NUM,DataDictionary);
            stateFactoryManager.Add(new MarkerParamsStateFactory(this,MarkerDataHandler.MARKER_NUM,m_markerDataHandler), true);
            //Marker data handler對應一個marker factory, 所以特別initial.
            m_markerDataHandler.Initialize();

            #endregion

            stateFactoryManager.Add(new BBIQRangeParamFactory(DataDictionary,
                false, "EVM"), true);
            stateFactoryManager.Add(new MicrowavePathStateFactory(DataDictionary), true);
            stateFactoryManager.Add(new DVBCommonStateFactory(DataDictionary), true);
            // These six fields are subscribed to in InitializeDataObjectHandlers. They get values
            // only here, after the DVB common factory is added.
            this.m_radioBW = this.DataDictionary.SafeGet<IEnumParameter>("Radio BW");
            this.m_LASegCount = this.DataDictionary.SafeGet<IIntParameter>("Layer A Segment Count");
            this.m_dispType = this.DataDictionary.SafeGet<IEnumParameter>("LayerSegSelect");
            this.m_superSegIndex = this.DataDictionary.SafeGet<IIntParameter>("SuperSegIndex");
            this.m_layerType = this.DataDictionary.SafeGet<IEnumParameter>("LayerIndex");
            this.m_segIndex = this.DataDictionary.SafeGet<IIntParameter>("SegIndex");
        }
        private void CreateMeasReadFetch()
        {
            // The highest index is passed, for example 10 for a results array of size 11, together
            // with the delegate that supplies the value at each index.
            this._measReadFetch = new MeasReadFetch(ScpiName, m_ResultsVectors.Size - 1,
                true, new MeasReadFetch.ListValueQueryDelagate(UpdateMeasReadFetchData));
        }
        /// <summary>
        /// Index mapping: 0 returns the "IqRawData" list and 1 returns UpdateScalarResults. Any
        /// other index below Size returns that vector, or the invalid-results entry at the same
        /// index when the vector is empty or starts with negative infinity. An index of Size or
        /// more returns a single NaN. Example with Size 5: index 3 holding [-inf, ...] yields
        /// m_InvalidResults[3], and index 5 yields {NaN}.
        /// </summary>
        private ListValue UpdateMeasReadFetchData(int index)
        {
            if (index < m_ResultsVectors.Size)
            {
                if (index == 1)
                {
                    //Scalar
                    return UpdateScalarResults();
                }
                if (index == 0)
                {
                    //Raw IQ
                    return DataDictionary.SafeGet<SAListParameter<float>>("IqRawData").Value;
                }
                //Vectors
                SAListValue<float> vector = m_ResultsVectors[index].Value;
                if ((vector.Length == 0 || vector[0] == float.NegativeInfinity))
                {
                    return m_InvalidResults[index].Value;
                }
                return vector;
            }
            // The single-NaN array is stored in the readFetchScalarArray field, replacing whatever
            // it held before.
            readFetchScalarArray = new[] { float.NaN };
            return new SAListValue<float>(readFetchScalarArray);
        }
    }

}
