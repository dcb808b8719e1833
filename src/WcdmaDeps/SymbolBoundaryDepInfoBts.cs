/*
 * Enables or disables test-model choices of a symbol boundary enum according to the Hsdpa and Hspa
 * Plus enable flags. The node sits under HsdpaEnableDepInfo and HspaPlusEnableDepInfo, named by
 * string, and each Adjust recomputes ten member states from the current flag values. Members not
 * named in Adjust are never touched here.
 */
using BriroDor.Measurements.TestModel;
using Keysight.SA.Data;
using Common.DR;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.WcdmaDeps
{
    public class SymbolBoundaryDepInfoBts : DataObjDepInfo
    {
        private IEnumParameter m_symbolBoudaryBts;
        private IBooleanParameter m_hsdpaEnable;
        private IBooleanParameter m_hspaPlusEnable;

        /// <summary>
        /// Superior nodes are named by class-name strings.
        /// </summary>
        private static string[] m_sups = new string[] {
                                                      "HsdpaEnableDepInfo",
                                                      "HspaPlusEnableDepInfo"
                };

        /// <summary>
        /// The parameter is taken straight from info[name], without DDUtil.NullCheck, and must be
        /// an IEnumParameter for the cast in the body.
        /// </summary>
        public SymbolBoundaryDepInfoBts(IDataDictionary info, string name)
            : base(
                (IParameter)info[name],
                info, m_sups, "SymbolBoundaryDepInfoBts")
        {
            m_symbolBoudaryBts = (IEnumParameter)_externalObj;
            m_hsdpaEnable = (IBooleanParameter)info["Hsdpa Enable"];
            m_hspaPlusEnable = (IBooleanParameter)info["Hspa Plus Enable"];
        }

        public override void Adjust()
        {
            // Base adjustment runs before the member states are set.
            base.Adjust();
            bool hsdpaEnable = m_hsdpaEnable.Value;
            //for HSPA
            m_symbolBoudaryBts.GetEnumMemberInfo(TestModelWcdmaBsType.TM5Hspdsch2).Enabled = hsdpaEnable;
            m_symbolBoudaryBts.GetEnumMemberInfo(TestModelWcdmaBsType.TM5Hspdsch4).Enabled = hsdpaEnable;
            m_symbolBoudaryBts.GetEnumMemberInfo(TestModelWcdmaBsType.TM5Hspdsch8).Enabled = hsdpaEnable;
            m_symbolBoudaryBts.GetEnumMemberInfo(TestModelWcdmaBsType.TM1w4DpchwSccpch).Enabled = hsdpaEnable;
            m_symbolBoudaryBts.GetEnumMemberInfo(TestModelWcdmaBsType.TM1w8DpchwSccpch).Enabled = hsdpaEnable;
            m_symbolBoudaryBts.GetEnumMemberInfo(TestModelWcdmaBsType.TM3w4DpchwSccpch).Enabled = hsdpaEnable;
            m_symbolBoudaryBts.GetEnumMemberInfo(TestModelWcdmaBsType.TM3w8DpchwSccpch).Enabled = hsdpaEnable;
            m_symbolBoudaryBts.GetEnumMemberInfo(TestModelWcdmaBsType.TM5Dpch4).Enabled = hsdpaEnable;
            //for HSPA+
            bool hspaPlusEnable = m_hspaPlusEnable.Value;
            // TM6Hspdsch8 needs both flags, while TM6Dpch4 follows Hspa Plus Enable alone: Hsdpa
            // off with Hspa Plus on disables TM6Hspdsch8 but enables TM6Dpch4.
            m_symbolBoudaryBts.GetEnumMemberInfo(TestModelWcdmaBsType.TM6Hspdsch8).Enabled = hsdpaEnable & hspaPlusEnable;
            m_symbolBoudaryBts.GetEnumMemberInfo(TestModelWcdmaBsType.TM6Dpch4).Enabled =  hspaPlusEnable;
        }
    }
}
