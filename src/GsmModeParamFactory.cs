using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;

using BriroDor.Application;
using BriroDor.Application.ResourceCatalog;
using BriroDor.InstInterfaces;
using Keysight.SA.AppCommon;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using BriroDor.Types;

namespace BriroDor.Measurements
{
    #region Docs
    /// <summary>
    /// This is the attributes and commands used by the GSM modulation application
    /// </summary>
    /// <remarks>
    /// 
    /// <h3>Attributes</h3>
    /// <list type="table">
    /// <listheader>
    /// <description>SCPI Command</description>
    /// <description>Description</description>
    /// </listheader>
    /// <item>
    /// <description>[:SENSe]:RADio:STANdard:BAND</description>
    /// <description>Selects standard</description>
    /// </item>
    /// <item>
    /// <description>[:SENSe]:RADio:DEVice</description>
    /// <description>Selects BSE or MSE</description>
    /// </item>
    /// <item>
    /// <description>[:SENSe]:RADio:CARRier[:TYPE]</description>
    /// <description>Single or Multi carrier</description>
    /// </item>
    /// <item>
    /// <description>[:SENSe]:RADio:CARRier:NUMBER</description>
    /// <description>Selects P-BCCH carrier of interest</description>
    /// </item>
    /// <item>
    /// <description>[:SENSe]:RADio:PCLevel</description>
    /// <description>Power Control Level</description>
    /// </item>
    /// <item>
    /// <description>[:SENSe]:SYNC:ALIGnment</description>
    /// <description>Burst alignment type</description>
    /// </item>
    /// <item>
    /// <description>[:SENSe]:RADio:PSHape[:HSRate]</description>
    /// <description>High symbol rate Pulse filter</description>
    /// </item>
    /// <item>
    /// <description>[:SENSe]:RADio:PSHape:NSRate</description>
    /// <description>Normal symbol rate Pulse filter</description>
    /// </item>
    /// <item>
    /// <description>[:SENSe]:CHANnel:ARFCn</description>
    /// <description>Selects the channel center frequency</description>
    /// </item>
    /// <item>
    /// <description>[:SENSe]:CHANnel:BMT:ARFCn</description>
    /// <description>ARFCn Band manager table</description>
    /// </item>
    /// <item>
    /// <description>[:SENSe]:CHANnel:BMT:FREQuency</description>
    /// <description>Frequency band manager table</description>
    /// </item>
    /// <item>
    /// <description>[:SENSe]:CHANnel:BMT:SPACing</description>
    /// <description>Channel spacing frequency offset in band manager table</description>
    /// </item>
    /// <item>
    /// <description>[:SENSe]:CHANnel:BMT:TXRX</description>
    /// <description>Tx to Rx separation in band manager table</description>
    /// </item>
    /// <item>
    /// <description>[:SENSe]:CHANnel:BMT:UFRQ</description>
    /// <description>Uplink reference frequency in band manager table</description>
    /// </item>
    /// <item>
    /// <description>[:SENSe]:CHANnel:BURSt</description>
    /// <description>Burst type</description>
    /// </item>
    /// <item>
    /// <description>[:SENSe]:CHANnel:SLOT</description>
    /// <description>The time slot</description>
    /// </item>
    /// <item>
    /// <description>[:SENSe]:CHANnel:TSCode</description>
    /// <description>The training sequence code</description>
    /// </item>
    /// <item>
    /// <description>[:SENSe]:CHANnel:TSCode:AUTO</description>
    /// <description>Automatic TSC detection</description>
    /// </item>
    /// <item>
    /// <description>[:SENSe]:RADio:CARRier:HOP</description>
    /// <description>Frequency hopping on or off</description>
    /// </item>
    /// <item>
    /// <description>[:SENSe]::RADio:CARRier:NUMBer[:CURRent]</description>
    /// <description>Selects P-BCCH carrier of interest or selects the yet-to-be-searched for carrier</description>
    /// </item>
    /// <item>
    /// <description>[:SENSe]::RADio:CARRier[:TYPE]</description>
    /// <description>Normal or multi carrier</description>
    /// </item>
    /// <item>
    /// <description>[:SENSe]::CHANnel:CARRier:COUNt</description>
    /// <description>Number of carriers</description>
    /// </item>
    /// <item>
    /// <description>[:SENSe]::CHANnel:CARRier:LIST:INTerval</description>
    /// <description>List of interval between active carrier and reference carrier.</description>
    /// </item>
    /// <item>
    /// <description>[:SENSe]::CHANnel:CARRier:RCARrier</description>
    /// <description>ARFCN of reference carrier</description>
    /// </item>
    /// <item>
    /// <description>[:SENSe]::CHANnel:CARRier:LIST:COUPle</description>
    /// <description>List denoting coupling between parameters for multicarrier test.</description>
    /// </item>
    /// </list>
    /// </remarks>
    #endregion
    [DesignerCategory("")]
    public partial class GsmModeParamFactory : StateFactoryBase
    {
        #region Creation

        /// <summary>
        /// GsmModeParamFactory constructor for the measurement.  
        /// Provide the scpi header that is appropriate for the mode and measurement.
        /// </summary>
        /// <param name="measBase">The measurement base of the measurement using this factory, pass in the DataDictionary and MeasurementScpiName</param>
        public GsmModeParamFactory(MeasurementBase measBase)
            : base("GsmModeParamFactory")
        {
            // Builds every parameter from the measurement's own data dictionary, so its SCPI
            // commands carry that measurement's name as their header.
            CreateDataObjects(measBase.DataDictionary, measBase.ScpiName);
        }

        /// <summary>
        /// GsmModeParamFactory constructor for the demodulation view.
        /// </summary>
        /// <param name="data">The active measurement's data dictionary</param>
        /// <param name="scpiHeader">The scpi header to use for scpi commands</param>
        public GsmModeParamFactory(IDataDictionary data, string scpiHeader, bool edgeEvoLicense)
            : base("GsmModeParamFactory")
        {
            // The demodulation view always starts with the wide carrier bandpass filter. The EDGE
            // Evolution license flag is passed straight through to parameter creation.
            CreateDemodDataObjects(data, scpiHeader,
                GsmCarrierBandpassFilter.Wide, edgeEvoLicense);
        }

        /// <summary>
        /// Get's the scpi extender
        /// </summary>
        public ScpiExtender ScpiExtender
        {
            // Exposes the base class extender so callers can register more SCPI commands against
            // the same header.
            get { return _scpiExtender; }
        }
        #endregion

        #region Names

        /// <summary>
        /// Constant values for the parameter names used.
        /// </summary>
        [DesignerCategory("")]
        public class NameStrings
        {
            /// <summary>
            /// Radio band scpi command.
            /// </summary>
            public const string RadioBand = "RadioBand";
            /// <summary>
            /// Bts type scpi command.
            /// </summary>
            public const string BtsType = "BTSType";
            /// <summary>
            /// Frequency Hopping State scpi command.
            /// </summary>
            public const string FreqHoppingOn = "FreqHoppingOn";
            /// <summary>
            /// Carrier type scpi command.
            /// </summary>
            public const string Carrier = "Carrier";
            /// <summary>
            /// Power control level setting.
            /// </summary>
            public const string PwrCtrlLvl = "PwrCtrlLvl";
            /// <summary>
            /// Power control level state setting.
            /// </summary>
            public const string PwrCtrlLvlStateAutorange = "PwrCtrlLvlStateAutorange";
            /// <summary>
            /// Burst align scpi command.
            /// </summary>
            public const string BurstAlign = "BurstAlign";
            /// <summary>
            /// Carrier filter scpi command.
            /// </summary>
            public const string CarrierBandpassFilter = "CarrierBandpassFilter";
            /// <summary>
            /// Auto carrier filter scpi command.
            /// </summary>
            public const string CarrierBandpassFilterAuto = "CarrierBandpassFilterAuto";
            /// <summary>
            /// Rf sync delay scpi command.
            /// </summary>
            public const string RfSyncDelay = "RFSyncDelay";
            /// <summary>
            /// Burst Search Threshold scpi command
            /// </summary>
            public const string BurstSearchThreshold = "BurstSearchThreshold";
            /// <summary>
            /// ARFCN scpi command.
            /// </summary>
            public const string Arfcn = "ARFCN";
            /// <summary>
            /// Time slot scpi command.
            /// </summary>
            public const string TimeSlot = "TimeSlot";
            /// <summary>
            /// Time slot state.
            /// </summary>
            public const string TimeSlotStateOn = "TimeSlotStateOn";
            /// <summary>
            /// Burst type scpi command.
            /// </summary>
            public const string BurstType = "BurstType";
            /// <summary>
            /// TSC scpi command.
            /// </summary>
            public const string Tsc = "TSC";
            /// <summary>
            /// Detected TSC scpi command.
            /// </summary>
            public const string DetectedTsc = "DetectedTSC";
            /// <summary>
            /// Tsc auto state scpi command.
            /// </summary>
            public const string TscStateAutoDet = "TSCStateAutoDet";
            /// <summary>
            /// NumOfCarriers scpi command.
            /// </summary>
            public const string NumOfCarriers = "NumOfCarriers";
            /// <summary>
            /// CarrierIntervalArray scpi command.
            /// </summary>
            public const string CarrierIntervalArray = "CarrierIntervalArray";
            /// <summary>
            /// CarrierIntervalList scpi command.
            /// </summary>
            public const string CarrierIntervalList = "CarrierIntervalList";
            /// <summary>
            /// RefCarrier scpi command.
            /// </summary>
            public const string RefCarrier = "RefCarrier";
            /// <summary>
            /// CarrierCouplingList scpi command.
            /// </summary>
            public const string CarrierCouplingList = "CarrierCouplingList";
            /// <summary>
            /// CarrierCouplingArray scpi command.
            /// </summary>
            public const string CarrierCouplingArray = "CarrierCouplingArray";
            /// <summary>
            /// Selected Carrier scpi command.
            /// </summary>
            public const string SelectedCarrier = "SelectedCarrier";
            /// <summary>
            /// CarrierPwrPresentList scpi command.
            /// </summary>
            public const string CarrierPwrPresentList = "CarrierPwrPresentList";
            /// <summary>
            /// CarrierPwrPresentArray scpi command.
            /// </summary>
            public const string CarrierPwrPresentArray = "CarrierPwrPresentArray";
            /// <summary>
            /// BtsClass scpi command.
            /// </summary>
            public const string BtsClass = "BtsClass";
            /// <summary>
            /// BtsClassAuto scpi command.
            /// </summary>
            public const string BtsClassAuto = "BtsClassAuto";
            /// <summary>
            /// CarrierFreqAllocation scpi command.
            /// </summary>
            public const string CarrierFreqAllocation = "CarrierFreqAllocation";
            /// <summary>
            /// CarrierFreqAllocBreakPoint scpi command.
            /// </summary>
            public const string CarrierFreqAllocBreakPoint = "CarrierFreqAllocBreakPoint";
            /// <summary>
            /// CarrierFreqAllocSeparation scpi command.
            /// </summary>
            public const string CarrierFreqAllocSeparation = "CarrierFreqAllocSeparation";
            /// <summary>
            /// MCBtsClass scpi command.
            /// </summary>
            public const string MCBtsClass = "MCBtsClass";
            /// <summary>
            /// MCBtsClassAutoDet scpi command.
            /// </summary>
            public const string MCBtsClassAutoDet = "MCBtsClassAutoDet";
            /// <summary>
            /// Frequency band manager ARFCN scpi command.
            /// </summary>
            public const string BmtArfcn = "BmtARFCN";
            /// <summary>
            /// Frequency band manager it's frequency scpi command.
            /// </summary>
            public const string BmtFrequency = "BmtFrequency";
            /// <summary>
            /// Frequency band manager frequency offset scpi command.
            /// </summary>
            public const string ChannelSpacing = "ChannelSpacing";
            /// <summary>
            /// Frequency band manager frequency duplex distance into downlink and uplink.
            /// </summary>
            public const string TxRxSpacing = "TxRxSpacing";
            /// <summary>
            /// Frequency band manager's uplink reference frequency.
            /// </summary>
            public const string UplinkRefFrequency = "UplinkReferenceFrequency";
            /// <summary>
            /// Frequency band manager's ARFCN offset.
            /// </summary>
            public const string ArfcnOffset = "ArfcnOffset";
            /// <summary>
            /// Band manager table frequencies
            /// </summary>            
            public const string BmtFrequencyTop = "BmtFrequencyTop";
            /// <summary>
            /// The top, middle and bottom band manager table frequencies share the key naming used
            /// by the other Bmt entries; keep them in step if those keys change.
            /// </summary>
            public const string BmtFrequencyMiddle = "BmtFrequencyMiddle";
            public const string BmtFrequencyBottom = "BmtFrequencyBottom";



            #region IQ demod
            /// <summary>
            /// Burst Sync scpi command.
            /// </summary>
            public const string BurstSync = "Burst Sync";

            /// <summary>
            /// AlphaOfAlphaQpsk scpi command.
            /// </summary>
            public const string AlphaOfAlphaQpsk = "AlphaOfAlphaQpsk";
            /// <summary>
            /// TanAqpskAlpha scpi command.
            /// </summary>
            public const string TanAqpskAlpha = "TanAqpskAlpha";
            /// <summary>
            /// AqpskAlphaScpir scpi command.
            /// </summary>
            public const string AqpskAlphaScpir = "AqpskScpir";
            /// <summary>
            /// AqpskAutoDet scpi command.
            /// </summary>
            public const string AqpskAutoDet = "AqpskAutoDet";
            /// <summary>
            /// High symbol rate Pulse filter scpi command.
            /// </summary>
            public const string HsrPulseShapeFilter = "HsrPulseShapeFilter";
            /// <summary>
            /// Normal symbol rate Pulse filter scpi command.
            /// </summary>
            public const string NsrPulseShapeFilter = "NsrPulseShapeFilter";
            /// <summary>
            /// ModScheme scpi command.
            /// </summary>
            public const string ModScheme = "ModScheme";
            /// <summary>
            /// ModSchemeAuto scpi command.
            /// </summary>
            public const string ModSchemeAuto = "ModSchemeAuto";
            /// <summary>
            /// ModSchemeHsr scpi command.
            /// </summary>
            public const string ModSchemeHsr = "ModSchemeHsr";
            /// <summary>
            /// ModSchemeHsrAuto scpi command.
            /// </summary>
            public const string ModSchemeHsrAuto = "ModSchemeHsrAuto";
            /// <summary>
            /// ManualMethod scpi command.
            /// </summary>
            public const string ManualMethod = "ManualMethod";
            /// <summary>
            /// Normal16qamTailBits1 scpi command.
            /// </summary>
            public const string Normal16qamTailBits1 = "Normal16qamTailBits1";
            /// <summary>
            /// Normal16qamTailBits2 scpi command.
            /// </summary>
            public const string Normal16qamTailBits2 = "Normal16qamTailBits2";
            /// <summary>
            /// Normal32qamTailBits1 scpi command.
            /// </summary>
            public const string Normal32qamTailBits1 = "Normal32qamTailBits1";
            /// <summary>
            /// Normal32qamTailBits2 scpi command.
            /// </summary>
            public const string Normal32qamTailBits2 = "Normal32qamTailBits2";
            /// <summary>
            /// HsrQpskTailBits1 scpi command.
            /// </summary>
            public const string HsrQpskTailBits1 = "HsrQpskTailBits1";
            /// <summary>
            /// HsrQpskTailBits2 scpi command.
            /// </summary>
            public const string HsrQpskTailBits2 = "HsrQpskTailBits2";
            /// <summary>
            /// Hsr16qamTailBits1 scpi command.
            /// </summary>
            public const string Hsr16qamTailBits1 = "Hsr16qamTailBits1";
            /// <summary>
            /// Hsr16qamTailBits2 scpi command.
            /// </summary>
            public const string Hsr16qamTailBits2 = "Hsr16qamTailBits2";
            /// <summary>
            /// Hsr32qamTailBits1 scpi command.
            /// </summary>
            public const string Hsr32qamTailBits1 = "Hsr32qamTailBits1";
            /// <summary>
            /// Hsr32qamTailBits2 scpi command.
            /// </summary>
            public const string Hsr32qamTailBits2 = "Hsr32qamTailBits2";
            /// <summary>
            /// UDefFilterCoeffsNsrList scpi command.
            /// </summary>
            public const string UDefFilterCoeffsNsrList = "UdefFilterCoeffsList";
            #endregion
        }

        #endregion

        #region Scpi Commands
        /// <summary>
        /// Constant values for the scpi command used.
        /// </summary>
        [DesignerCategory("")]
        public class ScpiStrings
        {
            /// <summary>
            /// Each node string starts with a colon so nodes can be joined by plain concatenation.
            /// The optional "[:SENSe]" root is the one node written in brackets.
            /// </summary>
            private const string nodeSense = "[:SENSe]";
            private const string nodeRadio = ":RADio";
            private const string nodeSync = ":SYNC";
            private const string nodeChannel = ":CHANnel";

            /// <summary>
            /// The scpi command for Radio band.
            /// </summary>
            public const string RadioBand = nodeSense + nodeRadio + ":STANdard:BAND";

            /// <summary>
            /// The scpi command for Radio Device (standard and RF)
            /// </summary>
            public const string RadioDevice = nodeSense + nodeRadio + ":DEVice";

            /// <summary>
            /// The scpi command for Radio Standard portion of the RadioDevice enum
            /// </summary>
            public const string RadioStandardDevice = nodeSense + nodeRadio + ":STANdard:DEVice";

            /// <summary>
            /// The scpi command for Bts type.
            /// </summary>
            public const string BtsType = nodeSense + nodeRadio + ":DEVice:BASE" + "[:TYPE]";

            /// <summary>
            /// The scpi command for toggling the frequency hopping state.
            /// </summary>
            public const string FreqHoppingOn = nodeSense + nodeRadio + ":CARRier:HOP";

            /// <summary>
            /// The scpi command for Power Control Level.
            /// </summary>
            public const string PwrCtrlLvl = nodeSense + nodeRadio + ":PCLevel";

            /// <summary>
            /// The scpi command for Power Control Level State ( autorange state ).
            /// </summary>
            public const string PwrCtrlLvlStateAutorange = nodeSense + nodeRadio + ":PCLevel" + ":AUTO";

            /// <summary>
            /// The scpi command for Burst alignment.
            /// </summary>
            public const string BurstAlign = nodeSense + nodeSync + ":ALIGnment";

            /// <summary>
            /// The scpi command for normal symbol rate Pulse filter.
            /// </summary>
            public const string NsrPulseShapeFilter = nodeSense + nodeRadio + ":PSHape:NSRate";

            /// <summary>
            /// The scpi command for User definable normal symbol rate pulse filter coefficients.
            /// </summary>
            public const string UDefFilterCoeffs = nodeSense + nodeRadio + ":PSHape:NSRate:UDFilter";

            /// <summary>
            /// Internal scpi commands.
            /// </summary>
            public const string CarrierFooter = nodeRadio + ":CARRier" + "[:TYPE]";
            /// <summary>
            /// Footer strings leave out the "[:SENSe]" root so a measurement-specific header can be
            /// placed in front of them. The full commands below spell out the same paths with the
            /// root included, so both copies must change together.
            /// </summary>
            public const string CarrierBandpassFilterFooter = nodeRadio + ":CARRier:NUMBer";
            public const string CarrierBandpassFilterAutoFooter = nodeRadio + ":CARRier:NUMBer:AUTO";
            public const string RfSyncDelayFooter = nodeSync + ":BURSt:RFAMplitude:DELay";
            public const string BurstSearchThresholdFooter = nodeSync + ":BURSt:STHReshold";
            public const string HsrPulseShapeFilterFooter = nodeRadio + ":PSHape" + "[:HSRate]";

            /// <summary>
            /// The scpi command for carrier.
            /// </summary>
            public const string Carrier = nodeSense + nodeRadio + ":CARRier" + "[:TYPE]";
            /// <summary>
            /// The scpi command for carrier bandpass filter.
            /// </summary>
            public const string CarrierBandpassFilter = nodeSense + nodeRadio + ":CARRier:NUMBer";
            /// <summary>
            /// The scpi command for auto carrier bandpass filter.
            /// </summary>
            public const string CarrierBandpassFilterAuto = nodeSense + nodeRadio + ":CARRier:NUMBer:AUTO";
            /// <summary>
            /// The scpi command for Rf sync delay.
            /// </summary>
            public const string RfSyncDelay = nodeSense + nodeSync + ":BURSt:RFAMplitude:DELay";
            /// <summary>
            /// The scpi command for Burst Search Threshold
            /// </summary>
            public const string BurstSearchThreshold = nodeSense + nodeSync + ":BURSt:STHReshold";
            /// <summary>
            /// The scpi command for High symbol rate Pulse filter.
            /// </summary>
            public const string HsrPulseShapeFilter = nodeSense + nodeRadio + ":PSHape" + "[:HSRate]";

            /// <summary>
            /// The scpi command for arfcn.
            /// </summary>
            public const string Arfcn = nodeSense + nodeChannel + ":ARFCn";
            /// <summary>
            /// The scpi command for the Arfcn alias supported for general commonality reasons
            /// </summary>
            public const string ArfcnAlias = "[:SENSe]:CHANnel:RFCHannel";

            /// <summary>
            /// The scpi command for retrieving the number of carriers.
            /// </summary>
            public const string NumOfCarriers = nodeSense + nodeChannel + ":CARRier:COUNt";

            /// <summary>
            /// The scpi command for retrieving the CarrierSpacingState.
            /// </summary>
            public const string CarrierSpacingState = nodeSense + nodeChannel + ":CARRier:LIST:WIDTh:AUTO";

            /// <summary>
            /// The scpi command for the carrier interval list.
            /// </summary>
            public const string CarrierIntervalList = nodeSense + nodeChannel + ":CARRier:LIST:INTerval";

            /// <summary>
            /// The scpi command for retrieving the RefCarrier.
            /// </summary>
            public const string RefCarrier = nodeSense + nodeChannel + ":CARRier:RCARrier";

            /// <summary>
            /// The scpi command for the carrier coupling list.
            /// </summary>
            public const string CarrierCouplingList = nodeSense + nodeChannel + ":CARRier:LIST:COUPle";

            /// <summary>
            /// The scpi command for the carrier power present list.
            /// </summary>
            public const string CarrierPwrPresentList = nodeSense + nodeChannel + ":CARRier:LIST:PPResent";

            // local device tuning scpi commands.
            /// <summary>
            /// The scpi command for Channel BtsClass.
            /// </summary>
            public const string BtsClass = nodeSense + nodeChannel + ":CARRier:BASE:CLASs";

            /// <summary>
            /// The scpi command for Channel BtsClassAuto.
            /// </summary>
            public const string BtsClassAuto = nodeSense + nodeChannel + ":CARRier:BASE:CLASs:AUTO";

            /// <summary>
            /// The scpi command for Channel CarrierFreqAllocation.
            /// </summary>
            public const string CarrFreqAllocation = nodeSense + nodeChannel + ":CARRier:FALLocation";

            /// <summary>
            /// The scpi command for Channel CarrierFreqAllocBreakPoint.
            /// </summary>
            public const string CarrFreqAllocBreakPoint = nodeSense + nodeChannel + ":CARRier:FALLocation:NCONtiguous:ABPoint";

            /// <summary>
            /// The scpi command for Channel CarrierFreqAllocSeparation.
            /// </summary>
            public const string CarrFreqAllocSeparation = nodeSense + nodeChannel + ":CARRier:FALLocation:NCONtiguous:FSEParation";

            /// <summary>
            /// The scpi command for Channel MCBtsClass.
            /// </summary>
            public const string MCBtsClass = nodeSense + nodeChannel + ":CARRier:BASE:MCCLass";

            /// <summary>
            /// The scpi command for Channel MCBtsClassAutoDet.
            /// </summary>
            public const string MCBtsClassAutoDet = nodeSense + nodeChannel + ":CARRier:BASE:MCCLass:AUTO";

            // internal GSM Modulation scpi commands
            /// <summary>
            /// Internal scpi commands (used to clean up code)
            /// </summary>
            public const string TimeSlotFooter = nodeChannel + ":SLOT";
            /// <summary>
            /// These footers match TimeSlot, TimeSlotStateOn, BurstType, Tsc and TscStateAutoDet
            /// below, minus the root node; editing one path without the other splits the two forms
            /// of the command.
            /// </summary>
            public const string TimeSlotStateOnFooter = nodeChannel + ":SLOT:AUTO";
            public const string BurstTypeFooter = nodeChannel + ":BURSt";
            public const string TscFooter = nodeChannel + ":TSCode";
            public const string TscStateAutoDetFooter = nodeChannel + ":TSCode:AUTO";

            /// <summary>
            /// The scpi command for Time slot.
            /// </summary>
            public const string TimeSlot = nodeSense + nodeChannel + ":SLOT";
            /// <summary>
            /// The scpi command for Time slot state on.
            /// </summary>
            public const string TimeSlotStateOn = nodeSense + nodeChannel + ":SLOT" + ":AUTO";
            /// <summary>
            /// The scpi command for Burst type.
            /// </summary>
            public const string BurstType = nodeSense + nodeChannel + ":BURSt";
            /// <summary>
            /// The scpi command for Tsc.
            /// </summary>
            public const string Tsc = nodeSense + nodeChannel + ":TSCode";
            /// <summary>
            /// The scpi command for TscStateAutoDet.
            /// </summary>
            public const string TscStateAutoDet = nodeSense + nodeChannel + ":TSCode" + ":AUTO";
        }
        #endregion

        #region Constants
        /// <summary>
        /// Normal16qamTailBitsLength
        /// </summary>
        public const int Normal16qamTailBitsLength = 12;
        /// <summary>
        /// Normal32qamTailBitsLength
        /// </summary>
        public const int Normal32qamTailBitsLength = 15;
        /// <summary>
        /// HsrQpskTailBitsLength
        /// </summary>
        public const int HsrQpskTailBitsLength = 8;
        /// <summary>
        /// Hsr16qamTailBitsLength
        /// </summary>
        public const int Hsr16qamTailBitsLength = 16;
        /// <summary>
        ///  Hsr32qamTailBitsLength
        /// </summary>
        public const int Hsr32qamTailBitsLength = 20;
        /// <summary>
        /// MaxNumOfCarriers
        /// </summary>
        public const int MaxNumOfCarriers = 16;
        #endregion

        #region Fields

        /// <summary>
        /// The fields hold the parameters created for this factory; a field stays null until the
        /// matching creation path fills it.
        /// </summary>
        IEnumParameter m_radioBand;
        IEnumParameter<RadioDevice> m_radioDevice;
        IEnumParameter m_btsType;
        IBooleanParameter m_freqHoppingOn;
        IEnumParameter m_carrier;
        IIntParameter m_pwrCtrlLvl;
        IBooleanParameter m_pwrCtrlLvlStateAutorange;
        IEnumParameter m_burstAlign;
        IEnumParameter m_carrierBandpassFilter;
        IBooleanParameter m_carrierBandpassFilterAuto;
        ITimeParameter m_rfSyncDelay;
        IRelativeAmplitudeParameter m_burstSearchThreshold;
        IEnumParameter m_hsrPulseShapeFilter;
        IEnumParameter m_nsrPulseShapeFilter;
        IBooleanParameter m_edgeEvoEnable;


        /// <summary>
        /// Modulation scheme, alpha QPSK, pulse filter and tail bit parameters serve the
        /// demodulation view.
        /// </summary>
        IEnumParameter m_modScheme;
        IBooleanParameter m_modSchemeAuto;
        IEnumParameter m_modSchemeHsr;
        IBooleanParameter m_modSchemeHsrAuto;
        IEnumParameter m_manualMethod;
        IDoubleParameter m_aqpskAlpha;
        IDoubleParameter m_tanAqpskAlpha;
        IEnumParameter m_aqpskAutoDet;
        IRelativeAmplitudeParameter m_aqpskAlphaScpir;
        IListParameter m_udefFilterCoeffsNsrList;
        IStringParameter m_normal16qamTailBits1;
        IStringParameter m_normal16qamTailBits2;
        IStringParameter m_normal32qamTailBits1;
        IStringParameter m_normal32qamTailBits2;
        IStringParameter m_hsrQpskTailBits1;
        IStringParameter m_hsrQpskTailBits2;
        IStringParameter m_hsr16qamTailBits1;
        IStringParameter m_hsr16qamTailBits2;
        IStringParameter m_hsr32qamTailBits1;
        IStringParameter m_hsr32qamTailBits2;
        IIntParameter m_arfcn;
        InputFreqSetParameter m_centerFrequency;
        IIntParameter m_timeSlot;
        IBooleanParameter m_timeSlotStateOn;
        IEnumParameter m_burstType;
        IIntParameter m_tsc;
        IIntParameter m_detectedTsc;
        IBooleanParameter m_tscStateAutoDet;

        /// <summary>
        /// Multi-carrier settings exist in two forms: a list parameter used for SCPI and a
        /// per-carrier array. The list defaults are built from the array defaults.
        /// </summary>
        IIntParameter m_numOfCarriers;
        IFrequencyParameterArray m_carrierIntervalArray;
        IListParameter m_carrierIntervalList;
        IIntParameter m_refCarrier;
        IListParameter m_carrierCouplingList;
        IBooleanParameterArray m_carrierCouplingArray;
        IIntParameter m_selectedCarrier;
        IListParameter m_carrierPwrPresentList;
        IEnumParameterArray m_carrierPwrPresentArray;

        /// <summary>
        /// Multi-carrier base station class and frequency allocation settings.
        /// </summary>
        IEnumParameter m_btsClass;
        IBooleanParameter m_btsClassAuto;
        IEnumParameter m_carrFreqAllocation;
        IIntParameter m_carrFreqAllocBreakPoint;
        IFrequencyParameter m_carrFreqAllocSeparation;
        IEnumParameter m_mcBtsClass;
        IBooleanParameter m_mcBtsClassAutoDet;

        /// <summary>
        /// The band manager table keeps ARFCN and frequency arrays alongside the scalar channel
        /// spacing, Tx/Rx spacing and uplink reference frequency.
        /// </summary>
        IIntParameterArray m_bmtArfcnArray;
        IDoubleParameterArray m_bmtFrequencyArray;
        IDoubleParameter m_channelSpacing;
        IDoubleParameter m_txRxSpacing;
        IDoubleParameter m_uplinkRefFrequency;
        IIntParameterArray m_arfcnOffsetArray;
        #endregion

        #region Methods
        /// <summary>
        /// Copies the first length element defaults of the array into the list default. Length must
        /// not exceed the array's size. A length of zero gives an empty default list.
        /// </summary>
        private void SetListDefaultValueFromArray(IBooleanParameterArray array, IListParameter list, int length)
        {
            bool[] defaultValue = new bool[length];
            for (int i = 0; i < length; i++)
            {
                defaultValue[i] = array[i].DefaultValue;
            }
            list.DefaultValue = new ListValue(defaultValue);
        }

        /// <summary>
        /// Same as the boolean version, but each element default is cast to YesNoType. The array
        /// must therefore hold YesNoType enum values, or the cast will fail.
        /// </summary>
        private void SetListYesNoDefaultValueFromArray(IEnumParameterArray array, IListParameter list, int length)
        {
            YesNoType[] defaultValue = new YesNoType[length];
            for (int i = 0; i < length; i++)
            {
                defaultValue[i] = (YesNoType)array[i].DefaultValue;
            }
            list.DefaultValue = new ListValue(defaultValue);
        }

        /// <summary>
        /// Default coefficients for the user-defined normal symbol rate pulse filter. The nonzero
        /// values are mirrored around a single peak, with zero padding on both ends. A new array is
        /// returned on each call, so a caller may change it without affecting later defaults.
        /// </summary>
        private static double[] GenUDefFilterNsrCoeffsDefaults()
        {
            double[] udefCoeffs = new double[] {   0.0000000000000000e+000,
                                                   0.0000000000000000e+000,
                                                   0.0000000000000000e+000,
                                                   0.0000000000000000e+000,
                                                   0.0000000000000000e+000,
                                                   0.0000000000000000e+000,
                                                   0.0000000000000000e+000,
                                                   0.0000000000000000e+000,
                                                   0.0000000000000000e+000,
                                                   0.0000000000000000e+000,
                                                   0.0000000000000000e+000,
                                                   0.0000000000000000e+000,
                                                   0.0000000000000000e+000,
                                                   0.0000000000000000e+000,
                                                   0.0000000000000000e+000,
                                                   0.0000000000000000e+000,
                                                   0.0000000000000000e+000,
                                                   0.0000000000000000e+000,
                                                   0.0000000000000000e+000,
                                                   0.0000000000000000e+000,
                                                   0.0000000000000000e+000,
                                                   7.0617050945117868e-006,
                                                   4.4736882082171506e-005,
                                                   1.9815383200676851e-004,
                                                   7.1852986875681948e-004,
                                                   2.2333000276521700e-003,
                                                   6.0724119857951181e-003,
                                                   1.4620147474905238e-002,
                                                   3.1456109894283484e-002,
                                                   6.0994855623885737e-002,
                                                   1.0752286142522287e-001,
                                                   1.7389765312954963e-001,
                                                   2.6039632815009506e-001,
                                                   3.6408190913421445e-001,
                                                   4.7881074478860010e-001,
                                                   5.9592568209220764e-001,
                                                   7.0565753784144967e-001,
                                                   7.9897025570727491e-001,
                                                   8.6913561638233251e-001,
                                                   9.1228108444954182e-001,
                                                   9.2679571122461274e-001,
                                                   9.1228108444954182e-001,
                                                   8.6913561638233251e-001,
                                                   7.9897025570727491e-001,
                                                   7.0565753784144967e-001,
                                                   5.9592568209220764e-001,
                                                   4.7881074478860010e-001,
                                                   3.6408190913421445e-001,
                                                   2.6039632815009506e-001,
                                                   1.7389765312954963e-001,
                                                   1.0752286142522287e-001,
                                                   6.0994855623885737e-002,
                                                   3.1456109894283484e-002,
                                                   1.4620147474905238e-002,
                                                   6.0724119857951181e-003,
                                                   2.2333000276521700e-003,
                                                   7.1852986875681948e-004,
                                                   1.9815383200676851e-004,
                                                   4.4736882082171506e-005,
                                                   7.0617050945117868e-006,
                                                   0.0000000000000000e+000,
                                                   0.0000000000000000e+000,
                                                   0.0000000000000000e+000,
                                                   0.0000000000000000e+000,
                                                   0.0000000000000000e+000,
                                                   0.0000000000000000e+000,
                                                   0.0000000000000000e+000,
                                                   0.0000000000000000e+000,
                                                   0.0000000000000000e+000,
                                                   0.0000000000000000e+000,
                                                   0.0000000000000000e+000,
                                                   0.0000000000000000e+000,
                                                   0.0000000000000000e+000,
                                                   0.0000000000000000e+000,
                                                   0.0000000000000000e+000,
                                                   0.0000000000000000e+000,
                                                   0.0000000000000000e+000,
                                                   0.0000000000000000e+000,
                                                   0.0000000000000000e+000,
                                                   0.0000000000000000e+000};
            // Callers rely on this array's length as the default list length, so adding or
            // removing entries changes the default filter size.
            return udefCoeffs;

        }

        #endregion

        #region Restart Dependency Lookup Table
        /// <summary>
        /// List of GSM mode restart dependencies
        /// </summary>
        public static string[] GsmRestartDepInfoNameList = new string[]
        {
            typeof(GsmRadioBandDepInfo).Name,
            typeof(ArfcnDepInfo).Name,
            typeof(GsmBurstTypeDepInfo).Name,
            typeof(GsmPowerControlLevelDepInfo).Name,
            typeof(GsmModSchemeDepInfo).Name,
            typeof(GsmModSchemeHsrDepInfo).Name,
            "GsmBtsTypeDepInfo",
            "GsmFreqHoppingStateDepInfo",
            "GsmCarrierTypeDepInfo",
            "GsmPowerControlLevelAutoDepInfo",
            "GsmBurstAlignDepInfo",
            typeof(GsmCarrierBandPassFilterStateDepInfo).Name,
            "GsmCarrierBandPassFilterStateAutoDepInfo",
            "GsmRfSyncDelayDepInfo",
            "GsmBurstSearchThresholdDepInfo",
            "GsmTimeSlotDepInfo",
            "GsmTimeSlotStateDepInfo",
            typeof(GsmTscDepInfo).Name,
            typeof(GsmTscStateDepInfo).Name,
            "AlphaOfAlphaQpskDepInfo",
            "TanAqpskAlphaDepInfo",
            "AqpskAutoDetDepInfo",
            "ModSchemeDepInfo",
            "ModSchemeAutoDepInfo",
            "ModSchemeHsrDepInfo",
            "ModSchemeHsrAutoDepInfo",

            "ManualMethodDepInfo",
            "Normal16QamTailBits1DepInfo",
            "Normal16QamTailBits2DepInfo",
            "Normal32QamTailBits1DepInfo",
            "Normal32QamTailBits2DepInfo",

            "HsrQpskTailBits1DepInfo",
            "HsrQpskTailBits2DepInfo",
            "Hsr16QamTailBits1DepInfo",
            "Hsr16QamTailBits2DepInfo",
            "Hsr32QamTailBits1DepInfo",
            "Hsr32QamTailBits2DepInfo",

            "HsrPulseShapeFilterDepInfo",
            "NsrPulseShapeFilterDepInfo",
            "UDefFilterCoeffsNsrListDepInfo",


            "GsmNumOfCarriersDepInfo",
            "GsmRefCarrierDepInfo",
            "GsmCarrierFreqAllocationDepInfo",
            "GsmCarrFreqAllocBreakPointDepInfo",
            "GsmCarrFreqAllocSeparationDepInfo",
            "GsmBtsClassDepInfo",
            "GsmCarrierSpacingStateDepInfo",
            "GsmCarrierCouplingListDepInfo",
            "GsmCarrierPwrPresentListDepInfo",
            "GsmMCBtsClassDepInfo",
            "GsmMCBtsClassAutoDetDepInfo",
        };
        #endregion
    }
}
