/*
 * Creates the internal combined GSM parameters: a fixed information bandwidth, a diagnostic trace
 * selector, a sweep data file name and an LO mode. Diagnostic commands are bound as each parameter
 * is built. The LO mode takes its default from the platform database's LO mapping when one is
 * supplied, and it gets a command only if phase-noise optimization is available now or as an
 * upgrade.
 */
using System;
using BriroDor.Application;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using Agilent.Physics;

namespace BriroDor.Measurements.CombinedGsm
{
    /// <summary>
    /// Measurement State Factory Class
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]//To eliminate warning.
    public class InternalDataObjStateFactory : StateFactoryBase
    {
        #region Private members
        private IFrequencyParameter m_InfoBw;
        private IEnumParameter m_diagTraceShow;
        private IStringParameter m_physicsDataForSweep;
        private IEnumParameter m_loMode;
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data">dictionary</param>
        public InternalDataObjStateFactory(IDataDictionary data)
            : base("InternalDataObjStateFactory")
        {
            DefineDataObjects(data);
        }
        /// <summary>
        /// Define all state objects
        /// </summary>
        /// <param name="data">dictionary</param>
        private void DefineDataObjects(IDataDictionary data)
        {

            //CGSM InfoBW
            m_InfoBw = new FrequencyParameter();
            m_InfoBw.Key = "Cgsm InfoBw";
            // Minimum, maximum and default are all 510e3, so the only value in range is 510 kHz.
            m_InfoBw.MaxValue = 510e3;
            m_InfoBw.MinValue = 510e3;
            m_InfoBw.DefaultValue = 510e3;
            m_InfoBw.Value = m_InfoBw.DefaultValue;
            //as it is Equal to MaxSpan we are using this
            m_InfoBw.SaveRecallType = SaveRecallObjectType.Preferences;

            m_diagTraceShow = new EnumParameter<DiagTrace>();
            m_diagTraceShow.Key = "DiagTrace";
            m_diagTraceShow.SaveRecallType = SaveRecallObjectType.None;
            SetScpiCommand(m_diagTraceShow, ":DIAGnostic:CGSM:TRACe:SHOW");

            m_physicsDataForSweep = new StringParameter();
            m_physicsDataForSweep.Key = "PhysicsDataForSweep";
            m_physicsDataForSweep.DefaultValue = "SweptTrace.txt";
            m_physicsDataForSweep.SaveRecallType = SaveRecallObjectType.None;
            SetScpiCommand(m_physicsDataForSweep, ":DIAGnostic:ACQ:CGSM:FILE:SWEep");

            m_loMode = new EnumParameter<LOMode>();
            m_loMode.Key = "LoMode";
            // Standard is the fallback. It stays in place when the dictionary has no
            // PlatformDatabase hashtable or that table lacks an LOMapping entry.
            m_loMode.DefaultValue = LOMode.Standard;

            System.Collections.Hashtable physics = data.SafeGet<System.Collections.Hashtable>("PlatformDatabase");
            if (physics != null && physics.Contains("LOMapping"))
            {
                // The entry is cast directly, so an LOMapping value that is not an ILoMapping
                // throws InvalidCastException here.
                BriroDor.PlatformDatabase.ILoMapping mapping = (BriroDor.PlatformDatabase.ILoMapping)physics["LOMapping"];
                // The mapping is queried for CGSM in zero span with arguments 0, NaN and the
                // Normal table, and its result is cast to LOMode to become the default.
                m_loMode.DefaultValue = (LOMode)mapping.Mapping(BriroDor.Application.MeasurementSelect.CGSM, BriroDor.Types.AcquisitionTech.ZeroSpan, 0, double.NaN, BriroDor.Types.PNOMappingTable.Normal);
            }
            m_loMode.SaveRecallType = SaveRecallObjectType.Preferences;
            // When neither flag is true the LO mode gets no SCPI command, although it still exists
            // with its default and Preferences save/recall type.
            bool f = LOModeUtilities.PhaseNoiseOptimizationIsAvailable
                    || LOModeUtilities.PhaseNoiseOptimizationIsAvailableForUpgrade;
            if (f)
            {
                SetScpiCommand(m_loMode, ":DIAGnostic:CGSM:LO[:SELect]");
            }
        }
    }
}
