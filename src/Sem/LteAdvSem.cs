/*
 * Runs the LTE-Advanced multi-carrier spectrum emission mask measurement on top of McSem, for two
 * devices that the code indexes as 0 (BTS) and 1 (MS). Setup registers extra state factories and
 * SCPI entries. It hooks change events that keep the channel-power-reference auto flag, the
 * PowerReferenceType enum and the per-carrier SEM integration bandwidths consistent, and it builds
 * a dependency graph of span, RBW, gate, sweep-time and FFT-time infos for the reference channel
 * and for each inner and outer offset. Before acquisition, SetMacChannelParameters and
 * SetEachMacOffsetParameters turn the dictionary values and the LteAdvEntireCarrierInfo carrier
 * layout into m_MacMeas reference carriers and offsets. UpdateMetrics later copies m_MacMeas
 * results back into offset, ratio, per-carrier and total-power parameters.
 * CenterFrequencyDataObject resolves through an alias that CreateStateFactories adds, so the
 * dependency and MAC code depend on that step having run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.UIAdapters;
using Keysight.SA.Application;
using Keysight.SA.Data;
using BriroDor.Types;
using BriroDor.Utils;
using static BriroDor.MAC.Sem;
using BriroDor.GPSA.Rules;
using BriroDor.LteAdv;
using System.Linq;
using BriroDor.Measurements.LteAdvCommon;
using BriroDor.Vsa.LTE.UI.ObjectModel.ModeSetup;
using BriroDor.Application.ResourceCatalog;
using BriroDor.Measurements.MultiCarrier;
using Common.DR;
using BriroDor.Application;
using BriroDor.Measurements.VSA;
using FilterType = BriroDor.MAC.Sem.FilterType;
using StringParameter = Keysight.Ccl.Api.UI.Scpi.StringParameter;

namespace BriroDor.Measurements.Sem
{
    using FilterType = BriroDor.MAC.Sem.FilterType;
    /// <summary>
    /// LTE-Advanced SEM measurement. Parameter arrays with one entry per device use slot 0 for BTS
    /// and slot 1 for MS, and the dependency-info names follow the same split with _BtsRefCh and
    /// _MsRefCh suffixes.
    /// </summary>
    public class LteAdvSem : McSem
    {
        #region Constants

        /// <summary>
        /// Result reference index given to a carrier parameter whose power takes no part in the
        /// reference result. GetRefResultIndex falls back to it for carriers that are not
        /// measuring, or that fail the carrier-index check.
        /// </summary>
        private const int UnusedResultReferenceIndex = -1;
        /// <summary>
        /// Marker for the Manual reference type with MeasAllRefCarriers on. SetManualRefCarrier
        /// stamps it on every carrier parameter, so it marks all carriers and differs from the -1
        /// that GetRefResultIndex gives to non-measuring carriers.
        /// </summary>
        private const int UnusedManualResultReferenceIndex = -2;
        // One contiguous carrier for each LTE-Advanced power parameter set.
        private static readonly int NumberOfContigCarriers = LteAdvNameStrings.LteAdvPowerMeasParamSet.Length;

        #endregion //Constants
        #region Membervariables

        /// <summary>
        /// Builds mask and limit presets from the carrier configuration. It is used by the
        /// ApplyCarrConfToOffsLimitForSem action and by the diagnostic mask-file SCPI query.
        /// </summary>
        private LteAdvLimitPreset _limitPreset; 
                                 
        #endregion //Membervariables

        /// <summary>
        /// Signature of the callback behind the DIAG:LTEA:SEMask:MFILe query. QueryMaskFileUIAction
        /// matches it.
        /// </summary>
        public delegate string QueryMaskFileUIActionDelegate();

        #region Constructors

        /// <summary>
        /// constructor
        /// </summary>
        public LteAdvSem( BriroDor.Application.IApplication parent, Xsa.Measurement.Core.IMeasConfig measConfig, MeasMode measMode )
            : base( parent, measConfig, measMode )
        {
			// Built after the base constructor so that it receives the base class's
			// _dataDictionary along with the parent application.
			_limitPreset = new LteAdvLimitPreset(parent, _dataDictionary);
        }

        #endregion //Constructors

        #region Protected Methods

        /// <summary>
        /// Creates the state factories used by this class. call this from the initialize routine to get started.
        /// </summary>
        protected override void CreateStateFactories(StateFactoryManager stateFactoryManager)
        {
            // The base factories go first. The lookups below use parameters such as Center
            // Frequency, ChanIntegBW, BWCCChannelPowerReferenceAuto and
            // ApplyCarrConfToOffsLimitForSem, which this method does not create itself.
            base.CreateStateFactories(stateFactoryManager);

			// The power-reference-type state is sized by the number of contiguous carriers, which
			// is one per entry of LteAdvPowerMeasParamSet.
			stateFactoryManager.Add(new PowerRefTypeStateFactory(DataDictionary, ScpiName, NumberOfContigCarriers), true);
			stateFactoryManager.Add(new LteAdvSharedCarrierParamsStateFactory(this, false, false), true);
            
			// Registers the existing Center Frequency object under a second key. Both names refer
			// to the same object, so a change through one is seen through the other.
			// CenterFrequencyDataObject reads this alias.
			DataDictionary.Add("LteAdvRFBWCenterFrequency", DataDictionary["Center Frequency"]);
			// Save/recall skips the Center Frequency entry. The object itself stays reachable
			// under the alias name.
			DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency").SaveRecallType = SaveRecallType.Skip;
			
            // Integration bandwidth lives per carrier in each sub-dictionary's "SEM Integration
            // BW" array. RecallingState copies an old ChanIntegBW value into carrier 0's array.
            IFrequencyParameterArray fpa = DataDictionary.SafeGet<IFrequencyParameterArray>("ChanIntegBW");
            // Only the SCPI exposure is removed; the parameter stays in the dictionary for
            // internal use.
            ScpiTable.Remove(fpa);  // make it invisable to SCPI

            // This flag and PowerReferenceType drive each other through the handlers added in
            // InitializeEvents. Setting it over SCPI can therefore also change the reference type
            // and restart the measurement.
            IBooleanParameter bAuto = DataDictionary.SafeGet<IBooleanParameter>("BWCCChannelPowerReferenceAuto");
            
            // need to change the SCPI can be set since this parameter connect to Power Reference Type
            ScpiExtender.SetScpiCommand(bAuto, "[:SENSe]:SEMask:CARRier:AUTO[:STATe]");
            // The command and the query both use the same CARRier:AUTO path.
            ScpiExtender.SetScpiQuery(bAuto, "[:SENSe]:SEMask:CARRier:AUTO[:STATe]");

            // Look up the action whose callback reapplies the carrier configuration to the offset
            // limits.
            ImmediateAction actionSetParam = DataDictionary.SafeGet<ImmediateAction>("ApplyCarrConfToOffsLimitForSem");
            // The lambda captures the field, so the callback uses whatever _limitPreset holds when
            // it runs, not when it was bound.
            actionSetParam.CallbackDelegate = (Action)(() => _limitPreset.LimitPresetSem());
        }

        /// <summary>
        /// Override to add SCPI commands not added in the StateFactory
        /// </summary>
        /// <param name="theTree"></param>
        public override void AddScpi(ScpiTree theTree)
        {
            // The base tree is built first. The DIAG node is then looked up and used without a
            // null check, so the tree is expected to contain it already.
            base.AddScpi(theTree);

            // DIAGNOSTIC COMMANDS

            //Find DIAG Node
            ScpiNode diagNode = theTree.FindNode("DIAG");	

            //Check if the *LTEA node already exists. There is a known case (e.g. LTE Adv PVT) where
            //both PVT and SEM use the same node, but add leaf nodes specific only to their measurement. 
            //If the *LTEA node is present then just get it, otherwise create a new node
            ScpiNode ltea = diagNode.FindChild("LTEA");

	        // Another measurement may already have created the LTEA node under DIAG; it is reused
	        // rather than added twice.
	        if(ltea == null)
	        {
				// Create the LTEA node, since no other measurement has added it.
				ltea = diagNode.AddChild("LTEA");
			}

			//Check if the SEMask node already exists
            ScpiNode maskNode = ltea.FindChild("SEMask");
			// The same reuse-or-create rule applies to the SEMask child.
			if(maskNode == null)
			{
                // Create the SEMask child under LTEA.
                maskNode = ltea.AddChild("SEMask");
			}

			// The same StringDataElement is handed to both the UI action and the return parameter.
			// The string that the delegate produces is therefore what the query reports.
			StringDataElement value = new StringDataElement("");
            // Return parameter of the query; it reads from the shared string element.
            StringParameter stringReturn = new StringParameter(value);
			// The query action wraps QueryMaskFileUIAction through the delegate type declared
			// above.
			QueryUIAction queryAction = new QueryUIAction(new QueryMaskFileUIActionDelegate(this.QueryMaskFileUIAction),value);

			// Query-only entry: no SCPI command object is passed, only the action and the string
			// return.
			ScpiQuery query = new ScpiQuery(null, queryAction, stringReturn);

			// The leaf has a query and no set command, giving a query path of
			// DIAG:LTEA:SEMask:MFILe?.
			ScpiNode mfileQueryNode = new ScpiNode("MFILe", null, query);

			// Attach the MFILe leaf under the SEMask node.
			maskNode.AddChild(mfileQueryNode);
			
		}

        /// <summary>
        /// Returns mask file names.
        /// </summary>
        /// <returns></returns>
		public String QueryMaskFileUIAction()
		{
			// Builds a two-field, comma-separated reply from the first two mask file names,
			// writing NULL for a missing entry. For example, {"a.csv", null} gives "a.csv,NULL"
			// and {null, null} gives "NULL,NULL".
			String returnString = "";
            // Only indices 0 and 1 of the returned array are read, so it must hold at least two
            // entries.
            String[] fileNames = this._limitPreset.GetSemMaskFileName();
            // First field: the name at index 0, or NULL when that entry is null.
            if (fileNames[0] == null)
            {
                // A missing first name still produces a field and the separating comma.
                returnString = "NULL,";
            }
            else
            {
                // The comma is appended here, so the second field always follows.
                returnString = fileNames[0] + ",";
            }

            // Second field: the name at index 1, with no trailing comma.
            if (fileNames[1] == null)
            {
                returnString += "NULL";
            }
            else
            {
                returnString += fileNames[1];
            }

			// Return the two fields joined by the comma added above.
			return returnString;
		}


		/// <summary>
		/// Adds the event handlers for the data dictionaries. Override in derived states to add more events.
		/// </summary>
		protected override void InitializeEvents()
		{
			// Base events first; the handlers below are added on top of them.
			base.InitializeEvents();

			// Flag that mirrors whether the reference type is MaxPwrCarrier (true) or Manual
			// (false).
			IBooleanParameter param1 = DataDictionary.SafeGet<IBooleanParameter>("BWCCChannelPowerReferenceAuto");
			// Enum whose changes push the matching value back into the flag.
			IEnumParameter param2 = DataDictionary.SafeGet<IEnumParameter>("PowerReferenceType");


            // The flag's DataTouched and ValueChanged events both go to the same state handler.
            param1.DataTouched += new EventHandler(McPowerReferenceState_ValueChanged);
            // Second subscription for the flag: any value change also goes to the state handler.
            param1.ValueChanged += new EventHandler(McPowerReferenceState_ValueChanged);
			// Type changes flow the other way, from the enum into the flag.
			param2.ValueChanged += new EventHandler(McPowerReferenceType_ValueChanged);

            // One span auto/manual flag per device.
            IBooleanParameterArray flags = DataDictionary.SafeGet<IBooleanParameterArray>("SemChanSpanAutoMan");
            // Slot 0 drives the BTS integration-bandwidth handler.
            flags[0].ValueChanged += new EventHandler(McChanSpanAutoBts_ValueChanged);
            // Slot 1 drives the MS integration-bandwidth handler.
            flags[1].ValueChanged += new EventHandler(McChanSpanAutoMs_ValueChanged);
        }

        /// <summary>
        /// Change event for the channel power reference auto state
        /// </summary>
        private void McPowerReferenceState_ValueChanged(Object sender, EventArgs e)
        {
            // One-shot suppression. RecallingState clears IsTriggerPowerRefStateEvent for
            // new-format recalls; the first event after that is swallowed and the flag re-armed,
            // so later events are handled normally.
            if (!IsTriggerPowerRefStateEvent)
            {
                // Re-arm the flag so the next event is processed.
                IsTriggerPowerRefStateEvent = true;
                // Leave without touching PowerReferenceType or restarting the measurement.
                return;
            }

            // for save recall/load file.  Because channel power reference auto state follows power reference type value. but power reference type value in state data is recalled as off. So we change state value as follows
            IEnumParameter PowerRefType = DataDictionary.SafeGet<IEnumParameter>("PowerReferenceType");
            // Read the flag whose value decides the reference type.
            IBooleanParameter ChannelPowerReferenceState = DataDictionary.SafeGet<IBooleanParameter>("BWCCChannelPowerReferenceAuto");
            // true maps to MaxPwrCarrier and false to Manual. A user who toggles the flag while
            // the type is, for example, CarrierIndex therefore moves the type to one of these two.
            // The type handler then sees the flag already matching and writes nothing back, which
            // ends the exchange.
            PowerRefType.Value = ChannelPowerReferenceState.Value ? PowerRefTypeStateFactory.PowerRefType.MaxPwrCarrier : PowerRefTypeStateFactory.PowerRefType.Manual;
            // The measurement restarts after each processed flag change, including when the type
            // already had the matching value.
            AbortAndRestart();
        }

        /// <summary>
        /// Armed (true) by default. Cleared only by RecallingState and re-armed by the first state
        /// event that follows.
        /// </summary>
        bool IsTriggerPowerRefStateEvent = true;

        /// <summary>
        /// Change event for the PowerReferenceType
        /// </summary>
        private void McPowerReferenceType_ValueChanged(Object sender, EventArgs e)
        {

            // The flag that the type handler keeps in step with the enum.
            IBooleanParameter ChannelPowerReferenceState = DataDictionary.SafeGet<IBooleanParameter>("BWCCChannelPowerReferenceAuto");
            // The enum whose new value is being reacted to.
            IEnumParameter PowerRefType = DataDictionary.SafeGet<IEnumParameter>("PowerReferenceType");

            // Only the two types that map onto the flag change it. The guards write only on a real
            // change, so setting the type to its already-matching flag value raises no extra flag
            // event.
            switch ((PowerRefTypeStateFactory.PowerRefType)PowerRefType.Value)
            {
                // MaxPwrCarrier corresponds to the flag being true.
                case PowerRefTypeStateFactory.PowerRefType.MaxPwrCarrier:
                    // Channel power rel-ref state should be on
                    if (!ChannelPowerReferenceState.Value)
                        ChannelPowerReferenceState.Value = true;
                    break;
                // Manual corresponds to the flag being false.
                case PowerRefTypeStateFactory.PowerRefType.Manual:
                    // Channel power rel-ref state should be off
                    if (ChannelPowerReferenceState.Value)
                        ChannelPowerReferenceState.Value = false;
                    break;
                // CarrierIndex, RFBandwidth, MaxPwrCarrierInSubBlock and LandRCarriers leave the
                // flag as it is.
                default:
                    break;
            }
        }

        /// <summary>
        /// Change event for the bts span auto/man
        /// </summary>
        private void McChanSpanAutoBts_ValueChanged(Object sender, EventArgs e)
        {
            // BTS handler: slot 0 of each carrier's "SEM Integration BW" array.
            int i;
            // Slot 0 of SemChanSpanAutoMan is the BTS span auto/manual flag.
            IBooleanParameter chanSpanAutoMan = DataDictionary.SafeGet<IBooleanParameterArray>("SemChanSpanAutoMan")[0];
            string suff;
            DataDictionary ctrDD;
            IFrequencyParameterArray chanSpanIntegBwArray;

            // In auto mode each carrier's BTS integration bandwidth is recomputed from its LTE
            // bandwidth setting and capped at 20 MHz. In manual mode the value is left alone and
            // only the cap is lifted to the platform's maximum span.
            if (chanSpanAutoMan.Value)
            {
                // The per-carrier LTE bandwidth enums live in the parent (mode) dictionary; entry
                // i belongs to carrier i.
                IEnumParameterArray Bw = DataDictionary.Parent.SafeGet<IEnumParameterArray>("ModeDemodLTEBW");
                // One pass per contiguous carrier.
                for (i = 0; i < NumberOfContigCarriers; i++)
                {
                    suff = i.ToString();
                    // Each carrier has its own sub-dictionary in the parent, keyed by the matching
                    // LteAdvPowerMeasParamSet name.
                    ctrDD = DataDictionary.Parent[LteAdvNameStrings.LteAdvPowerMeasParamSet[i]] as DataDictionary;
                    // The carrier's integration-bandwidth array: slot 0 for BTS, slot 1 for MS.
                    chanSpanIntegBwArray = ctrDD.SafeGet<IFrequencyParameterArray>("SEM Integration BW");
                    // BS transmission bandwidth derived from that carrier's LTE bandwidth enum.
                    chanSpanIntegBwArray[0].Value = LteAdvUtils.GetBsTransmissionBandwidth(Bw[i]);
                    // The 20e6 Hz cap is set after the value in this branch.
                    chanSpanIntegBwArray[0].MaxValue = 20e6;
                }
            }
            else
            {
                // The platform database hashtable supplies the instrument's maximum span.
                Hashtable platformDB = DataDictionary.SafeGet<Hashtable>(HashNames.PlatformDatabase);
                // The entry is unboxed as a double, so it must be stored as one or the cast
                // throws.
                double spanMax = (double)platformDB[AgilentPlatformDatabaseNames.SpanMax];
                // Lift every carrier's BTS integration-bandwidth limit to the platform maximum
                // span.
                for (i = 0; i < NumberOfContigCarriers; i++)
                {
                    suff = i.ToString();
                    ctrDD = DataDictionary.Parent[LteAdvNameStrings.LteAdvPowerMeasParamSet[i]] as DataDictionary;
                    chanSpanIntegBwArray = ctrDD.SafeGet<IFrequencyParameterArray>("SEM Integration BW");
                    // In manual mode only the upper limit changes; the value stays as set.
                    chanSpanIntegBwArray[0].MaxValue = spanMax;
                }
            }
        }

        /// <summary>
        /// Change event for the ms span auto/man
        /// </summary>
        private void McChanSpanAutoMs_ValueChanged(Object sender, EventArgs e)
        {
            // MS counterpart of the BTS handler: same flow, on slot 1 of each carrier's array.
            int i;
            // Slot 1 of SemChanSpanAutoMan is the MS span auto/manual flag.
            IBooleanParameter chanSpanAutoMan = DataDictionary.SafeGet<IBooleanParameterArray>("SemChanSpanAutoMan")[1];
            string suff;
            DataDictionary ctrDD;
            IFrequencyParameterArray chanSpanIntegBwArray;

            // Auto recomputes the MS integration bandwidth per carrier; manual only raises the
            // limit.
            if (chanSpanAutoMan.Value)
            {
                // Read each carrier's LTE bandwidth from the parent dictionary, as in the BTS
                // handler.
                IEnumParameterArray Bw = DataDictionary.Parent.SafeGet<IEnumParameterArray>("ModeDemodLTEBW");
                for (i = 0; i < NumberOfContigCarriers; i++)
                {
                    suff = i.ToString();
                    ctrDD = DataDictionary.Parent[LteAdvNameStrings.LteAdvPowerMeasParamSet[i]] as DataDictionary;
                    chanSpanIntegBwArray = ctrDD.SafeGet<IFrequencyParameterArray>("SEM Integration BW");
                    // The MS value comes from the MS transmission-bandwidth mapping rather than
                    // the BS one.
                    chanSpanIntegBwArray[1].Value = LteAdvUtils.GetMsTransmissionBandwidth(Bw[i]);
                    // Same 20e6 Hz cap as the BTS side, set after the value.
                    chanSpanIntegBwArray[1].MaxValue = 20e6;
                }
            }
            else
            {
                // The platform maximum span bounds manual MS integration bandwidths.
                Hashtable platformDB = DataDictionary.SafeGet<Hashtable>(HashNames.PlatformDatabase);
                double spanMax = (double)platformDB[AgilentPlatformDatabaseNames.SpanMax];
                for (i = 0; i < NumberOfContigCarriers; i++)
                {
                    suff = i.ToString();
                    ctrDD = DataDictionary.Parent[LteAdvNameStrings.LteAdvPowerMeasParamSet[i]] as DataDictionary;
                    chanSpanIntegBwArray = ctrDD.SafeGet<IFrequencyParameterArray>("SEM Integration BW");
                    // Manual mode changes only the limit; the stored value is kept.
                    chanSpanIntegBwArray[1].MaxValue = spanMax;
                }
            }
        }

        /// <summary>
        /// Adds all of the dependency infos to the list for this state.
        /// </summary>
        protected override void AddDependencyInfos()
        {
            // The base graph is built first, and some of its infos are then replaced by name.
            // Later infos refer to these names, so the replacement keeps the same names.
            base.AddDependencyInfos();

			//Remove the center frequency dep info
			DependencyResolver.Remove(typeof(CenterFreqDepInfo).Name);

			// Add LteAdvSem CenterFreqDepInfo
			DependencyResolver.Add(new InstigationDepInfo(CenterFrequencyDataObject, typeof(CenterFreqDepInfo).Name));

            // Remove Superior
			DependencyResolver.Remove(typeof(PsdRefDepInfo).Name);
            // PSD-reference, total-power-reference and spectrum-peak infos from the base are
            // dropped; the LTE-Advanced carrier reference info added next is registered in their
            // place.
            DependencyResolver.Remove(typeof(TpRefDepInfo).Name);
			// After this, only the LteAdv-specific reference infos remain for these roles.
			DependencyResolver.Remove(typeof(SpectrumPeakDepInfo).Name);

			// Add LteAdvSemCarrierRefFreqDepInfo
			DependencyResolver.Add(new LteAdvSemCarrierRefFreqDepInfo(DataDictionary));

			// Add NonContiguousMeasRegion and "MeasAllRefCarriers"
			DependencyResolver.Add(new InstigationDepInfo(DataDictionary.SafeGet<IEnumParameter>("NonContiguousMeasRegion"), "NonContiguousMeasRegionDepInfo"));
			// These two instigation names are listed in the sweep-time dependency arrays and in
			// the abort-and-restart superiors, so those lists react to changes of these
			// parameters.
			DependencyResolver.Add(new InstigationDepInfo(DataDictionary.SafeGet<IBooleanParameter>("MeasAllRefCarriers"), "MeasAllRefCarriersDepInfo"));
        }

        protected override void AddRefChannelBtsSweepTimeLimitDependencyInfo()
        {
            // Names whose changes trigger a recalculation of the BTS reference-channel time
            // limits. Each name must match an info registered elsewhere, such as
            // RbwDepInfo_BtsRefCh or the instigation infos from AddDependencyInfos.
            string[] dependencies = new string[]
			{
                "PowerReferenceType", "CarrierRefFreq", "ComponentCarrierFreqOffsetArray", "NumComponentCarriers", "CarrierAllocation", "AllocationBreakPoint", "CarrierIndex", "MeasureCarrier",
				 "ChanRbwFilterTypeDepInfoBTS", "RbwDepInfo_BtsRefCh", "VbwDepInfo_BtsRefCh", "SweepPointsDepInfo_BtsRefCh", "ChannelDetectorDepInfo", "SweepTypeRuleDepInfo", 
                "NonContiguousMeasRegionDepInfo", "MeasAllRefCarriersDepInfo",
			     typeof(GateStateDepInfo).Name, typeof(GateControlDepInfo).Name, typeof(MicrowavePathControlDepInfo).Name
			};
            // A separate copy for the sweep-time list.
            List<string> sweepTimeLimitDependencies = new List<string>(dependencies);
            // Sweep time also depends on the compensated gate delay.
            sweepTimeLimitDependencies.Add(typeof(CompensatedGateDelayDepInfo).Name);

			// Add LteAdv SweepTimeLimit
			DependencyResolver.Add(new LteAdvSemRefChannelSweepTimeDepInfo(DataDictionary, 0, _sweepTimeRule, sweepTimeLimitDependencies.ToArray(), "SweepTimeLimitDepInfo_BtsRefCh"));

            // A separate copy so the FFT list can differ from the sweep list.
            List<string> fftTimeLimitDependencies = new List<string>(dependencies);
            // FFT time depends on the compensated gate length instead of the delay.
            fftTimeLimitDependencies.Add(typeof(CompensatedGateLengthDepInfo).Name);
			// Device index 0 selects the BTS slot, and the info is registered under the name the
			// BTS root sweep-time info lists.
			DependencyResolver.Add(new LteAdvSemRefChannelFftTimeDepInfo(DataDictionary, 0, _sweepTimeRule, fftTimeLimitDependencies.ToArray(), "FftTimeLimitDepInfo_BtsRefCh"));
        }

        protected override void AddRefChannelBtsSweepTimeRootDependencyInfo()
        {
			// The root sweep-time info for the BTS reference channel waits on the auto flag, both
			// limits and the sweep type.
			string[] dependencies = new string[]
			{
				"SweepTimeAutoDepInfo_BtsRefCh", "SweepTimeLimitDepInfo_BtsRefCh", 
				"FftTimeLimitDepInfo_BtsRefCh", "SweepTypeDepInfo_BtsRefCh"
			};

			// Combines the auto flag, the sweep and FFT time limits and the sweep type (with its
			// auto flag) into ChanSweepTime[0]. The name SweepTimeDepInfo_BtsRefCh is what
			// MeasUncalSegmentDepInfo lists.
			DependencyResolver.Add(new SemSweepTimeDepInfo(m_ChanSweepTime[0], m_ChanSweepTimeAuto[0],
															DataDictionary.SafeGet<ITimeParameterArray>("ChanSweepTimeLimit")[0],
															DataDictionary.SafeGet<ITimeParameterArray>("ChanFftTimeLimit")[0],
															m_ChanSweepType[0],
															DataDictionary.SafeGet<IBooleanParameterArray>("ChanSweepTypeAuto")[0],
															_SweepTypeRule, dependencies, "SweepTimeDepInfo_BtsRefCh", _loCanSweep));
		}

        protected override void AddRefChannelMsSweepTimeLimitDependencyInfo()
        {
            // MS mirror of the BTS limit list, with the _MsRefCh and MS filter-type names.
            string[] dependencies = new string[]
			{
                "PowerReferenceType", "CarrierRefFreq", "ComponentCarrierFreqOffsetArray", "NumComponentCarriers", "CarrierAllocation", "AllocationBreakPoint", "CarrierIndex", "MeasureCarrier",
				 "ChanRbwFilterTypeDepInfoMS", "RbwDepInfo_MsRefCh", "VbwDepInfo_MsRefCh", "SweepPointsDepInfo_MsRefCh", "ChannelDetectorDepInfo", "SweepTypeRuleDepInfo", 
                "NonContiguousMeasRegionDepInfo", "MeasAllRefCarriersDepInfo",
			     typeof(GateStateDepInfo).Name, typeof(GateControlDepInfo).Name, typeof(MicrowavePathControlDepInfo).Name
			};
            // A separate copy for the MS sweep-time list.
            List<string> sweepTimeLimitDependencies = new List<string>(dependencies);
            sweepTimeLimitDependencies.Add(typeof(CompensatedGateDelayDepInfo).Name);

            // Add LteAdv SweepTimeLimit
            DependencyResolver.Add(new LteAdvSemRefChannelSweepTimeDepInfo(DataDictionary, 1, _sweepTimeRule, sweepTimeLimitDependencies.ToArray(), "SweepTimeLimitDepInfo_MsRefCh"));

            // Copy of the base list for the MS FFT-time info.
            List<string> fftTimeLimitDependencies = new List<string>(dependencies);
            fftTimeLimitDependencies.Add(typeof(CompensatedGateDelayDepInfo).Name);
            // Device index 1, registered under the FFT limit name that the MS root sweep-time info
            // lists.
            DependencyResolver.Add(new LteAdvSemRefChannelFftTimeDepInfo(DataDictionary, 1, _sweepTimeRule, fftTimeLimitDependencies.ToArray(), "FftTimeLimitDepInfo_MsRefCh"));
        }

        protected override void AddRefChannelMsSweepTimeRootDependencyInfo()
        {
			// The MS root info waits on its auto flag, both limits and its sweep type.
			string[] dependencies = new string[]
			{
				"SweepTimeAutoDepInfo_MsRefCh", "SweepTimeLimitDepInfo_MsRefCh", 
				"FftTimeLimitDepInfo_MsRefCh", "SweepTypeDepInfo_MsRefCh"
			};

			// Same combination as the BTS root, on slot 1 of every array.
			DependencyResolver.Add(new SemSweepTimeDepInfo(m_ChanSweepTime[1], m_ChanSweepTimeAuto[1],
															DataDictionary.SafeGet<ITimeParameterArray>("ChanSweepTimeLimit")[1],
															DataDictionary.SafeGet<ITimeParameterArray>("ChanFftTimeLimit")[1],
															m_ChanSweepType[1],
															DataDictionary.SafeGet<IBooleanParameterArray>("ChanSweepTypeAuto")[1],
															_SweepTypeRule, dependencies, "SweepTimeDepInfo_MsRefCh", _loCanSweep));
        }

        protected override void AddGateDependencyInfo()
        {
			// The base is not called, so this list is the complete set of gate infos for this
			// measurement.
			DependencyResolver.Add(new GateStateDepInfo(DataDictionary));
			DependencyResolver.Add(new GateDelayDepInfo(DataDictionary));
			DependencyResolver.Add(new GateLengthDepInfo(DataDictionary));
			DependencyResolver.Add(new GateSourceDepInfo(DataDictionary));
			DependencyResolver.Add(new GateViewDepInfo(DataDictionary));
			// The gate-view sweep time also depends on the internal sweep-point count.
			DependencyResolver.Add(new GateViewSweepTimeDepInfo(DataDictionary, DataDictionary.SafeGet<IIntParameter>("internalSweepPoints")));
			DependencyResolver.Add(new GateViewStartTimeDepInfo(DataDictionary));
			DependencyResolver.Add(new SOAppsGateControlDepInfo(DataDictionary));

            // Polarity, level and method infos come from the shared gate implementation.
            DependencyResolver.Add(new GatePolarityDepInfo(DataDictionary));
            DependencyResolver.Add(new GateLevelDepInfo(DataDictionary));
            DependencyResolver.Add(new GateMethodDepInfo(DataDictionary));
            // The LteAdv gate infos are sized by NUM_OF_OFFSETS so that they cover every offset
            // slot.
            DependencyResolver.Add(new LteAdvSemGateReferenceDepInfo(DataDictionary, NUM_OF_OFFSETS));
            DependencyResolver.Add(new LteAdvSemGateMinFastDepInfo(DataDictionary, NUM_OF_OFFSETS));
            DependencyResolver.Add(new LteAdvSemCompensatedGateDelayDepInfo(DataDictionary, NUM_OF_OFFSETS));
            // Unlike its siblings, this one receives the measurement itself rather than the
            // dictionary.
            DependencyResolver.Add(new LteAdvSemCompensatedGateLengthDepInfo(this, NUM_OF_OFFSETS));
            DependencyResolver.Add(new LteAdvSemGateHoldoffDepInfo(DataDictionary, NUM_OF_OFFSETS));
            // Gate hold-off auto and delay compensation use the shared implementations.
            DependencyResolver.Add(new GateHoldoffAutoDepInfo(DataDictionary));
            DependencyResolver.Add(new GateDelayCompensationDepInfo(DataDictionary));
            // Last gate info: the LteAdv gate filter type, also sized by NUM_OF_OFFSETS.
            DependencyResolver.Add(new LteAdvSemGateFilterTypeDepInfo(DataDictionary, NUM_OF_OFFSETS));
        }

	
        /// <summary>
		/// This method adds dependency info related to the span and video bandwidth
		/// </summary>
		protected override void AddSpanDependencyInfo()
		{
            // The base is not called. The RF bandwidth parameter is registered as a pure superior,
            // so it can act as a dependency without being recomputed itself.
            DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, LteAdvNameStrings.LteAdvRFBW, false));

            // A single LteAdv info handles the span changes for this measurement.
            DependencyResolver.Add(new LteAdvSemVariousSpanChangeDepInfo(DataDictionary)); 
		}

        /// <summary>
        /// This method adds dependency info related to the Reference Carrier
        /// </summary>
        protected override void AddReferenceChannelDependencyInfo()
        {
            // Band settings, the reference type and the carrier index are pure superiors. They are
            // also named in CreateGeneralAbortAndRestartInfoSuperiors.
            DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "OperatingBand", false));
            DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "OBStartFreq", false));
            DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "OBStopFreq", false));
            DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "BandCategory", false));
            DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "PowerReferenceType", false));
			DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "CarrierIndex", false));
            // Adds the restart infos for mode-setup parameters; the matching instigators go into
            // the restart superiors list.
            LteAdvUtils.AddModeSetupParamRestartDepInfos(DataDictionary, DependencyResolver);

            // One integration-bandwidth info per contiguous carrier, named SemIntegBwDepInfo plus
            // the carrier number. The offset sweep-time lists name SemIntegBwDepInfo0 through
            // SemIntegBwDepInfo4 directly.
            for (int i = 0; i < NumberOfContigCarriers; i++)
            {
                string suff = i.ToString();
                // Carrier sub-dictionaries are looked up here through _dataDictionary, while the
                // span handlers reach them through DataDictionary.Parent.
                DataDictionary ctrDD = _dataDictionary[LteAdvNameStrings.LteAdvPowerMeasParamSet[i]] as DataDictionary;
                // Each info ties its carrier's sub-dictionary to the measurement dictionary under
                // its numbered name.
                DependencyResolver.Add(new SemIntegBwDepInfo(ctrDD, DataDictionary, suff));
            }
		
			//RefSpanAuto DepInfo
			IBooleanParameter chanSpanAutoSEMCBTS = DataDictionary.SafeGet<IBooleanParameterArray>("SemChanSpanAutoMan")[0];
			// BTS span-auto info. It reacts to the RF bandwidth and the number of component
			// carriers.
			DependencyResolver.Add(new LteAdvRefSpanAutoDepInfo(chanSpanAutoSEMCBTS, 0, DataDictionary, 
                new string[]{ LteAdvNameStrings.LteAdvRFBW, "NumComponentCarriers"
				}, "ChanSpanAutoDepInfo_BtsRefCh"));
		
			//Span DepInfo
			DependencyResolver.Add(new LteAdvRefAcquisitionSpanDepInfo( m_ChanSpan[0], DataDictionary.SafeGet<IBooleanParameterArray>("SemChanSpanAutoMan")[0],
				DataDictionary.SafeGet<IFrequencyParameter>(LteAdvNameStrings.LteAdvRFBW), DataDictionary.SafeGet<IIntParameter>("NumComponentCarriers"),
                new string[]{ LteAdvNameStrings.LteAdvRFBW, "ChanSpanAutoDepInfo_BtsRefCh"
				}, "AcquisitionSpanDepInfo_BtsRefCh"));
		
		    // VBW/RBW ratio and its auto flag for the BTS reference channel.
		    DependencyResolver.Add(new VbwRbwRatioDepInfo(m_ChanVbwRbwRatio[0], m_ChanVbwRbwRatioAuto[0], "VbwRbwRatioDepInfo_BtsRefCh"));							
		
		    DependencyResolver.Add(new VbwRbwRatioAutoDepInfo(m_ChanVbwRbwRatio[0], m_ChanVbwRbwRatioAuto[0], "VbwRbwRatioAutoDepInfo_BtsRefCh"));
	    
		    // RBW auto flag, then the LteAdv RBW rule for the BTS reference channel.
		    DependencyResolver.Add(new RbwAutoDepInfo(m_ChanResBWAuto[0], "RbwAutoDepInfo_BtsRefCh")); 
		    // LteAdv RBW rule for the BTS reference channel.
		    DependencyResolver.Add(new LteAdvSemRefChannelBtsRbwDepInfo(DataDictionary));

		    DependencyResolver.Add(new VbwAutoDepInfo(m_ChanVideoBWAuto[0], "VbwAutoDepInfo_BtsRefCh"));
		    DependencyResolver.Add(new LteAdvSemRefChannelBtsVbwDepInfo(DataDictionary));
		
			// The BTS integration bandwidth follows the acquisition span info registered just
			// above.
			DependencyResolver.Add(new LteAdvChanIntegBWDepInfo(m_ChanIntegBW[0], m_ChanSpan[0], new string[]{"AcquisitionSpanDepInfo_BtsRefCh"}, "ChanIntegBWBTSDepInfo"));
            // RBW filter type for BTS, named ChanRbwFilterTypeDepInfoBTS as the limit lists
            // expect.
            DependencyResolver.Add(new ChanRbwFilterTypeDepInfo(m_ChanRbwFilterType[0], DataDictionary, "ChanRbwFilterTypeDepInfoBTS"));

		    // Sweep-point rule for the BTS reference channel.
		    DependencyResolver.Add(new LteAdvSemRefChannelBtsSweepPointsDepInfo(DataDictionary));
		
		    // The sweep-time auto info is registered before the sweep-time infos that list it.
		    DependencyResolver.Add(new SweepTimeAutoDepInfo(m_ChanSweepTimeAuto[0], "SweepTimeAutoDepInfo_BtsRefCh"));

			// Sweep-time infos for the BTS reference channel follow the RBW, VBW, sweep-point and
			// auto infos that they name as dependencies.
			AddRefChannelBtsSweepTimeDependencyInfo();

			// Uncal flag slot 0 of OffsetMeasUncalArrayBTS belongs to the reference channel. It is
			// set from the BTS time limits, sweep time and sweep type.
			DependencyResolver.Add( new MeasUncalSegmentDepInfo( 
				DataDictionary.SafeGet<IBooleanParameterArray>("OffsetMeasUncalArrayBTS")[0], 
				DataDictionary.SafeGet<ITimeParameterArray>("ChanSweepTimeLimit")[0],
				DataDictionary.SafeGet<ITimeParameterArray>("ChanFftTimeLimit")[0], m_ChanSweepTime[0], m_ChanSweepType[0],
				new string[] { "SweepTimeLimitDepInfo_BtsRefCh", "FftTimeLimitDepInfo_BtsRefCh","SweepTimeDepInfo_BtsRefCh","SweepTypeDepInfo_BtsRefCh" },
				"OffsetMeasUncalArrayBTS0",_loCanSweep ) );
		    // Picks ChanSweepType[0] from span, RBW, filter, detector, auto flags, the sweep-time
		    // limit and the estimated FFT time. Its dependency names include the instigation info
		    // registered right after it.
		    DependencyResolver.Add(new ChanSweepTypeDepInfo(m_ChanSweepType[0], DataDictionary, m_ChanSpan[0],
													m_ChanResBW[0],  m_ChanRbwFilterType[0],  m_ChannelDetector, 
													DataDictionary.SafeGet<IBooleanParameterArray>("ChanSweepTypeAuto")[0],
													m_ChanSweepTimeAuto[0], _SweepTypeRule, 
													DataDictionary.SafeGet<ITimeParameterArray>("ChanSweepTimeLimit")[0],
													DataDictionary.SafeGet<ITimeParameterArray>("ChanEstimatedFftTime")[0], 
													new string[] { "AcquisitionSpanDepInfo_BtsRefCh" , "RbwDepInfo_BtsRefCh" , 
                                                        "ChanRbwFilterTypeDepInfoBTS", "ChannelDetectorDepInfo" , "SweepTypeAutoDepInfo_BtsRefCh" , 
                                                        "SweepTypeRuleDepInfo" , "SweepTimeLimitDepInfo_BtsRefCh", "FftTimeLimitDepInfo_BtsRefCh", 
                                                        "SweepTimeAutoDepInfo_BtsRefCh"  }, 
													 "SweepTypeDepInfo_BtsRefCh" ) );
		
			// The BTS sweep-type auto flag.
			var btsSweepType = DataDictionary.SafeGet<IBooleanParameterArray>("ChanSweepTypeAuto")[0];
			// Registered under the name that the BTS sweep-type info lists.
			DependencyResolver.Add(new InstigationDepInfo(btsSweepType, "SweepTypeAutoDepInfo_BtsRefCh"));

			//RefSpanAuto DepInfo
			IBooleanParameter chanSpanAutoSEMCMS = DataDictionary.SafeGet<IBooleanParameterArray>("SemChanSpanAutoMan")[1];
			// MS span-auto info, the same as BTS but on slot 1 with _MsRefCh names.
			DependencyResolver.Add(new LteAdvRefSpanAutoDepInfo(chanSpanAutoSEMCMS, 1, DataDictionary, 
                new string[]{ LteAdvNameStrings.LteAdvRFBW, "NumComponentCarriers"
				}, "ChanSpanAutoDepInfo_MsRefCh"));
		
			//Span DepInfo
			DependencyResolver.Add(new LteAdvRefAcquisitionSpanDepInfo( m_ChanSpan[1], DataDictionary.SafeGet<IBooleanParameterArray>("SemChanSpanAutoMan")[1],
				DataDictionary.SafeGet<IFrequencyParameter>(LteAdvNameStrings.LteAdvRFBW), DataDictionary.SafeGet<IIntParameter>("NumComponentCarriers"),
				new string[]{ LteAdvNameStrings.LteAdvRFBW, "ChanSpanAutoDepInfo_MsRefCh"
				}, "AcquisitionSpanDepInfo_MsRefCh"));
		
		    // VBW/RBW ratio and its auto flag for the MS reference channel.
		    DependencyResolver.Add(new VbwRbwRatioDepInfo(m_ChanVbwRbwRatio[1], m_ChanVbwRbwRatioAuto[1], "VbwRbwRatioDepInfo_MsRefCh"));
		
		    DependencyResolver.Add(new VbwRbwRatioAutoDepInfo(m_ChanVbwRbwRatio[1], m_ChanVbwRbwRatioAuto[1], "VbwRbwRatioAutoDepInfo_MsRefCh"));
	    
		    // RBW auto flag and the LteAdv RBW rule for MS.
		    DependencyResolver.Add(new RbwAutoDepInfo(m_ChanResBWAuto[1], "RbwAutoDepInfo_MsRefCh")); 
		    DependencyResolver.Add(new LteAdvSemRefChannelMsRbwDepInfo(DataDictionary));

		    DependencyResolver.Add(new VbwAutoDepInfo(m_ChanVideoBWAuto[1], "VbwAutoDepInfo_MsRefCh"));
		    DependencyResolver.Add(new LteAdvSemRefChannelMsVbwDepInfo(DataDictionary));
		
			// The MS integration bandwidth follows the MS acquisition span.
			DependencyResolver.Add(new LteAdvChanIntegBWDepInfo(m_ChanIntegBW[1], m_ChanSpan[1], new string[]{"AcquisitionSpanDepInfo_MsRefCh"}, "ChanIntegBWMSDepInfo"));
            DependencyResolver.Add(new ChanRbwFilterTypeDepInfo(m_ChanRbwFilterType[1], DataDictionary,  "ChanRbwFilterTypeDepInfoMS"));
			
            // Sweep-point rule for the MS reference channel.
            DependencyResolver.Add(new LteAdvSemRefChannelMsSweepPointsDepInfo(DataDictionary));
		
		    // Sweep-time auto info for MS, registered before the sweep-time infos that list it.
		    DependencyResolver.Add(new SweepTimeAutoDepInfo(m_ChanSweepTimeAuto[1], "SweepTimeAutoDepInfo_MsRefCh"));

			// MS sweep-time infos, after the infos they depend on.
			AddRefChannelMsSweepTimeDependencyInfo();
			
			 // Uncal flag slot 0 of the MS array, fed from slot 1 of the time arrays.
			 DependencyResolver.Add( new MeasUncalSegmentDepInfo( 
				DataDictionary.SafeGet<IBooleanParameterArray>("OffsetMeasUncalArrayMS")[0], 
				DataDictionary.SafeGet<ITimeParameterArray>("ChanSweepTimeLimit")[1],
				DataDictionary.SafeGet<ITimeParameterArray>("ChanFftTimeLimit")[1], m_ChanSweepTime[1], m_ChanSweepType[1],
				new string[] { "SweepTimeLimitDepInfo_MsRefCh", "FftTimeLimitDepInfo_MsRefCh","SweepTimeDepInfo_MsRefCh","SweepTypeDepInfo_MsRefCh" },
				"OffsetMeasUncalArrayMS0", _loCanSweep) );

		    // MS sweep-type selection, on slot 1 of every per-device array.
		    DependencyResolver.Add(new ChanSweepTypeDepInfo(m_ChanSweepType[1], DataDictionary, m_ChanSpan[1],
													m_ChanResBW[1],   m_ChanRbwFilterType[1],  m_ChannelDetector, 
													DataDictionary.SafeGet<IBooleanParameterArray>("ChanSweepTypeAuto")[1],
													m_ChanSweepTimeAuto[1], _SweepTypeRule, 
													DataDictionary.SafeGet<ITimeParameterArray>("ChanSweepTimeLimit")[1],
													DataDictionary.SafeGet<ITimeParameterArray>("ChanEstimatedFftTime")[1] , 
													new string[] { "AcquisitionSpanDepInfo_MsRefCh" , "RbwDepInfo_MsRefCh", 
                                                    "ChanRbwFilterTypeDepInfoMS",  "ChannelDetectorDepInfo" , "SweepTypeAutoDepInfo_MsRefCh" , 
													"SweepTypeRuleDepInfo", "SweepTimeLimitDepInfo_MsRefCh", "FftTimeLimitDepInfo_MsRefCh", 
                                                    "SweepTimeAutoDepInfo_MsRefCh"  }, 
													 "SweepTypeDepInfo_MsRefCh" ) );
		
			// The MS sweep-type auto flag.
			var msSweepType = DataDictionary.SafeGet<IBooleanParameterArray>("ChanSweepTypeAuto")[1];
			// Registered under the name that the MS sweep-type info lists.
			DependencyResolver.Add(new InstigationDepInfo(msSweepType, "SweepTypeAutoDepInfo_MsRefCh"));
		}

        /// <summary>
        /// Override abstract method that add LteAdv DepInfo
        /// </summary>
        protected override void AddOffsetBtsSweepTimeLimitDependencyInfo(int i, string sweepTimeLimitDepInfoName, string fftTimeLimitDepInfoName,
															string rbwDepInfoName, string vbwDepInfoName,
															string sweepPointsDepInfoName,string sweepTimeAutoDepInfoName, bool isInner)
        {
            // Dependencies shared by every BTS offset i. They cover the offset's own RBW, VBW and
            // points infos, the BTS reference span and RBW, gate and path state, the
            // carrier-layout parameters and the per-carrier integration bandwidths.
            string[] dependencies = new string[]{
                rbwDepInfoName, "AcquisitionSpanDepInfo_BtsRefCh", "RbwDepInfo_BtsRefCh", vbwDepInfoName, sweepPointsDepInfoName, 
				"OffsetDetectorDepInfo", "SweepTypeRuleDepInfo",
				typeof(GateStateDepInfo).Name, typeof(GateControlDepInfo).Name, typeof(MicrowavePathControlDepInfo).Name,
                "CarrierRefFreq", "ComponentCarrierFreqOffsetArray", "NumComponentCarriers", "CarrierAllocation", "AllocationBreakPoint", "CarrierIndex", "MeasureCarrier",
                "SemIntegBwDepInfo0", "SemIntegBwDepInfo1", "SemIntegBwDepInfo2", "SemIntegBwDepInfo3", "SemIntegBwDepInfo4", "NonContiguousMeasRegionDepInfo"
            };
            
            // Inner offsets read the Inner* dictionary arrays and m_sweepPointsInnerBts[i]. Outer
            // offsets read member arrays and m_sweepPointsBts[i + 1], so slot 0 of the outer
            // points array is never used by an offset.
            if (isInner)
            {
                // Start from the shared list and add the inner frequency and filter infos for this
                // offset.
                List<string> innerSweepTimeLimitDependencies = new List<string>();
                innerSweepTimeLimitDependencies.AddRange(dependencies);
                // Start and stop frequency infos are per offset index; the measurement-BW and
                // freq-define infos are shared by all offsets.
                innerSweepTimeLimitDependencies.Add("InnerOffsetStartFreqDepInfo_BTS" + i.ToString());
                innerSweepTimeLimitDependencies.Add("InnerOffsetStopFrequencyDepInfo_BTS" + i.ToString());
                innerSweepTimeLimitDependencies.Add("InnerOffsetMeasBwDepInfo_BTS");
                innerSweepTimeLimitDependencies.Add("InnerOffsetFreqDefineArrayDepInfo");
                innerSweepTimeLimitDependencies.Add("InnerOffsetRbwFilterTypeDepInfo_BTS" + i.ToString());
                // A copy is taken before the gate delay is added, so the FFT list below gets the
                // gate length instead.
                List<string> innerSweepTimeLimitDependenciesWithGateDelay = new List<string>(innerSweepTimeLimitDependencies);
                // The sweep-time limit also depends on the compensated gate delay.
                innerSweepTimeLimitDependenciesWithGateDelay.Add(typeof(CompensatedGateDelayDepInfo).Name);
                    
                // Slot 0 of InnerOffsetFreqDefineArray is the BTS entry. The info is registered
                // under the name the caller supplies.
                DependencyResolver.Add(new LteAdvSemInnerOffsetSweepTimeDepInfo(
                            DataDictionary.SafeGet<ITimeParameterArray>("InnerOffsetSweepTimeLimitBTS")[i],
                            DataDictionary.SafeGet<IEnumParameterArray>("InnerOffsetLOModeArrayBTS")[i],  
                            _SweepTypeRule,
                            DataDictionary.SafeGet<IFrequencyParameterArray>("InnerOffsetResolutionBWBTS")[i],
                            m_ChanSpan[0],  null, m_ChanResBW[0],
                            CenterFrequencyDataObject,
                            DataDictionary.SafeGet<IFrequencyParameterArray>("InnerOffsetStartFrequencyBTS")[i],
                            DataDictionary.SafeGet<IFrequencyParameterArray>("InnerOffsetStopFrequencyBTS")[i],
                            DataDictionary.SafeGet<IIntParameterArray>("InnerOffsetMeasBWBTS")[i],
                            DataDictionary.SafeGet<IEnumParameterArray>("InnerOffsetFreqDefineArray")[0],
                            DataDictionary.SafeGet<IEnumParameterArray>("InnerOffsetResolutionBWFilterTypeBTS")[i],
                            DataDictionary.SafeGet<IFrequencyParameterArray>("InnerOffsetVideoBWBTS")[i],
                            m_sweepPointsInnerBts[i],
                            m_OffsetDetector,
                            DataDictionary.SafeGet<IBooleanParameter>("GateState"),
                            DataDictionary.SafeGet<ITimeParameter>("CompensatedGateDelay"),
                            DataDictionary.SafeGet<IEnumParameter>("GateControl"),
                            _sweepTimeRule,
                            DataDictionary,
                            innerSweepTimeLimitDependenciesWithGateDelay.ToArray(),
                            sweepTimeLimitDepInfoName ));

                // Built from the list before the gate delay was added.
                List<string> innerFftTimeLimitDependenciesWithGateLength = new List<string>(innerSweepTimeLimitDependencies);
                innerFftTimeLimitDependenciesWithGateLength.Add(typeof(CompensatedGateLengthDepInfo).Name);

                // The inner FFT-time limit also writes an estimated FFT time and uses the FFT
                // LO-mode array.
                DependencyResolver.Add(new LteAdvSemInnerOffsetFftTimeDepInfo(
                            DataDictionary.SafeGet<ITimeParameterArray>("InnerOffsetFftTimeLimitBTS")[i],
                            DataDictionary.SafeGet<ITimeParameterArray>("InnerOffsetEstimatedFftTimeBTS")[i],
                            DataDictionary.SafeGet<IEnumParameterArray>("InnerOffsetLOModeFftArrayBTS")[i],  
                            _SweepTypeRule,
                            DataDictionary.SafeGet<IFrequencyParameterArray>("InnerOffsetResolutionBWBTS")[i],
                            m_ChanSpan[0],  null, m_ChanResBW[0],
                            CenterFrequencyDataObject,
                            DataDictionary.SafeGet<IFrequencyParameterArray>("InnerOffsetStartFrequencyBTS")[i],
                            DataDictionary.SafeGet<IFrequencyParameterArray>("InnerOffsetStopFrequencyBTS")[i],
                            DataDictionary.SafeGet<IIntParameterArray>("InnerOffsetMeasBWBTS")[i],
                            DataDictionary.SafeGet<IEnumParameterArray>("InnerOffsetFreqDefineArray")[0],
                            DataDictionary.SafeGet<IEnumParameterArray>("InnerOffsetResolutionBWFilterTypeBTS")[i],
                            DataDictionary.SafeGet<IFrequencyParameterArray>("InnerOffsetVideoBWBTS")[i],
                            m_sweepPointsInnerBts[i],
                            m_OffsetDetector,
                            DataDictionary.SafeGet<IBooleanParameter>("GateState"),
                            DataDictionary.SafeGet<ITimeParameter>("CompensatedGateLength"),
                            DataDictionary.SafeGet<IEnumParameter>("GateControl"),
                            _sweepTimeRule,
                            DataDictionary,
                            innerFftTimeLimitDependenciesWithGateLength.ToArray(),
                            fftTimeLimitDepInfoName ));
            }
            else
            {
                // Outer offset: the shared list plus the outer frequency, measurement-BW,
                // freq-define and filter infos.
                List<string> sweepTimeLimitDependencies = new List<string>(dependencies);
                sweepTimeLimitDependencies.Add("OffsetStartFreqDepInfo_BTS" + i.ToString());
                sweepTimeLimitDependencies.Add("OffsetStopFrequencyDepInfo_BTS" + i.ToString());
                sweepTimeLimitDependencies.Add("OffsetMeasBwDepInfo_BTS");
                sweepTimeLimitDependencies.Add("OffsetFreqDefineArrayDepInfo");
                sweepTimeLimitDependencies.Add("OffsetRbwFilterTypeDepInfo_BTS" + i.ToString());
                // The gate delay goes only into the sweep-time copy.
                List<string> sweepTimeLimitDependenciesWithGateDelay = new List<string>(sweepTimeLimitDependencies);
                sweepTimeLimitDependenciesWithGateDelay.Add(typeof(CompensatedGateDelayDepInfo).Name);
                
                // Outer BTS offset i reads the member arrays for RBW, frequencies, measurement BW
                // and VBW, and uses freq-define slot 0.
                DependencyResolver.Add(new LteAdvSemOffsetSweepTimeDepInfo(
                            DataDictionary.SafeGet<ITimeParameterArray>("OffsetSweepTimeLimitBTS")[i],
                            DataDictionary.SafeGet<IEnumParameterArray>("OffsetLOModeArrayBTS")[i],  
                            _SweepTypeRule,
                            m_OffsetResolutionBWArrayBTS[i],
                            m_ChanSpan[0],  null, m_ChanResBW[0],
                            CenterFrequencyDataObject,
                            m_OffsetStartFrequencyArrayBTS[i],
                            m_OffsetStopFrequencyArrayBTS[i],
                            m_OffsetMeasBWArrayBTS[i],
                            m_OffsetFreqDefineArray[0],
                            m_OffsetRbwFilterTypeBTS[i],
                            m_OffsetVideoBWArrayBTS[i],
                            m_sweepPointsBts[i + 1],
                            m_OffsetDetector,
                            DataDictionary.SafeGet<IBooleanParameter>("GateState"),
                            DataDictionary.SafeGet<ITimeParameter>("CompensatedGateDelay"),
                            DataDictionary.SafeGet<IEnumParameter>("GateControl"),
                            _sweepTimeRule,
                            DataDictionary,
                            sweepTimeLimitDependenciesWithGateDelay.ToArray(),
                            sweepTimeLimitDepInfoName ));

                // The FFT copy starts from the list without the gate delay and adds the gate
                // length.
                List<string> fftTimeLimitDependenciesWithGateLength = new List<string>(sweepTimeLimitDependencies);
                fftTimeLimitDependenciesWithGateLength.Add(typeof(CompensatedGateLengthDepInfo).Name);

                // Mirrors the sweep info, with the FFT time-limit, estimated-time and LO-mode
                // arrays.
                DependencyResolver.Add(new LteAdvSemOffsetFftTimeDepInfo(
                            DataDictionary.SafeGet<ITimeParameterArray>("OffsetFftTimeLimitBTS")[i],
                            DataDictionary.SafeGet<ITimeParameterArray>("OffsetEstimatedFftTimeBTS")[i],
                            DataDictionary.SafeGet<IEnumParameterArray>("OffsetLOModeFftArrayBTS")[i],  
                            _SweepTypeRule,
                            m_OffsetResolutionBWArrayBTS[i],
                            m_ChanSpan[0],  null, m_ChanResBW[0],
                            CenterFrequencyDataObject,
                            m_OffsetStartFrequencyArrayBTS[i],
                            m_OffsetStopFrequencyArrayBTS[i],
                            m_OffsetMeasBWArrayBTS[i],
                            m_OffsetFreqDefineArray[0],
                            m_OffsetRbwFilterTypeBTS[i],
                            m_OffsetVideoBWArrayBTS[i],
                            m_sweepPointsBts[i + 1],
                            m_OffsetDetector,
                            DataDictionary.SafeGet<IBooleanParameter>("GateState"),
                            DataDictionary.SafeGet<ITimeParameter>("CompensatedGateLength"),
                            DataDictionary.SafeGet<IEnumParameter>("GateControl"),
                            _sweepTimeRule,
                            DataDictionary,
                            fftTimeLimitDependenciesWithGateLength.ToArray(),
                            fftTimeLimitDepInfoName ));
            }
        }

        /// <summary>
        /// Override abstract method that add LteAdv DepInfo
        /// </summary>
        protected override void AddOffsetBtsSweepTimeRootDependencyInfo(int i, string sweepTimeDepInfoName, string sweepTimeLimitDepInfoName, string fftTimeLimitDepInfoName,
															string rbwDepInfoName, string vbwDepInfoName,
															string sweepPointsDepInfoName,string sweepTimeAutoDepInfoName, bool isInner)
        {
            // The prefix turns every array and dependency name into its Inner form. For example,
            // an inner offset 2 reads InnerOffsetSweepTimeBTS[2] and waits on
            // InnerSweepTypeDepInfo_BtsOffset2; an outer one reads OffsetSweepTimeBTS[2] and
            // SweepTypeDepInfo_BtsOffset2.
            string inner = "";
            // Inner offsets take the Inner prefix on every name.
            if (isInner)
                inner = "Inner";

			// The root waits on the auto, limit and FFT-limit infos passed in, plus this offset's
			// sweep-type info.
			string[] sweepTimeDependencies = new string[]{
                sweepTimeAutoDepInfoName,
				sweepTimeLimitDepInfoName,
				fftTimeLimitDepInfoName,
				inner + "SweepTypeDepInfo_BtsOffset" + i.ToString(),
			};

			  
            // Writes the offset's sweep time from its auto flag, both limits and the sweep type
            // with its auto flag.
            DependencyResolver.Add(new SemSweepTimeDepInfo(DataDictionary.SafeGet<ITimeParameterArray>(inner + "OffsetSweepTimeBTS")[i], 
											DataDictionary.SafeGet<IBooleanParameterArray>(inner + "OffsetSweepTimeAutoBTS")[i],
											DataDictionary.SafeGet<ITimeParameterArray>(inner + "OffsetSweepTimeLimitBTS")[i],
											DataDictionary.SafeGet<ITimeParameterArray>(inner + "OffsetFftTimeLimitBTS")[i],
											DataDictionary.SafeGet<IEnumParameterArray>(inner + "OffsetSweepTypeBTS")[i],
											DataDictionary.SafeGet<IBooleanParameterArray>(inner + "OffsetSweepTypeAutoBTS")[i],
											_SweepTypeRule, sweepTimeDependencies,
											sweepTimeDepInfoName, _loCanSweep ) );
		}

        /// <summary>
        /// Override abstract method that add LteAdv DepInfo
        /// </summary>
        protected override void AddOffsetMsSweepTimeLimitDependencyInfo(int i, string sweepTimeLimitDepInfoName, string fftTimeLimitDepInfoName,
																string rbwDepInfoName, string vbwDepInfoName,
																string sweepPointsDepInfoName,string sweepTimeAutoDepInfoName, bool isInner)
        {
            // Same shared dependency list as the BTS version, with the MS reference-channel names.
            string[] dependencies = new string[]{
                rbwDepInfoName, "AcquisitionSpanDepInfo_MsRefCh", "RbwDepInfo_MsRefCh", vbwDepInfoName, sweepPointsDepInfoName, 
				"OffsetDetectorDepInfo", "SweepTypeRuleDepInfo",
				typeof(GateStateDepInfo).Name, typeof(GateControlDepInfo).Name, typeof(MicrowavePathControlDepInfo).Name,
                "CarrierRefFreq", "ComponentCarrierFreqOffsetArray", "NumComponentCarriers", "CarrierAllocation", "AllocationBreakPoint", "CarrierIndex", "MeasureCarrier",
                "SemIntegBwDepInfo0", "SemIntegBwDepInfo1", "SemIntegBwDepInfo2", "SemIntegBwDepInfo3", "SemIntegBwDepInfo4", "NonContiguousMeasRegionDepInfo"
            };
 
            // Inner MS offsets read the Inner*MS arrays and m_sweepPointsInnerMs[i]; slot 1 of the
            // freq-define array is the MS entry.
            if (isInner)
            {
                List<string> innerSweepTimeLimitDependencies = new List<string>();
                innerSweepTimeLimitDependencies.AddRange(dependencies);
                innerSweepTimeLimitDependencies.Add("InnerOffsetStartFreqDepInfo_MS" + i.ToString());
                innerSweepTimeLimitDependencies.Add("InnerOffsetStopFrequencyDepInfo_MS" + i.ToString());
                innerSweepTimeLimitDependencies.Add("InnerOffsetMeasBwDepInfo_MS");
                innerSweepTimeLimitDependencies.Add("InnerOffsetFreqDefineArrayDepInfo");
                innerSweepTimeLimitDependencies.Add("InnerOffsetRbwFilterTypeDepInfo_MS" + i.ToString());
                List<string> innerSweepTimeLimitDependenciesWithGateDelay = new List<string>(innerSweepTimeLimitDependencies);
                innerSweepTimeLimitDependenciesWithGateDelay.Add(typeof(CompensatedGateDelayDepInfo).Name);
                
                // Registered under the sweep-time limit name that the caller passes in.
                DependencyResolver.Add(new LteAdvSemInnerOffsetSweepTimeDepInfo(
                            DataDictionary.SafeGet<ITimeParameterArray>("InnerOffsetSweepTimeLimitMS")[i],
                            DataDictionary.SafeGet<IEnumParameterArray>("InnerOffsetLOModeArrayMS")[i],  
                            _SweepTypeRule,
                            DataDictionary.SafeGet<IFrequencyParameterArray>("InnerOffsetResolutionBWMS")[i],
                            m_ChanSpan[1],  null, m_ChanResBW[1],
                            CenterFrequencyDataObject,
                            DataDictionary.SafeGet<IFrequencyParameterArray>("InnerOffsetStartFrequencyMS")[i],
                            DataDictionary.SafeGet<IFrequencyParameterArray>("InnerOffsetStopFrequencyMS")[i],
                            DataDictionary.SafeGet<IIntParameterArray>("InnerOffsetMeasBWMS")[i],
                            DataDictionary.SafeGet<IEnumParameterArray>("InnerOffsetFreqDefineArray")[1],
                            DataDictionary.SafeGet<IEnumParameterArray>("InnerOffsetResolutionBWFilterTypeMS")[i],
                            DataDictionary.SafeGet<IFrequencyParameterArray>("InnerOffsetVideoBWMS")[i],
                            m_sweepPointsInnerMs[i],
                            m_OffsetDetector,
                            DataDictionary.SafeGet<IBooleanParameter>("GateState"),
                            DataDictionary.SafeGet<ITimeParameter>("CompensatedGateDelay"),
                            DataDictionary.SafeGet<IEnumParameter>("GateControl"),
                            _sweepTimeRule,
                            DataDictionary,
                            innerSweepTimeLimitDependenciesWithGateDelay.ToArray(),
                            sweepTimeLimitDepInfoName ));

                // Copy of the inner list taken before the extra entry was added.
                List<string> innerFftTimeLimitDependenciesWithGateLength = new List<string>(innerSweepTimeLimitDependencies);
                innerFftTimeLimitDependenciesWithGateLength.Add(typeof(CompensatedGateDelayDepInfo).Name);

                // Inner MS FFT-time limit, with the estimated-time and FFT LO-mode arrays.
                DependencyResolver.Add(new LteAdvSemInnerOffsetFftTimeDepInfo(
                            DataDictionary.SafeGet<ITimeParameterArray>("InnerOffsetFftTimeLimitMS")[i],
                            DataDictionary.SafeGet<ITimeParameterArray>("InnerOffsetEstimatedFftTimeMS")[i],
                            DataDictionary.SafeGet<IEnumParameterArray>("InnerOffsetLOModeFftArrayMS")[i],  
                            _SweepTypeRule,
                            DataDictionary.SafeGet<IFrequencyParameterArray>("InnerOffsetResolutionBWMS")[i],
                            m_ChanSpan[1],  null, m_ChanResBW[1],
                            CenterFrequencyDataObject,
                            DataDictionary.SafeGet<IFrequencyParameterArray>("InnerOffsetStartFrequencyMS")[i],
                            DataDictionary.SafeGet<IFrequencyParameterArray>("InnerOffsetStopFrequencyMS")[i],
                            DataDictionary.SafeGet<IIntParameterArray>("InnerOffsetMeasBWMS")[i],
                            DataDictionary.SafeGet<IEnumParameterArray>("InnerOffsetFreqDefineArray")[1],
                            DataDictionary.SafeGet<IEnumParameterArray>("InnerOffsetResolutionBWFilterTypeMS")[i],
                            DataDictionary.SafeGet<IFrequencyParameterArray>("InnerOffsetVideoBWMS")[i],
                            m_sweepPointsInnerMs[i],
                            m_OffsetDetector,
                            DataDictionary.SafeGet<IBooleanParameter>("GateState"),
                            DataDictionary.SafeGet<ITimeParameter>("CompensatedGateLength"),
                            DataDictionary.SafeGet<IEnumParameter>("GateControl"),
                            _sweepTimeRule,
                            DataDictionary,
                            innerFftTimeLimitDependenciesWithGateLength.ToArray(),
                            fftTimeLimitDepInfoName ));
            }
            else
            {
                // In this branch both the sweep and the FFT infos take m_sweepPointsMs[i + 1] and
                // append the gate delay to their lists.
                List<string> sweepTimeLimitDependencies = new List<string>(dependencies);
                // Add the per-offset start and stop infos and the shared MS measurement-BW,
                // freq-define and filter infos.
                sweepTimeLimitDependencies.Add("OffsetStartFreqDepInfo_MS" + i.ToString());
                sweepTimeLimitDependencies.Add("OffsetStopFrequencyDepInfo_MS" + i.ToString());
                sweepTimeLimitDependencies.Add("OffsetMeasBwDepInfo_MS");
                sweepTimeLimitDependencies.Add("OffsetFreqDefineArrayDepInfo");
                sweepTimeLimitDependencies.Add("OffsetRbwFilterTypeDepInfo_MS" + i.ToString());
                List<string> sweepTimeLimitDependenciesWithGateDelay = new List<string>(sweepTimeLimitDependencies);
                sweepTimeLimitDependenciesWithGateDelay.Add(typeof(CompensatedGateDelayDepInfo).Name);
                
                // Outer MS arrays are read from the dictionary by name here, where the BTS version
                // uses member arrays.
                DependencyResolver.Add(new LteAdvSemOffsetSweepTimeDepInfo(
                            DataDictionary.SafeGet<ITimeParameterArray>("OffsetSweepTimeLimitMS")[i],
                            DataDictionary.SafeGet<IEnumParameterArray>("OffsetLOModeArrayMS")[i],  
                            _SweepTypeRule,
                            DataDictionary.SafeGet<IFrequencyParameterArray>("OffsetResolutionBWMS")[i],
                            m_ChanSpan[1],  null, m_ChanResBW[1],
                            CenterFrequencyDataObject,
                            DataDictionary.SafeGet<IFrequencyParameterArray>("OffsetStartFrequencyMS")[i],
                            DataDictionary.SafeGet<IFrequencyParameterArray>("OffsetStopFrequencyMS")[i],
                            DataDictionary.SafeGet<IIntParameterArray>("OffsetMeasBWMS")[i],
                            DataDictionary.SafeGet<IEnumParameterArray>("OffsetFreqDefineArray")[1],
                            DataDictionary.SafeGet<IEnumParameterArray>("OffsetResolutionBWFilterTypeMS")[i],
                            DataDictionary.SafeGet<IFrequencyParameterArray>("OffsetVideoBWMS")[i],
                            m_sweepPointsMs[i + 1],
                            m_OffsetDetector,
                            DataDictionary.SafeGet<IBooleanParameter>("GateState"),
                            DataDictionary.SafeGet<ITimeParameter>("CompensatedGateDelay"),
                            DataDictionary.SafeGet<IEnumParameter>("GateControl"),
                            _sweepTimeRule,
                            DataDictionary,
                            sweepTimeLimitDependenciesWithGateDelay.ToArray(),
                            sweepTimeLimitDepInfoName ));

                // Start from the list without the entry added for the sweep-time copy.
                List<string> fftTimeLimitDependenciesWithGateLength = new List<string>(sweepTimeLimitDependencies);
                fftTimeLimitDependenciesWithGateLength.Add(typeof(CompensatedGateDelayDepInfo).Name);

                // Outer MS FFT-time limit, registered under the caller's FFT name.
                DependencyResolver.Add(new LteAdvSemOffsetFftTimeDepInfo(
                            DataDictionary.SafeGet<ITimeParameterArray>("OffsetFftTimeLimitMS")[i],
                            DataDictionary.SafeGet<ITimeParameterArray>("OffsetEstimatedFftTimeMS")[i],
                            DataDictionary.SafeGet<IEnumParameterArray>("OffsetLOModeFftArrayMS")[i],  
                            _SweepTypeRule,
                            DataDictionary.SafeGet<IFrequencyParameterArray>("OffsetResolutionBWMS")[i],
                            m_ChanSpan[1],  null, m_ChanResBW[1],
                            CenterFrequencyDataObject,
                            DataDictionary.SafeGet<IFrequencyParameterArray>("OffsetStartFrequencyMS")[i],
                            DataDictionary.SafeGet<IFrequencyParameterArray>("OffsetStopFrequencyMS")[i],
                            DataDictionary.SafeGet<IIntParameterArray>("OffsetMeasBWMS")[i],
                            DataDictionary.SafeGet<IEnumParameterArray>("OffsetFreqDefineArray")[1],
                            DataDictionary.SafeGet<IEnumParameterArray>("OffsetResolutionBWFilterTypeMS")[i],
                            DataDictionary.SafeGet<IFrequencyParameterArray>("OffsetVideoBWMS")[i],
                            m_sweepPointsMs[i + 1],
                            m_OffsetDetector,
                            DataDictionary.SafeGet<IBooleanParameter>("GateState"),
                            DataDictionary.SafeGet<ITimeParameter>("CompensatedGateLength"),
                            DataDictionary.SafeGet<IEnumParameter>("GateControl"),
                            _sweepTimeRule,
                            DataDictionary,
                            fftTimeLimitDependenciesWithGateLength.ToArray(),
                            fftTimeLimitDepInfoName ));
            }
        }

        /// <summary>
        /// Override abstract method that add LteAdv DepInfo
        /// </summary>
        protected override void AddOffsetMsSweepTimeRootDependencyInfo(int i, string sweepTimeDepInfoName, string sweepTimeLimitDepInfoName, string fftTimeLimitDepInfoName,
															string rbwDepInfoName, string vbwDepInfoName,
															string sweepPointsDepInfoName,string sweepTimeAutoDepInfoName, bool isInner)
        {
			// Two explicit branches, with the same effect as the prefix string in the BTS version:
			// the inner branch reads Inner*MS arrays and waits on InnerSweepTypeDepInfo_MsOffset
			// plus the offset number.
			if(isInner)
			{
				
				// The prefix is used to build both the array names and the dependency name.
				string inner = "Inner";


				// Auto, limit, FFT-limit and sweep-type dependencies for this inner offset.
				string[] sweepTimeDependencies = new string[]{
					sweepTimeAutoDepInfoName,
					sweepTimeLimitDepInfoName,
					fftTimeLimitDepInfoName,
					inner + "SweepTypeDepInfo_MsOffset" + i.ToString(),
				};

				  
				// Writes the inner MS offset's sweep time from its auto flag, limits and sweep
				// type.
				DependencyResolver.Add(new SemSweepTimeDepInfo(DataDictionary.SafeGet<ITimeParameterArray>(inner + "OffsetSweepTimeMS")[i], 
												DataDictionary.SafeGet<IBooleanParameterArray>(inner + "OffsetSweepTimeAutoMS")[i],
												DataDictionary.SafeGet<ITimeParameterArray>(inner + "OffsetSweepTimeLimitMS")[i],
												DataDictionary.SafeGet<ITimeParameterArray>(inner + "OffsetFftTimeLimitMS")[i],
												DataDictionary.SafeGet<IEnumParameterArray>(inner + "OffsetSweepTypeMS")[i],
												DataDictionary.SafeGet<IBooleanParameterArray>(inner + "OffsetSweepTypeAutoMS")[i],
												_SweepTypeRule, sweepTimeDependencies,
												sweepTimeDepInfoName, _loCanSweep ) );
			}
			else
			{
                //Figure out which text dependencies are involved
                string[] sweepTimeDependencies = new string[]{
                    sweepTimeAutoDepInfoName,
                    sweepTimeLimitDepInfoName,
                    fftTimeLimitDepInfoName,
                    "SweepTypeDepInfo_MsOffset" + i.ToString(),
                };

                // Outer MS offset i: the same root info on the unprefixed arrays.
                DependencyResolver.Add(new SemSweepTimeDepInfo(DataDictionary.SafeGet<ITimeParameterArray>("OffsetSweepTimeMS")[i], 
												DataDictionary.SafeGet<IBooleanParameterArray>("OffsetSweepTimeAutoMS")[i],
												DataDictionary.SafeGet<ITimeParameterArray>("OffsetSweepTimeLimitMS")[i],
												DataDictionary.SafeGet<ITimeParameterArray>("OffsetFftTimeLimitMS")[i],
												DataDictionary.SafeGet<IEnumParameterArray>("OffsetSweepTypeMS")[i],
												DataDictionary.SafeGet<IBooleanParameterArray>("OffsetSweepTypeAutoMS")[i],
												_SweepTypeRule, sweepTimeDependencies,
												sweepTimeDepInfoName, _loCanSweep ) );
			}
		}

        protected override List<string> CreateGeneralAbortAndRestartInfoSuperiors()
        {
            // Changes to any name in this list abort and restart the measurement. The entries
            // added here cover the band, reference type and carrier index, the two instigation
            // infos from AddDependencyInfos and each carrier's integration-BW info.
            List<string> sup = base.CreateGeneralAbortAndRestartInfoSuperiors();
			// Band settings are added first.
			sup.Add("OperatingBand");
			sup.Add("OBStartFreq");
			sup.Add("OBStopFreq");
			sup.Add("BandCategory");
			sup.Add("PowerReferenceType");
			sup.Add("CarrierIndex");
			sup.Add("NonContiguousMeasRegionDepInfo");
			sup.Add("MeasAllRefCarriersDepInfo");
			// The suffixes 0 up to NumberOfContigCarriers - 1 match the SemIntegBwDepInfo names
			// registered in AddReferenceChannelDependencyInfo.
			for (int i = 0; i < NumberOfContigCarriers; i++)
			{
				string suff = i.ToString();
				// Each name is the base string plus the carrier number.
				sup.Add("SemIntegBwDepInfo" + suff);
			}

			// Adds the instigators that pair with the restart infos from
			// AddModeSetupParamRestartDepInfos.
			LteAdvUtils.AddModeSetupParamRestartInstigators(sup);
            
            // Return the base list with the LteAdv additions.
            return sup;
        }

        /// <summary>
        /// Overrides the method in base class to provide SEM specific CenterFrequencyDataObject
        /// </summary>
        protected override IFrequencyParameter CenterFrequencyDataObject
        {
            get
            {
                // Returns the aliased Center Frequency object registered in CreateStateFactories;
                // it is null-safe only after that alias exists.
                return DataDictionary.SafeGet<IFrequencyParameter>("LteAdvRFBWCenterFrequency");
            }
        }
        /// <summary>
        /// Overrides the method in base class to provide SEM specific ChannelSpanValue
        /// </summary>
        protected override double ChannelSpanValue
        {
            get
            {
                // The channel span is the RF bandwidth that spans all configured carriers.
                return LteAdvEntireCarrierInfo.RFBW;
            }
        }

        #endregion //Protected Methods

        #region MAC Parameters

        /// <summary>
        /// Used by KAL
        /// Channel / Reference Carrier related parameters for Measurement Control
        /// </summary>
        protected override void SetMacChannelParameters()
        {
            // The device enum is used as the array slot, 0 for BTS and 1 for MS, for every
            // per-device parameter below.
            int deviceIndex = (int)m_Device.Value;

            // The lists are reused between runs: created once, then cleared, so carriers from an
            // earlier setup do not pile up.
            if (m_MacMeas.RefCarriers == null)
            {
                // Initial capacity of four; the list still grows past that if needed.
                m_MacMeas.RefCarriers = new List<RefCarrier>(4);
            }
            else
            {
                // Empty the list kept from the previous run.
                m_MacMeas.RefCarriers.Clear();
            }

            // Result copy pairのList初期化
            if (m_MacMeas.ResultCopyPair == null)
            {
                // Copy pairs are added only by the LandRCarriers paths, when the lower and upper
                // reference carrier are the same one.
                m_MacMeas.ResultCopyPair = new List<KeyValuePair<int, int>>();
            }
            else
            {
                // Empty the copy pairs from the previous run.
                m_MacMeas.ResultCopyPair.Clear();
            }

            // The number of subblocks selects between single-block and per-subblock reference
            // carriers below. The paths that build per-subblock carriers throw for more than two.
            int maxNumOfSubblock = SemUtilities.MaxNumOfSubblockMc(DataDictionary);

            // The filter type and its noise-bandwidth ratio are worked out once and passed to
            // every reference carrier built below.
            FilterType measMacFilterType = FilterType.Gaussian;
            // Starting value; each supported filter case replaces it with the ratio for the
            // current RBW.
            double noiseBwRatio = 1.0;
            // Only Gaussian and Flattop are supported; any other value asserts in debug builds and
            // throws.
            switch(m_ChanRbwFilterType[deviceIndex].Value)
            {
                case MAC.Sem.FilterType.Gaussian:
                    measMacFilterType = FilterType.Gaussian;
                    // The noise-bandwidth ratio depends on both the filter type and the current
                    // channel RBW.
                    noiseBwRatio = GetNbwRatio(MAC.Sem.FilterType.Gaussian, m_ChanResBW[deviceIndex].Value);
                    break;
                case MAC.Sem.FilterType.Flattop:
                    measMacFilterType = FilterType.Flattop;
                    noiseBwRatio = GetNbwRatio(MAC.Sem.FilterType.Flattop, m_ChanResBW[deviceIndex].Value);
                    break;
                // An unsupported filter type stops the setup with an exception.
                default:
                    AssertUtil.DebugAssert("LteAdvSem.SetMacChannelParameters", false, "Unknown FilterType", "Unknown FilterType: " + m_ChanRbwFilterType[deviceIndex].Value);
                    // Thrown after the debug assert, so release builds also stop here.
                    throw new InvalidOperationException("LteAdvSem.SetMacChannelParameters detected unknown FilterType: " + m_ChanRbwFilterType[deviceIndex].Value);
            }

            // Spanは実際にはキャリアの帯域幅が入る
            PowerRefTypeStateFactory.PowerRefType powerReferenceType = (PowerRefTypeStateFactory.PowerRefType)DataDictionary.SafeGet<IEnumParameter>("PowerReferenceType").Value;
            // Each carrier's acquisition span is its channel spacing plus deltaSpan. For example,
            // a 50 MHz channel span over a 40 MHz RF bandwidth gives deltaSpan = 10 MHz, and a 20
            // MHz-spaced carrier is then acquired over 30 MHz.
            double deltaSpan = m_ChanSpan[deviceIndex].Value - LteAdvEntireCarrierInfo.RFBW;    // Spanを解像度帯域幅とキャリア帯域幅の差分に設定する
                                                                                                // NOTE: LteAdvCarrierInfoのChannelSpacing（FREQ_CH_SPACING）にSpanの設定を行うとコンポーネンとキャリア間に空白領域が作成されてしまうため、差分で表現する

            switch (powerReferenceType)
            {
                // One reference carrier for the chosen index, or per-subblock carriers when all
                // reference carriers are measured.
                case PowerRefTypeStateFactory.PowerRefType.CarrierIndex:
                    SetCarrierIndexRefCarrier(maxNumOfSubblock, deviceIndex, measMacFilterType, noiseBwRatio, deltaSpan);
                    break;
                // Fixed reference levels from the PowerReference, PSDReference and PeakReference
                // parameters.
                case PowerRefTypeStateFactory.PowerRefType.Manual:
                    SetManualRefCarrier(deviceIndex, measMacFilterType, noiseBwRatio, deltaSpan);
                    break;
                // One reference carrier over the whole RF bandwidth.
                case PowerRefTypeStateFactory.PowerRefType.RFBandwidth:
                    SetRFBandwidthRefCarrier(deviceIndex, measMacFilterType, noiseBwRatio, deltaSpan);
                    break;
                // Both max-power types share one builder; the type value decides whether subblock
                // 2 uses result slot 1.
                case PowerRefTypeStateFactory.PowerRefType.MaxPwrCarrier:
                case PowerRefTypeStateFactory.PowerRefType.MaxPwrCarrierInSubBlock:
                    SetMaxSubblockRefCarrier(powerReferenceType, maxNumOfSubblock, deviceIndex, measMacFilterType, noiseBwRatio, deltaSpan);
                    break;
                // Separate references for the lowest and highest carriers, with separate handling
                // for inner and outer measurements.
                case PowerRefTypeStateFactory.PowerRefType.LandRCarriers:
                    SetLandRRefCarrier(maxNumOfSubblock, deviceIndex, measMacFilterType, noiseBwRatio, deltaSpan);
                    break;
                // Any other reference type asserts and throws, the same way as the filter switch.
                default:
                    AssertUtil.DebugAssert("LteAdvSem.SetMacChannelParameters", false, "Unknown PowerRefType", "Unknown PowerRefType: " + powerReferenceType);
                    throw new InvalidOperationException("LteAdvSem.SetMacChannelParameters detected unknown PowerRefType: " + powerReferenceType);
            }

            // ギャップ部分の中心周波数
            if (maxNumOfSubblock == 2)
            {
                // With two subblocks, the gap centre is the midpoint between subblock 1's upper
                // edge and subblock 2's lower edge. For example, edges at 1850 MHz and 1870 MHz
                // give 1860 MHz.
                double gapCenterFrequency = (LteAdvEntireCarrierInfo.SubBlockUpperEdge(1) + LteAdvEntireCarrierInfo.SubBlockLowerEdge(2)) * 0.5;
                // The gap centre is passed to the MAC measurement.
                m_MacMeas.GapCenterFrequency = gapCenterFrequency;
                // The cumulative-mask settings come from the device's slot of the inner-offset
                // arrays.
                m_MacMeas.CumulateMaskEnable = this.DataDictionary.SafeGet<IBooleanParameterArray>("InnerCumulateMaskEnable")[deviceIndex].Value;
                // The offset stop frequency moves the cumulative-mask cut-off points into the gap.
                double offsetStopFreq = this.DataDictionary.SafeGet<IFrequencyParameterArray>("InnerCumulateMaskStopFreq")[deviceIndex].Value;
                // The inner freq-define type decides which carrier or subblock edge the cut-off
                // points start from.
                InnerOffsetFreqDefineType offsetFreqDefine = (InnerOffsetFreqDefineType)this.DataDictionary.SafeGet<IEnumParameterArray>("InnerOffsetFreqDefineArray")[deviceIndex].Value;;

                // Both points start at the gap centre. A freq-define value that neither switch
                // handles leaves them there.
                double leftStandardFreq = gapCenterFrequency;
                double rightStandardFreq = gapCenterFrequency;

                // Lower cut-off: the reference point of subblock 1 plus the offset stop frequency.
                // It is taken from the top carrier's centre, the top carrier's upper edge, or the
                // subblock's upper edge, depending on the freq-define type.
                switch (offsetFreqDefine)
                {
                    case InnerOffsetFreqDefineType.AbsoluteFreqToBtsCenter:
                    case InnerOffsetFreqDefineType.AbsoluteFreqToRefCarrier:
                        {
                            // Highest carrier of subblock 1 for the absolute types.
                            var subBlock1HighestCarrierInfo = LteAdvEntireCarrierInfo.GetSubblockHighestCarrierInfo(1);
                            // Absolute types measure from the carrier centre.
                            leftStandardFreq = subBlock1HighestCarrierInfo.CarrierFrequency + offsetStopFreq;
                            break;
                        }
                    case InnerOffsetFreqDefineType.RelativeFreqToCarrierEdge:
                    case InnerOffsetFreqDefineType.RelativeFreqToCarrierCenter:
                        {
                            var carrierInfo = LteAdvEntireCarrierInfo.GetSubblockHighestCarrierInfo(1);
                            // Adding half the channel spacing moves from the carrier centre to its
                            // upper edge.
                            leftStandardFreq = carrierInfo.CarrierFrequency + carrierInfo.ChannelSpacing * 0.5 + offsetStopFreq;
                            break;
                        }
                    case InnerOffsetFreqDefineType.DistanceFromCarrierEdge:
                    case InnerOffsetFreqDefineType.DistanceFromCarrierCenter:
                        {
                            var subBlock1SpanCenterFreq = LteAdvEntireCarrierInfo.SubBlockCenterFreq(1);
                            var subBlock1Bw = LteAdvEntireCarrierInfo.SubBlockBw(1);
                            // Distance types measure from the edge of the whole subblock rather
                            // than a single carrier.
                            leftStandardFreq = subBlock1SpanCenterFreq + subBlock1Bw * 0.5 + offsetStopFreq;
                            break;
                        }
                }

                // Upper cut-off: the same reference points taken from subblock 2's bottom, moving
                // down by the offset stop frequency.
                switch (offsetFreqDefine)
                {
                    case InnerOffsetFreqDefineType.AbsoluteFreqToBtsCenter:
                    case InnerOffsetFreqDefineType.AbsoluteFreqToRefCarrier:
                        {
                            // Lowest carrier of subblock 2 for the absolute types.
                            var subBlock2LowestCarrierInfo = LteAdvEntireCarrierInfo.GetSubblockLowestCarrierInfo(2);
                            var subBlock1HighestCarrierInfo = LteAdvEntireCarrierInfo.GetSubblockHighestCarrierInfo(1);
                            // If subblock 2 has no lowest carrier, the top carrier of subblock 1
                            // is used instead.
                            if (subBlock2LowestCarrierInfo == null)
                                subBlock2LowestCarrierInfo = subBlock1HighestCarrierInfo;
                            // Absolute types step down from the carrier centre.
                            rightStandardFreq = subBlock2LowestCarrierInfo.CarrierFrequency - offsetStopFreq;
                            break;
                        }
                    case InnerOffsetFreqDefineType.RelativeFreqToCarrierEdge:
                    case InnerOffsetFreqDefineType.RelativeFreqToCarrierCenter:
                        {
                            var subBlock2LowestCarrierInfo = LteAdvEntireCarrierInfo.GetSubblockLowestCarrierInfo(2);
                            var subBlock1HighestCarrierInfo = LteAdvEntireCarrierInfo.GetSubblockHighestCarrierInfo(1);
                            if (subBlock2LowestCarrierInfo == null)
                                subBlock2LowestCarrierInfo = subBlock1HighestCarrierInfo;
                            // Subtracting half the channel spacing moves from the carrier centre
                            // to its lower edge.
                            rightStandardFreq = subBlock2LowestCarrierInfo.CarrierFrequency - subBlock2LowestCarrierInfo.ChannelSpacing * 0.5 - offsetStopFreq;
                            break;
                        }
                    case InnerOffsetFreqDefineType.DistanceFromCarrierEdge:
                    case InnerOffsetFreqDefineType.DistanceFromCarrierCenter:
                        {
                            var subBlock2SpanCenterFreq = LteAdvEntireCarrierInfo.SubBlockCenterFreq(2);
                            var subBlock2Bw = LteAdvEntireCarrierInfo.SubBlockBw(2);
                            // Distance types step down from subblock 2's lower edge.
                            rightStandardFreq = subBlock2SpanCenterFreq - subBlock2Bw * 0.5 - offsetStopFreq;
                            break;
                        }
                }

                // Neither cut-off may cross the gap centre. For example, with a centre of 1860
                // MHz, a lower point computed as 1865 MHz is pulled back to 1860 MHz.
                if (leftStandardFreq > gapCenterFrequency)
                    leftStandardFreq = gapCenterFrequency;

                // The upper cut-off is likewise kept at or above the gap centre.
                if (rightStandardFreq < gapCenterFrequency)
                    rightStandardFreq = gapCenterFrequency;

                // Store both cut-off points on the MAC measurement.
                m_MacMeas.CumulateMaskOffFreqLower = leftStandardFreq;
                m_MacMeas.CumulateMaskOffFreqUpper = rightStandardFreq;
            }
        }

        /// <summary>
        /// Reference Carrier：CarrierIndexが設定された場合
        /// </summary>
        /// <param name="maxNumOfSubblock"></param>
        /// <param name="device"></param>
        /// <param name="filterType"></param>
        /// <param name="noiseBwRatio"></param>
        private void SetCarrierIndexRefCarrier(int maxNumOfSubblock, int device, FilterType filterType, double noiseBwRatio, double deltaSpan)
        {
            // With MeasAllRefCarriers on, whole subblocks are acquired and only the chosen carrier
            // feeds the reference. With it off, only the chosen carrier is acquired.
            bool measAll = this.DataDictionary.SafeGet<IBooleanParameter>("MeasAllRefCarriers").Value;

            // Measure All Reference Carrierが有効な場合
           if (measAll)
           {
               // Delegate to the builder that covers all reference carriers.
               SetCarrierIndexRefCarrierMeasAll(maxNumOfSubblock, device, filterType, noiseBwRatio, deltaSpan);
           }
            // Measure All Reference Carrierが無効な場合
           else
           {
               // Single reference carrier built from the chosen carrier alone.
               RefCarrier refCarrier = new RefCarrier();
               // CarrierIndex is 1-based in the parameter and 0-based in the carrier list. For
               // example, a value of 2 selects list entry 1.
               int carrierIndex = this.DataDictionary.SafeGet<IIntParameter>("CarrierIndex").Value - 1;

               // A span ratio of 1 gives this one carrier the whole manual channel sweep time.
               // Result slot 0 receives its power.
               GetSingleRefCarrier(ref refCarrier, carrierIndex, device, filterType, noiseBwRatio, 1, deltaSpan, 0);

                // サブキャリアが無効ならばResult用のPowerReferenceType, PowerReferenceなどをNaNに入れる
                if (!(LteAdvEntireCarrierInfo.LteAdvCarrierInfoList[carrierIndex].MeasureOn))
                {
                    // The carrier parameter and its result slot 0 are kept; only the reference
                    // type becomes Manual and its levels NaN.
                    refCarrier.PowerReferenceType = PowerReferenceTypeEnum.Manual;
                    refCarrier.PwrRef = double.NaN;
                    refCarrier.PsdRef = double.NaN;
                    refCarrier.PeakRef = double.NaN;
                }
                // Exactly one reference carrier is added in this branch.
                m_MacMeas.RefCarriers.Add(refCarrier);
           }
        }

        /// <summary>
        /// Reference Carrier：CarrierIndexが設定された場合かつMeasure All Reference Carrierが有り
        /// </summary>
        /// <param name="maxNumOfSubblock"></param>
        /// <param name="device"></param>
        /// <param name="filterType"></param>
        /// <param name="noiseBwRatio"></param>
        private void SetCarrierIndexRefCarrierMeasAll(int maxNumOfSubblock, int device, FilterType filterType, double noiseBwRatio, double deltaSpan)
        {
            // Only one or two subblocks are supported.
            if (maxNumOfSubblock > 2)
                throw new NotImplementedException("Max Num of Subblock must be two or less");

            // Single block: one reference carrier over the whole RF bandwidth.
            if (maxNumOfSubblock == 1)
            {
                // The reference carrier that covers the whole RF bandwidth.
                RefCarrier refCarrier = new RefCarrier();

                // Fills the geometry, RBW/VBW, sweep settings and LO mode for the whole channel.
                SetRFBWRefCarrier(ref refCarrier, device, filterType, noiseBwRatio);

                // The reference type is reported as CarrierIndex.
                refCarrier.PowerReferenceType = PowerReferenceTypeEnum.CarrierIndex;

                // 選択したCarrierIndex
                int powerRefCarrierIndex = this.DataDictionary.SafeGet<IIntParameter>("CarrierIndex").Value - 1;

                // Every carrier is forced in, and checkRefIndex limits result slot 0 to the chosen
                // carrier. For example, with three measuring carriers and CarrierIndex 2, carrier
                // 1 gets slot 0 and carriers 0 and 2 get -1.
                refCarrier.CarrierParameters = CreateCarrierParameter
                    (
                        LteAdvEntireCarrierInfo.LteAdvCarrierInfoList.Take(LteAdvEntireCarrierInfo.NumberOfCarriers).ToArray(), 
                        deltaSpan,     // キャリアスパンに足しこむdeltaSpan
                        0,
                        true,
                        true,
                        powerRefCarrierIndex
                    );

                // One entry for the single-block case.
                m_MacMeas.RefCarriers.Add(refCarrier);
            }
            else
            {
                // Per-subblock spans; their sum divides the manual sweep time.
                double[] spanArray;
                // totalSpan is the sum of both subblock bandwidths.
                double totalSpan = CreateSpanArray(maxNumOfSubblock, out spanArray);

                // One reference carrier per subblock; subblock numbers start at 1.
                for (int i = 0; i < maxNumOfSubblock; i++)
                {
                    RefCarrier refCarrier = new RefCarrier();

                    int subblockNum = i + 1;
                    // Sets geometry and acquisition settings but no sweep time or LO mode; those
                    // follow below.
                    SetSubblockRefCarrier(ref refCarrier, device, filterType, noiseBwRatio, spanArray, i);

                    ServiceLoModeType loMode;

                    // In auto mode the sweep time is coupled to this subblock's own span and RBW.
                    if (refCarrier.SweepTimeState)
                    {
                        // SelectSweepTime also returns the LO mode.
                        refCarrier.SweepTime = SelectSweepTime(refCarrier, device, out loMode);
                    }
                    else
                    {
                        // In manual mode the channel sweep time is shared in proportion to span.
                        // For example, 10 ms over 40 MHz and 20 MHz subblocks gives 6.67 ms and
                        // 3.33 ms before quantization.
                        double dblSampleTime = (m_ChanSweepTime[device].Value * refCarrier.Span) / totalSpan;
                        // The share is quantized for the carrier's trace length and span.
                        refCarrier.SweepTime = BriroDor.GPSA.Rules.SweepTimeRule.CalcQuantizedSweepTime(dblSampleTime, refCarrier.CalcRefTraceLength, refCarrier.Span);

                        // The LO mode comes from the swept array or the FFT array, depending on
                        // the acquisition technique.
                        string loModeName = (refCarrier.AcqTech == AcquisitionTech.Sweep) ? "ChanLOMode" : "ChanLOModeFft";
                        // The LO-mode arrays are indexed by device.
                        loMode = (ServiceLoModeType)DataDictionary.SafeGet<IEnumParameterArray>(loModeName)[device].Value;
                    }
                    // The service LO mode is converted to the physical enum the MAC layer uses.
                    refCarrier.LoMode = SweepTimeLimitDepInfo.ConvertToPhyEnumsLOMode(loMode);

                    refCarrier.PowerReferenceType = PowerReferenceTypeEnum.CarrierIndex;
                    // 選択したCarrierIndex
                    int powerRefCarrierIndex = this.DataDictionary.SafeGet<IIntParameter>("CarrierIndex").Value - 1;

                    // Only this subblock's carriers, again forced in, with slot 0 reserved for the
                    // chosen carrier.
                    refCarrier.CarrierParameters = CreateCarrierParameter
                        (
                            LteAdvEntireCarrierInfo.GetSubblockCarrierInfos(subblockNum), 
                            deltaSpan,     // キャリアスパンに足しこむdeltaSpan
                            0,
                            true,
                            true,
                            powerRefCarrierIndex
                        );

                    m_MacMeas.RefCarriers.Add(refCarrier);
                }
            }
        }

        /// <summary>
        /// Reference Carrier：Manualが設定された場合
        /// </summary>
        /// <param name="device"></param>
        /// <param name="filterType"></param>
        /// <param name="noiseBwRatio"></param>
        private void SetManualRefCarrier(int device, FilterType filterType, double noiseBwRatio, double deltaSpan)
        {
            // Builds one reference carrier whose levels come straight from the PowerReference,
            // PSDReference and PeakReference parameters.
            RefCarrier refCarrier = new RefCarrier();

            // Measure All Reference Carrierが設定された場合
            if (DataDictionary.SafeGet<IBooleanParameter>("MeasAllRefCarriers").Value)
            {
                // With MeasAllRefCarriers on, the whole RF bandwidth is acquired so that
                // per-carrier powers still exist.
                SetRFBWRefCarrier(ref refCarrier, device, filterType, noiseBwRatio);

                // The type is reported as CarrierIndex in this case, even though the levels are
                // manual.
                refCarrier.PowerReferenceType = PowerReferenceTypeEnum.CarrierIndex;
                // Levels come from the parameters, not from a measured carrier.
                refCarrier.PwrRef = DataDictionary.SafeGet<IAmplitudeParameter>("PowerReference").Value;
                refCarrier.PsdRef = DataDictionary.SafeGet<IAmplitudeParameter>("PSDReference").Value;
                refCarrier.PeakRef = DataDictionary.SafeGet<IAmplitudeParameter>("PeakReference").Value;

                // リザルトキャリアに格納
                refCarrier.CarrierParameters = CreateCarrierParameter
                    (
                        LteAdvEntireCarrierInfo.LteAdvCarrierInfoList.Take(LteAdvEntireCarrierInfo.NumberOfCarriers).ToArray(), 
                        deltaSpan,     // キャリアスパンに足しこむdeltaSpan
                        UnusedManualResultReferenceIndex,
                        true,
                        false,
                        -1
                    );

                // CreateCarrierParameter gives -2 to measuring carriers and -1 to the rest; this
                // loop sets every parameter to -2.
                for (int i = 0; i < refCarrier.CarrierParameters.Count; ++i)
                {
                    // Rewrite this entry's result index.
                    SetRefCarrierIndex(ref refCarrier, i, UnusedManualResultReferenceIndex);
                }
            }
            // 設定されない場合
            else
            {
                // Without MeasAllRefCarriers, one parameter covers the whole channel span around
                // the RF bandwidth centre.
                refCarrier.CenterFrequency = LteAdvEntireCarrierInfo.RFBWCenterFrequency;
                refCarrier.Span = m_ChanSpan[device].Value;
                // The integration bandwidth equals the full span.
                refCarrier.IntegBW = refCarrier.Span;

                refCarrier.PowerReferenceType = PowerReferenceTypeEnum.Manual;
                refCarrier.PwrRef = DataDictionary.SafeGet<IAmplitudeParameter>("PowerReference").Value;
                refCarrier.PsdRef = DataDictionary.SafeGet<IAmplitudeParameter>("PSDReference").Value;
                refCarrier.PeakRef = DataDictionary.SafeGet<IAmplitudeParameter>("PeakReference").Value;

                // リザルトキャリアに格納
                refCarrier.CarrierParameters = new List<RefCarrier.CarrierParameter>();
                // A single carrier parameter at table index 0 that mirrors the reference carrier's
                // geometry.
                refCarrier.CarrierParameters.Add(new RefCarrier.CarrierParameter()
                {
                    CarrierTableIndex = 0,
                    CenterFrequency = refCarrier.CenterFrequency,
                    Span = refCarrier.Span,
                    IntegBW = refCarrier.IntegBW,
                    ResultReferenceIndex = 0        // 0番目のResultを参照
                });
            }
            // Both branches add exactly one reference carrier.
            m_MacMeas.RefCarriers.Add(refCarrier);
        }

        /// <summary>
        /// Reference Carrier：RFBandwidthが設定された場合
        /// </summary>
        /// <param name="device"></param>
        /// <param name="filterType"></param>
        /// <param name="noiseBwRatio"></param>
        private void SetRFBandwidthRefCarrier(int device, FilterType filterType, double noiseBwRatio, double deltaSpan)
        {
            // Builds one reference carrier over the whole RF bandwidth.
            RefCarrier refCarrier = new RefCarrier();

            // Fills geometry, RBW/VBW, sweep settings and LO mode for the whole channel.
            SetRFBWRefCarrier(ref refCarrier, device, filterType, noiseBwRatio);

            // The reference type is reported as RFBandwidth.
            refCarrier.PowerReferenceType = PowerReferenceTypeEnum.RFBandwidth;

            // リザルトキャリアに格納
            refCarrier.CarrierParameters = CreateCarrierParameter
                (
                    LteAdvEntireCarrierInfo.LteAdvCarrierInfoList.Take(LteAdvEntireCarrierInfo.NumberOfCarriers).ToArray(), 
                    deltaSpan,     // キャリアスパンに足しこむdeltaSpan
                    0,
                    DataDictionary.SafeGet<IBooleanParameter>("MeasAllRefCarriers").Value
                );

            // With MeasAllRefCarriers off, only measuring carriers get parameters, each pointing
            // at result slot 0; with it on, every carrier is included.
            m_MacMeas.RefCarriers.Add(refCarrier);
        }

        /// <summary>
        /// Reference Carrier：MaxPwrCarrier / MaxPwrCarrierInSubBlockが設定された場合
        /// </summary>
        /// <param name="maxNumOfSubblock"></param>
        /// <param name="device"></param>
        /// <param name="filterType"></param>
        /// <param name="noiseBwRatio"></param>
        private void SetMaxSubblockRefCarrier(PowerRefTypeStateFactory.PowerRefType powerReferenceType, int maxNumOfSubblock, int device, FilterType filterType, double noiseBwRatio, double deltaSpan)
        {
            // Only one or two subblocks are supported.
            if (maxNumOfSubblock > 2)
                throw new NotImplementedException("Max Num of Subblock must be two or less");

            // Single block: one RF-bandwidth reference whose carriers all point at result slot 0.
            if (maxNumOfSubblock == 1)
            {
                RefCarrier refCarrier = new RefCarrier();

                // Fills geometry, RBW/VBW, sweep settings and LO mode for the whole channel.
                SetRFBWRefCarrier(ref refCarrier, device, filterType, noiseBwRatio);

                // The reference type is reported as MaxPwrCarrier.
                refCarrier.PowerReferenceType = PowerReferenceTypeEnum.MaxPwrCarrier;

                // リザルトキャリアに格納
                refCarrier.CarrierParameters = CreateCarrierParameter
                    (
                        LteAdvEntireCarrierInfo.LteAdvCarrierInfoList.Take(LteAdvEntireCarrierInfo.NumberOfCarriers).ToArray(), 
                        deltaSpan,     // キャリアスパンに足しこむdeltaSpan
                        0,
                        DataDictionary.SafeGet<IBooleanParameter>("MeasAllRefCarriers").Value
                    );
                // NOTE：Measure All RCがOFFの場合は，有効なキャリアはResultType 0 (Integ)として集計される。
                // 0番目のResultから自身のキャリアをトレースし，TotalPowerを算出する
                // NOTE：Measure All RCをOFFにした際に，deltaSpanの関係で最終的に0会の方を見なくなる可能性があるので注意

                if (refCarrier.CarrierParameters.Count == 0)
                {
                    // 強制的にManualの値に
                    refCarrier.PowerReferenceType = PowerReferenceTypeEnum.Manual;
                    // If no carrier parameter was produced, because no carrier is measuring and
                    // MeasAllRefCarriers is off, a Manual placeholder with NaN levels takes its
                    // place.
                    refCarrier.PwrRef = double.NaN;
                    refCarrier.PsdRef = double.NaN;
                    refCarrier.PeakRef = double.NaN;

                    // リザルトキャリアに格納
                    refCarrier.CarrierParameters = new List<RefCarrier.CarrierParameter>();
                    // The placeholder covers the whole reference carrier and points at result slot
                    // 0.
                    refCarrier.CarrierParameters.Add(new RefCarrier.CarrierParameter()
                    {
                        CarrierTableIndex = 0,
                        CenterFrequency = refCarrier.CenterFrequency,
                        Span = refCarrier.Span,
                        IntegBW = refCarrier.IntegBW,
                        ResultReferenceIndex = 0        // 0番目のResultを参照
                    });
                }

                // One entry for the single-block case.
                m_MacMeas.RefCarriers.Add(refCarrier);
            }
            else
            {
                // These two flags tell whether every carrier in subblock 1 or in subblock 2 is
                // switched off.
                bool disableLowerSB = LteAdvEntireCarrierInfo.CheckSubblockAllCarriersDisable(1);
                // The same check for subblock 2.
                bool disbaleUpperSB = LteAdvEntireCarrierInfo.CheckSubblockAllCarriersDisable(2);

                double[] spanArray;
                // Subblock spans for sharing out the manual sweep time.
                double totalSpan = CreateSpanArray(maxNumOfSubblock, out spanArray);

                for (int i = 0; i < maxNumOfSubblock; i++)
                {
                    RefCarrier refCarrier = new RefCarrier();

                    int subblockNum = i + 1;
                    // Geometry for subblock i + 1; the sweep time is set just below.
                    SetSubblockRefCarrier(ref refCarrier, device, filterType, noiseBwRatio, spanArray, i);

                    // The LO mode is read first; in auto mode SelectSweepTime replaces it.
                    string loModeName = (refCarrier.AcqTech == AcquisitionTech.Sweep) ? "ChanLOMode" : "ChanLOModeFft";
                    // Starting LO mode for this subblock.
                    ServiceLoModeType loMode = (ServiceLoModeType)DataDictionary.SafeGet<IEnumParameterArray>(loModeName)[device].Value;

                    // When exactly one subblock is fully off, the remaining one receives the whole
                    // channel sweep time instead of a share.
                    if (disableLowerSB != disbaleUpperSB)
                    {
                        // Whole channel sweep time for the active subblock.
                        refCarrier.SweepTime = m_ChanSweepTime[device].Value;
                    }
                    else if (refCarrier.SweepTimeState)
                    {
                        // Auto mode: sweep time coupled to this subblock.
                        refCarrier.SweepTime = SelectSweepTime(refCarrier, device, out loMode);
                    }
                    else
                    {
                        // Manual mode: the channel sweep time is shared in proportion to span, as
                        // in the carrier-index builder.
                        double dblSampleTime = (m_ChanSweepTime[device].Value * refCarrier.Span) / totalSpan;
                        refCarrier.SweepTime = BriroDor.GPSA.Rules.SweepTimeRule.CalcQuantizedSweepTime(dblSampleTime, refCarrier.CalcRefTraceLength, refCarrier.Span);
                    }
                    refCarrier.LoMode = SweepTimeLimitDepInfo.ConvertToPhyEnumsLOMode(loMode);

                    refCarrier.PowerReferenceType = PowerReferenceTypeEnum.MaxPwrCarrier;

                    int resultReferenceIndex = 0;
                    // Only MaxPwrCarrierInSubBlock gives subblock 2 its own result slot.
                    // MaxPwrCarrier sends both subblocks to slot 0.
                    if (powerReferenceType == PowerRefTypeStateFactory.PowerRefType.MaxPwrCarrierInSubBlock && subblockNum == 2)
                    {
                        // Subblock 2 reports into result slot 1.
                        resultReferenceIndex = 1;
                    }

                    // リザルトキャリアに格納
                    refCarrier.CarrierParameters = CreateCarrierParameter
                        (
                            LteAdvEntireCarrierInfo.GetSubblockCarrierInfos(subblockNum), 
                            deltaSpan,     // キャリアスパンに足しこむdeltaSpan
                            resultReferenceIndex,
                            DataDictionary.SafeGet<IBooleanParameter>("MeasAllRefCarriers").Value
                        );
                    // NOTE：Measure All RCがOFFの場合は，有効なキャリアはResultType 0 (Integ)として集計される。
                    // 0番目のResultから自身のキャリアをトレースし，TotalPowerを算出する
                    // NOTE：Measure All RCをOFFにした際に，deltaSpanの関係で最終的に0会の方を見なくなる可能性があるので注意

                    if (refCarrier.CarrierParameters.Count == 0)
                    {
                        // An empty subblock gets a NaN placeholder only for the per-subblock type
                        // or when both subblocks are off. Otherwise the reference carrier is added
                        // with no carrier parameters.
                        if (powerReferenceType == PowerRefTypeStateFactory.PowerRefType.MaxPwrCarrierInSubBlock || (disableLowerSB && disbaleUpperSB))
                        {
                            // 強制的にManualの値に
                            refCarrier.PowerReferenceType = PowerReferenceTypeEnum.Manual;
                            // The placeholder's levels are NaN.
                            refCarrier.PwrRef = double.NaN;
                            refCarrier.PsdRef = double.NaN;
                            refCarrier.PeakRef = double.NaN;

                            // リザルトキャリアに格納
                            refCarrier.CarrierParameters = new List<RefCarrier.CarrierParameter>();
                            // The placeholder keeps this subblock's result slot.
                            refCarrier.CarrierParameters.Add(new RefCarrier.CarrierParameter()
                            {
                                CarrierTableIndex = 0,
                                CenterFrequency = refCarrier.CenterFrequency,
                                Span = refCarrier.Span,
                                IntegBW = refCarrier.IntegBW,
                                ResultReferenceIndex = resultReferenceIndex
                            });
                        }
                    }

                    // One reference carrier per subblock.
                    m_MacMeas.RefCarriers.Add(refCarrier);
                }
            }
        }

        /// <summary>
        /// Reference Carrier：LandRCarriersが設定された場合
        /// </summary>
        /// <param name="maxNumOfSubblock"></param>
        /// <param name="device"></param>
        /// <param name="filterType"></param>
        /// <param name="noiseBwRatio"></param>
        private void SetLandRRefCarrier(int maxNumOfSubblock, int device, FilterType filterType, double noiseBwRatio, double deltaSpan)
        {
            // Only one or two subblocks are supported.
            if (maxNumOfSubblock > 2)
                throw new NotImplementedException("Max Num of Subblock must be two or less");

            // These two parameters receive the lower and upper reference carrier indices used for
            // display. UpdateMetrics leaves them as written for this type.
            var maxCarrierPowerIndexDataObject = DataDictionary.SafeGet<IIntParameter>("MaxCarrierPowerIndex");
            // Upper (subblock 2) counterpart of the index above.
            var maxCarrierPowerIndexSB2DataObject = DataDictionary.SafeGet<IIntParameter>("MaxCarrierPowerIndexSB2");

            // Inner SemとOuter Semで，結果を格納するIndexを切り分ける
            if (SemUtilities.IsInnerMsr(this.DataDictionary))
            {
                // 設定する値のチェック
                double expectedSpan = 0;

                // Inner SEM uses the carriers that face the gap: the top carrier of subblock 1 and
                // the bottom carrier of subblock 2.
                var lowerSubblockTopCarrier = LteAdvEntireCarrierInfo.GetSubblockHighestCarrierInfo(1);
                int lowerSubblockCarrierIndex;

                // When the top carrier exists, its spacing is added to the span used for the
                // ratios below.
                if (lowerSubblockTopCarrier != null)
                {
                    // Index of the gap-facing carrier in subblock 1.
                    lowerSubblockCarrierIndex = lowerSubblockTopCarrier.Index;

                    // expectedSpan sums the spacing of whichever gap-facing carriers exist.
                    expectedSpan += lowerSubblockTopCarrier.ChannelSpacing;
                }
                else
                {
                    // UIの表示用情報を入れておくために上位層のオブジェクトから取得する。ただし，Results Command側から見るべきCarrierIndexは一つ下のCarrier
                    var lowerSubblockLowerCarrier = LteAdvEntireCarrierInfo.GetSubblockHighestCarrierInfo(1);
                    if (lowerSubblockLowerCarrier != null)
                    {
                        lowerSubblockCarrierIndex = lowerSubblockLowerCarrier.Index;
                    }
                    else
                    {
                        // The last fallback is the overall lower carrier index.
                        lowerSubblockCarrierIndex = LteAdvEntireCarrierInfo.LowerCarrierIndex;
                    }
                }

                // Store the lower index for display.
                maxCarrierPowerIndexDataObject.Value = lowerSubblockCarrierIndex;

                // Bottom carrier of subblock 2, on the other side of the gap.
                var upperSubblockBottomCarrier = LteAdvEntireCarrierInfo.GetSubblockLowestCarrierInfo(2);
                int upperSubblockCarrierIndex;

                // When it exists, its spacing is added to the span as well.
                if (upperSubblockBottomCarrier != null)
                {
                    upperSubblockCarrierIndex = upperSubblockBottomCarrier.Index;

                    // The upper carrier's spacing completes expectedSpan.
                    expectedSpan += upperSubblockBottomCarrier.ChannelSpacing;
                }
                else
                {
                    // UIの表示用情報を入れておくために上位層のオブジェクトから取得する。ただし，Results Command側から見るべきCarrierIndexは一つ下のCarrier
                    var upperSubblockUpperCarrier = LteAdvEntireCarrierInfo.GetSubblockLowestCarrierInfo(2);
                    if (upperSubblockUpperCarrier != null)
                    {
                        upperSubblockCarrierIndex = upperSubblockUpperCarrier.Index;
                    }
                    else
                    {
                        // The last fallback is the overall upper carrier index.
                        upperSubblockCarrierIndex = LteAdvEntireCarrierInfo.UpperCarrierIndex;
                    }
                }

                // Store the upper index for display.
                maxCarrierPowerIndexSB2DataObject.Value = upperSubblockCarrierIndex;

                // Measure All Reference Carrierが有効な場合
                if (this.DataDictionary.SafeGet<IBooleanParameter>("MeasAllRefCarriers").Value)
                {
                    // With MeasAllRefCarriers on, whole subblocks are acquired and the two
                    // gap-facing carriers are marked inside them.
                    SetLandRRefCarrierInnerMeasAll(maxNumOfSubblock, device, filterType, noiseBwRatio, deltaSpan, lowerSubblockCarrierIndex, upperSubblockCarrierIndex,
                            lowerSubblockTopCarrier, upperSubblockBottomCarrier);
                }
                else
                {
                    RefCarrier refCarrier;

                    refCarrier = new RefCarrier();

                    // A ratio of 1 is used when the lower carrier is missing, so expectedSpan
                    // never needs to be divided then.
                    double expectedLowerSpanRatio = 1;

                    if (lowerSubblockTopCarrier != null)
                    {
                        // Sweep-time share by spacing. For example, 20 MHz and 10 MHz spacings
                        // give 20/30 = 0.67 for the lower carrier.
                        expectedLowerSpanRatio = lowerSubblockTopCarrier.ChannelSpacing / expectedSpan;
                    }
                    
                    // The lower reference reports into result slot 0.
                    GetSingleRefCarrier(ref refCarrier, lowerSubblockCarrierIndex, device, filterType, noiseBwRatio, expectedLowerSpanRatio, deltaSpan, 0);

                    //subsubblock0が無効なら
                    if (lowerSubblockTopCarrier == null)
                    {
                        // A missing lower carrier still yields an entry, as Manual with NaN
                        // levels.
                        refCarrier.PowerReferenceType = PowerReferenceTypeEnum.Manual;
                        refCarrier.PwrRef = double.NaN;
                        refCarrier.PsdRef = double.NaN;
                        refCarrier.PeakRef = double.NaN;
                    }

                    // Added before the upper carrier is built.
                    m_MacMeas.RefCarriers.Add(refCarrier);

                    // Same ratio rule for the upper carrier.
                    double expectedUpperSpanRatio = 1;

                    if (upperSubblockBottomCarrier != null)
                    {
                        expectedUpperSpanRatio = upperSubblockBottomCarrier.ChannelSpacing / expectedSpan;
                    }

                    // The upper reference reports into result slot 1. GetSingleRefCarrier rewrites
                    // the carrier's fields and replaces its parameter list.
                    GetSingleRefCarrier(ref refCarrier, upperSubblockCarrierIndex, device, filterType, noiseBwRatio, expectedUpperSpanRatio, deltaSpan, 1);

                    //subblock1が無効なら
                    if (upperSubblockBottomCarrier == null)
                    {
                        // A missing upper carrier is likewise Manual with NaN levels.
                        refCarrier.PowerReferenceType = PowerReferenceTypeEnum.Manual;
                        refCarrier.PwrRef = double.NaN;
                        refCarrier.PsdRef = double.NaN;
                        refCarrier.PeakRef = double.NaN;
                    }

                    // Two reference carriers are added on this path.
                    m_MacMeas.RefCarriers.Add(refCarrier);
                }
            }
            else
            {
                // Outer SEM uses the lowest and highest active carriers of the whole allocation.
                int minNumberCC = LteAdvEntireCarrierInfo.LowerActiveCarrierIndex;
                int maxNumberCC = LteAdvEntireCarrierInfo.UpperActiveCarrierIndex;

                // Store both active-carrier indices for display.
                maxCarrierPowerIndexDataObject.Value = minNumberCC;
                maxCarrierPowerIndexSB2DataObject.Value = maxNumberCC;

                // Measure All Reference Carrierが有効な場合
                if (this.DataDictionary.SafeGet<IBooleanParameter>("MeasAllRefCarriers").Value)
                {
                    // Delegate to the outer builder for all reference carriers.
                    SetLandRRefCarrierOuterMeasAll(maxNumOfSubblock, device, filterType, noiseBwRatio, deltaSpan, minNumberCC, maxNumberCC);
                }
                
                // Measure All Reference Carrierが無効な場合
                else
                {
                    // 下と上で同じキャリアを示す場合, 間隔比の処理が落ちてしまうため
                    if (minNumberCC == maxNumberCC)
                    {
                        // Lower and upper are the same carrier, so only one reference carrier is
                        // built, and the spacing ratio would otherwise count that one carrier
                        // twice.
                        RefCarrier refCarrierSingle = new RefCarrier();
                        // NOTE：片方だけ表示したい時、結果が有効なのは0番目
                        m_MacMeas.ResultCopyPair.Add(new KeyValuePair<int, int>((int)OuterOffsetType.Lcarr, (int)OuterOffsetType.Ucarr));
                        // The whole sweep time goes to this carrier, in result slot 0. The copy
                        // pair added above copies that result into the upper slot.
                        GetSingleRefCarrier(ref refCarrierSingle, minNumberCC, device, filterType, noiseBwRatio, 1, deltaSpan, 0);

                        // When every carrier is off, the single reference becomes Manual with NaN
                        // levels.
                        if (LteAdvEntireCarrierInfo.CheckAllCarriersDisable())
                        {
                            // No active carrier can provide a reference, so the levels are NaN.
                            refCarrierSingle.PowerReferenceType = PowerReferenceTypeEnum.Manual;
                            refCarrierSingle.PwrRef = double.NaN;
                            refCarrierSingle.PsdRef = double.NaN;
                            refCarrierSingle.PeakRef = double.NaN;
                        }

                        // コレクションに追加
                        m_MacMeas.RefCarriers.Add(refCarrierSingle);
                    }
                    else
                    {
                        // Two distinct carriers, built one after the other.
                        RefCarrier refCarrier;

                        refCarrier = new RefCarrier();
                        // Spacings act as weights. For example, 20 MHz and 5 MHz give sweep-time
                        // shares of 0.8 and 0.2.
                        double lowerSpanRatio = LteAdvEntireCarrierInfo.LteAdvCarrierInfoList[minNumberCC].ChannelSpacing;
                        double upperSpanRatio = LteAdvEntireCarrierInfo.LteAdvCarrierInfoList[maxNumberCC].ChannelSpacing;
                        // Sum of the two weights.
                        double totalSpan = lowerSpanRatio + upperSpanRatio;
                        // 下側
                        GetSingleRefCarrier(ref refCarrier, minNumberCC, device, filterType, noiseBwRatio, lowerSpanRatio / totalSpan, deltaSpan, 0);
                        m_MacMeas.RefCarriers.Add(refCarrier);

                        // 上側
                        refCarrier = new RefCarrier();
                        // The upper carrier reports into result slot 1.
                        GetSingleRefCarrier(ref refCarrier, maxNumberCC, device, filterType, noiseBwRatio, upperSpanRatio / totalSpan, deltaSpan, 1);
                        m_MacMeas.RefCarriers.Add(refCarrier);
                    }
                }
            }
        }

        /// <summary>
        /// Reference Carrier：Inner SEM、かつ、LandRCarriersが設定された場合
        /// </summary>
        /// <param name="maxNumOfSubblock"></param>
        /// <param name="device"></param>
        /// <param name="filterType"></param>
        /// <param name="noiseBwRatio"></param>
        private void SetLandRRefCarrierInnerMeasAll(int maxNumOfSubblock, int device, FilterType filterType, double noiseBwRatio, double deltaSpan, int lowerCarrierIndex, int upperCarrierIndex,
            LteAdvSingleCarrierInfo lowerCarrierInfo, LteAdvSingleCarrierInfo upperCarrierInfo)
        {
            // Subblock spans for sharing out the manual sweep time.
            double[] spanArray;
            // totalSpan is the sum of the subblock bandwidths.
            double totalSpan = CreateSpanArray(maxNumOfSubblock, out spanArray);

            for (int i = 0; i < maxNumOfSubblock; i++)
            {
                RefCarrier refCarrier = new RefCarrier();

                int subblockNum = i + 1;
                // Geometry for subblock i + 1; the sweep time follows.
                SetSubblockRefCarrier(ref refCarrier, device, filterType, noiseBwRatio, spanArray, i);

                ServiceLoModeType loMode;

                // Sweep time and LO mode are chosen as in the other per-subblock builders.
                if (refCarrier.SweepTimeState)
                {
                    refCarrier.SweepTime = SelectSweepTime(refCarrier, device, out loMode);
                }
                else
                {
                    // Manual mode: the channel sweep time is shared in proportion to span.
                    double dblSampleTime = (m_ChanSweepTime[device].Value * refCarrier.Span) / totalSpan;
                    refCarrier.SweepTime = BriroDor.GPSA.Rules.SweepTimeRule.CalcQuantizedSweepTime(dblSampleTime, refCarrier.CalcRefTraceLength, refCarrier.Span);


                    string loModeName = (refCarrier.AcqTech == AcquisitionTech.Sweep) ? "ChanLOMode" : "ChanLOModeFft";
                    loMode = (ServiceLoModeType)DataDictionary.SafeGet<IEnumParameterArray>(loModeName)[device].Value;
                
                }
                refCarrier.LoMode = SweepTimeLimitDepInfo.ConvertToPhyEnumsLOMode(loMode);

                // The reference type is reported as CarrierIndex.
                refCarrier.PowerReferenceType = PowerReferenceTypeEnum.CarrierIndex;

                // リザルトキャリアに格納
                refCarrier.CarrierParameters = CreateCarrierParameter
                    (
                        LteAdvEntireCarrierInfo.GetSubblockCarrierInfos(subblockNum), 
                        deltaSpan,     // キャリアスパンに足しこむdeltaSpan
                        -1,
                        true,
                        false,
                        -1
                    );
                // Every carrier starts at -1. Only the gap-facing carriers are then pointed at
                // slot 0 (lower) or slot 1 (upper), and only when their carrier info was found.
                for (int carrierIndex = 0; carrierIndex < refCarrier.CarrierParameters.Count; ++carrierIndex)
                {
                    // Match on the carrier-table index, not on the position in the list.
                    if (refCarrier.CarrierParameters[carrierIndex].CarrierTableIndex == lowerCarrierIndex)
                    {
                        // A fallback index with no carrier info is not given a result slot.
                        if (lowerCarrierInfo != null)
                        {
                            SetRefCarrierIndex(ref refCarrier, carrierIndex, 0);
                        }
                        // If both sides resolve to the same carrier, the lower result is copied to
                        // the upper slot.
                        if (lowerCarrierIndex == upperCarrierIndex)
                        {
                            // NOTE：片方だけ表示したい時、結果が有効なのは0番目
                            m_MacMeas.ResultCopyPair.Add(new KeyValuePair<int, int>((int)OuterOffsetType.Lcarr, (int)OuterOffsetType.Ucarr));
                        }
                    }
                    else if (refCarrier.CarrierParameters[carrierIndex].CarrierTableIndex == upperCarrierIndex && upperCarrierInfo != null)
                    {
                        // The upper gap-facing carrier takes result slot 1.
                        SetRefCarrierIndex(ref refCarrier, carrierIndex, 1);
                    }
                }
                // One reference carrier per subblock.
                m_MacMeas.RefCarriers.Add(refCarrier);
            }
        }

        /// <summary>
        /// Reference Carrier：Outer SEM、かつ、LandRCarriersが設定された場合
        /// </summary>
        /// <param name="maxNumOfSubblock"></param>
        /// <param name="device"></param>
        /// <param name="filterType"></param>
        /// <param name="noiseBwRatio"></param>
        private void SetLandRRefCarrierOuterMeasAll(int maxNumOfSubblock, int device, FilterType filterType, double noiseBwRatio, double deltaSpan, int lowerCarrierIndex, int upperCarrierIndex)
        {
            // Single block: one RF-bandwidth reference in which only the lowest and highest active
            // carriers get result slots.
            if (maxNumOfSubblock == 1)
            {
                RefCarrier refCarrier = new RefCarrier();

                // Fills geometry, RBW/VBW, sweep settings and LO mode for the whole channel.
                SetRFBWRefCarrier(ref refCarrier, device, filterType, noiseBwRatio);

                refCarrier.PowerReferenceType = PowerReferenceTypeEnum.CarrierIndex;

                //RefCarrier.CarrierParametersを代入
                refCarrier.CarrierParameters = CreateCarrierParameter
                    (
                        LteAdvEntireCarrierInfo.LteAdvCarrierInfoList.Take(LteAdvEntireCarrierInfo.NumberOfCarriers).ToArray(), 
                        deltaSpan,     // キャリアスパンに足しこむdeltaSpan
                        -1,
                        true,
                        false,
                        -1
                    );

                // When all carriers are off, every parameter keeps -1 and no copy pair is added.
                if (!LteAdvEntireCarrierInfo.CheckAllCarriersDisable())
                {
                    // Scan the parameters for the two reference carriers.
                    for (int carrierIndex = 0; carrierIndex < refCarrier.CarrierParameters.Count; ++carrierIndex)
                    {
                        // The lowest active carrier takes result slot 0.
                        if (refCarrier.CarrierParameters[carrierIndex].CarrierTableIndex == lowerCarrierIndex)
                        {
                            SetRefCarrierIndex(ref refCarrier, carrierIndex, 0);

                            // The same carrier on both sides copies the lower result to the upper
                            // slot.
                            if (lowerCarrierIndex == upperCarrierIndex)
                            {
                                // NOTE：片方だけ表示したい時、結果が有効なのは0番目
                                m_MacMeas.ResultCopyPair.Add(new KeyValuePair<int, int>((int)OuterOffsetType.Lcarr, (int)OuterOffsetType.Ucarr));
                            }
                        }
                        else if (refCarrier.CarrierParameters[carrierIndex].CarrierTableIndex == upperCarrierIndex)
                        {
                            // The highest active carrier takes result slot 1.
                            SetRefCarrierIndex(ref refCarrier, carrierIndex, 1);
                        }
                    }
                }

                m_MacMeas.RefCarriers.Add(refCarrier);
            }
            else
            {
                // Two subblocks: each gets its own reference carrier, and the marking runs per
                // subblock.
                double[] spanArray;
                double totalSpan = CreateSpanArray(maxNumOfSubblock, out spanArray);

                for (int i = 0; i < maxNumOfSubblock; i++)
                {
                    RefCarrier refCarrier = new RefCarrier();

                    int subblockNum = i + 1;
                    SetSubblockRefCarrier(ref refCarrier, device, filterType, noiseBwRatio, spanArray, i);

                    ServiceLoModeType loMode;

                    // Sweep time is chosen as in the other per-subblock builders.
                    if (refCarrier.SweepTimeState)
                    {
                        refCarrier.SweepTime = SelectSweepTime(refCarrier, device, out loMode);
                    }
                    else
                    {
                        double dblSampleTime = (m_ChanSweepTime[device].Value * refCarrier.Span) / totalSpan;
                        refCarrier.SweepTime = BriroDor.GPSA.Rules.SweepTimeRule.CalcQuantizedSweepTime(dblSampleTime, refCarrier.CalcRefTraceLength, refCarrier.Span);
                   
                        string loModeName = (refCarrier.AcqTech == AcquisitionTech.Sweep) ? "ChanLOMode" : "ChanLOModeFft";
                        loMode = (ServiceLoModeType)DataDictionary.SafeGet<IEnumParameterArray>(loModeName)[device].Value;
                    }
                    refCarrier.LoMode = SweepTimeLimitDepInfo.ConvertToPhyEnumsLOMode(loMode);

                    refCarrier.PowerReferenceType = PowerReferenceTypeEnum.CarrierIndex;

                    // リザルトキャリアに格納
                    refCarrier.CarrierParameters = CreateCarrierParameter
                        (
                            LteAdvEntireCarrierInfo.GetSubblockCarrierInfos(subblockNum), 
                            deltaSpan,     // キャリアスパンに足しこむdeltaSpan
                            -1,
                            true,
                            false,
                            -1
                        );
                    // In each subblock, only the carrier that matches the lower or upper index
                    // gets a slot.
                    for (int carrierIndex = 0; carrierIndex < refCarrier.CarrierParameters.Count; ++carrierIndex)
                    {
                        if (refCarrier.CarrierParameters[carrierIndex].CarrierTableIndex == lowerCarrierIndex)
                        {
                            SetRefCarrierIndex(ref refCarrier, carrierIndex, 0);
                            if (lowerCarrierIndex == upperCarrierIndex)
                            {
                                // NOTE：片方だけ表示したい時、結果が有効なのは0番目
                                m_MacMeas.ResultCopyPair.Add(new KeyValuePair<int, int>((int)OuterOffsetType.Lcarr, (int)OuterOffsetType.Ucarr));
                            }
                        }
                        else if (refCarrier.CarrierParameters[carrierIndex].CarrierTableIndex == upperCarrierIndex)
                        {
                            SetRefCarrierIndex(ref refCarrier, carrierIndex, 1);
                        }
                    }
                    // One reference carrier per subblock.
                    m_MacMeas.RefCarriers.Add(refCarrier);
                }
            }
        }

        /// <summary>
        /// Works out the auto sweep time from the reference carrier's own centre, span, RBW, VBW
        /// and trace length, so that a subblock is timed by its own geometry. The LO mode is
        /// returned through the out parameter.
        /// </summary>
        private double SelectSweepTime(RefCarrier refCarrier, int device, out ServiceLoModeType loModeType)
        {
            double calcSweepTime;

            // Swept acquisition uses the swept-time coupling; any other technique uses the
            // FFT-time coupling.
            if (refCarrier.AcqTech == AcquisitionTech.Sweep)
            {
                // The coupled swept time for this carrier's geometry.
                LteAdvSemRefChannelSweepTimeDepInfo.CalculateCoupledSweepTime(_dataDictionary, refCarrier.CenterFrequency, refCarrier.Span,
               refCarrier.ResBW, refCarrier.VideoBW, refCarrier.CalcRefTraceLength, device, this._sweepTimeRule, out calcSweepTime, out loModeType);
            }
            else
            {
                double calcBinWidth;

                // The FFT path also returns a bin width, which is not used here.
                LteAdvSemRefChannelFftTimeDepInfo.CalculateCoupledFftTime(_dataDictionary, refCarrier.CenterFrequency, refCarrier.Span,
                                                                        refCarrier.ResBW, refCarrier.VideoBW, refCarrier.CalcRefTraceLength, 
                                                                        device, out calcSweepTime, out calcBinWidth, out loModeType);
            }

            // Return the coupled time; the LO mode has already been set.
            return calcSweepTime;
        }

        /// <summary>
        /// Sets the result reference index of one carrier parameter in place.
        /// </summary>
        private static void SetRefCarrierIndex(ref RefCarrier refCarrier, int carrierParamIndex, int resultRefIndex = 0)
        {
            // The element is read out, changed and stored back. This keeps the change whether
            // CarrierParameter is a value type or a reference type.
            RefCarrier.CarrierParameter cp = refCarrier.CarrierParameters[carrierParamIndex];
            cp.ResultReferenceIndex = resultRefIndex;
            // Write the changed entry back into the list.
            refCarrier.CarrierParameters[carrierParamIndex] = cp;
        }

        /// <summary>
        /// Fills refCarrier so it describes a single carrier: centre, span (spacing plus deltaSpan)
        /// and that carrier's integration settings. Its parameter list is replaced with that one
        /// carrier. The sweep time is either coupled to the carrier or taken as spanRatio of the
        /// channel sweep time.
        /// </summary>
        private void GetSingleRefCarrier(ref RefCarrier refCarrier, int carrierIndex, int deviceIndex, FilterType filterType, double noiseBwRatio, double spanRatio, double deltaSpan, int resultReferenceIndex)
        {
            // carrierIndex is 0-based into the carrier list.
            var refCarrierPoint = LteAdvEntireCarrierInfo.LteAdvCarrierInfoList[carrierIndex];

            // リファレンスキャリアとキャリアのパラメータ設定
            RefCarrier.CarrierParameter carrierParameter = new RefCarrier.CarrierParameter();
            carrierParameter.CarrierTableIndex = carrierIndex;
            carrierParameter.CenterFrequency = refCarrierPoint.CarrierFrequency;
            // For example, 20 MHz spacing with a 10 MHz deltaSpan gives a 30 MHz span.
            carrierParameter.Span = refCarrierPoint.ChannelSpacing + deltaSpan;
            carrierParameter.IntegBW = refCarrierPoint.SEM_IntegBW;
            carrierParameter.FilterState = refCarrierPoint.SEM_Method;
            // The filter alpha is fixed at 0.22 for every carrier parameter built in this class.
            carrierParameter.FilterAlpha = 0.22;
            carrierParameter.ResultReferenceIndex = resultReferenceIndex;   // 0の場合は0のResultTypeに関連するアイテムを参照する = 複数リファレンスを求めている場合利用できる

            // The reference carrier copies its geometry from the single carrier parameter.
            refCarrier.CenterFrequency = carrierParameter.CenterFrequency;
            refCarrier.Span = carrierParameter.Span;
            refCarrier.IntegBW = carrierParameter.IntegBW;
            refCarrier.ResBW = m_ChanResBW[deviceIndex].Value;
            refCarrier.VideoBW = m_ChanVideoBW[deviceIndex].Value;

            refCarrier.FilterType = filterType;
            refCarrier.NoiseBWRatio = noiseBwRatio;

            // The trace length is computed per carrier, unlike the whole-channel and subblock
            // builders, which compute it from the span.
            refCarrier.CalcRefTraceLength = SemUtilities.CalculateSweepPointsMc(DataDictionary, carrierIndex, deviceIndex);
            refCarrier.AcqTech = SemUtilities.ConvertToAcquisitionTech((SemSweepType)m_ChanSweepType[deviceIndex].Value);
            // The channel's sweep-time auto flag decides between coupled and shared timing.
            refCarrier.SweepTimeState = m_ChanSweepTimeAuto[deviceIndex].Value;

            ServiceLoModeType loModeType;
            // Auto: the carrier index overloads of the coupling helpers compute the time and LO
            // mode for this carrier.
            if (refCarrier.SweepTimeState)
            {
                double calcSweepTime;

                if (refCarrier.AcqTech == AcquisitionTech.Sweep)
                {
                    // Swept coupling for this carrier.
                    LteAdvSemRefChannelSweepTimeDepInfo.CalculateCoupledSweepTime(DataDictionary, carrierIndex, deviceIndex, this._sweepTimeRule, out calcSweepTime, out loModeType);
                }
                else
                {
                    double calcBinWidth;

                    // FFT coupling for this carrier; the bin width is not used.
                    LteAdvSemRefChannelFftTimeDepInfo.CalculateCoupledFftTime(DataDictionary, carrierIndex, deviceIndex, out calcSweepTime, out calcBinWidth, out loModeType);
                }

                refCarrier.SweepTime = calcSweepTime;
            }
            else
            {
                // Manual: a fraction of the channel sweep time. For example, 10 ms with a ratio of
                // 0.8 gives 8 ms before quantization.
                double dblSampleTime = (m_ChanSweepTime[deviceIndex].Value * spanRatio);

                // Quantized for this carrier's trace length and span.
                refCarrier.SweepTime = BriroDor.GPSA.Rules.SweepTimeRule.CalcQuantizedSweepTime(dblSampleTime, refCarrier.CalcRefTraceLength, refCarrier.Span);

                // The LO mode comes from the swept or the FFT array.
                string loModeName = (refCarrier.AcqTech == AcquisitionTech.Sweep) ? "ChanLOMode" : "ChanLOModeFft";
                loModeType = (ServiceLoModeType)DataDictionary.SafeGet<IEnumParameterArray>(loModeName)[deviceIndex].Value;
            }

            // Converted to the physical LO-mode enum for the MAC layer.
            refCarrier.LoMode = SweepTimeLimitDepInfo.ConvertToPhyEnumsLOMode(loModeType);

            // Default reporting type; callers change it to Manual when the carrier is missing or
            // off.
            refCarrier.PowerReferenceType = PowerReferenceTypeEnum.CarrierIndex;

            // Averaging follows the reference averaging type.
            refCarrier.AverageType = ConvertAverageType((SemAverageType)this._refAverageType.Value);

            // CarrierParametersリストにキャリアを格納
            refCarrier.CarrierParameters = new List<RefCarrier.CarrierParameter>();
            // The carrier's parameter list holds only this one entry.
            refCarrier.CarrierParameters.Add(carrierParameter);
        }

        /// <summary>
        /// Fills refCarrier for the whole RF bandwidth: the channel span around the RF bandwidth
        /// centre, with the channel's sweep time taken directly.
        /// </summary>
        private void SetRFBWRefCarrier(ref RefCarrier refCarrier, int device, FilterType filterType, double noiseBwRatio)
        {
            // Centred on the RF bandwidth of all carriers.
            refCarrier.CenterFrequency = LteAdvEntireCarrierInfo.RFBWCenterFrequency;
            // The channel span, not the RF bandwidth, is used as span and integration bandwidth.
            refCarrier.Span = m_ChanSpan[device].Value;
            refCarrier.IntegBW = refCarrier.Span;
            refCarrier.ResBW = m_ChanResBW[device].Value;
            refCarrier.VideoBW = m_ChanVideoBW[device].Value;
            refCarrier.FilterType = filterType;
            refCarrier.NoiseBWRatio = noiseBwRatio;

            // Trace length computed from the span.
            refCarrier.CalcRefTraceLength = SemUtilities.CalculateSweepPoints(DataDictionary, refCarrier.Span, device);
            refCarrier.SweepTimeState = m_ChanSweepTimeAuto[device].Value;
            // The channel sweep time is used unchanged, without any sharing.
            refCarrier.SweepTime = m_ChanSweepTime[device].Value;
            refCarrier.AcqTech = SemUtilities.ConvertToAcquisitionTech((SemSweepType)m_ChanSweepType[device].Value);

            // The acquisition technique is set just above and set again together with the LO mode
            // here.
            SetAcqTechAndLOMode(ref refCarrier, 
                                (SemSweepType)m_ChanSweepType[device].Value, 
                                (ServiceLoModeType)DataDictionary.SafeGet<IEnumParameterArray>("ChanLOMode")[device].Value,
                                (ServiceLoModeType)DataDictionary.SafeGet<IEnumParameterArray>("ChanLOModeFft")[device].Value );

            refCarrier.AverageType = ConvertAverageType((SemAverageType)this._refAverageType.Value);
        }

        /// <summary>
        /// Fills spanArray with each subblock's bandwidth (subblocks numbered from 1) and returns
        /// their sum. For example, 40 MHz and 20 MHz give a total of 60 MHz.
        /// </summary>
        private double CreateSpanArray(int maxNumOfSubblock, out double[] spanArray)
        {
            // One slot per subblock.
            spanArray = new double[maxNumOfSubblock];
            double totalSpan = 0.0;

            for (int j = 0; j < spanArray.Length; ++j)
            {
                // Slot j holds the bandwidth of subblock j + 1.
                spanArray[j] = LteAdvEntireCarrierInfo.SubBlockBw(j + 1);
                totalSpan += spanArray[j];
            }

            // The sum is used as the divisor for manual sweep-time sharing.
            return totalSpan;
        }

        /// <summary>
        /// Fills refCarrier for one subblock: its centre, its span from spanArray and the channel
        /// RBW/VBW. Sweep time and LO mode are not set here; every caller sets them afterwards.
        /// </summary>
        private void SetSubblockRefCarrier(ref RefCarrier refCarrier, int device, FilterType filterType, double noiseBwRatio, double[] spanArray, int loopIndex)
        {
            int subblockNum = loopIndex + 1;
            // The loop index is 0-based and subblock numbers are 1-based.
            refCarrier.CenterFrequency = LteAdvEntireCarrierInfo.SubBlockCenterFreq(subblockNum);
            refCarrier.Span = spanArray[loopIndex];
            refCarrier.IntegBW = refCarrier.Span;
            refCarrier.ResBW = m_ChanResBW[device].Value;
            refCarrier.VideoBW = m_ChanVideoBW[device].Value;
            refCarrier.FilterType = filterType;
            refCarrier.NoiseBWRatio = noiseBwRatio;

            // Trace length computed from the subblock span.
            refCarrier.CalcRefTraceLength = SemUtilities.CalculateSweepPoints(DataDictionary, refCarrier.Span, device);
            refCarrier.AcqTech = SemUtilities.ConvertToAcquisitionTech((SemSweepType)m_ChanSweepType[device].Value);
            refCarrier.SweepTimeState = m_ChanSweepTimeAuto[device].Value;

            // Averaging follows the reference averaging type.
            refCarrier.AverageType = ConvertAverageType((SemAverageType)this._refAverageType.Value);
        }

        /// <summary>
        /// Builds one carrier parameter per carrier that is measuring, or per carrier when
        /// forceAddCar is set. Each parameter's span is its spacing plus deltaSpan, and its result
        /// slot comes from GetRefResultIndex.
        /// </summary>
        private List<RefCarrier.CarrierParameter> CreateCarrierParameter(IList<LteAdvSingleCarrierInfo> carrierInfoList, double deltaSpan, int resultReferenceIndex,
                                                                            bool forceAddCar = false, bool checkRefIndex = false, int powerRefCarrierIndex = -1)
        {
            var carParam = new List<RefCarrier.CarrierParameter>();
            foreach (var carrierInfo in carrierInfoList)
            {
                // A switched-off carrier is skipped unless it is forced in.
                if (carrierInfo.MeasureOn || forceAddCar)
                {
                    RefCarrier.CarrierParameter subCarParam = new RefCarrier.CarrierParameter();
                    subCarParam.CarrierTableIndex = carrierInfo.Index;
                    subCarParam.CenterFrequency = carrierInfo.CarrierFrequency;
                    // The same span rule as in GetSingleRefCarrier.
                    subCarParam.Span = carrierInfo.ChannelSpacing + deltaSpan;
                    subCarParam.IntegBW = carrierInfo.SEM_IntegBW;
                    subCarParam.FilterState = carrierInfo.SEM_Method;
                    subCarParam.FilterAlpha = 0.22;
                    // A forced carrier that is not measuring always ends up with -1.
                    subCarParam.ResultReferenceIndex = GetRefResultIndex(carrierInfo.MeasureOn, checkRefIndex, carrierInfo.Index, powerRefCarrierIndex, resultReferenceIndex);

                    carParam.Add(subCarParam);
                }
            }

            return carParam;
        }

        /// <summary>
        /// Result slot rule. A carrier that is not measuring gets -1. Otherwise it gets
        /// resultReferenceIndex, unless checkRefIndex is set and the carrier is not the chosen one,
        /// in which case it gets -1.
        /// </summary>
        private int GetRefResultIndex(bool measOn, bool checkRefIndex, int carrierInfoIndex, int powerRefCarrierIndex, int resultReferenceIndex)
        {
            // Start from the unused index.
            int refIndex = UnusedResultReferenceIndex;
            // Only measuring carriers can get a real slot.
            if (measOn)
            {
                // Without the check every measuring carrier qualifies; with it, only the one whose
                // index equals powerRefCarrierIndex does.
                if (!checkRefIndex || ((checkRefIndex) && (carrierInfoIndex == powerRefCarrierIndex)))
                {
                    refIndex = resultReferenceIndex;
                }
            }

            return refIndex;
        }

        protected override void SetEachMacOffsetParameters
        (
            List<OffsetParameter> offsets,
            IEnumParameter offsetFreqDefine,
            IFrequencyParameter chanSpan,
            IIntParameterArray sweepPointsArray,
            IEnumParameterArray offsetSideArray,
            IBooleanParameterArray offsetStateArray,
            IFrequencyParameterArray offsetStartFrequencyArray,
            IFrequencyParameterArray offsetStopFrequencyArray,
            IIntParameterArray offsetMeasBWArray,
            IFrequencyParameterArray offsetResolutionBWArray,
            IRelativeAmplitudeParameterArray offsetRelativeAttenuationArray,
            ITimeParameterArray offsetSweepTimeArray,
            IBooleanParameterArray offsetSweepTimeAutoArray,
            IEnumParameterArray offsetSweepTypeArray,
            IEnumParameterArray offsetRbwFilterType,
            IFrequencyParameterArray offsetVideoBWArray,
            IAmplitudeParameterArray offsetLimitAbsStartArray,
            IAmplitudeParameterArray offsetLimitAbsStopArray,
            IRelativeAmplitudeParameterArray offsetLimitRelStartArray,
            IRelativeAmplitudeParameterArray offsetLimitRelStopArray,
            IEnumParameterArray offsetLimitFailMaskArray,
            IEnumParameterArray offsetLoModeArray,
            IEnumParameterArray offsetLoModeFftArray
        )
        {

            // Selects which parameter set to pass to SetOffsetParameters and forwards it together
            // with the subblock count.
            int maxNumOfSubblock = SemUtilities.MaxNumOfSubblockMc(DataDictionary);

            // Inner measurement: the offsets come from the Inner*BTS or Inner*MS arrays of the
            // current device, not from the arrays the caller passes in.
            if (SemUtilities.IsInnerMc(DataDictionary))
            {
                // The BTS device reads the BTS inner arrays and freq-define slot 0.
                if (this.m_Device.Value == RadioDevice.BTS)
                {
                    // The relative attenuation array is passed through, although inner offsets set
                    // RelAtten to 0.
                    SetOffsetParameters
                    (
                        offsets,
                        this.DataDictionary.SafeGet<IEnumParameterArray>("InnerOffsetFreqDefineArray")[0],
                        chanSpan,
                        m_sweepPointsInnerBts,
                        this.DataDictionary.SafeGet<IEnumParameterArray>("InnerOffsetSideBTS"),
                        this.DataDictionary.SafeGet<IBooleanParameterArray>("InnerOffsetStateBTS"),
                        this.DataDictionary.SafeGet<IFrequencyParameterArray>("InnerOffsetStartFrequencyBTS"),
                        this.DataDictionary.SafeGet<IFrequencyParameterArray>("InnerOffsetStopFrequencyBTS"),
                        this.DataDictionary.SafeGet<IIntParameterArray>("InnerOffsetMeasBWBTS"),
                        this.DataDictionary.SafeGet<IFrequencyParameterArray>("InnerOffsetResolutionBWBTS"),
                        offsetRelativeAttenuationArray,
                        this.DataDictionary.SafeGet<ITimeParameterArray>("InnerOffsetSweepTimeBTS"),
                        this.DataDictionary.SafeGet<IBooleanParameterArray>("InnerOffsetSweepTimeAutoBTS"),
                        this.DataDictionary.SafeGet<IEnumParameterArray>("InnerOffsetSweepTypeBTS"),
                        this.DataDictionary.SafeGet<IEnumParameterArray>("InnerOffsetResolutionBWFilterTypeBTS"),
                        this.DataDictionary.SafeGet<IFrequencyParameterArray>("InnerOffsetVideoBWBTS"),
                        this.DataDictionary.SafeGet<IAmplitudeParameterArray>("InnerOffsetLimitAbsStartBTS"),
                        this.DataDictionary.SafeGet<IAmplitudeParameterArray>("InnerOffsetLimitAbsStopBTS"),
                        this.DataDictionary.SafeGet<IRelativeAmplitudeParameterArray>("InnerOffsetLimitRelStartBTS"),
                        this.DataDictionary.SafeGet<IRelativeAmplitudeParameterArray>("InnerOffsetLimitRelStopBTS"),
                        this.DataDictionary.SafeGet<IEnumParameterArray>("InnerOffsetLimitFailMaskBTS"),
                        this.DataDictionary.SafeGet<IEnumParameterArray>("InnerOffsetLOModeArrayBTS"),
                        this.DataDictionary.SafeGet<IEnumParameterArray>("InnerOffsetLOModeFftArrayBTS"),
                        maxNumOfSubblock,
                        true
                    );
                }
                else
                {
                    SetOffsetParameters
                    (
                        offsets,
                        this.DataDictionary.SafeGet<IEnumParameterArray>("InnerOffsetFreqDefineArray")[1],
                        chanSpan,
                        m_sweepPointsInnerMs,
                        this.DataDictionary.SafeGet<IEnumParameterArray>("InnerOffsetSideMS"),
                        this.DataDictionary.SafeGet<IBooleanParameterArray>("InnerOffsetStateMS"),
                        this.DataDictionary.SafeGet<IFrequencyParameterArray>("InnerOffsetStartFrequencyMS"),
                        this.DataDictionary.SafeGet<IFrequencyParameterArray>("InnerOffsetStopFrequencyMS"),
                        this.DataDictionary.SafeGet<IIntParameterArray>("InnerOffsetMeasBWMS"),
                        this.DataDictionary.SafeGet<IFrequencyParameterArray>("InnerOffsetResolutionBWMS"),
                        offsetRelativeAttenuationArray,
                        this.DataDictionary.SafeGet<ITimeParameterArray>("InnerOffsetSweepTimeMS"),
                        this.DataDictionary.SafeGet<IBooleanParameterArray>("InnerOffsetSweepTimeAutoMS"),
                        this.DataDictionary.SafeGet<IEnumParameterArray>("InnerOffsetSweepTypeMS"),
                        this.DataDictionary.SafeGet<IEnumParameterArray>("InnerOffsetResolutionBWFilterTypeMS"),
                        this.DataDictionary.SafeGet<IFrequencyParameterArray>("InnerOffsetVideoBWMS"),
                        this.DataDictionary.SafeGet<IAmplitudeParameterArray>("InnerOffsetLimitAbsStartMS"),
                        this.DataDictionary.SafeGet<IAmplitudeParameterArray>("InnerOffsetLimitAbsStopMS"),
                        this.DataDictionary.SafeGet<IRelativeAmplitudeParameterArray>("InnerOffsetLimitRelStartMS"),
                        this.DataDictionary.SafeGet<IRelativeAmplitudeParameterArray>("InnerOffsetLimitRelStopMS"),
                        this.DataDictionary.SafeGet<IEnumParameterArray>("InnerOffsetLimitFailMaskMS"),
                        this.DataDictionary.SafeGet<IEnumParameterArray>("InnerOffsetLOModeArrayMS"),
                        this.DataDictionary.SafeGet<IEnumParameterArray>("InnerOffsetLOModeFftArrayMS"),
                        maxNumOfSubblock,
                        true
                    );

                }
            }
            else
            {
                // Outer measurement: the caller's arrays are used as they are.
                SetOffsetParameters
                (
                    offsets,
                    offsetFreqDefine,
                    chanSpan,
                    sweepPointsArray,
                    offsetSideArray,
                    offsetStateArray,
                    offsetStartFrequencyArray,
                    offsetStopFrequencyArray,
                    offsetMeasBWArray,
                    offsetResolutionBWArray,
                    offsetRelativeAttenuationArray,
                    offsetSweepTimeArray,
                    offsetSweepTimeAutoArray,
                    offsetSweepTypeArray,
                    offsetRbwFilterType,
                    offsetVideoBWArray,
                    offsetLimitAbsStartArray,
                    offsetLimitAbsStopArray,
                    offsetLimitRelStartArray,
                    offsetLimitRelStopArray,
                    offsetLimitFailMaskArray,
                    offsetLoModeArray,
                    offsetLoModeFftArray,
                    maxNumOfSubblock,
                    false
                );
            }
        }

        /// <summary>
        /// Calculate output parameters for each offset parameters
        /// </summary>
        /// <param name="offsets">points array.</param>
        /// <param name="offsetFreqDefine">offset freq define.</param>
        /// <param name="chanSpan">mc result spans.</param>
        /// <param name="sweepPointsArray">sweep points array.</param>
        /// <param name="offsetSideArray">parameter array.</param>
        /// <param name="offsetStateArray">mode of offset test.</param>
        /// <param name="offsetStartFrequencyArray">start freq of offset.</param>
        /// <param name="offsetStopFrequencyArray">stop freq of offset.</param>
        /// <param name="offsetMeasBWArray">number of measurement point.</param>
        /// <param name="offsetResolutionBWArray">rbw of offset.</param>
        /// <param name="offsetRelativeAttenuationArray">relative attenuation.</param>
        /// <param name="offsetSweepTimeArray">sweep time setting.</param>
        /// <param name="offsetSweepTimeAutoArray">sweep time auto setting.</param>
        /// <param name="offsetSweepTypeArray">sweep type setting.</param>
        /// <param name="offsetRbwFilterType">resolution bandwidth filter type.</param>
        /// <param name="offsetVideoBWArray">video bandwidth array.</param>
        /// <param name="offsetLimitAbsStartArray">abs start limit of offset.</param>
        /// <param name="offsetLimitAbsStopArray">abs stop limit of offset.</param>
        /// <param name="offsetLimitRelStartArray">rel start limit of offset.</param>
        /// <param name="offsetLimitRelStopArray">rel start limit of offset.</param>
        /// <param name="offsetLimitFailMaskArray">fail criterion of offset.</param>
        /// <param name="offsetLOModeArray">LoMode setting</param>
        /// <param name="isInner">If it is inner offset</param>
        private void SetOffsetParameters
        (
            List<OffsetParameter> offsets,
            IEnumParameter offsetFreqDefine,
            IFrequencyParameter chanSpan,
            IIntParameterArray sweepPointsArray,
            IEnumParameterArray offsetSideArray,
            IBooleanParameterArray offsetStateArray,
            IFrequencyParameterArray offsetStartFrequencyArray,
            IFrequencyParameterArray offsetStopFrequencyArray,
            IIntParameterArray offsetMeasBWArray,
            IFrequencyParameterArray offsetResolutionBWArray,
            IRelativeAmplitudeParameterArray offsetRelativeAttenuationArray,
            ITimeParameterArray offsetSweepTimeArray,
            IBooleanParameterArray offsetSweepTimeAutoArray,
            IEnumParameterArray offsetSweepTypeArray,
            IEnumParameterArray offsetRbwFilterType,
            IFrequencyParameterArray offsetVideoBWArray,
            IAmplitudeParameterArray offsetLimitAbsStartArray,
            IAmplitudeParameterArray offsetLimitAbsStopArray,
            IRelativeAmplitudeParameterArray offsetLimitRelStartArray,
            IRelativeAmplitudeParameterArray offsetLimitRelStopArray,
            IEnumParameterArray offsetLimitFailMaskArray,
            IEnumParameterArray offsetLoModeArray,
            IEnumParameterArray offsetLoModeFftArray,
            int maxNumOfSubblock,
            bool isInner
        )
        {
            // Subblock values for inner offsets; they stay 0 unless two subblocks are present.
            double lowerSubblockCenterFrequency = 0;    // 下側サブブロック中心周波数
            double upperSubblockCenterFrequency = 0;    // 上側サブブロック中心周波数
            double lowerSubblockBw = 0;                 // 下側サブブロック帯域幅
            double upperSubblockBw = 0;                 // 上側サブブロック帯域幅
            int lowerSubblockTopCarrierIndex = 0;       // 下側サブブロック最上位キャリアインデックス
            int upperSubblockBottomCarrierIndex = 0;    // 上側サブブロック最下位キャリアインデックス

            double referenceCarrierCenterFrequency = 0; // リファレンスキャリア中心周波数
            double referenceCarrierSpan = 0;            // リファレンスキャリア帯域幅

            // InnerMeasのみの処理：各サブブロックの計算用パラメータをあらかじめ取得しておく
            if (isInner)
            {
                // With one subblock an inner measurement keeps all subblock values at 0.
                if (maxNumOfSubblock == 2)
                {
                    // Centres of both subblocks.
                    lowerSubblockCenterFrequency = LteAdvEntireCarrierInfo.SubBlockCenterFreq(1);
                    upperSubblockCenterFrequency = LteAdvEntireCarrierInfo.SubBlockCenterFreq(2);
                    // Bandwidths of both subblocks.
                    lowerSubblockBw = LteAdvEntireCarrierInfo.SubBlockBw(1);
                    upperSubblockBw = LteAdvEntireCarrierInfo.SubBlockBw(2);
                    var lowerSubblockTopCarrier = LteAdvEntireCarrierInfo.GetSubblockHighestCarrierInfo(1);
                    // A missing gap-facing carrier falls back to the overall lower carrier index.
                    lowerSubblockTopCarrierIndex = (lowerSubblockTopCarrier != null) ? lowerSubblockTopCarrier.Index : LteAdvEntireCarrierInfo.LowerCarrierIndex;
                    var upperSubblockBottomCarrier = LteAdvEntireCarrierInfo.GetSubblockLowestCarrierInfo(2);
                    upperSubblockBottomCarrierIndex = (upperSubblockBottomCarrier != null) ? upperSubblockBottomCarrier.Index : LteAdvEntireCarrierInfo.UpperCarrierIndex;
                }
            }
            else
            {
                // Outer offsets are placed around the aliased centre frequency and the channel
                // span.
                referenceCarrierCenterFrequency = CenterFrequencyDataObject.Value;
                referenceCarrierSpan = chanSpan.Value;
            }


            // The reference type decides each offset's reference carrier index.
            PowerRefTypeStateFactory.PowerRefType powerReferenceType = (PowerRefTypeStateFactory.PowerRefType)this.DataDictionary.SafeGet<IEnumParameter>("PowerReferenceType").Value;

            // Hardware centre-frequency limits from the active database; every offset frequency is
            // clamped to them.
            var activeDb = this.DataDictionary.SafeGet<ActiveDatabase>(HashNames.ActiveDB);
            // Unboxed as a double, so the entry must be stored as one.
            double currentCfHwClipMax = (double)activeDb[BriroDor.GPSA.HwClipParameterNames.CurrentCfHwClipMax];
            double currentCfHwClipMin = (double)activeDb[BriroDor.GPSA.HwClipParameterNames.CurrentCfHwClipMin];

            // Each enabled offset adds a lower entry, an upper entry, or both, depending on its
            // side setting.
            for (int i = 0; i < offsetStateArray.Size; ++i)
            {
                // Offset Stateがオンの場合に有効
                if (offsetStateArray[i].Value)
                {
                    // Offset Switch=Lower, Both の場合
                    if ((OffsetSide)offsetSideArray[i].Value != OffsetSide.Upper)
                    {
                        // Lower entry, built for side Lower or Both.
                        OffsetParameter offset = new OffsetParameter();

                        // グラフの周波数範囲の調整
                        if (isInner)
                        {
                            double startFreqByBtsCenter;
                            double stopFreqByBtsCenter;
                            // Inner lower offsets sit below the upper subblock, in the gap, and
                            // are measured from that subblock's centre.
                            SemUtilities.CalcRelativeInnerStartAndStopFreqMc
                                (offsetStartFrequencyArray[i].Value,
                                 offsetStopFrequencyArray[i].Value,
                                 offsetMeasBWArray[i].Value,
                                 offsetResolutionBWArray[i].Value,
                                 (InnerOffsetFreqDefineType)offsetFreqDefine.Value,
                                 out startFreqByBtsCenter,
                                 out stopFreqByBtsCenter,
                                 upperSubblockCenterFrequency,
                                 upperSubblockBw,
                                 upperSubblockBottomCarrierIndex);

                            // This entry is placed relative to the upper subblock, so it is passed
                            // isUpperOffset: true even though it is the lower-side entry.
                            offset.RefCarrierIndex = GetRefCarrierIndexForInnerOffset(powerReferenceType, isUpperOffset: true);
                            // The relative range is mirrored downwards. For example, an
                            // upper-subblock centre of 1880 MHz with relative 5 to 10 MHz gives
                            // 1870 to 1875 MHz, clamped at the hardware minimum.
                            offset.StartFreq = Math.Max(upperSubblockCenterFrequency - stopFreqByBtsCenter, currentCfHwClipMin);
                            // The stop frequency stays at least 100 Hz above the hardware minimum.
                            offset.StopFreq = Math.Max(upperSubblockCenterFrequency - startFreqByBtsCenter, currentCfHwClipMin + 100); // minimum span required
                            offset.RelAtten = 0;    // inner only
                            // Inner points are indexed at i.
                            offset.CalcTraceLength = sweepPointsArray[i].Value;
                        }
                        else
                        {
                            double startFreqByBtsCenter;
                            double stopFreqByBtsCenter;

                            // Outer lower offsets are measured downwards from the reference
                            // centre, using the lower carrier index.
                            SemUtilities.CalcRelativeStartAndStopFreqMc
                                (offsetStartFrequencyArray[i].Value,
                                 offsetStopFrequencyArray[i].Value,
                                 offsetMeasBWArray[i].Value,
                                 offsetResolutionBWArray[i].Value,
                                 (BriroDor.Types.OffsetFreqDefineType)offsetFreqDefine.Value,
                                 chanSpan.Value,
                                 out startFreqByBtsCenter,
                                 out stopFreqByBtsCenter,
                                 LteAdvEntireCarrierInfo.LowerCarrierIndex,
                                 referenceCarrierCenterFrequency,
                                 double.NaN);

                            // Lower outer offsets always use reference index 0.
                            offset.RefCarrierIndex = GetRefCarrierIndexForOuterOffset(powerReferenceType, maxNumOfSubblock, isUpperOffset: false);
                            // The range is mirrored below the reference centre and clamped at the
                            // hardware minimum.
                            offset.StartFreq = Math.Max(referenceCarrierCenterFrequency - stopFreqByBtsCenter, currentCfHwClipMin);
                            offset.StopFreq = Math.Max(referenceCarrierCenterFrequency - startFreqByBtsCenter, currentCfHwClipMin + 100); // minimum span required
                            offset.RelAtten = offsetRelativeAttenuationArray[i].Value;
                            // Outer points are indexed at i + 1.
                            offset.CalcTraceLength = sweepPointsArray[i + 1].Value;
                        }

                        // Result slots 0 and 1 belong to the reference results. Offset i puts its
                        // lower entry in slot 2i+2; for example, i = 1 gives slot 4.
                        offset.ResultOffsetIndex = i * 2 + 2;   // Lower側がOffsetNum 2,4,6...
                        offset.IsNeg = true;
                        offset.IsInner = isInner;
                        // Sweep time, auto flag and RBW are copied from the offset's arrays.
                        offset.SweepTime = offsetSweepTimeArray[i].Value;
                        offset.SweepTimeState = offsetSweepTimeAutoArray[i].Value;
                        offset.ResBW = offsetResolutionBWArray[i].Value;
                        // Sets the acquisition technique and the matching swept or FFT LO mode.
                        SetAcqTechAndLOMode(ref offset, 
                                            (SemSweepType)offsetSweepTypeArray[i].Value, 
                                            (ServiceLoModeType)offsetLoModeArray[i].Value,
                                            (ServiceLoModeType)offsetLoModeFftArray[i].Value );
                        // Averaging follows the offset averaging type.
                        offset.AverageType = ConvertAverageType((SemAverageType)this._offsetAverageType.Value);
                        // Unknown filter types assert in debug builds and fall back to Gaussian
                        // here, where the channel setup throws instead.
                        switch ((MAC.Sem.FilterType)offsetRbwFilterType[i].Value)
                        {
                            case MAC.Sem.FilterType.Gaussian:
                                offset.RbwFilterType = BriroDor.MAC.Sem.FilterType.Gaussian;
                                offset.NoiseBWRatio = GetNbwRatio(MAC.Sem.FilterType.Gaussian, offsetResolutionBWArray[i].Value);
                                break;
                            case MAC.Sem.FilterType.Flattop:
                                offset.RbwFilterType = BriroDor.MAC.Sem.FilterType.Flattop;
                                offset.NoiseBWRatio = GetNbwRatio(MAC.Sem.FilterType.Flattop, offsetResolutionBWArray[i].Value);
                                break;
                            default:
                                // The debug assert is followed by a fallback to Gaussian.
                                AssertUtil.DebugAssert("Unknown Filter Type", false, "", "");
                                offset.RbwFilterType = BriroDor.MAC.Sem.FilterType.Gaussian;
                                offset.NoiseBWRatio = GetNbwRatio(MAC.Sem.FilterType.Gaussian, offsetResolutionBWArray[i].Value);
                                break;
                        }
                        offset.VideoBW = offsetVideoBWArray[i].Value;
                        offset.MeasBW = offsetMeasBWArray[i].Value;
                        // The lower side runs from the far end inwards, so start and stop limits
                        // are swapped here.
                        offset.LimitAbsStart = offsetLimitAbsStopArray[i].Value; // Lower側なので、StartとStopでは値が入れ替わっている
                        offset.LimitAbsStop = offsetLimitAbsStartArray[i].Value;
                        offset.LimitRelStart = offsetLimitRelStopArray[i].Value; // Lower側なので、StartとStopでは値が入れ替わっている
                        offset.LimitRelStop = offsetLimitRelStartArray[i].Value;
                        // The fail-mask enum is cast straight to FailMask.
                        offset.FailMask = (FailMask)offsetLimitFailMaskArray[i].Value;

                        // Multi-RBW measurement widens the range by half of (MeasBW - 1) RBWs on
                        // each side. For example, MeasBW 5 with a 100 kHz RBW adds 200 kHz.
                        if (offset.MeasBW > 1)
                        {
                            // The half-width added to each side.
                            double addValue = ((offset.MeasBW - 1) * offset.ResBW) * 0.5;
                            // On the lower side only the start is clamped to the hardware minimum.
                            offset.StartFreqMultiRbw = Math.Max(offset.StartFreq - addValue, currentCfHwClipMin);
                            offset.StopFreqMultiRbw = offset.StopFreq + addValue;
                        }

                        // Add the lower entry.
                        offsets.Add(offset);
                    }

                    // Offset Switch=Upper, Both の場合
                    if ((OffsetSide)offsetSideArray[i].Value != OffsetSide.Lower)
                    {
                        // Upper entry, built for side Upper or Both.
                        OffsetParameter offset = new OffsetParameter();

                        // グラフの周波数範囲の調整
                        if (isInner)
                        {
                            double startFreqByBtsCenter;
                            double stopFreqByBtsCenter;
                            // Inner upper offsets sit above the lower subblock and are measured
                            // from its centre.
                            SemUtilities.CalcRelativeInnerStartAndStopFreqMc
                                (offsetStartFrequencyArray[i].Value,
                                 offsetStopFrequencyArray[i].Value,
                                 offsetMeasBWArray[i].Value,
                                 offsetResolutionBWArray[i].Value,
                                 (InnerOffsetFreqDefineType)offsetFreqDefine.Value,
                                 out startFreqByBtsCenter,
                                 out stopFreqByBtsCenter,
                                 lowerSubblockCenterFrequency,
                                 lowerSubblockBw,
                                 lowerSubblockTopCarrierIndex);

                            // Mirrors the lower case: this entry is tied to the lower subblock.
                            offset.RefCarrierIndex = GetRefCarrierIndexForInnerOffset(powerReferenceType, isUpperOffset: false);
                            // Upwards from the lower-subblock centre. The start stays at least 100
                            // Hz below the hardware maximum.
                            offset.StartFreq = Math.Min(lowerSubblockCenterFrequency + startFreqByBtsCenter, currentCfHwClipMax - 100);
                            // The stop is clamped at the hardware maximum.
                            offset.StopFreq = Math.Min(lowerSubblockCenterFrequency + stopFreqByBtsCenter, currentCfHwClipMax);
                            offset.RelAtten = 0;    // inner only
                            offset.CalcTraceLength = sweepPointsArray[i].Value;
                        }
                        else
                        {
                            double startFreqByBtsCenter;
                            double stopFreqByBtsCenter;

                            SemUtilities.CalcRelativeStartAndStopFreqMc
                                (offsetStartFrequencyArray[i].Value,
                                 offsetStopFrequencyArray[i].Value,
                                 offsetMeasBWArray[i].Value,
                                 offsetResolutionBWArray[i].Value,
                                 (BriroDor.Types.OffsetFreqDefineType)offsetFreqDefine.Value,
                                 chanSpan.Value,
                                 out startFreqByBtsCenter,
                                 out stopFreqByBtsCenter,
                                 LteAdvEntireCarrierInfo.UpperCarrierIndex,
                                 referenceCarrierCenterFrequency,
                                 double.NaN);

                            // Upper outer offsets can use reference index 1; see
                            // GetRefCarrierIndexForOuterOffset.
                            offset.RefCarrierIndex = GetRefCarrierIndexForOuterOffset(powerReferenceType, maxNumOfSubblock, isUpperOffset: true);
                            // Upwards from the reference centre, clamped at the hardware maximum.
                            offset.StartFreq = Math.Min(referenceCarrierCenterFrequency + startFreqByBtsCenter, currentCfHwClipMax - 100);
                            offset.StopFreq = Math.Min(referenceCarrierCenterFrequency + stopFreqByBtsCenter, currentCfHwClipMax);
                            offset.RelAtten = offsetRelativeAttenuationArray[i].Value;
                            // Outer points are indexed at i + 1, as on the lower side.
                            offset.CalcTraceLength = sweepPointsArray[i + 1].Value;
                        }

                        // The upper entry of offset i goes in slot 2i+3; for example, i = 1 gives
                        // slot 5.
                        offset.ResultOffsetIndex = i * 2 + 3;   // Upper側がOffsetNum 3,5,7...
                        offset.IsNeg = false;
                        offset.IsInner = isInner;
                        offset.SweepTime = offsetSweepTimeArray[i].Value;
                        offset.SweepTimeState = offsetSweepTimeAutoArray[i].Value;
                        offset.ResBW = offsetResolutionBWArray[i].Value;
                        SetAcqTechAndLOMode(ref offset,
                                            (SemSweepType)offsetSweepTypeArray[i].Value, 
                                            (ServiceLoModeType)offsetLoModeArray[i].Value,
                                            (ServiceLoModeType)offsetLoModeFftArray[i].Value );
                        offset.AverageType = ConvertAverageType((SemAverageType)this._offsetAverageType.Value);
                        switch ((MAC.Sem.FilterType)offsetRbwFilterType[i].Value)
                        {
                            case MAC.Sem.FilterType.Gaussian:
                                offset.RbwFilterType = BriroDor.MAC.Sem.FilterType.Gaussian;
                                offset.NoiseBWRatio = GetNbwRatio(MAC.Sem.FilterType.Gaussian, offsetResolutionBWArray[i].Value);
                                break;
                            case MAC.Sem.FilterType.Flattop:
                                offset.RbwFilterType = BriroDor.MAC.Sem.FilterType.Flattop;
                                offset.NoiseBWRatio = GetNbwRatio(MAC.Sem.FilterType.Flattop, offsetResolutionBWArray[i].Value);
                                break;
                            default:
                                AssertUtil.DebugAssert("Unknown Filter Type", false, "", "");
                                offset.RbwFilterType = BriroDor.MAC.Sem.FilterType.Gaussian;
                                offset.NoiseBWRatio = GetNbwRatio(MAC.Sem.FilterType.Gaussian, offsetResolutionBWArray[i].Value);
                                break;
                        }
                        offset.VideoBW = offsetVideoBWArray[i].Value;
                        offset.MeasBW = offsetMeasBWArray[i].Value;
                        // The upper side keeps the limits in their stored order.
                        offset.LimitAbsStart = offsetLimitAbsStartArray[i].Value;
                        offset.LimitAbsStop = offsetLimitAbsStopArray[i].Value;
                        offset.LimitRelStart = offsetLimitRelStartArray[i].Value;
                        offset.LimitRelStop = offsetLimitRelStopArray[i].Value;
                        offset.FailMask = (FailMask)offsetLimitFailMaskArray[i].Value;

                        // Same widening as on the lower side.
                        if (offset.MeasBW > 1)
                        {
                            double addValue = ((offset.MeasBW - 1) * offset.ResBW) * 0.5;
                            // On the upper side only the stop is clamped, to the hardware maximum.
                            offset.StartFreqMultiRbw = offset.StartFreq - addValue;
                            // The upper end is clamped at the hardware maximum.
                            offset.StopFreqMultiRbw = Math.Min(offset.StopFreq + addValue, currentCfHwClipMax);

                        }

                        // Add the upper entry.
                        offsets.Add(offset);
                    }
                }
            }
        }

        // SEM独自のオフセット別のRefCarrierIndex計算関数
        private int GetRefCarrierIndexForOuterOffset
            (
                PowerRefTypeStateFactory.PowerRefType powerRef, 
                int maxNumOfSubblock,
                bool isUpperOffset
            )
        {
            // 初期値は0
            int refIndex = 0;

            // Lower offsets always get 0. Upper offsets get 1 for LandRCarriers when the lowest
            // and highest active carriers differ, or for MaxPwrCarrierInSubBlock with at least two
            // subblocks.
            if (isUpperOffset)
            {
                // NOTE: Uが指定された場合，RefIndex0番目はUpper、1番目はLowerのCarrierを参照しなくてはならないので，suffixは意図的に1にセットする

                if (powerRef == PowerRefTypeStateFactory.PowerRefType.LandRCarriers)
                {
                    // A single active carrier serves both sides, so its result stays in slot 0.
                    if (LteAdvEntireCarrierInfo.LowerActiveCarrierIndex != LteAdvEntireCarrierInfo.UpperActiveCarrierIndex)
                    {
                        refIndex = 1;
                    }
                }
                else
                {
                    // The per-subblock max-power type keeps subblock 2's reference in slot 1.
                    if (maxNumOfSubblock >= 2 &&
                        powerRef == PowerRefTypeStateFactory.PowerRefType.MaxPwrCarrierInSubBlock)
                    {
                        refIndex = 1;
                    }
                }
            }

            // Return 0 unless one of the cases above set 1.
            return refIndex;
        }

        #endregion //MAC Parameters

        #region Update Metrics

        /// <summary>
        /// UpdateMetrics Sem
        /// </summary>
        protected override void UpdateMetrics()
        {
            //-------------------------------------------
            // クラスメンバーの変数を代入
            PowerRefTypeStateFactory.PowerRefType powerRef = (PowerRefTypeStateFactory.PowerRefType)this.DataDictionary.SafeGet<IEnumParameter>("PowerReferenceType").Value;
            double powerReference;
            double tempPowerReference;
            double psdReference;
            double tempPsdReference;
            double peakReference;
            double tempPeakReference;

            // Picks the lower-side reference (powerReference and the others) and the upper-side
            // reference (the temp values). Manual reads the parameters; LandR and InSubBlock read
            // result slots 0 and 1; every other type uses slot 0 for both sides.
            switch (powerRef)
            {
                // Manual: the same parameter levels for both sides.
                case PowerRefTypeStateFactory.PowerRefType.Manual:  // MC-SEM:New PowerReferenceType:Manual
                    powerReference = m_ChanPwrRef.Value;
                    tempPowerReference = powerReference;
                    psdReference = m_ChanPSDRef.Value;
                    tempPsdReference = psdReference;
                    peakReference = m_ChanPeakRef.Value;
                    tempPeakReference = peakReference;
                    break;
                // The default label shares this branch, so MaxPwrCarrier and CarrierIndex also
                // read slot 0.
                case PowerRefTypeStateFactory.PowerRefType.RFBandwidth:
                default:
                    //Channel power Ref:CarrierRF帯域:Reference Carrierマーカ
                    powerReference = m_MacMeas.OffsetIntegLevel[0]; // RFBW時は0
                    tempPowerReference = powerReference;
                    psdReference = m_MacMeas.OffsetPSD[0];          // RFBW時は0
                    tempPsdReference = psdReference;
                    // MC-SEM
                    peakReference = m_MacMeas.OffsetMinMarginLevel[0];
                    tempPeakReference = peakReference;
                    break;
                // Two-reference types: the lower side uses slot 0 and the upper side slot 1.
                case PowerRefTypeStateFactory.PowerRefType.LandRCarriers:
                case PowerRefTypeStateFactory.PowerRefType.MaxPwrCarrierInSubBlock:
                    //Channel power Ref:CarrierRF帯域:Reference Carrierマーカ
                    powerReference = m_MacMeas.OffsetIntegLevel[0];
                    tempPowerReference = m_MacMeas.OffsetIntegLevel[1];
                    psdReference = m_MacMeas.OffsetPSD[0];
                    tempPsdReference = m_MacMeas.OffsetPSD[1];
                    // MC-SEM
                    peakReference = m_MacMeas.OffsetMinMarginLevel[0];
                    tempPeakReference = m_MacMeas.OffsetMinMarginLevel[1];
                    break;
            }

            // Device slot, 0 for BTS; MS uses the DeviceLabel.MS slot.
            int j = 0;

            // Switch to the MS slot.
            if (this.m_Device.Value == RadioDevice.MS)
            {
                j = (int)DeviceLabel.MS;
            }

            // Upper offsets report their min-margin frequency relative to startFreq, and lower
            // offsets relative to stopFreq.
            double startFreq;
            double stopFreq;

            // 弦と上をREL（実OffsetNumは互い違いになっているので，for文内でのiの値でチェックを行う）
            bool isInnerOffset = false;
            // Inner: the anchors are the gap-facing points of the two subblocks.
            if (SemUtilities.IsInnerMc(this.DataDictionary))
            {
                isInnerOffset = true;

                // The inner freq-define entry for this device.
                InnerOffsetFreqDefineType innerOffsetFreqDefine = (InnerOffsetFreqDefineType)this.DataDictionary.SafeGet<IEnumParameterArray>("InnerOffsetFreqDefineArray")[j].Value;

                // Absolute types and unknown values use the gap-facing carrier centres, relative
                // types use those carriers' edges, and distance types use the subblock edges.
                switch (innerOffsetFreqDefine)
                {
                    case InnerOffsetFreqDefineType.AbsoluteFreqToBtsCenter:
                    case InnerOffsetFreqDefineType.AbsoluteFreqToRefCarrier:
                    default:
                        {
                            // Top carrier of subblock 1.
                            var highestSubblockInfo = LteAdvEntireCarrierInfo.GetSubblockHighestCarrierInfo(1);
                            startFreq = highestSubblockInfo.CarrierFrequency;
                            var lowestSubblockInfo = LteAdvEntireCarrierInfo.GetSubblockLowestCarrierInfo(2);
                            // With no bottom carrier in subblock 2, the top carrier of subblock 1
                            // is used for both anchors.
                            if (lowestSubblockInfo == null)
                                lowestSubblockInfo = highestSubblockInfo;
                            stopFreq = lowestSubblockInfo.CarrierFrequency;
                            break;
                        }
                    case InnerOffsetFreqDefineType.RelativeFreqToCarrierEdge:
                    case InnerOffsetFreqDefineType.RelativeFreqToCarrierCenter:
                        {
                            var highestSubblockInfo = LteAdvEntireCarrierInfo.GetSubblockHighestCarrierInfo(1);
                            // Half a channel spacing moves from the carrier centre to its upper
                            // edge.
                            startFreq = highestSubblockInfo.CarrierFrequency + highestSubblockInfo.ChannelSpacing * 0.5;
                            var lowestSubblockInfo = LteAdvEntireCarrierInfo.GetSubblockLowestCarrierInfo(2);
                            if (lowestSubblockInfo == null)
                                lowestSubblockInfo = highestSubblockInfo;
                            stopFreq = lowestSubblockInfo.CarrierFrequency - lowestSubblockInfo.ChannelSpacing * 0.5;
                            break;
                        }
                    case InnerOffsetFreqDefineType.DistanceFromCarrierEdge:
                    case InnerOffsetFreqDefineType.DistanceFromCarrierCenter:
                        {
                            // Distance types use the subblock edges.
                            double lowerSubblockCenterFreq = LteAdvEntireCarrierInfo.SubBlockCenterFreq(1);
                            double lowerSubblockBw = LteAdvEntireCarrierInfo.SubBlockBw(1);
                            startFreq = lowerSubblockCenterFreq + lowerSubblockBw * 0.5;
                            double upperSubblockCenterFreq = LteAdvEntireCarrierInfo.SubBlockCenterFreq(2);
                            double upperSubblockBw = LteAdvEntireCarrierInfo.SubBlockBw(2);
                            stopFreq = upperSubblockCenterFreq - upperSubblockBw * 0.5;
                            break;
                        }
                }
            }
            else
            {
                // Outer: the anchors depend on the outer freq-define type for this device.
                OffsetFreqDefineType outerOffsetFreqDefine = (OffsetFreqDefineType)this.m_OffsetFreqDefineArray[j].Value;

                // For example, with distance types, a centre of 1850 MHz and a 40 MHz RF bandwidth
                // give anchors of 1870 and 1830 MHz. An upper minimum at 1875 MHz is then reported
                // as 5 MHz, and a lower one at 1825 MHz as -5 MHz.
                switch (outerOffsetFreqDefine)
                {
                    case OffsetFreqDefineType.RelativeFreqToCarrierEdge:
                    case OffsetFreqDefineType.RelativeFreqToCarrierCenter:
                    default:
                        // Relative types and unknown values: the highest carrier's centre for
                        // upper offsets and the lowest carrier's centre for lower offsets.
                        startFreq = LteAdvEntireCarrierInfo.LteAdvCarrierInfoList[LteAdvEntireCarrierInfo.UpperCarrierIndex].CarrierFrequency;
                        stopFreq = LteAdvEntireCarrierInfo.LteAdvCarrierInfoList[LteAdvEntireCarrierInfo.LowerCarrierIndex].CarrierFrequency;
                        break;
                    case OffsetFreqDefineType.AbsoluteFreqToBtsCenter:
                    case OffsetFreqDefineType.AbsoluteFreqToRefCarrier:
                        {
                            // Absolute types: the anchors are the edges of the channel span around
                            // the RF bandwidth centre.
                            double centerFrequency = LteAdvEntireCarrierInfo.RFBWCenterFrequency;
                            startFreq = centerFrequency + m_ChanSpan[j].Value * 0.5;
                            stopFreq = centerFrequency - m_ChanSpan[j].Value * 0.5;

                            break;
                        }
                    case OffsetFreqDefineType.DistanceFromCarrierEdge:
                    case OffsetFreqDefineType.DistanceFromCarrierCenter:
                        {
                            // Distance types: the anchors are the RF bandwidth edges.
                            double centerFrequency = LteAdvEntireCarrierInfo.RFBWCenterFrequency;
                            double rfbw = LteAdvEntireCarrierInfo.RFBW;
                            startFreq = centerFrequency + rfbw * 0.5;
                            stopFreq = centerFrequency - rfbw * 0.5;

                            break;
                        }
                }
            }

            // The state and side arrays must be the ones SetEachMacOffsetParameters used, so that
            // the slot numbers line up.
            IBooleanParameterArray offsetStateArray;
            IEnumParameterArray offsetSideArray;

            // 内部オフセットとかでない場合、BTSがInner/Outerなら，MSなら
            if (!isInnerOffset)
            {
                // Outer arrays come from members, chosen by device.
                if (this.m_Device.Value == RadioDevice.BTS)
                {
                    offsetStateArray = this.m_OffsetStateArrayBTS;
                    offsetSideArray = this.m_OffsetSideArrayBTS;
                }
                else
                {
                    offsetStateArray = this.m_OffsetStateArrayMS;
                    offsetSideArray = this.m_OffsetSideArrayMS;
                }
            }
            else
            {
                // Inner arrays are read from the dictionary by name.
                if (this.m_Device.Value == RadioDevice.BTS)
                {
                    offsetStateArray = this.DataDictionary.SafeGet<IBooleanParameterArray>("InnerOffsetStateBTS");
                    offsetSideArray = this.DataDictionary.SafeGet<IEnumParameterArray>("InnerOffsetSideBTS");
                }
                else
                {
                    offsetStateArray = this.DataDictionary.SafeGet<IBooleanParameterArray>("InnerOffsetStateMS");
                    offsetSideArray = this.DataDictionary.SafeGet<IEnumParameterArray>("InnerOffsetSideMS");
                }
            }

            // Decides, slot by slot, whether the MAC result is copied or replaced by NaN.
            bool condition = true;
            // Slots 0 and 1 are the references and slot 2k+2 / 2k+3 is offset k lower / upper,
            // matching SetOffsetParameters.
            for (int i = 0; i < NUM_OF_OFFSETS * 2 + 2; ++i)
            {
                condition = true;

                // i == 0, 1 は測定結果のデータを持ってくるだけなので除外
                if (i >= 2)
                {
                    // i==2,3... Lower先行
                    if (!offsetStateArray[(i - 2) / 2].Value)
                    {
                        // A disabled offset reports NaN on both sides.
                        condition = false;
                    }
                    // An upper-only offset has no lower (even) slot.
                    if (((OffsetSide)offsetSideArray[(i - 2) / 2].Value) == OffsetSide.Upper && ((i % 2) == 0))
                    {
                        condition = false;
                    }
                    // A lower-only offset has no upper (odd) slot.
                    if (((OffsetSide)offsetSideArray[(i - 2) / 2].Value) == OffsetSide.Lower && ((i % 2) == 1))
                    {
                        condition = false;
                    }
                }
                else if(i == 1)
                {
                    // Slot 1 exists only for LandRCarriers, and for MaxPwrCarrierInSubBlock with
                    // exactly two subblocks. Slot 0 is always copied.
                    switch (powerRef)
                    {
                        case PowerRefTypeStateFactory.PowerRefType.LandRCarriers:
                        case PowerRefTypeStateFactory.PowerRefType.MaxPwrCarrierInSubBlock:
                            break;
                        default:
                            condition = false;
                            break;
                    }

                    // The per-subblock type also needs exactly two subblocks.
                    if (powerRef == PowerRefTypeStateFactory.PowerRefType.MaxPwrCarrierInSubBlock)
                    {
                        // Any other subblock count drops slot 1.
                        if (SemUtilities.MaxNumOfSubblockMc(DataDictionary) != 2)
                        {
                            condition = false;
                        }
                    }
                }

                // Copy the MAC values into this slot.
                if (condition)
                {
                    // Raw MAC values are copied into the working arrays.
                    this.offsetMinMargin[i] = m_MacMeas.OffsetMinMargin[i];
                    this.offsetMinMarginLevel[i] = m_MacMeas.OffsetMinMarginLevel[i];
                    this.offsetIntegLevel[i] = m_MacMeas.OffsetIntegLevel[i];
                    this.offsetPSD[i] = m_MacMeas.OffsetPSD[i];

                    // Reference slots keep absolute frequencies.
                    if (i < 2)
                    {
                        this.offsetMinMarginFrequency[i] = m_MacMeas.OffsetMinMarginFrequency[i];
                    }
                    else if ((i % 2) == 1)  // Upper Offsetは奇数
                    {
                        // For example, an upper minimum at 1875 MHz with startFreq 1870 MHz gives
                        // 5 MHz.
                        this.offsetMinMarginFrequency[i] = m_MacMeas.OffsetMinMarginFrequency[i] - startFreq;
                    }
                    else                    // Lower Offsetは偶数
                    {
                        // Lower slots are measured from stopFreq, so they usually come out
                        // negative.
                        this.offsetMinMarginFrequency[i] = m_MacMeas.OffsetMinMarginFrequency[i] - stopFreq;
                    }
                }
                else
                {
                    // どの条件にも見合わないので，NaNに置き換え
                    this.offsetMinMargin[i] = double.NaN;
                    // All raw values in a dropped slot become NaN.
                    this.offsetMinMarginLevel[i] = double.NaN;
                    this.offsetIntegLevel[i] = double.NaN;
                    this.offsetPSD[i] = double.NaN;
                    this.offsetMinMarginFrequency[i] = double.NaN;
                }

                // Each ratio is the level minus the reference. For example, a level of -20 dBm
                // against a 30 dBm reference gives -50 dB.
                if (condition)
                {
                    // 弦と上をREL表示なので，iによって切り分けを行う（実OffsetNumは互い違い）
                    if ((i % 2) == 1)
                    {
                        // 奇数 Upper Offset
                        switch ((RefType)this.m_MeasType.Value)
                        {
                            case RefType.MaskMargin:    // Margin
                                // Margin mode compares the minimum-margin level with the
                                // upper-side power reference.
                                this.m_OffsetMinMarginLevelRatio[i].Value = -(tempPowerReference - this.offsetMinMarginLevel[i]);
                                break;
                            case RefType.MaskPowerSpectralDensity:   // PSD
                                this.m_OffsetMinMarginLevelRatio[i].Value = -(tempPsdReference - this.offsetMinMarginLevel[i]);
                                this.m_OffsetPSDRatio[i].Value = -(tempPsdReference - this.offsetPSD[i]);
                                break;
                            case RefType.Peak: // MC-SEM:Peak
                                this.m_OffsetMinMarginLevelRatio[i].Value = -(tempPeakReference - this.offsetMinMarginLevel[i]);
                                this.m_OffsetPSDRatio[i].Value = -(tempPeakReference - this.offsetMinMarginLevel[i]);
                                break;
                        }
                            // The integrated ratio uses the power reference whatever the
                            // measurement type.
                            this.m_OffsetIntegRatio[i].Value = -(tempPowerReference - this.offsetIntegLevel[i]);
                    }
                    else
                    {
                        // 偶数 Lower Offset
                        switch ((RefType)this.m_MeasType.Value)
                        {
                            case RefType.MaskMargin:
                                // Lower slots use the lower-side references.
                                this.m_OffsetMinMarginLevelRatio[i].Value = -(powerReference - this.offsetMinMarginLevel[i]);
                                break;
                            case RefType.MaskPowerSpectralDensity:
                                this.m_OffsetMinMarginLevelRatio[i].Value = -(psdReference - this.offsetMinMarginLevel[i]);
                                this.m_OffsetPSDRatio[i].Value = -(psdReference - this.offsetPSD[i]);
                                break;
                            case RefType.Peak:  // MC-SEM:Peak
                                this.m_OffsetMinMarginLevelRatio[i].Value = -(peakReference - this.offsetMinMarginLevel[i]);
                                this.m_OffsetPSDRatio[i].Value = -(peakReference - this.offsetMinMarginLevel[i]);
                                break;
                        }
                        // The integrated ratio uses the lower power reference.
                        this.m_OffsetIntegRatio[i].Value = -(powerReference - this.offsetIntegLevel[i]);
                    }
                }
                else
                {
                    // Dropped slots get NaN ratios.
                    this.m_OffsetMinMarginLevelRatio[i].Value = double.NaN;
                    this.m_OffsetIntegRatio[i].Value = double.NaN;
                    this.m_OffsetPSDRatio[i].Value = double.NaN;
                }
				// Published for every slot, whether it holds copied values or NaN.
				m_OffsetMinMarginFrequency[i].Value = offsetMinMarginFrequency[i];            
				m_OffsetMinMargin[i].Value = offsetMinMargin[i];
				m_OffsetMinMarginLevel[i].Value = offsetMinMarginLevel[i];
				m_OffsetIntegLevel[i].Value = offsetIntegLevel[i];
				m_OffsetPSD[i].Value = offsetPSD[i];
			}

			// Per-carrier powers, PSDs, max-power indices and totals are written next.
			IAmplitudeParameterArray carrierPowerArray = DataDictionary.SafeGet<IAmplitudeParameterArray>("SemCarrierPowers");
			IAmplitudeParameterArray carrierPsdArray = DataDictionary.SafeGet<IAmplitudeParameterArray>("SemCarrierPSDs");
			// Max-power carrier indices for the lower side and for subblock 2.
			IIntParameter maxCarrierTableIndex = DataDictionary.SafeGet<IIntParameter>("MaxCarrierPowerIndex");
            IIntParameter maxCarrierTableIndexSB2 = DataDictionary.SafeGet<IIntParameter>("MaxCarrierPowerIndexSB2");
			IAmplitudeParameter totalPower = DataDictionary.SafeGet<IAmplitudeParameter>("CarrierTotalPower");
			IFrequencyParameter totalPsdBandwidth = DataDictionary.SafeGet<IFrequencyParameter>("CarrierTotalPsdBandwidth");
			IAmplitudeParameter totalPsd = DataDictionary.SafeGet<IAmplitudeParameter>("CarrierTotalPsd");
			// The number of configured component carriers; both per-carrier arrays are resized to
			// it.
			int numberOfCarriers = DataDictionary.SafeGet<IIntParameter>("NumComponentCarriers").Value;
			
			// MC-SEM
			IEnumParameter measType = DataDictionary.SafeGet<IEnumParameter>("MeasType");
			IBooleanParameter measAllRefCarriers = DataDictionary.SafeGet<IBooleanParameter>("MeasAllRefCarriers");

            // Subblock carrier lists are fetched only for the per-subblock max-power type.
            IList<LteAdvSingleCarrierInfo> lowerSubblockCarriers = null;
            IList<LteAdvSingleCarrierInfo> upperSubblockCarriers = null;

            // Only the per-subblock type needs these lists.
            if (powerRef == PowerRefTypeStateFactory.PowerRefType.MaxPwrCarrierInSubBlock)
            {
                lowerSubblockCarriers = LteAdvEntireCarrierInfo.GetSubblockCarrierInfos(1);
                upperSubblockCarriers = LteAdvEntireCarrierInfo.GetSubblockCarrierInfos(2);
            }

            // Running maxima start at negative infinity, so the first measured carrier always
            // replaces them.
            double powerMaxLower = double.NegativeInfinity;
			double powerMaxUpper = double.NegativeInfinity;
			// An index of -1 means no carrier was picked. Manual never picks one, so it writes -1
			// for both indices.
			int indexPowerMaxLower = -1;
			int indexPowerMaxUpper = -1;
			// The arrays are resized to the carrier count before they are filled.
			carrierPowerArray.Size = numberOfCarriers;
			carrierPsdArray.Size = numberOfCarriers;
			// One entry per configured carrier.
			for (int i = 0; i < numberOfCarriers; ++i)
			{
				// Display format for the power values.
				carrierPowerArray[i].FormatString = "{0:F2} dBm";
				// A carrier reads negative infinity if the type is Manual without
				// MeasAllRefCarriers, or if the MAC result table has no entry for it.
				if ((powerRef == PowerRefTypeStateFactory.PowerRefType.Manual && !(bool)measAllRefCarriers.Value)
                    || (m_MacMeas.ResultCarrierTable == null || !m_MacMeas.ResultCarrierTable.ContainsKey(i)))
				{
					// Negative infinity is used for missing carrier results.
					carrierPowerArray[i].Value = double.NegativeInfinity;
					carrierPsdArray[i].Value = double.NegativeInfinity;
				}
				else
				{
					// Result entries are keyed by carrier-table index.
					ResultCarrier rc = m_MacMeas.ResultCarrierTable[i];
					carrierPowerArray[i].Value = rc.Power;
					carrierPsdArray[i].Value = rc.Psd;

                    // 対象となるキャリアのインデックスを検索する
                    if (LteAdvEntireCarrierInfo.LteAdvCarrierInfoList[i].MeasureOn)
                    {
                        // Only measuring carriers compete for the maximum. The per-subblock type
                        // keeps a separate maximum for each subblock.
                        switch (powerRef)
                        {
                            case PowerRefTypeStateFactory.PowerRefType.MaxPwrCarrier:
                            case PowerRefTypeStateFactory.PowerRefType.RFBandwidth:
                                UpdateMaxPower((RefType)measType.Value, rc, i, ref powerMaxLower, ref indexPowerMaxLower);
                                break;
                            case PowerRefTypeStateFactory.PowerRefType.MaxPwrCarrierInSubBlock:
                                // Membership is tested by carrier index against each subblock's
                                // list.
                                if (lowerSubblockCarriers != null && lowerSubblockCarriers.Where(c => c.Index == i).Count() > 0)
                                {
                                    UpdateMaxPower((RefType)measType.Value, rc, i, ref powerMaxLower, ref indexPowerMaxLower);
                                }
                                else if (upperSubblockCarriers != null && upperSubblockCarriers.Where(c => c.Index == i).Count() > 0)
                                {
                                    UpdateMaxPower((RefType)measType.Value, rc, i, ref powerMaxUpper, ref indexPowerMaxUpper);
                                }
                                break;
                        }
                    }
                }
            }

            // 最大値のキャリアのインデックスを更新する
            if (powerRef != PowerRefTypeStateFactory.PowerRefType.CarrierIndex &&
                powerRef != PowerRefTypeStateFactory.PowerRefType.LandRCarriers)
            {
                // Not written for CarrierIndex or LandRCarriers; LandRCarriers writes these in
                // SetLandRRefCarrier.
                maxCarrierTableIndex.Value = indexPowerMaxLower;
                maxCarrierTableIndexSB2.Value = indexPowerMaxUpper;
            }

            // Converts the linear total power to decibels. For example, 100 gives 20.
            totalPower.Value = 10d * Math.Log10(m_MacMeas.MsrTotalPowerLinear);
			// Copy the PSD bandwidth for the total.
			totalPsdBandwidth.Value = m_MacMeas.MsrTotalPsdBandwidth;
			// Total PSD = total power minus 10·log10(bandwidth). For example, 20 with 1e6 gives
			// -40.
			totalPsd.Value = totalPower.Value - 10d * Math.Log10(m_MacMeas.MsrTotalPsdBandwidth);

			// Check Operating Band
			CheckOperatingBand();
        }
        #endregion //Update Metrics

        #region Save & Recall State

        public override void RecallingState(Hashtable data)
        {
            // The base recall runs first; these steps then migrate data stored in older layouts.
            base.RecallingState(data);
            // Carrier 0's sub-dictionary holds that carrier's SEM integration bandwidths.
            DataDictionary sub = DataDictionary.SafeGet<DataDictionary>(LteAdvNameStrings.LteAdvPowerMeasParamSet[0]);
            // A file without carrier 0's sub-dictionary but with ChanIntegBW has its BTS and MS
            // values copied into carrier 0.
            if (!data.Contains(LteAdvNameStrings.LteAdvPowerMeasParamSet[0]) && data.Contains("ChanIntegBW"))
            {
                // The stored value is an object array whose slots 0 and 1 hold boxed doubles.
                object[] val = (object[])data["ChanIntegBW"];
                // BTS slot.
                sub.SafeGet<IFrequencyParameterArray>("SEM Integration BW")[0].Value = (double)val[0];
                sub.SafeGet<IFrequencyParameterArray>("SEM Integration BW")[1].Value = (double)val[1];
            }

            // Save/Recallのバージョン間の互換性を対応する
            if (!data.Contains("BWCCChannelPowerReferenceAuto") && data.Contains("ChanPwrRefAuto"))
            {
                // An old auto flag is moved to the new name. The assignment raises the state
                // handler, which sets PowerReferenceType and restarts the measurement.
                DataDictionary.SafeGet<IBooleanParameter>("BWCCChannelPowerReferenceAuto").Value = (bool)data["ChanPwrRefAuto"];
                // The old key is removed from the recalled data.
                data.Remove("ChanPwrRefAuto");
            }
            else
            {
                // Otherwise the next state event is suppressed, so that a recalled flag event does
                // not overwrite the recalled PowerReferenceType.
                IsTriggerPowerRefStateEvent = false;
            }
            
        }
        #endregion // Save & Recall State

        #region Preset related

        protected override void AddRadioDeviceRestrictDepInfos()
        {
            // The base restrictions are added first.
            base.AddRadioDeviceRestrictDepInfos();

            // Ties the radio-device restriction to DemodLTELinkType with the values UL and DLTest.
            RadioDeviceRestrictDepFactory.AddDeps(
                this,
                _dependencyResolver,
                LteAdvNameStrings.DemodLTELinkType,
                LteLinkType.UL,
                LteLinkType.DLTest);
        }

        protected override void SetRadioDevicePresetValue()
        {
            // The base preset values are applied first.
            base.SetRadioDevicePresetValue();

            // Applies the preset for the same link-type pairing.
            RadioDeviceRestrictDepFactory.SetPresetValue(
                this,
                LteAdvNameStrings.DemodLTELinkType,
                LteLinkType.UL,
                LteLinkType.DLTest);
        }

        protected override void SetRadioStdDependentPresetValues(Hashtable radioStdHash, bool doDefaultChanges)
        {
            // The base radio-standard presets are applied first.
            base.SetRadioStdDependentPresetValues(radioStdHash, doDefaultChanges);

            //It is temporarily specified that the default width at the time of preset of SEMask spans would be "SPAN=Auto".
            IBooleanParameterArray semChanSpanAutoArray = DataDictionary.SafeGet<IBooleanParameterArray>("SemChanSpanAutoMan");
            // Both span flags are set to auto. If a flag actually changes, the handlers from
            // InitializeEvents recompute each carrier's SEM integration bandwidth.
            semChanSpanAutoArray[(int)DeviceLabel.BTS].Value = true;
            semChanSpanAutoArray[(int)DeviceLabel.MS].Value = true;
        }
        #endregion
    }
}
