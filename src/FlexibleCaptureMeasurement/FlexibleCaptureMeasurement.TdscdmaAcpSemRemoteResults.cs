namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Design;
    using System.Runtime.InteropServices.ComTypes;
    using System.Windows.Forms;
    using System.Xml;   // FRAMEWORK CLASSES NEEDED TO CREATE A MEASUREMENT
    using BriroDor.InstInterfaces;
    using BriroDor.Application;
    using BriroDor.Instrument;
    using BriroDor.Types;
    using BriroDor.MAC;
    using Agilent.TMFramework;

    using Agilent.TMFramework.DataVisualization;
    using System.Runtime.CompilerServices;

    using BriroDor.Graph;
    using BriroDor.Interop;
    using BriroDor.Vsa.Assets;
    using BriroDor.Vsa.Interfaces;
    using System.Linq;
    using BriroDor.Instrument.Shared;
    using BriroDor.Application.ResourceCatalog;
    using CclUtil = BriroDor.Vsa.Interfaces.CclUtil;
    using Keysight.SA.InstConfInterfaces;
    using BriroDor.InternalSource;
    using Keysight.Dca.Hooks;
    using Keysight.SA.Hooks;

    /// <summary>
    /// ISAMMeasurement is the main class. It implements the ISAMMeasurement Interface. It also inherits from 
    /// MeasurementBase class, which is a class that implements many of the methods of the ISAMMeasurement 
    /// interface so all the SA Framework polymorphism custom measurement development objects will 
    /// be handled correctly. The ISAMMeasurement interface and the MeasurementBase class are located 
    /// in the FrameworkPresentation file. The methods that ISAMMeasurement implements are methods that 
    /// will conform to the SA Framework class system. The methods that ISAMMeasurement implements are not
    /// directly called by the measurement UI (like the Control delegate), but are called by the Application
    /// object (of which MeasurementBase is a class and of which ISAMMeasurement is an interface). The Application
    /// class is the controlling class for the SA standard and custom measurement user interface. It holds a collection
    /// of Measurement objects and controls which one is active and has focus. 
    /// When the FlexibleCaptureMeasurement object gets focus, it will trigger the Application class
    /// to act accordingly, including calling many ISAMMeasurement methods: To be a well behaved 
    /// member of the Application Framework, the FlexibleCaptureMeasurement class implements
    /// the methods of ISAMMeasurement. 
    /// </summary>
    public partial class FlexibleCaptureMeasurement : MeasurementBase, 
                                                      ISAMMeasurement,
                                                      IFlexCaptureMeasurement,
                                                      IDataContainer
    {
        /// <summary>
        /// Adds the TDSCDMA Mod Acc remote result to the FlexCap remote result manager.  Maintains the interface between
        /// the TDSCDMA Mod Acc measurement and the list sequencer.
        /// </summary>
        /// <param name="remoteResultMgr">The FlexCap remote result manager instance to add to.</param>
        private void AddTdscdmaModAccRemoteResultsInfo(FlexCapRemoteResultManager remoteResultMgr)
        {
            // The second constructor argument is cast from the enum's own MaxValue member, so it
            // follows the enum when members are added or removed. The other definitions here pass
            // a fixed number for this argument instead.
            FlexCapRemoteResultDefinition<ListSequencerTdscdmaModAccResults> tdscdmaModAccResultInfo =
                    new FlexCapRemoteResultDefinition<ListSequencerTdscdmaModAccResults>(ListSequencerMeasBitMap.TD_SCDMA_MOD_ACC, (int)ListSequencerTdscdmaModAccResults.MaxValue);

            // This definition is registered under the "TDSCDMA Mode" key. TDSCDMA PVT and TDSCDMA
            // CDP use the same key, so the measurement bit passed to each constructor is what
            // tells the three apart.
            remoteResultMgr.AddRemoteResultDefinition("TDSCDMA Mode", tdscdmaModAccResultInfo);

            // Format is true if it's a floating point number. 
            // This is only used on the remote and the result length calculations don't use
            // the value.
            tdscdmaModAccResultInfo.Add(ListSequencerTdscdmaModAccResults.Status, false);
            // Every Mod Acc entry after Status is flagged false, the same as Status. Any member
            // added to ListSequencerTdscdmaModAccResults is not part of this definition until it
            // gets its own Add call here.
            tdscdmaModAccResultInfo.Add(ListSequencerTdscdmaModAccResults.RmsEvmAll, false);
            tdscdmaModAccResultInfo.Add(ListSequencerTdscdmaModAccResults.RmsEvmAllCalcUnits, false);
            tdscdmaModAccResultInfo.Add(ListSequencerTdscdmaModAccResults.PkEvmAll, false);
            tdscdmaModAccResultInfo.Add(ListSequencerTdscdmaModAccResults.PkEvmAllCalcUnits, false);
            tdscdmaModAccResultInfo.Add(ListSequencerTdscdmaModAccResults.RmsMagErrAll, false);
            tdscdmaModAccResultInfo.Add(ListSequencerTdscdmaModAccResults.PkMagErrAll, false);
            tdscdmaModAccResultInfo.Add(ListSequencerTdscdmaModAccResults.RmsPhaseErrAll, false);
            tdscdmaModAccResultInfo.Add(ListSequencerTdscdmaModAccResults.PkPhaseErrAll, false);
            tdscdmaModAccResultInfo.Add(ListSequencerTdscdmaModAccResults.PkCarrierLeakage, false);
            tdscdmaModAccResultInfo.Add(ListSequencerTdscdmaModAccResults.RmsEvmPerSlot, false);
            tdscdmaModAccResultInfo.Add(ListSequencerTdscdmaModAccResults.RmsMagErrPerSlot, false);
            tdscdmaModAccResultInfo.Add(ListSequencerTdscdmaModAccResults.RmsPhaseErrPerSlot, false);
            tdscdmaModAccResultInfo.Add(ListSequencerTdscdmaModAccResults.PkCarrierLeakagePerSlot, false);
            // The primary and secondary Type 1/Type 2 entries each come as a value followed by its
            // CalcUnits entry, which keeps the same pattern used for the "All" entries above.
            tdscdmaModAccResultInfo.Add(ListSequencerTdscdmaModAccResults.RmsEvmPriType1, false);
            tdscdmaModAccResultInfo.Add(ListSequencerTdscdmaModAccResults.RmsEvmPriType1CalcUnits, false);
            tdscdmaModAccResultInfo.Add(ListSequencerTdscdmaModAccResults.PkEvmPriType1, false);
            tdscdmaModAccResultInfo.Add(ListSequencerTdscdmaModAccResults.PkEvmPriType1CalcUnits, false);
            tdscdmaModAccResultInfo.Add(ListSequencerTdscdmaModAccResults.RmsEvmPriType2, false);
            tdscdmaModAccResultInfo.Add(ListSequencerTdscdmaModAccResults.RmsEvmPriType2CalcUnits, false);
            tdscdmaModAccResultInfo.Add(ListSequencerTdscdmaModAccResults.PkEvmPriType2, false);
            tdscdmaModAccResultInfo.Add(ListSequencerTdscdmaModAccResults.PkEvmPriType2CalcUnits, false);
            tdscdmaModAccResultInfo.Add(ListSequencerTdscdmaModAccResults.RmsEvmSecType1, false);
            tdscdmaModAccResultInfo.Add(ListSequencerTdscdmaModAccResults.RmsEvmSecType1CalcUnits, false);
            tdscdmaModAccResultInfo.Add(ListSequencerTdscdmaModAccResults.PkEvmSecType1, false);
        }

        /// <summary>
        /// Adds the WCDMA CDP remote result to the FlexCap remote result manager.  Maintains the interface between
        /// the WCDMA CDP measurement and the list sequencer.
        /// </summary>
        /// <param name="remoteResultMgr">The FlexCap remote result manager instance to add to.</param>
        private void AddWcdmaCdpRemoteResultsInfo(FlexCapRemoteResultManager remoteResultMgr)
        {
            // The WCDMA CDP size is the fixed number 1024, not a MaxValue cast. A change to
            // ListSequencerWcdmaCdpResults leaves this count as it is.
            FlexCapRemoteResultDefinition<ListSequencerWcdmaCdpResults> wcdmaCdpResultInfo = 
                    new FlexCapRemoteResultDefinition<ListSequencerWcdmaCdpResults>(ListSequencerMeasBitMap.WCDMA_CDP, 1024);

            // This is registered under the "WCDMA Mode" key. Only Status is added below, and it is
            // flagged true, unlike the Status entries of most other definitions here.
            remoteResultMgr.AddRemoteResultDefinition("WCDMA Mode", wcdmaCdpResultInfo);

            // Format is true if it's a floating point number.
            // This is only used on the remote and the result length calculations don't use
            // the value.
            wcdmaCdpResultInfo.Add(ListSequencerWcdmaCdpResults.Status, true);
        }

        /// <summary>
        /// Adds the Phase Discontinuity remote result to the FlexCap remote result manager.  Maintains the interface between
        /// the Phase Discontinuity measurement and the list sequencer.
        /// </summary>
        /// <param name="remoteResultMgr">The FlexCap remote result manager instance to add to.</param>
        private void AddPhaseDisconRemoteResultsInfo(FlexCapRemoteResultManager remoteResultMgr)
        {
            // The Phase Discontinuity size is the fixed number 721, not a MaxValue cast, so it
            // does not follow the enum's length.
            FlexCapRemoteResultDefinition<ListSequencerPhaseDisconResults> phaseDisconResultInfo = 
                    new FlexCapRemoteResultDefinition<ListSequencerPhaseDisconResults>(ListSequencerMeasBitMap.PHASE_DISC, 721);

            // This uses the overload that takes no mode string, so no mode key is attached to this
            // definition, unlike the TDSCDMA, WCDMA, WLAN and LTE TDD ones.
            remoteResultMgr.AddRemoteResultDefinition(phaseDisconResultInfo);

            // Format is true if it's a floating point number.
            // This is only used on the remote and the result length calculations don't use
            // the value.
            phaseDisconResultInfo.Add(ListSequencerPhaseDisconResults.Status, false);
            // The per-set calculation status entries are flagged true while Status is flagged
            // false. That flag only affects how the remote side reads each value, not the result
            // length.
            phaseDisconResultInfo.Add(ListSequencerPhaseDisconResults.CalcStatusGsmSet1, true);
            phaseDisconResultInfo.Add(ListSequencerPhaseDisconResults.CalcStatusGsmSet2, true);
            phaseDisconResultInfo.Add(ListSequencerPhaseDisconResults.CalcStatusGsmSet3, true);
            // The EDGE sets run from 1 to 5, while the GSM sets above run from 1 to 3. Each set
            // needs its own Add call.
            phaseDisconResultInfo.Add(ListSequencerPhaseDisconResults.CalcStatusEdgeSet1, true);
            phaseDisconResultInfo.Add(ListSequencerPhaseDisconResults.CalcStatusEdgeSet2, true);
            phaseDisconResultInfo.Add(ListSequencerPhaseDisconResults.CalcStatusEdgeSet3, true);
            phaseDisconResultInfo.Add(ListSequencerPhaseDisconResults.CalcStatusEdgeSet4, true);
            phaseDisconResultInfo.Add(ListSequencerPhaseDisconResults.CalcStatusEdgeSet5, true);
        }

        /// <summary>
        /// Adds the LB BER remote result to the FlexCap remote result manager.  Maintains the interface between
        /// the LB BER measurement and the list sequencer.  Note that LB BER is shared between CDMA2k and EvDo so
        /// only one remote command is defined.  The mode must be set correctly prior to calling fetch to ensure that
        /// the correct results are returned.  This same method is used for CDMA2k and EvDo.
        /// </summary>
        /// <param name="remoteResultMgr">The FlexCap remote result manager instance to add to.</param>
        private void AddLoopbackBerRemoteResultsInfo(FlexCapRemoteResultManager remoteResultMgr)
        {
            // The loopback BER size comes from the enum's MaxValue, so it tracks
            // ListSequencerLoopbackBerResults.
            FlexCapRemoteResultDefinition<ListSequencerLoopbackBerResults> lbberResultInfo =
                    new FlexCapRemoteResultDefinition<ListSequencerLoopbackBerResults>(ListSequencerMeasBitMap.LB_BER, (int)ListSequencerLoopbackBerResults.MaxValue);

            // No mode string is given here. As the summary notes, one definition serves both
            // CDMA2k and EvDo, so the instrument mode chosen before a fetch decides which results
            // come back.
            remoteResultMgr.AddRemoteResultDefinition(lbberResultInfo);

            // Format is true if it's a floating point number.
            // This is only used on the remote and the result length calculations don't use
            // the value.
            lbberResultInfo.Add(ListSequencerLoopbackBerResults.Status, false);
            // Overall BER, tested bits and error bits are all flagged false, the same as Status.
            lbberResultInfo.Add(ListSequencerLoopbackBerResults.OverallBer, false);
            lbberResultInfo.Add(ListSequencerLoopbackBerResults.OverallTestedBits, false);
            lbberResultInfo.Add(ListSequencerLoopbackBerResults.OverallErrorBits, false);
        }

        /// <summary>
        /// Adds the OBW remote result to the FlexCap remote result manager.  Maintains the interface between
        /// the OBW measurement and the list sequencer.
        /// </summary>
        /// <param name="remoteResultMgr">The FlexCap remote result manager instance to add to.</param>
        private void AddObwRemoteResultsInfo(FlexCapRemoteResultManager remoteResultMgr)
        {
            // The OBW size comes from the enum's MaxValue, so it tracks ListSequencerObwResults.
            FlexCapRemoteResultDefinition<ListSequencerObwResults> obwResultInfo =
                    new FlexCapRemoteResultDefinition<ListSequencerObwResults>(ListSequencerMeasBitMap.OBW, (int)ListSequencerObwResults.MaxValue);

            // This is registered without a mode string, like the other shared measurements in this
            // file.
            remoteResultMgr.AddRemoteResultDefinition(obwResultInfo);

            // Format is true if it's a floating point number.
            // This is only used on the remote and the result length calculations don't use
            // the value.
            obwResultInfo.Add(ListSequencerObwResults.Status, false);
            // Total average power, OBW and frequency are the only OBW values added after Status.
            obwResultInfo.Add(ListSequencerObwResults.TotalAvgPower, false);
            obwResultInfo.Add(ListSequencerObwResults.Obw, false);
            obwResultInfo.Add(ListSequencerObwResults.Frequency, false);
        }

        /// <summary>
        /// Adds the ACP remote result to the FlexCap remote result manager.  Maintains the interface between
        /// the ACP measurement and the list sequencer.
        /// </summary>
        /// <param name="remoteResultMgr">The FlexCap remote result manager instance to add to.</param>
        private void AddAcpRemoteResultsInfo(FlexCapRemoteResultManager remoteResultMgr)
        {
            // The ACP size is the fixed number 75, not a MaxValue cast. Adding ACP enum members
            // does not raise this count.
            FlexCapRemoteResultDefinition<ListSequencerAcpResults> acpResultInfo =
                    new FlexCapRemoteResultDefinition<ListSequencerAcpResults>(ListSequencerMeasBitMap.ACP, 75);

            // This is registered without a mode string.
            remoteResultMgr.AddRemoteResultDefinition(acpResultInfo);

            // Format is true if it's a floating point number.
            // This is only used on the remote and the result length calculations don't use
            // the value.
            acpResultInfo.Add(ListSequencerAcpResults.Status, false);
            // Each offset channel contributes up to three entries: carrier-relative power, lower
            // absolute power and upper absolute power. The negative offsets come first, then the
            // positive ones.
            acpResultInfo.Add(ListSequencerAcpResults.TotalAvgPower, false);
            // Within each side the channels start at Two and then One, then continue from Three
            // upward. The Add calls are made in that sequence.
            acpResultInfo.Add(ListSequencerAcpResults.ChanNegTwoCarrierRelPwr, false);
            acpResultInfo.Add(ListSequencerAcpResults.ChanNegTwoLowerAbsPwr, false);
            acpResultInfo.Add(ListSequencerAcpResults.ChanNegTwoUpperAbsPwr, false);
            acpResultInfo.Add(ListSequencerAcpResults.ChanNegOneCarrierRelPwr, false);
            acpResultInfo.Add(ListSequencerAcpResults.ChanNegOneLowerAbsPwr, false);
            acpResultInfo.Add(ListSequencerAcpResults.ChanNegOneUpperAbsPwr, false);
            acpResultInfo.Add(ListSequencerAcpResults.ChanNegThreeCarrierRelPwr, false);
            acpResultInfo.Add(ListSequencerAcpResults.ChanNegThreeLowerAbsPwr, false);
            acpResultInfo.Add(ListSequencerAcpResults.ChanNegThreeUpperAbsPwr, false);
            acpResultInfo.Add(ListSequencerAcpResults.ChanNegFourCarrierRelPwr, false);
            acpResultInfo.Add(ListSequencerAcpResults.ChanNegFourLowerAbsPwr, false);
            acpResultInfo.Add(ListSequencerAcpResults.ChanNegFourUpperAbsPwr, false);
            acpResultInfo.Add(ListSequencerAcpResults.ChanNegFiveCarrierRelPwr, false);
            acpResultInfo.Add(ListSequencerAcpResults.ChanNegFiveLowerAbsPwr, false);
            acpResultInfo.Add(ListSequencerAcpResults.ChanNegFiveUpperAbsPwr, false);
            acpResultInfo.Add(ListSequencerAcpResults.ChanNegSixCarrierRelPwr, false);
            acpResultInfo.Add(ListSequencerAcpResults.ChanNegSixLowerAbsPwr, false);
            acpResultInfo.Add(ListSequencerAcpResults.ChanNegSixUpperAbsPwr, false);
            acpResultInfo.Add(ListSequencerAcpResults.ChanNegSevenCarrierRelPwr, false);
            acpResultInfo.Add(ListSequencerAcpResults.ChanNegSevenLowerAbsPwr, false);
            acpResultInfo.Add(ListSequencerAcpResults.ChanNegSevenUpperAbsPwr, false);
            acpResultInfo.Add(ListSequencerAcpResults.ChanNegEightCarrierRelPwr, false);
            acpResultInfo.Add(ListSequencerAcpResults.ChanNegEightLowerAbsPwr, false);
            acpResultInfo.Add(ListSequencerAcpResults.ChanNegEightUpperAbsPwr, false);
            acpResultInfo.Add(ListSequencerAcpResults.ChanNegNineCarrierRelPwr, false);
            // For negative offset Nine, only the relative power and the upper absolute power are
            // added here.
            acpResultInfo.Add(ListSequencerAcpResults.ChanNegNineUpperAbsPwr, false);
            acpResultInfo.Add(ListSequencerAcpResults.ChanNegTenCarrierRelPwr, false);
            acpResultInfo.Add(ListSequencerAcpResults.ChanNegTenLowerAbsPwr, false);
            acpResultInfo.Add(ListSequencerAcpResults.ChanNegTenUpperAbsPwr, false);
            acpResultInfo.Add(ListSequencerAcpResults.ChanNegElevenCarrierRelPwr, false);
            acpResultInfo.Add(ListSequencerAcpResults.ChanNegElevenLowerAbsPwr, false);
            acpResultInfo.Add(ListSequencerAcpResults.ChanNegElevenUpperAbsPwr, false);
            acpResultInfo.Add(ListSequencerAcpResults.ChanNegTwelveCarrierRelPwr, false);
            acpResultInfo.Add(ListSequencerAcpResults.ChanNegTwelveLowerAbsPwr, false);
            acpResultInfo.Add(ListSequencerAcpResults.ChanNegTwelveUpperAbsPwr, false);
            acpResultInfo.Add(ListSequencerAcpResults.ChanNegThirteenCarrierRelPwr, false);
            acpResultInfo.Add(ListSequencerAcpResults.ChanNegThirteenLowerAbsPwr, false);
            acpResultInfo.Add(ListSequencerAcpResults.ChanNegThirteenUpperAbsPwr, false);
            // The positive offsets repeat the negative-side sequence, starting with Two and One
            // before Three.
            acpResultInfo.Add(ListSequencerAcpResults.ChanPosTwoCarrierRelPwr, false);
            acpResultInfo.Add(ListSequencerAcpResults.ChanPosTwoLowerAbsPwr, false);
            acpResultInfo.Add(ListSequencerAcpResults.ChanPosTwoUpperAbsPwr, false);
            acpResultInfo.Add(ListSequencerAcpResults.ChanPosOneCarrierRelPwr, false);
            acpResultInfo.Add(ListSequencerAcpResults.ChanPosOneLowerAbsPwr, false);
            acpResultInfo.Add(ListSequencerAcpResults.ChanPosOneUpperAbsPwr, false);
            acpResultInfo.Add(ListSequencerAcpResults.ChanPosThreeCarrierRelPwr, false);
            acpResultInfo.Add(ListSequencerAcpResults.ChanPosThreeLowerAbsPwr, false);
            acpResultInfo.Add(ListSequencerAcpResults.ChanPosThreeUpperAbsPwr, false);
            acpResultInfo.Add(ListSequencerAcpResults.ChanPosFourCarrierRelPwr, false);
            acpResultInfo.Add(ListSequencerAcpResults.ChanPosFourLowerAbsPwr, false);
            acpResultInfo.Add(ListSequencerAcpResults.ChanPosFourUpperAbsPwr, false);
            acpResultInfo.Add(ListSequencerAcpResults.ChanPosFiveCarrierRelPwr, false);
            acpResultInfo.Add(ListSequencerAcpResults.ChanPosFiveLowerAbsPwr, false);
            acpResultInfo.Add(ListSequencerAcpResults.ChanPosFiveUpperAbsPwr, false);
            acpResultInfo.Add(ListSequencerAcpResults.ChanPosSixCarrierRelPwr, false);
            acpResultInfo.Add(ListSequencerAcpResults.ChanPosSixLowerAbsPwr, false);
            acpResultInfo.Add(ListSequencerAcpResults.ChanPosSixUpperAbsPwr, false);
            acpResultInfo.Add(ListSequencerAcpResults.ChanPosSevenCarrierRelPwr, false);
            acpResultInfo.Add(ListSequencerAcpResults.ChanPosSevenLowerAbsPwr, false);
            acpResultInfo.Add(ListSequencerAcpResults.ChanPosSevenUpperAbsPwr, false);
            acpResultInfo.Add(ListSequencerAcpResults.ChanPosEightCarrierRelPwr, false);
            acpResultInfo.Add(ListSequencerAcpResults.ChanPosEightLowerAbsPwr, false);
            acpResultInfo.Add(ListSequencerAcpResults.ChanPosEightUpperAbsPwr, false);
            acpResultInfo.Add(ListSequencerAcpResults.ChanPosNineCarrierRelPwr, false);
            acpResultInfo.Add(ListSequencerAcpResults.ChanPosNineLowerAbsPwr, false);
            acpResultInfo.Add(ListSequencerAcpResults.ChanPosNineUpperAbsPwr, false);
            acpResultInfo.Add(ListSequencerAcpResults.ChanPosTenCarrierRelPwr, false);
            acpResultInfo.Add(ListSequencerAcpResults.ChanPosTenLowerAbsPwr, false);
            acpResultInfo.Add(ListSequencerAcpResults.ChanPosTenUpperAbsPwr, false);
            acpResultInfo.Add(ListSequencerAcpResults.ChanPosElevenCarrierRelPwr, false);
            acpResultInfo.Add(ListSequencerAcpResults.ChanPosElevenLowerAbsPwr, false);
            acpResultInfo.Add(ListSequencerAcpResults.ChanPosElevenUpperAbsPwr, false);
            // For positive offset Twelve, this file adds the relative power and the lower absolute
            // power entries.
            acpResultInfo.Add(ListSequencerAcpResults.ChanPosTwelveCarrierRelPwr, false);
            acpResultInfo.Add(ListSequencerAcpResults.ChanPosTwelveLowerAbsPwr, false);
        }

        /// <summary>
        /// Adds the SEM remote result to the FlexCap remote result manager.  Maintains the interface between
        /// the SEM measurement and the list sequencer.
        /// </summary>
        /// <param name="remoteResultMgr">The FlexCap remote result manager instance to add to.</param>
        private void AddSemRemoteResultsInfo(FlexCapRemoteResultManager remoteResultMgr)
        {
            // The SEM size is also the fixed number 75, the same as ACP, and it is not derived
            // from ListSequencerSemResults.
            FlexCapRemoteResultDefinition<ListSequencerSemResults> semResultInfo =
                    new FlexCapRemoteResultDefinition<ListSequencerSemResults>(ListSequencerMeasBitMap.SEM, 75);

            // This is registered without a mode string.
            remoteResultMgr.AddRemoteResultDefinition(semResultInfo);

            // Format is true if it's a floating point number.
            // This is only used on the remote and the result length calculations don't use
            // the value.
            semResultInfo.Add(ListSequencerSemResults.Status, false);
            // The margin entries are grouped by spec. Within each spec, segments One through Five
            // each add a "Cent" entry followed by an "Edge" entry, which is 10 entries per spec.
            semResultInfo.Add(ListSequencerSemResults.GsmPwrVersusFreqMarginSegOneSpecOneCent, false);
            semResultInfo.Add(ListSequencerSemResults.GsmPwrVersusFreqMarginSegOneSpecOneEdge, false);
            semResultInfo.Add(ListSequencerSemResults.GsmPwrVersusFreqMarginSegTwoSpecOneCent, false);
            semResultInfo.Add(ListSequencerSemResults.GsmPwrVersusFreqMarginSegTwoSpecOneEdge, false);
            semResultInfo.Add(ListSequencerSemResults.GsmPwrVersusFreqMarginSegThreeSpecOneCent, false);
            semResultInfo.Add(ListSequencerSemResults.GsmPwrVersusFreqMarginSegThreeSpecOneEdge, false);
            semResultInfo.Add(ListSequencerSemResults.GsmPwrVersusFreqMarginSegFourSpecOneCent, false);
            semResultInfo.Add(ListSequencerSemResults.GsmPwrVersusFreqMarginSegFourSpecOneEdge, false);
            semResultInfo.Add(ListSequencerSemResults.GsmPwrVersusFreqMarginSegFiveSpecOneCent, false);
            semResultInfo.Add(ListSequencerSemResults.GsmPwrVersusFreqMarginSegFiveSpecOneEdge, false);
            // Spec Two repeats the segment One to Five Cent/Edge pattern of spec One.
            semResultInfo.Add(ListSequencerSemResults.GsmPwrVersusFreqMarginSegOneSpecTwoCent, false);
            semResultInfo.Add(ListSequencerSemResults.GsmPwrVersusFreqMarginSegOneSpecTwoEdge, false);
            semResultInfo.Add(ListSequencerSemResults.GsmPwrVersusFreqMarginSegTwoSpecTwoCent, false);
            semResultInfo.Add(ListSequencerSemResults.GsmPwrVersusFreqMarginSegTwoSpecTwoEdge, false);
            semResultInfo.Add(ListSequencerSemResults.GsmPwrVersusFreqMarginSegThreeSpecTwoCent, false);
            semResultInfo.Add(ListSequencerSemResults.GsmPwrVersusFreqMarginSegThreeSpecTwoEdge, false);
            semResultInfo.Add(ListSequencerSemResults.GsmPwrVersusFreqMarginSegFourSpecTwoCent, false);
            semResultInfo.Add(ListSequencerSemResults.GsmPwrVersusFreqMarginSegFourSpecTwoEdge, false);
            semResultInfo.Add(ListSequencerSemResults.GsmPwrVersusFreqMarginSegFiveSpecTwoCent, false);
            semResultInfo.Add(ListSequencerSemResults.GsmPwrVersusFreqMarginSegFiveSpecTwoEdge, false);
            semResultInfo.Add(ListSequencerSemResults.GsmPwrVersusFreqMarginSegOneSpecThreeCent, false);
            semResultInfo.Add(ListSequencerSemResults.GsmPwrVersusFreqMarginSegOneSpecThreeEdge, false);
            semResultInfo.Add(ListSequencerSemResults.GsmPwrVersusFreqMarginSegTwoSpecThreeCent, false);
            semResultInfo.Add(ListSequencerSemResults.GsmPwrVersusFreqMarginSegTwoSpecThreeEdge, false);
            semResultInfo.Add(ListSequencerSemResults.GsmPwrVersusFreqMarginSegThreeSpecThreeCent, false);
            semResultInfo.Add(ListSequencerSemResults.GsmPwrVersusFreqMarginSegThreeSpecThreeEdge, false);
            semResultInfo.Add(ListSequencerSemResults.GsmPwrVersusFreqMarginSegFourSpecThreeCent, false);
            semResultInfo.Add(ListSequencerSemResults.GsmPwrVersusFreqMarginSegFourSpecThreeEdge, false);
            semResultInfo.Add(ListSequencerSemResults.GsmPwrVersusFreqMarginSegFiveSpecThreeCent, false);
            semResultInfo.Add(ListSequencerSemResults.GsmPwrVersusFreqMarginSegFiveSpecThreeEdge, false);
            semResultInfo.Add(ListSequencerSemResults.GsmPwrVersusFreqMarginSegOneSpecFourCent, false);
            semResultInfo.Add(ListSequencerSemResults.GsmPwrVersusFreqMarginSegOneSpecFourEdge, false);
            semResultInfo.Add(ListSequencerSemResults.GsmPwrVersusFreqMarginSegTwoSpecFourCent, false);
            semResultInfo.Add(ListSequencerSemResults.GsmPwrVersusFreqMarginSegTwoSpecFourEdge, false);
            semResultInfo.Add(ListSequencerSemResults.GsmPwrVersusFreqMarginSegThreeSpecFourCent, false);
            semResultInfo.Add(ListSequencerSemResults.GsmPwrVersusFreqMarginSegThreeSpecFourEdge, false);
            semResultInfo.Add(ListSequencerSemResults.GsmPwrVersusFreqMarginSegFourSpecFourCent, false);
            semResultInfo.Add(ListSequencerSemResults.GsmPwrVersusFreqMarginSegFourSpecFourEdge, false);
            semResultInfo.Add(ListSequencerSemResults.GsmPwrVersusFreqMarginSegFiveSpecFourCent, false);
            semResultInfo.Add(ListSequencerSemResults.GsmPwrVersusFreqMarginSegFiveSpecFourEdge, false);
            semResultInfo.Add(ListSequencerSemResults.GsmPwrVersusFreqMarginSegOneSpecFiveCent, false);
            semResultInfo.Add(ListSequencerSemResults.GsmPwrVersusFreqMarginSegOneSpecFiveEdge, false);
            semResultInfo.Add(ListSequencerSemResults.GsmPwrVersusFreqMarginSegTwoSpecFiveCent, false);
            semResultInfo.Add(ListSequencerSemResults.GsmPwrVersusFreqMarginSegTwoSpecFiveEdge, false);
            semResultInfo.Add(ListSequencerSemResults.GsmPwrVersusFreqMarginSegThreeSpecFiveCent, false);
            semResultInfo.Add(ListSequencerSemResults.GsmPwrVersusFreqMarginSegThreeSpecFiveEdge, false);
            semResultInfo.Add(ListSequencerSemResults.GsmPwrVersusFreqMarginSegFourSpecFiveCent, false);
            semResultInfo.Add(ListSequencerSemResults.GsmPwrVersusFreqMarginSegFourSpecFiveEdge, false);
            semResultInfo.Add(ListSequencerSemResults.GsmPwrVersusFreqMarginSegFiveSpecFiveCent, false);
            semResultInfo.Add(ListSequencerSemResults.GsmPwrVersusFreqMarginSegFiveSpecFiveEdge, false);
            // Spec Six is the last spec with all five segments. Spec Seven below adds only segment
            // One.
            semResultInfo.Add(ListSequencerSemResults.GsmPwrVersusFreqMarginSegOneSpecSixCent, false);
            semResultInfo.Add(ListSequencerSemResults.GsmPwrVersusFreqMarginSegOneSpecSixEdge, false);
            semResultInfo.Add(ListSequencerSemResults.GsmPwrVersusFreqMarginSegTwoSpecSixCent, false);
            semResultInfo.Add(ListSequencerSemResults.GsmPwrVersusFreqMarginSegTwoSpecSixEdge, false);
            semResultInfo.Add(ListSequencerSemResults.GsmPwrVersusFreqMarginSegThreeSpecSixCent, false);
            semResultInfo.Add(ListSequencerSemResults.GsmPwrVersusFreqMarginSegThreeSpecSixEdge, false);
            semResultInfo.Add(ListSequencerSemResults.GsmPwrVersusFreqMarginSegFourSpecSixCent, false);
            semResultInfo.Add(ListSequencerSemResults.GsmPwrVersusFreqMarginSegFourSpecSixEdge, false);
            semResultInfo.Add(ListSequencerSemResults.GsmPwrVersusFreqMarginSegFiveSpecSixCent, false);
            semResultInfo.Add(ListSequencerSemResults.GsmPwrVersusFreqMarginSegFiveSpecSixEdge, false);
            // Only segment One's Cent and Edge entries are added for spec Seven.
            semResultInfo.Add(ListSequencerSemResults.GsmPwrVersusFreqMarginSegOneSpecSevenCent, false);
            semResultInfo.Add(ListSequencerSemResults.GsmPwrVersusFreqMarginSegOneSpecSevenEdge, false);
            // The per-segment calculation status entries follow the margin entries. GSM uses
            // segments One to Five.
            semResultInfo.Add(ListSequencerSemResults.CalcStatusSegOneGsm, false);
            semResultInfo.Add(ListSequencerSemResults.CalcStatusSegTwoGsm, false);
            semResultInfo.Add(ListSequencerSemResults.CalcStatusSegThreeGsm, false);
            semResultInfo.Add(ListSequencerSemResults.CalcStatusSegFourGsm, false);
            semResultInfo.Add(ListSequencerSemResults.CalcStatusSegFiveGsm, false);
            // The EDGE status entries cover segments One to Seven, which is two more than the GSM
            // ones above.
            semResultInfo.Add(ListSequencerSemResults.CalcStatusSegOneEdge, false);
            semResultInfo.Add(ListSequencerSemResults.CalcStatusSegTwoEdge, false);
            semResultInfo.Add(ListSequencerSemResults.CalcStatusSegThreeEdge, false);
            semResultInfo.Add(ListSequencerSemResults.CalcStatusSegFourEdge, false);
            semResultInfo.Add(ListSequencerSemResults.CalcStatusSegFiveEdge, false);
            semResultInfo.Add(ListSequencerSemResults.CalcStatusSegSixEdge, false);
            semResultInfo.Add(ListSequencerSemResults.CalcStatusSegSevenEdge, false);
        }

        /// <summary>
        /// Adds the LTE/EUTRA TDD PVT remote result to the FlexCap remote result manager.  Maintains the interface between
        /// the PVT measurement and the list sequencer.
        /// </summary>
        /// <param name="remoteResultMgr">The FlexCap remote result manager instance to add to.</param>
        private void AddLteTddPvtRemoteResultInfo(FlexCapRemoteResultManager remoteResultMgr)
        {
            // The LTE TDD PVT size comes from ListSequencerLteTddPvtResults.MaxValue, so it tracks
            // that enum.
            FlexCapRemoteResultDefinition<ListSequencerLteTddPvtResults> measResultInfo =
                    new FlexCapRemoteResultDefinition<ListSequencerLteTddPvtResults>(ListSequencerMeasBitMap.PVT, (int)ListSequencerLteTddPvtResults.MaxValue);

            // This shares the PVT measurement bit with TDSCDMA PVT. The "LTE TDD Mode" key is what
            // distinguishes the two registrations.
            remoteResultMgr.AddRemoteResultDefinition("LTE TDD Mode", measResultInfo);

            // Format is true if it's a floating point number.
            // This is only used on the remote and the result length calculations don't use
            // the value.
            measResultInfo.Add(ListSequencerLteTddPvtResults.Status, false);
            // MeasStatus is a separate entry from Status, and both are added.
            measResultInfo.Add(ListSequencerLteTddPvtResults.MeasStatus, false);
            measResultInfo.Add(ListSequencerLteTddPvtResults.AvgUsefulBurstPower, false);
            measResultInfo.Add(ListSequencerLteTddPvtResults.MaxUsefulBurstPower, false);
            measResultInfo.Add(ListSequencerLteTddPvtResults.MinUsefulBurstPower, false);
            measResultInfo.Add(ListSequencerLteTddPvtResults.DpchInvalidSymCnt, false);
            measResultInfo.Add(ListSequencerLteTddPvtResults.DpchSymbolMarginTol, false);
            measResultInfo.Add(ListSequencerLteTddPvtResults.DpchSymbolMarginMinMax, false);
            // The DPCH entries cover invalid symbol count, symbol margins and the power control
            // step, followed by spec status entries 1 through 9.
            measResultInfo.Add(ListSequencerLteTddPvtResults.DpchPwrCtrlStepFloat, false);
            // Spec status entries 1 to 9 are each added explicitly. A tenth member of the enum
            // would need its own Add call.
            measResultInfo.Add(ListSequencerLteTddPvtResults.DpchSpecStatus1, false);
            measResultInfo.Add(ListSequencerLteTddPvtResults.DpchSpecStatus2, false);
            measResultInfo.Add(ListSequencerLteTddPvtResults.DpchSpecStatus3, false);
			measResultInfo.Add(ListSequencerLteTddPvtResults.DpchSpecStatus4, false);
            measResultInfo.Add(ListSequencerLteTddPvtResults.DpchSpecStatus5, false);
            measResultInfo.Add(ListSequencerLteTddPvtResults.DpchSpecStatus6, false);
            measResultInfo.Add(ListSequencerLteTddPvtResults.DpchSpecStatus7, false);
            measResultInfo.Add(ListSequencerLteTddPvtResults.DpchSpecStatus8, false);
            measResultInfo.Add(ListSequencerLteTddPvtResults.DpchSpecStatus9, false);
        }

        /// <summary>
        /// Adds the TDSCDMA PVT remote result to the FlexCap remote result manager.  Maintains the interface between
        /// the PVT measurement and the list sequencer.
        /// </summary>
        /// <param name="remoteResultMgr">The FlexCap remote result manager instance to add to.</param>
        private void AddTdscdmaPvtRemoteResultInfo(FlexCapRemoteResultManager remoteResultMgr)
        {
            // The TDSCDMA PVT size comes from ListSequencerTdPvtResults.MaxValue, which is a
            // different enum from the LTE TDD PVT one, even though both use the PVT bit.
            FlexCapRemoteResultDefinition<ListSequencerTdPvtResults> measResultInfo =
                    new FlexCapRemoteResultDefinition<ListSequencerTdPvtResults>(ListSequencerMeasBitMap.PVT, (int)ListSequencerTdPvtResults.MaxValue);

            // This uses the "TDSCDMA Mode" key together with the PVT bit, and it coexists with the
            // LTE TDD PVT registration above.
            remoteResultMgr.AddRemoteResultDefinition("TDSCDMA Mode", measResultInfo);

            // Format is true if it's a floating point number.
            // This is only used on the remote and the result length calculations don't use
            // the value.
            measResultInfo.Add(ListSequencerTdPvtResults.Status, false);
            measResultInfo.Add(ListSequencerTdPvtResults.MeasStatus, false);
            measResultInfo.Add(ListSequencerTdPvtResults.AvgBurstPower, false);
            measResultInfo.Add(ListSequencerTdPvtResults.MaxBurstPower, false);
            measResultInfo.Add(ListSequencerTdPvtResults.MinBurstPower, false);
            // The Upp and Down timing entries follow the average, maximum and minimum burst power
            // entries.
            measResultInfo.Add(ListSequencerTdPvtResults.UppTiming, false);
            measResultInfo.Add(ListSequencerTdPvtResults.DownTiming, false);
            // The power control step entries come as Avg, Max, Min and MaxAbs, and the same four
            // are then repeated as margins.
            measResultInfo.Add(ListSequencerTdPvtResults.DpchPwrCtrlStepAvg, false);
            measResultInfo.Add(ListSequencerTdPvtResults.DpchPwrCtrlStepMax, false);
            measResultInfo.Add(ListSequencerTdPvtResults.DpchPwrCtrlStepMin, false);
            measResultInfo.Add(ListSequencerTdPvtResults.DpchPwrCtrlStepMaxAbs, false);
            // The margin entries appear in the same Avg, Max, Min, MaxAbs sequence as the step
            // values above them.
            measResultInfo.Add(ListSequencerTdPvtResults.DpchPwrCtrlStepAvgMargin, false);
            measResultInfo.Add(ListSequencerTdPvtResults.DpchPwrCtrlStepMaxMargin, false);
            measResultInfo.Add(ListSequencerTdPvtResults.DpchPwrCtrlStepMinMargin, false);
            measResultInfo.Add(ListSequencerTdPvtResults.DpchPwrCtrlStepMaxAbsMargin, false);
        }

        /// <summary>
        /// Adds the TDSCDMA CDP remote result to the FlexCap remote result manager.  Maintains the interface between
        /// the TDSCDMA CDP measurement and the list sequencer.
        /// </summary>
        /// <param name="remoteResultMgr">The FlexCap remote result manager instance to add to.</param>
        private void AddTdscdmaCdpRemoteResultsInfo(FlexCapRemoteResultManager remoteResultMgr)
        {
            // The TDSCDMA CDP size is the fixed number 64, not a MaxValue cast.
            FlexCapRemoteResultDefinition<ListSequencerTdscdmaCdpResults> tdscdmaCdpResultInfo =
                    new FlexCapRemoteResultDefinition<ListSequencerTdscdmaCdpResults>(ListSequencerMeasBitMap.TD_SCDMA_CDP, 64);

            // This shares the "TDSCDMA Mode" key with TDSCDMA Mod Acc and PVT, and the
            // TD_SCDMA_CDP bit separates it from them.
            remoteResultMgr.AddRemoteResultDefinition("TDSCDMA Mode", tdscdmaCdpResultInfo);

            // Format is true if it's a floating point number.
            // This is only used on the remote and the result length calculations don't use
            // the value.
            tdscdmaCdpResultInfo.Add(ListSequencerTdscdmaCdpResults.Status, true);
            // All CDP entries, including Status, are flagged true.
            tdscdmaCdpResultInfo.Add(ListSequencerTdscdmaCdpResults.DrmsSS, true);
            tdscdmaCdpResultInfo.Add(ListSequencerTdscdmaCdpResults.DrmsMinusSS, true);
            tdscdmaCdpResultInfo.Add(ListSequencerTdscdmaCdpResults.Spectrum, true);
        }

        /// <summary>
        /// Adds the WLAN EVM remote result to the FlexCap remote result manager.  Maintains the interface between
        /// the WLAN mod acc measurement and the list sequencer.
        /// </summary>
        /// <param name="remoteResultMgr">The FlexCap remote result manager instance to add to.</param>
        private void AddWlanModAccRemoteResultsInfo(FlexCapRemoteResultManager remoteResultMgr)
        {
            // The WLAN size is the fixed number 22. There are exactly 22 Add calls below, from
            // Status through NumDataCarriers, so the count and the list have to be kept in step by
            // hand.
            FlexCapRemoteResultDefinition<ListSequencerWLANEVMResults> wlanEvmResultInfo =
                    new FlexCapRemoteResultDefinition<ListSequencerWLANEVMResults>(ListSequencerMeasBitMap.WLAN_MOD_ACC, 22);

            // This is registered under the "WLAN Mode" key.
            remoteResultMgr.AddRemoteResultDefinition("WLAN Mode", wlanEvmResultInfo);

            // Format is true if it's a floating point number.
            // This is only used on the remote and the result length calculations don't use
            // the value.
            wlanEvmResultInfo.Add(ListSequencerWLANEVMResults.Status, false);
            // The EVM entries come in groups of four: overall, peak, frequency and time. The
            // groups are for all carriers, then data carriers, then pilot carriers.
            wlanEvmResultInfo.Add(ListSequencerWLANEVMResults.Evm, false);
            wlanEvmResultInfo.Add(ListSequencerWLANEVMResults.Evm_Pk, false);
            wlanEvmResultInfo.Add(ListSequencerWLANEVMResults.Evm_freq, false);
            wlanEvmResultInfo.Add(ListSequencerWLANEVMResults.Evm_time, false);
            wlanEvmResultInfo.Add(ListSequencerWLANEVMResults.EvmDataCarriers, false);
            wlanEvmResultInfo.Add(ListSequencerWLANEVMResults.EvmDataCarriers_Pk, false);
            wlanEvmResultInfo.Add(ListSequencerWLANEVMResults.EvmDataCarriers_freq, false);
            wlanEvmResultInfo.Add(ListSequencerWLANEVMResults.EvmDataCarriers_time, false);
            wlanEvmResultInfo.Add(ListSequencerWLANEVMResults.EvmPilotCarriers, false);
            wlanEvmResultInfo.Add(ListSequencerWLANEVMResults.EvmPilotCarriers_Pk, false);
            wlanEvmResultInfo.Add(ListSequencerWLANEVMResults.EvmPilotCarriers_freq, false);
            wlanEvmResultInfo.Add(ListSequencerWLANEVMResults.EvmPilotCarriers_time, false);
            // IQ gain is registered both as a plain value and as IQGain_dB. DC offset later
            // follows the same two-form pattern.
            wlanEvmResultInfo.Add(ListSequencerWLANEVMResults.IQGain, false);
            wlanEvmResultInfo.Add(ListSequencerWLANEVMResults.IQGain_dB, false);
            wlanEvmResultInfo.Add(ListSequencerWLANEVMResults.IQPhase, false);
            wlanEvmResultInfo.Add(ListSequencerWLANEVMResults.FreqError, false);
            // Frequency error appears as a plain value and as FreqError_SymClk, followed by a
            // separate symbol clock error entry.
            wlanEvmResultInfo.Add(ListSequencerWLANEVMResults.FreqError_SymClk, false);
            wlanEvmResultInfo.Add(ListSequencerWLANEVMResults.SymbClkError, false);
            wlanEvmResultInfo.Add(ListSequencerWLANEVMResults.DCOffset_dB, false);
            wlanEvmResultInfo.Add(ListSequencerWLANEVMResults.DCOffset, false);
            wlanEvmResultInfo.Add(ListSequencerWLANEVMResults.NumDataCarriers, false);
        }
    }
}
