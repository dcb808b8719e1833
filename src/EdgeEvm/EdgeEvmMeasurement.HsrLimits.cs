/*
 * Exposes the remote-control commands for the HSR RMS EVM limits and builds the measurement's
 * state objects. Each of the four Add…HsrCommands methods finds an existing REVM node in the SCPI
 * tree (BTS or MS, normal or extreme). It hangs an "HSRate" child under it whose set and query
 * call matching handler methods. Those handlers map a GsmHsrModSchemeType onto one of three double
 * parameters in the data dictionary, reporting any other scheme through postIllegalParamVal.
 * CreateDataObjects registers the state factories on one StateFactoryManager in a fixed order and
 * disposes the manager once the last factory is added.
 */
using System;
using System.Collections;
using Agilent.Physics;
using BriroDor.Application;
using BriroDor.Dsp;
using BriroDor.GpsaEngine;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.Misc;
using BriroDor.PlatformDatabase;
using BriroDor.Types;
using BriroDor.Vsa;
using BriroDor.Vsa.LTE.UI.ObjectModel;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI.UIAdapters;
using Keysight.Dca.Hooks;
using Keysight.SA.Data;
using EnumParameter = Keysight.Ccl.Api.UI.Scpi.EnumParameter;
using mk = BriroDor.Types.ExtensionMethods;

namespace BriroDor.Measurements.EdgeEvm
{
    public partial class EdgeEvmMeasurement: MeasurementBase
    {
        #region Limit Management SCPI Handlers...
        /// <summary>
        /// Handle setting up the EVM limits
        /// </summary>
        private void AddBtsNormalHsrCommands(ScpiTree theTree)
        {
            // The REVM node must already be in the tree when this runs, because the FindNode
            // result is used at once to attach the child; with ScpiName "X" the path searched is
            // ":CALCulate:X:LIMit:BTS:NORMal:REVM".
            ScpiNode rmsEvmNode = theTree.FindNode(":CALCulate:" + ScpiName + ":LIMit:BTS:NORMal:REVM");
            // Seeding the enum element with Qam16 gives it the GsmHsrModSchemeType type and its
            // starting value.
            EnumParameter modSchemePar = new EnumParameter(new EnumDataElement(GsmHsrModSchemeType.Qam16));
            // The limit element starts at -200 and carries the accuracy given by
            // AccuracyFactory.Fixed(10).
            DecimalNumericParameter<double> limitPar = new DecimalNumericParameter<double>(new DoubleDataElement(-200, AccuracyFactory.Fixed(10)));
            SetBtsNormalHsrRmsEvmLimitDelegate setEvmLimit = new SetBtsNormalHsrRmsEvmLimitDelegate(SetBtsNormalHsrRmsEvmLimit);
            // The data elements are passed in the same order as the parameters of
            // SetBtsNormalHsrRmsEvmLimit (scheme, then limit); swapping them would hand the
            // delegate its arguments in the wrong positions.
            CommandUIAction setAction = new CommandUIAction(setEvmLimit, null, modSchemePar.DataElement, limitPar.DataElement);
            // The command takes two arguments on the SCPI line, the modulation scheme first and
            // the limit value second, matching the element order bound in the action above.
            ScpiCommand syntax = new ScpiCommand(new ScpiParameter[] { modSchemePar, limitPar }, setAction);

            // The query gets its own parameter objects instead of reusing those of the set
            // command, so the two actions keep separate values.
            EnumParameter modSchemeRd = new EnumParameter(new EnumDataElement(GsmHsrModSchemeType.Qam16));
            DecimalNumericParameter<double> rdLimitPar = new DecimalNumericParameter<double>(new DoubleDataElement(-200, AccuracyFactory.Fixed(10)));
            GetBtsNormalHsrRmsEvmLimitDelegate getEvmLimit = new GetBtsNormalHsrRmsEvmLimitDelegate(GetBtsNormalHsrRmsEvmLimit);
            // Unlike CommandUIAction, the result element comes first here: the getter's return
            // value is written into rdLimitPar, and the scheme element supplies its only argument.
            QueryUIAction getAction = new QueryUIAction(getEvmLimit, rdLimitPar.DataElement, modSchemeRd.DataElement);
            // The query takes only the scheme as an argument and answers with the value held in
            // rdLimitPar.
            ScpiQuery query = new ScpiQuery(new ScpiParameter[] { modSchemeRd }, getAction, rdLimitPar);
                    
            // One node carries both forms, so the set and the query share the path ending in
            // ":REVM:HSRate".
            ScpiNode newLimitNode = new ScpiNode("HSRate", syntax, query);
            rmsEvmNode.AddChild(newLimitNode);
        }
        /// <summary>
        /// Looks up all three scheme parameters on every call, although only the one that matches
        /// modScheme is written. For any scheme other than Qpsk, Qam16 or Qam32, nothing is stored
        /// and an illegal-value error is posted instead.
        /// </summary>
        private void SetBtsNormalHsrRmsEvmLimit(GsmHsrModSchemeType modScheme, double limit)
        {
            IDoubleParameter qpskParam = base.DataDictionary.SafeGet<IDoubleParameter>("LimitEvmRmsBtsNormalHsrQpsk");
            IDoubleParameter qam16Param = base.DataDictionary.SafeGet<IDoubleParameter>("LimitEvmRmsBtsNormalHsrQam16");
            IDoubleParameter qam32Param = base.DataDictionary.SafeGet<IDoubleParameter>("LimitEvmRmsBtsNormalHsrQam32");
            switch (modScheme)
            {
                case GsmHsrModSchemeType.Qpsk:
                    qpskParam.Value = limit;
                    break;
                case GsmHsrModSchemeType.Qam16:
                    qam16Param.Value = limit;
                    break;
                case GsmHsrModSchemeType.Qam32:
                    qam32Param.Value = limit;
                    break;
                default:
                    postIllegalParamVal(modScheme);
                    break;
            }
        }
        /// <summary>
        /// Reads back the limit stored for the given scheme from the same three dictionary keys the
        /// setter writes. An unmatched scheme posts the illegal-value error and returns 0, so the
        /// query reply is then 0 rather than a stored limit.
        /// </summary>
        private double GetBtsNormalHsrRmsEvmLimit(GsmHsrModSchemeType modScheme)
        {
            IDoubleParameter qpskParam = base.DataDictionary.SafeGet<IDoubleParameter>("LimitEvmRmsBtsNormalHsrQpsk");
            IDoubleParameter qam16Param = base.DataDictionary.SafeGet<IDoubleParameter>("LimitEvmRmsBtsNormalHsrQam16");
            IDoubleParameter qam32Param = base.DataDictionary.SafeGet<IDoubleParameter>("LimitEvmRmsBtsNormalHsrQam32");
            switch (modScheme)
            {
                case GsmHsrModSchemeType.Qpsk:
                    return qpskParam.Value;
                case GsmHsrModSchemeType.Qam16:
                    return qam16Param.Value;
                case GsmHsrModSchemeType.Qam32:
                    return qam32Param.Value;
                default:
                    postIllegalParamVal(modScheme);
                    return 0;
            }
        }
        /// <summary>
        /// Same build as the BTS normal branch, but the child is attached under the BTS EXTReme
        /// REVM node and routed to the extreme-condition handlers.
        /// </summary>
        private void AddBtsExtremeHsrCommands(ScpiTree theTree)
        {
            ScpiNode rmsEvmNode = theTree.FindNode(":CALCulate:" + ScpiName + ":LIMit:BTS:EXTReme:REVM");
            EnumParameter modSchemePar = new EnumParameter(new EnumDataElement(GsmHsrModSchemeType.Qam16));
            DecimalNumericParameter<double> limitPar = new DecimalNumericParameter<double>(new DoubleDataElement(-200, AccuracyFactory.Fixed(10)));
            SetBtsExtremeHsrRmsEvmLimitDelegate setEvmLimit = new SetBtsExtremeHsrRmsEvmLimitDelegate(SetBtsExtremeHsrRmsEvmLimit);
            CommandUIAction setAction = new CommandUIAction(setEvmLimit, null, modSchemePar.DataElement, limitPar.DataElement);
            ScpiCommand syntax = new ScpiCommand(new ScpiParameter[] { modSchemePar, limitPar }, setAction);

            EnumParameter modSchemeRd = new EnumParameter(new EnumDataElement(GsmHsrModSchemeType.Qam16));
            DecimalNumericParameter<double> rdLimitPar = new DecimalNumericParameter<double>(new DoubleDataElement(-200, AccuracyFactory.Fixed(10)));
            GetBtsExtremeHsrRmsEvmLimitDelegate getEvmLimit = new GetBtsExtremeHsrRmsEvmLimitDelegate(GetBtsExtremeHsrRmsEvmLimit);
            QueryUIAction getAction = new QueryUIAction(getEvmLimit, rdLimitPar.DataElement, modSchemeRd.DataElement);
            ScpiQuery query = new ScpiQuery(new ScpiParameter[] { modSchemeRd }, getAction, rdLimitPar);
                    
            ScpiNode newLimitNode = new ScpiNode("HSRate", syntax, query);
            rmsEvmNode.AddChild(newLimitNode);
        }
        /// <summary>
        /// Writes into the LimitEvmRmsBtsExtremeHsr… keys, so BTS extreme limits stay apart from
        /// the BTS normal ones; unmatched schemes post an error and store nothing.
        /// </summary>
        private void SetBtsExtremeHsrRmsEvmLimit(GsmHsrModSchemeType modScheme, double limit)
        {
            IDoubleParameter qpskParam = base.DataDictionary.SafeGet<IDoubleParameter>("LimitEvmRmsBtsExtremeHsrQpsk");
            IDoubleParameter qam16Param = base.DataDictionary.SafeGet<IDoubleParameter>("LimitEvmRmsBtsExtremeHsrQam16");
            IDoubleParameter qam32Param = base.DataDictionary.SafeGet<IDoubleParameter>("LimitEvmRmsBtsExtremeHsrQam32");
            switch (modScheme)
            {
                case GsmHsrModSchemeType.Qpsk:
                    qpskParam.Value = limit;
                    break;
                case GsmHsrModSchemeType.Qam16:
                    qam16Param.Value = limit;
                    break;
                case GsmHsrModSchemeType.Qam32:
                    qam32Param.Value = limit;
                    break;
                default:
                    postIllegalParamVal(modScheme);
                    break;
            }
        }
        /// <summary>
        /// Returns 0 after posting the illegal-value error when the scheme is not one of the three
        /// handled cases.
        /// </summary>
        private double GetBtsExtremeHsrRmsEvmLimit(GsmHsrModSchemeType modScheme)
        {
            IDoubleParameter qpskParam = base.DataDictionary.SafeGet<IDoubleParameter>("LimitEvmRmsBtsExtremeHsrQpsk");
            IDoubleParameter qam16Param = base.DataDictionary.SafeGet<IDoubleParameter>("LimitEvmRmsBtsExtremeHsrQam16");
            IDoubleParameter qam32Param = base.DataDictionary.SafeGet<IDoubleParameter>("LimitEvmRmsBtsExtremeHsrQam32");
            switch (modScheme)
            {
                case GsmHsrModSchemeType.Qpsk:
                    return qpskParam.Value;
                case GsmHsrModSchemeType.Qam16:
                    return qam16Param.Value;
                case GsmHsrModSchemeType.Qam32:
                    return qam32Param.Value;
                default:
                    postIllegalParamVal(modScheme);
                    return 0;
            }
        }
        /// <summary>
        /// Builds the HSRate set and query pair under the MS NORMal REVM node, with the same
        /// defaults and argument order as the BTS branches.
        /// </summary>
        private void AddMsNormalHsrCommands(ScpiTree theTree)
        {
            ScpiNode rmsEvmNode = theTree.FindNode(":CALCulate:" + ScpiName + ":LIMit:MS:NORMal:REVM");
            EnumParameter modSchemePar = new EnumParameter(new EnumDataElement(GsmHsrModSchemeType.Qam16));
            DecimalNumericParameter<double> limitPar = new DecimalNumericParameter<double>(new DoubleDataElement(-200, AccuracyFactory.Fixed(10)));
            SetMsNormalHsrRmsEvmLimitDelegate setEvmLimit = new SetMsNormalHsrRmsEvmLimitDelegate(SetMsNormalHsrRmsEvmLimit);
            CommandUIAction setAction = new CommandUIAction(setEvmLimit, null, modSchemePar.DataElement, limitPar.DataElement);
            ScpiCommand syntax = new ScpiCommand(new ScpiParameter[] { modSchemePar, limitPar }, setAction);

            EnumParameter modSchemeRd = new EnumParameter(new EnumDataElement(GsmHsrModSchemeType.Qam16));
            DecimalNumericParameter<double> rdLimitPar = new DecimalNumericParameter<double>(new DoubleDataElement(-200, AccuracyFactory.Fixed(10)));
            GetMsNormalHsrRmsEvmLimitDelegate getEvmLimit = new GetMsNormalHsrRmsEvmLimitDelegate(GetMsNormalHsrRmsEvmLimit);
            QueryUIAction getAction = new QueryUIAction(getEvmLimit, rdLimitPar.DataElement, modSchemeRd.DataElement);
            ScpiQuery query = new ScpiQuery(new ScpiParameter[] { modSchemeRd }, getAction, rdLimitPar);
                    
            ScpiNode newLimitNode = new ScpiNode("HSRate", syntax, query);
            rmsEvmNode.AddChild(newLimitNode);
        }
        /// <summary>
        /// Stores into the LimitEvmRmsMsNormalHsr… keys, keeping mobile-station normal limits apart
        /// from the base-station ones.
        /// </summary>
        private void SetMsNormalHsrRmsEvmLimit(GsmHsrModSchemeType modScheme, double limit)
        {
            IDoubleParameter qpskParam = base.DataDictionary.SafeGet<IDoubleParameter>("LimitEvmRmsMsNormalHsrQpsk");
            IDoubleParameter qam16Param = base.DataDictionary.SafeGet<IDoubleParameter>("LimitEvmRmsMsNormalHsrQam16");
            IDoubleParameter qam32Param = base.DataDictionary.SafeGet<IDoubleParameter>("LimitEvmRmsMsNormalHsrQam32");
            switch (modScheme)
            {
                case GsmHsrModSchemeType.Qpsk:
                    qpskParam.Value = limit;
                    break;
                case GsmHsrModSchemeType.Qam16:
                    qam16Param.Value = limit;
                    break;
                case GsmHsrModSchemeType.Qam32:
                    qam32Param.Value = limit;
                    break;
                default:
                    postIllegalParamVal(modScheme);
                    break;
            }
        }
        /// <summary>
        /// Reads the MS normal keys written by SetMsNormalHsrRmsEvmLimit; an unmatched scheme gives
        /// 0 after the error is posted.
        /// </summary>
        private double GetMsNormalHsrRmsEvmLimit(GsmHsrModSchemeType modScheme)
        {
            IDoubleParameter qpskParam = base.DataDictionary.SafeGet<IDoubleParameter>("LimitEvmRmsMsNormalHsrQpsk");
            IDoubleParameter qam16Param = base.DataDictionary.SafeGet<IDoubleParameter>("LimitEvmRmsMsNormalHsrQam16");
            IDoubleParameter qam32Param = base.DataDictionary.SafeGet<IDoubleParameter>("LimitEvmRmsMsNormalHsrQam32");
            switch (modScheme)
            {
                case GsmHsrModSchemeType.Qpsk:
                    return qpskParam.Value;
                case GsmHsrModSchemeType.Qam16:
                    return qam16Param.Value;
                case GsmHsrModSchemeType.Qam32:
                    return qam32Param.Value;
                default:
                    postIllegalParamVal(modScheme);
                    return 0;
            }
        }
        /// <summary>
        /// Builds the last of the four HSRate nodes, under the MS EXTReme REVM node.
        /// </summary>
        private void AddMsExtremeHsrCommands(ScpiTree theTree)
        {
            ScpiNode rmsEvmNode = theTree.FindNode(":CALCulate:" + ScpiName + ":LIMit:MS:EXTReme:REVM");
            EnumParameter modSchemePar = new EnumParameter(new EnumDataElement(GsmHsrModSchemeType.Qam16));
            DecimalNumericParameter<double> limitPar = new DecimalNumericParameter<double>(new DoubleDataElement(-200, AccuracyFactory.Fixed(10)));
            SetMsExtremeHsrRmsEvmLimitDelegate setEvmLimit = new SetMsExtremeHsrRmsEvmLimitDelegate(SetMsExtremeHsrRmsEvmLimit);
            CommandUIAction setAction = new CommandUIAction(setEvmLimit, null, modSchemePar.DataElement, limitPar.DataElement);
            ScpiCommand syntax = new ScpiCommand(new ScpiParameter[] { modSchemePar, limitPar }, setAction);

            EnumParameter modSchemeRd = new EnumParameter(new EnumDataElement(GsmHsrModSchemeType.Qam16));
            DecimalNumericParameter<double> rdLimitPar = new DecimalNumericParameter<double>(new DoubleDataElement(-200, AccuracyFactory.Fixed(10)));
            GetMsExtremeHsrRmsEvmLimitDelegate getEvmLimit = new GetMsExtremeHsrRmsEvmLimitDelegate(GetMsExtremeHsrRmsEvmLimit);
            QueryUIAction getAction = new QueryUIAction(getEvmLimit, rdLimitPar.DataElement, modSchemeRd.DataElement);
            ScpiQuery query = new ScpiQuery(new ScpiParameter[] { modSchemeRd }, getAction, rdLimitPar);
                    
            ScpiNode newLimitNode = new ScpiNode("HSRate", syntax, query);
            rmsEvmNode.AddChild(newLimitNode);
        }
        /// <summary>
        /// Writes into the LimitEvmRmsMsExtremeHsr… keys; an unmatched scheme posts an error and
        /// leaves all three values as they were.
        /// </summary>
        private void SetMsExtremeHsrRmsEvmLimit(GsmHsrModSchemeType modScheme, double limit)
        {
            IDoubleParameter qpskParam = base.DataDictionary.SafeGet<IDoubleParameter>("LimitEvmRmsMsExtremeHsrQpsk");
            IDoubleParameter qam16Param = base.DataDictionary.SafeGet<IDoubleParameter>("LimitEvmRmsMsExtremeHsrQam16");
            IDoubleParameter qam32Param = base.DataDictionary.SafeGet<IDoubleParameter>("LimitEvmRmsMsExtremeHsrQam32");
            switch (modScheme)
            {
                case GsmHsrModSchemeType.Qpsk:
                    qpskParam.Value = limit;
                    break;
                case GsmHsrModSchemeType.Qam16:
                    qam16Param.Value = limit;
                    break;
                case GsmHsrModSchemeType.Qam32:
                    qam32Param.Value = limit;
                    break;
                default:
                    postIllegalParamVal(modScheme);
                    break;
            }
        }
        /// <summary>
        /// Returns the MS extreme limit for the scheme, or 0 after posting the error when the
        /// scheme is not matched.
        /// </summary>
        private double GetMsExtremeHsrRmsEvmLimit(GsmHsrModSchemeType modScheme)
        {
            IDoubleParameter qpskParam = base.DataDictionary.SafeGet<IDoubleParameter>("LimitEvmRmsMsExtremeHsrQpsk");
            IDoubleParameter qam16Param = base.DataDictionary.SafeGet<IDoubleParameter>("LimitEvmRmsMsExtremeHsrQam16");
            IDoubleParameter qam32Param = base.DataDictionary.SafeGet<IDoubleParameter>("LimitEvmRmsMsExtremeHsrQam32");
            switch (modScheme)
            {
                case GsmHsrModSchemeType.Qpsk:
                    return qpskParam.Value;
                case GsmHsrModSchemeType.Qam16:
                    return qam16Param.Value;
                case GsmHsrModSchemeType.Qam32:
                    return qam32Param.Value;
                default:
                    postIllegalParamVal(modScheme);
                    return 0;
            }
        }

        /// <summary>
        /// Static forwarder, so all eight limit handlers report a bad scheme through the one
        /// EdgeEvmUtilities routine.
        /// </summary>
        private static void postIllegalParamVal(Enum enumObj)
        {
            EdgeEvmUtilities.postIllegalParamVal(enumObj);
        }
        #endregion Limit Management SCPI Handlers...
        #region Data Object Management...

        /// <summary>
        /// Handles the allocation and connection of all the important objects.
        /// </summary>
        private void CreateDataObjects()
        {
            // Every factory below is added to this one manager, which is built on the
            // measurement's data dictionary and SCPI extender; the order of the Add calls is the
            // order of registration.
            StateFactoryManager manager = new StateFactoryManager(_dataDictionary, ScpiExtender);

            // First we need the minimum set of states required to
            // control and collect IFData.

            // Diagnostics ... Acquisition Parameters.
            manager.Add(new DiagAcqParamFactory(_dataDictionary, ScpiName, null), true);
            // The diagnostics acquisition event handlers are built from the same DataDictionary
            // and ScpiName that the diagnostics factory above was given.
            m_diagDataAcqEventHandlers = new DiagAcqParamEventHandlers(DataDictionary, ScpiName);
            manager.Add(new EdgeEvmAverageStateFactory(DataDictionary, ScpiName), true);
            manager.Add(new GsmModeParamFactory(this), true);
            manager.Add(new EdgeEvmParameterStateFactory(_dataDictionary), true);

            manager.Add(new AttenParamFactory(_dataDictionary), true);
            manager.Add(new FeGainStateFactory(_dataDictionary), true);
            // Disable the use mechanical atten auto mode.
            IBooleanParameter memAttenAuto = DataDictionary.SafeGet<IBooleanParameter>("UseMechAttenAuto");
            memAttenAuto.DefaultValue = false;
            memAttenAuto.Value = memAttenAuto.DefaultValue;
            manager.Add(new PreselectorParamStateFactory(_dataDictionary), true);
            // The as cast leaves m_preselAdjust null if the "Preselector Adjust" entry is missing
            // or is not an IFrequencyParameter.
            m_preselAdjust = DataDictionary["Preselector Adjust"] as IFrequencyParameter;
            this._preselectorEvents = new PreselectorParamEvents(this.DataDictionary, this.EventsManager);
            manager.Add(new MicrowavePathStateFactory(_dataDictionary), true);
            TriggerSource[] sources;
            PeriodTrigSyncSource psync;
            Hashtable PlatformDatabase = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            // This platform-database flag picks which trigger sources and periodic sync source the
            // trigger factory receives.
            bool frameTrigExists = mk.SafeGet<bool>(PlatformDatabase, "Protocol FrameAligned Event Available", false, true);
            // With the frame-aligned event, the only source offered is TriggerSource.Lte, and the
            // periodic trigger syncs to the start of frame. Without it, Video and Periodic are
            // offered, and the periodic trigger syncs to the start of sweep.
            if (frameTrigExists)
            {
                sources = new TriggerSource[] { TriggerSource.Lte };
                psync = PeriodTrigSyncSource.StartOfFrameTrigger;
            }
            else
            {
                sources = new TriggerSource[] { TriggerSource.Video, TriggerSource.Periodic };
                psync = PeriodTrigSyncSource.StartOfSweepTrigger;
            }
            // The trigger factory gets the chosen sources and sync mode, plus
            // MeasConfig.SupportBBIQ, which controls whether baseband IQ support is included.
            TriggerParamFactory trigFactory = new TriggerParamFactory(
                _dataDictionary, ScpiName, true, true, MeasConfig.SupportBBIQ, sources, psync, false, true,false);
            manager.Add(trigFactory, true);
            // Trigger parameter events are created after the trigger factory has been added to the
            // manager, and are wired to the measurement's EventsManager.
            this._triggerParamEvents = new TriggerParamEvents(this.DataDictionary, this.EventsManager);
            TriggerUtils.SetMeasurementSupportsTriggerSource(_dataDictionary, TriggerSource.NR5G, false);// Remove NR5G trigger source as it is implemented only in VSA MIMO measurements
            TriggerUtils.SetMeasurementSupportsTriggerSource(_dataDictionary, TriggerSource.Nr5gheaderdect, false);// Remove NR5G trigger source as it is implemented only in VSA MIMO measurements
            manager.Add(new EdgeEvmDisplayStateFactory(), true);
            manager.Add(new BBIQRangeParamFactory(_dataDictionary, false, "EEVM"), true);
            manager.Add(new EdgeEvmResultStateFactory(), true);
            
            // The marker data handler has to exist before the marker factory, because that factory
            // takes it as an argument. Both are given EdgeEvmMarkerDataHandler.MARKER_NUM, so
            // their marker counts match.
            m_markerDataHandler = new EdgeEvmMarkerDataHandler(EdgeEvmMarkerDataHandler.MARKER_NUM, this);
            manager.Add(new EdgeEvmMarkerStateFactory("EEVM",EdgeEvmMarkerDataHandler.MARKER_NUM, this, m_markerDataHandler), true);

            // The manager is disposed only after the last factory, the marker factory, has been
            // added; any factory registered after this call would not go through it.
            manager.Dispose();

        }
        #endregion Data Object Management...
    }
}
