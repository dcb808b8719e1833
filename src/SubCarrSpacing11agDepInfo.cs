/*
 * Binds the sub-carrier spacing frequency parameters for each WLAN mode and bandwidth to the
 * dependency framework. Each class casts its dictionary entry to IFrequencyParameter and passes it
 * to DataObjDepInfo. The 11ax 20 and 40 MHz classes also list their HE sub-carrier-spacing
 * dep-info as a superior, and in Adjust they overwrite their own spacing with four times the HE
 * spacing.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Reads SubCarrierSpacingAG. A non-null entry of another type makes the cast throw
    /// InvalidCastException.
    /// </summary>
    public class SubCarrSpacing11agDepInfo : DataObjDepInfo
    {
        public SubCarrSpacing11agDepInfo(IDataDictionary data)
            : base((IFrequencyParameter)DDUtil.NullCheck(data, "SubCarrierSpacingAG"))
        {
        }
    }
    public class SubCarrSpacingDsssOfdmDepInfo : DataObjDepInfo
    {
        public SubCarrSpacingDsssOfdmDepInfo(IDataDictionary data)
            : base((IFrequencyParameter)DDUtil.NullCheck(data, "SubCarrierSpacingGDO"))
        {
        }
    }
    public class SubCarrSpacing11n20MDepInfo : DataObjDepInfo
    {
        public SubCarrSpacing11n20MDepInfo(IDataDictionary data)
            : base((IFrequencyParameter)DDUtil.NullCheck(data, "SubCarrierSpacingN20"))
        {
        }
    }
    public class SubCarrSpacing11n40MDepInfo : DataObjDepInfo
    {
        public SubCarrSpacing11n40MDepInfo(IDataDictionary data)
            : base((IFrequencyParameter)DDUtil.NullCheck(data, "SubCarrierSpacingN40"))
        {
        }
    }
    public class SubCarrSpacing11ac20MDepInfo : DataObjDepInfo
    {
        public SubCarrSpacing11ac20MDepInfo(IDataDictionary data)
            : base((IFrequencyParameter)DDUtil.NullCheck(data, "SubCarrierSpacingAC20"))
        {
        }
    }
    public class SubCarrSpacing11ac40MDepInfo : DataObjDepInfo
    {
        public SubCarrSpacing11ac40MDepInfo(IDataDictionary data)
            : base((IFrequencyParameter)DDUtil.NullCheck(data, "SubCarrierSpacingAC40"))
        {
        }
    }
    public class SubCarrSpacing11ac80MDepInfo : DataObjDepInfo
    {
        public SubCarrSpacing11ac80MDepInfo(IDataDictionary data)
            : base((IFrequencyParameter)DDUtil.NullCheck(data, "SubCarrierSpacingAC80"))
        {
        }
    }
    public class SubCarrSpacing11ac160MDepInfo : DataObjDepInfo
    {
        public SubCarrSpacing11ac160MDepInfo(IDataDictionary data)
            : base((IFrequencyParameter)DDUtil.NullCheck(data, "SubCarrierSpacingAC160"))
        {
        }
    }
    public class SubCarrSpacing11acTwo80MDepInfo : DataObjDepInfo
    {
        public SubCarrSpacing11acTwo80MDepInfo(IDataDictionary data)
            : base((IFrequencyParameter)DDUtil.NullCheck(data, "SubCarrierSpacingACT80"))
        {
        }
    }
    public class SubCarrSpacing11ax20MDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// This array is static and shared by every instance. It names the 20 MHz HE
        /// sub-carrier-spacing dep-info, which is handed to the base constructor together with the
        /// dictionary.
        /// </summary>
        private static readonly System.Type[] m_superiors = { typeof(HESubCarrSpacing11ax20MDepInfo) };
        private IFrequencyParameter m_heSubCarrierSpacing;
        private IFrequencyParameter m_subCarrierSpacing;

        public SubCarrSpacing11ax20MDepInfo(IDataDictionary data)
            : base((IFrequencyParameter)DDUtil.NullCheck(data, "SubCarrierSpacingAX20"), data, m_superiors)
        {
            // This is the same entry the base received, fetched again with SafeGet so that Adjust
            // can write to it.
            m_subCarrierSpacing = data.SafeGet<IFrequencyParameter>("SubCarrierSpacingAX20");
            m_heSubCarrierSpacing = data.SafeGet<IFrequencyParameter>("HESubCarrierSpacingAX20");
        }

        /// <summary>
        /// Does not call base.Adjust, so the assignment below is its only effect. For example, an
        /// HE spacing of 78125 Hz gives a spacing of 312500 Hz.
        /// </summary>
        public override void Adjust()
        {
            // Scale the resulting SCS by 4, matching the HE SCS
            ((IParameter<double>)m_subCarrierSpacing).Value = ((IParameter<double>)m_heSubCarrierSpacing).Value * 4.0; // SCS/HE SCS = 4
        }
    }
    public class SubCarrSpacing11ax40MDepInfo : DataObjDepInfo
    {
        private static readonly System.Type[] m_superiors = { typeof(HESubCarrSpacing11ax40MDepInfo) };
        private IFrequencyParameter m_heSubCarrierSpacing;
        private IFrequencyParameter m_subCarrierSpacing;

        public SubCarrSpacing11ax40MDepInfo(IDataDictionary data)
            : base((IFrequencyParameter)DDUtil.NullCheck(data, "SubCarrierSpacingAX40"), data, m_superiors)
        {
            // The 40 MHz pair uses the AX40 suffix for both keys, mirroring the 20 MHz class.
            m_subCarrierSpacing = data.SafeGet<IFrequencyParameter>("SubCarrierSpacingAX40");
            m_heSubCarrierSpacing = data.SafeGet<IFrequencyParameter>("HESubCarrierSpacingAX40");
        }

        /// <summary>
        /// Casting to IParameter&lt;double&gt; exposes Value for both the read and the write. The
        /// result is a plain multiple of the HE spacing, and this code applies no rounding or range
        /// check.
        /// </summary>
        public override void Adjust()
        {
            // Scale the resulting SCS by 4, matching the HE SCS
            ((IParameter<double>)m_subCarrierSpacing).Value = ((IParameter<double>)m_heSubCarrierSpacing).Value * 4.0; // SCS/HE SCS = 4
        }
    }
}
