/*
 * Keeps the diagnostic acquisition source settings in a shared data dictionary consistent and
 * publishes the resulting data source. The constructor looks up the parameters by key and
 * subscribes to their ValueChanged events. The file number rebuilds the numbered file name; the
 * file name, numbered name and base directory rebuild the full file path; the location type, LAN
 * host and simulation type choose the source. All handlers except the file-number one end in
 * DoUpdateDiagAcqData, which copies the cached source string into the dictionary's source-location
 * parameter and raises UpdateDiagAcqData. When a host or file is missing, the handlers switch the
 * location type to Simulation.
 */
using System;
using System.ComponentModel;
using System.IO;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.Serialize;
using Keysight.SA.Data;
using Keysight.Ccl.Api;
using PhysicsEnums = BriroDor.MAC.PhysicsEnums;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Contains implementations of the event handlers to respond to property changes in the param objects
    /// </summary>
    [DesignerCategory("")]
    public class DiagAcqParamEventHandlers
    {
        /// <summary>
        /// Dictionary that every parameter below is fetched from; it must also implement
        /// ISaveRecallable, since the constructor casts it to subscribe to Presetting.
        /// </summary>
        private IDataDictionary _data;
        private IEnumParameter m_PhysicsSourceLocationType;                 
        /// <summary>
        /// Cached source string, either a host name or a full file path, chosen by the handlers; it
        /// starts empty and reaches the dictionary only when DoUpdateDiagAcqData copies it into
        /// m_PhysicsSourceLocationDO.
        /// </summary>
        private String m_PhysicsSourceLocation;                            
        private IStringParameter m_PhysicsSourceLocationDO;                                    
        private string m_NodeName;
        private IEnumParameter m_PhysicsSourceSignalInput;                    
        private IIntParameter m_FileSourceNumber;
        private IStringParameter m_FileSourceName;                               // Name string of Location file
        private IStringParameter m_FileSourceNumberName;                         // File name string plus number
        private IStringParameter m_BaseDirectory;                                // Base diretory, location at which file is saved
        private IStringParameter m_FileSourceLocation;                           // Path and full name string of file, including folder path 
        /// <summary>
        /// Guard that makes nested calls to FileSourceLocation_ValueChanged return at once; being
        /// static, one flag is shared by every instance of this class.
        /// </summary>
        private static bool m_InFileSourceLocationEventHandler;
        private IStringParameter m_LanSourceLocation;                            // Host name with which connect to
        private IEnumParameter m_PhysicsSourceSimulationType;
        public event EventHandler UpdateDiagAcqData;

        /// <summary>
        /// Constructor
        /// </summary>
        public DiagAcqParamEventHandlers(IDataDictionary data, string measNode)
        {
            _data = data;
            m_InFileSourceLocationEventHandler = false;
            m_NodeName = measNode;

            // Each parameter is fetched by key, so the dictionary must already hold parameters
            // under these keys; DiagAcqParamFactory creates its parameters under constants of the
            // same names.
            m_PhysicsSourceLocationType = _data.SafeGet<IEnumParameter>(NameStringDiagAcq.PhysicsSourceLocationType);
            m_PhysicsSourceLocationType.ValueChanged += PhysicsSourceLocationType_ValueChanged;

            m_FileSourceNumber = _data.SafeGet<IIntParameter>(NameStringDiagAcq.FileSourceNumber);
            // A new file number goes to FileSourceNumberName_ValueChanged; the three string
            // parameters below share FileSourceLocation_ValueChanged, which rebuilds the full
            // path.
            m_FileSourceNumber.ValueChanged += FileSourceNumberName_ValueChanged;

            m_FileSourceName = _data.SafeGet<IStringParameter>(NameStringDiagAcq.FileSourceName);
            m_FileSourceName.ValueChanged += FileSourceLocation_ValueChanged;

            m_FileSourceNumberName = _data.SafeGet<IStringParameter>(NameStringDiagAcq.FileSourceNumberName);
            m_FileSourceNumberName.ValueChanged += FileSourceLocation_ValueChanged;

            m_BaseDirectory = _data.SafeGet<IStringParameter>(NameStringDiagAcq.BaseDirectory);
            m_BaseDirectory.ValueChanged += FileSourceLocation_ValueChanged;

            m_LanSourceLocation = _data.SafeGet<IStringParameter>(NameStringDiagAcq.LanSourceLocation);
            m_LanSourceLocation.ValueChanged += LanSourceLocation_ValueChanged;

            m_PhysicsSourceSimulationType = _data.SafeGet<IEnumParameter>(NameStringDiagAcq.PhysicsSourceSimulationType);
            m_PhysicsSourceSimulationType.ValueChanged += PhysicsSourceSimulationType_ValueChanged;

            ((ISaveRecallable)_data).Presetting += OnPresetting;

            m_PhysicsSourceLocation = "";

            m_PhysicsSourceLocationDO = _data.SafeGet<IStringParameter>(NameStringDiagAcq.PhysicsSourceLocation);

            m_PhysicsSourceSignalInput = _data.SafeGet<IEnumParameter>(NameStringDiagAcq.PhysicsSourceSignalInput);

            m_FileSourceLocation = _data.SafeGet<IStringParameter>(NameStringDiagAcq.FileSourceLocation);
        }

        /// <summary>
        /// Gets or sets the source location type (rf, simulation, file, lan)
        /// </summary>
        public PhysicsEnums.LocationType PhysicsSourceLocationType
        {
            get { return (PhysicsEnums.LocationType)m_PhysicsSourceLocationType.Value; }
            set { m_PhysicsSourceLocationType.Value = value; }
        }


        /// <summary>
        /// Gets or sets the source of the data used for an instance of the PhyscicsAdapter in core measurements.
        /// </summary>
        public String PhysicsSourceLocation
        {
            // The getter returns the cached string, not the dictionary parameter; the setter
            // changes only the cache, which reaches m_PhysicsSourceLocationDO on the next
            // DoUpdateDiagAcqData call.
            get { return m_PhysicsSourceLocation; }
            set { m_PhysicsSourceLocation = value; }
        }

        /// <summary>
        /// Gets or sets simulation type 
        /// </summary>
        public PhysicsEnums.SimulationType SimulationType
        {
            get { return (PhysicsEnums.SimulationType)m_PhysicsSourceSimulationType.Value; }
            set { m_PhysicsSourceSimulationType.Value = value; }
        }

        /// <summary>
        /// Gets or sets signal input(rf, cw48, cw50, ...)
        /// </summary>
        public Types.SignalInput SignalInput
        {
            get { return (Types.SignalInput)m_PhysicsSourceSignalInput.Value; }
            set { m_PhysicsSourceSignalInput.Value = value; }
        }

        private void LanSourceLocation_ValueChanged(Object sender, EventArgs e)
        {
            // The host name becomes the source only while the location type is Lan; an empty host
            // is accepted here, and the data is published in every case.
            if ((PhysicsEnums.LocationType)m_PhysicsSourceLocationType.Value == PhysicsEnums.LocationType.Lan)
            {
                m_PhysicsSourceLocation = ((IParameter<string>)m_LanSourceLocation).Value;
            }
            DoUpdateDiagAcqData();
        }

        /// <summary>
        /// Builds the numbered file name from the file number, e.g. 7 gives "rawdata7.txt";
        /// FileSourceNumberName is subscribed to FileSourceLocation_ValueChanged, so this write is
        /// the route by which a number change can reach the full file path.
        /// </summary>
        private void FileSourceNumberName_ValueChanged(Object sender, EventArgs e)
        {

            ((IParameter<string>)m_FileSourceNumberName).Value = "rawdata" + ((IParameter<int>)m_FileSourceNumber).Value.ToString() + ".txt";  	
        }

        private void FileSourceLocation_ValueChanged(Object sender, EventArgs e)
        {
            // Writing FileSourceName and BaseDirectory below may raise this same handler again,
            // since it is subscribed to both; while the flag is set such nested calls do nothing,
            // and the outer call finishes with the final values.
            if (!m_InFileSourceLocationEventHandler)
            {
                m_InFileSourceLocationEventHandler = true;

                // An empty file name falls back to the numbered name, e.g. "rawdata1.txt", and
                // that name is then kept in FileSourceName.
                if (((IParameter<string>)m_FileSourceName).Value == "")
                {
                    ((IParameter<string>)m_FileSourceName).Value = ((IParameter<string>)m_FileSourceNumberName).Value;  
                }
                // Remove a trailing space
                string tempString = ((IParameter<string>)m_FileSourceName).Value;
                // Only one trailing space is removed: "a.txt  " becomes "a.txt ".
                if (tempString.EndsWith(" "))
                {
                    ((IParameter<string>)m_FileSourceName).Value = tempString.Remove(tempString.Length - 1, 1);
                }
                // The base directory is trimmed the same way, then both are joined with a
                // backslash: base "base " and name "rawdata1.txt" give "base\rawdata1.txt".
                string tempStringBase = ((IParameter<string>)m_BaseDirectory).Value;
                if (tempStringBase.EndsWith(" "))
                {
                    ((IParameter<string>)m_BaseDirectory).Value = tempStringBase.Remove(tempStringBase.Length - 1, 1);
                }

                ((IParameter<string>)m_FileSourceLocation).Value = ((IParameter<string>)m_BaseDirectory).Value 
                                                              	 + @"\" + ((IParameter<string>)m_FileSourceName).Value;
                // The path is checked only for the File type; a missing file posts an error,
                // leaves the cached source unchanged and switches the type to Simulation.
                if ((PhysicsEnums.LocationType)m_PhysicsSourceLocationType.Value == PhysicsEnums.LocationType.File)
                {
                    if (File.Exists(((IParameter<string>)m_FileSourceLocation).Value))
                    {
                        m_PhysicsSourceLocation = ((IParameter<string>)m_FileSourceLocation).Value;
                    }
                    else
                    {
                        DisplayFileNotFoundErrorMsg(((IParameter<string>)m_FileSourceLocation).Value);
                        m_PhysicsSourceLocationType.Value = PhysicsEnums.LocationType.Simulation;
                    }
                }
                DoUpdateDiagAcqData();

                // Cleared only after publishing, so handler calls triggered by the writes above
                // are still ignored.
                m_InFileSourceLocationEventHandler = false;
            }
        }

        /// <summary>
        /// Chooses the source for a new location type: Rf and Simulation keep the cached string as
        /// it is, Lan takes the host name and File takes the full path if the file exists. Lan with
        /// no host, or File with no file, posts a message and sets the type to Simulation instead
        /// of keeping Lan or File.
        /// </summary>
        private void PhysicsSourceLocationType_ValueChanged(Object sender, EventArgs e)
        {
            if ((PhysicsEnums.LocationType)m_PhysicsSourceLocationType.Value != PhysicsEnums.LocationType.Rf &&
                (PhysicsEnums.LocationType)m_PhysicsSourceLocationType.Value != PhysicsEnums.LocationType.Simulation)
            {
                if ((PhysicsEnums.LocationType)m_PhysicsSourceLocationType.Value == PhysicsEnums.LocationType.Lan)
                {
                    if (((IParameter<string>)m_LanSourceLocation).Value != "")
                    {
                        m_PhysicsSourceLocation = ((IParameter<string>)m_LanSourceLocation).Value;
                    }
                    else
                    {
                        IMessageService ivi = InstrumentServiceProvider.GetService<IMessageService>();

                        ivi.PostAdvisoryMsg("Host name not provided! Need to set host name with :DIAG:ACQ:LAN <hostname> command");

                        // This write happens inside the parameter's own ValueChanged handler; the
                        // factory enables AllowReentrantCalls on it, and a nested run sees
                        // Simulation and only publishes.
                        m_PhysicsSourceLocationType.Value = PhysicsEnums.LocationType.Simulation;
                    }
                }

                else if ((PhysicsEnums.LocationType)m_PhysicsSourceLocationType.Value == PhysicsEnums.LocationType.File)
                {
                    // Both branches end in the same File.Exists test on the full path, so the
                    // outcome depends only on whether that file exists, whatever FileSourceName
                    // holds.
                    if (((IParameter<string>)m_FileSourceName).Value != "" &&
                        File.Exists(((IParameter<string>)m_FileSourceLocation).Value))
                    {
                        m_PhysicsSourceLocation = ((IParameter<string>)m_FileSourceLocation).Value;
                    }
                    else
                    {
                        if (File.Exists(((IParameter<string>)m_FileSourceLocation).Value))
                        {
                            m_PhysicsSourceLocation = ((IParameter<string>)m_FileSourceLocation).Value;
                        }
                        else
                        {
                            DisplayFileNotFoundErrorMsg(((IParameter<string>)m_FileSourceLocation).Value);
                            m_PhysicsSourceLocationType.Value = PhysicsEnums.LocationType.Simulation;
                        }
                    }
                }
                
            }

            // Publishes for every type, including Rf and Simulation, and after any fallback.
            DoUpdateDiagAcqData();
        }

        private void PhysicsSourceSimulationType_ValueChanged(Object sender, EventArgs e)
        {
            DoUpdateDiagAcqData();
        }

        /// <summary>
        /// Presets only the location type when the dictionary is preset; the event arguments must
        /// be SaveRecallTypeArgs or the cast throws.
        /// </summary>
        private void OnPresetting(Object sender, EventArgs e)
        {
            SaveRecallType t = ((SaveRecallTypeArgs)e).Type;

            IDataObject settingPtr = m_PhysicsSourceLocationType;

            // The preset type is tested as a bit mask against the setting's own SaveRecallType:
            // with the factory's value 2, a preset type of 2 or 3 resets it and 1 does not.
            if (settingPtr != null && (((ISetting)settingPtr).SaveRecallType & (int)t) != 0)
            {
                ((ISetting)settingPtr).Preset();
            }
        }

        /// <summary>
        /// Displays a warning that the specified file was not found
        /// </summary>
        /// <param name="path"></param>
        private void DisplayFileNotFoundErrorMsg(string path)
        {
            IMessageService service = InstrumentServiceProvider.GetService<IMessageService>();

            // Posted as an error, unlike the advisory for a missing host, with the path prefixed
            // to the text.
            service.PostErrorMsg((ScpiStatusNumber)(-100), (path + ": File name not provided or file doesn't exist!"));
        }

        /// <summary>
        /// Call the UpdateDiagAcqData
        /// </summary>
        private void DoUpdateDiagAcqData()
        {
            // The cached string is copied into the dictionary parameter before subscribers run, so
            // they see a matching value there.
            m_PhysicsSourceLocationDO.Value = m_PhysicsSourceLocation;
            // With no subscribers only the copy above happens; otherwise one EventArgsDiagAcq
            // carries the current location type, source, signal input and simulation type.
            if (UpdateDiagAcqData != null)
            {
                UpdateDiagAcqData(this, new EventArgsDiagAcq(this, PhysicsSourceLocationType, PhysicsSourceLocation, SignalInput, SimulationType));
            }
        }
    }
}
