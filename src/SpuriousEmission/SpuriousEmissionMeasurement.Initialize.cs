/*
 * Sets up the Spurious Emissions measurement once the base setup has run. It titles the display,
 * adds four view-selection parameters and subscribes to parameter change events. Most of these
 * events go to ForceRestart, so changes to diagnostics, preamp, attenuation, preselector, radio
 * device, input, coupling or reference settings restart the measurement. Range state and frequency
 * edits go to the base frequency handler instead. Last, it registers its interfaces and sets up
 * the dependency resolver, adding dependency infos before calling Init.
 */
namespace BriroDor.Measurements.SpuriousEmission
{
    using System;
    using BriroDor.Application;
    using BriroDor.Data;
    using BriroDor.Dsp;
    using BriroDor.GpsaEngine;
    using BriroDor.GpsaTypes;
    using BriroDor.Instrument.Shared;
    using BriroDor.MacUtilities;
    using BriroDor.PlatformDatabase;
    using BriroDor.Types;
    using Keysight.Ccl.Api.UI.Scpi;
    using Keysight.Dca.Hooks;
    using Keysight.NativeMemory.Arrays;
    using Keysight.SA.Data;
    using Keysight.SAPhysics.Interfaces30;

    /// <summary>
    /// Measurement class for the Spurious Emissions measurement.
    /// </summary>
    public partial class SpuriousEmissionMeasurement : MeasurementBase, IResultRecords
    {
        /// <summary>
        /// Initializes this instance.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
            _viewAdapter.InitializeDisplayTitle("Spurious Emissions");
            // These view parameters are not saved or recalled. Three of them take 1 to 2 and start
            // at 1, while Gate takes 1 to 3 and starts at 2.
            ViewAdapter.Add("Graph+Metrics", new IntParameter { Key = "Graph+Metrics", MinValue = 1, MaxValue = 2, DefaultValue = 1, Value = 1, SaveRecallType = SaveRecallType.None });
            ViewAdapter.Add("All Ranges", new IntParameter { Key = "All Ranges", MinValue = 1, MaxValue = 2, DefaultValue = 1, Value = 1, SaveRecallType = SaveRecallType.None });
            ViewAdapter.Add("Range Table", new IntParameter { Key = "Range Table", MinValue = 1, MaxValue = 2, DefaultValue = 1, Value = 1, SaveRecallType = SaveRecallType.None });
            ViewAdapter.Add("Gate", new IntParameter { Key = "Gate", MinValue = 1, MaxValue = 3, DefaultValue = 2, Value = 2, SaveRecallType = SaveRecallType.None });

            m_DiagDataAcqParamGroup.UpdateDiagAcqData += ForceRestart;

            // handle attenuation
            if (m_adjustAttenMinClip != null)
            {
                // The attenuation clip parameter may be null, and DataTouched is hooked only when
                // it exists.
                m_adjustAttenMinClip.DataTouched += OnAdjustAttenDataTouched;
            }

            // Restart on internal preamp changes.
            m_internalPreampState.ValueChanged += ForceRestart;

            m_internalPreampBand.ValueChanged += ForceRestart;

            // Add event for change of RestartAttenParameterValueChanged
            AttenParamFactory.RestartAttenParameterValueChanged += ForceRestart;

            AttenParamFactory.InitializeEvents(this);

            // The as-cast gives null when the key is missing or is not a frequency parameter, and
            // then no restart handler is attached.
            IFrequencyParameter preselectAdj = DataDictionary.SafeGet("Preselector Adjust") as IFrequencyParameter;
            if (preselectAdj != null)
            {
                preselectAdj.ValueChanged += ForceRestart;
            }

            // In ACP_N9067A mode the radio device is not looked up at all. In other modes a result
            // that is not an enum parameter is skipped.
            if (m_measMode != MeasMode.ACP_N9067A)
            {
                var rfDevice = DataDictionary["Radio Device"] as IEnumParameter<RadioDevice>;
                if (rfDevice != null)
                {
                    rfDevice.ValueChanged += ForceRestart;
                }
            }

            // One delegate serves every range, so editing range 3's stop frequency runs the same
            // OnFrequencyChanged path as toggling range 3 on.
            EventHandler onFrequencyChanged = base.OnFrequencyChanged;
            for (int index = 0; index < SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges; index++)
            {
                m_rangeStateArray[index].ValueChanged += onFrequencyChanged;
                m_rangeStartFrequencyArray[index].ValueChanged += onFrequencyChanged;
                m_rangeStopFrequencyArray[index].ValueChanged += onFrequencyChanged;
            }

            var reportMode = DataDictionary.SafeGet<IEnumParameter>(SpuriousEmissionNameStrings.ReportModeSelection);
            // Unlike the lookups above, this result is not null-checked, so the report mode
            // parameter must exist.
            reportMode.ValueChanged += reportMode_ValueChanged;

            m_rfSignalInput.ValueChanged += ForceRestart;
            m_inputCoupling.ValueChanged += ForceRestart;
            m_refOscSrc.ValueChanged += ForceRestart;
            m_refFreq.ValueChanged += ForceRestart;

            // Add events handling for external gain changes.
            InitializeExtGainEvents();
            
            m_markerDataHandler.Initialize();            
            
            // Register this instance for IResultRecords
            InterfaceDictionary.Add(typeof(IResultRecords), this);

            InterfaceDictionary.Add(typeof(IZeroSpanTraceHolder), ZeroSpanTrace);
            // The resolver shares the data object's sync root as its state lock.
            _dependencyResolver.StateLock = DataObject.SyncRoot;
            _dependencyResolver.TracingOff();
            AddDependencyInfos();
            _dependencyResolver.Init();
        }
    }
}
