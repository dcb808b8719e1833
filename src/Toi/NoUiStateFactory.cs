/*
 * Defines hidden TOI state, none of which is written into saved state because every parameter uses
 * DoNotSave. It covers the filter and detector choices, simulation controls exposed as DIAGnostic
 * SCPI commands, and internal flags. The phase-noise optimization range is the one value that
 * depends on hardware. The constructor reads the LO mapping from the platform database and widens
 * that range's maximum when spur avoidance exists.
 */
using System.Collections;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.PlatformDatabase;
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog.files;

namespace BriroDor.Measurements.Toi
{
    // NoUi state handled hidden states.
    [System.ComponentModel.DesignerCategory("")]
    public class NoUiStateFactory : StateFactoryBase
    {
        private IEnumParameter _rbwShape;
        private IEnumParameter _detector;
        private IBooleanParameter _simulation;
        private IDoubleParameter _simulationPeakDelta;
        private IBooleanParameter _internalSet;
        private IIntParameter _phaseNoiseRule;
        private IBooleanParameter _phaseNoiseAuto;
        private IBooleanParameter m_restart;
        private IBooleanParameter m_dirty;

        public NoUiStateFactory(IDataDictionary state)
            : base("NoUiStateFactory")
        {
            #region RBW Shape
            _rbwShape = new EnumParameter<FilterType>(true, null);
            _rbwShape.Key = "Resolution Bandwidth Shape";
            _rbwShape.DefaultValue = FilterType.Gaussian;
            _rbwShape.Value = _rbwShape.DefaultValue;
            _rbwShape.SaveRecallType = SaveRecallType.DoNotSave;
            #endregion

            #region Detector
            _detector = new EnumParameter<Detector>(true, null);
            _detector.Key = "Detector";
            _detector.Value = _detector.DefaultValue = Detector.NormalMax;
            _detector.SaveRecallType = SaveRecallType.DoNotSave;
            #endregion

            #region Simulation
            _simulation = new BooleanParameter();
            _simulation.Key = "ForceSimulation";
            _simulation.Value = _simulation.DefaultValue = false;
            _simulation.SaveRecallType = SaveRecallType.DoNotSave;
            // ForceSimulation is the key that ToiAssignOperation pairs with SimulatedData.
            SetScpiCommand(_simulation, "DIAGnostic:TOI:SIMulate");
            #endregion

            #region SimulationPeakDelta
            // Uses an object initializer; the peak delta starts at 0 and is settable through
            // DIAGnostic:TOI:SIMulate:DELTa.
            _simulationPeakDelta = new DoubleParameter
            {
                Key = "SimulationPeakDelta",
                Value = 0,
                DefaultValue = 0,
                SaveRecallType = SaveRecallType.DoNotSave
            };
            SetScpiCommand(_simulationPeakDelta, "DIAGnostic:TOI:SIMulate:DELTa");
            #endregion

            #region InternalSet
            _internalSet = new BooleanParameter();
            _internalSet.Key = "InternalStateSetting";
            _internalSet.Value = false;
            _internalSet.SaveRecallType = SaveRecallType.DoNotSave;
            #endregion

            #region phaseNoiseAuto
            _phaseNoiseAuto = new BooleanParameter();
            _phaseNoiseAuto.Key = "Phase Noise Opt Auto";
            _phaseNoiseAuto.Value = true;
            _phaseNoiseAuto.SaveRecallType = SaveRecallType.DoNotSave;
            // This uses the indexer with an as-cast, so if no Hashtable is stored under this key,
            // PlatformDatabase is null and the next line throws.
            Hashtable PlatformDatabase = state["PlatformDatabase"] as Hashtable;
            // The LO mapping is read here only for the phase noise rule's maximum below.
            ILoMapping local = (ILoMapping)PlatformDatabase["LOMapping"];
            #endregion

            #region phaseNoiseRule
            _phaseNoiseRule = new IntParameter();
            _phaseNoiseRule.Key = "Phase Noise Opt";
            _phaseNoiseRule.DefaultValue = 3;
            _phaseNoiseRule.Value = _phaseNoiseRule.DefaultValue;
            _phaseNoiseRule.MinValue = 1;
            // The allowed range is 1 to 5 with spur avoidance and 1 to 3 without; the default of 3
            // lies inside both ranges.
            _phaseNoiseRule.MaxValue = local.HasSpurAvoidance ? 5 : 3;
            _phaseNoiseRule.SaveRecallType = SaveRecallType.DoNotSave;
            #endregion

            #region m_dirty
            m_dirty = new BooleanParameter();
            m_dirty.Key = "DirtyMarker";
            m_dirty.DefaultValue = false;
            m_dirty.SaveRecallType = SaveRecallType.DoNotSave;
            // The dirty marker is exposed over SCPI as DIAGnostic:TOI:DIRT, and no starting Value
            // is set here.
            SetScpiCommand(m_dirty, "DIAGnostic:TOI:DIRT");
            #endregion

            m_restart = new BooleanParameter();
            m_restart.Key = "Restart";
            m_restart.SaveRecallType = SaveRecallType.DoNotSave;
        }
    }
}
