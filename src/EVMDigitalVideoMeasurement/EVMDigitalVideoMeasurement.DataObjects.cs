/*
 * Builds the measurement's parameters in the shared data dictionary and serves its results to SCPI
 * MEAS/READ/FETCh queries. CreateDataObjects adds state factories to a StateFactoryManager. It
 * then looks up or creates the parameters it keeps in fields and sets their defaults, ranges and
 * display names. CreateMeasReadFetch must run after CreateDataObjects, because it sizes the query
 * handler from the results array that method fetches. Each query calls UpdateMeasReadFetchData
 * with an index. It answers with the raw IQ vector, the packed scalars from UpdateScalarResults, a
 * stored result vector, or that vector's invalid-results counterpart.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BriroDor.Application;
using BriroDor.Data;
using BriroDor.Hooks;
using BriroDor.MAC;
using pe = BriroDor.MAC.PhysicsEnums;
using BriroDor.Vsa.Measurement;
using OfflSvc = BriroDor.MAC.OfflSvc;
using BriroDor.BackusDsp;
using BriroDor.Physics;
using BriroDor.Application.ResourceCatalog;
using BriroDor.Measurements.Misc;
using BriroDor.Instrument;
using BriroDor.Vsa.Assets;
using BriroDor.Graph.DrawEngine;
using BriroDor.Types;
using Keysight.Ccl.Api.UI;
using System.Drawing.Drawing2D;
using Keysight.SA.Data;
using Keysight.SA.Hooks;
using Keysight.Ccl.Api.UI.Scpi;

namespace BriroDor.Measurements.EVMDigitalVideoMeasurement
{
    public partial class EVMDigitalVideoMeasurement : MeasurementBase, IIQCaptureMeasurement
    {

        /// <summary>
        /// Registers every factory-built parameter group and binds the fields this measurement
        /// reads later. Order matters: each SafeGet below follows the Add of the factory whose
        /// group it reads, and the marker handler is built before the factory that takes it as an
        /// argument.
        /// </summary>
        private void CreateDataObjects()
        {
            //Create and add state factories
            StateFactoryManager factoryManager = new StateFactoryManager(DataDictionary, ScpiExtender);

            // Diagnostic parameters
            // 取込パラメータ
            factoryManager.Add(new DiagAcqParamFactory(this.DataDictionary, ScpiName), true);
            // The diagnostic acquisition handlers are set to a baseband physics source location
            // with RF as the signal input.
            m_diagAcqParamsEvents = new DiagAcqParamEventHandlers(DataDictionary, ScpiName);
            m_diagAcqParamsEvents.PhysicsSourceLocationType = pe.LocationType.Baseband;
            m_diagAcqParamsEvents.SignalInput = Types.SignalInput.Rf;

            // Trigger parameters
            factoryManager.Add(new TriggerParamFactory(DataDictionary, ScpiName, this.MeasConfig.SupportBBIQ), true);
            _triggerParamEvents = new TriggerParamEvents(DataDictionary, EventsManager);
            // The ExternalDigital, External and External2 trigger sources are marked unsupported,
            // so this measurement cannot select them.
            BriroDor.Measurements.Misc.TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.ExternalDigital, false);
            BriroDor.Measurements.Misc.TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.External, false);
            BriroDor.Measurements.Misc.TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.External2, false);

            // Registers the trigger dependencies with the dependency resolver. The four flags are
            // passed through unchanged.
            TriggerDepFactory.AddDeps(_dependencyResolver, DataDictionary, true, false, true, true);

            BindTriggerLevelsToScalePerDiv();
            // Average parameters
            _averageMode = DataDictionary.SafeGet<IExpRepeatParameter>("Average Mode");
            // The average parameters are only read here and kept in fields. Only the number's
            // display name is changed, to "Avg/Hold Number".
            _averageState = DataDictionary.SafeGet<IBooleanParameter>("Average State");
            _averageNumber = DataDictionary.SafeGet<IIntParameter>("Average Number");
            _averageCounter = DataDictionary.SafeGet<IIntParameter>("Average Counter");
            _averageNumber.DisplayName = "Avg/Hold Number";

            factoryManager.Add(new IQCommonParamFactory(DataDictionary), true);

            // Center Freq
            if (DataDictionary.Contains("Center Frequency"))
            {
                // Reuses a center frequency parameter that is already in the dictionary. This
                // keeps its identity where other code has already bound to it.
                m_CenterFreq = DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency");
            }
            else
            {
                // Otherwise builds an input frequency set, which holds a separate frequency per
                // signal input, with its SCPI path split into the "[:SENSe]:FREQuency" base and
                // ":CENTer" suffix.
                m_CenterFreq = InputFreqSetParameter.CreateInputFreqSetParameter("[:SENSe]:FREQuency", ":CENTer", m_platformDB, "DVB-EVM:CF");
            }
            // Accuracy, format string, key and display name are applied in both cases. The
            // parameter is then added to the dictionary under "Center Frequency".
            m_CenterFreq.Accuracy = AccuracyFactory.Complex(11, 0);
            m_CenterFreq.FormatString = "{0:A11}Hz";
            m_CenterFreq.Key = "Center Frequency";
            DataDictionary.Add("Center Frequency", m_CenterFreq);
            m_CenterFreq.DisplayName = SoftpanelResources.CenterFreq;

            // The cast result picks both the branch below and the SCPI registration style further
            // down. A null here means the parameter is a plain frequency parameter.
            var inputFreqSetParameter = m_CenterFreq as InputFreqSetParameter;
            if (inputFreqSetParameter != null)
            {
                // The Input1 entry gets a fixed default of 4.74E+08 Hz, and its value is reset to
                // that default. Its limits come from the platform database keys FreqMax and
                // FreqMin.
                var freqSet0 = inputFreqSetParameter.GetFreqParm(SignalInput.Input1);
                freqSet0.DefaultValue = 4.74E+08;
                freqSet0.Value = freqSet0.DefaultValue;
                freqSet0.MaxValue = (double)m_platformDB["FreqMax"];
                freqSet0.MinValue = (double)m_platformDB["FreqMin"];

                // The BasebandI entry takes its default and both limits from separate platform
                // keys (BbiqCFDefault, BbiqFreqMin, BbiqFreqMax), so the RF and baseband inputs
                // keep independent settings.
                var freqSet5 = inputFreqSetParameter.GetFreqParm(SignalInput.BasebandI);
                freqSet5.DefaultValue = (double)m_platformDB["BbiqCFDefault"];
                freqSet5.Value = freqSet5.DefaultValue;
                freqSet5.MinValue = (double)m_platformDB["BbiqFreqMin"];
                freqSet5.MaxValue = (double)m_platformDB["BbiqFreqMax"];
            }
            else
            {
                // Reached when the parameter is not an input frequency set. The dictionary's plain
                // parameter gets a platform default and range.
                m_CenterFreq = DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency");
                // The formatted value is assigned before the range and default are set. Value is
                // then assigned from the CFDefault platform key, so the final value is that
                // default.
                m_CenterFreq.Accuracy = AccuracyFactory.Complex(11, 0);
                m_CenterFreq.Key = "Center Frequency";
                m_CenterFreq.FormatString = "{0:A11}Hz";
                m_CenterFreq.FormattedValue = "10.000000000 GHz";
                m_CenterFreq.MaxValue = (double)m_platformDB["FreqMax"];
                m_CenterFreq.MinValue = (double)m_platformDB["FreqMin"];
                m_CenterFreq.DefaultValue = (double)m_platformDB["CFDefault"];
                m_CenterFreq.Value = m_CenterFreq.DefaultValue;
                // Saved and recalled per mode, so the center frequency follows the mode rather
                // than this one measurement.
                m_CenterFreq.SaveRecallType = SaveRecallTypes.Mode;
                m_CenterFreq.DisplayName = SoftpanelResources.CenterFreq;
            }

            //SCPI
            if (inputFreqSetParameter != null)
            {
                // The input frequency set registers its own SCPI commands through the extender.
                // The plain parameter gets just the single CENTer command.
                inputFreqSetParameter.CreateScpi(ScpiExtender);
            }
            else
            {
                ScpiExtender.SetScpiCommand(m_CenterFreq, "[:SENSe]:FREQuency:CENTer");
            }

            // Center Freq Stepsize
            if (DataDictionary.Contains("Center Frequency Step"))
            {
                // Same reuse-or-create pattern as the center frequency. A newly made step
                // parameter is added to the dictionary under its key before being configured.
                m_centerFreqStep = DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency Step");
            }
            else
            {
                m_centerFreqStep = new FrequencyParameter();
                m_centerFreqStep.Key = "Center Frequency Step";
                DataDictionary.Add("Center Frequency Step", m_centerFreqStep);
            }
     
            // These settings are applied whether the parameter was reused or created. For example,
            // a reused step gets its value reset to the 8e+06 Hz default, within the 100 Hz to
            // 5e+10 Hz range set here.
            m_centerFreqStep.Accuracy = AccuracyFactory.Complex(11, 0);
            m_centerFreqStep.FormatString = "{0:A11}Hz";
            m_centerFreqStep.DisplayName = BriroDor.Application.ResourceCatalog.SoftpanelResources.CFStep;
            m_centerFreqStep.DefaultValue = 8e+06;
            m_centerFreqStep.MaxValue = 5e+10;
            m_centerFreqStep.MinValue = 100d;
            m_centerFreqStep.Value = m_centerFreqStep.DefaultValue;
            // The step size is saved per mode, while its on/off state below is saved per
            // measurement.
            m_centerFreqStep.SaveRecallType = SaveRecallTypes.Mode;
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
            // The step state has an empty display name and defaults to true. The value is reset to
            // that default even when the parameter was reused.
            m_centerFreqStepState.DisplayName = "";
            m_centerFreqStepState.DefaultValue = true;
            m_centerFreqStepState.Value = m_centerFreqStepState.DefaultValue;
            m_centerFreqStepState.SaveRecallType = SaveRecallTypes.Measurement;

            // The IF gain parameters come from the dictionary unchanged. Only the on/off parameter
            // is passed to RegisterWithRestartHandler, the auto/manual one is not.
            m_IfGainAutoMan= DataDictionary.SafeGet<IBooleanParameter>("IFGainAuto");
            m_IfGainOnOff = DataDictionary.SafeGet<IBooleanParameter>("IFGain");
            RegisterWithRestartHandler(m_IfGainOnOff);

            // Unlike the parameters above, the ADC dither state is always created new, with no
            // Contains check, and added under "AdcDitherState" with a default and value of true.
            m_adcDitherState = new BooleanParameter();
            m_adcDitherState.Key = "AdcDitherState";
            this.DataDictionary.Add(m_adcDitherState.Key, m_adcDitherState);
            m_adcDitherState.DefaultValue = true;
            m_adcDitherState.Value = m_adcDitherState.DefaultValue;

            // Atten
            factoryManager.Add(new AttenParamFactory(DataDictionary), true);
            // After the attenuation factory adds its group, the mechanical attenuation auto flag
            // is forced off in both its default and its current value.
            DataDictionary.SafeGet<IBooleanParameter>("UseMechAttenAuto").DefaultValue = false;
            DataDictionary.SafeGet<IBooleanParameter>("UseMechAttenAuto").Value = false;
            m_MechAtten = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten");
            m_AutoCalcMechAtten = DataDictionary.SafeGet<IDoubleParameter>("AutoCalcMechAttenValue");
#pragma warning disable 219
            m_ElecAtten = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Electrical Atten");
#pragma warning restore 219
            m_AutoCalcElecAtten = DataDictionary.SafeGet<IDoubleParameter>("AutoCalcElecAttenValue");

            // The electrical attenuation on/off, availability and "_EnforceAutoAtten" flags are
            // kept in fields for use elsewhere in the class.
            m_ElecAttenOnOff = DataDictionary.SafeGet<IBooleanParameter>("Electrical Atten State");
#pragma warning disable 219
            m_ElecAttBypass = DataDictionary.SafeGet<IBooleanParameter>("Electrical Atten Bypass");
#pragma warning restore 219

            m_ElecAttenAvailable = DataDictionary.SafeGet<IBooleanParameter>("ElecAttenuationAvailable");
            m_EnforceAutoAtten = DataDictionary.SafeGet<IBooleanParameter>("_EnforceAutoAtten");

            // Presel param factory
            factoryManager.Add(new PreselectorParamStateFactory(DataDictionary), true);
            // The preselector adjust parameter is read right after its factory is added. The
            // preselector event handlers are bound to the same dictionary and the events manager.
            m_PreselAdjust = DataDictionary.SafeGet<IFrequencyParameter>("Preselector Adjust");
            _preselectorEvents = new PreselectorParamEvents(DataDictionary, EventsManager);

            // Scale
            factoryManager.Add(new XScaleParamsStateFactory(DataDictionary), true);
            factoryManager.Add(new YScaleParamsStateFactory(DataDictionary), true);

            //Create Results parameters
            factoryManager.Add(new ResultsStateFactory(), true);
            // MeasReadFetch holds one result vector per query index. The parallel invalid-results
            // array supplies the answer for an index whose vector holds no valid data.
            m_ResultsVectors = DataDictionary.SafeGet<SAListParameterArray<float>>("MeasReadFetch");
            m_InvalidResults = DataDictionary.SafeGet<SAListParameterArray<float>>("MEAS/READ/FETC Invalid Results");
            // Each trace and result vector is fetched by key into a field, which lets the rest of
            // the class read results without repeated dictionary lookups.
            m_IqCenterCarrTraceVector = DataDictionary.SafeGet<SAListParameter<float>>("ResIqMeasCenterCarrier");
            m_IqRefCenterCarrTraceVector = DataDictionary.SafeGet<SAListParameter<float>>("ResIqMeasCenterCarrierRef");
            m_MERvsCarrOneSymVector = DataDictionary.SafeGet<SAListParameter<float>>("MERvsCarrierOneSym");

            m_IqRawDataVector = DataDictionary.SafeGet<SAListParameter<float>>("ResIqRawData");
            m_IqTraceVector = DataDictionary.SafeGet<SAListParameter<float>>("ResIqMeas");
            m_IqDataTraceVector = DataDictionary.SafeGet<SAListParameter<float>>("ResIqMeasData");
            m_IqPilotTraceVector = DataDictionary.SafeGet<SAListParameter<float>>("ResIqMeasPilot");
            // TPS Power Consistency
            m_IqTPSTraceVector = DataDictionary.SafeGet<SAListParameter<float>>("ResIqMeasTPS");
            m_EVMVector = DataDictionary.SafeGet<SAListParameter<float>>("EVMvsCarrier");
            m_MERVector = DataDictionary.SafeGet<SAListParameter<float>>("MERvsCarrier");
            m_AmpvsCarVector = DataDictionary.SafeGet<SAListParameter<float>>("AmpvsCarrier");
            m_PhasevsCarVector = DataDictionary.SafeGet<SAListParameter<float>>("PhasevsCarrier");
            // Group Delay
            m_GDvsCarVector = DataDictionary.SafeGet<SAListParameter<float>>("GDvsCarrier");
            m_AmpvsTimeVector = DataDictionary.SafeGet<SAListParameter<float>>("AmpvsTime");
            m_SpectrumVector = DataDictionary.SafeGet<SAListParameter<float>>("Spectrum");
            m_TPSOriginalBitsRemote = DataDictionary.SafeGet<SAListParameter<float>>("ResTPS");
            m_MERvsTimeVector = DataDictionary.SafeGet<SAListParameter<float>>("MERvsTime");
            // Unlike the float vectors above, this one is a double list.
            m_MERXTimeVector = DataDictionary.SafeGet<SAListParameter<double>>("ResMERXTime");

            //Current CFR, Reference CFR
            m_PreviousCFRVector = DataDictionary.SafeGet<SAListParameter<float>>("RefCFRTraceStore");
            // The reference and current channel frequency response traces are stored as separate
            // vectors so the two can be kept side by side.
            m_CurrentCFRVector = DataDictionary.SafeGet<SAListParameter<float>>("CurrentCFRTraceStore");

            //Cell ID
            m_cellIDRawDataVector = DataDictionary.SafeGet<SAListParameter<float>>("ResCellIDRawData");

            //Markers
            m_markerDataHandler = new MarkerDataHandler(MarkerDataHandler.MARKER_NUM, DataDictionary);
            // The marker factory gets this measurement, the marker count and the handler.
            // Initialize runs only after the factory has been added.
            factoryManager.Add(new MarkerParamsStateFactory(this, MarkerDataHandler.MARKER_NUM, m_markerDataHandler), true);
            m_markerDataHandler.Initialize();

            factoryManager.Add(new BBIQRangeParamFactory(DataDictionary, false, "EVM"), true);
            factoryManager.Add(new DVBCommonStateFactory(DataDictionary), true);

            // The remaining factories (BBIQ range, DVB common and microwave path) are added last,
            // and none of their parameters are bound to fields here.
            factoryManager.Add(new MicrowavePathStateFactory(DataDictionary), true);
        }

        private void CreateMeasReadFetch()
        {
            // Passes the scpi name, a count one less than the results array size, and the delegate
            // that answers each index. For example, a Size of 10 gives 9.
            _measReadFetch = new MeasReadFetch((string)ScpiName, m_ResultsVectors.Size - 1, true, new MeasReadFetch.ListValueQueryDelagate(UpdateMeasReadFetchData));
        }

        /// <summary>
        /// Picks the answer for one query index. Index 0 returns the "ResIqRawData" vector and
        /// index 1 returns the packed scalars. Any other index below Size returns its stored
        /// vector, unless that vector is invalid. An index at or above Size returns a single NaN.
        /// </summary>
        private Keysight.Ccl.Api.UI.ListValue UpdateMeasReadFetchData(int index)
        {
            if (index < m_ResultsVectors.Size)
            {
                if (index == 1)
                {
                    return UpdateScalarResults();
                }

                if (index == 0)
                {
                    // Index 0 reads the raw IQ vector straight from the dictionary by key rather
                    // than from the results array.
                    return DataDictionary.SafeGet<SAListParameter<float>>("ResIqRawData").Value;
                }

                var arr = m_ResultsVectors[index].Value;
                // An empty vector, or one whose first element is negative infinity, counts as
                // having no valid data. For example, index 3 holding {-Inf, ...} returns
                // m_InvalidResults[3] instead.
                if (arr.Length == 0 || arr[0] == float.NegativeInfinity)
                {
                    return m_InvalidResults[index].Value;
                }

                return arr;
            }
            // The NaN array for an out-of-range index is also kept in the readFetchScalarArray
            // field.
            readFetchScalarArray = new float[] { float.NaN };
            return new SAListValue<float>(readFetchScalarArray);
        }

        //This is a method for update the scalar measurements for the carrier view
        public SAListValue<double> UpdateScalarResults()
        {
            // Every scalar is looked up by its dictionary key on each call, so the result reflects
            // the values current at query time.
            var EVMrms = DataDictionary.SafeGet<IDoubleParameter>("dvbEVM");
            var EVMpk = DataDictionary.SafeGet<IDoubleParameter>("dvbEVMpk");
            var EVMpkpos = DataDictionary.SafeGet<IIntParameter>("dvbEVMpkPos");
            var MERrms = DataDictionary.SafeGet<IDoubleParameter>("dvbMER");
            var MERpk = DataDictionary.SafeGet<IDoubleParameter>("dvbMERpk");
            var MERpkpos = DataDictionary.SafeGet<IIntParameter>("dvbMERpkPos");
            var MagErms = DataDictionary.SafeGet<IDoubleParameter>("dvbMagErms");
            var MagEpk = DataDictionary.SafeGet<IDoubleParameter>("dvbMagEpk");
            var MagEpkpos = DataDictionary.SafeGet<IIntParameter>("dvbMagEpkPos");
            var PErms = DataDictionary.SafeGet<IDoubleParameter>("dvbPErms");
            var PEpk = DataDictionary.SafeGet<IDoubleParameter>("dvbPEpk");
            var PEpkpos = DataDictionary.SafeGet<IIntParameter>("dvbPEpkPos");
            var FreqErr = DataDictionary.SafeGet<IDoubleParameter>("dvbFrequencyError");
            var ClockErr = DataDictionary.SafeGet<IDoubleParameter>("dvbClockError");
            var PJ = DataDictionary.SafeGet<IDoubleParameter>("dvbPJ");
            var QE = DataDictionary.SafeGet<IDoubleParameter>("dvbQE");
            var AI = DataDictionary.SafeGet<IDoubleParameter>("dvbAI");

            var SNR = DataDictionary.SafeGet<IDoubleParameter>("dvbSNR");
            var CS = DataDictionary.SafeGet<IDoubleParameter>("dvbCS");
            var TPSPowerRatio = DataDictionary.SafeGet<IDoubleParameter>("dvbTPSPowerRatio");
            var DataPowerRatio = DataDictionary.SafeGet<IDoubleParameter>("dvbDataPowerRatio");
            var dvbHPBERbeforeViterbi = DataDictionary.SafeGet<IDoubleParameter>("dvbHPBERbeforeViterbi");
            var dvbHPErrNumbeforeViterbi = DataDictionary.SafeGet<IDoubleParameter>("dvbHPErrNumbeforeViterbi");
            var dvbHPTotalNumbeforeViterbi = DataDictionary.SafeGet<IDoubleParameter>("dvbHPTotalNumbeforeViterbi");
            var dvbLPBERbeforeViterbi = DataDictionary.SafeGet<IDoubleParameter>("dvbLPBERbeforeViterbi");
            var dvbLPErrNumbeforeViterbi = DataDictionary.SafeGet<IDoubleParameter>("dvbLPErrNumbeforeViterbi");
            var dvbLPTotalNumbeforeViterbi = DataDictionary.SafeGet<IDoubleParameter>("dvbLPTotalNumbeforeViterbi");
            var dvbHPBERbeforeRS = DataDictionary.SafeGet<IDoubleParameter>("dvbHPBERbeforeRS");
            var dvbHPErrNumbeforeRS = DataDictionary.SafeGet<IDoubleParameter>("dvbHPErrNumbeforeRS");
            var dvbHPTotalNumbeforeRS = DataDictionary.SafeGet<IDoubleParameter>("dvbHPTotalNumbeforeRS");
            var dvbLPBERbeforeRS = DataDictionary.SafeGet<IDoubleParameter>("dvbLPBERbeforeRS");
            var dvbLPErrNumbeforeRS = DataDictionary.SafeGet<IDoubleParameter>("dvbLPErrNumbeforeRS");
            var dvbLPTotalNumbeforeRS = DataDictionary.SafeGet<IDoubleParameter>("dvbLPTotalNumbeforeRS");
            var dvbHPErrNumafterRS = DataDictionary.SafeGet<IDoubleParameter>("dvbHPErrNumafterRS");
            var dvbHPTotalNumafterRS = DataDictionary.SafeGet<IDoubleParameter>("dvbHPTotalNumafterRS");
            var dvbHPBERafterRS = DataDictionary.SafeGet<IDoubleParameter>("dvbHPBERafterRS");
            var dvbLPErrNumafterRS = DataDictionary.SafeGet<IDoubleParameter>("dvbLPErrNumafterRS");
            var dvbLPTotalNumafterRS = DataDictionary.SafeGet<IDoubleParameter>("dvbLPTotalNumafterRS");
            var dvbLPBERafterRS = DataDictionary.SafeGet<IDoubleParameter>("dvbLPBERafterRS");
            var dvbHPPacketErrNum = DataDictionary.SafeGet<IDoubleParameter>("dvbHPPacketErrNum");
            var dvbHPPacketNum = DataDictionary.SafeGet<IDoubleParameter>("ResdvbHPPacketNum");
            var dvbHPPacketErrRate = DataDictionary.SafeGet<IDoubleParameter>("dvbHPPacketErrRate");
            var dvbLPPacketErrNum = DataDictionary.SafeGet<IDoubleParameter>("dvbLPPacketErrNum");
            var dvbLPPacketNum = DataDictionary.SafeGet<IDoubleParameter>("ResdvbLPPacketNum");
            var dvbLPPacketErrRate = DataDictionary.SafeGet<IDoubleParameter>("dvbLPPacketErrRate");
            var dvbEVMvsData = DataDictionary.SafeGet<IDoubleParameter>("EVMvsData");
            var dvbEVMvsPilot = DataDictionary.SafeGet<IDoubleParameter>("EVMvsPilot");
            var dvbEVMvsTPS = DataDictionary.SafeGet<IDoubleParameter>("EVMvsTPS");
            var dvbMERvsData = DataDictionary.SafeGet<IDoubleParameter>("MERvsData");
            var dvbMERvsPilot = DataDictionary.SafeGet<IDoubleParameter>("MERvsPilot");
            var dvbMERvsTPS = DataDictionary.SafeGet<IDoubleParameter>("MERvsTPS");
            var dvbChannelPower = DataDictionary.SafeGet<IDoubleParameter>("ChannelPower");
            var dvbMERTotalPoints = DataDictionary.SafeGet<IIntParameter>("MERTotalPoints");
            var dvbMERFailedPoints = DataDictionary.SafeGet<IIntParameter>("MERFailedPoints");

            // The array order is the query result layout and differs from the lookup order above.
            // It holds 54 values. The three integer peak positions and the two MER point counts
            // become doubles. The after-RS error counts sit at indices 32 and 33, while their
            // totals and BERs come later, at 43 to 46. ClockErr, looked up early, is placed last
            // at index 53.
            var valueArray = new double[] { EVMrms.Value, EVMpk.Value, EVMpkpos.Value, MERrms.Value, MERpk.Value, MERpkpos.Value,
                MagErms.Value, MagEpk.Value, MagEpkpos.Value, PErms.Value, PEpk.Value, PEpkpos.Value,
FreqErr.Value, PJ.Value, QE.Value, AI.Value, SNR.Value, CS.Value, TPSPowerRatio.Value, DataPowerRatio.Value, dvbHPBERbeforeViterbi.Value,
dvbHPErrNumbeforeViterbi.Value, dvbHPTotalNumbeforeViterbi.Value, dvbLPBERbeforeViterbi.Value, dvbLPErrNumbeforeViterbi.Value, dvbLPTotalNumbeforeViterbi.Value,
dvbHPBERbeforeRS.Value, dvbHPErrNumbeforeRS.Value, dvbHPTotalNumbeforeRS.Value, dvbLPBERbeforeRS.Value, dvbLPErrNumbeforeRS.Value, dvbLPTotalNumbeforeRS.Value,
dvbHPErrNumafterRS.Value, dvbLPErrNumafterRS.Value,
dvbEVMvsData.Value, dvbEVMvsPilot.Value, dvbEVMvsTPS.Value, dvbMERvsData.Value, dvbMERvsPilot.Value, dvbMERvsTPS.Value, dvbChannelPower.Value,
dvbMERTotalPoints.Value, dvbMERFailedPoints.Value, dvbHPTotalNumafterRS.Value, dvbHPBERafterRS.Value, dvbLPTotalNumafterRS.Value, dvbLPBERafterRS.Value,
dvbHPPacketErrNum.Value, dvbHPPacketNum.Value, dvbHPPacketErrRate.Value, dvbLPPacketErrNum.Value, dvbLPPacketNum.Value, dvbLPPacketErrRate.Value, ClockErr.Value};

            return new SAListValue<double>(valueArray);
        }
    }
}
