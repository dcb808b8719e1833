/*
 * Holds the diagnostic acquisition settings for one named node as instrument parameters: where
 * samples come from (RF, simulation, a file or a LAN host), which simulated signal or RF input to
 * use, and how a file path is built. ConnectScpi binds most of these parameters to commands under
 * :DIAGnostic:ACQ:<node>. ValueChanged handlers keep a plain source-location string in step with
 * the chosen location type and fall back to Simulation when a LAN host is blank or a file is
 * missing. Most handlers end by raising UpdateDiagAcqData with a snapshot of the current choices.
 */
using System;
using Keysight.SA.Data;
using System.Windows.Forms;
using Keysight.SA.AppCommon;
using BriroDor.SmiTools;
using BriroDor.MAC.PhysicsEnums;
using BriroDor.InstInterfaces;
using BriroDor.Application.ResourceCatalog;
using System.IO;
using BriroDor.Types;

namespace BriroDor.Measurements
{
    public class ParamGroupDiagAcq : DataGroup
    {
        private IEnumParameter m_PhysicsSourceLocationType;
        /// <summary>
        /// The source string in use is the LAN host or the full file path. It is a plain field, not
        /// a parameter, and it keeps its previous value while the type is RF or Simulation.
        /// </summary>
        private String m_PhysicsSourceLocation;
        private IStringParameter m_PhysicsSourceLocationDO;
        private String m_NodeName;
        private IEnumParameter m_PhysicsSourceSignalInput;
        /// <summary>
        /// Number used to build the default file name rawdata&lt;n&gt;.txt; its change handler
        /// rewrites m_FileSourceNumberName.
        /// </summary>
        private IIntParameter m_FileSourceNumber;
        /// <summary>
        /// Explicit file name; when it is empty, m_FileSourceNumberName is used instead.
        /// </summary>
        private IStringParameter m_FileSourceName;
        private IStringParameter m_FileSourceNumberName;
        private IStringParameter m_BaseDirectory;
        private IStringParameter m_FileSourceLocation;
        /// <summary>
        /// Re-entry guard for FileSourceLocation_ValueChanged. Because it is static, all instances
        /// share it, and each constructor sets it back to false.
        /// </summary>
        private static bool m_InFileSourceLocationEventHandler;
        private IStringParameter m_LanSourceLocation;
        private IEnumParameter m_PhysicsSourceSimulationType;

        /// <summary>
        /// Raised with a DiagAcqEventArgs that holds this group, the location type, the location
        /// string, the signal input and the simulation type.
        /// </summary>
        public event EventHandler UpdateDiagAcqData;

        /// <summary>
        /// Every instance uses the group name DiagAcqGroup, and only nodeName, which goes into the
        /// SCPI paths, tells instances apart. Each handler is attached after its parameter's
        /// initial value is set, so building the group runs none of them.
        /// </summary>
        public ParamGroupDiagAcq(String nodeName)
            : base("DiagAcqGroup")
        {
            m_InFileSourceLocationEventHandler = false;
            m_NodeName = nodeName;

            m_PhysicsSourceLocationType = new EnumParameter<LocationType>();
            m_PhysicsSourceLocationType.Key = NameStringDiagAcq.PhysicsSourceLocationType;
            m_PhysicsSourceLocationType.AllowReentrantCalls = true;
            m_PhysicsSourceLocationType.Members.Add(new EnumMemberInfo(LocationType.Rf, "Rf", null, "RF", 0, true, true));
            m_PhysicsSourceLocationType.Members.Add(new EnumMemberInfo(LocationType.Simulation, "Simulation", null, "SIM", 1, true, true));
            m_PhysicsSourceLocationType.Members.Add(new EnumMemberInfo(LocationType.File, "File", null, "FILE", 2, true, true));
            m_PhysicsSourceLocationType.Members.Add(new EnumMemberInfo(LocationType.Lan, "Lan", null, "LAN", 3, true, true));
            m_PhysicsSourceLocationType.DefaultValue = LocationType.Rf;
            m_PhysicsSourceLocationType.Value = LocationType.Rf;
            m_PhysicsSourceLocationType.ValueChanged += new EventHandler(PhysicsSourceLocationType_ValueChanged);

            m_FileSourceNumber = new IntParameter();
            m_FileSourceNumber.Key = NameStringDiagAcq.FileSourceNumber;
            m_FileSourceNumber.MinValue = 0;
            // The default of 1 matches the default numbered name rawdata1.txt set below. MinValue
            // 0 also allows rawdata0.txt.
            m_FileSourceNumber.DefaultValue = 1;
            m_FileSourceNumber.Value = 1;
            m_FileSourceNumber.ValueChanged += new EventHandler(FileSourceNumberName_ValueChanged);

            m_FileSourceName = new StringParameter();
            m_FileSourceName.Key = NameStringDiagAcq.FileSourceName;
            m_FileSourceName.FormatString = "FileSourceName";
            m_FileSourceName.FormattedValue = "";
            m_FileSourceName.DefaultValue = "";
            m_FileSourceName.Value = "";
            // The explicit name, the numbered name and the base directory all feed the same
            // handler, because each one is part of the built path.
            m_FileSourceName.ValueChanged += new EventHandler(FileSourceLocation_ValueChanged);

            m_FileSourceNumberName = new StringParameter();
            m_FileSourceNumberName.Key = NameStringDiagAcq.FileSourceNumberName;
            m_FileSourceNumberName.FormatString = "FileSourceNumberName";
            m_FileSourceNumberName.FormattedValue = "";
            m_FileSourceNumberName.DefaultValue = "rawdata1.txt";
            m_FileSourceNumberName.Value = "rawdata1.txt";
            m_FileSourceNumberName.ValueChanged += new EventHandler(FileSourceLocation_ValueChanged);

            m_BaseDirectory = new StringParameter();
            m_BaseDirectory.Key = NameStringDiagAcq.BaseDirectory;
            m_BaseDirectory.FormatString = NameStringDiagAcq.BaseDirectory;
            m_BaseDirectory.FormattedValue = "BaseDirectory";
            // The base directory is captured once at construction. The full path is not built
            // until one of its parts changes, so m_FileSourceLocation starts empty.
            m_BaseDirectory.DefaultValue = Environment.CurrentDirectory;
            m_BaseDirectory.Value = Environment.CurrentDirectory;
            m_BaseDirectory.ValueChanged += new EventHandler(FileSourceLocation_ValueChanged);

            // This holds the built path only. No handler is attached to it here, so writing it
            // from the handlers does not start another change chain.
            m_FileSourceLocation = new StringParameter();
            m_FileSourceLocation.Key = NameStringDiagAcq.FileSourceLocation;
            m_FileSourceLocation.FormatString = "FileSourceLocation";
            m_FileSourceLocation.FormattedValue = "";
            m_FileSourceLocation.DefaultValue = "";
            m_FileSourceLocation.Value = "";

            m_LanSourceLocation = new StringParameter();
            m_LanSourceLocation.Key = NameStringDiagAcq.LanSourceLocation;
            m_LanSourceLocation.FormatString = "LanSourceLocation";
            m_LanSourceLocation.FormattedValue = "";
            m_LanSourceLocation.DefaultValue = "";
            m_LanSourceLocation.Value = "";
            m_LanSourceLocation.ValueChanged += new EventHandler(LanSourceLocation_ValueChanged);

            m_PhysicsSourceSimulationType = new EnumParameter<SimulationType>();
            m_PhysicsSourceSimulationType.Key = NameStringDiagAcq.PhysicsSourceSimulationType;
            m_PhysicsSourceSimulationType.Members.Add(new EnumMemberInfo(SimulationType.Ads, "Ads", null, "ADS", 0, true, true));
            m_PhysicsSourceSimulationType.Members.Add(new EnumMemberInfo(SimulationType.Cw, "Cw", null, "CW", 1, true, true));
            m_PhysicsSourceSimulationType.Members.Add(new EnumMemberInfo(SimulationType.Noise, "Noise", null, "NOISe", 2, true, true));
            m_PhysicsSourceSimulationType.Members.Add(new EnumMemberInfo(SimulationType.Normal, "Normal", null, "NORMal", 3, true, true));
            m_PhysicsSourceSimulationType.Members.Add(new EnumMemberInfo(SimulationType.Pulse, "Pulse", null, "PULSe", 4, true, true));
            m_PhysicsSourceSimulationType.DefaultValue = SimulationType.Noise;
            m_PhysicsSourceSimulationType.Value = SimulationType.Noise;
            m_PhysicsSourceSimulationType.ValueChanged += new EventHandler(PhysicsSourceSimulationType_ValueChanged);

            // Signal input has no change handler, so a new value reaches UpdateDiagAcqData
            // listeners only with the next update raised for another parameter.
            m_PhysicsSourceSignalInput = new EnumParameter<SignalInput>();
            m_PhysicsSourceSignalInput.Key = NameStringDiagAcq.PhysicsSourceSignalInput;
            m_PhysicsSourceSignalInput.Members.Add(new EnumMemberInfo(SignalInput.Comb, "Comb", value => EnumDisplayNames.RfCalComb, "COMB", 0, true, true));
            m_PhysicsSourceSignalInput.Members.Add(new EnumMemberInfo(SignalInput.Cw48, "Cw48", value => EnumDisplayNames.RfCal4800, "CW48", 1, true, true));
            m_PhysicsSourceSignalInput.Members.Add(new EnumMemberInfo(SignalInput.Cw50, "Cw50", value => EnumDisplayNames.RfCal50M, "CW50", 2, true, true));
            m_PhysicsSourceSignalInput.Members.Add(new EnumMemberInfo(SignalInput.Ext, "Ext", value => EnumDisplayNames.SignalInputEMIX, "EXT", 3, true, true));
            m_PhysicsSourceSignalInput.Members.Add(new EnumMemberInfo(SignalInput.Rf, "Rf", value => EnumDisplayNames.SignalInputRF, "RF", 4, true, true));
            m_PhysicsSourceSignalInput.Members.Add(new EnumMemberInfo(SignalInput.Upre, "Upre", value => EnumDisplayNames.RfCalUnpreselected, "UPRE", 5, true, true));
            m_PhysicsSourceSignalInput.DefaultValue = SignalInput.Rf;
            m_PhysicsSourceSignalInput.Value = SignalInput.Rf;

            // This parameter copy of m_PhysicsSourceLocation uses the PhysicsSourceLocation key
            // and is refreshed by DoUpdateDiagAcqData and by the PhysicsSourceLocationDO getter.
            m_PhysicsSourceLocationDO = new StringParameter();
            m_PhysicsSourceLocationDO.Key = NameStringDiagAcq.PhysicsSourceLocation;
            m_PhysicsSourceLocationDO.FormatString = "PhysicsSourceLocationDO";
            m_PhysicsSourceLocationDO.FormattedValue = "";
            m_PhysicsSourceLocationDO.DefaultValue = "";
            m_PhysicsSourceLocationDO.Value = "";

            m_PhysicsSourceLocation = "";
        }

        /// <summary>
        /// Each bound parameter gets the same path for command and query. With node name NODE, the
        /// base directory maps to :DIAGnostic:ACQ:NODE:FILE:BASE and the location type maps to
        /// :DIAGnostic:ACQ:NODE itself. The [:NAME] part is an optional SCPI node, so :FILE alone
        /// also reaches the file name. The file number, the built path and the location copy get no
        /// binding here.
        /// </summary>
        public override void ConnectScpi(ScpiExtender scpi)
        {
            scpi.SetScpiCommand(m_PhysicsSourceLocationType, ":DIAGnostic:ACQ:" + m_NodeName);
            scpi.SetScpiQuery(m_PhysicsSourceLocationType, ":DIAGnostic:ACQ:" + m_NodeName);
            scpi.SetScpiCommand(m_FileSourceName, ":DIAGnostic:ACQ:" + m_NodeName + ":FILE[:NAME]");
            scpi.SetScpiQuery(m_FileSourceName, ":DIAGnostic:ACQ:" + m_NodeName + ":FILE[:NAME]");
            scpi.SetScpiCommand(m_BaseDirectory, ":DIAGnostic:ACQ:" + m_NodeName + ":FILE:BASE");
            scpi.SetScpiQuery(m_BaseDirectory, ":DIAGnostic:ACQ:" + m_NodeName + ":FILE:BASE");
            scpi.SetScpiCommand(m_LanSourceLocation, ":DIAGnostic:ACQ:" + m_NodeName + ":LAN");
            scpi.SetScpiQuery(m_LanSourceLocation, ":DIAGnostic:ACQ:" + m_NodeName + ":LAN");
            scpi.SetScpiCommand(m_PhysicsSourceSimulationType, ":DIAGnostic:ACQ:" + m_NodeName + ":SIM");
            scpi.SetScpiQuery(m_PhysicsSourceSimulationType, ":DIAGnostic:ACQ:" + m_NodeName + ":SIM");
            scpi.SetScpiCommand(m_PhysicsSourceSignalInput, ":DIAGnostic:ACQ:" + m_NodeName + ":RF");
            scpi.SetScpiQuery(m_PhysicsSourceSignalInput, ":DIAGnostic:ACQ:" + m_NodeName + ":RF");
        }

        /// <summary>
        /// Setting this writes the same parameter whose change handler can switch the type straight
        /// to Simulation.
        /// </summary>
        public LocationType PhysicsSourceLocationType
        {
            get { return (LocationType)m_PhysicsSourceLocationType.Value; }
            set { m_PhysicsSourceLocationType.Value = value; }
        }

        public IEnumParameter PhysicsSourceLocationTypeEnum
        {
            get { return m_PhysicsSourceLocationType; }
            set { m_PhysicsSourceLocationType = value; }
        }

        public IStringParameter FileSourceName
        {
            get { return m_FileSourceName; }
            set { m_FileSourceName = value; }
        }

        public IStringParameter BaseDirectory
        {
            get { return m_BaseDirectory; }
            set { m_BaseDirectory = value; }
        }

        public IStringParameter LanSourceLocation
        {
            get { return m_LanSourceLocation; }
            set { m_LanSourceLocation = value; }
        }

        /// <summary>
        /// Setting this only stores the string; it neither refreshes m_PhysicsSourceLocationDO nor
        /// raises UpdateDiagAcqData.
        /// </summary>
        public String PhysicsSourceLocation
        {
            get 
            {
                return m_PhysicsSourceLocation;
            }
            set 
            {
                m_PhysicsSourceLocation = value;
            }
        }

        /// <summary>
        /// The getter copies the current location string into the parameter before returning it. A
        /// reader therefore sees a value set through PhysicsSourceLocation even when no update was
        /// raised.
        /// </summary>
        public IStringParameter PhysicsSourceLocationDO
        {
            get 
            {
                m_PhysicsSourceLocationDO.Value = m_PhysicsSourceLocation;
                return m_PhysicsSourceLocationDO;
            }
        }
        public SimulationType SimulationType
        {
            get { return (SimulationType)m_PhysicsSourceSimulationType.Value; }
            set { m_PhysicsSourceSimulationType.Value = value; }

        }
        public IEnumParameter SimulationTypeEnum
        {
            get { return m_PhysicsSourceSimulationType; }
            set { m_PhysicsSourceSimulationType = value; }
        }
        public SignalInput SignalInput
        {
            get { return (SignalInput)m_PhysicsSourceSignalInput.Value; }
            set { m_PhysicsSourceSignalInput.Value = value; }
        }
        public IEnumParameter SignalInputEnum
        {
            get { return m_PhysicsSourceSignalInput; }
            set { m_PhysicsSourceSignalInput = value; }
        }
        /// <summary>
        /// A new host becomes the source at once only while the type is Lan. Otherwise it is stored
        /// and picked up when the type later switches to Lan. Listeners are notified either way.
        /// </summary>
        private void LanSourceLocation_ValueChanged(object sender, EventArgs e)
        {
            if ((LocationType)m_PhysicsSourceLocationType.Value == LocationType.Lan)
            {
                m_PhysicsSourceLocation = m_LanSourceLocation.Value;
            }
            DoUpdateDiagAcqData();
        }
        /// <summary>
        /// Keeps the numbered default name in step; for example, number 3 gives rawdata3.txt.
        /// Writing that parameter then goes through FileSourceLocation_ValueChanged, which rebuilds
        /// the path.
        /// </summary>
        private void FileSourceNumberName_ValueChanged(object sender, EventArgs e)
        {
            m_FileSourceNumberName.Value = "rawdata" + m_FileSourceNumber.Value.ToString() + ".txt";
        }
        /// <summary>
        /// Rebuilds the full file path as BaseDirectory + "\" + FileSourceName, for example
        /// "C:\data" and "rawdata1.txt" give "C:\data\rawdata1.txt". The guard stops nested
        /// parameter changes from running this handler again.
        /// </summary>
        private void FileSourceLocation_ValueChanged(object sender, EventArgs e)
        {
            // The flag is set before any parameter write below and cleared at the end, so a write
            // that feeds back into this handler returns at once. If a write throws, the flag stays
            // set and later calls do nothing.
            if (!m_InFileSourceLocationEventHandler)
            {
                m_InFileSourceLocationEventHandler = true;
                String fileName = m_FileSourceName.Value;
                // An empty explicit name falls back to the numbered name. For example, base D:\x
                // with no name and number 2 gives D:\x\rawdata2.txt.
                if (fileName == "")
                {
                    fileName = m_FileSourceNumberName.Value;
                }
                m_FileSourceLocation.Value = m_BaseDirectory.Value + "\\" + fileName;
                // The path becomes the live source only in File mode. A path that does not exist
                // switches the type to Simulation with no message and leaves the location string
                // as it was.
                if ((LocationType)m_PhysicsSourceLocationType.Value == LocationType.File)
                {
                    if (File.Exists(m_FileSourceLocation.Value))
                    {
                        m_PhysicsSourceLocation = m_FileSourceLocation.Value;
                    }
                    else
                    {
                        m_PhysicsSourceLocationType.Value = LocationType.Simulation;
                    }
                }
                // This runs for every change in any mode, so listeners see edits to the base
                // directory and the name even outside File mode.
                DoUpdateDiagAcqData();
                m_InFileSourceLocationEventHandler = false;
            }
        }
        /// <summary>
        /// RF and Simulation need no source string, so m_PhysicsSourceLocation keeps its previous
        /// value for them. Lan and File either resolve a source or fall back to Simulation. The
        /// fallback assigns Simulation to this same parameter from inside its own change handler.
        /// </summary>
        private void PhysicsSourceLocationType_ValueChanged(object sender, EventArgs e)
        {
            if ((LocationType)m_PhysicsSourceLocationType.Value != LocationType.Rf && (LocationType)m_PhysicsSourceLocationType.Value != LocationType.Simulation)
            {
                if ((LocationType)m_PhysicsSourceLocationType.Value == LocationType.Lan)
                {
                    // A blank host cannot be used. An advisory names the SCPI command that sets
                    // it, the type falls back to Simulation, and the location string stays as it
                    // was.
                    if (m_LanSourceLocation.Value != "")
                    {
                        m_PhysicsSourceLocation = m_LanSourceLocation.Value;
                    }
                    else
                    {

                        IMessageService ms = InstrumentServiceProvider.GetService<IMessageService>();
                        ms.PostAdvisoryMsg("Host name not provided! Need to set host name with :DIAGnostic:ACQ:LAN <hostname> command");
                        m_PhysicsSourceLocationType.Value = LocationType.Simulation;
                    }
                }
                else if ((LocationType)m_PhysicsSourceLocationType.Value == LocationType.File)
                {
                    // Uses the same path rule as FileSourceLocation_ValueChanged, written inline.
                    // The built path is stored even if the file turns out not to exist.
                    m_FileSourceLocation.Value = m_BaseDirectory.Value + "\\" + (m_FileSourceName.Value != "" ? m_FileSourceName.Value : m_FileSourceNumberName.Value);
                    // Both existence branches make an existing file the source, whether its name
                    // came from the explicit name or the numbered default.
                    if (m_FileSourceName.Value != "" && File.Exists(m_FileSourceLocation.Value))
                    {
                        m_PhysicsSourceLocation = m_FileSourceLocation.Value;
                    }
                    else if (File.Exists(m_FileSourceLocation.Value))
                    {
                        m_PhysicsSourceLocation = m_FileSourceLocation.Value;
                    }
                    else
                    {
                        // A missing file posts an advisory that starts with the path tried, and
                        // the type then falls back to Simulation.
                        IMessageService ms = InstrumentServiceProvider.GetService<IMessageService>();
                        ms.PostAdvisoryMsg(m_FileSourceLocation.Value + ": File name not provided or file doesn't exist!");
                        m_PhysicsSourceLocationType.Value = LocationType.Simulation;
                    }
                }
            }
            // This also runs after a fallback, so listeners may get one notification from the
            // nested Simulation change and another from this call.
            DoUpdateDiagAcqData();
        }
        private void PhysicsSourceSimulationType_ValueChanged(object sender, EventArgs e)
        {
            DoUpdateDiagAcqData();
        }
        /// <summary>
        /// The location parameter is synced first, so listeners that read PhysicsSourceLocationDO
        /// see the same string as the event arguments. The sync still happens when there are no
        /// subscribers.
        /// </summary>
        private void DoUpdateDiagAcqData()
        {
            m_PhysicsSourceLocationDO.Value = m_PhysicsSourceLocation;
            if (UpdateDiagAcqData != null)
            {
                UpdateDiagAcqData(this, new DiagAcqEventArgs(this, this.PhysicsSourceLocationType, this.PhysicsSourceLocation, this.SignalInput, this.SimulationType));
            }
        }
    }
}
