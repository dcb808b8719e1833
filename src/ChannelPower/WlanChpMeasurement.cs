/*
 * Adapts the generic channel-power measurement to WLAN and adds a two-segment path taken only when
 * the radio standard is Wlan11acTwo80MPlus80M or Wlan11acTwo80MR2; for other standards the
 * overridden steps defer to the base class. On that path, ranging and auto attenuation run once
 * per segment carrier frequency and keep the larger result. The MAC is set up for two carriers,
 * and its per-carrier lists become four result parameters that feed the limit tests and the
 * MEAS/READ/FETC vector. The result and fail-flag parameters, and the ranging or attenuation micro
 * operation, are created in setup overrides that must run before any of this.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BriroDor.Application;
using BriroDor.Instrument;
using BriroDor.InstInterfaces;
using BriroDor.Licensing;
using BriroDor.MAC;
using static BriroDor.MAC.ChannelPower;
using BriroDor.Measurement;
using BriroDor.Measurements;
using BriroDor.Measurements.MeasurementOperation;
using BriroDor.Types;
using BriroDor.Utils;
using Common.DR;
using Keysight.SA.Data;
using Keysight.SA.InstConfInterfaces;
using Xsa.Measurement.Core;

namespace BriroDor.Measurements.ChannelPower
{
    /// <summary>
    /// Every override that behaves differently for the two-segment standards tests the same two
    /// enum values. A new two-segment standard would have to be added to each of those tests and to
    /// the preset-table switch in GetRadioStdPresetTable.
    /// </summary>
    public class WlanChpMeasurement : ChpMeasurement
    {
        /// <summary>
        /// Per-segment results for the two-segment standards: channel power and PSD of the first
        /// and second carrier. They are created in ConnectWithScpiAndSaveRecall and written in
        /// ProcessChannelResults, and they hold -999 when the MAC lists are unusable.
        /// </summary>
        private IAmplitudeParameter m_firstChpResult;
        private IAmplitudeParameter m_firstPsdResult;
        private IAmplitudeParameter m_secondChpResult;
        private IAmplitudeParameter m_secondPsdResult;

        /// <summary>
        /// Carrier frequencies of the two segments, looked up once in the constructor and read in
        /// ResetMacParametersOnSetup to build each carrier's settings. The as cast leaves them null
        /// if the key is absent or holds another type.
        /// </summary>
        private IFrequencyParameter m_cfSegment1;
        private IFrequencyParameter m_cfSegment2;

        /// <summary>
        /// Power-limit fail flag per segment, created in ConnectWithScpiAndSaveRecallMeasSetup and
        /// combined with OR into m_PowerLimitFail by ProcessPassFail.
        /// </summary>
        private IBooleanParameter m_powerLimitFailSeg1;
        private IBooleanParameter m_powerLimitFailSeg2;

        /// <summary>
        /// PSD-limit fail flag per segment, created alongside the power flags and combined with OR
        /// into m_PSDLimitFail by ProcessPassFail.
        /// </summary>
        private IBooleanParameter m_psdLimitFailSeg1;
        private IBooleanParameter m_psdLimitFailSeg2;

        /// <summary>
        /// Passes MeasMode.WLAN to the base, then caches the two segment frequency parameters. The
        /// data dictionary must already hold them at this point, or the fields stay null.
        /// </summary>
        public WlanChpMeasurement(IApplication parent, IMeasConfig measConfig)
            : base(parent, measConfig, MeasMode.WLAN)
        {
            m_cfSegment1 = DataDictionary.SafeGet("CarrierFreqSegment1") as IFrequencyParameter;
            m_cfSegment2 = DataDictionary.SafeGet("CarrierFreqSegment2") as IFrequencyParameter;
        }

        public override void RadioStandard_ValueChanged(object sender, EventArgs e)
        {
            // The base handler runs first, so the RRC-filter handling below comes after anything
            // it sets for the new standard.
            base.RadioStandard_ValueChanged(sender, e);

            if (m_radioStandard.Value == WLANRadioStandard.Wlan11acTwo80MPlus80M || m_radioStandard.Value == WLANRadioStandard.Wlan11acTwo80MR2)
            {
                //shut down the rrc filter for two80M measurement
                m_RRCFilterOnOff.Value = false;
                // Disabling the control keeps the filter from being turned back on while a
                // two-segment standard is selected.
                m_RRCFilterOnOff.Enabled = false;
            }
            else
            {
                // Other standards get the control back but keep whatever on/off value it had; it
                // is not restored to true.
                m_RRCFilterOnOff.Enabled = true;
            }
        }

        /// <summary>
        /// For the two-segment standards, this publishes the four segment results in dBm at index 1
        /// of the MEAS/READ/FETC result array and the first spectrum trace at index 2.
        /// </summary>
        protected override void UpdateResults()
        {
            if (m_radioStandard.Value != WLANRadioStandard.Wlan11acTwo80MPlus80M && m_radioStandard.Value != WLANRadioStandard.Wlan11acTwo80MR2)
            {
                base.UpdateResults();
            }
            else
            {
                // The buffer is reused when it already holds four entries and is replaced
                // otherwise, since it can arrive null or sized for another result layout.
                if (m_scpiIndex1 == null || m_scpiIndex1.Length != 4)
                {
                    m_scpiIndex1 = new float[4];
                }
                // The slot order is fixed: first power, first PSD, second power, second PSD.
                // UpdateMeasReadFetchData fills the same slots in the same order.
                m_scpiIndex1[0] = (float)m_firstChpResult.Value;
                m_scpiIndex1[1] = (float)m_firstPsdResult.Value;
                m_scpiIndex1[2] = (float)m_secondChpResult.Value;
                m_scpiIndex1[3] = (float)m_secondPsdResult.Value;

                _dataDictionary.SafeGet<SAListParameterArray<float>>("MEAS/READ/FETC Results")[1].Value = new SAListValue<float>(m_scpiIndex1);

                // When there is no trace yet, a one-element array holding 0 is published so that
                // index 2 is not left null.
                if (m_spectrumTraceDataObjects[0].Value != null)
                {
                    _dataDictionary.SafeGet<SAListParameterArray<float>>("MEAS/READ/FETC Results")[2].Value = m_spectrumTraceDataObjects[0].Value;
                }
                else
                {
                    _dataDictionary.SafeGet<SAListParameterArray<float>>("MEAS/READ/FETC Results")[2].Value = new SAListValue<float>(new float[1]);
                }
            }
        }

        /// <summary>
        /// Returns the fetch data for one index. For the two-segment standards, index 1 is rebuilt
        /// from the dBm segment results in the current Y-axis unit, and other indices return what
        /// UpdateResults stored.
        /// </summary>
        protected override Keysight.Ccl.Api.UI.ListValue UpdateMeasReadFetchData(int index)
        {
            if (m_radioStandard.Value != WLANRadioStandard.Wlan11acTwo80MPlus80M && m_radioStandard.Value != WLANRadioStandard.Wlan11acTwo80MR2)
            {
                return base.UpdateMeasReadFetchData(index);
            }

            // Conversion needs the Y Axis Unit parameter; without it, index 1 falls through to the
            // stored dBm values.
            if (index == 1 && DataDictionary.Contains("Y Axis Unit"))
            {
                if (m_scpiIndex1 == null || m_scpiIndex1.Length != 4)
                {
                    m_scpiIndex1 = new float[4];
                }
                // The unit and impedance parameters are both handed to YAxisConversion for every
                // value, so all four results are converted with the same settings.
                IAmplitudeUnitParameter yUnitParam = DataDictionary.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");
                IImpedanceParameter impedanceParam = DataDictionary.SafeGet<IImpedanceParameter>("Impedance");

                // The converted values are written into the shared m_scpiIndex1 buffer, the same
                // array UpdateResults fills with dBm values.
                m_scpiIndex1[0] = (float)YAxisConversion.ConvertFromDbm(m_firstChpResult.Value, yUnitParam, impedanceParam);
                m_scpiIndex1[1] = (float)YAxisConversion.ConvertFromDbm(m_firstPsdResult.Value, yUnitParam, impedanceParam);
                m_scpiIndex1[2] = (float)YAxisConversion.ConvertFromDbm(m_secondChpResult.Value, yUnitParam, impedanceParam);
                m_scpiIndex1[3] = (float)YAxisConversion.ConvertFromDbm(m_secondPsdResult.Value, yUnitParam, impedanceParam);
                return new SAListValue<float>(m_scpiIndex1);
            }
            else
            {
                // Any other index, or index 1 without a Y Axis Unit, returns the stored value
                // unchanged.
                return _dataDictionary.SafeGet<SAListParameterArray<float>>("MEAS/READ/FETC Results")[index].Value;
            }
        }

        /// <summary>
        /// When amplitude correction is supported, the enabled mode is WLAN; otherwise the base
        /// class decides.
        /// </summary>
        protected override void SetAmpCorrEnabledMode()
        {
            if (MeasConfig.SupportAmpcor)
            {
                m_ampcorEnabledMeasMode = MeasMode.WLAN;
            }
            else
            {
                base.SetAmpCorrEnabledMode();
            }
        }

        /// <summary>
        /// For the two-segment standards, this runs auto attenuation at each segment's carrier
        /// frequency and keeps the result with the larger sum of EAttenValue and MAttenValue.
        /// </summary>
        protected override void DoAutoAttenuation(AttenCombinationType attCombType, Keysight.SA.Data.IDoubleParameter channelBW)
        {
            if (m_radioStandard.Value != WLANRadioStandard.Wlan11acTwo80MPlus80M && m_radioStandard.Value != WLANRadioStandard.Wlan11acTwo80MR2)
            {
                base.DoAutoAttenuation(attCombType, channelBW);
            }
            else
            {
                // if the auto attenuation Micro Operation pointer is not the null 
                if (m_AutoAttenMop != null && m_PeakToMeanRatio != null)
                {
                    // When m_AutoAttenMop or m_PeakToMeanRatio is null, nothing here runs and
                    // m_AttenAndMaxPower keeps its earlier value.
                    IFrequencyParameter cfParamSeg1 = _dataDictionary.SafeGet("CarrierFreqSegment1") as IFrequencyParameter;
                    // Setup reads shared parameters under DataObject.SyncRoot, while Operate
                    // itself runs outside the lock.
                    lock (DataObject.SyncRoot)
                    {
                        // 1. first call to do auto attenuation for the first segment broadband.
                        m_AutoAttenMop.GeneralSetup(m_measMode.Value, cfParamSeg1.Value, m_MechAtten.Value, m_PeakToMeanRatio.Value, m_IfGainOnOff.Value, InputOutputUtility.GetExtGainValue(DataDictionary), channelBW.Value);
                    }
                    // Operate is called between the two setups, so the first segment's result is
                    // captured before the setup is repointed at segment 2.
                    AutoAttenuator.AttenAndMaxPowerValueResult resultSeg1 = m_AutoAttenMop.Operate();

                    lock (DataObject.SyncRoot)
                    {
                        // 2. second call to do auto attenuation for the second segment broadband.
                        IFrequencyParameter cfParam = DataDictionary.SafeGet<IFrequencyParameter>("CarrierFreqSegment2");
                        // The second setup passes m_IfGainOnOff for IF gain, as the first does.
                        // The two segments are therefore ranged with the same IF-gain setting.
                        m_AutoAttenMop.GeneralSetup(m_measMode.Value, cfParam.Value, m_MechAtten.Value, m_PeakToMeanRatio.Value, m_IfGainOnOff.Value, InputOutputUtility.GetExtGainValue(DataDictionary), channelBW.Value);
                    }

                    AutoAttenuator.AttenAndMaxPowerValueResult resultSeg2 = m_AutoAttenMop.Operate();

                    // compare the result from two atten result and get the maximum atten result returned
                    if (resultSeg1.EAttenValue + resultSeg1.MAttenValue >= resultSeg2.EAttenValue + resultSeg2.MAttenValue)
                    {
                        m_AttenAndMaxPower = resultSeg1;
                    }
                    else
                    {
                        m_AttenAndMaxPower = resultSeg2;
                    }

                    lock (DataObject.SyncRoot)
                    {
                        // The chosen values are written back as the auto-calculated attenuations
                        // unless the pre-adjust method is DirectMeasurement. In that case, only
                        // m_EnforceAutoAtten forces the write.
                        if (!m_PreAdjustAtten.Value.Equals(PreAdjustAttenMethod.DirectMeasurement) || m_EnforceAutoAtten.Value)
                        {
                            m_AutoCalcElecAtten.Value = m_AttenAndMaxPower.EAttenValue;
                            m_AutoCalcMechAtten.Value = m_AttenAndMaxPower.MAttenValue;
                        }
                    }
                }
            }

        }

        /// <summary>
        /// RF input range and auto atten step are done at the beginning of this measurement before the measurement IQ is setup.
        /// </summary>
        protected override void DoPowerRanging(IDoubleParameter channelBW)
        {
            if (m_radioStandard.Value != WLANRadioStandard.Wlan11acTwo80MPlus80M && m_radioStandard.Value != WLANRadioStandard.Wlan11acTwo80MR2)
            {
                base.DoPowerRanging(channelBW);
            }
            else
            {
                // This is skipped when no power-ranging micro operation exists, and
                // AutoCalcRFInputPowerRange then keeps its previous value.
                if (m_AutoPowerRangingMop != null)
                {
                    lock (DataObject.SyncRoot)
                    {
                        // 1. first call to do auto range for the first segment broadband.
                        m_AutoPowerRangingMop.GeneralSetup(m_measMode.Value, CenterFrequency.Value,
                            false, channelBW.Value);
                    }
                    // GeneralSetup was given the main center frequency; CentFreq is then
                    // overwritten with each segment's frequency before each Operate.
                    m_AutoPowerRangingMop.CentFreq = DataDictionary.SafeGet<IFrequencyParameter>("CarrierFreqSegment1").Value;
                    // PeakPower comes from RangeInDbm and is assigned only before the first
                    // Operate; the second call runs with whatever value the property holds at that
                    // point.
                    m_AutoPowerRangingMop.PeakPower = DataDictionary.SafeGet<IAmplitudeParameter>("RangeInDbm").Value;
                    AutoPowerRanging.AutoRangeResults resultSeg1 = m_AutoPowerRangingMop.Operate();

                    // 2.second call to do auto range for the second segment broadband.
                    m_AutoPowerRangingMop.CentFreq = DataDictionary.SafeGet<IFrequencyParameter>("CarrierFreqSegment2").Value;
                    // Unlike the GeneralSetup call above, this CentFreq change and both Operate
                    // calls run without taking DataObject.SyncRoot.
                    AutoPowerRanging.AutoRangeResults resultSeg2 = m_AutoPowerRangingMop.Operate();

                    // compare the result from two different segment returned result.
                    m_AutoPowerRangingResults = resultSeg1.PeakPower >= resultSeg2.PeakPower ?
                        resultSeg1 : resultSeg2;

                    IDoubleParameter inputPowerRangeDBm = DataDictionary.SafeGet<IDoubleParameter>("AutoCalcRFInputPowerRange");
                    inputPowerRangeDBm.Value = m_AutoPowerRangingResults.PeakPower;
                }
            }
        }

        /// <summary>
        /// Adds the WLAN radio-standard dependency before the base adds its own, then sets gate
        /// defaults according to the platform.
        /// </summary>
        protected override void InitDependencyResolver()
        {
            _dependencyResolver.Add(new WlanModeSetupRadioStdDepInfo(_dataDictionary));

            base.InitDependencyResolver();

            ISystemApplication instrument = InstrumentServiceProvider.GetService<ISystemApplication>();
            ProductFamilyEnum pFamily = instrument.ProductFamily;

            // MXA SE SA / PF SA / PXM do not support LO sweeping
            bool canLOSweep = (bool)m_platformDB["LOCanSweep"];
            // Pf-family products that cannot sweep the LO get a 36 µs delay, a 32 µs length and a
            // rear external gate source. All others get 0.5 ms and 1.54 ms, with the gate source
            // left as it is.
            if (ProductNames.ProductFamilyHasAttribute(pFamily, XFamilyMarket.Pf) && canLOSweep == false)
            {
                ITimeParameter gateDelay = DataDictionary.SafeGet<ITimeParameter>("GateDelay");
                gateDelay.DefaultValue = 36e-6;
                // Each value is reset to its new default here, so any earlier gate setting is
                // replaced whenever this runs.
                gateDelay.Value = gateDelay.DefaultValue;

                ITimeParameter gateLength = DataDictionary.SafeGet<ITimeParameter>("GateLength");
                gateLength.DefaultValue = 32e-6;
                gateLength.Value = gateLength.DefaultValue;

                IEnumParameter triggerSource = DataDictionary.SafeGet<IEnumParameter>("GateSource");
                triggerSource.DefaultValue = TriggerSource.ExternalRear;
                triggerSource.Value = triggerSource.DefaultValue;
            }
            else
            {
                ITimeParameter gateDelay = DataDictionary.SafeGet<ITimeParameter>("GateDelay");
                gateDelay.DefaultValue = 0.5e-3;
                gateDelay.Value = gateDelay.DefaultValue;

                ITimeParameter gateLength = DataDictionary.SafeGet<ITimeParameter>("GateLength");
                gateLength.DefaultValue = 1.54e-3;
                gateLength.Value = gateLength.DefaultValue;
            }
            // Gate-view sweep time defaults to 2.2 ms on every platform.
            ITimeParameter gateViewSweepTime = DataDictionary.SafeGet<ITimeParameter>("GateViewSweepTime");
            gateViewSweepTime.DefaultValue = 2.2e-3;
            gateViewSweepTime.Value = gateViewSweepTime.DefaultValue;
        }


        /// <summary>
        /// Empty override, so no radio-device restriction dependencies are added for this
        /// measurement.
        /// </summary>
        protected override void AddRadioDeviceRestrictDepInfos()
        {
        }
        /// <summary>
        /// Empty override, so no radio-device preset values are applied.
        /// </summary>
        protected override void SetRadioDevicePresetValue()
        {
        }

        /// <summary>
        /// After the base registers its setup parameters, this changes the PSD unit default to
        /// dBm/MHz, turns both limit tests on by default, and creates the per-segment fail flags
        /// saved with the measurement setup.
        /// </summary>
        protected override void ConnectWithScpiAndSaveRecallMeasSetup()
        {
            base.ConnectWithScpiAndSaveRecallMeasSetup();

            // The PSD unit matters in ProcessChannelResults: only dBm/MHz leaves the MAC PSD
            // values unshifted.
            m_PsdUnit.DefaultValue = PowerSpectralDensityUnit.DbmMHz;
            m_PsdUnit.Value = m_PsdUnit.DefaultValue;

            m_PowerLimitState.DefaultValue = true;
            m_PowerLimitState.Value = true;

            m_PSDLimitState.DefaultValue = true;
            m_PSDLimitState.Value = true;

            // Fail flags start false. ProcessPassFail clears and sets them on each two-segment
            // call, so they must exist before it runs.
            m_powerLimitFailSeg1 = new BooleanParameter
                                   {
                                       Key = "WlanFirstPowerFail",
                                       SaveRecallType = SaveRecallType.MeasSetup,
                                       DefaultValue = false,
                                       Value = false
                                   };
            m_powerLimitFailSeg2 = new BooleanParameter
                                   { Key = "WlanSecondPowerFail",
                                       SaveRecallType = SaveRecallType.MeasSetup,
                                       DefaultValue = false,
                                       Value = false
                                   };
            m_psdLimitFailSeg1 = new BooleanParameter
                                 { Key = "WlanFirstPsdFail",
                                     SaveRecallType = SaveRecallType.MeasSetup,
                                     DefaultValue = false,
                                     Value = false
                                 };
            m_psdLimitFailSeg2 = new BooleanParameter
                                 { Key = "WlanSecondPsdFail",
                                     SaveRecallType = SaveRecallType.MeasSetup,
                                     DefaultValue = false,
                                     Value = false
                                 };
        }

        /// <summary>
        /// Maps the current radio standard to its preset table. Variants share a table; for
        /// example, both two-segment standards use RadioStdHashWlan11acTwo80M. Standards not listed
        /// give null.
        /// </summary>
        protected override Hashtable GetRadioStdPresetTable()
        {
            // The base result is discarded; only the switch below decides the returned table.
            base.GetRadioStdPresetTable();

            Hashtable radioStdHash;

            // Returns null when the radio-standard parameter does not exist yet, which
            // SetRadioStdDependentPresetValues treats as nothing to apply.
            if (m_radioStandard == null)
                return null;

            switch (m_radioStandard.Value)
            {
                case WLANRadioStandard.Wlan11ag:
                    radioStdHash = m_radioStdDefaultSettings.RadioStdHashWlan11ag;
                    break;
                case WLANRadioStandard.Wlan11bg:
                    radioStdHash = m_radioStdDefaultSettings.RadioStdHashWlan11bg;
                    break;
                case WLANRadioStandard.Wlan11n20MHz:
                case WLANRadioStandard.Wlan11n20MHzLo:
                case WLANRadioStandard.Wlan11agn20MHzLoEz:
                    radioStdHash = m_radioStdDefaultSettings.RadioStdHashWlan11n20M;
                    break;
                case WLANRadioStandard.Wlan11n40MHz:
                case WLANRadioStandard.Wlan11n40MHzLo:
                case WLANRadioStandard.Wlan11agn40MHzLoEz:
                    radioStdHash = m_radioStdDefaultSettings.RadioStdHashWlan11n40M;
                    break;
                case WLANRadioStandard.Wlan11bOfdm:
                    radioStdHash = m_radioStdDefaultSettings.RadioStdHashWlanDSSSOFDM;
                    break;
                case WLANRadioStandard.Wlan11ac80MHz:
                case WLANRadioStandard.Wlan11ac80MHzR2:
                    radioStdHash = m_radioStdDefaultSettings.RadioStdHashWlan11ac80M;
                    break;
                case WLANRadioStandard.Wlan11ac160MHz:
                case WLANRadioStandard.Wlan11ac160MR2:
                    radioStdHash = m_radioStdDefaultSettings.RadioStdHashWlan11ac160M;
                    break;
                case WLANRadioStandard.Wlan11acTwo80MPlus80M:
                case WLANRadioStandard.Wlan11acTwo80MR2:
                    radioStdHash = m_radioStdDefaultSettings.RadioStdHashWlan11acTwo80M;
                    break;
                case WLANRadioStandard.Wlan11ah1MHz:
                    radioStdHash = m_radioStdDefaultSettings.RadioStdHashWlan11ah1M;
                    break;
                case WLANRadioStandard.Wlan11ah2MHz:
                    radioStdHash = m_radioStdDefaultSettings.RadioStdHashWlan11ah2M;
                    break;
                case WLANRadioStandard.Wlan11ah4MHz:
                    radioStdHash = m_radioStdDefaultSettings.RadioStdHashWlan11ah4M;
                    break;
                case WLANRadioStandard.Wlan11ah8MHz:
                    radioStdHash = m_radioStdDefaultSettings.RadioStdHashWlan11ah8M;
                    break;
                case WLANRadioStandard.Wlan11ah16MHz:
                    radioStdHash = m_radioStdDefaultSettings.RadioStdHashWlan11ah16M;
                    break;
                case WLANRadioStandard.Wlan11p_10MHz:
                    radioStdHash = m_radioStdDefaultSettings.RadioStdHashWlan11p10M;
                    break;
                case WLANRadioStandard.Wlan11p_5MHz:
                    radioStdHash = m_radioStdDefaultSettings.RadioStdHashWlan11p5M;
                    break;
                case WLANRadioStandard.Wlan11af6MHz:
                    radioStdHash = m_radioStdDefaultSettings.RadioStdHashWlan11af6M;
                    break;
                case WLANRadioStandard.Wlan11af7MHz:
                    radioStdHash = m_radioStdDefaultSettings.RadioStdHashWlan11af7M;
                    break;
                case WLANRadioStandard.Wlan11af8MHz:
                    radioStdHash = m_radioStdDefaultSettings.RadioStdHashWlan11af8M;
                    break;
                default:
                    return null;
            }
            return radioStdHash;
        }

        protected override void SetRadioStdDependentPresetValues(Hashtable radioStdHash)
        {
            // A null table, from an unmapped standard, skips both the base presets and the span
            // handling.
            if (radioStdHash == null)
            {
                return;
            }

            base.SetRadioStdDependentPresetValues(radioStdHash);

            // for the only Span Default currently
            object span = radioStdHash["Span"];

            // Hashtable gives null for a missing key, so tables without Span leave the span
            // default and minimum alone. A present value must be a boxed double, or the cast
            // throws.
            if (span != null)
            {
                Span.DefaultValue = (double)span;
            }
            if (span != null)
            {
                Span.MinValue = 100d; //change to 100Hz because of narrow IQ BW
            }
        }

        /// <summary>
        /// Replaces the base span and center-frequency dependencies with WLAN versions and adds the
        /// two segment-frequency dependencies; the base override is not called.
        /// </summary>
        protected override void ModifyAbortAndRestartInstigators(List<string> abortAndRestartInstigators)
        {
            // Removal is by type name, so the WLAN replacements below must be added after these
            // removals.
            _dependencyResolver.Remove(typeof(SpanDepInfo).Name);
            _dependencyResolver.Remove(typeof(CenterFreqDepInfo).Name);

            // Add WLAN center frequency Dependency Info. to check the input center frequency against
            // the max frequency of the op band: between highband and the lowband. 
            _dependencyResolver.Add(new WlanCenterFrequencyDepInfo(_dataDictionary));
            _dependencyResolver.Add(new WlanChpSpanDepInfo(_dataDictionary));
            //WLAN 80+80 new created carrier frequency segment 1
            _dependencyResolver.Add(new CarrierFrequencySegment1DepInfo(_dataDictionary));
            //WLAN 80+80 new created carrier frequency segment 2
            _dependencyResolver.Add(new CarrierFrequencySegment2DepInfo(_dataDictionary));

            // Adds the two segment dependency names to the list the caller passes in for
            // abort-and-restart handling.
            abortAndRestartInstigators.Add(typeof(CarrierFrequencySegment1DepInfo).Name);
            abortAndRestartInstigators.Add(typeof(CarrierFrequencySegment2DepInfo).Name);
        }

        /// <summary>
        /// Creates the four per-segment result parameters after the base has set up its own.
        /// Channel-power results get fixed two-digit accuracy, while PSD results do not.
        /// </summary>
        protected override void ConnectWithScpiAndSaveRecall()
        {
            base.ConnectWithScpiAndSaveRecall();
            // Initial values are copied from the m_chpResult and m_psdResult defaults, so those
            // must already exist here. NaN is allowed and is the default.
            m_firstChpResult = new AmplitudeParameter
                               {
                                   Key = "WlanFirstChannelPower",
                                   SaveRecallType = SaveRecallType.MeasResults,
                                   Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(2),
                                   FormatString = "{0:A4}dBm",
                                   NanAllowed = true,
                                   DefaultValue = Double.NaN,
                                   Value = m_chpResult.DefaultValue
                               };

            m_firstPsdResult = new AmplitudeParameter
                               {
                                   Key = "WlanFirstChannelPsd",
                                   SaveRecallType = SaveRecallType.MeasResults,
                                   FormatString = "{0:A4}dBm",
                                   NanAllowed = true,
                                   DefaultValue = Double.NaN,
                                   Value = m_psdResult.DefaultValue
                               };

            m_secondChpResult = new AmplitudeParameter
                                {
                                    Key = "WlanSecondChannelPower",
                                    SaveRecallType = SaveRecallType.MeasResults,
                                    Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(2),
                                    FormatString = "{0:A4}dBm",
                                    NanAllowed = true,
                                    DefaultValue = Double.NaN,
                                    Value = m_chpResult.DefaultValue
                                };

            m_secondPsdResult = new AmplitudeParameter
                                {
                                    Key = "WlanSecondChannelPsd",
                                    SaveRecallType = SaveRecallType.MeasResults,
                                    FormatString = "{0:A4}dBm",
                                    NanAllowed = true,
                                    DefaultValue = Double.NaN,
                                    Value = m_psdResult.DefaultValue
                                };
        }

        /// <summary>
        /// For the two-segment standards, this tests each segment against the shared power and PSD
        /// limits and combines the per-segment flags.
        /// </summary>
        protected override void ProcessPassFail()
        {
            if (m_radioStandard.Value != WLANRadioStandard.Wlan11acTwo80MPlus80M && m_radioStandard.Value != WLANRadioStandard.Wlan11acTwo80MR2)
            {
                base.ProcessPassFail();
            }
            else
            {
                // The as cast yields null if the entry holds another type; the combined flag is
                // then simply not written.
                IBooleanParameter limitsFail = DataDictionary["Calculate Climits Fail"] as IBooleanParameter;

                // 1. First: reset the passFailStart state to be false;
                m_blackPassFail.Value = false;

                m_powerLimitFailSeg1.Value = false;
                m_powerLimitFailSeg2.Value = false;
                // 2. ChannelPower limit test
                m_psdLimitFailSeg1.Value = false;
                m_psdLimitFailSeg2.Value = false;


                // A result fails when it is at or above the limit, so a value equal to the limit
                // fails, and a NaN compares false and passes. Example: with limit 20 and segment
                // powers 18.5 and 20.0, segment 1 passes and segment 2 fails, so m_PowerLimitFail
                // is true.
                if (m_PowerLimitState.Value && !m_PSDLimitState.Value)
                {
                    if (m_firstChpResult.Value >= m_PowerLimit.Value)
                    {
                        m_powerLimitFailSeg1.Value = true;
                    }
                    if (m_secondChpResult.Value >= m_PowerLimit.Value)
                    {
                        m_powerLimitFailSeg2.Value = true;
                    }

                    m_PowerLimitFail.Value = m_powerLimitFailSeg1.Value || m_powerLimitFailSeg2.Value;
                    m_PSDLimitFail.Value = false;
                }
                else if (m_PowerLimitState.Value && m_PSDLimitState.Value)
                {
                    // With both limits on, each segment is tested for both power and PSD, and each
                    // combined flag is true if either segment fails it.
                    if (m_firstChpResult.Value >= m_PowerLimit.Value)
                    {
                        m_powerLimitFailSeg1.Value = true;
                    }
                    if (m_secondChpResult.Value >= m_PowerLimit.Value)
                    {
                        m_powerLimitFailSeg2.Value = true;
                    }

                    if (m_firstPsdResult.Value >= m_PSDLimit.Value)
                    {
                        m_psdLimitFailSeg1.Value = true;
                    }
                    if (m_secondPsdResult.Value >= m_PSDLimit.Value)
                    {
                        m_psdLimitFailSeg2.Value = true;
                    }

                    m_PowerLimitFail.Value = m_powerLimitFailSeg1.Value || m_powerLimitFailSeg2.Value;
                    m_PSDLimitFail.Value = m_psdLimitFailSeg1.Value || m_psdLimitFailSeg2.Value;
                }
                else if (!m_PowerLimitState.Value && m_PSDLimitState.Value)
                {
                    // With the PSD limit only, the power flags stay false as cleared above.
                    if (m_firstPsdResult.Value >= m_PSDLimit.Value)
                    {
                        m_psdLimitFailSeg1.Value = true;
                    }
                    if (m_secondPsdResult.Value >= m_PSDLimit.Value)
                    {
                        m_psdLimitFailSeg2.Value = true;
                    }

                    m_PowerLimitFail.Value = false;
                    m_PSDLimitFail.Value = m_psdLimitFailSeg1.Value || m_psdLimitFailSeg2.Value;
                }
                else
                {
                    // With neither limit on, both fail flags are false and m_blackPassFail is set;
                    // this is the only branch that sets it.
                    m_PowerLimitFail.Value = false;
                    m_PSDLimitFail.Value = false;
                    m_blackPassFail.Value = true;
                }

                if (limitsFail != null)
                {
                    // True when either limit type failed on either segment.
                    limitsFail.Value = m_PowerLimitFail.Value || m_PSDLimitFail.Value;
                }

                // 3. DataObject: MeasurementParameters.MeasPassFail
                m_passFailStatus.Value = !m_PowerLimitFail.Value && !m_PSDLimitFail.Value;
            }
        }

        /// <summary>
        /// Configures the MAC for WLAN on every setup. Multi-carrier mode is switched off first and
        /// turned back on only for the two-segment standards.
        /// </summary>
        protected override void ResetMacParametersOnSetup()
        {
            base.ResetMacParametersOnSetup();

            m_MacMeas.IsWlanMode = true;
            m_MacMeas.WlanRadioStd = m_radioStandard.Value;
            m_MacMeas.EnablePeakDensityPerMHz = true;
            m_MacMeas.Variables["MultiCarrierMeasEnabled"].Value = false;
            if (m_radioStandard.Value == WLANRadioStandard.Wlan11acTwo80MPlus80M || m_radioStandard.Value == WLANRadioStandard.Wlan11acTwo80MR2)
            {
                // Two carriers with one format. The carrier list order, segment 1 then segment 2,
                // matches the index order ProcessChannelResults reads from the per-carrier result
                // lists.
                m_MacMeas.Variables["MultiCarrierMeasEnabled"].Value = true;
                m_MacMeas.Variables["NumberOfCarriers"].Value = 2;
                m_MacMeas.Variables["NumberOfFormats"].Value = 1;
                // Both carriers share the integration bandwidth, noise bandwidth ratio and RRC
                // settings. They differ only in carrier frequency and in the final argument, 0 or
                // 1.
                List<InfoPerCarrier> infoPerCarrierCollection = new List<InfoPerCarrier>()
                {
                    new InfoPerCarrier(true, m_cfSegment1.Value, m_IntegBW.Value, (double)m_noiseBwRatio, m_RRCFilterOnOff.Value, m_RRCFilterBW.Value, m_RRCFilterAlpha.Value, 0, 0),
                    new InfoPerCarrier(true, m_cfSegment2.Value, m_IntegBW.Value, (double)m_noiseBwRatio, m_RRCFilterOnOff.Value, m_RRCFilterBW.Value, m_RRCFilterAlpha.Value, 0, 1)
                };
                m_MacMeas.Variables["InfoPerCarrierCollection"].Value = infoPerCarrierCollection;
            }
        }

        /// <summary>
        /// Stores the PSD in the selected unit. In the two-segment path, the base results are set
        /// to -999 and the per-carrier lists fill the segment results instead.
        /// </summary>
        protected override void ProcessChannelResults(double currentPsd)
        {
            if (m_radioStandard.Value != WLANRadioStandard.Wlan11acTwo80MPlus80M && m_radioStandard.Value != WLANRadioStandard.Wlan11acTwo80MR2)
            {
                if (m_PsdUnit.Value == PowerSpectralDensityUnit.DbmMHz)
                {
                    m_psdResult.Value = currentPsd;
                }
                else
                {
                    // Values below -998 are treated as the -999 marker and pass through unshifted.
                    // Example: -25 becomes -85 after the 60 dB shift, which equals
                    // 10·log10(1,000,000), but -999 stays -999.
                    if (currentPsd < -998d)
                    {
                        m_psdResult.Value = currentPsd;
                    }
                    else
                    {
                        m_psdResult.Value = currentPsd - 60.0;
                    }
                }
            }
            else
            {
                m_psdResult.Value = -999;
                m_chpResult.Value = -999;
                // These casts throw if the MAC variables hold another type; a null value passes
                // the cast and is handled by the check below.
                List<float> allChpFromMac = (List<float>)m_MacMeas.Variables["ChannelPowerPerCarrier"].Value;
                List<float> allPsdFromMac = (List<float>)m_MacMeas.Variables["PsdPerCarrier"].Value;
                //Update the each Channel results in the new 80+80 mode
                if (allChpFromMac == null || allPsdFromMac == null || allChpFromMac.Count != 2 || allPsdFromMac.Count != 2)
                {
                    // All four results fall back to -999 unless both lists hold exactly two
                    // values, one per carrier.
                    m_firstChpResult.Value = -999;
                    m_firstPsdResult.Value = -999;
                    m_secondChpResult.Value = -999;
                    m_secondPsdResult.Value = -999;
                }
                else
                {
                    // 1. Set the result value of the channel power and psd of the first carrier segment
                    m_firstChpResult.Value = allChpFromMac[0];
                    // 2. Set the result value of the channle power and psd of the second carrier segment 
                    m_secondChpResult.Value = allChpFromMac[1];
                    //3. First and second carrier channel result value of the PSD retrieved.
                    if (m_PsdUnit.Value == PowerSpectralDensityUnit.DbmMHz)
                    {
                        m_firstPsdResult.Value = allPsdFromMac[0];
                        m_secondPsdResult.Value = allPsdFromMac[1];
                    }
                    else
                    {
                        // The -998 test uses the currentPsd argument rather than the per-carrier
                        // values, so either both segments are shifted or both are left as they
                        // are.
                        if (currentPsd < -998d)
                        {
                            m_firstPsdResult.Value = allPsdFromMac[0];
                            m_secondPsdResult.Value = allPsdFromMac[1];
                        }
                        else
                        {
                            // The list values are float, so the 60 dB offset is subtracted in
                            // float before being stored.
                            m_firstPsdResult.Value = allPsdFromMac[0] - 60f;
                            m_secondPsdResult.Value = allPsdFromMac[1] - 60f;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// After the base links to the MAC, this creates one of three micro operations, preferring
        /// auto front-end gain, then RF input power ranging, then the auto attenuator.
        /// </summary>
        public override void ConstructRelationWithMac(string appName)
        {
            base.ConstructRelationWithMac(appName);

            // Without both acquisitions, none is created here, and the two-segment ranging and
            // attenuation paths run only for micro operations that are non-null.
            if (m_commonIQAcq != null && m_commonSweepAcq != null)
            {
                if (IoUtils.AutoFeGainAvailable())
                {
                    m_AutoFeGainMop = new AutoFeGain(m_commonSweepAcq, DataDictionary);
                }
                else if (IoUtils.RFInputPowerRangingAvailable)
                {
                    m_AutoPowerRangingMop = new AutoPowerRanging(m_commonIQAcq, DataDictionary);
                    AssertUtil.DebugAssert("Unable to create m_AutoPowerRangingMop in ChpMeas.", m_AutoPowerRangingMop != null);
                    // m_IsAutoAtten is set in the ranging and attenuator branches but not in the
                    // front-end gain branch.
                    m_IsAutoAtten = true;
                }
                else
                {
                    // Platforms that cannot sweep the LO build the attenuator on the IQ
                    // acquisition; others use the swept acquisition.
                    bool canLOSweep = (bool)_platformDatabase["LOCanSweep"];
                    if (!canLOSweep)
                    {
                        m_AutoAttenMop = new AutoAttenuator(m_commonIQAcq, DataDictionary);
                    }
                    else
                    {
                        m_AutoAttenMop = new AutoAttenuator(m_commonSweepAcq, DataDictionary);
                    }

                    AssertUtil.DebugAssert("Unable to create m_AutoAttenMop in ChpMeas.", m_AutoAttenMop != null);
                    m_IsAutoAtten = true;
                }
            }
        }

        /// <summary>
        /// Platforms without LO sweeping register their own trigger factory and event handler in
        /// place of the base trigger parameters. Pf-family products among them also get holdoff
        /// defaults.
        /// </summary>
        protected override void CreateTriggerParams(StateFactoryManager factoryManager)
        {
            // MXA SE SA / PF SA / PXM do not support LO sweeping
            bool canLOSweep = (bool)m_platformDB["LOCanSweep"];
            if (canLOSweep == false)
            {
                // The TriggerSource array passed here has one element, left at the enum's default
                // value.
                factoryManager.Add(new TriggerParamFactory(true, DataDictionary, ScpiName, true, true, MeasConfig.SupportBBIQ, new TriggerSource[1], PeriodTrigSyncSource.RfBurst, false, true, false), true);
                _triggerParamEvents = new TriggerParamEvents(DataDictionary, EventsManager);
            }
            else
            {
                base.CreateTriggerParams(factoryManager);
            }

            ISystemApplication instrument = InstrumentServiceProvider.GetService<ISystemApplication>();
            ProductFamilyEnum pFamily = instrument.ProductFamily;

            // limitedParam is true for Pf-family products; the holdoff defaults change only when
            // LO sweeping is also unavailable.
            bool limitedParam = ProductNames.ProductFamilyHasAttribute(pFamily, XFamilyMarket.Pf);

            // MXA SE SA / PF SA / PXM do not support LO sweeping
            if (limitedParam && canLOSweep == false)
            {
                // Holdoff type defaults to Below and the holdoff time to 2 µs, and both current
                // values are reset to those defaults.
                IEnumParameter triggerHoldOff = _dataDictionary.SafeGet<IEnumParameter>("Trigger Holdoff Type");
                triggerHoldOff.DefaultValue = TriggerHoldoffType.Below;
                triggerHoldOff.Value = TriggerHoldoffType.Below;
                ITimeParameter triggerHoldOffPoint = _dataDictionary.SafeGet<ITimeParameter>("Trigger Holdoff");
                triggerHoldOffPoint.DefaultValue = 2.0e-6;
                triggerHoldOffPoint.Value = 2.0e-6;
            }
        }
    }
}
