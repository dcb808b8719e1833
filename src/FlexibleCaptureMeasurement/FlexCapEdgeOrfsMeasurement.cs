/*
 * Copies ORFS settings from a parameter dictionary onto a GsmEdgeOrfsInterface. Initialize looks
 * up each named parameter in m_Dict and keeps it in a field. SetupToMac then reads those fields
 * and writes them to the interface: first the scalar settings, then the modulation-offset arrays,
 * then the switching-offset arrays. Initialize must run before SetupToMac, because every field
 * starts null and SetupToMac dereferences each one.
 */
using BriroDor.MAC.Sequencer;
using BriroDor.Utils;
using Keysight.SA.Data;
using BriroDor.GpsaTypes;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    class FlexCapEdgeOrfsMeasurement : FlexCapLeasedMeasurementBase
    {
        /// <summary>
        /// Each parameter field stays null until Initialize binds it.
        /// </summary>
        private IBooleanParameter m_fastAverage = null;
        private IEnumParameter m_modAvMethod = null;
        private IEnumParameter m_OrfsMeasType = null;
        /// <summary>
        /// The CustomMod lists feed the ModulationOffset arrays, and the CustomTrans lists feed the
        /// SwitchingOffset arrays.
        /// </summary>
        private IListParameter m_customModFreqList = null;
        private IListParameter m_customModStateList = null;
        private IListParameter m_customModResBwList = null;
        private IListParameter m_customModRelLimList = null;
        private IListParameter m_customModAbsLimList = null;
        private IListParameter m_customModApplyLimList = null;
        private IListParameter m_customTransFreqList = null;
        private IListParameter m_customTransStateList = null;
        private IListParameter m_customTransResBwList = null;
        private IListParameter m_customTransRelLimList = null;
        private IListParameter m_customTransAbsLimList = null;
        private IListParameter m_customTransApplyLimList = null;
        private IRelativeAmplitudeParameter m_burstSearchThreshold = null;

        /// <summary>
        /// Passes the tag "EORF" and the ORFS interface to the base constructor.
        /// </summary>
        public FlexCapEdgeOrfsMeasurement(GsmEdgeOrfsInterface orfsInterface)
            : base("EORF", orfsInterface)
        {
        }

        protected override void Initialize()
        {
            // Each key must match an entry name in m_Dict exactly, and the result is cast to the
            // field's parameter interface type.
            m_fastAverage = (IBooleanParameter)DDUtil.NullCheck(m_Dict, "FastAverage");
            m_OrfsMeasType = (IEnumParameter)DDUtil.NullCheck(m_Dict, "MeasType");
            m_modAvMethod = (IEnumParameter)DDUtil.NullCheck(m_Dict, "ModAverageMethod");
            m_customModFreqList = (IListParameter)DDUtil.NullCheck(m_Dict, "CustomModFreqList");
            m_customModStateList = (IListParameter)DDUtil.NullCheck(m_Dict, "CustomModStateList");
            m_customModResBwList = (IListParameter)DDUtil.NullCheck(m_Dict, "CustomModResBwList");
            m_customModRelLimList = (IListParameter)DDUtil.NullCheck(m_Dict, "CustomModRelLimList");
            m_customModAbsLimList = (IListParameter)DDUtil.NullCheck(m_Dict, "CustomModAbsLimList");
            // The apply-limit keys are CustomModApplyList and CustomTransApplyList, without the
            // "Lim" that appears in the field names.
            m_customModApplyLimList = (IListParameter)DDUtil.NullCheck(m_Dict, "CustomModApplyList");
            m_customTransFreqList = (IListParameter)DDUtil.NullCheck(m_Dict, "CustomTransFreqList");
            m_customTransStateList = (IListParameter)DDUtil.NullCheck(m_Dict, "CustomTransStateList");
            m_customTransResBwList = (IListParameter)DDUtil.NullCheck(m_Dict, "CustomTransResBwList");
            m_customTransRelLimList = (IListParameter)DDUtil.NullCheck(m_Dict, "CustomTransRelLimList");
            m_customTransAbsLimList = (IListParameter)DDUtil.NullCheck(m_Dict, "CustomTransAbsLimList");
            m_customTransApplyLimList = (IListParameter)DDUtil.NullCheck(m_Dict, "CustomTransApplyList");
            // The burst threshold is bound through DicUtil.SafeBind with an explicit target type,
            // unlike the DDUtil.NullCheck-and-cast pattern used above.
            m_burstSearchThreshold = (IRelativeAmplitudeParameter)DicUtil.SafeBind(m_Dict, "BurstSearchThreshold", typeof(IRelativeAmplitudeParameter));
        }

        public override void SetupToMac()
        {
            // The 'as' cast gives null if m_MacInterface is not a GsmEdgeOrfsInterface, and the
            // first assignment below would then throw a NullReferenceException.
            GsmEdgeOrfsInterface orfsInterface = m_MacInterface as GsmEdgeOrfsInterface;

            orfsInterface.FastAverage = m_fastAverage.Value;
            // The enum parameters' numeric values are cast directly to MAC.Orfs.MeasType and
            // MAC.Orfs.ModAverage, so their orderings must match.
            orfsInterface.MeasTypeSelection = (MAC.Orfs.MeasType)m_OrfsMeasType.Value; ;
            orfsInterface.ModAverageMethod = (MAC.Orfs.ModAverage)m_modAvMethod.Value;
            // The relative-amplitude value is written unchanged into a property named in dB.
            orfsInterface.BurstThresholdInDB = m_burstSearchThreshold.Value;

            // Each call receives the parameter list and the interface's current array, and its
            // return value replaces that array on the interface.
            orfsInterface.ModulationOffsetState = FlexCapCommonFunctions.SetParameterArrayToMac(m_customModStateList, orfsInterface.ModulationOffsetState);
            orfsInterface.ModulationOffsetRbw = FlexCapCommonFunctions.SetParameterArrayToMac(m_customModResBwList, orfsInterface.ModulationOffsetRbw);
            orfsInterface.ModulationOffsetFrequency = FlexCapCommonFunctions.SetParameterArrayToMac(m_customModFreqList, orfsInterface.ModulationOffsetFrequency);
            orfsInterface.ModulationOffsetAbsLimitDelta = FlexCapCommonFunctions.SetParameterArrayToMac(m_customModAbsLimList, orfsInterface.ModulationOffsetAbsLimitDelta);
            orfsInterface.ModulationOffsetRelLimitDelta = FlexCapCommonFunctions.SetParameterArrayToMac(m_customModRelLimList, orfsInterface.ModulationOffsetRelLimitDelta);
            orfsInterface.ModulationOffsetApplyLimitDelta = FlexCapCommonFunctions.SetParameterArrayToMac(m_customModApplyLimList, orfsInterface.ModulationOffsetApplyLimitDelta);

            // The transition lists go to the SwitchingOffset properties, in the same order of
            // fields as the modulation block: state, RBW, frequency, absolute, relative and apply
            // limits.
            orfsInterface.SwitchingOffsetState = FlexCapCommonFunctions.SetParameterArrayToMac(m_customTransStateList, orfsInterface.SwitchingOffsetState);
            orfsInterface.SwitchingOffsetRbw = FlexCapCommonFunctions.SetParameterArrayToMac(m_customTransResBwList, orfsInterface.SwitchingOffsetRbw);
            orfsInterface.SwitchingOffsetFrequency = FlexCapCommonFunctions.SetParameterArrayToMac(m_customTransFreqList, orfsInterface.SwitchingOffsetFrequency);
            orfsInterface.SwitchingOffsetAbsLimitDelta = FlexCapCommonFunctions.SetParameterArrayToMac(m_customTransAbsLimList, orfsInterface.SwitchingOffsetAbsLimitDelta);
            orfsInterface.SwitchingOffsetRelLimitDelta = FlexCapCommonFunctions.SetParameterArrayToMac(m_customTransRelLimList, orfsInterface.SwitchingOffsetRelLimitDelta);
            orfsInterface.SwitchingOffsetApplyLimitDelta = FlexCapCommonFunctions.SetParameterArrayToMac(m_customTransApplyLimList, orfsInterface.SwitchingOffsetApplyLimitDelta);
        }
    }
}
