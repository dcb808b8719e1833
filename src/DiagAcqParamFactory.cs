/*
 * Creates the diagnostic acquisition parameters that the event handlers look up by key, giving
 * each a key, default, current value and save/recall type, and for enums their allowed members.
 * After all parameters exist, SetupScpiCommand binds six of them to command paths under
 * ":DIAGnostic:ACQ:" plus the measurement node, and again under an alias node when one is given.
 * The file number, numbered file name, full file path and source-location parameters get no
 * command path here; they are derived or written by code instead.
 */
using System;
using System.Windows.Forms;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using Keysight.SA.Data;
using System.ComponentModel;
using System.IO;
using Keysight.Ccl.Api;
using PhysicsEnums = BriroDor.MAC.PhysicsEnums;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Registered with the base class under the name "DiagAcqParamStateFactory"; it only builds and
    /// configures parameters, while changes to them are handled by DiagAcqParamEventHandlers.
    /// </summary>
    [DesignerCategory("")]
    public class DiagAcqParamFactory : StateFactoryBase
    {
        /// <summary>
        /// Dictionary keys for the parameters, each being the parameter name with a "DiagAcq_"
        /// prefix.
        /// </summary>
        [DesignerCategory("")]
        public class NameStringDiagAcq
        {
            public const string PhysicsSourceLocationType = "DiagAcq_PhysicsSourceLocationType";
            public const string PhysicsSourceLocation = "DiagAcq_PhysicsSourceLocation";
            public const string FileSourceNumber = "DiagAcq_FileSourceNumber";
            public const string FileSourceName = "DiagAcq_FileSourceName";
            public const string FileSourceNumberName = "DiagAcq_FileSourceNumberName";
            public const string BaseDirectory = "DiagAcq_BaseDirectory";
            public const string FileSourceLocation = "DiagAcq_FileSourceLocation";
            public const string LanSourceLocation = "DiagAcq_LanSourceLocation";
            public const string PhysicsSourceSimulationType = "DiagAcq_PhysicsSourceSimulationType";
            public const string PhysicsSourceSignalInput = "DiagAcq_PhysicsSourceSignalInput";
        }

        /// <summary>
        /// Save/recall type given to every parameter built here; the handlers' preset code tests it
        /// as a bit mask, so a parameter takes part in any preset whose type includes the bit with
        /// value 2.
        /// </summary>
        private const int MeasurementStateSaveRecallType = 2;

        private IEnumParameter m_PhysicsSourceLocationType;                 
        private IStringParameter m_PhysicsSourceLocationDO;                 
        private string m_NodeName;

        private IEnumParameter m_PhysicsSourceSignalInput;
		private IIntParameter m_FileSourceNumber;
        private IStringParameter m_FileSourceName;
        private IStringParameter m_FileSourceNumberName;
        private IStringParameter m_BaseDirectory;
        private IStringParameter m_FileSourceLocation;
        private IStringParameter m_LanSourceLocation;
        private IEnumParameter m_PhysicsSourceSimulationType;
        
        private IDataDictionary _parentDictionary;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parent">specify the instrument data dictionary</param>
        public DiagAcqParamFactory(IDataDictionary parent, string measNode, string aliasMeasNode = null)
            : base("DiagAcqParamStateFactory")
        {
            m_NodeName = measNode;
            _parentDictionary = parent;
            // Reentrant calls are allowed on this parameter; the handlers set it to Simulation
            // from inside its own ValueChanged handler when a host or file is missing.
            m_PhysicsSourceLocationType = new EnumParameter<PhysicsEnums.LocationType>();
            m_PhysicsSourceLocationType.Key = NameStringDiagAcq.PhysicsSourceLocationType;
            m_PhysicsSourceLocationType.AllowReentrantCalls = true;
            // Each member pairs an enum value with a name, a display-name delegate (none here), an
            // uppercase token and an index, here 0 to 3 in the order Rf, Simulation, File, Lan.
            m_PhysicsSourceLocationType.Members.Add(new EnumMemberInfo(PhysicsEnums.LocationType.Rf, "Rf", null, "RF", 0));
            m_PhysicsSourceLocationType.Members.Add(new EnumMemberInfo(PhysicsEnums.LocationType.Simulation, "Simulation", null, "SIM", 1));
            m_PhysicsSourceLocationType.Members.Add(new EnumMemberInfo(PhysicsEnums.LocationType.File, "File", null, "FILE", 2));
            m_PhysicsSourceLocationType.Members.Add(new EnumMemberInfo(PhysicsEnums.LocationType.Lan, "Lan", null, "LAN", 3));
            // Starts at Rf, a type the handlers do not resolve to a host or file.
            m_PhysicsSourceLocationType.DefaultValue = PhysicsEnums.LocationType.Rf;
            m_PhysicsSourceLocationType.Value = PhysicsEnums.LocationType.Rf;
            m_PhysicsSourceLocationType.SaveRecallType = MeasurementStateSaveRecallType;

            // File number defaults to 1 with a minimum of 0; by the handler's "rawdata" + n +
            // ".txt" rule this matches the numbered name default "rawdata1.txt" set below.
            m_FileSourceNumber = new IntParameter();
            m_FileSourceNumber.Key = NameStringDiagAcq.FileSourceNumber;
            m_FileSourceNumber.MinValue = 0;
            m_FileSourceNumber.DefaultValue = 1;
            m_FileSourceNumber.Value = 1;
            m_FileSourceNumber.SaveRecallType = MeasurementStateSaveRecallType;
                    
            // The file name defaults to empty; the handlers then use the numbered name in its
            // place when building the path.
            m_FileSourceName = new StringParameter();
            m_FileSourceName.Key = NameStringDiagAcq.FileSourceName;
            m_FileSourceName.FormatString = "FileSourceName";
            m_FileSourceName.FormattedValue = "";
            m_FileSourceName.DefaultValue = "";
            m_FileSourceName.Value = "";
            m_FileSourceName.SaveRecallType = MeasurementStateSaveRecallType;

            m_FileSourceNumberName = new StringParameter();
            m_FileSourceNumberName.Key = NameStringDiagAcq.FileSourceNumberName;
            m_FileSourceNumberName.FormatString = "FileSourceNumberName";
            m_FileSourceNumberName.FormattedValue = "";
            m_FileSourceNumberName.DefaultValue = "rawdata1.txt";
            // The current value is copied from the default, so both start as "rawdata1.txt".
            m_FileSourceNumberName.Value = m_FileSourceNumberName.DefaultValue;
            m_FileSourceNumberName.SaveRecallType = MeasurementStateSaveRecallType;

            m_BaseDirectory = new StringParameter();
            m_BaseDirectory.Key = NameStringDiagAcq.BaseDirectory;
            m_BaseDirectory.FormatString = "DiagAcq_BaseDirectory";
            m_BaseDirectory.FormattedValue = "BaseDirectory";
            // The default is the process working directory read once when the factory is built, so
            // later changes to that directory do not move the default.
            m_BaseDirectory.DefaultValue = Environment.CurrentDirectory;
            m_BaseDirectory.Value = Environment.CurrentDirectory;
            m_BaseDirectory.SaveRecallType = MeasurementStateSaveRecallType;

            // The full file path starts empty and has no command path; the handlers build it from
            // the base directory and file name.
            m_FileSourceLocation = new StringParameter();
            m_FileSourceLocation.Key = NameStringDiagAcq.FileSourceLocation;
            m_FileSourceLocation.FormatString = "FileSourceLocation";
            m_FileSourceLocation.FormattedValue = "";
            m_FileSourceLocation.DefaultValue = "";
            m_FileSourceLocation.Value = "";
            m_FileSourceLocation.SaveRecallType = MeasurementStateSaveRecallType;
                    
            // The LAN host starts empty, so choosing Lan before a host is set falls back to
            // Simulation in the handlers.
            m_LanSourceLocation = new StringParameter();
            m_LanSourceLocation.Key = NameStringDiagAcq.LanSourceLocation;
            m_LanSourceLocation.FormatString = "LanSourceLocation";
            m_LanSourceLocation.FormattedValue = "";
            m_LanSourceLocation.DefaultValue = "";
            m_LanSourceLocation.Value = "";
            m_LanSourceLocation.SaveRecallType = MeasurementStateSaveRecallType;

            m_PhysicsSourceSimulationType = new EnumParameter<PhysicsEnums.SimulationType>();
            m_PhysicsSourceSimulationType.Key = NameStringDiagAcq.PhysicsSourceSimulationType;
            m_PhysicsSourceSimulationType.Members.Add(new EnumMemberInfo(PhysicsEnums.SimulationType.Ads, "Ads", null, "ADS", 0));
            m_PhysicsSourceSimulationType.Members.Add(new EnumMemberInfo(PhysicsEnums.SimulationType.Cw, "Cw", null, "CW", 1));
            m_PhysicsSourceSimulationType.Members.Add(new EnumMemberInfo(PhysicsEnums.SimulationType.Noise, "Noise", null, "NOISe", 2));
            m_PhysicsSourceSimulationType.Members.Add(new EnumMemberInfo(PhysicsEnums.SimulationType.Normal, "Normal", null, "NORMal", 3));
            m_PhysicsSourceSimulationType.Members.Add(new EnumMemberInfo(PhysicsEnums.SimulationType.Pulse, "Pulse", null, "PULSe", 4));
            // Noise is the default among the five simulation members, indexed 0 to 4.
            m_PhysicsSourceSimulationType.DefaultValue = PhysicsEnums.SimulationType.Noise;
            m_PhysicsSourceSimulationType.Value = PhysicsEnums.SimulationType.Noise;
            m_PhysicsSourceSimulationType.SaveRecallType = MeasurementStateSaveRecallType;

            // Display names come from the application resource catalog through delegates, read
            // whenever a delegate is called rather than stored here; Types.SignalInput.Filt is
            // listed under the name "Ext" and the token "EXT".
            m_PhysicsSourceSignalInput = new EnumParameter<Types.SignalInput>();
            m_PhysicsSourceSignalInput.Key = NameStringDiagAcq.PhysicsSourceSignalInput;
            m_PhysicsSourceSignalInput.Members.Add(new EnumMemberInfo(Types.SignalInput.Comb, "Comb",
                delegate(Enum value) { return Application.ResourceCatalog.EnumDisplayNames.RfCalComb; }, "COMB", 0));
            m_PhysicsSourceSignalInput.Members.Add(new EnumMemberInfo(Types.SignalInput.Cw48, "Cw48",
                delegate(Enum value) { return Application.ResourceCatalog.EnumDisplayNames.RfCal4800; }, "CW48", 1));
            m_PhysicsSourceSignalInput.Members.Add(new EnumMemberInfo(Types.SignalInput.Cw50, "Cw50",
                delegate(Enum value) { return Application.ResourceCatalog.EnumDisplayNames.RfCal50M; }, "CW50", 2));
            m_PhysicsSourceSignalInput.Members.Add(new EnumMemberInfo(Types.SignalInput.Filt, "Ext",
                delegate(Enum value) { return Application.ResourceCatalog.EnumDisplayNames.SignalInputEMIX; }, "EXT", 3));
            m_PhysicsSourceSignalInput.Members.Add(new EnumMemberInfo(Types.SignalInput.Rf, "Rf",
                delegate(Enum value) { return Application.ResourceCatalog.EnumDisplayNames.SignalInputRF; }, "RF", 4));
            m_PhysicsSourceSignalInput.Members.Add(new EnumMemberInfo(Types.SignalInput.Upre, "Upre",
                delegate(Enum value) { return Application.ResourceCatalog.EnumDisplayNames.RfCalUnpreselected; }, "UPRE", 5));
            m_PhysicsSourceSignalInput.DefaultValue = Types.SignalInput.Rf;
            m_PhysicsSourceSignalInput.Value = Types.SignalInput.Rf;
            m_PhysicsSourceSignalInput.SaveRecallType = MeasurementStateSaveRecallType;

            // Starts empty; the handlers overwrite it with their cached source on each publish,
            // and no command path is bound to it here.
            m_PhysicsSourceLocationDO = new StringParameter();
            m_PhysicsSourceLocationDO.Key = NameStringDiagAcq.PhysicsSourceLocation;
            m_PhysicsSourceLocationDO.FormatString = "PhysicsSourceLocationDO";
            m_PhysicsSourceLocationDO.FormattedValue = "";
            m_PhysicsSourceLocationDO.DefaultValue = "";
            m_PhysicsSourceLocationDO.Value = "";
            m_PhysicsSourceLocationDO.SaveRecallType = MeasurementStateSaveRecallType;

            // Command paths are set up only after every parameter exists; a non-null alias node
            // calls SetScpiCommand for the same parameters a second time with its own path.
            SetupScpiCommand(measNode);
            if (aliasMeasNode != null)
            {
                SetupScpiCommand(aliasMeasNode);
            }
        }

        /// <summary>
        /// Appends node directly after the root, e.g. node "NODE" gives ":DIAGnostic:ACQ:NODE" for
        /// the location type and ":DIAGnostic:ACQ:NODE:FILE:BASE" for the base directory; the
        /// signal input is bound under ":RF".
        /// </summary>
        protected void SetupScpiCommand(string node)
        {
            string rootCommand = ":DIAGnostic:ACQ:";
            string cmd = rootCommand + node;

            SetScpiCommand(m_PhysicsSourceLocationType, cmd);
            // The bracketed ":NAME" follows the SCPI form for an optional keyword, so both ":FILE"
            // and ":FILE:NAME" address the file name.
            SetScpiCommand(m_FileSourceName, cmd + ":FILE[:NAME]");
            SetScpiCommand(m_BaseDirectory, cmd + ":FILE:BASE");
            SetScpiCommand(m_LanSourceLocation, cmd + ":LAN");
            SetScpiCommand(m_PhysicsSourceSimulationType, cmd + ":SIM");
            SetScpiCommand(m_PhysicsSourceSignalInput, cmd + ":RF");
        }
    }
}
