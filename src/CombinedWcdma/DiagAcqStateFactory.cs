/*
 * Holds hidden diagnostic settings that choose where sweep data comes from: RF, simulation, file
 * or LAN, plus a file directory, a file name and a simulation type. Each setting is a parameter
 * bound to a SCPI command under :DIAGnostic:ACQ:. Each one reports its ValueChanged event to one
 * private shim, which holds references to all four parameters. The shim decides whether the change
 * matters for the current location type and checks that a selected file exists. If the file is
 * missing, it posts an error and reverts the location type. Otherwise it raises DataSourceChanged
 * with a CwcdDiagAcqEventArgs. Subscribers attach through the factory's event, which forwards to
 * the shim.
 */
using Agilent.SAPhysics.Interfaces17;
namespace BriroDor.Measurements.CombinedWcdma
{
    using System;

    using BriroDor.Application;
    using BriroDor.Data;
    using BriroDor.MAC.PhysicsEnums;

    using Keysight.Ccl.Api;
    using Keysight.SA.Data;
    using BriroDor.Instrument.Shared;
    using BriroDor.InstInterfaces;

    /// <summary>
    /// String keys given to the four parameters below as their Key. A const value is compiled into
    /// every caller, so code that uses these must be rebuilt after a change.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    class NameStringDiagAcq
    {
        public const string SourceLocationTypeSweep = "SourceLocationTypeSweep";
        public const string SourceFileNameSweep = "SourceFileNameSweep";
        public const string SourceFileDirectorySweep = "SourceFileDirectorySweep";
        public const string SimulationTypeSweep = "SimulationTypeSweep";

    }

    /// <summary>
    /// Read-only carrier for the source settings raised with DataSourceChanged. The event is typed
    /// as plain EventHandler, so handlers must cast the EventArgs to this type to read the values.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    class CwcdDiagAcqEventArgs : EventArgs
    {
        private LocationType m_sourceLocationType;
        private string m_sourceLocation;
        private SimulationType m_simulationType;

        /// <summary>
        /// Construct with the desired values
        /// </summary>
        public CwcdDiagAcqEventArgs(LocationType locationType, string location, SimulationType simulationType)
        {
            this.m_sourceLocationType = locationType;
            this.m_sourceLocation = location;
            this.m_simulationType = simulationType;
        }

        /// <summary>
        /// Returns the source location type
        /// </summary>
        public LocationType DataSourceLocationType
        {
            get { return this.m_sourceLocationType; }
        }

        /// <summary>
        /// Returns the source location
        /// </summary>
        public string DataSourceLocation
        {
            get { return this.m_sourceLocation; }
        }

        /// <summary>
        /// Returns the source simulation type
        /// </summary>
        public SimulationType DataSourceSimulationType
        {
            get { return this.m_simulationType; }
        }
    }

    /// <summary>
    /// Specified data acquisition mode for a measurement app.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    class DiagAcqStateFactory : StateFactoryBase
    {
        // :DIAGnostic:ACQ[:***]:SWEep
        private IEnumParameter m_sourceLocationTypeSweep;

        // :DIAGnostic:ACQ[:***]:SWEep:FILE[:NAME]
        private IStringParameter m_sourceFileNameSweep;

        // :DIAGnostic:ACQ[:***]:SWEep:FILE:BASE
        private IStringParameter m_sourceFileDirectorySweep;

        // :DIAGnostic:ACQ[:***]:SWEep:SIMulation
        private IEnumParameter m_simulationTypeSweep;

        /// <summary>
        /// Created first in the constructor, because the event accessors and every ValueChanged
        /// handler below go through it.
        /// </summary>
        private DiagAcqParamEventShim m_eventShim;

        /// <summary>
        /// The add and remove accessors forward to the shim, so the handler list lives on the shim
        /// rather than on the factory.
        /// </summary>
        public event EventHandler DataSourceChanged
        {
            add { m_eventShim.DataSourceChanged += value; }
            remove { m_eventShim.DataSourceChanged -= value; }
        }

        public DiagAcqStateFactory(string scpiName)
            : base("CwcdDiagAcqStateFactory")
        {
            m_eventShim = new DiagAcqParamEventShim();

            // No colon is inserted between ACQ: and scpiName. For example, scpiName "X" gives
            // :DIAGnostic:ACQ:X, and the location command becomes :DIAGnostic:ACQ:X:SWEep.
            string prefix = ":DIAGnostic:ACQ:" + scpiName;

            // Raw integer cast shared by all four parameters in this factory.
            const RecallType parameter = (RecallType)2;

            m_sourceLocationTypeSweep = new EnumParameter<LocationType>(
                false,
                null);
            m_sourceLocationTypeSweep.Key = (NameStringDiagAcq.SourceLocationTypeSweep);
            m_sourceLocationTypeSweep.AllowReentrantCalls = true;
            m_sourceLocationTypeSweep.CustomerVisible = false;
            // Each member pairs a LocationType with a display name, an upper-case token and an
            // index from 0 to 3.
            m_sourceLocationTypeSweep.Members.Add(new EnumMemberInfo(LocationType.Rf, "Rf", "RF", 0, enable: true, alwaysCreateParam: true));
            m_sourceLocationTypeSweep.Members.Add(new EnumMemberInfo(LocationType.Sim, "Simulation", "SIM", 1, enable: true, alwaysCreateParam: true));
            m_sourceLocationTypeSweep.Members.Add(new EnumMemberInfo(LocationType.File, "File", "FILE", 2, enable: true, alwaysCreateParam: true));
            m_sourceLocationTypeSweep.Members.Add(new EnumMemberInfo(LocationType.Lan, "Lan", "LAN", 3, enable: true, alwaysCreateParam: true));

            m_sourceLocationTypeSweep.DefaultValue = LocationType.Rf;
            // Value is set before the ValueChanged handler is attached on the next line, so this
            // initial assignment never reaches the shim. The other three parameters follow the
            // same order.
            m_sourceLocationTypeSweep.Value = LocationType.Rf;
            m_sourceLocationTypeSweep.ValueChanged += new EventHandler(m_eventShim.OnSourceLocationTypeChanged);
            m_sourceLocationTypeSweep.SaveRecallType = parameter;
            SetScpiCommand(m_sourceLocationTypeSweep, prefix + ":SWEep");

            // The shim reads all four parameters through these properties when any of its handlers
            // runs.
            m_eventShim.SourceLocationTypeSweep = m_sourceLocationTypeSweep;

            m_sourceFileNameSweep = new StringParameter();
            m_sourceFileNameSweep.Key = (NameStringDiagAcq.SourceFileNameSweep);
            m_sourceFileNameSweep.CustomerVisible = false;
            m_sourceFileNameSweep.FormatString = "FileSourceName";
            m_sourceFileNameSweep.FormattedValue = string.Empty;
            m_sourceFileNameSweep.DefaultValue = String.Empty;
            m_sourceFileNameSweep.Value = String.Empty;
            // The name and directory parameters share this handler, so a change to either one is
            // checked the same way.
            m_sourceFileNameSweep.ValueChanged += new EventHandler(m_eventShim.OnSourceFileChanged);
            m_sourceFileNameSweep.SaveRecallType = parameter;
            // The brackets follow SCPI notation for an optional node, so both the FILE and
            // FILE:NAME forms are meant here.
            SetScpiCommand(m_sourceFileNameSweep, prefix + ":SWEep:FILE[:NAME]");

            m_eventShim.SourceFileNameSweep = m_sourceFileNameSweep;

            m_sourceFileDirectorySweep = new StringParameter();
            m_sourceFileDirectorySweep.Key = (NameStringDiagAcq.SourceFileDirectorySweep);
            m_sourceFileDirectorySweep.CustomerVisible = false;
            m_sourceFileDirectorySweep.FormattedValue = "BaseDirectory";
            // The default is the process working directory when the factory is constructed, not
            // when the setting is used.
            m_sourceFileDirectorySweep.DefaultValue = Environment.CurrentDirectory;
            m_sourceFileDirectorySweep.Value = Environment.CurrentDirectory;
            m_sourceFileDirectorySweep.ValueChanged += new EventHandler(m_eventShim.OnSourceFileChanged);
            m_sourceFileDirectorySweep.SaveRecallType = parameter;
            SetScpiCommand(m_sourceFileDirectorySweep, prefix + ":SWEep:FILE:BASE");

            m_eventShim.SourceFileDirectorySweep = m_sourceFileDirectorySweep;

            m_simulationTypeSweep = new EnumParameter<SimulationType>(
                false,
                null);
            m_simulationTypeSweep.Key = (NameStringDiagAcq.SimulationTypeSweep);
            m_simulationTypeSweep.CustomerVisible = false;
            m_simulationTypeSweep.Members.Add(new EnumMemberInfo(SimulationType.Ads, "Ads", "ADS", 0, true, true));
            m_simulationTypeSweep.Members.Add(new EnumMemberInfo(SimulationType.Cw, "Cw", "CW", 1, true, true));
            m_simulationTypeSweep.Members.Add(new EnumMemberInfo(SimulationType.Noise, "Noise", "NOISe", 2, true, true));
            m_simulationTypeSweep.Members.Add(new EnumMemberInfo(SimulationType.Normal, "Normal", "NORMal", 3, true, true));
            m_simulationTypeSweep.Members.Add(new EnumMemberInfo(SimulationType.Pulse, "Pulse", "PULSe", 4, true, true));

            // Noise is the default simulation type. Value is copied from DefaultValue so the two
            // start equal.
            m_simulationTypeSweep.DefaultValue = SimulationType.Noise;
            m_simulationTypeSweep.Value = m_simulationTypeSweep.DefaultValue;
            m_simulationTypeSweep.ValueChanged += new EventHandler(m_eventShim.OnSimulationTypeChanged);
            m_simulationTypeSweep.SaveRecallType = parameter;
            SetScpiCommand(m_simulationTypeSweep, prefix + ":SWEep:SIMulation");

            m_eventShim.SimulationTypeSweep = m_simulationTypeSweep;
        }

        /// <summary>
        /// The Diagnostic Acquisition State Factory uses the event shim for handling event invocation upon data source changed.
        /// </summary>
        private class DiagAcqParamEventShim
        {
            /// <summary>
            /// Raised only from UpdateDataSource. The factory's DataSourceChanged accessors add and
            /// remove handlers here.
            /// </summary>
            public event EventHandler DataSourceChanged;

            public IEnumParameter SourceLocationTypeSweep { get; set; }

            public IStringParameter SourceFileDirectorySweep { get; set; }

            public IStringParameter SourceFileNameSweep { get; set; }

            public IEnumParameter SimulationTypeSweep { get; set; }
            
            public void OnSourceLocationTypeChanged(object sender, EventArgs e)
            {
                // Only a switch to File needs validation; a switch to RF, simulation or LAN goes
                // straight to UpdateDataSource.
                if ((LocationType)(this.SourceLocationTypeSweep.Value) == LocationType.File)
                {
                    // The path joins directory and name with a backslash. For example, directory
                    // "dir" and name "a.iq" give "dir\a.iq". With the default empty name it gives
                    // "dir\", which File.Exists reports as false because it is a directory.
                    string filePath = this.SourceFileDirectorySweep.Value + "\\" + this.SourceFileNameSweep.Value;
                    if (!System.IO.File.Exists(filePath))
                    {
                        this.DisplayFileNotFoundErrorMsg(filePath);
                        // The location type is restored to its previous value, so File is never
                        // kept selected without an existing file. The return skips the data source
                        // update for the rejected value.
                        this.SourceLocationTypeSweep.Value = this.SourceLocationTypeSweep.PreviousValue;
                        return;
                    }
                }

                this.UpdateDataSource();
            }
            
            /// <summary>
            /// Catch when the source file has changed to send the new values to the app.
            /// </summary>
            public void OnSourceFileChanged(object sender, EventArgs e)
            {
                // Changes to the directory or name while the source is not File raise nothing.
                // They take effect at the next switch to File through OnSourceLocationTypeChanged.
                if ((LocationType)(this.SourceLocationTypeSweep.Value) == LocationType.File)
                {
                    string filePath = this.SourceFileDirectorySweep.Value + "\\" + this.SourceFileNameSweep.Value;
                    if (System.IO.File.Exists(filePath))
                    {
                        this.UpdateDataSource();
                    }
                    else
                    {
                        this.DisplayFileNotFoundErrorMsg(filePath);
                        // A missing file reverts the location type, not the name or directory that
                        // just changed, so the bad path stays stored while the source leaves File.
                        this.SourceLocationTypeSweep.Value = this.SourceLocationTypeSweep.PreviousValue;
                    }
                }
            }

            /// <summary>
            /// Catch when the simulation type has changed to send the new values to the app.
            /// </summary>
            public void OnSimulationTypeChanged(object sender, EventArgs e)
            {
                // The simulation type only matters while the source is simulation, so changes made
                // under other sources are not reported.
                if ((LocationType)(this.SourceLocationTypeSweep.Value) == LocationType.Sim)
                {
                    this.UpdateDataSource();
                }
            }

            /// <summary>
            /// After input changes, update app's data source 
            /// </summary>
            private void UpdateDataSource()
            {
                // With no subscribers, nothing happens and no event args are built.
                if (this.DataSourceChanged != null)
                {
                    // The combined path is sent whatever the location type, so handlers must look
                    // at DataSourceLocationType before using the path or the simulation type.
                    this.DataSourceChanged(this, new CwcdDiagAcqEventArgs(
                        (LocationType)(this.SourceLocationTypeSweep.Value), 
                        this.SourceFileDirectorySweep.Value + "\\" + this.SourceFileNameSweep.Value, 
                        (SimulationType)(this.SimulationTypeSweep.Value)));
                }
            }

            private void DisplayFileNotFoundErrorMsg(string path)
            {
                // The message service is looked up on each call rather than stored. The error is
                // posted as a SCPI command error that includes the path which failed.
                var msgService = InstrumentServiceProvider.GetService<IMessageService>();
                msgService.PostErrorMsg(ScpiStatusNumber.CommandError, path + ": File name not provided or file doesn't exist!");
            }
        }
    }
}
