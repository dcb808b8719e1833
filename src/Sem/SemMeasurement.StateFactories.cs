/*
 * Sets up the Spectrum Emission Mask measurement's parameter state. It does this by adding state
 * factories to the given StateFactoryManager, fetching the parameters they expose from
 * DataDictionary into fields, and applying mode-dependent defaults. The measurement mode decides
 * which branches run: trigger timer and gate holdoff defaults, SAMS attenuation and ESC
 * parameters, the WLAN microwave path variant, WiMAXOFDMA gate defaults, and the inner-segment
 * offset set used when SemUtilities.SupportNonContiguous allows it. The sweep-point arrays created
 * here are passed to both the carrier factory and the offset factories, so those factories work on
 * the same instances. Order matters: each group of lookups follows the Add of its factory, and a
 * later assignment to a parameter replaces an earlier one.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Resources;
using System.Threading;
using System.Windows.Automation;

using BriroDor.Application;
using BriroDor.Instrument;
using BriroDor.Instrument.Shared;
using BriroDor.PlatformDatabase;
using BriroDor.Data;
using Keysight.SA.Data;
using BriroDor.Dsp;
using BriroDor.Display;
using BriroDor.InstInterfaces;
using BriroDor.Hooks;
using BriroDor.Types;
using BriroDor.UI;
using Keysight.Dca.Hooks;
using BriroDor.Graph.DrawEngine;

using BriroDor.Measurements.Common;

namespace BriroDor.Measurements.Sem
{
    /// <summary>
    /// This class represents the Spectrum Emission Mask Measurement interface
    /// </summary>
    public partial class SemMeasurement : MeasurementBase
    {
        #region Protected
        /// <summary>
        /// This method creates all the state factories to represent the state of a measurement.
        /// </summary>
        protected virtual void CreateStateFactories(StateFactoryManager stateFactoryManager)
        {
            // Adds the center-frequency factory first. Its last argument is true only when the
            // mode value equals MeasMode.SAMS. m_measMode.Value is read here without a null check,
            // so m_measMode must already be set when this method runs.
            stateFactoryManager.Add(new SemCenterFreqStateFactory(DataDictionary, ParentApplication, (MeasMode)this.m_measMode.Value, m_measMode.Value.Equals(MeasMode.SAMS)), true);  
            // Caches the step parameter and its on/off state by key. The key strings must match
            // those under which the entries were stored, or SafeGet will not find them.
            m_centerFrequencyStep = DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency Step");
            m_centerFrequencyStepState = DataDictionary.SafeGet<IBooleanParameter>("Center Frequency Step State");
            // The two trigger calls keep this order: trigger parameter setup first, then the
            // supported-source setting.
            CreateTriggerParams(stateFactoryManager);
            SetSupportedTriggerSource();
            
            // Fetched once here because both branches of the later WiMAXOFDMA test write its
            // default and value, so this lookup has to stay above that test.
            ITimeParameter GateFrameSyncHoldoff = DataDictionary.SafeGet<ITimeParameter>("GateFrameSyncHoldoff");
            // Mode-specific periodic timer defaults. Each pair sets DefaultValue and then Value to
            // the same number, so the default and the live setting start equal. This test reads
            // _measMode, while some later tests read m_measMode.Value.
            if (this._measMode == MeasMode.WiMAXOFDMA)
            {
                IEnumParameter periodicTimerSyncSource = DataDictionary.SafeGet<IEnumParameter>("Periodic Timer Sync Source");
                periodicTimerSyncSource.DefaultValue = PeriodTrigSyncSource.Slot;
                periodicTimerSyncSource.Value = PeriodTrigSyncSource.Slot;

                ITimeParameter periodicTimerPeriod = DataDictionary.SafeGet<ITimeParameter>("Periodic Timer Period");
                // In this branch nothing later in the method touches Periodic Timer Period, so
                // 0.005 is the period that remains.
                periodicTimerPeriod.DefaultValue = 0.005;
                periodicTimerPeriod.Value = 0.005;
            }
            if (this._measMode == MeasMode.CDMA1XEVDO)
            {
                // Only CDMA1XEVDO mode assigns m_PreDefinedOI. In every other mode this method
                // leaves that field unassigned.
                m_PreDefinedOI = DataDictionary.SafeGet<IEnumParameter>("CDMA1XEVDO_Mode_Pre-Defined Interval/Offset");
                ITimeParameter periodicTimerPeriod = DataDictionary.SafeGet<ITimeParameter>("Periodic Timer Period");
                periodicTimerPeriod.DefaultValue = 0.02666666666666667;
                periodicTimerPeriod.Value = 0.02666666666666667;
                // As in the first WiMAXOFDMA branch, CDMA1XEVDO sets the sync source to Slot for
                // both default and value, and no later step changes it for this mode.
                IEnumParameter periodicTimerSyncSource = DataDictionary.SafeGet<IEnumParameter>("Periodic Timer Sync Source");
                periodicTimerSyncSource.DefaultValue = PeriodTrigSyncSource.Slot;
                periodicTimerSyncSource.Value = PeriodTrigSyncSource.Slot;
            }

            // The attenuation factory is added here, before the SAMS block further down calls
            // AttenParamFactory.SetDefaultValuesForSAMS on the same DataDictionary. Those SAMS
            // defaults are therefore applied after this factory is in the manager.
            stateFactoryManager.Add(new AttenParamFactory(DataDictionary), true);
            stateFactoryManager.Add(new FeGainStateFactory(DataDictionary), true);
            if (this._measMode == MeasMode.WiMAXOFDMA)
            {
                // This block runs after the earlier WiMAXOFDMA block. PreEvent therefore replaces
                // Slot, and it is the sync source default and value left when this method returns.
                IEnumParameter periodicTimerSyncSource = DataDictionary.SafeGet<IEnumParameter>("Periodic Timer Sync Source");
                periodicTimerSyncSource.DefaultValue = PeriodTrigSyncSource.PreEvent;
                periodicTimerSyncSource.Value = PeriodTrigSyncSource.PreEvent;

                // WiMAXOFDMA also turns GateFrameSyncHoldoffState on. Other modes do not set this
                // flag here.
                IBooleanParameter gateFrameSyncHoldoffState = DataDictionary.SafeGet<IBooleanParameter>("GateFrameSyncHoldoffState");
                gateFrameSyncHoldoffState.DefaultValue = true;
                gateFrameSyncHoldoffState.Value = true;

                // 7 / 7000.0 evaluates to 0.001. The .0 forces floating-point division; integer
                // division 7 / 7000 would give 0.
                GateFrameSyncHoldoff.DefaultValue = 7 / 7000.0;
                GateFrameSyncHoldoff.Value = 7 / 7000.0;
            }
            else
            {
                // Every mode other than WiMAXOFDMA, including SAMS, WLAN and CDMA1XEVDO, gets
                // 0.004 as the holdoff default and value.
                GateFrameSyncHoldoff.DefaultValue = 0.004;
                GateFrameSyncHoldoff.Value = 0.004;
            }
            // UseMechAttenAuto is set off, as both default and current value, in every mode. The
            // SAMS attenuation call that follows runs after this assignment.
            IBooleanParameter UseMechAttenAutoOn = DataDictionary.SafeGet<IBooleanParameter>("UseMechAttenAuto");
            UseMechAttenAutoOn.DefaultValue = false;
            UseMechAttenAutoOn.Value = false;


            // In SAMS mode, apply the SAMS attenuation defaults.
            if (m_measMode != null && (MeasMode)m_measMode.Value == MeasMode.SAMS)
            {
                // This static call acts directly on DataDictionary rather than through the factory
                // instance added above.
                AttenParamFactory.SetDefaultValuesForSAMS(DataDictionary);
            }

            
            // The preselector factory is added before Preselector Adjust is fetched.
            // PreselectorParamEvents is built from the same DataDictionary and EventsManager, so
            // the events object and the cached field use the same dictionary the factory was
            // given.
            PreselectorParamStateFactory preselectorParamStateFactory = new PreselectorParamStateFactory(DataDictionary);
            stateFactoryManager.Add(preselectorParamStateFactory, true);
            m_preselectorAdjust = DataDictionary.SafeGet<IFrequencyParameter>("Preselector Adjust");
            _preselectorEvents = new PreselectorParamEvents(DataDictionary, EventsManager);
            
            // WLAN mode uses the four-argument MicrowavePathStateFactory constructor with false,
            // true, true. Every other mode uses the one-argument constructor.
            if ((MeasMode)m_measMode.Value == MeasMode.WLAN)
            {
                stateFactoryManager.Add(new MicrowavePathStateFactory(DataDictionary, false, true, true), true);
            }
            else
            {
                stateFactoryManager.Add(new MicrowavePathStateFactory(DataDictionary), true);
            }

            // SAMS related ESC services
            if ((MeasMode)m_measMode.Value == MeasMode.SAMS)
            {
                // Only SAMS mode adds the ESC local parameter factory and creates its events
                // object, both holding a reference to this measurement. In other modes
                // _escMeasLocalParamEvents is not assigned here.
                stateFactoryManager.Add(new EscMeasLocalParamFactory(this, DataDictionary), true);
                _escMeasLocalParamEvents = new EscMeasLocalParamEvents(this, DataDictionary, EventsManager);
            }

            // A standalone integer parameter holding 2001 under the key internalSweepPoints. It is
            // not added to DataDictionary here; its only use in this method is as an argument to
            // the gate factory below.
            IIntParameter sweepTimeSweepPoints = new IntParameter();
            sweepTimeSweepPoints.Value = 2001;
            sweepTimeSweepPoints.SaveRecallType = (int)ScpiSaveRecallPropertyName.NceRecall;
            sweepTimeSweepPoints.Key = "internalSweepPoints";


            // The gate factory gets ScpiName, false, the sweepTimeSweepPoints parameter and the
            // four flags named by the inline comments. GateParamEvents is created right after it
            // on the same dictionary and events manager.
            stateFactoryManager.Add(new GateParamFactory(DataDictionary, ScpiName, false, sweepTimeSweepPoints, /*_isMath*/true, /*_supportsFastSweepTime*/true, /*_supportsGapNFrames*/false,/* _supportsGateTrace*/true), true);
            m_gateParamEvents = new GateParamEvents(this.DataDictionary, this.EventsManager);
            // These gate lookups use the untyped SafeGet and cast with as. When an entry is not of
            // the named interface type, the field becomes null instead of an InvalidCastException
            // being thrown.
            m_GateState = DataDictionary.SafeGet("GateState") as IBooleanParameter;
            m_GateMethod = DataDictionary.SafeGet("GateMethod") as IEnumParameter;
            m_GateView = DataDictionary.SafeGet("GateView") as IBooleanParameter;
            m_GateSweepTime = DataDictionary.SafeGet("GateViewSweepTime") as ITimeParameter;
            m_GateDelay = DataDictionary.SafeGet("GateDelay") as ITimeParameter;
            m_GateLength = DataDictionary.SafeGet("GateLength") as ITimeParameter;
            m_GateSource = DataDictionary.SafeGet("GateSource") as IEnumParameter;
            m_GateControl = DataDictionary.SafeGet("GateControl") as IEnumParameter;
            m_GatePolarity = DataDictionary.SafeGet("GatePolarity") as IEnumParameter;
            m_GateReference = DataDictionary.SafeGet("GateReference") as ITimeParameter;
            m_GateMinFast = DataDictionary.SafeGet("GateMinFast") as ITimeParameter;
            m_CompensatedGateDelay = DataDictionary.SafeGet("CompensatedGateDelay") as ITimeParameter;
            m_CompensatedGateLength = DataDictionary.SafeGet("CompensatedGateLength") as ITimeParameter;

            // making new keys because we need to save the values to be restored if some users switch to GwS from others.
            m_GateFilterType = new EnumParameter<FilterType>(true, null);
            // Gaussian is the default shape. Unlike the gate fields fetched above, this parameter
            // is created in this method and is not added to DataDictionary here.
            m_GateFilterType.Key = "SemGateViewRbwShape";
            m_GateFilterType.DefaultValue = FilterType.Gaussian;
            m_GateFilterType.SaveRecallType = (int)ScpiSaveRecallPropertyName.NceRecall;

            // The trace type factory is added before Trace Type is cached in m_TraceType.
            stateFactoryManager.Add(new TraceTypeSOAppsStateFactory(DataDictionary, ScpiName), true);
            m_TraceType = DataDictionary.SafeGet<IEnumParameter>("Trace Type");
            if (this._measMode == MeasMode.WiMAXOFDMA)
            {
                // WiMAXOFDMA gate defaults. Only DefaultValue is set on source, delay, length and
                // sweep time, not Value; the compensation enum below gets both. Worked values: 71
                // / 1000000.0 is 0.000071, 50 / 1000000.0 is 0.00005 and 5 / 1000.0 is 0.005.
                m_GateSource.DefaultValue = TriggerSource.ExternalFrontPanel;
                m_GateDelay.DefaultValue = 71 / 1000000.0;
                m_GateLength.DefaultValue = 50 / 1000000.0;
                m_GateSweepTime.DefaultValue = 5 / 1000.0;

                IEnumParameter gateDelayCompensation_Param = DataDictionary.SafeGet("GateDelayCompensation") as IEnumParameter;
                // GateDelayCompensation is the one gate entry checked for null before use. When
                // the lookup or the as cast yields null, its default and value are left unchanged.
                if (gateDelayCompensation_Param != null)
                {
                    gateDelayCompensation_Param.DefaultValue = GateDelayCompensation.GateDelay;
                    gateDelayCompensation_Param.Value = GateDelayCompensation.GateDelay;
                }
            }

            // Measurement specific factories - set up Marker State Factory
            m_markerDataHandler = new SemMarkerDataHandlerSpectrum(TOTAL_MARKER_NUM, DataDictionary, new global::System.Func<double, double>(this.CalcMarkerYValue));
            // The marker handler built just above gets CalcMarkerYValue as a Func<double, double>,
            // so marker Y values come from that method. The common marker factory receives the
            // same handler and TOTAL_MARKER_NUM, with Trace1 as its trace argument.
            stateFactoryManager.Add(new CommonMarkerStateFactory(ScpiName, TOTAL_MARKER_NUM, typeof(ExtendedAmplitudeParameterArray), typeof(ExtendedFrequencyParameterArray), MarkerTraceEnum.Trace1, m_markerDataHandler, DataDictionary), true);
            // Removes the ReferenceTo entry from this measurement's SCPI table. The entry is
            // looked up through the DataDictionary indexer rather than SafeGet, after the marker
            // factory has been added.
            this.ScpiTable.Remove(DataDictionary["ReferenceTo"]);

            // remove the MarkerTraceEnum because the Mask suite doesn't have trace selector...
            this.ScpiTable.Remove(DataDictionary["MarkerTraceEnum"]);
            
            // the following scpi command is originally defined through common marker state factory. But the definition is moved from 
            // the SEM tree root ":CALCulate:MARKer<>:AOFF" to the one just under ":CALCulate" because of keeping consistency among the mask test apps.
            m_MarkerAllOff = new ImmediateAction();

            // The concatenation yields :CALCulate:SEMask:MARKer<>:AOFF. That command is bound to
            // m_MarkerAllOff, and the action is then added to DataDictionary under AllOffAction.
            string command = ":CALCulate:" + "SEMask" + ":MARKer<>:AOFF";
            ScpiExtender.SetImmediateActionCommand(m_MarkerAllOff, command);
            DataDictionary.Add("AllOffAction", m_MarkerAllOff);

            // Add Parameter state factories
            m_sweepPointsBts = new IntParameterArray();
            // Bts sweep point counts: default 1001, range 2 to MAX_ACQUISITION_TRACE_POINTS. Size
            // is NUM_OF_OFFSETS + 1, one more than the offset count; for example, with 5 offsets
            // the array holds 6 entries.
            m_sweepPointsBts.Key = "SweepPointsBts";
            m_sweepPointsBts.DefaultValue = 1001;
            m_sweepPointsBts.MinimumValue = 2;
            m_sweepPointsBts.MaximumValue = MAX_ACQUISITION_TRACE_POINTS;
            m_sweepPointsBts.SaveRecallType = (int)ScpiSaveRecallPropertyName.MeasParamSetupRecall;
            m_sweepPointsBts.Size = NUM_OF_OFFSETS + 1;

            // Mirrors m_sweepPointsBts for Ms with the same default, bounds, recall type and size.
            // Both arrays are passed to the carrier factory and to the outer offset factory, so
            // those factories share these instances.
            m_sweepPointsMs = new IntParameterArray();
            m_sweepPointsMs.Key = "SweepPointsMs";
            m_sweepPointsMs.DefaultValue = 1001;
            m_sweepPointsMs.MinimumValue = 2;
            m_sweepPointsMs.MaximumValue = MAX_ACQUISITION_TRACE_POINTS;
            m_sweepPointsMs.SaveRecallType = (int)ScpiSaveRecallPropertyName.MeasParamSetupRecall;
            m_sweepPointsMs.Size = NUM_OF_OFFSETS + 1;
            // sweep points for inner segments
            if (SemUtilities.SupportNonContiguous(_measMode))
            {
                // Inner-segment arrays exist only when SupportNonContiguous returns true for
                // _measMode. Their Size is NUM_OF_OFFSETS, one less than the outer arrays, so with
                // 5 offsets they hold 5 entries.
                m_sweepPointsInnerBts = new IntParameterArray();
                m_sweepPointsInnerBts.Key = "InnerSweepPointsBts";
                m_sweepPointsInnerBts.DefaultValue = 1001;
                m_sweepPointsInnerBts.MinimumValue = 2;
                m_sweepPointsInnerBts.MaximumValue = MAX_ACQUISITION_TRACE_POINTS;
                m_sweepPointsInnerBts.SaveRecallType = (int)ScpiSaveRecallPropertyName.MeasParamSetupRecall;
                m_sweepPointsInnerBts.Size = NUM_OF_OFFSETS;

                m_sweepPointsInnerMs = new IntParameterArray();
                m_sweepPointsInnerMs.Key = "InnerSweepPointsMs";
                m_sweepPointsInnerMs.DefaultValue = 1001;
                m_sweepPointsInnerMs.MinimumValue = 2;
                m_sweepPointsInnerMs.MaximumValue = MAX_ACQUISITION_TRACE_POINTS;
                m_sweepPointsInnerMs.SaveRecallType = (int)ScpiSaveRecallPropertyName.MeasParamSetupRecall;
                m_sweepPointsInnerMs.Size = NUM_OF_OFFSETS;
            }

            // state factories for carrier

            #region Parameter state factories
            stateFactoryManager.Add(new SemCarrierParamStateFactory(DataDictionary, m_measMode, m_sweepPointsBts, m_sweepPointsMs), true);

            // Carrier parameters are read after SemCarrierParamStateFactory, built with m_measMode
            // and both outer sweep point arrays, is added. Most are per-index arrays, while
            // PowerReference, ChanPwrRefAuto, PSDReference and PeakReference are single
            // parameters.
            m_ChanIntegBW = DataDictionary.SafeGet<IFrequencyParameterArray>("ChanIntegBW");
            m_ChanSpan = DataDictionary.SafeGet<IFrequencyParameterArray>("ChanSpan");
            m_ChanSweepTime = DataDictionary.SafeGet<ITimeParameterArray>("ChanSweepTime");
            m_ChanSweepTimeAuto = DataDictionary.SafeGet<IBooleanParameterArray>("ChanSweepTimeAuto");
            m_ChanResBW = DataDictionary.SafeGet<IFrequencyParameterArray>("ChanResBW");
            m_ChanResBWAuto = DataDictionary.SafeGet<IBooleanParameterArray>("ChanResBWAuto");
            m_ChanVideoBW = DataDictionary.SafeGet<IFrequencyParameterArray>("ChanVideoBW");
            m_ChanVideoBWAuto = DataDictionary.SafeGet<IBooleanParameterArray>("ChanVideoBWAuto");
            m_ChanVbwRbwRatio = DataDictionary.SafeGet<IDoubleParameterArray>("ChanVbwRbwRatio");
            m_ChanVbwRbwRatioAuto = DataDictionary.SafeGet<IBooleanParameterArray>("ChanVbwRbwRatioAuto");
            m_ChanPwrRef = DataDictionary.SafeGet<IAmplitudeParameter>("PowerReference");
            m_ChanPwrRefAuto = DataDictionary.SafeGet<IBooleanParameter>("ChanPwrRefAuto");
            m_ChanPSDRef = DataDictionary.SafeGet<IAmplitudeParameter>("PSDReference");
            m_ChanPeakRef = DataDictionary.SafeGet<IAmplitudeParameter>("PeakReference");
            // The channel sweep type is stored under the plain key Sweep Type, with no Chan
            // prefix.
            m_ChanSweepType = DataDictionary.SafeGet<IEnumParameterArray>("Sweep Type");


            // state factories for offsets
            stateFactoryManager.Add(new SemOffsetLimitParamStateFactory(DataDictionary, m_sweepPointsBts, m_sweepPointsMs, NUM_OF_OFFSETS, false), true);

            // Offset entries follow the outer SemOffsetLimitParamStateFactory, built with the
            // outer sweep point arrays, NUM_OF_OFFSETS and false as its last argument. Most
            // settings come as three entries: a Bts array, an Ms array and a ListArray.
            m_OffsetSelection = DataDictionary.SafeGet<IEnumParameter>("OffsetSelection");
            m_OffsetStateArrayBTS = DataDictionary.SafeGet<IBooleanParameterArray>("OffsetStateBTS");
            m_OffsetStateArrayMS = DataDictionary.SafeGet<IBooleanParameterArray>("OffsetStateMS");
            // The key m_OffsetStateListArray is used exactly as written, since SafeGet matches on
            // this text.
            m_OffsetStateListArray = DataDictionary.SafeGet<IListParameterArray>("m_OffsetStateListArray");
            m_OffsetStartFrequencyArrayBTS = DataDictionary.SafeGet<IFrequencyParameterArray>("OffsetStartFrequencyBTS");
            m_OffsetStartFrequencyArrayMS = DataDictionary.SafeGet<IFrequencyParameterArray>("OffsetStartFrequencyMS");
            m_OffsetStartFrequencyListArray = DataDictionary.SafeGet<IListParameterArray>("OffsetStartFrequencyListArray");
            m_OffsetStopFrequencyArrayBTS = DataDictionary.SafeGet<IFrequencyParameterArray>("OffsetStopFrequencyBTS");
            m_OffsetStopFrequencyArrayMS = DataDictionary.SafeGet<IFrequencyParameterArray>("OffsetStopFrequencyMS");
            m_OffsetStopFrequencyListArray = DataDictionary.SafeGet<IListParameterArray>("OffsetStopFrequencyListArray");
            m_OffsetRelativeAttenuationArrayBTS = DataDictionary.SafeGet<IRelativeAmplitudeParameterArray>("OffsetRelativeAttenuationBTS");
            m_OffsetRelativeAttenuationArrayMS = DataDictionary.SafeGet<IRelativeAmplitudeParameterArray>("OffsetRelativeAttenuationMS");
            m_OffsetRelativeAttenuationListArray = DataDictionary.SafeGet<IListParameterArray>("OffsetRelativeAttenuationListArray");
            m_OffsetSideArrayBTS = DataDictionary.SafeGet<IEnumParameterArray>("OffsetSideBTS");
            m_OffsetSideArrayMS = DataDictionary.SafeGet<IEnumParameterArray>("OffsetSideMS");
            m_OffsetSideListArray = DataDictionary.SafeGet<IListParameterArray>("OffsetSideListArray");
            m_OffsetSweepTimeArrayBTS = DataDictionary.SafeGet<ITimeParameterArray>("OffsetSweepTimeBTS");
            m_OffsetSweepTimeArrayMS = DataDictionary.SafeGet<ITimeParameterArray>("OffsetSweepTimeMS");
            m_OffsetSweepTimeListArray = DataDictionary.SafeGet<IListParameterArray>("OffsetSweepTimeListArray");
            m_OffsetSweepTimeAutoArrayBTS = DataDictionary.SafeGet<IBooleanParameterArray>("OffsetSweepTimeAutoBTS");
            m_OffsetSweepTimeAutoArrayMS = DataDictionary.SafeGet<IBooleanParameterArray>("OffsetSweepTimeAutoMS");
            m_OffsetSweepTimeAutoListArray = DataDictionary.SafeGet<IListParameterArray>("OffsetSweepTimeAutoListArray");
            m_OffsetResolutionBWArrayBTS = DataDictionary.SafeGet<IFrequencyParameterArray>("OffsetResolutionBWBTS");
            m_OffsetResolutionBWArrayMS = DataDictionary.SafeGet<IFrequencyParameterArray>("OffsetResolutionBWMS");
            m_OffsetResolutionBWListArray = DataDictionary.SafeGet<IListParameterArray>("OffsetResolutionBWListArray");
            m_OffsetResolutionBWAutoArrayBTS = DataDictionary.SafeGet<IBooleanParameterArray>("OffsetResolutionBWAutoBTS");
            m_OffsetResolutionBWAutoArrayMS = DataDictionary.SafeGet<IBooleanParameterArray>("OffsetResolutionBWAutoMS");
            m_OffsetResolutionBWAutoListArray = DataDictionary.SafeGet<IListParameterArray>("OffsetResolutionBWAutoListArray");
            m_OffsetMeasBWArrayBTS = DataDictionary.SafeGet<IIntParameterArray>("OffsetMeasBWBTS");
            m_OffsetMeasBWArrayMS = DataDictionary.SafeGet<IIntParameterArray>("OffsetMeasBWMS");
            m_OffsetMeasBWListArray = DataDictionary.SafeGet<IListParameterArray>("OffsetMeasBWListArray");
            m_OffsetVideoBWArrayBTS = DataDictionary.SafeGet<IFrequencyParameterArray>("OffsetVideoBWBTS");
            m_OffsetVideoBWArrayMS = DataDictionary.SafeGet<IFrequencyParameterArray>("OffsetVideoBWMS");
            m_OffsetVideoBWListArray = DataDictionary.SafeGet<IListParameterArray>("OffsetVideoBWListArray");
            m_OffsetVideoBWAutoArrayBTS = DataDictionary.SafeGet<IBooleanParameterArray>("OffsetVideoBWAutoBTS");
            m_OffsetVideoBWAutoArrayMS = DataDictionary.SafeGet<IBooleanParameterArray>("OffsetVideoBWAutoMS");
            m_OffsetVideoBWAutoListArray = DataDictionary.SafeGet<IListParameterArray>("OffsetVideoBWAutoListArray");
            m_OffsetVbwRbwRatioArrayBTS = DataDictionary.SafeGet<IDoubleParameterArray>("OffsetVbwRbwRatioBTS");
            m_OffsetVbwRbwRatioArrayMS = DataDictionary.SafeGet<IDoubleParameterArray>("OffsetVbwRbwRatioMS");
            m_OffsetVbwRbwRatioListArray = DataDictionary.SafeGet<IListParameterArray>("OffsetVbwRbwRatioListArray");
            m_OffsetVbwRbwRatioAutoArrayBTS = DataDictionary.SafeGet<IBooleanParameterArray>("OffsetVbwRbwRatioAutoBTS");
            m_OffsetVbwRbwRatioAutoArrayMS = DataDictionary.SafeGet<IBooleanParameterArray>("OffsetVbwRbwRatioAutoMS");
            m_OffsetVbwRbwRatioAutoListArray = DataDictionary.SafeGet<IListParameterArray>("OffsetVbwRbwRatioAutoListArray");
            m_OffsetLimitAbsStartArrayBTS = DataDictionary.SafeGet<IAmplitudeParameterArray>("OffsetLimitAbsStartBTS");
            m_OffsetLimitAbsStartArrayMS = DataDictionary.SafeGet<IAmplitudeParameterArray>("OffsetLimitAbsStartMS");
            m_OffsetLimitAbsStartListArray = DataDictionary.SafeGet<IListParameterArray>("OffsetLimitAbsStartListArray");
            m_OffsetLimitAbsStopArrayBTS = DataDictionary.SafeGet<IAmplitudeParameterArray>("OffsetLimitAbsStopBTS");
            m_OffsetLimitAbsStopArrayMS = DataDictionary.SafeGet<IAmplitudeParameterArray>("OffsetLimitAbsStopMS");
            m_OffsetLimitAbsStopListArray = DataDictionary.SafeGet<IListParameterArray>("OffsetLimitAbsStopListArray");
            m_OffsetLimitAbsStopAutoArrayBTS = DataDictionary.SafeGet<IBooleanParameterArray>("OffsetLimitAbsStopAutoBTS");
            m_OffsetLimitAbsStopAutoArrayMS = DataDictionary.SafeGet<IBooleanParameterArray>("OffsetLimitAbsStopAutoMS");
            m_OffsetLimitAbsStopAutoListArray = DataDictionary.SafeGet<IListParameterArray>("OffsetLimitAbsStopAutoListArray");
            m_OffsetLimitRelStartArrayBTS = DataDictionary.SafeGet<IRelativeAmplitudeParameterArray>("OffsetLimitRelStartBTS");
            m_OffsetLimitRelStartArrayMS = DataDictionary.SafeGet<IRelativeAmplitudeParameterArray>("OffsetLimitRelStartMS");
            m_OffsetLimitRelStartListArray = DataDictionary.SafeGet<IListParameterArray>("OffsetLimitRelStartListArray");
            m_OffsetLimitRelStopArrayBTS = DataDictionary.SafeGet<IRelativeAmplitudeParameterArray>("OffsetLimitRelStopBTS");
            m_OffsetLimitRelStopArrayMS = DataDictionary.SafeGet<IRelativeAmplitudeParameterArray>("OffsetLimitRelStopMS");
            m_OffsetLimitRelStopListArray = DataDictionary.SafeGet<IListParameterArray>("OffsetLimitRelStopListArray");
            m_OffsetLimitRelStopAutoArrayBTS = DataDictionary.SafeGet<IBooleanParameterArray>("OffsetLimitRelStopAutoBTS");
            m_OffsetLimitRelStopAutoArrayMS = DataDictionary.SafeGet<IBooleanParameterArray>("OffsetLimitRelStopAutoMS");
            m_OffsetLimitRelStopAutoListArray = DataDictionary.SafeGet<IListParameterArray>("OffsetLimitRelStopAutoListArray");
            m_OffsetLimitFailMaskArrayBTS = DataDictionary.SafeGet<IEnumParameterArray>("OffsetLimitFailMaskBTS");
            m_OffsetLimitFailMaskArrayMS = DataDictionary.SafeGet<IEnumParameterArray>("OffsetLimitFailMaskMS");
            m_OffsetLimitFailMaskListArray = DataDictionary.SafeGet<IListParameterArray>("OffsetLimitFailMaskListArray");
            // From here the entries are no longer Bts/Ms/ListArray triples: the frequency-define
            // array, uncal flags, filter types, the start/stop offset frequency, the span read
            // under MaxSpanUpperSide, and sweep types.
            m_OffsetFreqDefineArray = DataDictionary.SafeGet<IEnumParameterArray>("OffsetFreqDefineArray");
            m_OffsetMeasUncalArrayBTS = DataDictionary.SafeGet<IBooleanParameterArray>("OffsetMeasUncalArrayBTS");
            m_OffsetMeasUncalArrayMS = DataDictionary.SafeGet<IBooleanParameterArray>("OffsetMeasUncalArrayMS");
            // Filter type arrays, StartAndStopOffsetFreq and MaxSpanUpperSide are fetched only for
            // the outer offsets. The inner block below has no matching lookups.
            m_OffsetRbwFilterTypeBTS = DataDictionary.SafeGet<IEnumParameterArray>("OffsetResolutionBWFilterTypeBTS");
            m_OffsetRbwFilterTypeMS = DataDictionary.SafeGet<IEnumParameterArray>("OffsetResolutionBWFilterTypeMS");
            m_StartAndStopOffsetFreq = DataDictionary.SafeGet<IFrequencyParameter>("StartAndStopOffsetFreq");
            m_OffsetMaxSpan = DataDictionary.SafeGet<IFrequencyParameter>("MaxSpanUpperSide");
            m_OffsetSweepTypeBTS = DataDictionary.SafeGet<IEnumParameterArray>("OffsetSweepTypeBTS");
            m_OffsetSweepTypeMS = DataDictionary.SafeGet<IEnumParameterArray>("OffsetSweepTypeMS");

            // offset parameter for inner segments
            if (SemUtilities.SupportNonContiguous(_measMode))
            {
                // The second offset factory handles inner segments. It gets the inner arrays from
                // the earlier SupportNonContiguous block and true as its last argument, so it
                // relies on that block having run under the same condition.
                stateFactoryManager.Add(new SemOffsetLimitParamStateFactory(DataDictionary, m_sweepPointsInnerBts, m_sweepPointsInnerMs, NUM_OF_OFFSETS, true), true);
                m_InnerOffsetSelection = DataDictionary.SafeGet<IEnumParameter>("InnerOffsetSelection");
                m_InnerOffsetStateArrayBTS = DataDictionary.SafeGet<IBooleanParameterArray>("InnerOffsetStateBTS");
                m_InnerOffsetStateArrayMS = DataDictionary.SafeGet<IBooleanParameterArray>("InnerOffsetStateMS");
                // Like its outer counterpart, this key is used exactly as written:
                // Innerm_OffsetStateListArray.
                m_InnerOffsetStateListArray = DataDictionary.SafeGet<IListParameterArray>("Innerm_OffsetStateListArray");
                m_InnerOffsetStartFrequencyArrayBTS = DataDictionary.SafeGet<IFrequencyParameterArray>("InnerOffsetStartFrequencyBTS");
                m_InnerOffsetStartFrequencyArrayMS = DataDictionary.SafeGet<IFrequencyParameterArray>("InnerOffsetStartFrequencyMS");
                m_InnerOffsetStartFrequencyListArray = DataDictionary.SafeGet<IListParameterArray>("InnerOffsetStartFrequencyListArray");
                m_InnerOffsetStopFrequencyArrayBTS = DataDictionary.SafeGet<IFrequencyParameterArray>("InnerOffsetStopFrequencyBTS");
                m_InnerOffsetStopFrequencyArrayMS = DataDictionary.SafeGet<IFrequencyParameterArray>("InnerOffsetStopFrequencyMS");
                m_InnerOffsetStopFrequencyListArray = DataDictionary.SafeGet<IListParameterArray>("InnerOffsetStopFrequencyListArray");
                m_InnerOffsetSideArrayBTS = DataDictionary.SafeGet<IEnumParameterArray>("InnerOffsetSideBTS");
                m_InnerOffsetSideArrayMS = DataDictionary.SafeGet<IEnumParameterArray>("InnerOffsetSideMS");
                m_InnerOffsetSideListArray = DataDictionary.SafeGet<IListParameterArray>("InnerOffsetSideListArray");
                m_InnerOffsetSweepTimeArrayBTS = DataDictionary.SafeGet<ITimeParameterArray>("InnerOffsetSweepTimeBTS");
                m_InnerOffsetSweepTimeArrayMS = DataDictionary.SafeGet<ITimeParameterArray>("InnerOffsetSweepTimeMS");
                m_InnerOffsetSweepTimeListArray = DataDictionary.SafeGet<IListParameterArray>("InnerOffsetSweepTimeListArray");
                m_InnerOffsetSweepTimeAutoArrayBTS = DataDictionary.SafeGet<IBooleanParameterArray>("InnerOffsetSweepTimeAutoBTS");
                m_InnerOffsetSweepTimeAutoArrayMS = DataDictionary.SafeGet<IBooleanParameterArray>("InnerOffsetSweepTimeAutoMS");
                m_InnerOffsetSweepTimeAutoListArray = DataDictionary.SafeGet<IListParameterArray>("InnerOffsetSweepTimeAutoListArray");
                m_InnerOffsetResolutionBWArrayBTS = DataDictionary.SafeGet<IFrequencyParameterArray>("InnerOffsetResolutionBWBTS");
                m_InnerOffsetResolutionBWArrayMS = DataDictionary.SafeGet<IFrequencyParameterArray>("InnerOffsetResolutionBWMS");
                m_InnerOffsetResolutionBWListArray = DataDictionary.SafeGet<IListParameterArray>("InnerOffsetResolutionBWListArray");
                m_InnerOffsetResolutionBWAutoArrayBTS = DataDictionary.SafeGet<IBooleanParameterArray>("InnerOffsetResolutionBWAutoBTS");
                m_InnerOffsetResolutionBWAutoArrayMS = DataDictionary.SafeGet<IBooleanParameterArray>("InnerOffsetResolutionBWAutoMS");
                m_InnerOffsetResolutionBWAutoListArray = DataDictionary.SafeGet<IListParameterArray>("InnerOffsetResolutionBWAutoListArray");
                m_InnerOffsetMeasBWArrayBTS = DataDictionary.SafeGet<IIntParameterArray>("InnerOffsetMeasBWBTS");
                m_InnerOffsetMeasBWArrayMS = DataDictionary.SafeGet<IIntParameterArray>("InnerOffsetMeasBWMS");
                m_InnerOffsetMeasBWListArray = DataDictionary.SafeGet<IListParameterArray>("InnerOffsetMeasBWListArray");
                m_InnerOffsetVideoBWArrayBTS = DataDictionary.SafeGet<IFrequencyParameterArray>("InnerOffsetVideoBWBTS");
                m_InnerOffsetVideoBWArrayMS = DataDictionary.SafeGet<IFrequencyParameterArray>("InnerOffsetVideoBWMS");
                m_InnerOffsetVideoBWListArray = DataDictionary.SafeGet<IListParameterArray>("InnerOffsetVideoBWListArray");
                m_InnerOffsetVideoBWAutoArrayBTS = DataDictionary.SafeGet<IBooleanParameterArray>("InnerOffsetVideoBWAutoBTS");
                m_InnerOffsetVideoBWAutoArrayMS = DataDictionary.SafeGet<IBooleanParameterArray>("InnerOffsetVideoBWAutoMS");
                m_InnerOffsetVideoBWAutoListArray = DataDictionary.SafeGet<IListParameterArray>("InnerOffsetVideoBWAutoListArray");
                m_InnerOffsetVbwRbwRatioArrayBTS = DataDictionary.SafeGet<IDoubleParameterArray>("InnerOffsetVbwRbwRatioBTS");
                m_InnerOffsetVbwRbwRatioArrayMS = DataDictionary.SafeGet<IDoubleParameterArray>("InnerOffsetVbwRbwRatioMS");
                m_InnerOffsetVbwRbwRatioListArray = DataDictionary.SafeGet<IListParameterArray>("InnerOffsetVbwRbwRatioListArray");
                m_InnerOffsetVbwRbwRatioAutoArrayBTS = DataDictionary.SafeGet<IBooleanParameterArray>("InnerOffsetVbwRbwRatioAutoBTS");
                m_InnerOffsetVbwRbwRatioAutoArrayMS = DataDictionary.SafeGet<IBooleanParameterArray>("InnerOffsetVbwRbwRatioAutoMS");
                m_InnerOffsetVbwRbwRatioAutoListArray = DataDictionary.SafeGet<IListParameterArray>("InnerOffsetVbwRbwRatioAutoListArray");
                m_InnerOffsetLimitAbsStartArrayBTS = DataDictionary.SafeGet<IAmplitudeParameterArray>("InnerOffsetLimitAbsStartBTS");
                m_InnerOffsetLimitAbsStartArrayMS = DataDictionary.SafeGet<IAmplitudeParameterArray>("InnerOffsetLimitAbsStartMS");
                m_InnerOffsetLimitAbsStartListArray = DataDictionary.SafeGet<IListParameterArray>("InnerOffsetLimitAbsStartListArray");
                m_InnerOffsetLimitAbsStopArrayBTS = DataDictionary.SafeGet<IAmplitudeParameterArray>("InnerOffsetLimitAbsStopBTS");
                m_InnerOffsetLimitAbsStopArrayMS = DataDictionary.SafeGet<IAmplitudeParameterArray>("InnerOffsetLimitAbsStopMS");
                m_InnerOffsetLimitAbsStopListArray = DataDictionary.SafeGet<IListParameterArray>("InnerOffsetLimitAbsStopListArray");
                m_InnerOffsetLimitAbsStopAutoArrayBTS = DataDictionary.SafeGet<IBooleanParameterArray>("InnerOffsetLimitAbsStopAutoBTS");
                m_InnerOffsetLimitAbsStopAutoArrayMS = DataDictionary.SafeGet<IBooleanParameterArray>("InnerOffsetLimitAbsStopAutoMS");
                m_InnerOffsetLimitAbsStopAutoListArray = DataDictionary.SafeGet<IListParameterArray>("InnerOffsetLimitAbsStopAutoListArray");
                m_InnerOffsetLimitRelStartArrayBTS = DataDictionary.SafeGet<IRelativeAmplitudeParameterArray>("InnerOffsetLimitRelStartBTS");
                m_InnerOffsetLimitRelStartArrayMS = DataDictionary.SafeGet<IRelativeAmplitudeParameterArray>("InnerOffsetLimitRelStartMS");
                m_InnerOffsetLimitRelStartListArray = DataDictionary.SafeGet<IListParameterArray>("InnerOffsetLimitRelStartListArray");
                m_InnerOffsetLimitRelStopArrayBTS = DataDictionary.SafeGet<IRelativeAmplitudeParameterArray>("InnerOffsetLimitRelStopBTS");
                m_InnerOffsetLimitRelStopArrayMS = DataDictionary.SafeGet<IRelativeAmplitudeParameterArray>("InnerOffsetLimitRelStopMS");
                m_InnerOffsetLimitRelStopListArray = DataDictionary.SafeGet<IListParameterArray>("InnerOffsetLimitRelStopListArray");
                m_InnerOffsetLimitRelStopAutoArrayBTS = DataDictionary.SafeGet<IBooleanParameterArray>("InnerOffsetLimitRelStopAutoBTS");
                m_InnerOffsetLimitRelStopAutoArrayMS = DataDictionary.SafeGet<IBooleanParameterArray>("InnerOffsetLimitRelStopAutoMS");
                m_InnerOffsetLimitRelStopAutoListArray = DataDictionary.SafeGet<IListParameterArray>("InnerOffsetLimitRelStopAutoListArray");
                m_InnerOffsetLimitFailMaskArrayBTS = DataDictionary.SafeGet<IEnumParameterArray>("InnerOffsetLimitFailMaskBTS");
                m_InnerOffsetLimitFailMaskArrayMS = DataDictionary.SafeGet<IEnumParameterArray>("InnerOffsetLimitFailMaskMS");
                m_InnerOffsetLimitFailMaskListArray = DataDictionary.SafeGet<IListParameterArray>("InnerOffsetLimitFailMaskListArray");
                // The inner block ends with frequency-define, uncal and sweep type entries,
                // mirroring the outer ones of the same names.
                m_InnerOffsetFreqDefineArray = DataDictionary.SafeGet<IEnumParameterArray>("InnerOffsetFreqDefineArray");
                m_InnerOffsetMeasUncalArrayBTS = DataDictionary.SafeGet<IBooleanParameterArray>("InnerOffsetMeasUncalArrayBTS");
                m_InnerOffsetMeasUncalArrayMS = DataDictionary.SafeGet<IBooleanParameterArray>("InnerOffsetMeasUncalArrayMS");
                m_InnerOffsetSweepTypeBTS = DataDictionary.SafeGet<IEnumParameterArray>("InnerOffsetSweepTypeBTS");
                m_InnerOffsetSweepTypeMS = DataDictionary.SafeGet<IEnumParameterArray>("InnerOffsetSweepTypeMS");
            }

            // view selection
            stateFactoryManager.Add(new SemViewSelectionParamStateFactory(DataDictionary, m_measMode), true);
            // The view selection factory gets m_measMode and is added before the ViewSelection
            // enum and the ViewNumSelection integer are cached.
            m_ViewSelection = DataDictionary.SafeGet<IEnumParameter>("ViewSelection");
            m_ViewNumSelection = DataDictionary.SafeGet<IIntParameter>("ViewNumSelection");



            // limit lines
            stateFactoryManager.Add(new SemLimitLinesParamStateFactory(DataDictionary), true);
            // LimitLine is the one flag cached from the limit lines factory. The X scale factory
            // added after it takes this measurement itself rather than DataDictionary, and no
            // field is fetched for it here.
            m_LimitLine = DataDictionary.SafeGet<IBooleanParameter>("LimitLine");


            // X scaling settings
            stateFactoryManager.Add(new SemXScaleStateFactory(this), true);
            #endregion
        }
        #endregion
    }
}
