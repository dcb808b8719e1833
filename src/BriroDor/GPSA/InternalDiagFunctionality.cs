/*
 * Gives a GPSA measurement its internal diagnostic behaviour, using parameters it looks up by key
 * in the measurement's data dictionary. These are the same keys under which
 * InternalDiagParamFactory creates its parameters and dump action. The constructor attaches the
 * state report to the dump action and watches the physics-error logging switch. While that switch
 * is on, each acquisition error from the sweep is posted as a system error. AddScpi adds a
 * DIAGnostic:MISC:SAN command, whose two strings go to the measurement's DiagnosticCommand, and a
 * query whose one string selects an answer in MiscQuery.
 */
using System;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI.UIAdapters;
using Keysight.SA.Data;
using Agilent.Physics;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Measurements;
using BriroDor.SmiTools;
using StringParameter=Keysight.Ccl.Api.UI.Scpi.StringParameter;
using Trace=System.Diagnostics.Trace;

namespace BriroDor.GPSA
{
    /// <summary>
    /// Internal diagnostic parameters
    /// </summary>
    public class InternalDiagFunctionality
    {
        #region Construction
        /// <summary>
        /// Constructor.  
        /// </summary>
        /// <param name="ev">event connection manager</param>
        public InternalDiagFunctionality(GPSAMeasurement meas, EventConnectionManager ev)
        {
            // The measurement is kept because the callbacks below reach its engine, sweep and
            // diagnostic methods long after construction.
            m_meas = meas;
            m_data = meas.DataDictionary;         

            // Running the dump action, which the factory binds to DIAGnostic:REPort:STATe, now
            // calls GenerateReport.
            ImmediateAction a = m_data.SafeGet<ImmediateAction>("m_dumpAction");
            a.CallbackDelegate = new Action(GenerateReport);

            IBooleanParameter logPhysErr = m_data.SafeGet<IBooleanParameter>("LogPhysicsErrors");
            // Only the change handler is registered here; the handler reads the parameter's
            // current value itself rather than taking it from the event.
            ev.Add(logPhysErr, PhysicsLoggingChanged);

            // These lookups are cached once so the properties below return the same parameter
            // objects on every call.
            _drTrace = m_data.SafeGet<IBooleanParameter>("DRTrace");
            _loUnlock = m_data.SafeGet<IBooleanParameter>("LOUnlock");
            _adcOverload = m_data.SafeGet<IBooleanParameter>("AdcOverload");
            _forceSimulation = m_data.SafeGet<IBooleanParameter>("ForceSimulation");
            _simulationData = m_data.SafeGet<IIntParameter>("SimulationData");
            _freqRefUnlock = m_data.SafeGet<IBooleanParameter>("FreqRefUnlock"); 
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Add SCPI services
        /// </summary>
        public void AddScpi(ScpiTree tree)
        {
            //two strings in, no strings out
            var p1 = new StringDataElement("DEFAULT");
            var p2 = new StringDataElement("DEFAULT");
            // The same data elements go both into the SCPI parameters and into the action, in
            // matching order, so each parsed argument reaches the delegate through a shared
            // element.
            var ip = new DataElement[] {p1, p2};
            var sPin = new StringParameter(p1);
            var sPin2 = new StringParameter(p2);
            var sPinput = new ScpiParameter[] {sPin, sPin2};
            // No setting object is supplied, so the command only forwards its two strings to
            // MiscCommand.
            var cmd0 = new CommandUIAction((TwoStringDelegate) MiscCommand, (IScpiSetting) null, ip);
            ScpiCommand sc = new ScpiCommand(sPinput, cmd0);

            //one string in, one string out
            var q1 = new StringDataElement("DEFAULT");
            var qPin = new StringParameter(q1);
            var q2 = new StringDataElement("n/a");
            var sPout = new StringParameter(q2);
            // q2 is both the query's output parameter and the element the action writes into, so
            // MiscQuery's return value becomes the SCPI response.
            var qcmd0 = new QueryUIAction((OneStringInOut) MiscQuery, q2, new DataElement[] {q1,});
            ScpiQuery sq = new ScpiQuery(new ScpiParameter[] {qPin}, qcmd0, new ScpiParameter[] {sPout});

            //add commands to node
            ScpiNode diagNode = tree.FindNode("DIAGnostic");
            // An existing DIAGnostic node is reused, so registering here does not create a second
            // root node when one is already present.
            if (diagNode == null)
            {
                diagNode = new ScpiNode("DIAGnostic", (ScpiParameter) null);
                tree.AddNodeToRoot(diagNode);
            }

            ScpiNode miscNode = tree.FindNode("DIAGnostic:MISC");
            // MISC is looked up by its full path and is created under DIAGnostic only if it is
            // absent.
            if (miscNode == null)
            {
                miscNode = diagNode.AddChild("MISC", (ScpiCommand) null, (ScpiQuery) null);
            }

            // SAN gets both the command and the query, so one keyword serves both the set and
            // query forms.
            miscNode.AddChild("SAN", sc, sq);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Changes in IF path - presenter or datum
        /// </summary>
        public IBooleanParameter DRTrace
        {
            get { return _drTrace; }
        }

        /// <summary>
        /// lo unlock diag
        /// </summary>
        public IBooleanParameter LOUnlock
        {
            get { return _loUnlock; }
        }

        /// <summary>
        /// adc overload
        /// </summary>
        public IBooleanParameter AdcOverload
        {
            get { return _adcOverload; }
        }

        /// <summary>
        /// Enable or Disable simulation mode.
        /// </summary>
        public IBooleanParameter ForceSimulation
        {
            get { return _forceSimulation; }
        }

        /// <summary>
        /// Selects the simulation data
        /// </summary>
        public IIntParameter SimulationData
        {
            get { return _simulationData; }
        }

        /// <summary>
        /// freq ref blank scanner
        /// </summary>
        public IBooleanParameter FreqRefUnlock
        {
            get { return _freqRefUnlock; }
        }

        #endregion

        #region Private
        private IBooleanParameter _drTrace;
        private IBooleanParameter _loUnlock;
        private IBooleanParameter _adcOverload;
        private IBooleanParameter _forceSimulation;
        private IIntParameter _simulationData;
        private IBooleanParameter _freqRefUnlock;
        private IDataDictionary m_data;
        private GPSAMeasurement m_meas;

        /// <summary>
        /// Generate a report of all the parameters in this measurement's
        /// datadictionary.
        /// </summary>
        public void GenerateReport()
        {
            // The name has no directory part and is passed to DictionaryDump unchanged.
            string file = "MeasState.html";

            DictionaryDump dl = new DictionaryDump();
            try
            {
                // Any exception from the dump is caught and discarded, so the action's caller
                // never sees a failed report.
                dl.GenerateReport(m_data, file);
            }
            catch (Exception)
            {
            }
        }

        private void PhysicsLoggingChanged(object sender, EventArgs a)
        {
            var v = m_data.SafeGet<IBooleanParameter>("LogPhysicsErrors");
            // Turning the parameter on subscribes HandleAcquisitionError to the sweep's
            // AcquisitionError event, and turning it off unsubscribes it.
            if (v.Value)
                m_meas.Engine.Sweep.AcquisitionError += HandleAcquisitionError;
            else
                m_meas.Engine.Sweep.AcquisitionError -= HandleAcquisitionError;

        }

        private void MiscCommand(string arg1, string arg2)
        {
            Trace.WriteLine("MiscCommand: "+arg1+" "+arg2);
            m_meas.DiagnosticCommand(arg1, arg2);
        }

        private string MiscQuery(string arg)
        {
            // The empty default is what "LastFFTGains" returns when the sweep's diagnostic
            // provider is not an FftBucketProvider.
            string response = "";
            switch (arg)
            {
                case "LastFFTGains":
                    FftBucketProvider scaling = m_meas.Engine.Sweep.DIAGProvider as FftBucketProvider;
                    if (scaling != null)
                    {
                        // Each gain flag becomes one character, so flags {true, false, true} give
                        // "101".
                        bool[] g = scaling.DIAGLastGainUsed();
                        foreach (bool bb in g)
                        {
                            response += bb ? "1" : "0";
                        }
                    }
                    break;

                case "EngineState":
                    // Known state names get a description appended, for example "Idle : Not doing
                    // anything"; any other state name is returned unchanged.
                    response = m_meas.Engine.StateName;
                    switch (response)
                    {
                        case "MainSweep":
                            response += " : Waiting for acquisition to complete";
                            break;
                        case "Idle":
                            response += " : Not doing anything";
                            break;
                        case "FreqCount":
                            response += " : Waiting for frequency count results";
                            break;
                        case "WaitForAbort":
                            response += " : Waiting for physics to confirm abort";
                            break;
                    }
                    break;

                case "MAMRBW":
                    // The first three entries of the marker RBW diagnostic array are joined with
                    // commas.
                    response = MAMarker.DIAG_Rbw[0] + "," + MAMarker.DIAG_Rbw[1] + "," + MAMarker.DIAG_Rbw[2];
                    break;

                case "NfeExcur":
                    NoiseCorrections nc = m_meas.Engine.Sweep.NoiseCorrector;
                    // Only the first element of the last-excursions array is reported.
                    double[] x = nc.DIAGLastExcursions;
                    response = x[0].ToString();
                    break;

                default:
                    // Any other key goes to the measurement, and a null result is reported as
                    // "N/A".
                    var resp = m_meas.DiagnosticQuery(arg);
                    response = resp == null ? "N/A" : resp.ToString();
                    break;
            }
            return response;
        }

        private static void HandleAcquisitionError(object sender, AcquisitionErrorsEventArgs args)
        {
            // Each error in the event becomes its own message, of the form "Physics: <number>
            // <text> <optional text>".
            foreach (PhysicsInformation err in args.Errors)
            {
                var ems = InstrumentServiceProvider.GetService<IMessageService>();
                var msg = "Physics: " + err.Number + " " + err.Text + " " + err.OptionalText;
                ems.PostErrorMsg(ScpiStatusNumber.SystemError, msg);
            }
        }
        #endregion
    }
}
