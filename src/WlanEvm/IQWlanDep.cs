/*
 * Keeps the IQ view parameters consistent with the WLAN radio standard and the measurement
 * interval. IQViewPointsDepInfo and IQViewOffsetPointsDepInfo share the same three integer
 * parameters. On a first change, each one clamps its own value so that points plus offset stay
 * within the interval. On Adjust, they reset units, limits and defaults when the radio-standard
 * node is the instigator or there is none. IQViewVectConstDepInfo limits the vector/constellation
 * choice to constellation only for every standard but 11b. IQViewFullVectionDepInfo lists it as a
 * superior and disables Full Vector while that choice is constellation only.
 */
using System;
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Types;

namespace BriroDor.Measurements.WlanEvm
{
    /// <summary>
    /// Owns the view-points parameter and keeps it within the interval left after the offset.
    /// </summary>
    public class IQViewPointsDepInfo : DataObjDepInfo
    {
        IIntParameter m_MeasInterval;
        IIntParameter m_ViewPoints;
        IIntParameter m_ViewOffset;
        IEnumParameter m_raidoStd;
        /// <summary>
        /// The radio-standard and measurement-interval nodes are the superiors. Adjust reacts only
        /// to the radio-standard one, while the clamp in FirstChange reads the interval.
        /// </summary>
        private static Type[] m_superiors = new Type[] { typeof(WlanModeSetupRadioStdDepInfo), typeof(MeasIntervalDepInfo) };
        public IQViewPointsDepInfo(IDataDictionary data)
            : base(data.SafeGet<IIntParameter>(NameStrings.ViewIQPoints), data, m_superiors)
        {
            // These lookups use the same dictionary and names as the owned parameter, so
            // m_ViewPoints and the offset are shared with IQViewOffsetPointsDepInfo.
            m_MeasInterval = _data.SafeGet<IIntParameter>(NameStrings.MeasInterval);
            m_ViewPoints = _data.SafeGet<IIntParameter>(NameStrings.ViewIQPoints);
            m_ViewOffset = _data.SafeGet<IIntParameter>(NameStrings.ViewIQPointsOffset);
            m_raidoStd = _data.SafeGet<IEnumParameter>("WLANRadioStd");
        }

        public override void FirstChange()
        {
            base.FirstChange();

            // check the view iq points
            if (m_ViewPoints.Value > m_MeasInterval.Value - m_ViewOffset.Value)
            {
                // Clamps to the room left after the offset. For example, interval 100, offset 30
                // and points 90 gives 70 points.
                m_ViewPoints.Value = m_MeasInterval.Value - m_ViewOffset.Value;
            }
        }

        public override void Adjust()
        {

            base.Adjust();
            DependencyInfo instigator = _dependencyResolver.Instigator;

            // A null instigator is handled the same as a radio-standard change, so the
            // standard-specific unit, upper limit and starting value are applied in both cases.
            // Interval-driven passes skip this block.
            if (instigator is WlanModeSetupRadioStdDepInfo || instigator == null)
            {
                // Unit, maximum and value are set together, and the value is reset each time this
                // block runs, so a point count chosen earlier is replaced.
                if (Utilities.Is11ag_OFDM(m_raidoStd))
                {
                    m_ViewPoints.FormattedValueSuffix = "symbols";
                    m_ViewPoints.MaxValue = 1367;
                    m_ViewPoints.Value = 60;
                }
                else if (Utilities.Is11n(m_raidoStd) || Utilities.Is11ac(m_raidoStd) || Utilities.Is11ax(m_raidoStd) || Utilities.Is11ah(m_raidoStd) || Utilities.Is11af(m_raidoStd))
                {
                    m_ViewPoints.FormattedValueSuffix = "symbols";
                    m_ViewPoints.MaxValue = 21848;
                    m_ViewPoints.Value = 60;
                }
                else
                {
                    m_ViewPoints.FormattedValueSuffix = "chips";
                    m_ViewPoints.MaxValue = 24564;
                    m_ViewPoints.Value = 2794;
                }
            }
        }
    }

    /// <summary>
    /// Counterpart of IQViewPointsDepInfo for the offset. It also lists that class as a superior,
    /// and on interval-driven passes it resets both view parameters.
    /// </summary>
    public class IQViewOffsetPointsDepInfo : DataObjDepInfo
    {
        IIntParameter m_MeasInterval;
        IIntParameter m_ViewPoints;
        IIntParameter m_ViewOffset;
        IEnumParameter m_raidoStd;
        private static Type[] m_superiors = new Type[] { typeof(WlanModeSetupRadioStdDepInfo), typeof(MeasIntervalDepInfo),typeof(IQViewPointsDepInfo) };
        public IQViewOffsetPointsDepInfo(IDataDictionary data)
            : base(data.SafeGet<IIntParameter>(NameStrings.ViewIQPointsOffset), data, m_superiors)
        {
            m_MeasInterval = _data.SafeGet<IIntParameter>(NameStrings.MeasInterval);
            m_ViewPoints = _data.SafeGet<IIntParameter>(NameStrings.ViewIQPoints);
            m_ViewOffset = _data.SafeGet<IIntParameter>(NameStrings.ViewIQPointsOffset);
            m_raidoStd = _data.SafeGet<IEnumParameter>("WLANRadioStd");
        }

        public override void FirstChange()
        {
            base.FirstChange();

            // check the view iq points
            if (m_ViewOffset.Value > m_MeasInterval.Value - m_ViewPoints.Value)
            {
                // Clamps the offset to the room left after the points. For example, interval 100,
                // points 80 and offset 40 gives offset 20.
                m_ViewOffset.Value = m_MeasInterval.Value - m_ViewPoints.Value;
            }
        }

        public override void Adjust()
        {
            base.Adjust();
            DependencyInfo instigator = _dependencyResolver.Instigator;

            // Both branches reset the offset to 0. Only the unit suffix differs: chips for 11b and
            // symbols for every other standard.
            if (instigator is WlanModeSetupRadioStdDepInfo || instigator == null)
            {
                if (((WLANRadioStandard)m_raidoStd.Value) != WLANRadioStandard.Mode_11b)
                {
                    m_ViewOffset.FormattedValueSuffix = "symbols";
                    m_ViewOffset.DefaultValue = 0;
                    m_ViewOffset.Value = m_ViewOffset.DefaultValue;
                }
                else
                {
                    m_ViewOffset.FormattedValueSuffix = "chips";
                    m_ViewOffset.DefaultValue = 0;
                    m_ViewOffset.Value = m_ViewOffset.DefaultValue;
                }
            }
            // This check is separate from the one above. When the interval node or
            // ResultLengthInAutoDepInfo is the instigator, the view is widened to the whole
            // interval. For example, interval 500 gives 500 points at offset 0, which keeps points
            // plus offset within the interval.
            if (instigator is MeasIntervalDepInfo || instigator is ResultLengthInAutoDepInfo)
            {
                m_ViewPoints.Value = m_MeasInterval.Value;
                m_ViewOffset.Value = 0;
            }
        }
    }

    /// <summary>
    /// Owns the vector/constellation selection and decides which of its options are offered under
    /// the current radio standard.
    /// </summary>
    public class IQViewVectConstDepInfo : DataObjDepInfo
    {
        IEnumParameter m_RadioStd;
        IEnumParameter m_VecConstln;

        private static Type[] m_superiors = new Type[] { typeof(WlanModeSetupRadioStdDepInfo), typeof(PresetDepInfo) };
        public IQViewVectConstDepInfo(IDataDictionary dd) :
            base(dd.SafeGet<IParameter>(NameStrings.VecConstln), dd, m_superiors)
        {
            m_RadioStd = _data.SafeGet<IEnumParameter>("WLANRadioStd");
            m_VecConstln = _data.SafeGet<IEnumParameter>(NameStrings.VecConstln);
        }

        public override void FirstChange()
        {
            base.FirstChange();
            // Forces constellation only for any standard other than 11b. Under 11b the current
            // selection is kept here.
            if(((WLANRadioStandard)m_RadioStd.Value) != WLANRadioStandard.Mode_11b)
                m_VecConstln.Value = VecConstlnEnum.CONSTLN;
        }

        public override void Adjust()
        {
            base.Adjust();
            // For non-11b standards, the two options that show vectors are disabled with messages
            // before the value is set to CONSTLN, the one option left enabled. Under 11b both
            // options are re-enabled and VECANDCONSTLN is selected. Either way, each Adjust
            // replaces the previous selection.
            if (((WLANRadioStandard)m_RadioStd.Value) != WLANRadioStandard.Mode_11b)
            {
                EnumMemberInfo enumMemberInfo = this.m_VecConstln.GetEnumMemberInfo(VecConstlnEnum.VECANDCONSTLN);
                EnumMemberInfo enumMemberInfo2 = this.m_VecConstln.GetEnumMemberInfo(VecConstlnEnum.VECTOR);
                enumMemberInfo.Enabled = false;
                enumMemberInfo.DisabledErrorMessage = "Vec & Constln is not available for current Radio Setting";
                enumMemberInfo2.Enabled = false;
                enumMemberInfo2.DisabledErrorMessage = "Vector is not available for current Radio Setting";
                m_VecConstln.Value = VecConstlnEnum.CONSTLN;
            }
            else
            {
                EnumMemberInfo enumMemberInfo = this.m_VecConstln.GetEnumMemberInfo(VecConstlnEnum.VECANDCONSTLN);
                EnumMemberInfo enumMemberInfo2 = this.m_VecConstln.GetEnumMemberInfo(VecConstlnEnum.VECTOR);
                enumMemberInfo.Enabled = true;
                enumMemberInfo2.Enabled = true;
                m_VecConstln.Value = VecConstlnEnum.VECANDCONSTLN;
            }
        }
    }

    /// <summary>
    /// Enables or disables the Full Vector flag from the vector/constellation selection. Listing
    /// IQViewVectConstDepInfo as a superior ties it to changes of that selection.
    /// </summary>
    public class IQViewFullVectionDepInfo : DataObjDepInfo
    {
        IEnumParameter m_vecConstln;
        IBooleanParameter m_fullVector;

        private static Type[] m_superiors = new Type[] { typeof(IQViewVectConstDepInfo), typeof(WlanModeSetupRadioStdDepInfo), typeof(PresetDepInfo) };
        public IQViewFullVectionDepInfo(IDataDictionary dd) :
            base(dd.SafeGet<IParameter>(NameStrings.ViewFullVector), dd, m_superiors)
        {
            // Casts the owned parameter. An explicit cast throws InvalidCastException if the
            // ViewFullVector parameter is not boolean.
            m_fullVector = (IBooleanParameter)_externalObj;
            m_vecConstln = _data.SafeGet<IEnumParameter>(NameStrings.VecConstln);
        }

        public override void Adjust()
        {
            base.Adjust();
            // Only CONSTLN disables Full Vector, and VECTOR or VECANDCONSTLN enables it. The
            // flag's value itself is left unchanged.
            if ((VecConstlnEnum)m_vecConstln.Value == VecConstlnEnum.CONSTLN)
            {
                m_fullVector.Enabled = false;
                m_fullVector.DisabledErrorMessage = "Full Vector is not available for Constellation only";
            }
            else
                m_fullVector.Enabled = true;
        }
    }
}
