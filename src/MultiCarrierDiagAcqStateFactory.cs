/*
 * Builds the diagnostic acquisition settings for one measurement node and binds each of them to a
 * SCPI command path through SetScpiCommand. The settings are: where samples come from (RF,
 * simulation or file), the per-carrier file names and their base directory, the simulation signal
 * type, a sequence optimization switch, a diagnostic trace switch, and a text trace result. Each
 * parameter is built with equal default and current values and is marked for both save and recall.
 */
using BriroDor.Application;
using BriroDor.GpsaEngine;
using BriroDor.MAC.PhysicsEnums;
using BriroDor.Measurements;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using System;
using System.ComponentModel;


namespace BriroDor.Measurements
{
    [DesignerCategory("")]
    class MultiCarrierDiagAcqStateFactory : StateFactoryBase
    {
        #region Parameters

        private IEnumParameter _sourceLocation;
        private IListParameter _fileNames;
        private IStringParameter _fileNameBase;
        private IEnumParameter _simulationType;
        private IBooleanParameter _sequenceOptimization;
        private IBooleanParameter _diagTraceEnabled;
        private IStringParameter _diagTrace;
        
        #endregion
        
        /// <summary>
        /// measurementNode is spliced into every command path below. numberOfCarriers becomes the
        /// MaxLength of the file name list.
        /// </summary>
        public MultiCarrierDiagAcqStateFactory(string measurementNode, int numberOfCarriers)
            : base("DiagAcqStateFacotry")
        {
            // The source, file and simulation commands hang under this prefix. For example, a node
            // X gives :DIAGnostic:ACQ:X:FILE:BASE.
            string measNode = ":DIAGnostic:ACQ:" + measurementNode;

            //
            // Acquisition Type
            //

            _sourceLocation = new EnumParameter<LocationType>()
            {
                Key = "DiagAcq_PhysicsSourceLocationType",
                DefaultValue = LocationType.Rf,
                Value = LocationType.Rf,
                SaveRecallType = SaveRecallType.Both,
            };
            // The numbers run 0, 1, 2 in the order the members are added. A new location type
            // needs its own member here, or this parameter has no entry for it.
            _sourceLocation.Members.Add(new EnumMemberInfo(LocationType.Rf, "Rf", "RF", 0, true, true));
            _sourceLocation.Members.Add(new EnumMemberInfo(LocationType.Simulation, "Simulation", "SIM", 1, true, true));
            _sourceLocation.Members.Add(new EnumMemberInfo(LocationType.File, "File", "FILE", 2, true, true));

            // The location parameter answers at the bare acquisition node, with no suffix.
            SetScpiCommand(_sourceLocation, measNode);

            //
            // // DIAG:ACQ:<measurement node>:FILE[:NAME]
            //
            
            StringParameter s = new StringParameter();
            // This holds one empty string, so the default file list contains a single blank name
            // rather than no names at all.
            ListValue defVal = new ListValue(new string[] {string.Empty});

            // The same ListValue instance serves as both default and value, and s describes the
            // type of each element.
            _fileNames = new ListParameter()
            {
                Key = "DiagAcq_FileSourceName",
                MaxLength = numberOfCarriers,
                ElementType = s,
                DefaultValue = defVal, 
                Value = defVal,
                SaveRecallType = SaveRecallType.Both,
            };

            // In SCPI notation, [:NAME] is an optional node, so both ...:FILE and ...:FILE:NAME
            // reach this list.
            SetScpiCommand(_fileNames, measNode + ":FILE[:NAME]");
            
            //
            // // DIAG:ACQ:<measurement node>:FILE:BASE
            //
            _fileNameBase = new StringParameter()
            {
                Key = "DiagAcq_BaseDirectory",
                DefaultValue = string.Empty,
                Value = string.Empty,
                SaveRecallType = SaveRecallType.Both,
            };

            SetScpiCommand(_fileNameBase, measNode + ":FILE:BASE");
            
            //
            // Simulation Type
            //
            _simulationType = new EnumParameter<SimulationType>()
            {
                Key = "DiagAcq_PhysicsSourceSimulationType",
                DefaultValue = SimulationType.Noise,
                Value = SimulationType.Noise,
                SaveRecallType = SaveRecallType.Both,
            };
            // Members are indexed 0 to 4 in alphabetical order. Noise, at index 2, is the default
            // and starting value.
            _simulationType.Members.Add(new EnumMemberInfo(SimulationType.Ads, "Ads", "ADS", 0, true, true));
            _simulationType.Members.Add(new EnumMemberInfo(SimulationType.Cw, "Cw", "CW", 1, true, true));
            _simulationType.Members.Add(new EnumMemberInfo(SimulationType.Noise, "Noise", "NOISe", 2, true, true));
            _simulationType.Members.Add(new EnumMemberInfo(SimulationType.Normal, "Normal", "NORMal", 3, true, true));
            _simulationType.Members.Add(new EnumMemberInfo(SimulationType.Pulse, "Pulse", "PULSe", 4, true, true));

            SetScpiCommand(_simulationType, measNode + ":SIM");

            //
            // Sequence Optimization
            // 
            _sequenceOptimization = new BooleanParameter()
            {
                Key = "SequenceOptimization",
                DefaultValue = false,
                Value = false,
                SaveRecallType = SaveRecallType.Both,
            };

            // This path is built from :DIAGnostic and the node directly, not from measNode, so it
            // leaves out the :ACQ level. The trace commands below do the same.
            SetScpiCommand(_sequenceOptimization, ":DIAGnostic:" + measurementNode + ":OPTimization:SEQuence");

            //
            // Diag Trace
            //
            _diagTraceEnabled = new BooleanParameter()
            {
                Key = "DiagTraceEnabled",
                DefaultValue = false,
                Value = false,
                SaveRecallType = SaveRecallType.Both,
            };

            SetScpiCommand(_diagTraceEnabled, ":DIAGnostic:" + measurementNode + ":TRACe[:STATe]");
            
            // MaximumLength limits the trace result text to 10000 characters.
            _diagTrace = new StringParameter()
            {
                Key = "DiagTrace",
                DefaultValue = string.Empty,
                Value = string.Empty,
                MaximumLength = 10000,
                SaveRecallType = SaveRecallType.Both,
            };

            // This is the only registration in the constructor that passes the extra false and
            // true arguments; every other one uses the two-argument form.
            SetScpiCommand(_diagTrace, ":DIAGnostic:" + measurementNode + ":TRACe:RESult", false, true);
        }        
    }
}
