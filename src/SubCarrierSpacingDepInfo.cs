namespace BriroDor.Measurements
{
	using System;
	using global::Common.DR;
	using Keysight.SA.Data;
	using BriroDor.InstInterfaces;

	/// <summary>
	/// 1. This dependency addresses the action of:
	/// -	SetResourceUnitCtrl
	///
	/// 2. This dependency addresses the impact on the following data objs:
	/// -	SubCarrierSpacing - 80M
	/// </summary>
	public class SubCarrSpacing11ax80MDepInfo : DataObjDepInfo
	{
		/// <summary>
		/// The superior is the HE spacing rule for the same width, whose own superior is this
		/// class, so each side is recomputed from the other when either changes.
		/// </summary>
		private static Type[] m_superiors = new Type[] { typeof(HESubCarrSpacing11ax80MDepInfo) };

		private IFrequencyParameter m_heSubCarrierSpacing;
		private IFrequencyParameter m_subCarrierSpacing;

		/// <summary>
		/// The base takes the derived SubCarrierSpacingAX80 as the owned object, so a missing key
		/// fails here rather than later in Adjust.
		/// </summary>
		public SubCarrSpacing11ax80MDepInfo(IDataDictionary data) :
			base(DDUtil.NullCheck<IFrequencyParameter>(data, "SubCarrierSpacingAX80"), data, m_superiors)
		{
			this.m_subCarrierSpacing = data.SafeGet<IFrequencyParameter>("SubCarrierSpacingAX80");
			this.m_heSubCarrierSpacing = data.SafeGet<IFrequencyParameter>("HESubCarrierSpacingAX80");
		}

		/// <summary>
		/// Derives the plain spacing from the HE spacing, for example an HE spacing of 78125 Hz
		/// gives 312500 Hz.
		/// </summary>
		public override void Adjust()
		{
			// Must stay the exact inverse of the divide by four in HESubCarrSpacing11ax80MDepInfo,
			// or the two values drift apart each time the pair re-adjusts.
			m_subCarrierSpacing.Value = m_heSubCarrierSpacing.Value*4;
		}
	}

    /// <summary>
    /// 1. This dependency addresses the action of:
    /// -	SetResourceUnitCtrl
    ///
    /// 2. This dependency addresses the impact on the following data objs:
    /// -	SubCarrierSpacing - 160M
    /// </summary>
    public class SubCarrSpacing11ax160MDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Pairs with HESubCarrSpacing11ax160MDepInfo, which names this class back as its superior.
        /// </summary>
        private static Type[] m_superiors = new Type[] { typeof(HESubCarrSpacing11ax160MDepInfo) };

        private IFrequencyParameter m_heSubCarrierSpacing;
        private IFrequencyParameter m_subCarrierSpacing;

        public SubCarrSpacing11ax160MDepInfo(IDataDictionary data) :
            base(DDUtil.NullCheck<IFrequencyParameter>(data, "SubCarrierSpacingAX160"), data, m_superiors)
        {
            this.m_subCarrierSpacing = data.SafeGet<IFrequencyParameter>("SubCarrierSpacingAX160");
            this.m_heSubCarrierSpacing = data.SafeGet<IFrequencyParameter>("HESubCarrierSpacingAX160");
        }

        /// <summary>
        /// Same four to one rule as the 80M variant, applied to the AX160 keys.
        /// </summary>
        public override void Adjust()
        {
            // Keep the factor equal to the divisor in HESubCarrSpacing11ax160MDepInfo.
            m_subCarrierSpacing.Value = m_heSubCarrierSpacing.Value * 4;
        }
    }

    /// <summary>
    /// 1. This dependency addresses the action of:
    /// -	SetResourceUnitCtrl
    ///
    /// 2. This dependency addresses the impact on the following data objs:
    /// -	SubCarrierSpacing - 80MHz + 80MHz
    /// </summary>
    public class SubCarrSpacing11axTwo80MDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Pairs with HESubCarrSpacing11axTwo80MDepInfo, the rule for the 80M plus 80M width.
        /// </summary>
        private static Type[] m_superiors = new Type[] { typeof(HESubCarrSpacing11axTwo80MDepInfo) };

        private IFrequencyParameter m_heSubCarrierSpacing;
        private IFrequencyParameter m_subCarrierSpacing;

        public SubCarrSpacing11axTwo80MDepInfo(IDataDictionary data) :
            base(DDUtil.NullCheck<IFrequencyParameter>(data, "SubCarrierSpacingAXT80"), data, m_superiors)
        {
            this.m_subCarrierSpacing = data.SafeGet<IFrequencyParameter>("SubCarrierSpacingAXT80");
            this.m_heSubCarrierSpacing = data.SafeGet<IFrequencyParameter>("HESubCarrierSpacingAXT80");
        }

        /// <summary>
        /// Uses the AXT80 keys; the four to one ratio is the same as for the single widths.
        /// </summary>
        public override void Adjust()
        {
            m_subCarrierSpacing.Value = m_heSubCarrierSpacing.Value * 4;
        }
    }

    /// <summary>
    /// 1. This dependency addresses the action of:
    /// -	SetResourceUnitCtrl
    ///
    /// 2. This dependency addresses the impact on the following data objs:
    /// -	HESubCarrierSpacing - 20M
    /// </summary>
    public class HESubCarrSpacing11ax20MDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Names SubCarrSpacing11ax20MDepInfo as its superior, so the plain 20M spacing drives this
        /// value.
        /// </summary>
        private static Type[] m_superiors = new Type[] { typeof(SubCarrSpacing11ax20MDepInfo) };

        private IFrequencyParameter m_heSubCarrierSpacing;
        private IFrequencyParameter m_subCarrierSpacing;

        /// <summary>
        /// Only the HE key is null checked and owned by the base; the plain spacing is read with
        /// SafeGet and is used unchecked in Adjust.
        /// </summary>
        public HESubCarrSpacing11ax20MDepInfo(IDataDictionary data) :
                                        base(DDUtil.NullCheck<IFrequencyParameter>(data, "HESubCarrierSpacingAX20"), data, m_superiors)
        {
            this.m_subCarrierSpacing = data.SafeGet<IFrequencyParameter>("SubCarrierSpacingAX20");
            this.m_heSubCarrierSpacing = data.SafeGet<IFrequencyParameter>("HESubCarrierSpacingAX20");
        }

        /// <summary>
        /// Derives the HE spacing from the plain spacing, for example 312500 Hz gives 78125 Hz.
        /// </summary>
        public override void Adjust()
        {
            // The result is exact only when the plain spacing divides by four; any remainder is
            // subject to the numeric type of Value.
            m_heSubCarrierSpacing.Value = m_subCarrierSpacing.Value / 4;
        }
    }

    /// <summary>
    /// 1. This dependency addresses the action of:
    /// -	SetResourceUnitCtrl
    ///
    /// 2. This dependency addresses the impact on the following data objs:
    /// -	HESubCarrierSpacing - 40M
    /// </summary>
    public class HESubCarrSpacing11ax40MDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Names SubCarrSpacing11ax40MDepInfo as its superior.
        /// </summary>
        private static Type[] m_superiors = new Type[] { typeof(SubCarrSpacing11ax40MDepInfo) };

        private IFrequencyParameter m_heSubCarrierSpacing;
        private IFrequencyParameter m_subCarrierSpacing;

        public HESubCarrSpacing11ax40MDepInfo(IDataDictionary data) :
                                        base(DDUtil.NullCheck<IFrequencyParameter>(data, "HESubCarrierSpacingAX40"), data, m_superiors)
        {
            this.m_subCarrierSpacing = data.SafeGet<IFrequencyParameter>("SubCarrierSpacingAX40");
            this.m_heSubCarrierSpacing = data.SafeGet<IFrequencyParameter>("HESubCarrierSpacingAX40");
        }

        /// <summary>
        /// Quarter of the plain 40M spacing, the inverse of the times four rule.
        /// </summary>
        public override void Adjust()
        {
            m_heSubCarrierSpacing.Value = m_subCarrierSpacing.Value / 4;
        }
    }

    /// <summary>
    /// 1. This dependency addresses the action of:
    /// -	SetResourceUnitCtrl
    ///
    /// 2. This dependency addresses the impact on the following data objs:
    /// -	HESubCarrierSpacing - 80M
    /// </summary>
    public class HESubCarrSpacing11ax80MDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Mutual superior with SubCarrSpacing11ax80MDepInfo; each rule lists the other.
        /// </summary>
        private static Type[] m_superiors = new Type[] { typeof(SubCarrSpacing11ax80MDepInfo) };

        private IFrequencyParameter m_heSubCarrierSpacing;
        private IFrequencyParameter m_subCarrierSpacing;

        public HESubCarrSpacing11ax80MDepInfo(IDataDictionary data) :
                                        base(DDUtil.NullCheck<IFrequencyParameter>(data, "HESubCarrierSpacingAX80"), data, m_superiors)
        {
            this.m_subCarrierSpacing = data.SafeGet<IFrequencyParameter>("SubCarrierSpacingAX80");
            this.m_heSubCarrierSpacing = data.SafeGet<IFrequencyParameter>("HESubCarrierSpacingAX80");
        }

        /// <summary>
        /// Quarter of the plain 80M spacing; must mirror the multiply in
        /// SubCarrSpacing11ax80MDepInfo.
        /// </summary>
        public override void Adjust()
        {
            m_heSubCarrierSpacing.Value = m_subCarrierSpacing.Value / 4;
        }
    }

    /// <summary>
    /// 1. This dependency addresses the action of:
    /// -	SetResourceUnitCtrl
    ///
    /// 2. This dependency addresses the impact on the following data objs:
    /// -	HESubCarrierSpacing - 160M
    /// </summary>
    public class HESubCarrSpacing11ax160MDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Mutual superior with SubCarrSpacing11ax160MDepInfo.
        /// </summary>
        private static Type[] m_superiors = new Type[] { typeof(SubCarrSpacing11ax160MDepInfo) };

        private IFrequencyParameter m_heSubCarrierSpacing;
        private IFrequencyParameter m_subCarrierSpacing;

        public HESubCarrSpacing11ax160MDepInfo(IDataDictionary data) :
                                        base(DDUtil.NullCheck<IFrequencyParameter>(data, "HESubCarrierSpacingAX160"), data, m_superiors)
        {
            this.m_subCarrierSpacing = data.SafeGet<IFrequencyParameter>("SubCarrierSpacingAX160");
            this.m_heSubCarrierSpacing = data.SafeGet<IFrequencyParameter>("HESubCarrierSpacingAX160");
        }

        /// <summary>
        /// Quarter of the plain 160M spacing.
        /// </summary>
        public override void Adjust()
        {
            m_heSubCarrierSpacing.Value = m_subCarrierSpacing.Value / 4;
        }
    }

    /// <summary>
    /// 1. This dependency addresses the action of:
    /// -	SetResourceUnitCtrl
    ///
    /// 2. This dependency addresses the impact on the following data objs:
    /// -	HESubCarrierSpacing - 80M + 80M
    /// </summary>
    public class HESubCarrSpacing11axTwo80MDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Mutual superior with SubCarrSpacing11axTwo80MDepInfo.
        /// </summary>
        private static Type[] m_superiors = new Type[] { typeof(SubCarrSpacing11axTwo80MDepInfo) };

        private IFrequencyParameter m_heSubCarrierSpacing;
        private IFrequencyParameter m_subCarrierSpacing;

        public HESubCarrSpacing11axTwo80MDepInfo(IDataDictionary data) :
                                        base(DDUtil.NullCheck<IFrequencyParameter>(data, "HESubCarrierSpacingAXT80"), data, m_superiors)
        {
            this.m_subCarrierSpacing = data.SafeGet<IFrequencyParameter>("SubCarrierSpacingAXT80");
            this.m_heSubCarrierSpacing = data.SafeGet<IFrequencyParameter>("HESubCarrierSpacingAXT80");
        }

        /// <summary>
        /// Quarter of the plain AXT80 spacing.
        /// </summary>
        public override void Adjust()
        {
            m_heSubCarrierSpacing.Value = m_subCarrierSpacing.Value / 4;
        }
    }
}
