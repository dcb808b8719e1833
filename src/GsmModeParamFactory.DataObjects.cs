/*
 * Builds the GSM mode's setting objects for one measurement and stores each in the shared data
 * dictionary under its key, where measurements and dependency objects look them up.
 * CreateDataObjects reuses or creates the radio device and reads the center frequency. It then
 * creates the channel and burst settings and calls the multi-carrier, band manager and
 * demodulation creators in that order, passing the last one the license flag read from the
 * platform database. Every parameter goes through Register, which sets its key, save/recall type
 * and SCPI command, adds it to this factory and stores it in the dictionary. AddFooterCommand adds
 * a second command under the measurement's header only when that header is non-empty.
 */
using System;
using System.Collections;

using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using BriroDor.Types;

namespace BriroDor.Measurements
{
    public partial class GsmModeParamFactory
    {
        #region Creation of the parameters

        /// <summary>
        /// Creates the GSM mode parameters of a measurement. The commands that have a footer form
        /// also answer under the measurement's own SCPI header. The demodulation parameters follow,
        /// with the EDGE Evolution license read from the platform database.
        /// </summary>
        private void CreateDataObjects(IDataDictionary data, string scpiName)
        {
            // The mode-wide radio device and center frequency are shared with the other factories
            // of the dictionary; the radio device is made here only when nobody made it before.
            m_radioDevice = data.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");
            // When another factory already stored a radio device, it is used as found and never
            // passes through Register here, so this factory neither adds it to its own set nor
            // sets its command or alias again.
            if (m_radioDevice == null)
            {
                m_radioDevice = new EnumParameter<RadioDevice>(true);
                m_radioDevice.DefaultValue = default(RadioDevice);
                // Each parameter copies its default into Value right after setting it, so it
                // starts at its default; the same three steps repeat for every parameter below.
                m_radioDevice.Value = m_radioDevice.DefaultValue;
                // Register sets the main command first; the alias added on the next line is a
                // second command for the same parameter.
                Register(data, m_radioDevice, "Radio Device", ScpiStrings.RadioDevice);
                SetScpiCommandAlias(m_radioDevice, ScpiStrings.RadioStandardDevice);
            }
            // When the entry is missing or is not an InputFreqSetParameter, the as cast leaves
            // m_centerFrequency null; unlike the radio device, nothing is created in its place.
            m_centerFrequency = data.SafeGet("Center Frequency") as InputFreqSetParameter;

            m_radioBand = new EnumParameter<GsmRadioBand>(true);
            // default(GsmRadioBand) is the enum's zero value, and every enum setting below starts
            // the same way.
            m_radioBand.DefaultValue = default(GsmRadioBand);
            m_radioBand.Value = m_radioBand.DefaultValue;
            Register(data, m_radioBand, NameStrings.RadioBand, ScpiStrings.RadioBand);

            m_btsType = new EnumParameter<GsmBtsType>(true);
            m_btsType.DefaultValue = default(GsmBtsType);
            m_btsType.Value = m_btsType.DefaultValue;
            Register(data, m_btsType, NameStrings.BtsType, ScpiStrings.BtsType);

            m_freqHoppingOn = new BooleanParameter();
            m_freqHoppingOn.DefaultValue = false;
            m_freqHoppingOn.Value = m_freqHoppingOn.DefaultValue;
            Register(data, m_freqHoppingOn, NameStrings.FreqHoppingOn, ScpiStrings.FreqHoppingOn);

            m_carrier = new EnumParameter<GsmCarrier>(true);
            m_carrier.DefaultValue = default(GsmCarrier);
            m_carrier.Value = m_carrier.DefaultValue;
            Register(data, m_carrier, NameStrings.Carrier, ScpiStrings.Carrier);
            // With a measurement name such as "X", the carrier also answers to "X" joined to the
            // footer string; with a null or empty name, only the main command exists.
            AddFooterCommand(m_carrier, scpiName, ScpiStrings.CarrierFooter);

            m_pwrCtrlLvl = new IntParameter();
            m_pwrCtrlLvl.DefaultValue = 0;
            m_pwrCtrlLvl.Value = m_pwrCtrlLvl.DefaultValue;
            // No MinValue or MaxValue is set here, unlike the carrier counts, so the range is left
            // as the IntParameter itself keeps it.
            Register(data, m_pwrCtrlLvl, NameStrings.PwrCtrlLvl, ScpiStrings.PwrCtrlLvl);

            m_pwrCtrlLvlStateAutorange = new BooleanParameter();
            m_pwrCtrlLvlStateAutorange.DefaultValue = false;
            m_pwrCtrlLvlStateAutorange.Value = m_pwrCtrlLvlStateAutorange.DefaultValue;
            Register(data, m_pwrCtrlLvlStateAutorange, NameStrings.PwrCtrlLvlStateAutorange, ScpiStrings.PwrCtrlLvlStateAutorange);

            m_burstAlign = new EnumParameter<GsmBurstAlign>(true);
            m_burstAlign.DefaultValue = default(GsmBurstAlign);
            m_burstAlign.Value = m_burstAlign.DefaultValue;
            Register(data, m_burstAlign, NameStrings.BurstAlign, ScpiStrings.BurstAlign);

            m_rfSyncDelay = new TimeParameter();
            m_rfSyncDelay.DefaultValue = 0.0;
            m_rfSyncDelay.Value = m_rfSyncDelay.DefaultValue;
            Register(data, m_rfSyncDelay, NameStrings.RfSyncDelay, ScpiStrings.RfSyncDelay);
            // The delay is a TimeParameter starting at 0.0; like the other footer settings, it
            // gets its second command only when scpiName is non-empty.
            AddFooterCommand(m_rfSyncDelay, scpiName, ScpiStrings.RfSyncDelayFooter);

            m_burstSearchThreshold = new RelativeAmplitudeParameter();
            m_burstSearchThreshold.DefaultValue = 0.0;
            m_burstSearchThreshold.Value = m_burstSearchThreshold.DefaultValue;
            Register(data, m_burstSearchThreshold, NameStrings.BurstSearchThreshold, ScpiStrings.BurstSearchThreshold);
            // A RelativeAmplitudeParameter starting at 0.0, answering to both the mode command and
            // the measurement footer form.
            AddFooterCommand(m_burstSearchThreshold, scpiName, ScpiStrings.BurstSearchThresholdFooter);

            // ARFCN answers to the ":CHANnel:RFCHannel" alias as well.
            m_arfcn = new IntParameter();
            m_arfcn.DefaultValue = 0;
            m_arfcn.Value = m_arfcn.DefaultValue;
            Register(data, m_arfcn, NameStrings.Arfcn, ScpiStrings.Arfcn);
            // Register must run first, so that the main command is set before the alias is added.
            SetScpiCommandAlias(m_arfcn, ScpiStrings.ArfcnAlias);

            m_timeSlot = new IntParameter();
            m_timeSlot.DefaultValue = 0;
            m_timeSlot.Value = m_timeSlot.DefaultValue;
            Register(data, m_timeSlot, NameStrings.TimeSlot, ScpiStrings.TimeSlot);
            AddFooterCommand(m_timeSlot, scpiName, ScpiStrings.TimeSlotFooter);

            m_timeSlotStateOn = new BooleanParameter();
            m_timeSlotStateOn.DefaultValue = false;
            m_timeSlotStateOn.Value = m_timeSlotStateOn.DefaultValue;
            Register(data, m_timeSlotStateOn, NameStrings.TimeSlotStateOn, ScpiStrings.TimeSlotStateOn);
            AddFooterCommand(m_timeSlotStateOn, scpiName, ScpiStrings.TimeSlotStateOnFooter);

            m_burstType = new EnumParameter<GsmBurstType>(true);
            m_burstType.DefaultValue = default(GsmBurstType);
            m_burstType.Value = m_burstType.DefaultValue;
            Register(data, m_burstType, NameStrings.BurstType, ScpiStrings.BurstType);
            AddFooterCommand(m_burstType, scpiName, ScpiStrings.BurstTypeFooter);

            m_tsc = new IntParameter();
            m_tsc.DefaultValue = 0;
            m_tsc.Value = m_tsc.DefaultValue;
            Register(data, m_tsc, NameStrings.Tsc, ScpiStrings.Tsc);
            // The training sequence code gets both its mode command and its measurement footer
            // form.
            AddFooterCommand(m_tsc, scpiName, ScpiStrings.TscFooter);

            // The detected code is a result kept beside the setting; it has no command of its own.
            m_detectedTsc = new IntParameter();
            m_detectedTsc.DefaultValue = 0;
            m_detectedTsc.Value = m_detectedTsc.DefaultValue;
            Register(data, m_detectedTsc, NameStrings.DetectedTsc, null);

            m_tscStateAutoDet = new BooleanParameter();
            m_tscStateAutoDet.DefaultValue = false;
            m_tscStateAutoDet.Value = m_tscStateAutoDet.DefaultValue;
            Register(data, m_tscStateAutoDet, NameStrings.TscStateAutoDet, ScpiStrings.TscStateAutoDet);
            // The auto-detect flag starts off, so the set code is used at first.
            AddFooterCommand(m_tscStateAutoDet, scpiName, ScpiStrings.TscStateAutoDetFooter);

            // These two run after every single-carrier setting exists and before the license is
            // read; the demodulation settings are created last.
            CreateMultiCarrierDataObjects(data);
            CreateBandManagerDataObjects(data);

            // The same license entry the carrier count and BTS class dependencies check.
            Hashtable platformDatabase = data.SafeGet<Hashtable>("PlatformDatabase");
            // A missing database or a missing key both give false through the short-circuit and
            // never reach the cast; a present entry must hold a boxed bool, because the unboxing
            // cast throws otherwise.
            bool edgeEvoLicense = (platformDatabase != null) && platformDatabase.ContainsKey("EdgeEvoLicense")
                && (bool)platformDatabase["EdgeEvoLicense"];
            // The bandpass filter default passed in is the enum's zero value, and scpiName becomes
            // the demodulation footer header.
            CreateDemodDataObjects(data, scpiName, default(GsmCarrierBandpassFilter), edgeEvoLicense);
        }

        /// <summary>
        /// Multi-carrier settings: the carriers are counted from 1, up to MaxNumOfCarriers, and each
        /// per-carrier array holds one element a carrier. The coupling and power present lists
        /// start as long as the default carrier count.
        /// </summary>
        private void CreateMultiCarrierDataObjects(IDataDictionary data)
        {
            // More than one carrier needs the EDGE Evolution license (GsmNumOfCarriersDepInfo),
            // so a single carrier is the default.
            m_numOfCarriers = new IntParameter();
            // The count is limited to 1 through MaxNumOfCarriers and starts at 1.
            m_numOfCarriers.MinValue = 1;
            m_numOfCarriers.MaxValue = MaxNumOfCarriers;
            m_numOfCarriers.DefaultValue = 1;
            m_numOfCarriers.Value = m_numOfCarriers.DefaultValue;
            Register(data, m_numOfCarriers, NameStrings.NumOfCarriers, ScpiStrings.NumOfCarriers);

            m_refCarrier = new IntParameter();
            m_refCarrier.MinValue = 1;
            m_refCarrier.MaxValue = MaxNumOfCarriers;
            m_refCarrier.DefaultValue = 1;
            m_refCarrier.Value = m_refCarrier.DefaultValue;
            // The reference carrier has the same 1-based range as the carrier count, so it can
            // name any carrier up to the maximum.
            Register(data, m_refCarrier, NameStrings.RefCarrier, ScpiStrings.RefCarrier);

            m_selectedCarrier = new IntParameter();
            m_selectedCarrier.MinValue = 1;
            m_selectedCarrier.MaxValue = MaxNumOfCarriers;
            m_selectedCarrier.DefaultValue = 1;
            m_selectedCarrier.Value = m_selectedCarrier.DefaultValue;
            // With a null command, Register gives the selected carrier no SCPI command; it is
            // reached only through the dictionary.
            Register(data, m_selectedCarrier, NameStrings.SelectedCarrier, null);

            FrequencyParameterArray carrierIntervalArray = new FrequencyParameterArray();
            // The array always has MaxNumOfCarriers slots, whatever the current carrier count, so
            // every possible carrier has an element.
            carrierIntervalArray.Size = MaxNumOfCarriers;
            m_carrierIntervalArray = carrierIntervalArray;
            Register(data, m_carrierIntervalArray, NameStrings.CarrierIntervalArray, null);

            // The interval list holds one interval fewer than the carriers (GsmCarrierIntervalListDepInfo).
            double[] intervalDefaults = new double[m_numOfCarriers.DefaultValue - 1];
            // With the default count of 1, the array has length 0, the loop never runs and the
            // default interval list is empty; a default count of 3 would copy the defaults of
            // slots 0 and 1.
            for (int i = 0; i < intervalDefaults.Length; i++)
            {
                intervalDefaults[i] = m_carrierIntervalArray[i].DefaultValue;
            }
            // The FrequencyParameter passed in is the element template of the list.
            m_carrierIntervalList = new ListParameter(new FrequencyParameter());
            // One interval fewer than the carriers, so the list can never be longer than the
            // maximum count minus one.
            m_carrierIntervalList.MaxLength = MaxNumOfCarriers - 1;
            m_carrierIntervalList.DefaultValue = new ListValue(intervalDefaults);
            m_carrierIntervalList.Value = m_carrierIntervalList.DefaultValue;
            Register(data, m_carrierIntervalList, NameStrings.CarrierIntervalList, ScpiStrings.CarrierIntervalList);

            BooleanParameterArray carrierCouplingArray = new BooleanParameterArray();
            carrierCouplingArray.Size = MaxNumOfCarriers;
            m_carrierCouplingArray = carrierCouplingArray;
            Register(data, m_carrierCouplingArray, NameStrings.CarrierCouplingArray, null);

            m_carrierCouplingList = new ListParameter(new BooleanParameter());
            m_carrierCouplingList.MaxLength = MaxNumOfCarriers;
            // The coupling array is already sized and registered, so the helper is handed the
            // full-size array together with the default carrier count.
            SetListDefaultValueFromArray(m_carrierCouplingArray, m_carrierCouplingList, m_numOfCarriers.DefaultValue);
            // Value is copied only after the helper has set DefaultValue.
            m_carrierCouplingList.Value = m_carrierCouplingList.DefaultValue;
            Register(data, m_carrierCouplingList, NameStrings.CarrierCouplingList, ScpiStrings.CarrierCouplingList);

            EnumParameterArray<YesNoType> carrierPwrPresentArray =
                EnumParameterArray<YesNoType>.EasyCreateEnumParameterArray(default(YesNoType));
            carrierPwrPresentArray.Size = MaxNumOfCarriers;
            m_carrierPwrPresentArray = carrierPwrPresentArray;
            Register(data, m_carrierPwrPresentArray, NameStrings.CarrierPwrPresentArray, null);

            m_carrierPwrPresentList = new ListParameter(new EnumParameter<YesNoType>(true));
            m_carrierPwrPresentList.MaxLength = MaxNumOfCarriers;
            // The YES/NO list uses its own helper, fed the same array and default count as the
            // coupling list.
            SetListYesNoDefaultValueFromArray(m_carrierPwrPresentArray, m_carrierPwrPresentList, m_numOfCarriers.DefaultValue);
            m_carrierPwrPresentList.Value = m_carrierPwrPresentList.DefaultValue;
            Register(data, m_carrierPwrPresentList, NameStrings.CarrierPwrPresentList, ScpiStrings.CarrierPwrPresentList);

            m_btsClass = new EnumParameter<GsmBtsClass>(true);
            m_btsClass.DefaultValue = default(GsmBtsClass);
            m_btsClass.Value = m_btsClass.DefaultValue;
            // The BTS class starts at the enum's zero value with automatic selection off.
            Register(data, m_btsClass, NameStrings.BtsClass, ScpiStrings.BtsClass);

            m_btsClassAuto = new BooleanParameter();
            m_btsClassAuto.DefaultValue = false;
            m_btsClassAuto.Value = m_btsClassAuto.DefaultValue;
            Register(data, m_btsClassAuto, NameStrings.BtsClassAuto, ScpiStrings.BtsClassAuto);

            m_carrFreqAllocation = new EnumParameter<GsmCarrFreqAllocation>(true);
            m_carrFreqAllocation.DefaultValue = default(GsmCarrFreqAllocation);
            m_carrFreqAllocation.Value = m_carrFreqAllocation.DefaultValue;
            Register(data, m_carrFreqAllocation, NameStrings.CarrierFreqAllocation, ScpiStrings.CarrFreqAllocation);

            m_carrFreqAllocBreakPoint = new IntParameter();
            m_carrFreqAllocBreakPoint.DefaultValue = 0;
            m_carrFreqAllocBreakPoint.Value = m_carrFreqAllocBreakPoint.DefaultValue;
            // The break point starts at 0 with no range set here.
            Register(data, m_carrFreqAllocBreakPoint, NameStrings.CarrierFreqAllocBreakPoint, ScpiStrings.CarrFreqAllocBreakPoint);

            m_carrFreqAllocSeparation = new FrequencyParameter();
            m_carrFreqAllocSeparation.DefaultValue = 0.0;
            m_carrFreqAllocSeparation.Value = m_carrFreqAllocSeparation.DefaultValue;
            // The allocation separation is a FrequencyParameter starting at 0.0.
            Register(data, m_carrFreqAllocSeparation, NameStrings.CarrierFreqAllocSeparation, ScpiStrings.CarrFreqAllocSeparation);

            m_mcBtsClass = new EnumParameter<GsmMultiCarrierBtsClass>(true);
            m_mcBtsClass.DefaultValue = default(GsmMultiCarrierBtsClass);
            m_mcBtsClass.Value = m_mcBtsClass.DefaultValue;
            Register(data, m_mcBtsClass, NameStrings.MCBtsClass, ScpiStrings.MCBtsClass);

            m_mcBtsClassAutoDet = new BooleanParameter();
            m_mcBtsClassAutoDet.DefaultValue = false;
            m_mcBtsClassAutoDet.Value = m_mcBtsClassAutoDet.DefaultValue;
            // The multi-carrier BTS class and its auto-detect flag mirror the single-carrier pair
            // above and are registered separately.
            Register(data, m_mcBtsClassAutoDet, NameStrings.MCBtsClassAutoDet, ScpiStrings.MCBtsClassAutoDet);
        }

        /// <summary>
        /// Band manager table: bottom, middle and top ARFCN and frequency (GsmBandParamTable fills
        /// indexes 0 to 2), and the two ARFCN offsets of a split band.
        /// </summary>
        private void CreateBandManagerDataObjects(IDataDictionary data)
        {
            // Every band table command is built from this prefix; ":ARFCn" gives
            // "[:SENSe]:CHANnel:BMT:ARFCn", with the bracketed SENSe node optional as usual in
            // SCPI.
            const string nodeBmt = "[:SENSe]:CHANnel:BMT";

            IntParameterArray bmtArfcnArray = new IntParameterArray();
            bmtArfcnArray.Size = 3;
            m_bmtArfcnArray = bmtArfcnArray;
            Register(data, m_bmtArfcnArray, NameStrings.BmtArfcn, nodeBmt + ":ARFCn");

            DoubleParameterArray bmtFrequencyArray = new DoubleParameterArray();
            // The frequency array has the same three slots as the ARFCN array, so index i of both
            // describes the same channel of the band.
            bmtFrequencyArray.Size = 3;
            m_bmtFrequencyArray = bmtFrequencyArray;
            Register(data, m_bmtFrequencyArray, NameStrings.BmtFrequency, nodeBmt + ":FREQuency");

            // GSM channels are 200 kHz apart in every band; the band table sets the rest.
            m_channelSpacing = new DoubleParameter();
            m_channelSpacing.DefaultValue = 200e3;
            m_channelSpacing.Value = m_channelSpacing.DefaultValue;
            Register(data, m_channelSpacing, NameStrings.ChannelSpacing, nodeBmt + ":SPACing");

            m_txRxSpacing = new DoubleParameter();
            m_txRxSpacing.DefaultValue = 0.0;
            m_txRxSpacing.Value = m_txRxSpacing.DefaultValue;
            // TX/RX spacing and the uplink reference frequency start at 0.0.
            Register(data, m_txRxSpacing, NameStrings.TxRxSpacing, nodeBmt + ":TXRX");

            m_uplinkRefFrequency = new DoubleParameter();
            m_uplinkRefFrequency.DefaultValue = 0.0;
            m_uplinkRefFrequency.Value = m_uplinkRefFrequency.DefaultValue;
            Register(data, m_uplinkRefFrequency, NameStrings.UplinkRefFrequency, nodeBmt + ":UFRQ");

            IntParameterArray arfcnOffsetArray = new IntParameterArray();
            // The two offsets get no SCPI command and are reached only through the dictionary.
            arfcnOffsetArray.Size = 2;
            m_arfcnOffsetArray = arfcnOffsetArray;
            Register(data, m_arfcnOffsetArray, NameStrings.ArfcnOffset, null);
        }

        /// <summary>
        /// Creates the demodulation parameters: carrier bandpass filter, modulation schemes, alpha
        /// QPSK, pulse shape filters, the user-defined filter coefficients and the tail bits. The
        /// EDGE Evolution license is kept in the "Edge Evo Enable" flag the EDGE measurements read.
        /// </summary>
        private void CreateDemodDataObjects(IDataDictionary data, string scpiHeader,
            GsmCarrierBandpassFilter carrierBandpassFilter, bool edgeEvoLicense)
        {
            m_edgeEvoEnable = new BooleanParameter();
            // The license flag is the default as well as the value, so both agree at creation.
            m_edgeEvoEnable.DefaultValue = edgeEvoLicense;
            m_edgeEvoEnable.Value = m_edgeEvoEnable.DefaultValue;
            // Keyed by a literal, like "Radio Device", and given no SCPI command because the
            // scpiCommand argument is null.
            Register(data, m_edgeEvoEnable, "Edge Evo Enable", null);

            m_carrierBandpassFilter = new EnumParameter<GsmCarrierBandpassFilter>(true);
            // The default comes from the caller, which passes the enum's zero value.
            m_carrierBandpassFilter.DefaultValue = carrierBandpassFilter;
            m_carrierBandpassFilter.Value = m_carrierBandpassFilter.DefaultValue;
            Register(data, m_carrierBandpassFilter, NameStrings.CarrierBandpassFilter, ScpiStrings.CarrierBandpassFilter);
            // scpiHeader is the scpiName passed in from CreateDataObjects, so an empty name again
            // means there is no footer form.
            AddFooterCommand(m_carrierBandpassFilter, scpiHeader, ScpiStrings.CarrierBandpassFilterFooter);

            m_carrierBandpassFilterAuto = new BooleanParameter();
            m_carrierBandpassFilterAuto.DefaultValue = false;
            m_carrierBandpassFilterAuto.Value = m_carrierBandpassFilterAuto.DefaultValue;
            Register(data, m_carrierBandpassFilterAuto, NameStrings.CarrierBandpassFilterAuto, ScpiStrings.CarrierBandpassFilterAuto);
            AddFooterCommand(m_carrierBandpassFilterAuto, scpiHeader, ScpiStrings.CarrierBandpassFilterAutoFooter);

            m_modScheme = new EnumParameter<GsmModSchemeType>(true);
            m_modScheme.DefaultValue = default(GsmModSchemeType);
            m_modScheme.Value = m_modScheme.DefaultValue;
            // The modulation scheme settings, the manual method and the alpha QPSK settings below
            // are all registered with null commands, so none of them gets a SCPI command here.
            Register(data, m_modScheme, NameStrings.ModScheme, null);

            m_modSchemeAuto = new BooleanParameter();
            m_modSchemeAuto.DefaultValue = false;
            m_modSchemeAuto.Value = m_modSchemeAuto.DefaultValue;
            Register(data, m_modSchemeAuto, NameStrings.ModSchemeAuto, null);

            m_modSchemeHsr = new EnumParameter<GsmHsrModSchemeType>(true);
            m_modSchemeHsr.DefaultValue = default(GsmHsrModSchemeType);
            m_modSchemeHsr.Value = m_modSchemeHsr.DefaultValue;
            Register(data, m_modSchemeHsr, NameStrings.ModSchemeHsr, null);

            m_modSchemeHsrAuto = new BooleanParameter();
            m_modSchemeHsrAuto.DefaultValue = false;
            m_modSchemeHsrAuto.Value = m_modSchemeHsrAuto.DefaultValue;
            Register(data, m_modSchemeHsrAuto, NameStrings.ModSchemeHsrAuto, null);

            m_manualMethod = new EnumParameter<GsmManualMethod>(true);
            m_manualMethod.DefaultValue = default(GsmManualMethod);
            m_manualMethod.Value = m_manualMethod.DefaultValue;
            Register(data, m_manualMethod, NameStrings.ManualMethod, null);

            m_aqpskAlpha = new DoubleParameter();
            m_aqpskAlpha.DefaultValue = 0.0;
            m_aqpskAlpha.Value = m_aqpskAlpha.DefaultValue;
            Register(data, m_aqpskAlpha, NameStrings.AlphaOfAlphaQpsk, null);

            m_aqpskAutoDet = new EnumParameter<GsmIncludeExclude>(true);
            m_aqpskAutoDet.DefaultValue = default(GsmIncludeExclude);
            m_aqpskAutoDet.Value = m_aqpskAutoDet.DefaultValue;
            Register(data, m_aqpskAutoDet, NameStrings.AqpskAutoDet, null);

            m_aqpskAlphaScpir = new RelativeAmplitudeParameter();
            m_aqpskAlphaScpir.DefaultValue = 0.0;
            m_aqpskAlphaScpir.Value = m_aqpskAlphaScpir.DefaultValue;
            Register(data, m_aqpskAlphaScpir, NameStrings.AqpskAlphaScpir, null);

            // The ratio TanAqpskAlphaDepInfo derives from the SCPIR, 10^(dB/20), so the two start in step.
            m_tanAqpskAlpha = new DoubleParameter();
            // With the SCPIR default of 0 dB the ratio is 10^(0/20) = 1; a SCPIR of -3 dB would
            // give 10^(-0.15), about 0.708.
            m_tanAqpskAlpha.DefaultValue = Math.Pow(10, m_aqpskAlphaScpir.DefaultValue / 20);
            m_tanAqpskAlpha.Value = m_tanAqpskAlpha.DefaultValue;
            Register(data, m_tanAqpskAlpha, NameStrings.TanAqpskAlpha, null);

            m_hsrPulseShapeFilter = new EnumParameter<GsmHsrPulseShapeFilter>(true);
            m_hsrPulseShapeFilter.DefaultValue = default(GsmHsrPulseShapeFilter);
            m_hsrPulseShapeFilter.Value = m_hsrPulseShapeFilter.DefaultValue;
            Register(data, m_hsrPulseShapeFilter, NameStrings.HsrPulseShapeFilter, ScpiStrings.HsrPulseShapeFilter);
            // Only the HSR pulse shape filter gets a footer form; the NSR filter below has its
            // mode command alone.
            AddFooterCommand(m_hsrPulseShapeFilter, scpiHeader, ScpiStrings.HsrPulseShapeFilterFooter);

            m_nsrPulseShapeFilter = new EnumParameter<GsmNsrPulseShapeFilter>(true);
            m_nsrPulseShapeFilter.DefaultValue = default(GsmNsrPulseShapeFilter);
            m_nsrPulseShapeFilter.Value = m_nsrPulseShapeFilter.DefaultValue;
            Register(data, m_nsrPulseShapeFilter, NameStrings.NsrPulseShapeFilter, ScpiStrings.NsrPulseShapeFilter);

            // The default coefficient table also sets the list length (GsmUDefFilterCoeffsNsrListDepInfo
            // keeps the value at MaxLength entries).
            double[] udefCoeffs = GenUDefFilterNsrCoeffsDefaults();
            m_udefFilterCoeffsNsrList = new ListParameter(new DoubleParameter());
            // A table of n coefficients fixes MaxLength at n, and the default value holds all n of
            // them.
            m_udefFilterCoeffsNsrList.MaxLength = udefCoeffs.Length;
            m_udefFilterCoeffsNsrList.DefaultValue = new ListValue(udefCoeffs);
            m_udefFilterCoeffsNsrList.Value = m_udefFilterCoeffsNsrList.DefaultValue;
            Register(data, m_udefFilterCoeffsNsrList, NameStrings.UDefFilterCoeffsNsrList, ScpiStrings.UDefFilterCoeffs);

            // Ten tail-bit strings, two for each modulation and symbol-rate combination, each
            // created empty and without a SCPI command.
            m_normal16qamTailBits1 = CreateTailBits(data, NameStrings.Normal16qamTailBits1);
            m_normal16qamTailBits2 = CreateTailBits(data, NameStrings.Normal16qamTailBits2);
            m_normal32qamTailBits1 = CreateTailBits(data, NameStrings.Normal32qamTailBits1);
            m_normal32qamTailBits2 = CreateTailBits(data, NameStrings.Normal32qamTailBits2);
            m_hsrQpskTailBits1 = CreateTailBits(data, NameStrings.HsrQpskTailBits1);
            m_hsrQpskTailBits2 = CreateTailBits(data, NameStrings.HsrQpskTailBits2);
            m_hsr16qamTailBits1 = CreateTailBits(data, NameStrings.Hsr16qamTailBits1);
            m_hsr16qamTailBits2 = CreateTailBits(data, NameStrings.Hsr16qamTailBits2);
            m_hsr32qamTailBits1 = CreateTailBits(data, NameStrings.Hsr32qamTailBits1);
            m_hsr32qamTailBits2 = CreateTailBits(data, NameStrings.Hsr32qamTailBits2);
        }

        /// <summary>
        /// A tail bits string; its readers pad it to the burst's tail length (the *TailBitsLength constants).
        /// </summary>
        private IStringParameter CreateTailBits(IDataDictionary data, string key)
        {
            StringParameter tailBits = new StringParameter();
            // The empty string is the starting value, so no tail bits are set until something
            // writes them.
            tailBits.DefaultValue = string.Empty;
            tailBits.Value = tailBits.DefaultValue;
            Register(data, tailBits, key, null);
            return tailBits;
        }

        /// <summary>
        /// Keys the parameter, gives it its SCPI command, keeps it in this factory and stores it in
        /// the data dictionary under its key, where the measurements and dependencies find it.
        /// </summary>
        private void Register(IDataDictionary data, ISetting parameter, string key, string scpiCommand)
        {
            // The key is set before the parameter is added or stored, so it is already keyed when
            // it reaches the factory and the dictionary.
            parameter.Key = key;
            // Every parameter made here is saved and recalled as part of the instrument state.
            parameter.SaveRecallType = SaveRecallType.State;
            // Only null skips the command; an empty string would still be passed to
            // SetScpiCommand.
            if (scpiCommand != null)
            {
                SetScpiCommand(parameter, scpiCommand);
            }
            // The parameter joins this factory even when no dictionary is given.
            Add(parameter);
            // With a null dictionary, the parameter is kept by the factory but cannot be found
            // through a dictionary lookup.
            if (data != null)
            {
                data[key] = parameter;
            }
        }

        /// <summary>
        /// Also answers the command under the measurement's own header, when it has one.
        /// </summary>
        private void AddFooterCommand(object parameter, string scpiHeader, string footer)
        {
            // Both null and empty headers skip the alias, since a footer alone is not a full
            // command.
            if (!String.IsNullOrEmpty(scpiHeader))
            {
                // Header and footer are joined with no separator added, so any colon between them
                // must come from the footer string.
                SetScpiCommandAlias(parameter, scpiHeader + footer);
            }
        }
        #endregion
    }
}
