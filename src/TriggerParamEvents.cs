/*
 * Wires trigger-parameter side effects to their sources. The constructor reads the platform
 * database and the periodic timer offsets, hands them to a private shim, and subscribes the shim's
 * handlers. A change of Periodic Timer Offset RUI is folded into Periodic Timer Offset MUI. When
 * the inputs support BBIQ, changes of the RF input port, input port or BBIQ signal input re-limit
 * the BBIQ aux magnitude trigger bandwidth. PrepareResources runs that bandwidth check once on
 * demand.
 */
using System;
using System.Collections;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.SA.Data;
using BriroDor.Utils;

namespace BriroDor.Measurements
{
    public class TriggerParamEvents
    {
        private IDataDictionary _data;
        private TriggerParamEventShim m_eventShim;
        private Hashtable m_platform;

        private ITimeParameter m_periodicTimerOffsetMUI;
        private ITimeParameter m_periodicTimerOffsetRUI;
        private IFrequencyParameter m_bbiqAuxMagBandwidth;
        private bool m_supportsBbiq = false;

        private EventConnectionManager _eventConnector;

        public TriggerParamEvents(IDataDictionary data, EventConnectionManager ec)
        {
            _data = data;
            _eventConnector = ec;
            // This is a direct cast, so an entry that is neither a Hashtable nor null makes
            // construction throw.
            m_platform = (Hashtable)data["PlatformDatabase"];
            m_eventShim = new TriggerParamEventShim() { PlatformDatabase = m_platform };

            m_periodicTimerOffsetMUI = data.SafeGet<ITimeParameter>("Periodic Timer Offset MUI");
            m_periodicTimerOffsetRUI = data.SafeGet<ITimeParameter>("Periodic Timer Offset RUI");

            // When SupportedInputs is absent or of another type, BBIQ support stays off, so no
            // bandwidth parameter is fetched and no signal-path handlers are attached.
            SupportedInputParameter sInputParam = data["SupportedInputs"] as SupportedInputParameter;
            if (sInputParam != null)
            {
                if (sInputParam.SupportsBBIQ)
                {
                    m_supportsBbiq = true;
                }
            }

            if (m_supportsBbiq)
            {
                m_bbiqAuxMagBandwidth = data.SafeGet<IFrequencyParameter>("BBIQ Aux Mag Trigger BW");

                m_eventShim.BbiqAuxMagBandwidth = m_bbiqAuxMagBandwidth;
            }

            // The periodic timer offset wiring runs whether or not BBIQ is supported.
            SetPeriodicTimerOffsetEvent(_data, m_periodicTimerOffsetMUI, m_periodicTimerOffsetRUI);

            if (m_supportsBbiq) //Covers case if useBBIQ is present and Internal BB as well (i.e. 9020A)
            {
                IEnumParameter spEnum = IoUtils.RFInputPort;
                IEnumParameter siEnum = IoUtils.InputPort;
                IEnumParameter bbiqInput = IoUtils.BbiqSignalInput;

                // Each port parameter is subscribed only when IoUtils provides it, and a null one
                // is skipped.
                if (spEnum != null)
                    _eventConnector.Add(spEnum, m_eventShim.OnSignalPath_ValueChanged);

                if (siEnum != null)
                    _eventConnector.Add(siEnum, m_eventShim.OnSignalPath_ValueChanged);

                if (bbiqInput != null)
                    _eventConnector.Add(bbiqInput, m_eventShim.OnSignalPath_ValueChanged);
            }
        }
        
        public void PrepareResources()
        {
            // Without BBIQ support the shim holds no bandwidth parameter, so the handler is not
            // run.
            if (m_supportsBbiq)
            {
                // force the event to be called, which will set the max value...
                m_eventShim.OnSignalPath_ValueChanged(this, EventArgs.Empty);
            }
        }
        
        private void SetPeriodicTimerOffsetEvent(IDataDictionary data, ITimeParameter offsetMUI, ITimeParameter offsetRUI)
        {
            // The shim must hold both offsets before the RUI handler is attached, because the
            // handler reads and writes both.
            m_eventShim.PeriodicTimerOffsetMui = m_periodicTimerOffsetMUI;
            m_eventShim.PeriodicTimerOffsetRui = m_periodicTimerOffsetRUI;
            // Only RUI changes are watched; MUI is written by the handler and is not observed.
            _eventConnector.Add(offsetRUI, m_eventShim.OnPeriodicTrigRUI_ValueChanged);
        }
        
        private class TriggerParamEventShim
        {
            public Hashtable PlatformDatabase { get; set; }
            public IFrequencyParameter BbiqAuxMagBandwidth { get; set; }
            public ITimeParameter PeriodicTimerOffsetMui { get; set; }
            public ITimeParameter PeriodicTimerOffsetRui { get; set; }

            public void OnPeriodicTrigRUI_ValueChanged(object sender, EventArgs e)
            {
                ITimeParameter PeriodicTimerOffsetMui = this.PeriodicTimerOffsetMui;
                // RUI acts as a one-shot increment added onto MUI and then cleared. For example,
                // MUI 2 ms with RUI 0.5 ms ends as MUI 2.5 ms and RUI 0.
                PeriodicTimerOffsetMui.Value = PeriodicTimerOffsetMui.Value + PeriodicTimerOffsetRui.Value;
                PeriodicTimerOffsetRui.Value = 0.0;
            }

            public void OnSignalPath_ValueChanged(object sender, EventArgs e)
            {
                // The limit is adjusted only when the current input is BBIQ, so for other inputs
                // the bandwidth maximum stays as last set.
                if (IoUtils.InputPortValue == SignalInput.Bbiq)
                {
                    // update limit
                    InfoBwUtils.AdjustMaxValue(BbiqAuxMagBandwidth, this.PlatformDatabase);
                }
            }
        }
    }
}
