/*
 * Manages two external LOs for the noise figure measurement, a DUT LO and a system-downconversion
 * LO, both drawn from the shared LO device pool. InitializeDataObjects must run before
 * ConnectEvents, Setup or the handlers, because they all dereference the parameter fields it
 * fills. To pick a device, a caller sets SelectingDUTLO or SelectingSysLO and calls Connect, which
 * scans the address and asks the pool to select it. The pool's DeviceSelected event lands in
 * OnExtLOSelected, which uses those flags to choose the slot, binds the slot's parameter group and
 * starts a connection. Connect and disconnect events keep each group's ConnectionValid flag
 * current, while Setup and SetFrequency program power and frequency.
 */
using System; 
using System.Linq; 
using BriroDor.InstInterfaces; 
using BriroDor.Types; 
using Keysight.SA.Data; 
using Agilent.TMFrameworkInternal.InstrumentIO; 

namespace BriroDor.Measurements.NoiseFigure
{
    /// <summary>
    /// This class manages EXTernal Local Oscillator HW for Noise Figure measurement
    /// </summary>
    public class NoiseFigureMultiExtLOController : DeviceControllerBase, INoiseFigureExtLOController
    {
        /// <summary>
        /// Instance returns this one object, created when the type is initialised.
        /// </summary>
        private static NoiseFigureMultiExtLOController m_Instance = new NoiseFigureMultiExtLOController();

        private IDataDictionary m_Data = null;

        /// <summary>
        /// OnExtLOSelected prevents both slots from holding the same device. Assigning a device
        /// already held by the other slot empties that other slot.
        /// </summary>
        private ExtLO m_DUTLO = null;
        private ExtLO m_SysLO = null;

        // Separate group of parameters for each ext LO
        private NoiseFigureExtLOParameterGroup m_DUTLOParamGroup = null;
        private NoiseFigureExtLOParameterGroup m_SysLOParamGroup = null;

        private IBooleanParameter m_ExtLOControl = null;

        private IBooleanParameter m_SysLOCtl = null;

        private IEnumParameter m_DUTLOFreqMode = null;
        private IEnumParameter m_SysLOFreqMode = null;

        private IBooleanParameter m_SystDownconv = null;

        private IBooleanParameter m_ScanningExtLO = null;

        // Global for now
        private IEnumParameter m_DUT = null;

        // External LO pool to manage devices connected to this measurement
        private NoiseFigureExtLOPool m_ExtLOPool = null;

        /// <summary>
        /// IsValidDeviceModel compares the upper-cased model against these entries by exact match.
        /// Any model found here is rejected as an LO.
        /// </summary>
        private readonly static string[] IncompatibleInstruments = new string[] {
            "N9000A",
            "N9010A", // const for EXA
            "N9020A", // const for MXA
            "N9030A",
            "N9020N",
            "N9038A", // const for EMI
            "N9038B",
            "N9048B", // MXE
            "N9040B", // UXA
            "N9041B", // UXA
            "N90X0A", // any X-series analzyer
            "M9290A",
            "N8973B",
            "N8974B",
            "N8975B",
            "N8976B",
        };


        /// <summary>
        /// True only while VerifyConnection runs, so that disconnect events raised during
        /// re-verification leave ConnectionValid untouched.
        /// </summary>
        private bool m_IsVerifyConnection = false;

        // indicate there previously connected external LOS info should be recalled
        // if "true", Setup() will recall the ext LOs previously connected, and reset this flag
        private bool m_RecallConnections = false;

        // this flag indicates active DUT or System ExtLO is in discovery
        private bool m_SelectingDUTLO = false;
        private bool m_SelectingSysLO = false;
        public bool SelectingDUTLO
        {
            get { return m_SelectingDUTLO; }
            set { m_SelectingDUTLO = value; }
        }

        public bool SelectingSysLO
        {
            get { return m_SelectingSysLO; }
            set { m_SelectingSysLO = value; }
        }


        // Exposed properties to get connected IExtLOs
        public IExtLO DUTLO
        {
            get { return m_DUTLO; }
        }
        public IExtLO SysLO
        {
            get { return m_SysLO; }
        }


        /// <summary>
        /// When true, OnLOControlValueChanged returns immediately, so control changes made during a
        /// recall neither connect nor disconnect devices.
        /// </summary>
        public bool IsRecalling { get; set; }


        public NoiseFigureMultiExtLOController()
            : base()
        {
            // The pool is the pool's singleton, so device lists are shared with anything else that
            // uses NoiseFigureExtLOPool.Instance.
            m_ExtLOPool = NoiseFigureExtLOPool.Instance;
        }


        /// <summary>
        /// Get NoiseFigureMultiExtLOController instance
        /// </summary>
        public static NoiseFigureMultiExtLOController Instance
        {
            get { return m_Instance; }
        }


        /// <summary>
        /// Initialize parameters
        /// </summary>
        /// <param name="dic">Parameters</param>
        public void InitializeDataObjects(IDataDictionary dic)
        {
            // Kept so Setup can look up the fixed-frequency parameters later.
            m_Data = dic;

            m_DUT = dic.SafeGet<IEnumParameter>("DUT");
            m_ExtLOControl = dic.SafeGet<IBooleanParameter>("LOControlOnOff");

            m_SysLOCtl = dic.SafeGet<IBooleanParameter>(NameStrings.SysLOControlOnOff);

            m_ScanningExtLO = dic.SafeGet<IBooleanParameter>(NameStrings.ScaningExtLO);

            // The same dictionary is read twice: with no prefix for the DUT LO, and with the
            // system prefix for the system LO.
            m_DUTLOParamGroup = new NoiseFigureExtLOParameterGroup(dic, string.Empty);
            m_SysLOParamGroup = new NoiseFigureExtLOParameterGroup(dic, NameStrings.SysLOPrefix);

            // Move Frequency Mode from ExtLOParameterGroup and place it here
            m_DUTLOFreqMode = dic.SafeGet<IEnumParameter>("LOFreqMode");
            m_SysLOFreqMode = dic.SafeGet<IEnumParameter>(BriroDor.Names.NFSysLOFreqMode);
            m_SystDownconv = dic.SafeGet<IBooleanParameter>("SysDownConv");
            // The pool reads its device lists and selected index from this same dictionary.
            m_ExtLOPool.Initialize(dic);
        }


        /// <summary>
        /// The base class calls this factory and the next two overrides during scanning to build,
        /// store and report on devices.
        /// </summary>
        protected override IDevice CreateDevice(DirectIO directIO)
        {
            return new ExtLO(directIO);
        }


        protected override void AddDeviceToDevicePool(IDevice device, string address)
        {
            m_ExtLOPool.AddDevice(device, address);
        }


        protected override string GetDeviceNotRespondingMsg()
        {
            return NoiseFigureResources.ExtSourceNotResponding;
        }


        /// <summary>
        /// Verify connection to DUT and SYS LOs
        /// </summary>
        /// <param name="unused">Argument is not used</param>
        public void VerifyConnection(object unused)
        {
            // With no LO bound, this returns before raising VerifyConnectCompleted.
            if (m_DUTLO == null && m_SysLO == null)
            {
                return;
            }

            m_IsVerifyConnection = true;
            if (m_DUTLO != null)
            {
                // The false argument is passed to the base TryConnect here. OnExtLOSelected passes
                // true for a new selection.
                TryConnect(m_DUTLO, false);
            }
            if (m_SysLO != null)
            {
                TryConnect(m_SysLO, false);
            }
            // Raised once, after both LOs have been tried.
            InvokeVerifyConnectCompleted(EventArgs.Empty);
            m_IsVerifyConnection = false;
        }


        /// <summary>
        /// Setup DUT or SYS LO
        /// </summary>
        public void Setup()
        {
            // Runs once after SetRecallConnections, reconnecting each LO whose control is on to
            // the address saved in its parameter group.
            if (m_RecallConnections)
            {
                if (m_ExtLOControl.Value)
                {
                    // This flag tells OnExtLOSelected to place the selected device in the DUT
                    // slot. It is cleared again here and also inside that handler.
                    SelectingDUTLO = true;
                    Connect(m_DUTLOParamGroup.Address);
                    SelectingDUTLO = false;
                }

                if (m_SysLOCtl.Value)
                {
                    SelectingSysLO = true;
                    Connect(m_SysLOParamGroup.Address);
                    SelectingSysLO = false;
                }

                // Cleared so later Setup calls only program the LOs and do not reconnect them.
                m_RecallConnections = false;
            }

            // Power and frequency are sent only when the control is both on and enabled and the
            // device is bound and connected.
            if (m_ExtLOControl.Value && m_ExtLOControl.Enabled && m_DUTLO != null && m_DUTLO.IsConnected)
            {
                m_DUTLO.SetPower();

                if ((ExtLOMode)m_DUTLOFreqMode.Value == ExtLOMode.Fixed)
                {
                    // In Fixed mode the frequency comes from a helper reading the dictionary. In
                    // Coupled mode it is set later through SetFrequency.
                    m_DUTLO.SetFrequency(NoiseFigureFunctions.GetCurrentLOFixedFreq(m_Data).Value);
                }
            }

            if (m_SysLOCtl.Value && m_SysLOCtl.Enabled && m_SysLO != null && m_SysLO.IsConnected)
            {
                m_SysLO.SetPower();

                if ((ExtLOMode)m_SysLOFreqMode.Value == ExtLOMode.Fixed)
                {
                    // The system LO's fixed frequency is read fresh by parameter name on each
                    // Setup call.
                    m_SysLO.SetFrequency(m_Data.SafeGet<IFrequencyParameter>("LOFixedFreqSystDownConv").Value);
                }
            }
        }


        /// <summary>
        /// Set frequency to DUT or SYS LO
        /// </summary>
        /// <param name="freq">Frequency in Hz</param>
        public void SetFrequency(double freq)
        {
            // Only LOs in Coupled mode follow the frequency. The system LO also needs
            // SysDownconvLOCtlEnabled to return true, which includes a null check; the DUT branch
            // has no such check.
            if ((ExtLOMode)m_DUTLOFreqMode.Value == ExtLOMode.Coupled)
            {
                m_DUTLO.SetFrequency(freq);
            }
            if ((ExtLOMode)m_SysLOFreqMode.Value == ExtLOMode.Coupled && SysDownconvLOCtlEnabled())
            {
                m_SysLO.SetFrequency(freq);
            }
        }


        /// <summary>
        /// Whether DUT LO is enabled or not
        /// </summary>
        public bool DutLOCtlEnabled()
        {
            bool result = false;

            if (m_DUTLO == null)
            {
                return false;
            }

            // Both Value and Enabled must be true before connection state counts. For example,
            // when the DUT type is None, Enabled is false and this returns false even for a
            // connected device.
            if (m_ExtLOControl.Value && m_ExtLOControl.Enabled)
            {
                result = m_DUTLO.IsConnected;
            }

            return result;
        }


        /// <summary>
        /// Whether SYS LO is enabled or not
        /// </summary>
        public bool SysDownconvLOCtlEnabled()
        {
            bool result = false;

            if (m_SysLO == null)
            {
                return false;
            }

            // Needs the control on and enabled and the system downconversion parameter on. Only
            // then is the device's connection state returned.
            if (m_SysLOCtl.Value && m_SystDownconv.Value && m_SysLOCtl.Enabled)
            {
                result = m_SysLO.IsConnected;
            }

            return result;
        }


        /// <summary>
        /// Connect events
        /// </summary>
        public void ConnectEvents()
        {
            // ValueChanged on either control runs the same handler, which re-evaluates both LOs.
            m_ExtLOPool.DeviceSelected += OnExtLOSelected;
            m_ExtLOPool.Updated += OnExtLOPoolUpdated;

            m_ExtLOControl.ValueChanged += OnLOControlValueChanged;
            m_SysLOCtl.ValueChanged += OnLOControlValueChanged;

            m_SystDownconv.ValueChanged += OnSystDownconvValueChanged;

            // Sets the initial Enabled state of both controls before any parameter changes.
            UpdataExtLOCtlEnable();
        }


        /// <summary>
        /// Scan LOs
        /// </summary>
        /// <param name="obj">Address string if you need to scan only one LO or null if you need scan all</param>
        public void ScanExtLO(object obj)
        {
            // The scanning parameter doubles as a re-entrancy guard, so a scan requested during a
            // scan is dropped silently.
            if (m_ScanningExtLO.Value)
            {
                return;
            }

            m_ScanningExtLO.Value = true;

            ScanDevice(obj);

            m_ScanningExtLO.Value = false;
        }


        public void SetRecallConnections()
        {
            // Enabled is set to mirror Value, so a recalled control that is off stays disabled
            // until UpdataExtLOCtlEnable runs.
            m_ExtLOControl.Enabled = m_ExtLOControl.Value;
            m_SysLOCtl.Enabled = m_SysLOCtl.Value;

            if ((m_ExtLOControl.Value == true) || (m_SysLOCtl.Value == true))
            {
                m_RecallConnections = true;
            }
        }


        /// <summary>
        /// Called when LO is enabled or not
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Arguments</param>
        private void OnLOControlValueChanged(object sender, EventArgs e)
        {
            if (IsRecalling)
            {
                return;
            }

            UpdataExtLOCtlEnable();

            // A control that is on but disabled leaves its device alone. Only a control that is
            // off disconnects a bound device.
            if (m_ExtLOControl.Value && m_ExtLOControl.Enabled)
            {
                if (m_DUTLO != null && !m_DUTLO.IsConnected)
                {
                    m_DUTLO.Connect();
                }
            }
            else if (!m_ExtLOControl.Value && m_DUTLO != null)
            {
                m_DUTLO.Disconnect();
            }

            if (m_SysLOCtl.Value && m_SysLOCtl.Enabled)
            {
                if (m_SysLO != null && !m_SysLO.IsConnected)
                {
                    m_SysLO.Connect();
                }
            }
            else if (!m_SysLOCtl.Value && m_SysLO != null)
            {
                m_SysLO.Disconnect();
            }
        }


        private void OnSystDownconvValueChanged(object sender, EventArgs e)
        {
            UpdataExtLOCtlEnable();
        }

        private void UpdataExtLOCtlEnable()
        {
            // The DUT LO control is enabled whenever the DUT type is anything other than None.
            m_ExtLOControl.Enabled = ((uint)(DUTTypes)m_DUT.Value != (uint)DUTTypes.None);
            m_SysLOCtl.Enabled = m_SystDownconv.Value && m_SystDownconv.Enabled;
        }

        /// <summary>
        /// Called when an external source is selected
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Arguments</param>
        private void OnExtLOSelected(object sender, EventArgs e)
        {
            ExtLO extLO = null;

            // If both flags are set, the system slot wins because it is checked second.
            if (m_SelectingDUTLO)
            {
                extLO = m_DUTLO;
            }
            if (m_SelectingSysLO)
            {
                extLO = m_SysLO;
            }

            if (extLO != null)
            {
                // The outgoing device is unsubscribed before it is disconnected, so its disconnect
                // does not clear the new selection's ConnectionValid.
                extLO.ConnectCompleted -= OnExtLOConnected;
                extLO.DisconnectCompleted -= OnExtLODisconnected;

                if (extLO.IsConnected)
                {
                    extLO.Disconnect();
                }
            }

            // The pool's current selection becomes the device for the slot being chosen.
            extLO = (ExtLO)m_ExtLOPool.GetSelectedDevice();

            if (extLO != null)
            {
                if (m_SelectingDUTLO)
                {
                    m_DUTLO = extLO;
                    // Example: the device at one address is the system LO and is then chosen as
                    // the DUT LO. The system slot is emptied and the device disconnected, then
                    // reconnected below as the DUT LO.
                    if (m_DUTLO == m_SysLO)
                    {
                        m_SysLO = null;
                        extLO.Disconnect();
                    }
                    m_DUTLO.ParameterGroup = m_DUTLOParamGroup;
                }
                if (m_SelectingSysLO)
                {
                    m_SysLO = extLO;
                    if (m_SysLO == m_DUTLO)
                    {
                        m_DUTLO = null;
                        extLO.Disconnect();
                    }
                    m_SysLO.ParameterGroup = m_SysLOParamGroup;
                }

                extLO.ConnectCompleted += OnExtLOConnected;
                extLO.DisconnectCompleted += OnExtLODisconnected;

                // Handlers are attached before the connection attempt, so its completion reaches
                // OnExtLOConnected.
                TryConnect(extLO, true);
            }
            else
            {
                if (m_SelectingDUTLO)
                {
                    // With no device selected, only the slot being chosen is marked invalid.
                    m_DUTLOParamGroup.ConnectionValid = false;
                }
                if (m_SelectingSysLO)
                {
                    m_SysLOParamGroup.ConnectionValid = false;
                }

                //Raise the event on the main form to close that form
                InvokeConnectComplete(EventArgs.Empty);
            }

            // Both flags are cleared on every path, so each selection needs the flag set again.
            m_SelectingDUTLO = false;
            m_SelectingSysLO = false;
        }


        /// <summary>
        /// Called when ext LO pool is updated
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Arguments</param>
        private void OnExtLOPoolUpdated(object sender, EventArgs e)
        {
            if (m_DUTLO == null && m_SysLO == null)
            {
                return;
            }

            // A bound device that has left the pool is dropped, and its saved address is cleared
            // so a later recall will not reconnect it.
            if (m_DUTLO != null && !m_ExtLOPool.Contains(m_DUTLO))
            {
                m_DUTLOParamGroup.ConnectionValid = false;
                m_DUTLOParamGroup.Address = string.Empty;
                m_DUTLO = null;
            }

            if (m_SysLO != null && !m_ExtLOPool.Contains(m_SysLO))
            {
                m_SysLOParamGroup.ConnectionValid = false;
                m_SysLOParamGroup.Address = string.Empty;
                m_SysLO = null;
            }
        }


        /// <summary>
        /// Called when ext LO is connected
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Arguments</param>
        private void OnExtLOConnected(object sender, EventArgs e)
        {
            IExtLO extLO = sender as IExtLO;

            // ConnectionValid follows the device's actual state, so a failed connect that still
            // raises this event records false.
            extLO.ParameterGroup.ConnectionValid = extLO.IsConnected;

            // The completion event is raised only once per pending attempt; the flag is cleared
            // first.
            if (_tryConnecting)
            {
                _tryConnecting = false;
                InvokeConnectComplete(EventArgs.Empty);
            }
        }


        /// <summary>
        /// Called when ext LO is disconnected
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Arguments</param>
        private void OnExtLODisconnected(object sender, EventArgs e)
        {
            IExtLO extLO = sender as IExtLO;

            // Skipped during VerifyConnection, so a temporary disconnect while re-verifying does
            // not mark the group invalid.
            if (m_IsVerifyConnection)
            {
                return;
            }

            extLO.ParameterGroup.ConnectionValid = false;
        }


        /// <summary>
        /// Connect to ext LO with specified address
        /// </summary>
        /// <param name="address">Address</param>
        public void Connect(string address)
        {
            // A null or empty address does nothing, so no scan or selection takes place.
            if (string.IsNullOrEmpty(address))
            {
                return;
            }

            // Scanning first puts the device at this address into the pool so SelectDevice can
            // find it.
            ScanExtLO(address);
            m_ExtLOPool.SelectDevice(address);
        }


        /// <summary>
        /// Disconnect
        /// </summary>
        public void Disconnect()
        {
            if (m_DUTLO != null)
            {
                m_DUTLO.Disconnect();
            }
            if (m_SysLO != null)
            {
                m_SysLO.Disconnect();
            }
        }


        /// <summary>
        /// To judge whether model is valid or not
        /// </summary>
        /// <param name="model">model</param>
        /// <returns>Return true if this model is valid</returns>
        protected override bool IsValidDeviceModel(string model)
        {
            // Matching is case-insensitive on the model side only. For example, "n9020a" becomes
            // "N9020A", matches an entry and returns false.
            return !(Array.IndexOf(IncompatibleInstruments, model.ToUpper()) >= 0);
        }
    }
}
