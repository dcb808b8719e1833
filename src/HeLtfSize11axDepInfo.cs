/*
 * Keeps one shared HE-LTF size enum parameter in step with five per-bandwidth copies (20, 40, 80,
 * 160 and 80+80 MHz) through a graph of DataObjDepInfo classes. Each per-bandwidth class lists the
 * shared class as a superior, and the shared class lists all five back, so a change can flow
 * either way. Which way a given Adjust copies is chosen by the type of base.Instigator. Copies are
 * gated on the current WLANRadioStd value, so only the bandwidth matching the active radio
 * standard is mirrored, while a guard-interval change runs WlanModeSetupUtilities.AdjustHeLtfSize
 * on the per-bandwidth value alone.
 */
namespace BriroDor.Measurements
{
	using System;
	using global::Common.DR;
	using Keysight.SA.Data;
	using BriroDor.InstInterfaces;
	using BriroDor.Types;
	using BriroDor.Utils;

	/// <summary>
	/// 1. This dependency addresses the action of:
	/// -	SetHeLtfSize11axMode20MCtrl
	/// -	SetGuardIntvl11axMode20MCtrl
	/// -	SetRadioStd20M11axMode
	///
	/// 2. This dependency addresses the impact on the following data objs:
	/// -	HeLtfSize20M
	/// </summary>
	public class HeLtfSize11ax20MDepInfo : DataObjDepInfo
	{
		/// <summary>
		/// Superiors are the dependencies that can trigger this one: the 20 MHz guard-interval
		/// dependency and the shared HE-LTF size dependency, which in turn names this class among
		/// its own superiors.
		/// </summary>
		private static Type[] m_superiors = new Type[] { typeof(GuardIntvl11ax20MDepInfo), typeof(WlanModeSetupHeLtfSizeDepInfo) };

		/// <summary>
		/// Resolved once in the constructor and reused by every Adjust; _heLtfSize11ax20M uses the
		/// same key, HeLtfSizeAX20, that is handed to the base as the controlled parameter.
		/// </summary>
		private IEnumParameter _guardIntvl;
		private IEnumParameter _heLtfSize11ax20M;
		private IEnumParameter _heLtfSize;
		private IEnumParameter _radioStd;

		/// <summary>
		/// HeLtfSizeAX20 is the only value this class writes; the shared HeLtfSize and WLANRadioStd
		/// are only read here.
		/// </summary>
		public HeLtfSize11ax20MDepInfo(IDataDictionary data) :
			base(data.SafeGet<IEnumParameter>("HeLtfSizeAX20"), data, m_superiors)
		{
			this._guardIntvl = DDUtil.NullCheck<IEnumParameter>(data, "GuardIntervalAX20");
			this._heLtfSize11ax20M = DDUtil.NullCheck<IEnumParameter>(data, "HeLtfSizeAX20");
			this._heLtfSize = DDUtil.NullCheck<IEnumParameter>(data, "HeLtfSize");
			this._radioStd = DDUtil.NullCheck<IEnumParameter>(data, "WLANRadioStd");
		}

		/// <summary>
		/// Branches on the instigator type; when the instigator is null or of any other type,
		/// nothing beyond base.Adjust happens.
		/// </summary>
		public override void Adjust()
		{
			// Runs on every call, before either branch below.
			base.Adjust();

			if (base.Instigator != null && base.Instigator is GuardIntvl11ax20MDepInfo)
			{
				// When the 20 MHz guard interval triggered the call, the helper is given the guard
				// interval and the 20 MHz HE-LTF size to adjust; the shared HeLtfSize is not
				// written in this branch.
				WlanModeSetupUtilities.AdjustHeLtfSize(this._guardIntvl, this._heLtfSize11ax20M);
			}
			else if (base.Instigator != null && base.Instigator is WlanModeSetupHeLtfSizeDepInfo)
			{
				// Copies only while the active standard is HE 20 MHz; for example, with the radio
				// standard at HE 40 MHz a shared HeLtfSize change leaves HeLtfSizeAX20 untouched,
				// so each bandwidth keeps its own last setting.
				if ((WLANRadioStandard)this._radioStd.Value == WLANRadioStandard.eWLANRadioStdHE20MHz)
				{
					// The raw enum value is copied across, which assumes both parameters share one
					// value set.
					this._heLtfSize11ax20M.Value = this._heLtfSize.Value;
				}
			}
		}
	}
	
	/// <summary>
	/// 1. This dependency addresses the action of:
	/// -	SetHeLtfSize11axMode40MCtrl
	/// -	SetGuardIntvl11axMode40MCtrl
	/// -	SetRadioStd40M11axMode
	///
	/// 2. This dependency addresses the impact on the following data objs:
	/// -	HeLtfSize40M
	/// </summary>
	public class HeLtfSize11ax40MDepInfo : DataObjDepInfo
	{
		/// <summary>
		/// Same pattern as the 20 MHz class, paired with the 40 MHz guard-interval dependency.
		/// </summary>
		private static Type[] m_superiors = new Type[] { typeof(GuardIntvl11ax40MDepInfo), typeof(WlanModeSetupHeLtfSizeDepInfo) };

		private IEnumParameter _guardIntvl;
		private IEnumParameter _heLtfSize11ax40M;
		private IEnumParameter _heLtfSize;
		private IEnumParameter _radioStd;

		public HeLtfSize11ax40MDepInfo(IDataDictionary data) :
			base(data.SafeGet<IEnumParameter>("HeLtfSizeAX40"), data, m_superiors)
		{
			// All bandwidth-specific keys in this class carry the AX40 suffix; mixing suffixes
			// would tie this class to another bandwidth's parameters.
			this._guardIntvl = DDUtil.NullCheck<IEnumParameter>(data, "GuardIntervalAX40");
			this._heLtfSize11ax40M = DDUtil.NullCheck<IEnumParameter>(data, "HeLtfSizeAX40");
			this._heLtfSize = DDUtil.NullCheck<IEnumParameter>(data, "HeLtfSize");
			this._radioStd = DDUtil.NullCheck<IEnumParameter>(data, "WLANRadioStd");
		}

		public override void Adjust()
		{
			base.Adjust();

			if (base.Instigator != null && base.Instigator is GuardIntvl11ax40MDepInfo)
			{
				WlanModeSetupUtilities.AdjustHeLtfSize(this._guardIntvl, this._heLtfSize11ax40M);
			}
			else if (base.Instigator != null && base.Instigator is WlanModeSetupHeLtfSizeDepInfo)
			{
				// Gate is HE 40 MHz; under any other standard HeLtfSizeAX40 keeps its value.
				if ((WLANRadioStandard)this._radioStd.Value == WLANRadioStandard.eWLANRadioStdHE40MHz)
				{
					this._heLtfSize11ax40M.Value = this._heLtfSize.Value;
				}
			}
		}
	}

	/// <summary>
	/// 1. This dependency addresses the action of:
	/// -	SetHeLtfSize11axMode80MCtrl
	/// -	SetGuardIntvl11axMode80MCtrl
	/// -	SetRadioStd80M11axMode
	///
	/// 2. This dependency addresses the impact on the following data objs:
	/// -	HeLtfSize80M
	/// </summary>
	public class HeLtfSize11ax80MDepInfo : DataObjDepInfo
	{
		/// <summary>
		/// Same pattern again, paired with the 80 MHz guard-interval dependency.
		/// </summary>
		private static Type[] m_superiors = new Type[] { typeof(GuardIntvl11ax80MDepInfo), typeof(WlanModeSetupHeLtfSizeDepInfo) };

		private IEnumParameter _guardIntvl;
		private IEnumParameter _heLtfSize11ax80M;
		private IEnumParameter _heLtfSize;
		private IEnumParameter _radioStd;

		public HeLtfSize11ax80MDepInfo(IDataDictionary data) :
			base(data.SafeGet<IEnumParameter>("HeLtfSizeAX80"), data, m_superiors)
		{
			this._guardIntvl = DDUtil.NullCheck<IEnumParameter>(data, "GuardIntervalAX80");
			this._heLtfSize11ax80M = DDUtil.NullCheck<IEnumParameter>(data, "HeLtfSizeAX80");
			this._heLtfSize = DDUtil.NullCheck<IEnumParameter>(data, "HeLtfSize");
			this._radioStd = DDUtil.NullCheck<IEnumParameter>(data, "WLANRadioStd");
		}

		public override void Adjust()
		{
			base.Adjust();

			if (base.Instigator != null && base.Instigator is GuardIntvl11ax80MDepInfo)
			{
				WlanModeSetupUtilities.AdjustHeLtfSize(this._guardIntvl, this._heLtfSize11ax80M);
			}
			else if (base.Instigator != null && base.Instigator is WlanModeSetupHeLtfSizeDepInfo)
			{
				// Gate is plain HE 80 MHz, not the 80+80 MHz standard, which has its own class
				// below.
				if ((WLANRadioStandard)this._radioStd.Value == WLANRadioStandard.eWLANRadioStdHE80MHz)
				{
					this._heLtfSize11ax80M.Value = this._heLtfSize.Value;
				}
			}
		}
	}

    /// <summary>
    /// 1. This dependency addresses the action of:
    /// -	SetHeLtfSize11axMode160MCtrl
    /// -	SetGuardIntvl11axMode160MCtrl
    /// -	SetRadioStd160M11axMode
    ///
    /// 2. This dependency addresses the impact on the following data objs:
    /// -	HeLtfSize160M
    /// </summary>
    public class HeLtfSize11ax160MDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Same pattern, paired with the 160 MHz guard-interval dependency.
        /// </summary>
        private static Type[] m_superiors = new Type[] { typeof(GuardIntvl11ax160MDepInfo), typeof(WlanModeSetupHeLtfSizeDepInfo) };

        private IEnumParameter _guardIntvl;
        private IEnumParameter _heLtfSize11ax160M;
        private IEnumParameter _heLtfSize;
        private IEnumParameter _radioStd;

        public HeLtfSize11ax160MDepInfo(IDataDictionary data) :
            base(data.SafeGet<IEnumParameter>("HeLtfSizeAX160"), data, m_superiors)
        {
            this._guardIntvl = DDUtil.NullCheck<IEnumParameter>(data, "GuardIntervalAX160");
            this._heLtfSize11ax160M = DDUtil.NullCheck<IEnumParameter>(data, "HeLtfSizeAX160");
            this._heLtfSize = DDUtil.NullCheck<IEnumParameter>(data, "HeLtfSize");
            this._radioStd = DDUtil.NullCheck<IEnumParameter>(data, "WLANRadioStd");
        }

        public override void Adjust()
        {
            base.Adjust();

            if (base.Instigator != null && base.Instigator is GuardIntvl11ax160MDepInfo)
            {
                WlanModeSetupUtilities.AdjustHeLtfSize(this._guardIntvl, this._heLtfSize11ax160M);
            }
            else if (base.Instigator != null && base.Instigator is WlanModeSetupHeLtfSizeDepInfo)
            {
                // Gate is HE 160 MHz.
                if ((WLANRadioStandard)this._radioStd.Value == WLANRadioStandard.eWLANRadioStdHE160MHz)
                {
                    this._heLtfSize11ax160M.Value = this._heLtfSize.Value;
                }
            }
        }
    }

    /// <summary>
    /// 1. This dependency addresses the action of:
    /// -	SetHeLtfSize11axModeTwo80MCtrl
    /// -	SetGuardIntvl11axModeTwo80MCtrl
    /// -	SetRadioStdTwo80M11axMode
    ///
    /// 2. This dependency addresses the impact on the following data objs:
    /// -	HeLtfSize11axTwo80M
    /// </summary>
    public class HeLtfSize11axTwo80MDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Same pattern for 80+80 MHz; note its keys use the suffix AXT80 rather than a spelled-out
        /// form.
        /// </summary>
        private static Type[] m_superiors = new Type[] { typeof(GuardIntvl11axTwo80MDepInfo), typeof(WlanModeSetupHeLtfSizeDepInfo) };

        private IEnumParameter _guardIntvl;
        private IEnumParameter _heLtfSize11axTwo80M;
        private IEnumParameter _heLtfSize;
        private IEnumParameter _radioStd;

        public HeLtfSize11axTwo80MDepInfo(IDataDictionary data) :
            base(data.SafeGet<IEnumParameter>("HeLtfSizeAXT80"), data, m_superiors)
        {
            // The guard interval read here is GuardIntervalAXT80, separate from the plain 80 MHz
            // GuardIntervalAX80.
            this._guardIntvl = DDUtil.NullCheck<IEnumParameter>(data, "GuardIntervalAXT80");
            this._heLtfSize11axTwo80M = DDUtil.NullCheck<IEnumParameter>(data, "HeLtfSizeAXT80");
            this._heLtfSize = DDUtil.NullCheck<IEnumParameter>(data, "HeLtfSize");
            this._radioStd = DDUtil.NullCheck<IEnumParameter>(data, "WLANRadioStd");
        }

        public override void Adjust()
        {
            base.Adjust();

            if (base.Instigator != null && base.Instigator is GuardIntvl11axTwo80MDepInfo)
            {
                WlanModeSetupUtilities.AdjustHeLtfSize(this._guardIntvl, this._heLtfSize11axTwo80M);
            }
            else if (base.Instigator != null && base.Instigator is WlanModeSetupHeLtfSizeDepInfo)
            {
                // eWLANRadioStdHE80MHzPlus80MHz is distinct from eWLANRadioStdHE80MHz, so the 80
                // MHz and 80+80 MHz copies are tracked separately.
                if ((WLANRadioStandard)this._radioStd.Value == WLANRadioStandard.eWLANRadioStdHE80MHzPlus80MHz)
                {
                    this._heLtfSize11axTwo80M.Value = this._heLtfSize.Value;
                }
            }
        }
    }

    /// <summary>
    /// 1. This dependency addresses the action of:
    /// -	SetHeLtfSize11axMode20MCtrl
    /// -	SetHeLtfSize11axMode80MCtrl
    /// -	SetHeLtfSize11axMode40MCtrl
    /// -	SetHeLtfSize11axMode160MCtrl
    /// -	SetHeLtfSize11axModeTwo80MCtrl
    /// -	SetHeLtfSize11axModeSUCtrl
    /// -	SetRadioStd20M11axMode
    /// -	SetRadioStd80M11axMode
    /// -	SetRadioStd40M11axMode
    /// -	SetRadioStd160M11axMode
    /// -	SetRadioStdTwo80M11axMode
    /// -	SetRadioStd11axRUMode
    ///
    /// 2. This dependency addresses the impact on the following data objs:
    /// -	HeLtfSize
    /// </summary>
    public class WlanModeSetupHeLtfSizeDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Superiors are the radio-standard dependency plus all five per-bandwidth classes, each of
        /// which names this class back, forming a two-way link per bandwidth.
        /// </summary>
        private static Type[] m_superiors = new Type[] { typeof(WlanModeSetupRadioStdDepInfo), typeof(HeLtfSize11ax20MDepInfo), typeof(HeLtfSize11ax40MDepInfo), typeof(HeLtfSize11ax80MDepInfo), typeof(HeLtfSize11ax160MDepInfo), typeof(HeLtfSize11axTwo80MDepInfo) };

        private IEnumParameter _heLtfSize;
        private IEnumParameter _radioStd;

        /// <summary>
        /// The controlled object is the shared HeLtfSize; unlike the per-bandwidth classes, this
        /// one needs no guard-interval parameter.
        /// </summary>
        public WlanModeSetupHeLtfSizeDepInfo(IDataDictionary data) :
            base(data.SafeGet<IEnumParameter>("HeLtfSize"), data, m_superiors)
        {
            this._heLtfSize = DDUtil.NullCheck<IEnumParameter>(data, "HeLtfSize");
            this._radioStd = DDUtil.NullCheck<IEnumParameter>(data, "WLANRadioStd");
        }

        public override void Adjust()
        {
            base.Adjust();

            // On a radio-standard change the shared value is reloaded from the per-bandwidth
            // parameter of the newly selected standard.
            if (base.Instigator != null && base.Instigator is WlanModeSetupRadioStdDepInfo)
            {
                // Only these five HE standards reload; any other standard leaves HeLtfSize at its
                // previous value.
                if ((WLANRadioStandard)this._radioStd.Value == WLANRadioStandard.eWLANRadioStdHE20MHz ||
                     (WLANRadioStandard)this._radioStd.Value == WLANRadioStandard.eWLANRadioStdHE40MHz ||
                     (WLANRadioStandard)this._radioStd.Value == WLANRadioStandard.eWLANRadioStdHE80MHz ||
                     (WLANRadioStandard)this._radioStd.Value == WLANRadioStandard.eWLANRadioStdHE160MHz ||
                     (WLANRadioStandard)this._radioStd.Value == WLANRadioStandard.eWLANRadioStdHE80MHzPlus80MHz)
                {
                    // The standard's SCPI name becomes the suffix of the lookup key.
                    string scpiName = EnumUtils.GetScpiName((Enum)(WLANRadioStandard)this._radioStd.Value, null);
                    // Unlike the branches below, which name each key directly, this lookup builds
                    // the key as HeLtfSize plus the SCPI name, so it reaches the same parameters
                    // only if those SCPI names match the suffixes AX20, AX40, AX80, AX160 and
                    // AXT80.
                    this._heLtfSize.Value = _data.SafeGet<IEnumParameter>("HeLtfSize" + scpiName).Value;
                }
            }
            else if (base.Instigator != null)
            {
                // A per-bandwidth change is pushed into the shared value only when its bandwidth
                // is the active standard; the instigator type picks which key to read.
                if (base.Instigator is HeLtfSize11ax20MDepInfo)
                {
                    // For example, editing HeLtfSizeAX20 while the standard is HE 80 MHz changes
                    // nothing here, so the shared value keeps showing the 80 MHz setting.
                    if ((WLANRadioStandard)this._radioStd.Value == WLANRadioStandard.eWLANRadioStdHE20MHz)
                    {
                        this._heLtfSize.Value = _data.SafeGet<IEnumParameter>("HeLtfSizeAX20").Value;
                    }
                }
                else if (base.Instigator is HeLtfSize11ax40MDepInfo)
                {
                    if ((WLANRadioStandard)this._radioStd.Value == WLANRadioStandard.eWLANRadioStdHE40MHz)
                    {
                        this._heLtfSize.Value = _data.SafeGet<IEnumParameter>("HeLtfSizeAX40").Value;
                    }
                }
                else if (base.Instigator is HeLtfSize11ax80MDepInfo)
                {
                    if ((WLANRadioStandard)this._radioStd.Value == WLANRadioStandard.eWLANRadioStdHE80MHz)
                    {
                        this._heLtfSize.Value = _data.SafeGet<IEnumParameter>("HeLtfSizeAX80").Value;
                    }
                }
                else if (base.Instigator is HeLtfSize11ax160MDepInfo)
                {
                    if ((WLANRadioStandard)this._radioStd.Value == WLANRadioStandard.eWLANRadioStdHE160MHz)
                    {
                        this._heLtfSize.Value = _data.SafeGet<IEnumParameter>("HeLtfSizeAX160").Value;
                    }
                }
                else if (base.Instigator is HeLtfSize11axTwo80MDepInfo)
                {
                    // The 80+80 MHz branch reads HeLtfSizeAXT80, matching the key its own class
                    // controls.
                    if ((WLANRadioStandard)this._radioStd.Value == WLANRadioStandard.eWLANRadioStdHE80MHzPlus80MHz)
                    {
                        this._heLtfSize.Value = _data.SafeGet<IEnumParameter>("HeLtfSizeAXT80").Value;
                    }
                }
            }
        }
    }

}
