/*
 * Sets up the NR5G multi-carrier ACP measurement on top of McAcpr. It adds NR5G data objects and
 * limit presets, and builds the dependency-resolver graph around the "NR5GRFBWCenterFrequency" and
 * "NR5GRFBW" parameters instead of the plain center frequency. It also adds a diagnostic SCPI
 * query that reports the ACP mask file names, and turns off outer or inner offsets whose band
 * overlaps a reported interference range. The methods share DataDictionary, DependencyResolver,
 * _limitPreset and _carrierInfoCollection. Several dependency methods look up
 * "NR5GRFBWCenterFrequency", which CreateDataObjects registers as a second key for the "Center
 * Frequency" object.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using Xsa.Measurement.Core;

using BriroDor.Types;
using Keysight.SA.Data;
using BriroDor.Graph;
using BriroDor.InstInterfaces;
using BriroDor.Application;
using BriroDor.Measurements.MultiCarrier;
using BriroDor.MacUtilities;
using BriroDor.PlatformDatabase;
using BriroDor.NR5G;
using BriroDor.Measurements.NR5GCommon;
using BriroDor.Measurements.LteAdvCommon.Tdd;

using Common.DR;

using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI.UIAdapters;
using Keysight.SA.InstConfInterfaces;
using BriroDor.Measurements.VSA;
using StringParameter = Keysight.Ccl.Api.UI.Scpi.StringParameter;

namespace BriroDor.Measurements.Acpr
{
    /// <summary>
    /// Multi Carrier ACP measurement
    /// </summary>
    public class NR5GAcpr : McAcpr
    {
        #region Constructor
        /// <summary>
        /// Passes MeasMode.NR5G and the count 12 to the McAcpr constructor; all other setup happens
        /// in the overridden hooks below.
        /// </summary>
        public NR5GAcpr(IApplication parent, IMeasConfig measConfig)
			: base(parent, measConfig, MeasMode.NR5G, 12)
        {
        }
        #endregion Constructor

        protected override void Initialize()
        {
            // The base initialization runs first, so the TDD carrier-index dependency info is
            // added to a resolver the base has already prepared.
            base.Initialize();

            #region LTE / NR  CarrierIndex dependencyinfo
            TddLteAdvUtils.InitializeDependencyInfo(_dependencyResolver);
            #endregion  LTE / NR  CarrierIndex dependencyinfo
        }

        protected override void InitLimitPreset(IApplication parent)
        {
            // Replaces the base limit preset with the NR5G one; the applyCarrierConfig callback
            // set in CreateDataObjects calls into this object when it fires.
            _limitPreset = new NR5GLimitPreset(parent, _dataDictionary);
        }

        #region  IMeasurementCommon
        /// <summary>
        /// The ACP center frequency comes from "McAcpCenterFrequency", while markers, span and
        /// attenuation use "NR5GRFBWCenterFrequency".
        /// </summary>
        protected override IFrequencyParameter CenterFrequency { get { return this.DataDictionary.SafeGet<IFrequencyParameter>("McAcpCenterFrequency"); } }

        protected override void CreateDataObjects(StateFactoryManager manager)
        {
            base.CreateDataObjects(manager);
            manager.Add(new PowerRefTypeStateFactory(this.DataDictionary, ScpiName, 1), true);
            manager.Add(new NR5GSharedCarrierParamsStateFactory(this, false, false), true);
            // Registers the object stored under "Center Frequency" under a second key as well, so
            // later lookups of "NR5GRFBWCenterFrequency" reach that same entry.
            DataDictionary.Add("NR5GRFBWCenterFrequency", DataDictionary["Center Frequency"]);
            (DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency") as ISetting).SaveRecallType = eSaveRecallTypes.Neither;
            // Keeps a handle to the carrier-count parameter in m_presetNumOfCarriers.
            m_presetNumOfCarriers = this.DataDictionary.SafeGet<IIntParameter>("NumComponentCarriers");
            TddLteAdvUtils.InitializeGateAndTriggerParameters(_dataDictionary);
            TddLteAdvUtils.InitializePeriodicTimerParameters(_dataDictionary);
            // The lambda reads _limitPreset only when the callback is invoked, so _limitPreset
            // only needs to be assigned before a carrier configuration is applied, not before this
            // line.
            applyCarrierConfig.CallbackDelegate = new Action(() =>
            {
                _limitPreset.LimitPresetAcp();
            });
        }

        protected override void CreateSpecificDataObjects(StateFactoryManager manager)
        {
            manager.Add(new LteAdvTDDAcprStateFactory(), true);
        }

        protected override void CreateMarkerDataHandler()
        {
            // Marker data is tied to the NR5G RF bandwidth center-frequency key, not to
            // "McAcpCenterFrequency".
            m_markerDataHandler = new AcprMarkerDataHandler(DataDictionary, "NR5GRFBWCenterFrequency");
        }

        #endregion

        protected override void AddDependencyInfos()
        {
            // The RF bandwidth and its center frequency become pure superiors that the span and
            // center-frequency dependency infos below depend on.
            var superiorSpan = _dataDictionary.SafeGet<IFrequencyParameter>("NR5GRFBW");
            var superiorCenterFrequency = _dataDictionary.SafeGet<IFrequencyParameter>("NR5GRFBWCenterFrequency");
            DependencyResolver.Add(new PureSuperiorSpanDepInfo(superiorSpan));
            DependencyResolver.Add(new PureSuperiorCenterFrequencyDepInfo(superiorCenterFrequency));
            DependencyResolver.Add(new ComponentCarrierFreqOffsetDepInfo(this.DataDictionary));
            DependencyResolver.Add(new CarrierRefFrequencyDepInfo(DataDictionary));
            DependencyResolver.Add(new NumberOfComponentCarriersDepInfo(DataDictionary));
            DependencyResolver.Add(new DemodBWDepInfo(DataDictionary));

            // The base dependency infos are registered between the NR5G span and carrier infos and
            // the NR5G ACP-specific infos that follow.
            base.AddDependencyInfos();
            DependencyResolver.Add(new NR5GAcprNumOfCarriersDepInfo(DataDictionary));
            DependencyResolver.Add(new NR5GAcprCarrierSystemBwDepInfo(DataDictionary));
            DependencyResolver.Add(new NR5GAcprCarrierMeasureStateDepInfo(DataDictionary));
            DependencyResolver.Add(new NR5GAcprCarrierMeasNoiseBwDepInfo(DataDictionary));
            DependencyResolver.Add(new NR5GAcprCarrierFreqOffsetMSDepInfos(DataDictionary, _carrierInfoCollection));
            DependencyResolver.Add(new NR5GAcprCarrierFreqOffsetDepInfo(DataDictionary));
            DependencyResolver.Add(new NR5GAcprCarrierFreqOffsetBSDepInfos(DataDictionary, _carrierInfoCollection));
            DependencyResolver.Add(new McAcprRefCarrierDepInfo(DataDictionary));
            DependencyResolver.Add(new NR5GAcprBWCCRefCarrierBSDepInfo(DataDictionary));
            DependencyResolver.Add(new NR5GAcprBWCCRefCarrierMSDepInfo(DataDictionary));
            DependencyResolver.Add(new NR5GCommon.MultiCarrierArrayDepInfo(DataDictionary));
            DependencyResolver.Add(new McAcpViewSwitchDepInfo(DataDictionary));
            DependencyResolver.Add(new McAcpViewSwitchNselDepInfo(DataDictionary));
            DependencyResolver.Add(
                new PureSuperiorArrayDepInfo(DataDictionary, "PowerReferenceType")
            );
            DependencyResolver.Add(
                new PureSuperiorArrayDepInfo(DataDictionary, "CarrierIndex")
            );

            // This runs after the base call, so any entry registered under the RbwDepInfo type
            // name is dropped before the NR5G RBW info, which also reads _carrierInfoCollection,
            // is added.
            DependencyResolver.Remove(typeof(RbwDepInfo).Name); //Remove old conf dependence
            DependencyResolver.Add(new NR5GAcpRbwDepInfo(DataDictionary, _carrierInfoCollection));
            // No replacement is added here for the removed center-frequency info; center frequency
            // is driven by the PureSuperiorCenterFrequencyDepInfo added above.
            DependencyResolver.Remove(typeof(CenterFreqDepInfo).Name); //Remove old conf dependence

            NR5GUtils.AddModeSetupParamRestartDepInfos(DataDictionary, DependencyResolver);

            // SubBlockGap is added as a superior before the inner-offset infos, which list
            // "SubBlockGap" among their superiors.
            DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "SubBlockGap", false));
            IFrequencyParameter subblockGap = _dataDictionary.SafeGet<IFrequencyParameter>("SubBlockGap");
            AddInnerOffsetPowerRefTypeDepInfosToDR(subblockGap);

            NR5GUtils.AddTddModeSetupParamRestartDepInfos(this.DataDictionary, DependencyResolver);
        }

        public override void AddScpi(ScpiTree theTree)
        {
            //add ":mfile" as the child of ':DIAG:NR5G:ACPower' node.
            base.AddScpi(theTree);
            // The DIAG node is expected to exist; its NR5G and ACPower children are found or
            // created so an existing node is reused rather than duplicated.
            var diagNode = theTree.FindNode("DIAG");

            ScpiNode nr5gNode = diagNode.FindChild("NR5G");
            if (nr5gNode == null)
            {
                nr5gNode = diagNode.AddChild("NR5G");
            }

            ScpiNode acpowerNode = nr5gNode.FindChild("ACPower");
            if (acpowerNode == null)
            {
                acpowerNode = nr5gNode.AddChild("ACPower");
            }

            // queryMFileOutputValue is shared by the query action and the string parameter, which
            // links the result of QueryMaskFileUIAction to the SCPI response.
            var queryMFileOutputValue = new StringDataElement("");
            StringParameter mfileOutputEnum = new StringParameter(queryMFileOutputValue);
            QueryUIAction queryMFile = new QueryUIAction((Func<string>)QueryMaskFileUIAction, queryMFileOutputValue, null);
            ScpiQuery queryScpiMFile = new ScpiQuery(null, queryMFile, mfileOutputEnum);
            // Together these lines expose the query as ":DIAG:NR5G:ACPower:MFILe?".
            var MFileNode = new ScpiNode("MFILe", null, queryScpiMFile);
            acpowerNode.AddChild(MFileNode);
        }
        /// <summary>
        /// Returns the first two mask file names joined by a comma, with "NULL" for a missing one.
        /// For example, { "a.csv", null } gives "a.csv,NULL". The array from GetAcpMaskFileName
        /// must have at least two elements.
        /// </summary>
        public String QueryMaskFileUIAction()
        {
            string str = "";
            string[] maskFilename = _limitPreset.GetAcpMaskFileName();
            if (maskFilename[0] == null)
            {
                str = "NULL,";
            }
            else
            {
                str = maskFilename[0] + ",";
            }
            if (maskFilename[1] == null)
            {
                str += "NULL";
            }
            else
            {
                str += maskFilename[1];
            }
            return str;
        }

        protected override void AddSpanDepInfo()
        {
            // Span handling uses NR5G-specific span and measurement-span infos, plus a carrier
            // reference frequency keyed to the RF bandwidth center frequency.
            DependencyResolver.Add(new NR5GAcprSpanDepInfo(DataDictionary, this));
            DependencyResolver.Add(new McCarrierRefFreqDepInfo(DataDictionary, "NR5GRFBWCenterFrequency"));
            DependencyResolver.Add(new NR5GAcprMeasSpanDepInfo(DataDictionary, this));
        }

        protected override void AddAttenuationDepInfos()
        {
            DependencyResolver.Add(new InternalPreampOnOffDepInfo(DataDictionary));
            DependencyResolver.Add(new InternalPreampBandDepInfo(DataDictionary));
            DependencyResolver.Add(new RefOscDepInfo(DataDictionary));
            DependencyResolver.Add(new ExtFreqRefDepInfo(DataDictionary));

            // Attenuation dependencies follow the RF bandwidth center frequency and span. The two
            // Type arrays differ only in their last entry, InternalPreampOnOffDepInfo versus
            // ElecAttenOnDepInfo.
            IFrequencyParameter nr5gBwCenterFrequency = _dataDictionary.SafeGet<IFrequencyParameter>("NR5GRFBWCenterFrequency");
            AttenParamFactory.AddAttenDepInfos(
                DataDictionary, DependencyResolver, nr5gBwCenterFrequency, Span,
                DataDictionary.SafeGet<IBooleanParameter>("Internal Preamp"),
                new Type[] {
                    typeof(PureSuperiorCenterFrequencyDepInfo), 
                    typeof(SpanDepInfo), 
                    typeof(InternalPreampOnOffDepInfo)
                },
                new Type[] {
                    typeof(PureSuperiorCenterFrequencyDepInfo), 
                    typeof(SpanDepInfo), 
                    typeof(ElecAttenOnDepInfo) 
                }
            );
            AttenParamFactory.AddPreAdjustAutoAttenDepInfos(DataDictionary, DependencyResolver, nr5gBwCenterFrequency, Span);

            // Registers the attenuation abort-and-restart infos for this measurement, with the
            // flag set to true.
            AttenParamFactory.AddAttenAbortAndRestartDepInfos(DataDictionary, DependencyResolver, this, true);
        }

        protected override void AddPreSelectorDepInfo()
        {
            // The band-zero check uses the same center frequency and span, with
            // PureSuperiorCenterFrequencyDepInfo and SpanDepInfo listed as its types.
            IFrequencyParameter nr5gBwCenterFrequency = _dataDictionary.SafeGet<IFrequencyParameter>("NR5GRFBWCenterFrequency");
            DependencyResolver.Add(new IsBandZeroDepInfo(DataDictionary, nr5gBwCenterFrequency, Span,
                new Type[] { 
                    typeof(PureSuperiorCenterFrequencyDepInfo), 
                    typeof(SpanDepInfo) 
                })
            );
        }

        protected override void AddMicrowaePathControlDepInfos()
        {
            IFrequencyParameter nr5gbwCenterFrequency = _dataDictionary.SafeGet<IFrequencyParameter>("NR5GRFBWCenterFrequency");
            // No superiors list is given. The low-band bypass info is tied to the RF bandwidth
            // center frequency and to both internal-preamp infos.
            MicrowavePathStateUtility.AddMACSpecificDepInfos(DependencyResolver, this, superiors: null, lnpImplemented: true, mpbImplemented: true,
                argLowBandSwitchBypassDepInfo: new LowBandSwitchBypassDepInfo(DataDictionary, nr5gbwCenterFrequency,
                    new Type[] { 
                        typeof(InternalPreampOnOffDepInfo), 
                        typeof(InternalPreampBandDepInfo), 
                        typeof(PureSuperiorCenterFrequencyDepInfo) 
                    }
                )
            );
        }

        protected override void AdjustDependencyInfosForDerivedClass(List<string> gaInstigators)
        {
            base.AdjustDependencyInfosForDerivedClass(gaInstigators);
            // Adds the NR5G-specific parameters to the base list of instigators.
            gaInstigators.Add("PowerReferenceType");
            gaInstigators.Add("CarrierIndex");

            // Adds sixteen names, "AcpMeasurementNoiseBwDepInfo0" through
            // "AcpMeasurementNoiseBwDepInfo15".
            for (int i = 0; i < 16; i++)
            {
                string strIndex = i.ToString();
                gaInstigators.Add("AcpMeasurementNoiseBwDepInfo" + strIndex);
            }
            NR5GUtils.AddModeSetupParamRestartInstigators(gaInstigators);
        }

        #region offset check
        /// <summary>
        /// override outerOffsets for checking if offset is enabled
        /// </summary>
        /// <param name="offsetSelection"></param>
        /// <param name="offsetSide"></param>
        /// <returns></returns>
        public override bool IsOffsetEnable(Offset offsetSelection, OffsetSideSelection offsetSide)
        {
            // When interference is reported, an outer offset is disabled if its integration band
            // overlaps the interference range. Otherwise the decision goes to the base class.
            EntireCarrierInfo entireCarrierInfo = DataDictionary.SafeGet<EntireCarrierInfo>("EntireCarrierInfo");
            if (entireCarrierInfo.InterferencePresent) // The interference offset steps should be disabled.
            {
                double offsetCenterFreq = CalculateOffsetCenterFrequency(offsetSelection, offsetSide);
                double offsetBW = OffsetIntegrationBandWidth[(int)offsetSelection].Value;
                double leftFreqOffsetBw = offsetCenterFreq - offsetBW / 2;
                double rightFreqOffsetBw = offsetCenterFreq + offsetBW / 2;
                // The overlap test uses strict inequalities. With an offset centered at 10 MHz and
                // a 4 MHz bandwidth, the band is 8 to 12 MHz. Interference from 11 to 15 MHz
                // overlaps and returns false. Interference from 12 to 15 MHz only touches the edge
                // and falls through to the base check.
                if (entireCarrierInfo.InterferenceStartFrequency < rightFreqOffsetBw && entireCarrierInfo.InterferenceStopFrequency > leftFreqOffsetBw)
                {
                    return false;
                }
            }

            return base.IsOffsetEnable(offsetSelection, offsetSide);
        }
        /// <summary>
        /// override innerOffsets for checking if offset is enabled
        /// </summary>
        /// <param name="offsetSelection"></param>
        /// <param name="offsetSide"></param>
        /// <returns></returns>
        protected override bool IsInnerOffsetEnable(Offset offsetSelection, OffsetSideSelection offsetSide)
        {
            // Applies the same overlap rule to inner offsets, using the inner center frequency and
            // the inner integration bandwidth.
            EntireCarrierInfo entireCarrierInfo = DataDictionary.SafeGet<EntireCarrierInfo>("EntireCarrierInfo");
            if (entireCarrierInfo.InterferencePresent) // The interference offset steps should be disabled.
            {
                // The inner offset center is calculated with a third argument of 0.
                double offsetCenterFreq = CalculateInnerOffsetCenterFrequency(offsetSelection, offsetSide, 0);
                double offsetBW = InnerOffsetIntegrationBandWidth[(int)offsetSelection].Value;
                double leftFreqOffsetBw = offsetCenterFreq - offsetBW / 2;
                double rightFreqOffsetBw = offsetCenterFreq + offsetBW / 2;
                if (entireCarrierInfo.InterferenceStartFrequency < rightFreqOffsetBw && entireCarrierInfo.InterferenceStopFrequency > leftFreqOffsetBw)
                {
                    return false;
                }
            }

            return base.IsInnerOffsetEnable(offsetSelection, offsetSide);
        }
        #endregion

        protected override void AddRadioDeviceRestrictDepInfos()
        {
            base.AddRadioDeviceRestrictDepInfos();
            // Limits the radio device choices by the "DemodLinkType" parameter, with Downlink and
            // Uplink as the two values passed.
            RadioDeviceRestrictDepFactory.AddDeps(this, _dependencyResolver
                , "DemodLinkType"
                , NR5GLinkType.Downlink
                , NR5GLinkType.Uplink
            );
        }

        protected override void SetRadioDevicePresetValue()
        {
            base.SetRadioDevicePresetValue();
            // Sets the radio device preset from the same parameter and link-type pair used in
            // AddRadioDeviceRestrictDepInfos, after the base preset has been applied.
            RadioDeviceRestrictDepFactory.SetPresetValue(this, "DemodLinkType"
                , NR5GLinkType.Downlink
                , NR5GLinkType.Uplink
                );
        }

        protected override void AddInnerOffsetPowerRefTypeDepInfosToDR(IFrequencyParameter subblockGap)
        {
            // Builds one set of infos for each Offset enum value. Each integer value becomes a
            // letter starting from 'A' at 0, so an offset whose value is 1 gives names starting
            // with "InnerChannelB".
            int[] offsets = ((Offset[])Enum.GetValues(typeof(Offset))).Cast<int>().ToArray();
            char[] alphabetIndex = offsets.Select(val => (char)(65 + val)).ToArray();
            for (int i = 0; i < offsets.Length; i++)
            {
                string actualArrayName = "InnerChannel" + alphabetIndex[i].ToString();
                string autoPwrRefTypeBSDepInfoName = actualArrayName + "_PowerRefTypeStateDepInfoBS";
                string pwrRefTypeBSArrayDepInfoName = actualArrayName + "_PowerRefTypeDepInfoBS";
                string autoPwrRefTypeMSDepInfoName = actualArrayName + "_PowerRefTypeStateDepInfoMS";
                string pwrRefTypeMSArrayDepInfoName = actualArrayName + "_PowerRefTypeDepInfoMS";
                // For each offset, separate BS and MS auto-state infos are added, wrapping the
                // matching element of each auto power-reference-type array.
                DependencyResolver.Add(new InnerOffsetPowerRefTypeStateDepInfo(autoPwrRefTypeBSDepInfoName, InnerOffsetAutoPowerRefTypeArrayBS[i]));
                DependencyResolver.Add(new InnerOffsetPowerRefTypeStateDepInfo(autoPwrRefTypeMSDepInfoName, InnerOffsetAutoPowerRefTypeArrayMS[i]));
                var bs = new string[] { "SubBlockGap", autoPwrRefTypeBSDepInfoName };
                // Each power-reference-type info takes its offset index and the matching auto
                // array and type array entries, with SubBlockGap and the matching auto-state info
                // named as its superiors.
                DependencyResolver.Add(new InnerOffsetPowerRefTypeDepInfo(pwrRefTypeBSArrayDepInfoName, i, InnerOffsetAutoPowerRefTypeArrayBS[i], InnerOffsetPowerRefTypeArrayBS[i], subblockGap, bs));
                var ms = new string[] { "SubBlockGap", autoPwrRefTypeMSDepInfoName };
                DependencyResolver.Add(new InnerOffsetPowerRefTypeDepInfo(pwrRefTypeMSArrayDepInfoName, i, InnerOffsetAutoPowerRefTypeArrayMS[i], InnerOffsetPowerRefTypeArrayMS[i], subblockGap, ms));
            }
        }

    }
}
