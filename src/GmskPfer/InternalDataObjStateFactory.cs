/*
 * Builds two setup parameters for Pfer from a shared data dictionary: a frequency parameter for
 * the selectable info bandwidth, whose upper limit comes from the platform database, and a hidden
 * LO mode enum bound to a diagnostic SCPI command. Both are created in the constructor, and each
 * starts at its default value.
 */
using System.Collections;
using System.ComponentModel;
using BriroDor.Application;
using BriroDor.GpsaTypes;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.Types;
using Keysight.SA.Data;
using Agilent.Physics;
using BriroDor.Data;

namespace BriroDor.Measurements.GmskPfer
{
    /// <summary>
    ///   A class to create internal data objects for a demodulation application.
    /// </summary>
    [DesignerCategory("")]
    public class InternalDataObjStateFactory : StateFactoryBase
    {
        private IFrequencyParameter m_InfoBw;
        private IEnumParameter m_loMode;
        private Hashtable m_Platform;

        public InternalDataObjStateFactory(IDataDictionary data) :
            base("InternalDataObjStateFactory")
        {
            DefineDataObjects(data);
        }

        private void DefineDataObjects(IDataDictionary data)
        {
            // Read first because the info bandwidth's MaxValue below is computed from this
            // platform table.
            m_Platform = (Hashtable)data["PlatformDatabase"];

            // Internal Selectable Info BW
            m_InfoBw = new FrequencyParameter
            {
                Key = "Pfer InfoBw",
                MaxValue = InfoBwUtils.GetMaxInfoBW(m_Platform),
                MinValue = 510000d,
                DefaultValue = 510000d,
                SaveRecallType = SaveRecallTypes.ResultSetup
            };
            // Minimum and default are both 510000, so the parameter starts at the bottom of its
            // range.
            m_InfoBw.Value = m_InfoBw.DefaultValue;

            // LO Mode
            m_loMode = new EnumParameter<LOMode>()
            {
                Key = "LoMode",
                DefaultValue = (LOModeUtilities.LOModeForDemodMeas(data, PhaseNoiseOpt.On)).ToPhysicsEnum(),
                CustomerVisible = false,
                SaveRecallType = SaveRecallTypes.ResultSetup,
            };
            m_loMode.Value = m_loMode.DefaultValue;
            // CustomerVisible is false, so the LO mode is hidden from the customer but can still
            // be reached through this diagnostic SCPI command.
            SetScpiCommand(m_loMode, ":DIAGnostic:PFERror:LO[:SELect]");
        }
    }
}
