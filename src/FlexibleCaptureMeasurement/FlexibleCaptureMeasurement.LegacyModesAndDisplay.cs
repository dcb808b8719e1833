/*
 * Connects the flexible capture measurement to the legacy per-standard modes it leases, and builds
 * the result display for the active acquisition and analysis step. PrepareResources is the entry
 * point. It subscribes to the MAC measurement and to each available mode's ACP type parameter,
 * enables the MAC measurement and the sequence, and then syncs the state-sharing table of all nine
 * leased modes. ReleaseResources reverses those subscriptions and enables. SetupDisplayResult
 * reads the analysis step's measurement bitmap and the acquisition's radio standard to choose
 * which result views to register. Defining TRACE at the top lets the Trace.WriteLineIf timestamp
 * calls in this file compile in.
 */
#define TRACE

using System;
using BriroDor.Application;
using BriroDor.Common;
using BriroDor.Physics;
using System.Diagnostics;
using Trace = System.Diagnostics.Trace;
using BriroDor.Instrument;
using BriroDor.Types;
using BriroDor.Dsp;
using BriroDor.BackusDsp;
using BriroDor.GpsaTypes;
using Agilent.SAPhysics;
using Agilent.SAPhysics.Interfaces1;
using Agilent.SAPhysics.Interfaces17;
using BaseAPI = BriroDor.Application;
using SASupportLib = BriroDor.Physics.SASupportLib;
using BriroDor.MAC;
using BriroDor.MAC.Sequencer;
using BriroDor.GpsaEngine;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI.Scpi;
using static BriroDor.Application.ApplicationBaseEx;
using static Keysight.Ccl.Api.UI.Scpi.Tree;
using System.Windows.Forms;
using BriroDor.Instrument.Shared;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    public partial class FlexibleCaptureMeasurement: MeasurementBase, ISAMMeasurement, IFlexCaptureMeasurement
    {

        /// <summary>
        /// Syncs the mode's application sharing table before SetupToMac runs. This puts the event
        /// wiring and dependency resolution of every measurement in that application ahead of the
        /// setup pushed to the MAC.
        /// </summary>
        private void SetupLegacyMode(FlexCapLeasedModeBase legacyMode)
        {
            SyncUpAppSharingTable(legacyMode);
            legacyMode.SetupToMac();
        }

        /// <summary>
        /// Syncs a batch of modes, with hasLeasedMeas as an optional mask parallel to modes. Null
        /// syncs every mode. Otherwise only the indexes marked true are synced, so the mask needs
        /// at least modes.Length entries. For example, three modes with {true, false, true} sync
        /// the first and third only.
        /// </summary>
        private void SyncUpSharingTable(FlexCapLeasedModeBase[] modes, bool[] hasLeasedMeas = null)
        {
            // m_IsSyncupSharingTable is raised for the whole loop and lowered after it, so other
            // code in the class can tell that a batch sync is running.
            m_IsSyncupSharingTable = true;
            for (int modeIdx = 0; modeIdx < modes.Length; modeIdx++)
            {
                if (hasLeasedMeas == null || hasLeasedMeas[modeIdx])
                {
                    SyncUpAppSharingTable(modes[modeIdx]);
                }
            }
            m_IsSyncupSharingTable = false;
        }

        /// <summary>
        /// Rewires the state-sharing events for every measurement of one mode's application. It
        /// returns without doing anything when the mode's App is not an ApplicationBase.
        /// </summary>
        private void SyncUpAppSharingTable(FlexCapLeasedModeBase mode)
        {
            var app = mode.App as ApplicationBase;

            if (app == null)
            {
                return;
            }

            // Deferring dependency resolution here pairs with the DependencyResolve call below, so
            // the whole set of ConfigEventWiring calls sits between the two.
            app.DependencyDeferResolve();
            Trace.WriteLineIf(DiagHelper.TimeStampEnabled, DiagHelper.DateTimeNowString() + ": [Application] SyncUpAppSharingTable(" + app.ApplicationName + ") Start", "LSEQ Time Stamp");
            // The current measurement is skipped in this loop and wired separately after it. As a
            // result it is wired exactly once, and last.
            foreach (var measKeyValue in app.Measurements)
            {
                MeasurementBase measurement = measKeyValue.Value as MeasurementBase;
                if (measurement != app.CurrentMeasurement)
                {
                    app.StateSharingManager.ConfigEventWiring(measurement.DataDictionary);
                }
            }
            app.StateSharingManager.ConfigEventWiring(app.CurrentMeasurement.DataDictionary);
            app.DependencyResolve((DependencyResolveType)1);
            Trace.WriteLineIf(DiagHelper.TimeStampEnabled, DiagHelper.DateTimeNowString() + ": [Application] SyncUpAppSharingTable(" + app.ApplicationName + ") Complete", "LSEQ Time Stamp");
        }

        /// <summary>
        /// Each of these six handlers forwards a change of one mode's ACP measurement type
        /// parameter as an (application name, "ACP") pair. The application name must match what
        /// m_AppBaseEx.GetLeasedMeasurement looks up, which is why each handler hard-codes its own
        /// string.
        /// </summary>
        private void WcdmaAcpParameter_ValueChanged(object sender, EventArgs e)
        {
            OnLeasedMeasurementParameterChanged("WCDMA", "ACP");
        }

        private void Cdma2kAcpParameter_ValueChanged(object sender, EventArgs e)
        {
            OnLeasedMeasurementParameterChanged("Cdma2k", "ACP");
        }

        private void EvdoAcpParameter_ValueChanged(object sender, EventArgs e)
        {
            OnLeasedMeasurementParameterChanged("Cdma1xev", "ACP");
        }

        private void LteAcpParameter_ValueChanged(object sender, EventArgs e)
        {
            // Both LTE handlers take their application names from NameStrings constants, while the
            // other handlers pass string literals.
            OnLeasedMeasurementParameterChanged(NameStrings.ModeLTE, "ACP");
        }

        private void LteTddAcpParameter_ValueChanged(object sender, EventArgs e)
        {
            OnLeasedMeasurementParameterChanged(NameStrings.ModeLTE_TDD, "ACP");
        }

        private void TdscdmaAcpParameter_ValueChanged(object sender, EventArgs e)
        {
            OnLeasedMeasurementParameterChanged("TD-SCDMA", "ACP");
        }

        /// <summary>
        /// For each mode whose Available is true, looks up its ACP measurement's
        /// "AcpMeasurementType" enum parameter and attaches the matching handler. Unavailable modes
        /// are skipped. Calling this twice without the disconnect in between attaches each handler
        /// twice, so a single change would restart the leased measurement twice.
        /// </summary>
        private void ManualyConnectLeasedMeasParameterEvent()
        {
            if (m_Cdma2KMode.Available)
            {
                var param = m_Cdma2KMode.GetMeas("ACP").DataDictionary.SafeGet<IEnumParameter>("AcpMeasurementType");
                param.ValueChanged += Cdma2kAcpParameter_ValueChanged;
            }
            if (m_WcdmaMode.Available)
            {
                var param = m_WcdmaMode.GetMeas("ACP").DataDictionary.SafeGet<IEnumParameter>("AcpMeasurementType");
                param.ValueChanged += WcdmaAcpParameter_ValueChanged;
            }
            if (m_EvdoMode.Available)
            {
                var param = m_EvdoMode.GetMeas("ACP").DataDictionary.SafeGet<IEnumParameter>("AcpMeasurementType");
                param.ValueChanged += EvdoAcpParameter_ValueChanged;
            }
            if (m_LteFddMode.Available)
            {
                var param = m_LteFddMode.GetMeas("ACP").DataDictionary.SafeGet<IEnumParameter>("AcpMeasurementType");
                param.ValueChanged += LteAcpParameter_ValueChanged;
            }
            if (m_LteTddMode.Available)
            {
                var param = m_LteTddMode.GetMeas("ACP").DataDictionary.SafeGet<IEnumParameter>("AcpMeasurementType");
                param.ValueChanged += LteTddAcpParameter_ValueChanged;
            }
            if (m_TdscdmaMode.Available)
            {
                var param = m_TdscdmaMode.GetMeas("ACP").DataDictionary.SafeGet<IEnumParameter>("AcpMeasurementType");
                param.ValueChanged += TdscdmaAcpParameter_ValueChanged;
            }
        }

        /// <summary>
        /// Mirrors the connect method mode by mode with the same Available checks. Removing a
        /// handler that was never attached is a no-op in C#. A mode that was unavailable at connect
        /// time and is available now is therefore harmless here.
        /// </summary>
        private void ManualyDisconnectLeasedMeasParameterEvent()
        {
            if (m_Cdma2KMode.Available)
            {
                var param = m_Cdma2KMode.GetMeas("ACP").DataDictionary.SafeGet<IEnumParameter>("AcpMeasurementType");
                param.ValueChanged -= Cdma2kAcpParameter_ValueChanged;
            }
            if (m_WcdmaMode.Available)
            {
                var param = m_WcdmaMode.GetMeas("ACP").DataDictionary.SafeGet<IEnumParameter>("AcpMeasurementType");
                param.ValueChanged -= WcdmaAcpParameter_ValueChanged;
            }
            if (m_EvdoMode.Available)
            {
                var param = m_EvdoMode.GetMeas("ACP").DataDictionary.SafeGet<IEnumParameter>("AcpMeasurementType");
                param.ValueChanged -= EvdoAcpParameter_ValueChanged;
            }
            if (m_LteFddMode.Available)
            {
                var param = m_LteFddMode.GetMeas("ACP").DataDictionary.SafeGet<IEnumParameter>("AcpMeasurementType");
                param.ValueChanged -= LteAcpParameter_ValueChanged;
            }
            if (m_LteTddMode.Available)
            {
                var param = m_LteTddMode.GetMeas("ACP").DataDictionary.SafeGet<IEnumParameter>("AcpMeasurementType");
                param.ValueChanged -= LteTddAcpParameter_ValueChanged;
            }
            if (m_TdscdmaMode.Available)
            {
                var param = m_TdscdmaMode.GetMeas("ACP").DataDictionary.SafeGet<IEnumParameter>("AcpMeasurementType");
                param.ValueChanged -= TdscdmaAcpParameter_ValueChanged;
            }
        }

        /// <summary>
        /// Resolves the leased measurement by application and measurement name, then requests an
        /// abort and restart of it through OnLeasedMeasurementAbortAndRestart with a
        /// RestartEventArg built from true.
        /// </summary>
        private void OnLeasedMeasurementParameterChanged(string appName, string measName )
        {
            var measurement = m_AppBaseEx.GetLeasedMeasurement(appName, measName) as MeasurementBase;

            OnLeasedMeasurementAbortAndRestart(measurement, new RestartEventArg(true) );
        }

        /// <summary>
        /// Rebuilds the set of result views registered with m_SAMManager. It does nothing while the
        /// parent application is recalling state, and nothing unless m_UpdateDisplayResult has been
        /// set, for example by PrepareResources. Once it runs, the old views are always removed
        /// first. If m_DisplayResults is false, the display is left empty, but the update flag is
        /// still cleared and a redraw is still requested.
        /// </summary>
        internal void SetupDisplayResult()
        {
            if ( ParentApplication.IsStateRecalling )
            {
                return;
            }

            if ( m_UpdateDisplayResult.Value )
            {
                Trace.WriteLineIf(DiagHelper.TimeStampEnabled, DiagHelper.DateTimeNowString() + ": [Application] SetupDisplayResult() Start", "LSEQ Time Stamp");
                m_SAMManager.RemoveAllMeasInfo();

                // m_AcqActive and m_AnalysisStepActive hold 1-based numbers and are converted to
                // 0-based indexes here. For example, an active acquisition of 3 gives activeAcq 2,
                // which then indexes m_AcqRadioStandard below.
                int activeAcq = m_AcqActive.Value - 1;

                int activeAnalysisStep = m_AnalysisStepActive.Value - 1;

                // Starts false and becomes true as soon as any view is added. It stays false when
                // display is off or when no bit in the bitmap matches a case below.
                m_ExistingFreqPerAcqResult = false;

                if (m_DisplayResults.Value)
                {
                    // This is an equality test on the whole bitmap, not a bit test. The null
                    // measurement view is therefore added only when no measurement bit is set at
                    // all.
                    if (m_AnalysisStepActiveMeasBitMap.Value == (int)LseqAcqStepMeasTypes.None)//None
                    {
                        //only display frequency for none meas
                        AddNullMeasurementInfo(activeAcq, activeAnalysisStep);

                        m_ExistingFreqPerAcqResult = true;
                    }
                    // The checks from here through BasicPsd apply to every radio standard, and
                    // each set bit adds its own view in the order written. For example, a bitmap
                    // with both Pow and Pfer set adds the transmit power view first and then the
                    // phase and frequency error view.
                    if ((m_AnalysisStepActiveMeasBitMap.Value & (int)LseqAcqStepMeasTypes.Pow) != 0)//0x01
                    {
                        //display frequency + power
                        AddBasicTransmitPowerMeasurementInfo(activeAcq, activeAnalysisStep);

                        m_ExistingFreqPerAcqResult = true;
                    }
                    if ((m_AnalysisStepActiveMeasBitMap.Value & (int)LseqAcqStepMeasTypes.Pfer) != 0)//0x02
                    {
                        AddBasicPhaseFreqErrorMeasurementInfo(activeAcq, activeAnalysisStep);

                        m_ExistingFreqPerAcqResult = true;
                    }
                    if ((m_AnalysisStepActiveMeasBitMap.Value & (int)LseqAcqStepMeasTypes.PAvT) != 0)//0x04
                    {
                        AddBasicDiscretePAvTMeasurementInfo(activeAcq, activeAnalysisStep);

                        m_ExistingFreqPerAcqResult = true;
                    }
                    if ((m_AnalysisStepActiveMeasBitMap.Value & (int)LseqAcqStepMeasTypes.IqData) != 0)//0x08
                    {
                        AddBasicIqDataMeasurementInfo(activeAcq, activeAnalysisStep);

                        m_ExistingFreqPerAcqResult = true;
                    }

                    if ((m_AnalysisStepActiveMeasBitMap.Value & (int)LseqAcqStepMeasTypes.BasicEvm) != 0)//0x80000
                    {
                        AddBasicEvmMeasurementInfo(activeAcq, activeAnalysisStep);

                        m_ExistingFreqPerAcqResult = true;
                    }

                    if ((m_AnalysisStepActiveMeasBitMap.Value & (int)LseqAcqStepMeasTypes.BasicPsd) != 0)//0x100000
                    {
                        AddBasicPSDMeasurementInfo(activeAcq, activeAnalysisStep);

                        m_ExistingFreqPerAcqResult = true;
                    }

                    // The standard-specific checks that follow depend on the radio standard of the
                    // active acquisition. The same bit can lead to different adders per standard:
                    // Pvt calls AddPvtMeasurementInfo for GSM and EDGE, but the LTE TDD and
                    // TD-SCDMA adders for those standards. Bits that a standard has no case for,
                    // such as Cdp under LTE, are ignored.
                    switch (m_AcqRadioStandard[activeAcq].Value)
                    {
                        // A None standard adds nothing beyond the generic views above.
                        case ListSequencerRadioStandard.None://Null measurements
                            break;
                        case ListSequencerRadioStandard.Gsm://GSM
                        case ListSequencerRadioStandard.EDGE_TDMA://EDGE
                            if ((m_AnalysisStepActiveMeasBitMap.Value & (int)LseqAcqStepMeasTypes.Pvt) != 0)//0x10
                            {
                                AddPvtMeasurementInfo(activeAcq, activeAnalysisStep);

                                m_ExistingFreqPerAcqResult = true;
                            }
                            if ((m_AnalysisStepActiveMeasBitMap.Value & (int)LseqAcqStepMeasTypes.Orfs) != 0)//0x20
                            {
                                AddOrfsMeasurementInfo(activeAcq, activeAnalysisStep);

                                m_ExistingFreqPerAcqResult = true;
                            }
                            if ((m_AnalysisStepActiveMeasBitMap.Value & (int)LseqAcqStepMeasTypes.GmskPfer) != 0)
                            {
                                AddGmskPferMeasurementInfo(activeAcq, activeAnalysisStep);

                                m_ExistingFreqPerAcqResult = true;
                            }
                            if ((m_AnalysisStepActiveMeasBitMap.Value & (int)LseqAcqStepMeasTypes.EdgeEvm) != 0)
                            {
                                AddEdgeEvmMeasurementInfo(activeAcq, activeAnalysisStep);

                                m_ExistingFreqPerAcqResult = true;
                            }
                            if ((m_AnalysisStepActiveMeasBitMap.Value & (int)LseqAcqStepMeasTypes.AdvBERLoopback) != 0)
                            {
                                // GSM and EDGE share this case, so the acquisition's actual
                                // standard value is passed on. The other loopback callers pass a
                                // fixed standard instead.
                                AddLoopbackBerMeasurementInfo(activeAcq, activeAnalysisStep, m_AcqRadioStandard[activeAcq].Value);
                                m_ExistingFreqPerAcqResult = true;
                            }
                            break;
                        case ListSequencerRadioStandard.WCDMA://WCDMA
                            if ((m_AnalysisStepActiveMeasBitMap.Value & (int)LseqAcqStepMeasTypes.Acp) != 0)//0x100
                            {
                                // The shared ACP adder receives both the standard and that
                                // standard's ACP object from m_macMeas. Each ACP case below passes
                                // its own pairing.
                                AddAcpMeasurementInfo(activeAcq, activeAnalysisStep, ListSequencerRadioStandard.WCDMA, m_macMeas.Wcdma.Acp);

                                m_ExistingFreqPerAcqResult = true;
                            }
                            if ((m_AnalysisStepActiveMeasBitMap.Value & (int)LseqAcqStepMeasTypes.Sem) != 0)//0x200
                            {
                                AddSemMeasurementInfo(activeAcq, activeAnalysisStep, ListSequencerRadioStandard.WCDMA);

                                m_ExistingFreqPerAcqResult = true;
                            }
                            if ((m_AnalysisStepActiveMeasBitMap.Value & (int)LseqAcqStepMeasTypes.Obw) != 0)//0x400
                            {
                                AddObwMeasurementInfo(activeAcq, activeAnalysisStep, ListSequencerRadioStandard.WCDMA);

                                m_ExistingFreqPerAcqResult = true;
                            }
                            if ((m_AnalysisStepActiveMeasBitMap.Value & (int)LseqAcqStepMeasTypes.ModAccuracy) != 0)//0x800
                            {
                                AddWcdmaModAccMeasurementInfo(activeAcq, activeAnalysisStep);

                                m_ExistingFreqPerAcqResult = true;
                            }
							// WCDMA, CDMA2K and TD-SCDMA all call the same QPSK EVM adder, which
							// takes no standard argument.
							if ((m_AnalysisStepActiveMeasBitMap.Value & (int)LseqAcqStepMeasTypes.QpskModAccuracy) != 0)//0x1000
                            {
                                AddQPSKEVMMeasurementInfo(activeAcq, activeAnalysisStep);

                                m_ExistingFreqPerAcqResult = true;
                            }
                            if ((m_AnalysisStepActiveMeasBitMap.Value & (int)LseqAcqStepMeasTypes.Cdp) != 0)//0x2000
                            {
                                AddWcdmaCdpMeasurementInfo(activeAcq, activeAnalysisStep);

                                m_ExistingFreqPerAcqResult = true;
                            }
                            if ((m_AnalysisStepActiveMeasBitMap.Value & (int)LseqAcqStepMeasTypes.PhaseDiscon) != 0)
                            {
                                AddPhaseDisconMeasurementInfo(activeAcq, activeAnalysisStep);
                                m_ExistingFreqPerAcqResult = true;
                            }
                            if ((m_AnalysisStepActiveMeasBitMap.Value & (int)LseqAcqStepMeasTypes.AdvBERLoopback) != 0)//0x8000
                            {
                                AddLoopbackBerMeasurementInfo(activeAcq, activeAnalysisStep, ListSequencerRadioStandard.WCDMA);
                                m_ExistingFreqPerAcqResult = true;
                            }
                            break;
                        case ListSequencerRadioStandard.CDMA2KAgile://CDMA2KAgile
                            if ((m_AnalysisStepActiveMeasBitMap.Value & (int)LseqAcqStepMeasTypes.Acp) != 0)//0x100
                            {
                                AddAcpMeasurementInfo(activeAcq, activeAnalysisStep, ListSequencerRadioStandard.CDMA2KAgile, m_macMeas.Cdma2k.Acp);

                                m_ExistingFreqPerAcqResult = true;
                            }
                            if ((m_AnalysisStepActiveMeasBitMap.Value & (int)LseqAcqStepMeasTypes.Sem) != 0)//0x200
                            {
                                AddSemMeasurementInfo(activeAcq, activeAnalysisStep, ListSequencerRadioStandard.CDMA2KAgile);

                                m_ExistingFreqPerAcqResult = true;
                            }
                            if ((m_AnalysisStepActiveMeasBitMap.Value & (int)LseqAcqStepMeasTypes.Obw) != 0)//0x400
                            {
                                AddObwMeasurementInfo(activeAcq, activeAnalysisStep, ListSequencerRadioStandard.CDMA2KAgile);

                                m_ExistingFreqPerAcqResult = true;
                            }
                            if ((m_AnalysisStepActiveMeasBitMap.Value & (int)LseqAcqStepMeasTypes.ModAccuracy) != 0)//0x800
                            {
                                AddCdma2kModAccMeasurementInfo(activeAcq, activeAnalysisStep);

                                m_ExistingFreqPerAcqResult = true;
                            }

                            if ((m_AnalysisStepActiveMeasBitMap.Value & (int)LseqAcqStepMeasTypes.QpskModAccuracy) != 0)//0x1000
                            {
                                AddQPSKEVMMeasurementInfo(activeAcq, activeAnalysisStep);

                                m_ExistingFreqPerAcqResult = true;
                            }
                            break;
                        case ListSequencerRadioStandard.EVDO_1x_EV_DO://CDMA1xEV
                            if ((m_AnalysisStepActiveMeasBitMap.Value & (int)LseqAcqStepMeasTypes.Acp) != 0)//0x100
                            {
                                AddAcpMeasurementInfo(activeAcq, activeAnalysisStep, ListSequencerRadioStandard.EVDO_1x_EV_DO, m_macMeas.Evdo.Acp);

                                m_ExistingFreqPerAcqResult = true;
                            }
                            if ((m_AnalysisStepActiveMeasBitMap.Value & (int)LseqAcqStepMeasTypes.Sem) != 0)//0x200
                            {
                                AddSemMeasurementInfo(activeAcq, activeAnalysisStep, ListSequencerRadioStandard.EVDO_1x_EV_DO);

                                m_ExistingFreqPerAcqResult = true;
                            }
                            if ((m_AnalysisStepActiveMeasBitMap.Value & (int)LseqAcqStepMeasTypes.Obw) != 0)//0x400
                            {
                                AddObwMeasurementInfo(activeAcq, activeAnalysisStep, ListSequencerRadioStandard.EVDO_1x_EV_DO);

                                m_ExistingFreqPerAcqResult = true;
                            }
                            if ((m_AnalysisStepActiveMeasBitMap.Value & (int)LseqAcqStepMeasTypes.ModAccuracy) != 0)//0x800
                            {
                                Add1xEvdoModAccMeasurementInfo(activeAcq, activeAnalysisStep);

                                m_ExistingFreqPerAcqResult = true;
                            }
                            break;
                        case ListSequencerRadioStandard.LTE_Fdd://LTE Fdd
                            if ((m_AnalysisStepActiveMeasBitMap.Value & (int)LseqAcqStepMeasTypes.Acp) != 0)//0x100
                            {
                                AddAcpMeasurementInfo(activeAcq, activeAnalysisStep, ListSequencerRadioStandard.LTE_Fdd, m_macMeas.LteFdd.Acp);

                                m_ExistingFreqPerAcqResult = true;
                            }
                            if ((m_AnalysisStepActiveMeasBitMap.Value & (int)LseqAcqStepMeasTypes.Sem) != 0)//0x200
                            {
                                AddSemMeasurementInfo(activeAcq, activeAnalysisStep, ListSequencerRadioStandard.LTE_Fdd);

                                m_ExistingFreqPerAcqResult = true;
                            }
                            if ((m_AnalysisStepActiveMeasBitMap.Value & (int)LseqAcqStepMeasTypes.Obw) != 0)//0x400
                            {
                                AddObwMeasurementInfo(activeAcq, activeAnalysisStep, ListSequencerRadioStandard.LTE_Fdd);

                                m_ExistingFreqPerAcqResult = true;
                            }
                            if ((m_AnalysisStepActiveMeasBitMap.Value & (int)LseqAcqStepMeasTypes.ModAccuracy) != 0)//0x800
                            {
                                // LTE FDD and LTE TDD share one modulation accuracy adder and are
                                // told apart only by the standard argument.
                                AddLteModAccMeasurementInfo(activeAcq, activeAnalysisStep, ListSequencerRadioStandard.LTE_Fdd);

                                m_ExistingFreqPerAcqResult = true;
                            }
                            break;
                        case ListSequencerRadioStandard.LTE_Tdd://LTE Tdd
                            if ((m_AnalysisStepActiveMeasBitMap.Value & (int)LseqAcqStepMeasTypes.Pvt) != 0)//0x10
                            {
                                AddLteTddPvtMeasurementInfo(activeAcq, activeAnalysisStep);

                                m_ExistingFreqPerAcqResult = true;
                            }
                            if ((m_AnalysisStepActiveMeasBitMap.Value & (int)LseqAcqStepMeasTypes.Acp) != 0)//0x100
                            {
                                AddAcpMeasurementInfo(activeAcq, activeAnalysisStep, ListSequencerRadioStandard.LTE_Tdd, m_macMeas.LteTdd.Acp);

                                m_ExistingFreqPerAcqResult = true;
                            }
                            if ((m_AnalysisStepActiveMeasBitMap.Value & (int)LseqAcqStepMeasTypes.Sem) != 0)//0x200
                            {
                                AddSemMeasurementInfo(activeAcq, activeAnalysisStep, ListSequencerRadioStandard.LTE_Tdd);

                                m_ExistingFreqPerAcqResult = true;
                            }
                            if ((m_AnalysisStepActiveMeasBitMap.Value & (int)LseqAcqStepMeasTypes.Obw) != 0)//0x400
                            {
                                AddObwMeasurementInfo(activeAcq, activeAnalysisStep, ListSequencerRadioStandard.LTE_Tdd);

                                m_ExistingFreqPerAcqResult = true;
                            }
                            if ((m_AnalysisStepActiveMeasBitMap.Value & (int)LseqAcqStepMeasTypes.ModAccuracy) != 0)//0x800
                            {
                                AddLteModAccMeasurementInfo(activeAcq, activeAnalysisStep, ListSequencerRadioStandard.LTE_Tdd);

                                m_ExistingFreqPerAcqResult = true;
                            }
                            break;
                        case ListSequencerRadioStandard.TDSCDMA://TDSCDMA
                            if ((m_AnalysisStepActiveMeasBitMap.Value & (int)LseqAcqStepMeasTypes.Pvt) != 0)//0x10
                            {
                                AddTdscdmaPvtMeasurementInfo(activeAcq, activeAnalysisStep);

                                m_ExistingFreqPerAcqResult = true;
                            }
                            if ((m_AnalysisStepActiveMeasBitMap.Value & (int)LseqAcqStepMeasTypes.Acp) != 0)//0x100
                            {
                                AddAcpMeasurementInfo(activeAcq, activeAnalysisStep, ListSequencerRadioStandard.TDSCDMA, m_macMeas.Tdscdma.Acp);

                                m_ExistingFreqPerAcqResult = true;
                            }
                            if ((m_AnalysisStepActiveMeasBitMap.Value & (int)LseqAcqStepMeasTypes.Sem) != 0)//0x200
                            {
                                AddSemMeasurementInfo(activeAcq, activeAnalysisStep, ListSequencerRadioStandard.TDSCDMA);

                                m_ExistingFreqPerAcqResult = true;
                            }
                            if ((m_AnalysisStepActiveMeasBitMap.Value & (int)LseqAcqStepMeasTypes.Obw) != 0)//0x400
                            {
                                AddObwMeasurementInfo(activeAcq, activeAnalysisStep, ListSequencerRadioStandard.TDSCDMA);

                                m_ExistingFreqPerAcqResult = true;
                            }
                            if ((m_AnalysisStepActiveMeasBitMap.Value & (int)LseqAcqStepMeasTypes.ModAccuracy) != 0)//0x800
                            {
                                AddTdscdmaModAccMeasurementInfo(activeAcq, activeAnalysisStep);

                                m_ExistingFreqPerAcqResult = true;
                            }
                            if ((m_AnalysisStepActiveMeasBitMap.Value & (int)LseqAcqStepMeasTypes.QpskModAccuracy) != 0)//0x1000
                            {
                                AddQPSKEVMMeasurementInfo(activeAcq, activeAnalysisStep);

                                m_ExistingFreqPerAcqResult = true;
                            }
                            if ((m_AnalysisStepActiveMeasBitMap.Value & (int)LseqAcqStepMeasTypes.Cdp) != 0)//0x2000
                            {
                                AddTdscdmaCdpMeasurementInfo(activeAcq, activeAnalysisStep);

                                m_ExistingFreqPerAcqResult = true;
                            }
                            if ((m_AnalysisStepActiveMeasBitMap.Value & (int)LseqAcqStepMeasTypes.AdvBERLoopback) != 0)//0x8000
                            {
                                AddLoopbackBerMeasurementInfo(activeAcq, activeAnalysisStep, ListSequencerRadioStandard.TDSCDMA);
                                m_ExistingFreqPerAcqResult = true;
                            }
                            break;
                        // WLAN has no ACP check. Its Acp bit is therefore ignored, while SEM, OBW,
                        // modulation accuracy and switched MIMO EVM are handled.
                        case ListSequencerRadioStandard.Wlan://Wlan
                            if ((m_AnalysisStepActiveMeasBitMap.Value & (int)LseqAcqStepMeasTypes.Sem) != 0)//0x200
                            {
                                AddSemMeasurementInfo(activeAcq, activeAnalysisStep, ListSequencerRadioStandard.Wlan);

                                m_ExistingFreqPerAcqResult = true;
                            }
                            if ((m_AnalysisStepActiveMeasBitMap.Value & (int)LseqAcqStepMeasTypes.Obw) != 0)//0x400
                            {
                                AddObwMeasurementInfo(activeAcq, activeAnalysisStep, ListSequencerRadioStandard.Wlan);

                                m_ExistingFreqPerAcqResult = true;
                            }
                            if ((m_AnalysisStepActiveMeasBitMap.Value & (int)LseqAcqStepMeasTypes.ModAccuracy) != 0)
                            {
                                AddWlanModAccMeasurementInfo(activeAcq, activeAnalysisStep);

                                m_ExistingFreqPerAcqResult = true;
                            }
                            if ((m_AnalysisStepActiveMeasBitMap.Value & (int)LseqAcqStepMeasTypes.SwitchMimoEvm) != 0)
                            {
                                AddWlanSwitchMimoEvmMeasurementInfo(activeAcq, activeAnalysisStep);

                                m_ExistingFreqPerAcqResult = true;
                            }
                            break;
                        case ListSequencerRadioStandard.Bluetooth:
                            if ((m_AnalysisStepActiveMeasBitMap.Value & (int)LseqAcqStepMeasTypes.ModAccuracy) != 0)//0x800
                            {
                                AddBluetoothModAccMeasurementInfo(activeAcq, activeAnalysisStep);

                                m_ExistingFreqPerAcqResult = true;
                            }
                            if ((m_AnalysisStepActiveMeasBitMap.Value & (int)LseqAcqStepMeasTypes.Acp) != 0)//0x100
                            {
                                // Bluetooth uses its own ACP adder rather than the shared
                                // AddAcpMeasurementInfo. It also adds IBEM before IBSP whenever
                                // both bits are set.
                                AddBluetoothAcpMeasurementInfo(activeAcq, activeAnalysisStep);

                                m_ExistingFreqPerAcqResult = true;
                            }
                            if ((m_AnalysisStepActiveMeasBitMap.Value & (int)LseqAcqStepMeasTypes.Obw) != 0)//0x400
                            {
                                AddObwMeasurementInfo(activeAcq, activeAnalysisStep, ListSequencerRadioStandard.Bluetooth);

                                m_ExistingFreqPerAcqResult = true;
                            }
                            if ( ( m_AnalysisStepActiveMeasBitMap.Value & (int)LseqAcqStepMeasTypes.Ibem ) != 0 )//0x20000
                            {
                                AddBluetoothIbemMeasurementInfo(activeAcq, activeAnalysisStep);
                                m_ExistingFreqPerAcqResult = true;
                            }
                            if ((m_AnalysisStepActiveMeasBitMap.Value & (int)LseqAcqStepMeasTypes.Ibsp) != 0)//0x10000
                            {
                                AddBluetoothIbspMeasurementInfo(activeAcq, activeAnalysisStep);

                                m_ExistingFreqPerAcqResult = true;
                            }
                            break;
                        // Standards without a case get only the generic views added above the
                        // switch.
                        default:
                            break;
                    }
                }
                // Clearing the flag makes later calls return early until something sets it again.
                m_UpdateDisplayResult.Value = false;

                // Both flags are set after the view list is final, so the manager redraws with the
                // complete set.
                m_SAMManager.ResultsRedraw = true;
                m_SAMManager.ResultsUpdated = true;
                Trace.WriteLineIf(DiagHelper.TimeStampEnabled, DiagHelper.DateTimeNowString() + ": [Application] SetupDisplayResult() Complete", "LSEQ Time Stamp");
            }
        }
        /// <summary>
        /// Readies the measurement for running. The order is the base preparation, the legacy mode
        /// interface update, and ACP parameter subscriptions. Then come the resets of the sequence
        /// status values, the diagnostic and MAC event subscriptions, the MAC and sequence enables,
        /// a request to rebuild the display, and finally a sharing-table sync of all nine leased
        /// modes. Every += here has a matching -= in ReleaseResources, so the two must stay paired.
        /// </summary>
        public override void PrepareResources()
        {
            base.PrepareResources();

            UpdateLegacyModeInterface();

            ManualyConnectLeasedMeasParameterEvent();

            // Marks the measurement dirty so that its state counts as changed from the start.
            _dirtyMarker.Value = true;

            m_SequenceOpModeChanged = true;
            // The pass/fail value, the fetch result, and all three first-failure entries are reset
            // to -1, and the fetched results array and slow IQ acquisition number are cleared.
            // This stops values from a previous run from being reported.
            m_SeqPassFail.Value = -1;
            m_MeasReadFetchAllResults.ResetArray();
            m_FirstFailErrorInfo[0] = -1;
            m_FirstFailErrorInfo[1] = -1;
            m_FirstFailErrorInfo[2] = -1;
            this.m_SequenceFetchResult.Value = -1;
            this.m_SlowIQAcqNumber.Value = 0;
            m_diagDataAcqParamGroup.UpdateDiagAcqData += OnUpdateDiagAcqData;
            // The handlers are attached before Enabled is set to true below, so any event raised
            // once the MAC measurement is enabled reaches them.
            m_macMeas.Completed += OnMacCompleted;
            m_macMeas.AnalysisStepCompleted += OnAnalysisStepCompleted;
            m_macMeas.ClientBufferReady += OnResetBuffer;
            m_macMeas.PostSetup += OnPostSetup;
            // This is a plain assignment, not a subscription. It replaces any earlier callback,
            // and ReleaseResources does not clear it.
            m_macMeas.PostLseqSettingsConflictMessage = PostMacSettingsConflictMessage;
            m_macMeas.Enabled = true;
            // The sequence enable is changed under the UI update lock, so UI update code that
            // holds the same lock never sees it change partway through.
            lock ( m_SAMManager.UIUpdateSyncRoot )
            {
                m_Sequence.Enabled = true;
            }
            // Requests a display rebuild, which SetupDisplayResult performs on its next call.
            m_UpdateDisplayResult.Value = true;

            if ( m_IntSrcCtrl != null )
            {
                var localControl = (m_IntSrcCtrl.DataDictionary["ListSeqLocalControl"] as IBooleanParameter);
                // Local control of the internal source is turned off when the source is included
                // in the sequence. Any other IncludeSource value turns it on.
                localControl.Value = (this.m_IncludeSource.Value == YesNo.Yes) ? false : true;
            }

            // No mask is passed, so every one of the nine modes is synced, whether or not it
            // currently has a leased measurement.
            SyncUpSharingTable(new FlexCapLeasedModeBase[]
                { m_Cdma2KMode, m_EvdoMode, m_WcdmaMode,
                    m_GsmMode,m_LteFddMode, m_LteTddMode, m_TdscdmaMode, m_wlanMode, m_BluetoothMode} );
        }

        /// <summary>
        /// Undoes PrepareResources. It runs the base release, detaches the diagnostic and MAC
        /// handlers, disables the MAC measurement, and disables the sequence under the same UI
        /// lock. It then hands local control of the internal source back, and detaches the ACP
        /// parameter handlers last.
        /// </summary>
        public override void ReleaseResources()
        {
            base.ReleaseResources();

            m_diagDataAcqParamGroup.UpdateDiagAcqData -= OnUpdateDiagAcqData;
            m_macMeas.Completed -= OnMacCompleted;
            m_macMeas.AnalysisStepCompleted -= OnAnalysisStepCompleted;
            m_macMeas.ClientBufferReady -= OnResetBuffer;
            m_macMeas.PostSetup -= OnPostSetup;
            m_macMeas.Enabled = false;
            lock ( m_SAMManager.UIUpdateSyncRoot)
            {
                m_Sequence.Enabled = false;
            }

            if ( m_IntSrcCtrl != null )
            {
                var localControl = (m_IntSrcCtrl.DataDictionary["ListSeqLocalControl"] as IBooleanParameter);
                // Local control is always restored to true on release, whatever IncludeSource was
                // set to when resources were prepared.
                localControl.Value = true;
            }
            // Runs the same Available checks as the connect call in PrepareResources, so each
            // handler attached there for an available mode is removed here.
            ManualyDisconnectLeasedMeasParameterEvent();
        }
    }
}
