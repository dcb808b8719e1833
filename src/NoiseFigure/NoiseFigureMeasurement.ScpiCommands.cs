/*
 * Builds the SCPI command tree for the noise figure measurement and holds the handlers those
 * commands call. It covers calibration start, manual-mode stepping, DUT LO mode, LO frequency and
 * sideband, preselector optimisation, and the MEASure/READ/FETCh, TCOLd and meter queries. The
 * query handlers are layered: MEAS presets and then runs READ, READ kills any operation in
 * progress and triggers a new one, and FETCh only waits for completion before building the result.
 * The handlers coordinate with the sweep through shared wait events such as _waitMeasExit,
 * m_WaitForMeasCompleteEvent and m_WaitForMeterMeasCompleteEvent, and through gate flags such as
 * m_AcceptContScpi and m_ScpiOptPres. Grammar methods that look up nodes rely on earlier
 * registrations having already created them.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Keysight.SA.Data;
using Keysight.SA.AppCommon;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI.UIAdapters;

using BriroDor.Application;
using BriroDor.Application.ResourceCatalog;
using BriroDor.BackusDsp;
using BriroDor.Instrument.Shared;
using BriroDor.InstConfInterfaces;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Serialize;
using BriroDor.Utils;

using Hashtable = System.Collections.Generic.Dictionary<string, Keysight.SA.Data.ITraceData>;
using ArrayList = System.Collections.Generic.List<Keysight.SA.Data.ITraceData>;


using Container = Keysight.SA.Data.IContainer;
using BriroDor.PlatformDatabase;
using BriroDor.Vsa.HardwareExtensions.Interfaces;
using EnumParameter = Keysight.Ccl.Api.UI.Scpi.EnumParameter;

namespace BriroDor.Measurements.NoiseFigure
{
    using PropertyList = System.Collections.Generic.List<NoiseFigurePropertyInfo>;

    public partial class NoiseFigureMeasurement : MeasurementBase, INoiseFigureActions, IOptimizePresel
    {
        #region SCPI registration
        /// <summary>
        /// One overlapped action bound to DoOverlappedCalNow is attached three times, under
        /// :SENSe:NFIGure:CALibration:INITiate, :CALibration:INITiate and :CONFigure:CORRection. A
        /// second action, which takes an optional enum parameter, is attached as COLLect[:ACQuire]
        /// under three CORRection parents. Including OverlappedOperationEventDataElement in the
        /// settings is what passes the handler an event that it must Set.
        /// </summary>
        private void CreateCalibrateNowGrammar(ScpiTree theTree)
        {
            var calNow = new OverlappedOperationUIAction(new DoOverlapOperationDelegate(DoOverlappedCalNow),
                                                           null, new IScpiSetting[] { OverlappedOperationEventDataElement.Instance });
            // A null parameter array means these calibration commands accept no arguments.
            ScpiCommand calNowCmd = new ScpiCommand(null,calNow);

            ScpiNode NFigInitCal = new ScpiNode("INITiate", calNowCmd);
            theTree.FindNode(":SENSe:NFIGure:CALibration").AddChild(NFigInitCal);

            // A new ScpiNode is built for each parent, but every node shares the same calNowCmd
            // object, so all three paths run the same handler.
            NFigInitCal = new ScpiNode("INITiate", calNowCmd);
            theTree.FindNode(":CALibration").AddChild(NFigInitCal);


            NFigInitCal = new ScpiNode("CORRection", calNowCmd);
            theTree.FindNode(":CONFigure").AddChild(NFigInitCal);


            // The enum data element starts at BWCCCalibrateNow.Standard, and the parameter is
            // optional, so COLLect may be sent without an argument.
            var bwccCalNowDataNode = new EnumDataElement(NoiseFigureEnums.BWCCCalibrateNow.Standard);
            var bwccCalNowParam = new EnumParameter(bwccCalNowDataNode);
            bwccCalNowParam.IsOptional = true;

            var presendBwccCalNowKeyword = new OverlappedOperationUIAction(new DoOverlapOperationDelegate(DoOverlappedCalNow),
                                                           null, new IScpiSetting[] { OverlappedOperationEventDataElement.Instance });
            var oloBwccCalNowCmd = new ScpiCommand(new ScpiParameter[] { bwccCalNowParam}, presendBwccCalNowKeyword);

            // The chain assumes SENSe, NFIGure and CORRection already exist in the tree. The
            // bracketed [ACQuire] is the SCPI notation for an optional keyword, so COLLect on its
            // own also reaches oloBwccCalNowCmd.
            theTree.FindNode("SENSe").FindChild("NFIGure").FindChild("CORRection")
                .AddChild(new ScpiNode("COLLect")).AddChild(new ScpiNode("[ACQuire]", oloBwccCalNowCmd, null));

            theTree.FindNode("SENSe").FindChild("CORRection")
                .AddChild(new ScpiNode("COLLect")).AddChild(new ScpiNode("[ACQuire]", oloBwccCalNowCmd, null));

            theTree.FindNode("CORRection")
                .AddChild(new ScpiNode("COLLect")).AddChild(new ScpiNode("[ACQuire]", oloBwccCalNowCmd, null));

            
        }

        /// <summary>
        /// The overlapped event is set first, so the SCPI operation reports complete before any
        /// optimisation work starts. A request is dropped if an optimisation is already in progress
        /// or a SCPI optimisation is already flagged. Otherwise the method sets the flag,
        /// optimises, waits for the measurement and then restarts it synchronously.
        /// </summary>
        private void DoOverlappedOptPresel(OverlappedOperationEvent oe)
        {
            oe.Set();

            if (m_OptPreselInProgress || m_ScpiOptPres)
                return;

            m_ScpiOptPres = true;

            DoOptimisePreselector();

            // _waitMeasExit is reset immediately before WaitMeasureDone, which clears any signal
            // left on that event by an earlier run.
            _waitMeasExit.Reset();
            WaitMeasureDone();

            SynchAbortAndRestart(false);

        }
        #endregion

        #region Manual mode SCPI registration
        /// <summary>
        /// Calibration, measurement and abort are registered as immediate actions through a
        /// ScpiExtender, under paths whose [:SENSe][:NFIGure] prefixes are optional. CONTinue is an
        /// overlapped action instead, added by hand afterwards. Its FindNode call expects
        /// :SENSe:NFIGure:MANual to exist by that point.
        /// </summary>
        private void CreateManualModeGrammar()
        {
            // Manual calibration, measurement and abort
            m_ScpiManualCal = new ImmediateAction();
            m_ScpiManualMeas = new ImmediateAction();
            m_ManualModeAbort = new ImmediateAction();

            m_ScpiManualCal.CallbackDelegate = new Action(DoScpiManualCal);
            m_ScpiManualMeas.CallbackDelegate = new Action(DoScpiManualMeas);
            m_ManualModeAbort.CallbackDelegate = new Action(DoScpiManualModeAbort);

            var extender = new ScpiExtender();
            var factory = new SAScpiFactory { ScpiTree = m_ScpiTree, GroupName = "Noise Figure" };

            extender.SetImmediateActionCommand(m_ScpiManualCal, "[:SENSe][:NFIGure]:MANual:CALibration:INITiate");
            extender.SetImmediateActionCommand(m_ScpiManualMeas, "[:SENSe][:NFIGure]:MANual:MEASurement:INITiate");
            extender.SetImmediateActionCommand(m_ManualModeAbort, "[:SENSe][:NFIGure]:MANual:ABORt");

            ScpiUtil.AddScpiExtender(factory, extender, GetType().Name, DataDictionary.Name + "ManualMode SCPI");

            // CONTinue
            var manualModeCont = new OverlappedOperationUIAction(new DoOverlapOperationDelegate(DoOverlappedManualModeContinue),
                                                            null, new IScpiSetting[] { OverlappedOperationEventDataElement.Instance });
            var manualModeContCmd = new ScpiCommand(null, manualModeCont);

            var manualModeContNode = new ScpiNode("CONTinue", manualModeContCmd);
            m_ScpiTree.FindNode(":SENSe:NFIGure:MANual").AddChild(manualModeContNode);

        }

        /// <summary>
        /// The operation completes at once if the measurement is not valid or manual mode is off.
        /// Otherwise the handler waits for the manual-mode message form, drives it closed and sets
        /// the event. It then keeps blocking this handler until the manual step signals completion.
        /// </summary>
        private void DoOverlappedManualModeContinue(OverlappedOperationEvent oe)
        {
            if (m_MeasValid.Value == false)
            {
                oe.Set();
                return;
            }
            else if (m_ManualStatus.Value == NoiseFigureEnums.NFManualMode.ManualOff)
            {
                oe.Set();
                return;
            }
            else
            {

                // Only one CONTinue is handled at a time. A second request that arrives while one
                // is pending completes its operation at once and is otherwise ignored.
                if (m_AcceptContScpi == false)
                {
                    oe.Set();
                    return;
                }

                // The gate is closed before any waiting starts, so every CONTinue that arrives
                // while this one is pending takes the early return above.
                m_AcceptContScpi = false;

                // The handler waits for the form to load so the continue event is not fired before
                // a dialog exists to receive it.
                m_DialogHelper.WaitManualModeMsgFormLoaded();

                ContinueScpiManualMode();
                oe.Set();

                // The reset-then-WaitOne pair blocks until m_WaitManualModeCompEvent is signalled
                // again. The wait has no timeout, and m_AcceptContScpi is only restored
                // afterwards, so no further CONTinue is accepted until that event is set.
                m_WaitManualModeCompEvent.Reset();
                m_WaitManualModeCompEvent.WaitOne();
                m_AcceptContScpi = true;
            }
        }
        /// <summary>
        /// The continue event is fired once, and then fired again after each 500 ms wait in which
        /// the form has not closed. For example, if the form closes 1.2 s after the first fire, the
        /// waits at 500 ms and 1000 ms both fail and the event fires three times in all.
        /// </summary>
        private void ContinueScpiManualMode()
        {
            m_DialogHelper.FireManualModeContEvent();
            //The code below tries to handle two scenario- 
            //(i) the user clicks on the cont. button too fast, after the message box appears.
            //(ii) the wait time needed by the first measurement is too high, atleast a few seconds.
            //The continue event is fired again every 500 msec until the message box has closed, so that
            //the message box does not pop up again while we are sweeping.
            while (!((m_DialogHelper.WaitManualModeMsgFormClosed(500))))
            {
                m_DialogHelper.FireManualModeContEvent();
            }

            // The displayed flag is cleared only after the form has closed.
            m_ManualMessageDisplayed = false;

        }

        #endregion

        #region DUT type

        /// <summary>
        /// A single set command and a single query are built, sharing one enum data element. They
        /// are attached as LOSCillator under five parents: the DUT mode nodes of :SENS:NFIG,
        /// SENS:CONF and CONF, and the SYSTem mode nodes of SENS:CONF and CONF. Every path
        /// therefore dispatches to SetDUTLOMode and GetDUTLOMode.
        /// </summary>
        private void AddDUTLOFreqModeScpi(ScpiTree theTree)
        {
            ScpiNode sysvNode = theTree.FindNode(":SENS:NFIG:MODE:DUT");

            // The data element starts at default(ExtLOMode), which is the value it holds until a
            // command writes it.
            var loModeData = new EnumDataElement(default(ExtLOMode));
            var loModeParam = new EnumParameter(loModeData);

            CommandUIAction loModeSetCmd = new CommandUIAction(new SetDUTLOModeDelegate(this.SetDUTLOMode),
                                                               null,
                                                               new IScpiSetting[] { loModeData });
            QueryUIAction loModeGetCmd = new QueryUIAction(new GetDUTLOModeDelegate(this.GetDUTLOMode), loModeData, null);

            // The same loModeParam is given as the query's parameter list, so the query reports
            // the value in the same enum form that the command accepts.
            ScpiQuery loSetQ = new ScpiQuery(null, loModeGetCmd, new ScpiParameter[] { loModeParam });
            ScpiCommand loSetC = new ScpiCommand(new ScpiParameter[] { loModeParam }, loModeSetCmd);
            sysvNode.AddChild("LOSCillator", loSetC, loSetQ);


            sysvNode = theTree.FindNode("SENS:CONF:MODE:DUT");
            sysvNode.AddChild("LOSCillator", loSetC, loSetQ);


            sysvNode = theTree.FindNode("CONF:MODE:DUT");
            sysvNode.AddChild("LOSCillator", loSetC, loSetQ);

            //SCPI adding
            sysvNode = theTree.FindNode("SENS:CONF:MODE:SYSTem");
            sysvNode.AddChild("LOSCillator", loSetC, loSetQ);

            sysvNode = theTree.FindNode("CONF:MODE:SYSTem");
            sysvNode.AddChild("LOSCillator", loSetC, loSetQ);

        }

        /// <summary>
        /// The sideband enum and the fixed LO frequency are fetched from DataDictionary by name.
        /// Each one is bound as both command and query at MODE:SYSTem:LOSCillator:OFFSet or
        /// :FREQuency, with two aliases under CONFigure, and then registered as one extender.
        /// </summary>
        private void AddDUTLOFreqAndOffsetScpi(ScpiTree theTree)
        {
            var factory = new SAScpiFactory { ScpiTree = theTree, GroupName = "Noise Figure" };
            var extender = new ScpiExtender();

            IEnumParameter sideBand = DataDictionary.SafeGet<IEnumParameter>("SystDownConvSideband");
            IFrequencyParameter LOFreq = DataDictionary.SafeGet<IFrequencyParameter>("LOFixedFreqSystDownConv");

            extender.SetScpiCommand(sideBand, "[:SENSe][:NFIGure]:MODE:SYSTem:LOSCillator:OFFSet");
            extender.SetScpiQuery(sideBand, "[:SENSe][:NFIGure]:MODE:SYSTem:LOSCillator:OFFSet");

            extender.SetScpiAlias(sideBand, "[:SENSe]:CONFigure:MODE:SYSTem:LOSCillator:OFFSet", true, true);
            extender.SetScpiAlias(sideBand, ":CONFigure:MODE:SYSTem:LOSCillator:OFFSet", true, true);

            extender.SetScpiCommand(LOFreq, "[:SENSe][:NFIGure]:MODE:SYSTem:LOSCillator:FREQuency");
            extender.SetScpiQuery(LOFreq, "[:SENSe][:NFIGure]:MODE:SYSTem:LOSCillator:FREQuency");

            extender.SetScpiAlias(LOFreq, "[:SENSe]:CONFigure:MODE:SYSTem:LOSCillator:FREQuency", true, true);
            extender.SetScpiAlias(LOFreq, "CONFigure:MODE:SYSTem:LOSCillator:FREQuency", true, true);

            ScpiUtil.AddScpiExtender(factory, extender, GetType().Name, string.Format("{0} System LO Sideband and Freq SCPI", DataDictionary.Name));

        }

        /// <summary>
        /// The target setting depends on the DUT type. Any value other than default(DUTTypes)
        /// writes m_DUTLOFreqMode; the default writes m_SysLOFreqMode. If the chosen setting is
        /// disabled, a SETTINGS_CONFLICT error is posted and the value stays unchanged.
        /// </summary>
        private void SetDUTLOMode(ExtLOMode value)
        {
            if ((DUTTypes)m_DUT.Value != default(DUTTypes))
            {
                if (m_DUTLOFreqMode.Enabled)
                {
                    m_DUTLOFreqMode.Value = value;
                }
                else
                {
                    m_MessageService.PostErrorMsg(
                        ScpiStatusNumber.SETTINGS_CONFLICT,
                        NoiseFigureResources.ParamOnlyAvailableWithFreqConverter);
                }
            }
            else
            {
                if (m_SysLOFreqMode.Enabled)
                {
                    m_SysLOFreqMode.Value = value;
                }
                else
                {
                    m_MessageService.PostErrorMsg(
                        ScpiStatusNumber.SETTINGS_CONFLICT,
                        NoiseFigureResources.ParamOnlyAvailableWithFreqConverter);
                }
            }
        }

        private ExtLOMode GetDUTLOMode()
        {            
            // This test must match the one in SetDUTLOMode, so that a query reads back the same
            // setting a command writes.
            if ((DUTTypes)m_DUT.Value != default(DUTTypes))
                return (ExtLOMode)m_DUTLOFreqMode.Value;
            else
                return (ExtLOMode)m_SysLOFreqMode.Value;
        }

        #endregion

        #region Preselector and trace SCPI
        private void CreateOptPreselGrammar(ScpiTree theTree)
        {
            // Without preselector hardware, no OPTimize command is registered at all.
            if (!m_PreselHwExist)
                return;

            // Optimise Preselector
            var preselOptKeyword = new OverlappedOperationUIAction(new DoOverlapOperationDelegate(DoOverlappedOptPresel),
                                                           null, new IScpiSetting[] { OverlappedOperationEventDataElement.Instance });
            var preselOptCmd = new ScpiCommand(null, preselOptKeyword);

            var preselOpt = new ScpiNode("OPTimize", preselOptCmd);
            // AddChild("PRESelector") returns the new child node, and OPTimize is attached under
            // it, giving :SENSe:NFIGure:PRESelector:OPTimize.
            theTree.FindNode(":SENSe:NFIGure").AddChild("PRESelector").AddChild(preselOpt);
        }

        private void CreateTraceGrammar(ScpiTree tree)
        {
            // This call must come first. The TCOLd and meter grammars look up the READ, MEASure
            // and FETCh NFIGure nodes that it creates.
            CreateMeasReadFetchGrammar(tree);
            CreateTColdRmfGrammer(tree);
            CreateBWCCReadMeasFetchGrammars(tree);
            // The meter queries are registered only if the strip chart view is enabled when the
            // grammar is built.
            if (IsStripChartViewEnabled())
            {
                CreateMeterResultGrammar(tree);
            }
            CreateNFATraceGrammars(tree);
        }

        /// <summary>
        /// The three handlers are stored in the delegate properties, and each one is exposed as
        /// READ, MEASure or FETCh [:NFIGure][:ARRay][:DATA]. Because of the optional keywords,
        /// READ? alone reaches DoRead. The POWer queries are added under the production service
        /// node.
        /// </summary>
        private void CreateMeasReadFetchGrammar(ScpiTree tree)
        {
            // Meas
            MeasDelegate = DoMeas;
            ReadDelegate = DoRead;
            FetchDelegate = DoFetch;

            ScpiNode MeasArrayNode = ScpiListQuery.CreateScpiNode("[DATA]", MeasDelegate);
            ScpiNode ReadArrayNode = ScpiListQuery.CreateScpiNode("[DATA]", ReadDelegate);
            ScpiNode FetchArrayNode = ScpiListQuery.CreateScpiNode("[DATA]", FetchDelegate);

            tree.AddNodeToRoot(new ScpiNode("READ")).AddChild(new ScpiNode("[NFIGure]")).AddChild(new ScpiNode("[ARRay]")).AddChild(ReadArrayNode);
            tree.AddNodeToRoot(new ScpiNode("MEASure")).AddChild(new ScpiNode("[NFIGure]")).AddChild(new ScpiNode("[ARRay]")).AddChild(MeasArrayNode);
            tree.AddNodeToRoot(new ScpiNode("FETCh")).AddChild(new ScpiNode("[NFIGure]")).AddChild(new ScpiNode("[ARRay]")).AddChild(FetchArrayNode);

            // Read only production SCPI: READ:POWer? and FETCh:POWer?
            ReadPowerDelegate = DoReadPower;
            FetchPowerDelegate = DoFetchPower;

            ScpiNode ReadPowerNode = ScpiListQuery.CreateScpiNode("POWer", ReadPowerDelegate);
            ScpiNode FetchPowerNode = ScpiListQuery.CreateScpiNode("POWer", FetchPowerDelegate);

            var productionNode = tree.FindNode("SERVice[:PRODuction]");
            // The production queries are only registered if SERVice[:PRODuction] exists. Any
            // NFIGure, READ or FETCh children already present are reused rather than duplicated.
            if (productionNode != null)
            {
                var nFigNode = productionNode.FindChild("NFIGure");
                if (nFigNode == null)
                {
                    nFigNode = productionNode.AddChild(new ScpiNode("NFIGure", null, null));
                    nFigNode.AddChild(new ScpiNode("READ", null, null)).AddChild(ReadPowerNode);
                    nFigNode.AddChild(new ScpiNode("FETCh", null, null)).AddChild(FetchPowerNode);
                }
                else
                {
                    var readPowerNode = nFigNode.FindChild("READ");
                    if (readPowerNode == null)
                        readPowerNode = nFigNode.AddChild(new ScpiNode("READ", null, null));

                    readPowerNode.AddChild(ReadPowerNode);

                    readPowerNode = nFigNode.FindChild("FETCh");
                    if (readPowerNode == null)
                        readPowerNode = nFigNode.AddChild(new ScpiNode("FETCh", null, null));

                    readPowerNode.AddChild(FetchPowerNode);

                }
            }

        }

        private ListValue DoRead()
        {
            // Operations in progress are killed before the trigger. TrigMeas then resets the
            // completion events, so the fetch that follows waits for this new run.
            KillInProgressOperations(true);

            TrigMeas(true);

            return DoFetch();
        }

        private ListValue DoMeas()
        {
            // MEAS is a preset of measurement-only state followed by the same path as READ.
            Preset(SaveRecallType.MeasureOnly);

            return DoRead();
        }

        private ListValue DoFetch()
        {
            // Wait till measurement is complete.
            WaitMeasComplete();

            return UpdateMeasReadFetchData();
        }

        /// <summary>
        ///  READ ONLY SCPI
        ///  return noise power at the IF center frequency in
        /// dBm/Hz unit.
        /// </summary>
        /// <returns></returns>
        private ListValue DoReadPower()
        {
            // This follows the same kill, trigger and fetch order as DoRead, but returns the noise
            // power results instead of the result array.
            KillInProgressOperations(true);
            TrigMeas(true);

            return DoFetchPower();
        }

        /// <summary>
        /// READ ONLY SCPI
        /// returns noise power at the IF center frequency in
        /// dBm/Hz unit.
        /// </summary>
        /// <returns></returns>
        private ListValue DoFetchPower()
        {
            // Wait till measurement is complete.
            WaitMeasComplete();
            return m_Results.GetNoisePowerResults();
        }

        /// <summary>
        /// The method returns early only when METer exists under both FETCh:NFIGure and
        /// READ:NFIGure. Otherwise it adds METer to each, and then MINimum under each METer.
        /// </summary>
        private void CreateMeterResultGrammar(ScpiTree tree)
        {
            //Already exist
            if (tree.FindNode("FETCh").FindChild("NFIGure").FindChild("METer") != null &&
                tree.FindNode("READ").FindChild("NFIGure").FindChild("METer") != null)
                return;


            var fetchNfig = tree.FindNode("FETCh").FindChild("NFIGure");
            var readNfig = tree.FindNode("READ").FindChild("NFIGure");

            var readMeter = ScpiListQuery.CreateScpiNode("METer", this.ReadMeterArray);
            var fetchMeter = ScpiListQuery.CreateScpiNode("METer", this.FetchMeterArray);

            fetchNfig.AddChild(fetchMeter);
            readNfig.AddChild(readMeter);

            // The variables are reused to look up the METer nodes just added, so that MINimum is
            // placed under them.
            fetchNfig = tree.FindNode("FETCh").FindChild("NFIGure").FindChild("METer");
            readNfig = tree.FindNode("READ").FindChild("NFIGure").FindChild("METer");
            readMeter = ScpiListQuery.CreateScpiNode("MINimum", this.ReadMeterMin);
            fetchMeter = ScpiListQuery.CreateScpiNode("MINimum", this.FetchMeterMin);
            fetchNfig.AddChild(fetchMeter);
            readNfig.AddChild(readMeter);
        }

        private ListValue FetchMeterArray()
        {
            // Outside fixed mode, or when the strip chart view is off, the query returns a single
            // NaN.
            if (!IsFixedMode() || !IsStripChartViewEnabled())
                return new ListValue(double.NaN);

            return m_Results.GetMeterNfigArray();
        }

        private ListValue ReadMeterArray()
        {
            if (!IsFixedMode() || !IsStripChartViewEnabled())
                return new ListValue(double.NaN);

            // The flag and POINTS_IN_METER_VIEW_TRACE counter are set before the restart, so the
            // sweep sees them from its first point.
            m_ReadingMeterResultFlag = true;
            m_ReadingMeterResultCounter = POINTS_IN_METER_VIEW_TRACE;

            // The user's continuous and sweep-average settings are saved here. The read forces
            // continuous on and averaging off, then restores both after the meter result is taken.
            var contEnable = ContinuousMode.Value;
            var sweepAvgEnable = m_SweepAverageState.Value;

            if (!contEnable)
                ContinuousMode.Value = true;

            if (sweepAvgEnable)
                m_SweepAverageState.Value = false;

            SynchAbortAndRestart(true);
            // This wait has no timeout, so the query blocks until m_WaitForMeterMeasCompleteEvent
            // is set.
            m_WaitForMeterMeasCompleteEvent.WaitOne();

            ListValue lvMeter = m_Results.GetMeterNfigArray();

            // Reset the variable for preset SCPI case.
            m_ResetStripChartResult = false;

            ContinuousMode.Value = contEnable;

            // Averaging is only switched back on if it was on before; otherwise it is left off as
            // it already was.
            if (sweepAvgEnable)
                m_SweepAverageState.Value = true;

            m_ReadingMeterResultFlag = false;

            return lvMeter;
        }

        private ListValue FetchMeterMin()
        {
            if (!IsFixedMode() || !IsStripChartViewEnabled())
                return new ListValue(double.NaN);

            return (ListValue)m_Results.GetMinMeterNfig();
        }

        private ListValue ReadMeterMin()
        {
            if (!IsFixedMode() || !IsStripChartViewEnabled())
                return new ListValue(double.NaN);

            // A full READ of the meter array is run to refresh the results. Its list is discarded
            // and only the minimum is returned.
            ReadMeterArray();
            return (ListValue)m_Results.GetMinMeterNfig();
        }

        private ListValue UpdateMeasReadFetchData()
        {
            // These indices select 12 entries from m_MacMeas.ResultArray; entries 0, 4 and 10, and
            // anything above 14, are skipped.
            int[] resultIndices = { 1, 2, 3, 5, 6, 7, 8, 9, 11, 12, 13, 14 };

            // The output holds 13 values, with T cold first. For example, slot 1 holds
            // ResultArray[1], slot 4 holds ResultArray[5], and slot 12 holds ResultArray[14].
            var measReadFetchData = new double[resultIndices.Length + 1];
            measReadFetchData[0] = NoiseFigureFunctions.GetTColdValue(DataDictionary);
            for (int i = 0; i < resultIndices.Length; i++)
                measReadFetchData[i + 1] = m_MacMeas.ResultArray[resultIndices[i]];

            return new ListValue(measReadFetchData);
        }

        /// <summary>
        /// With resetEvents true, the completion events are cleared so that later waits only see
        /// this run. The meter event is reset only in fixed mode with the strip chart view enabled.
        /// Single-sweep mode restarts synchronously; continuous mode uses AbortAndRestart.
        /// </summary>
        public void TrigMeas(bool resetEvents = true)
        {
            if (resetEvents)
            {
                _waitMeasExit.Reset();
                m_WaitForMeasCompleteEvent.Reset();
                if (IsFixedMode() && IsStripChartViewEnabled())
                {
                    m_WaitForMeterMeasCompleteEvent.Reset();
                }
            }

            if (!ContinuousMode.Value)
                SynchAbortAndRestart(false);
            else
                AbortAndRestart();
        }

        /// <summary>
        /// TCOLd is added under the existing NFIGure ARRay DATA node and under a new SCALar [DATA]
        /// branch, for each of READ, MEASure and FETCh. FindChild("ARRay") and FindChild("DATA")
        /// are relied on to locate the bracketed nodes that CreateMeasReadFetchGrammar created.
        /// </summary>
        private void CreateTColdRmfGrammer(ScpiTree tree)
        {
            // Read
            var readNfigAnySummaryNode = tree.FindNode("READ").FindChild("NFIGure");
            readNfigAnySummaryNode.FindChild("ARRay").FindChild("DATA")
                .AddChild(ScpiListQuery.CreateScpiNode("TCOLd", ReadTColdArray));
            readNfigAnySummaryNode.AddChild("SCALar").AddChild("[DATA]")
                .AddChild(ScpiListQuery.CreateScpiNode("TCOLd", ReadTColdScalar));

            // Meas            
            var measNfigAnySummaryNode = tree.FindNode("MEASure").FindChild("NFIGure");
            measNfigAnySummaryNode.FindChild("ARRay").FindChild("DATA")
                .AddChild(ScpiListQuery.CreateScpiNode("TCOLd", MeasTColdArray));
            measNfigAnySummaryNode.AddChild("SCALar").AddChild("[DATA]")
                .AddChild(ScpiListQuery.CreateScpiNode("TCOLd", MeasTColdScalar));

            // Fetch
            var fetchNfigAnySummaryNode = tree.FindNode("FETCh").FindChild("NFIGure");
            fetchNfigAnySummaryNode.FindChild("ARRay").FindChild("DATA")
                .AddChild(ScpiListQuery.CreateScpiNode("TCOLd", FetchTColdArray));
            fetchNfigAnySummaryNode.AddChild("SCALar").AddChild("[DATA]")
                .AddChild(ScpiListQuery.CreateScpiNode("TCOLd", FetchTColdScalar));
        }

        private ListValue ReadTColdArray()
        {
            // Unlike DoRead, this restarts directly with SynchAbortAndRestart, without
            // KillInProgressOperations or the event resets done in TrigMeas.
            SynchAbortAndRestart(true);
            return FetchTColdArray();
        }

        private ListValue ReadTColdScalar()
        {
            SynchAbortAndRestart(true);
            return FetchTColdScalar();
        }

        private ListValue MeasTColdArray()
        {
            // This mirrors DoMeas: preset measurement-only state, restart and fetch.
            Preset(SaveRecallType.MeasureOnly);
            SynchAbortAndRestart(true);
            return FetchTColdArray();
        }
        #endregion
    }
}
