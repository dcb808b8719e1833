namespace BriroDor.Measurements
{
	using global::Common.DR;
	using Keysight.SA.Data;
	using BriroDor.InstInterfaces;

	/// <summary>
	/// 1. This dependency addresses the action of:
	/// -	SetWlanRadioStd11ah
	///
	/// 2. This dependency addresses the impact on the following data objs:
	/// -	SubCarrierSpacing - AH 1M
	/// </summary>
	public class SubCarrSpacing11ah1MDepInfo : DataObjDepInfo
	{
		/// <summary>
		/// Registers only the AH 1M spacing; no data dictionary and no superiors are passed, so the
		/// value is not derived from any other setting.
		/// </summary>
		public SubCarrSpacing11ah1MDepInfo(IDataDictionary data) :
			base(DDUtil.NullCheck<IFrequencyParameter>(data, "SubCarrierSpacingAH1"))
		{ }
	}

	/// <summary>
	/// 1. This dependency addresses the action of:
	/// -	SetWlanRadioStd11ah
	///
	/// 2. This dependency addresses the impact on the following data objs:
	/// -	SubCarrierSpacing - AH 2M
	/// </summary>
	public class SubCarrSpacing11ah2MDepInfo : DataObjDepInfo
	{
		/// <summary>
		/// Registration only for the AH 2M spacing; it fails early if the key is absent.
		/// </summary>
		public SubCarrSpacing11ah2MDepInfo(IDataDictionary data) :
			base(DDUtil.NullCheck<IFrequencyParameter>(data, "SubCarrierSpacingAH2"))
		{ }
	}

	/// <summary>
	/// 1. This dependency addresses the action of:
	/// -	SetWlanRadioStd11ah
	///
	/// 2. This dependency addresses the impact on the following data objs:
	/// -	SubCarrierSpacing - AH 4M
	/// </summary>
	public class SubCarrSpacing11ah4MDepInfo : DataObjDepInfo
	{
		/// <summary>
		/// Registration only for the AH 4M spacing.
		/// </summary>
		public SubCarrSpacing11ah4MDepInfo(IDataDictionary data) :
			base(DDUtil.NullCheck<IFrequencyParameter>(data, "SubCarrierSpacingAH4"))
		{ }
	}

    /// <summary>
    /// 1. This dependency addresses the action of:
    /// -	SetWlanRadioStd11ah
    ///
    /// 2. This dependency addresses the impact on the following data objs:
    /// -	SubCarrierSpacing - AH 8M
    /// </summary>
    public class SubCarrSpacing11ah8MDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Registration only for the AH 8M spacing.
        /// </summary>
        public SubCarrSpacing11ah8MDepInfo(IDataDictionary data) :
            base(DDUtil.NullCheck<IFrequencyParameter>(data, "SubCarrierSpacingAH8"))
        { }
    }

    /// <summary>
    /// 1. This dependency addresses the action of:
    /// -	SetWlanRadioStd11ah
    ///
    /// 2. This dependency addresses the impact on the following data objs:
    /// -	SubCarrierSpacing - AH 16M
    /// </summary>
    public class SubCarrSpacing11ah16MDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Registration only for the AH 16M spacing.
        /// </summary>
        public SubCarrSpacing11ah16MDepInfo(IDataDictionary data) :
            base(DDUtil.NullCheck<IFrequencyParameter>(data, "SubCarrierSpacingAH16"))
        { }
    }

    /// <summary>
    /// 1. This dependency addresses the action of:
    /// -	SetWlanRadioStd11j_p10
    ///
    /// 2. This dependency addresses the impact on the following data objs:
    /// -	SubCarrierSpacing - JP 10M
    /// </summary>
    public class SubCarrSpacing11p10MDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Registration only for the JP10 spacing, driven by the 11j/p 10M standard.
        /// </summary>
        public SubCarrSpacing11p10MDepInfo(IDataDictionary data) :
            base(DDUtil.NullCheck<IFrequencyParameter>(data, "SubCarrierSpacingJP10"))
        { }
    }

    /// <summary>
    /// 1. This dependency addresses the action of:
    /// -	SetWlanRadioStd11p5M
    ///
    /// 2. This dependency addresses the impact on the following data objs:
    /// -	SubCarrierSpacing - P5 10M
    /// </summary>
    public class SubCarrSpacing11p5MDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Registration only for the P5 spacing.
        /// </summary>
        public SubCarrSpacing11p5MDepInfo(IDataDictionary data) :
            base(DDUtil.NullCheck<IFrequencyParameter>(data, "SubCarrierSpacingP5"))
        { }
    }

    /// <summary>
    /// 1. This dependency addresses the action of:
    /// -	SetWlanRadioStd11af
    ///
    /// 2. This dependency addresses the impact on the following data objs:
    /// -	SubCarrierSpacing - AF 6M
    /// </summary>
    public class SubCarrSpacing11af6MDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Registration only for the AF 6M spacing; the 6M, 7M and 8M variants each own their own
        /// key.
        /// </summary>
        public SubCarrSpacing11af6MDepInfo(IDataDictionary data) :
            base(DDUtil.NullCheck<IFrequencyParameter>(data, "SubCarrierSpacingAF6"))
        { }
    }

    /// <summary>
    /// 1. This dependency addresses the action of:
    /// -	SetWlanRadioStd11af
    ///
    /// 2. This dependency addresses the impact on the following data objs:
    /// -	SubCarrierSpacing - AF 7M
    /// </summary>
    public class SubCarrSpacing11af7MDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Registration only for the AF 7M spacing.
        /// </summary>
        public SubCarrSpacing11af7MDepInfo(IDataDictionary data) :
            base(DDUtil.NullCheck<IFrequencyParameter>(data, "SubCarrierSpacingAF7"))
        { }
    }

    /// <summary>
    /// 1. This dependency addresses the action of:
    /// -	SetWlanRadioStd11af
    ///
    /// 2. This dependency addresses the impact on the following data objs:
    /// -	SubCarrierSpacing - AF 8M
    /// </summary>
    public class SubCarrSpacing11af8MDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Registration only for the AF 8M spacing.
        /// </summary>
        public SubCarrSpacing11af8MDepInfo(IDataDictionary data) :
            base(DDUtil.NullCheck<IFrequencyParameter>(data, "SubCarrierSpacingAF8"))
        { }
    }  
}
