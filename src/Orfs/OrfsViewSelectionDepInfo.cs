/*
 * Keeps two views of the same choice in step: the ViewSelection enum and the ViewNumSelection
 * integer. Each class watches one parameter and names the other's type in the superiors list it
 * passes to the base. On a first change, both map the four ORFS spectrum and slot-power views to
 * the result summary. On adjust, each passes the other parameter's value, cast to ViewSelection,
 * to OrfsUtil.SetViewSelectionData along with the measurement method. Because of that cast, the
 * ViewNumSelection numbers must match the ViewSelection enum values.
 */
namespace BriroDor.Measurements.Orfs
{
    using System;

    using BriroDor.InstInterfaces;

    using global::Common.DR;

    using Keysight.SA.Data;

    using BriroDor.Utils;

    /// <summary>
    /// The class ORFS_ViewSelection_DependentInfo.
    /// This class listens to ViewSelection changes and update ViewNumSelection accordingly. 
    /// </summary>
    public class OrfsViewSelectionDepInfo : DataObjDepInfo
    {
        private IEnumParameter<OrfsMeasurement.ViewSelection> m_viewSelection;
        private IIntParameter m_viewNumSelection;
        private IEnumParameter<BriroDor.MAC.Orfs.MeasMethod> _measMethod;

        /// <param name="data">data dictionary</param>
        public OrfsViewSelectionDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("ViewSelection"), data, m_superiors)
        {
            m_viewSelection = data.SafeGet<IEnumParameter<OrfsMeasurement.ViewSelection>>("ViewSelection");
            m_viewNumSelection = data.SafeBind("ViewNumSelection", typeof(IIntParameter)) as IIntParameter;
            _measMethod = _data.SafeGet<IEnumParameter<BriroDor.MAC.Orfs.MeasMethod>>("MeasMethod");
        }

        public override void FirstChange()
        {
            base.FirstChange();

            // Any other view is left as selected.
            switch (m_viewSelection.Value)
            {
                case OrfsMeasurement.ViewSelection.OrfsAbsSpectrum:
                case OrfsMeasurement.ViewSelection.OrfsAbsSlotPower:
                case OrfsMeasurement.ViewSelection.OrfsRelSpectrum:
                case OrfsMeasurement.ViewSelection.OrfsRelSlotPower:
                    m_viewSelection.Value = OrfsMeasurement.ViewSelection.ResultSummary;
                    break;
            }
        }

        public override void Adjust()
        {
            base.Adjust();
            
            // Casts the integer straight to the enum, relying on the numbering matching the enum
            // values.
            OrfsUtil.SetViewSelectionData(_measMethod, m_viewSelection, (OrfsMeasurement.ViewSelection)m_viewNumSelection.Value);
        }

        /// <summary>
        /// Static, so it is initialized before the constructor's base call reads it.
        /// </summary>
        private static Type[] m_superiors = new Type[] { typeof(OrfsViewNumSelectionDepInfo) };
    }

    /// <summary>
    /// This class listens to ViewNumSelection changes and update ViewSelection accordingly. 
    /// </summary>
    public class OrfsViewNumSelectionDepInfo : DataObjDepInfo
    {
        private IEnumParameter m_viewSelection;
        private IIntParameter m_viewNumSelection;
        private IEnumParameter<BriroDor.MAC.Orfs.MeasMethod> _measMethod;

        /// <param name="data">data dictionary</param>
        public OrfsViewNumSelectionDepInfo(IDataDictionary data)
            : base(data.SafeGet<IIntParameter>("ViewNumSelection"), data, m_superiors)
        {
            m_viewSelection = data.SafeBind("ViewSelection", typeof(IEnumParameter)) as IEnumParameter;
            m_viewNumSelection = data.SafeBind("ViewNumSelection", typeof(IIntParameter)) as IIntParameter;
            _measMethod = _data.SafeGet<IEnumParameter<BriroDor.MAC.Orfs.MeasMethod>>("MeasMethod");
        }

        public override void FirstChange()
        {
            base.FirstChange();

            // Numbers 1 to 4 are the four views that the existing comment names; any other number
            // is left unchanged.
            if (m_viewNumSelection.Value >= 1 && m_viewNumSelection.Value <= 4)
            {
                // if ViewSelection = OrfsAbsSpectrum, OrfsAbsSlotPower, OrfsRelSpectrum or OrfsRelSlotPower
                // then change to ResultSummary
                m_viewNumSelection.Value = 5;
            }
        }

        public override void Adjust()
        {
            base.Adjust();

            // Mirrors the adjust in OrfsViewSelectionDepInfo, but here the enum drives the integer
            // parameter.
            OrfsUtil.SetViewSelectionData(_measMethod, 
                m_viewNumSelection, (OrfsMeasurement.ViewSelection)m_viewSelection.Value);
        }

        /// <summary>
        /// Names the enum-side class, so each of the pair lists the other.
        /// </summary>
        private static Type[] m_superiors = new Type[] { typeof(OrfsViewSelectionDepInfo) };
    }
}
