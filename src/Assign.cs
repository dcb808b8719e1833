/*
 * Copies measurement settings from a measurement's data dictionary into variables of a MAC engine.
 * SetupAssistant keeps a table that maps MAC variable names to dictionary parameter names, plus an
 * ordered list of assign operations. Adding an operation lets that operation add its own rows to
 * the table. Run calls the PreAssign hook, copies each table row whose parameter and MAC variable
 * both exist, runs each operation's Execute in the order added, then calls PostAssign. Because
 * operations run after the table copy, a value an operation writes replaces one the table wrote to
 * the same variable. SystemParameterAssignOperation takes instrument-wide input/output settings
 * from a shared static object, not from the dictionary.
 */
using System;
using System.Collections.Generic;
using BriroDor.Application;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements
{
    #region SetupAssistant classes

    /// <summary>
    /// SetupAssistant holds a series of assign operation to be complete.
    /// </summary>
    public class SetupAssistant
    {
        /// <summary>
        /// Operations are executed by Run in the order they were added.
        /// </summary>
        private List<AssignOperationBase> _operationList;
        /// <summary>
        /// Keys are MAC variable names and values are dictionary parameter names. Dictionary.Add
        /// throws ArgumentException on a repeated key. SweepParameterAssignOperation and
        /// TdscdmaIqSweepAssignOperation share four rows, so adding both to one assistant throws.
        /// </summary>
        private Dictionary<string,string> _keyPairTable;
        private MeasurementBase _measurement;
        private MAC.MacEngineBase _macEngine;

        public SetupAssistant(MeasurementBase measurement, MAC.MacEngineBase mac)
        {
            _operationList = new List<AssignOperationBase>();
            _keyPairTable = new Dictionary<string, string>();
            _measurement = measurement;
            _macEngine = mac;
        }

        /// <summary>
        /// The operation is listed first, then registers its rows. The rows go into this single
        /// shared table, not a per-operation one, so RemoveTableEntry can drop a row added by any
        /// operation.
        /// </summary>
        public void AddOperation(AssignOperationBase operation)
        {
            _operationList.Add(operation);
            operation.SetupKeyPairTable(this);
        }

        /// <summary>
        /// Each row of an n-by-2 array is a MAC name followed by a parameter name. Length of a
        /// [n,2] array is 2n, so the loop visits n rows; the sweep table gives Length 18 and 9
        /// rows. A null array adds nothing.
        /// </summary>
        public void AddTableEntries(string[,] keyStringPair)
        {
            if (keyStringPair == null)
            {
                return;
            }

            for (int i = 0; i < keyStringPair.Length / 2; i++)
            {
                AddTableEntry(keyStringPair[i, 0], keyStringPair[i, 1]);
            }

        }

        public void AddTableEntry(string macValueName, string dictionaryKeyName)
        {
            _keyPairTable.Add(macValueName, dictionaryKeyName);
        }

        public void RemoveTableEntry(string macValueName)
        {
            // Removing a name that is not in the table does nothing, because Dictionary.Remove
            // just returns false.
            _keyPairTable.Remove(macValueName);
        }

        private Dictionary<string, string> KeyPairTable
        {
            get { return _keyPairTable; }
        }

        public MeasurementBase Measurement
        {
            get { return _measurement; }
        }

        public MAC.MacEngineBase MacEngine
        {
            get
            {
                return _macEngine;
            }
        }

        public IDataDictionary DataDictionary
        {
            get { return _measurement.DataDictionary; }
        }

        public MAC.IVariables MacVariables
        {
            get { return _macEngine.Variables; }
        }

        /// <summary>
        /// 1. For all key-string pairs in table, assign the value of parameter to the variable in MAC. 
        /// 2  Execute all assign operation
        /// 3. call the post assign step
        /// </summary>
        public void Run()
        {
            // The hook runs before any MAC variable is written; the base version is empty.
            PreAssign();
            foreach (KeyValuePair<string, string> entry in _keyPairTable)
            {
                Assign(entry.Key, entry.Value);
            }

            // Operations run after every table row has been copied, so their direct writes win
            // over table values for the same variable.
            foreach (AssignOperationBase assignOperation in _operationList)
            {
                assignOperation.Execute(this);
            }
            PostAssign();
        }

        protected virtual void PreAssign()
        {
        }

        /// <summary>
        /// Skips the row without error if the parameter is missing, is not an IParameter, or the
        /// engine defines no such variable. The parameter's Value object is handed to the MAC
        /// variable with no conversion in this method.
        /// </summary>
        protected virtual void Assign(string macValueName, string parameterName)
        {
            IParameter parameter = DataDictionary.SafeGet(parameterName) as IParameter;

            if (parameter != null && MacVariables.Contains(macValueName))
            {
                MacVariables[macValueName].Value = parameter.Value;
            }
        }

        protected virtual void PostAssign()
        {
        }
    }

    #region Assign operations

    public class SweepParameterAssignOperation : AssignOperationBase
    {
        /// <summary>
        /// The left column is the MAC variable name and the right column is the dictionary
        /// parameter name, in the order AddTableEntries reads them.
        /// </summary>
        private static string[,] SingleSweepMeasKeyStringPair = new string[,]
        {
            { "PreSelectorOffset", "Preselector Adjust"},
            { "DataAmount", "Sweep Points" },
            { "SweepTime", "Sweep Time" },
            { "ElecAttBypass", "Electrical Atten Bypass" },
            { "MechAttenuation", "Mechanical Atten" },
            { "ElecAttenuation", "Electrical Atten" },
            { "SecondInputAttenuation", "SecondInputAtten" },
            { "FrontEndGain", "FrontEnd Gain" },
            { "FrontEndGainMode", "FrontEnd Gain Mode" },
        };

        public override void SetupKeyPairTable(SetupAssistant setupAssistant)
        {
            base.SetupKeyPairTable(setupAssistant);
            setupAssistant.AddTableEntries(SingleSweepMeasKeyStringPair);
        }

        /// <summary>
        /// After the base step, writes detector, centre frequency and preamp mode. None of these
        /// has a row in this class's table.
        /// </summary>
        public override void Execute(SetupAssistant setupAssistant)
        {
            base.Execute(setupAssistant);
            AssignDetector(setupAssistant);
            AssignOperationUtility.SetupCenterFrequency(setupAssistant);
            AssignOperationUtility.AssignPreAmpMode(setupAssistant);
        }


        /// <summary>
        /// Returns without writing if "Detector" is absent or is not an IEnumParameter, or if the
        /// engine lacks DetectorMode. A detector value outside the listed cases leaves DetectorMode
        /// unchanged. The mapping is not one-to-one by name: NormalSingle becomes NormalSampling
        /// and Sample becomes Normal.
        /// </summary>
        protected static void AssignDetector(SetupAssistant setupAssistant)
        {
            IEnumParameter detectorParameter = setupAssistant.DataDictionary.SafeGet("Detector") as IEnumParameter;
            if (detectorParameter == null)
            {
                return;
            }
            if (setupAssistant.MacVariables.Contains("DetectorMode"))
            {
                switch ((Types.Detector)detectorParameter.Value)
                {
                    case Types.Detector.Positive:
                        setupAssistant.MacVariables["DetectorMode"].Value = MAC.PhysicsEnums.DetectorMode.Positive;
                        break;
                    case Types.Detector.Negative:
                        setupAssistant.MacVariables["DetectorMode"].Value = MAC.PhysicsEnums.DetectorMode.Negative;
                        break;
                    case Types.Detector.RmsAverage:
                        setupAssistant.MacVariables["DetectorMode"].Value = MAC.PhysicsEnums.DetectorMode.Rms;
                        break;
                    case Types.Detector.NormalSingle:
                        setupAssistant.MacVariables["DetectorMode"].Value = MAC.PhysicsEnums.DetectorMode.NormalSampling;
                        break;
                    case Types.Detector.Sample:
                        setupAssistant.MacVariables["DetectorMode"].Value = MAC.PhysicsEnums.DetectorMode.Normal;
                        break;
                    default:
                        break;
                }
            }
        }
    }

    public class SweptMeasParameterAssignOperation : AssignOperationBase
    {
        /// <summary>
        /// Registers no table rows, so every value here is written directly. Unlike Assign and
        /// AssignDetector, these writes index MacVariables without a Contains check.
        /// </summary>
        public override void Execute(SetupAssistant setupAssistant)
        {
            base.Execute(setupAssistant);

            // Each Extract call names the type to read, the dictionary parameter, and a literal
            // third argument specific to that parameter.
            setupAssistant.MacVariables["MechAttenuation"].Value = Extract<double>(setupAssistant.DataDictionary, "Mechanical Atten", 10.0);
            setupAssistant.MacVariables["ElecAttenuation"].Value = Extract<double>(setupAssistant.DataDictionary, "Electrical Atten", 0.0);
            setupAssistant.MacVariables["SecondInputAttenuation"].Value = Extract<double>(setupAssistant.DataDictionary, "SecondInputAtten", 20.0);
            setupAssistant.MacVariables["ElecAttBypass"].Value = Extract<bool>(setupAssistant.DataDictionary, "Electrical Atten Bypass", true);
            AssignOperationUtility.AssignPreAmpMode(setupAssistant);
            // IfHighGain is a flag derived from a number: IFGainDb of 0.0 gives false, and 10.0
            // gives true.
            setupAssistant.MacVariables["IfHighGain"].Value = (Extract<double>(setupAssistant.DataDictionary, "IFGainDb", 0.0) != 0);

            setupAssistant.MacVariables["VideoBW"].Value = Extract<double>(setupAssistant.DataDictionary, "Video Bandwidth", 1e6);
            setupAssistant.MacVariables["ResolutionBW"].Value = Extract<double>(setupAssistant.DataDictionary, "Resolution Band Width", 1e6);

            setupAssistant.MacVariables["CenterFrequency"].Value = Extract<double>(setupAssistant.DataDictionary, "Center Frequency", 1e9);
            setupAssistant.MacVariables["Span"].Value = Extract<double>(setupAssistant.DataDictionary, "Span", 1e8);
            setupAssistant.MacVariables["PreSelectorOffset"].Value = Extract<double>(setupAssistant.DataDictionary, "Preselector Adjust", 0.0);
            
            // The direct writes are split around this call. Attenuation, gain, bandwidth,
            // frequency and preselector values are written before it, and sweep time and point
            // count after it. Keep that split when reordering lines.
            InputOutputUtility.SetOutputValues(setupAssistant.DataDictionary, setupAssistant.MacEngine);
            
            setupAssistant.MacVariables["SweepTime"].Value = Extract<double>(setupAssistant.DataDictionary, "Sweep Time", 0.05);
            setupAssistant.MacVariables["DataAmount"].Value = Extract<int>(setupAssistant.DataDictionary, "Sweep Points", 1001);

        }
    }

    public class TdscdmaIqSweepAssignOperation : AssignOperationBase
    {
        /// <summary>
        /// Unlike the sweep table, this one routes centre frequency through the table and has no
        /// sweep time or point count rows.
        /// </summary>
        private static string[,] SemKeyStringPair = new string[,]
            {
                { "CenterFrequency", "Center Frequency" },
                { "PreSelectorOffset", "Preselector Adjust" },
                { "ElecAttBypass", "Electrical Atten Bypass" },
                { "MechAttenuation", "Mechanical Atten" },
                { "ElecAttenuation", "Electrical Atten" },
            };

        public override void SetupKeyPairTable(SetupAssistant setupAssistant)
        {
            base.SetupKeyPairTable(setupAssistant);
            setupAssistant.AddTableEntries(SemKeyStringPair);
        }

        public override void Execute(SetupAssistant setupAssistant)
        {
            base.Execute(setupAssistant);
            AssignOperationUtility.AssignPreAmpMode(setupAssistant);
        }
    }

    public class SystemParameterAssignOperation : AssignOperationBase
    {
        /// <summary>
        /// Shared by all instances. The first constructor call sets it, and later instances reuse
        /// the same object.
        /// </summary>
        private static SystemInputOutputPropertiesMaster m_masterProperties;

        /// <summary>
        /// Also hands the master object to the MAC proxy when the proxy holds none. The proxy and
        /// this class then read the same object, unless the proxy was already set elsewhere.
        /// </summary>
        public SystemParameterAssignOperation()
        {
            if (m_masterProperties == null)
            {
                m_masterProperties = SystemInputOutputPropertiesMaster.Instance;
            }
            if (MAC.SAInputOutputCurrentProxy.SystemCurrentPropertyValues == null)
            {
                MAC.SAInputOutputCurrentProxy.SystemCurrentPropertyValues = m_masterProperties;
            }
        }

        public override void SetupKeyPairTable(SetupAssistant setupAssistant)
        {
            base.SetupKeyPairTable(setupAssistant);
        }

        public override void Execute(SetupAssistant setupAssistant)
        {
            MAC.ISAInputOutput saInputOutput = setupAssistant.MacEngine as MAC.ISAInputOutput;
            if (saInputOutput != null)
            {
                // DoNotCopy and CopySAInputs end Execute with no base step and no writes. CopyAll
                // runs only the special handling and then returns. Any other mode falls through to
                // the steps below.
                switch (saInputOutput.CopyFromSystemOnSetup)
                {
                    case MAC.CopyFromSystemOnSetupType.DoNotCopy:
                    case MAC.CopyFromSystemOnSetupType.CopySAInputs:
                        return;
                    case MAC.CopyFromSystemOnSetupType.CopyAll:
                        DoSAInputOutputSpecialHandling(saInputOutput);
                        return;
                }
            }
            // Reached when the engine does not implement ISAInputOutput, or when its copy mode
            // matched no case above.
            base.Execute(setupAssistant);
            AssignExternalReferenceFrequency(setupAssistant);
            AssignFrequencyReferenceSource(setupAssistant);
            AssignSignalInput(setupAssistant);
            AssignDCCoupled(setupAssistant);
        }

        #region Static helper methods

        /// <summary>
        /// These helpers read the static master, which the constructor sets before any instance can
        /// call Execute. Each helper skips a variable the engine does not define.
        /// </summary>
        private static void AssignExternalReferenceFrequency(SetupAssistant setupAssistant)
        {
            if (setupAssistant.MacVariables.Contains("ExternalReferenceFrequency"))
            {
                setupAssistant.MacVariables["ExternalReferenceFrequency"].Value = m_masterProperties.ExternalReferenceFrequency;
            }
        }

        private static void AssignFrequencyReferenceSource(SetupAssistant setupAssistant)
        {
            if (setupAssistant.MacVariables.Contains("FrequencyReferenceSource"))
            {
                setupAssistant.MacVariables["FrequencyReferenceSource"].Value = m_masterProperties.FrequencyReferenceSource;
            }
        }

        private static void AssignSignalInput(SetupAssistant setupAssistant)
        {
            if (setupAssistant.MacVariables.Contains("SignalInput"))
            {
                setupAssistant.MacVariables["SignalInput"].Value = m_masterProperties.RFSignalInput;
            }
        }

        private static void AssignDCCoupled(SetupAssistant setupAssistant)
        {
            if (setupAssistant.MacVariables.Contains("DCCoupled"))
            {
                setupAssistant.MacVariables["DCCoupled"].Value = m_masterProperties.DCCoupled;
            }
        }

        #endregion

        #region Methods to support unit testing

        /// <summary>
        /// Copies the system values first, so each hook receives the copied value. Every property
        /// is then passed through its own virtual hook and written back. All hooks in this class
        /// return their input unchanged, so by default the values stay as copied. Overriding one
        /// hook alters only that property.
        /// </summary>
        protected virtual void DoSAInputOutputSpecialHandling(MAC.ISAInputOutput saIO)
        {
            saIO.SAInputOutputs.CopySystemParameterValues();

            saIO.SAInputOutputs.AnalogOut = DoAnalogOutSpecialHandling(saIO.SAInputOutputs.AnalogOut);
            saIO.SAInputOutputs.AuxIFFreq = DoAuxIFFreqSpecialHandling(saIO.SAInputOutputs.AuxIFFreq);
            saIO.SAInputOutputs.AuxIFOut = DoAuxIFOutSpecialHandling(saIO.SAInputOutputs.AuxIFOut);
            saIO.SAInputOutputs.DCCoupled = DoDCCoupledSpecialHandling(saIO.SAInputOutputs.DCCoupled);
            saIO.SAInputOutputs.ExternalReferenceFreqLockBW = DoExtRefFreqLockBWSpecialHandling(saIO.SAInputOutputs.ExternalReferenceFreqLockBW);
            saIO.SAInputOutputs.ExternalReferenceFrequency = DoExtRefFreqSpecialHandling(saIO.SAInputOutputs.ExternalReferenceFrequency);
            saIO.SAInputOutputs.FrequencyReferenceSource = DoFreqRefSrcSpecialHandling(saIO.SAInputOutputs.FrequencyReferenceSource);
            saIO.SAInputOutputs.RFSignalInput = DoRFSignalInputSpecialHandling(saIO.SAInputOutputs.RFSignalInput);
            saIO.SAInputOutputs.Trigger1Out = DoTrigger1OutSpecialHandling(saIO.SAInputOutputs.Trigger1Out);
            saIO.SAInputOutputs.Trigger1OutPolarity = DoTrigger1OutPolaritySpecialHandling(saIO.SAInputOutputs.Trigger1OutPolarity);
            saIO.SAInputOutputs.Trigger2Out = DoTrigger2OutSpecialHandling(saIO.SAInputOutputs.Trigger2Out);
            saIO.SAInputOutputs.Trigger2OutPolarity = DoTrigger2OutPolaritySpecialHandling(saIO.SAInputOutputs.Trigger2OutPolarity);
        }

        protected virtual Types.AnalogOutMode DoAnalogOutSpecialHandling(Types.AnalogOutMode sysValue)
        {
            return sysValue;
        }

        protected virtual double DoAuxIFFreqSpecialHandling(double sysValue)
        {
            return sysValue;
        }

        protected virtual Types.AuxIFOutMode DoAuxIFOutSpecialHandling(Types.AuxIFOutMode sysValue)
        {
            return sysValue;
        }

        protected virtual bool DoDCCoupledSpecialHandling(bool sysValue)
        {
            return sysValue;
        }

        protected virtual PlatformDatabase.ExtRefLockBwType DoExtRefFreqLockBWSpecialHandling(PlatformDatabase.ExtRefLockBwType sysValue)
        {
            return sysValue;
        }

        protected virtual double DoExtRefFreqSpecialHandling(double sysValue)
        {
            return sysValue;
        }

        protected virtual Types.ReferenceOscillator DoFreqRefSrcSpecialHandling(Types.ReferenceOscillator sysValue)
        {
            return sysValue;
        }

        protected virtual Types.RFSignalInput DoRFSignalInputSpecialHandling(Types.RFSignalInput sysValue)
        {
            return sysValue;
        }

        protected virtual Types.TrigOutMode DoTrigger1OutSpecialHandling(Types.TrigOutMode sysValue)
        {
            return sysValue;
        }

        protected virtual Types.Slope DoTrigger1OutPolaritySpecialHandling(Types.Slope sysValue)
        {
            return sysValue;
        }

        protected virtual Types.TrigOutMode DoTrigger2OutSpecialHandling(Types.TrigOutMode sysValue)
        {
            return sysValue;
        }

        protected virtual Types.Slope DoTrigger2OutPolaritySpecialHandling(Types.Slope sysValue)
        {
            return sysValue;
        }

        #endregion
    }

    #endregion

    #endregion
}
