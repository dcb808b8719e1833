/*
 * Each class links one measurement parameter in the data dictionary to the WLAN radio standard
 * held under "WLANRadioStd" and recomputes it in Adjust. Most check the standard first and then
 * either copy a value from a per-standard parameter, whose key is a base name followed by the
 * standard's SCPI name, or pick a fixed limit from the standard and the center frequency. Results
 * go to the parameter passed to the base constructor, or to fields fetched from the same
 * dictionary. Some classes change the Enabled state and error text instead of a value. Where an
 * override calls base.Adjust or base.FirstChange, it does so before its own logic.
 */
using System;



using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Utils;
using BriroDor.Types;
using Hashtable = System.Collections.Hashtable;
using System.Collections;
using Keysight.SA.Graph;

namespace BriroDor.Measurements.WlanEvm
{
    /// <summary>
    /// Derives the guard interval and how it is chosen (manual, decoded or auto) from the selection
    /// and "other" value stored for the current radio standard.
    /// </summary>
    public class GuardIntervalDepInfo : global::Common.DR.DataObjDepInfo
    {
        /// <summary>
        /// m_superiors is a static readonly field, so its initializer has already run before the
        /// first instance is built and the list passed to the base constructor is never null.
        /// </summary>
        public GuardIntervalDepInfo(IDataDictionary data) : base(data.SafeGet<IDoubleParameter>(NameStrings.GuardIntervalDouble), data, m_superiors)
        {

        }

        public override void Adjust()
        {
            // For the OTHER standard nothing is written, so the guard interval and its selection
            // keep whatever values they already hold.
            var radioStd = _data.SafeGet<IEnumParameter>("WLANRadioStd");
            if ((WLANRadioStandard)radioStd.Value == WLANRadioStandard.OTHER)
            {
                return;
            }

            var guardInterval = (IDoubleParameter)_data.SafeGet<IDoubleParameter>(NameStrings.GuardIntervalDouble);
            var guardIntervalSel = (IEnumParameter)_data.SafeGet<IEnumParameter>(NameStrings.GuardIntervalSel);
            // Both per-standard keys are built from the same SCPI name, for example
            // "GuardInterval" plus that name and "OtherGuardInterval" plus that name. The second
            // key is read even when the chosen case does not use it.
            var radioStdScpiName = EnumUtils.GetScpiName(((WLANRadioStandard)radioStd.Value));
            var selectionParam = (IEnumParameter)_data.SafeGet<IEnumParameter>("GuardInterval" + radioStdScpiName);
            var decGuardInterval = (WLANGuardInterval)selectionParam.Value;
            var otherGuardIntvl = (double)_data.SafeGet<IDoubleParameter>("OtherGuardInterval" + radioStdScpiName).Value;

            // Preset to 0.25 so that a selection value the switch does not list still leaves a
            // defined interval; in that case guardIntervalSel is not touched.
            guardInterval.Value = 0.25;
            // Fixed selections map to fractions: SYM4_0 gives 0.25, SYM2_0 gives 0.125 and SYM0_8
            // gives 0.0625, all marked manual. OTHER keeps 0.25 but sets Decode. SPECIFY and AUTO
            // both copy the per-standard "other" value; they differ only in marking it Man or
            // Auto.
            switch (decGuardInterval)
            {
                case WLANGuardInterval.SYM4_0:
                    guardInterval.Value = 0.25; guardIntervalSel.Value = BurstInfoSel.Man; break;
                case WLANGuardInterval.SYM2_0:
                    guardInterval.Value = 0.125; guardIntervalSel.Value = BurstInfoSel.Man; break;
                case WLANGuardInterval.SYM0_8:
                    guardInterval.Value = 0.0625; guardIntervalSel.Value = BurstInfoSel.Man; break;
                case WLANGuardInterval.OTHER:
                    guardInterval.Value = 0.25; guardIntervalSel.Value = BurstInfoSel.Decode; break;
                case WLANGuardInterval.SPECIFY:
                    guardInterval.Value = otherGuardIntvl; guardIntervalSel.Value = BurstInfoSel.Man; break;
                case WLANGuardInterval.AUTO:
                    guardInterval.Value = otherGuardIntvl; guardIntervalSel.Value = BurstInfoSel.Auto; break;
            }
        }
        /// <summary>
        /// Lists the radio-standard setup and one selection class and one "other" value class per
        /// standard, matching the two per-standard keys read in Adjust.
        /// </summary>
        private static readonly Type[] m_superiors = new Type[]{
        typeof(WlanModeSetupRadioStdDepInfo),
        typeof(GuardIntvl11agDepInfo),
        typeof(GuardIntvlDsssOfdmDepInfo),
        typeof(GuardIntvl11n20MDepInfo),
        typeof(GuardIntvl11n40MDepInfo),
        typeof(GuardIntvl11ac20MDepInfo),
        typeof(GuardIntvl11ac40MDepInfo),
        typeof(GuardIntvl11ac80MDepInfo),
        typeof(GuardIntvl11ac160MDepInfo),
        typeof(GuardIntvl11acTwo80MDepInfo),
        typeof(GuardIntvl11ax20MDepInfo),
        typeof(GuardIntvl11ax40MDepInfo),
        typeof(GuardIntvl11ax80MDepInfo),
        typeof(GuardIntvl11ax160MDepInfo),
        typeof(GuardIntvl11axTwo80MDepInfo),
        typeof(GuardIntvl11ah1MDepInfo),
        typeof(GuardIntvl11ah2MDepInfo),
        typeof(GuardIntvl11ah4MDepInfo),
        typeof(GuardIntvl11ah8MDepInfo),
        typeof(GuardIntvl11ah16MDepInfo),
        typeof(GuardIntvl11p10MDepInfo),
        typeof(GuardIntvl11p5MDepInfo),
        typeof(GuardIntvl11af6MDepInfo),
        typeof(GuardIntvl11af7MDepInfo),
        typeof(GuardIntvl11af8MDepInfo),
        typeof(OtherGuardIntvl11agDepInfo),
        typeof(OtherGuardIntvlDsssOfdmDepInfo),
        typeof(OtherGuardIntvl11n20MDepInfo),
        typeof(OtherGuardIntvl11n40MDepInfo),
        typeof(OtherGuardIntvl11ac20MDepInfo),
        typeof(OtherGuardIntvl11ac40MDepInfo),
        typeof(OtherGuardIntvl11ac80MDepInfo),
        typeof(OtherGuardIntvl11ac160MDepInfo),
        typeof(OtherGuardIntvl11acTwo80MDepInfo),
        typeof(OtherGuardIntvl11ax20MDepInfo),
        typeof(OtherGuardIntvl11ax40MDepInfo),
        typeof(OtherGuardIntvl11ax80MDepInfo),
        typeof(OtherGuardIntvl11ax160MDepInfo),
        typeof(OtherGuardIntvl11axTwo80MDepInfo),
        typeof(OtherGuardIntvl11ah1MDepInfo),
        typeof(OtherGuardIntvl11ah2MDepInfo),
        typeof(OtherGuardIntvl11ah4MDepInfo),
        typeof(OtherGuardIntvl11ah8MDepInfo),
        typeof(OtherGuardIntvl11ah16MDepInfo),
        typeof(OtherGuardIntvl11p10MDepInfo),
        typeof(OtherGuardIntvl11p5MDepInfo),
        typeof(OtherGuardIntvl11af6MDepInfo),
        typeof(OtherGuardIntvl11af7MDepInfo),
        typeof(OtherGuardIntvl11af8MDepInfo),

        };
    }

    /// <summary>
    /// Mirrors the per-standard subcarrier spacing into the shared SubCarrierSpacing parameter.
    /// </summary>
    public class SubCarrSpacingDepInfo : global::Common.DR.DataObjDepInfo
    {
        public SubCarrSpacingDepInfo(IDataDictionary data) : base(data.SafeGet<IFrequencyParameter>(NameStrings.SubCarrierSpacing), data, m_superiors)
        {
        }

        public override void Adjust()
        {
            // base.Adjust runs even for the OTHER standard, before the early return.
            base.Adjust();

            var radioStd = _data.SafeGet<IEnumParameter>("WLANRadioStd");
            if ((WLANRadioStandard)radioStd.Value == WLANRadioStandard.OTHER)
            {
                return;
            }

            var radioStdScpiName = EnumUtils.GetScpiName(((WLANRadioStandard)radioStd.Value));
            // For example, the key is "SubCarrierSpacing" followed by the current standard's SCPI
            // name, and that frequency is copied unchanged into the shared parameter.
            _externalObj.Value = ((IFrequencyParameter)_data.SafeGet<IFrequencyParameter>("SubCarrierSpacing" + radioStdScpiName)).Value;
        }

        private static readonly Type[] m_superiors = new Type[]{
        typeof(WlanModeSetupRadioStdDepInfo),
        typeof(SubCarrSpacing11agDepInfo),
        typeof(SubCarrSpacingDsssOfdmDepInfo),
        typeof(SubCarrSpacing11n20MDepInfo),
        typeof(SubCarrSpacing11n40MDepInfo),
        typeof(SubCarrSpacing11ac20MDepInfo),
        typeof(SubCarrSpacing11ac40MDepInfo),
        typeof(SubCarrSpacing11ac80MDepInfo),
        typeof(SubCarrSpacing11ac160MDepInfo),
        typeof(SubCarrSpacing11acTwo80MDepInfo),
        typeof(SubCarrSpacing11ax20MDepInfo),
        typeof(SubCarrSpacing11ax40MDepInfo),
        typeof(SubCarrSpacing11ax80MDepInfo),
        typeof(SubCarrSpacing11ax160MDepInfo),
        typeof(SubCarrSpacing11axTwo80MDepInfo),
        typeof(SubCarrSpacing11ah1MDepInfo),
        typeof(SubCarrSpacing11ah2MDepInfo),
        typeof(SubCarrSpacing11ah4MDepInfo),
        typeof(SubCarrSpacing11ah8MDepInfo),
        typeof(SubCarrSpacing11ah16MDepInfo),
        typeof(SubCarrSpacing11p10MDepInfo),
        typeof(SubCarrSpacing11p5MDepInfo),
        typeof(SubCarrSpacing11af6MDepInfo),
        typeof(SubCarrSpacing11af7MDepInfo),
        typeof(SubCarrSpacing11af8MDepInfo)
        };
    }

    /// <summary>
    /// Like SubCarrSpacingDepInfo, but for the HE subcarrier spacing, and only for 802.11ax
    /// standards.
    /// </summary>
    public class HESubCarrSpacingDepInfo : global::Common.DR.DataObjDepInfo
    {
        public HESubCarrSpacingDepInfo(IDataDictionary data) : base(data.SafeGet<IFrequencyParameter>(NameStrings.HESubCarrierSpacing), data, m_superiors)
        {
        }

        public override void Adjust()
        {
            // There is no OTHER check here. Any standard for which Is11ax returns false leaves the
            // value as base.Adjust left it.
            base.Adjust();

            var radioStd = _data.SafeGet<IEnumParameter>("WLANRadioStd");
            // Computed for every standard but used only inside the 11ax branch.
            var radioStdScpiName = EnumUtils.GetScpiName(((WLANRadioStandard)radioStd.Value));

            if (Utilities.Is11ax(radioStd))
            {
                _externalObj.Value = ((IFrequencyParameter)_data.SafeGet<IFrequencyParameter>("HESubCarrierSpacing" + radioStdScpiName)).Value;
            }
        }

        /// <summary>
        /// Only the five 11ax bandwidth variants are listed, which matches the Is11ax guard in
        /// Adjust.
        /// </summary>
        private static readonly Type[] m_superiors = new Type[]{
            typeof(WlanModeSetupRadioStdDepInfo),
            typeof(HESubCarrSpacing11ax20MDepInfo),
            typeof(HESubCarrSpacing11ax40MDepInfo),
            typeof(HESubCarrSpacing11ax80MDepInfo),
            typeof(HESubCarrSpacing11ax160MDepInfo),
            typeof(HESubCarrSpacing11axTwo80MDepInfo)
        };
    }

    /// <summary>
    /// Sets the frequency error limit from the radio standard and, for the AH variants, from the
    /// center frequency.
    /// </summary>
    public class LimitFreqErrorDepInfo : global::Common.DR.DataObjDepInfo
    {
        private IEnumParameter m_radioStd;
        private IFrequencyParameter m_cf;
        /// <summary>
        /// The radio standard and "Center Frequency" (the key includes a space) are fetched once
        /// here and read on every Adjust.
        /// </summary>
        public LimitFreqErrorDepInfo(IDataDictionary data) : base(data.SafeGet<IDoubleParameter>(NameStrings.LimitFreqError), data, m_superiors)
        {
            m_radioStd = data.SafeGet<IEnumParameter>("WLANRadioStd");
            m_cf = data.SafeGet<IFrequencyParameter>("Center Frequency");
        }

        /// <summary>
        /// Checks run in order and the first match wins. OTHER gives 25. AH or P_AH gives 25 below
        /// 5e9 Hz and 20 at or above it. Any standard Is11af accepts gives 25. All others give 20.
        /// For example, AH at 2.4e9 gives 25, and AH at 5.8e9 gives 20.
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();

            if ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.OTHER)
            {
                _externalObj.Value = 25d;
                return;
            }

            if ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.AH || (WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.P_AH)
            {
                if (m_cf.Value < 5e9)
                {
                    _externalObj.Value = 25d;
                    return;
                }
                else
                {
                    _externalObj.Value = 20d;
                    return;
                }
            }

            if (Utilities.Is11af(m_radioStd))
            {
                _externalObj.Value = 25d;
                return;
            }

            _externalObj.Value = 20d;
        }
        /// <summary>
        /// CenterFreqDepInfo is listed because the AH branch depends on the center frequency.
        /// </summary>
        private static readonly Type[] m_superiors = new Type[]{
        typeof(WlanModeSetupRadioStdDepInfo),
        typeof(CenterFreqDepInfo),
        };
    }

    /// <summary>
    /// Uses the same limit rules and thresholds as LimitFreqErrorDepInfo, applied to the clock
    /// error limit, and also renames the parameter for display.
    /// </summary>
    public class LimitClockErrorDepInfo : global::Common.DR.DataObjDepInfo
    {
        private IEnumParameter m_radioStd;
        private IFrequencyParameter m_cf;
        public LimitClockErrorDepInfo(IDataDictionary data) : base(data.SafeGet<IDoubleParameter>(NameStrings.LimitClockError), data, m_superiors)
        {
            m_radioStd = data.SafeGet<IEnumParameter>("WLANRadioStd");
            m_cf = data.SafeGet<IFrequencyParameter>("Center Frequency");
        }

        public override void Adjust()
        {
            base.Adjust();

            // OTHER sets the label to "Chip Clock Error". Every other standard sets "Symbol Clock
            // Error" before the limit is chosen, so the label is updated even when a later branch
            // returns.
            if ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.OTHER)
            {
                _externalObj.Value = 25d;
                _externalObj.DisplayName = "Chip Clock Error";
                return;
            }
            else _externalObj.DisplayName = "Symbol Clock Error";

            if ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.AH || (WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.P_AH)
            {
                if (m_cf.Value < 5e9)
                {
                    _externalObj.Value = 25d;
                    return;
                }
                else
                {
                    _externalObj.Value = 20d;
                    return;
                }
            }

            if (Utilities.Is11af(m_radioStd))
            {
                _externalObj.Value = 25d;
                return;
            }

            _externalObj.Value = 20d;
        }
        private static readonly Type[] m_superiors = new Type[]{
        typeof(WlanModeSetupRadioStdDepInfo),
        typeof(CenterFreqDepInfo),
        };
    }

    /// <summary>
    /// Resets the IQ polar list for the OTHER standard.
    /// </summary>
    public class IqPolarVDepInfo : global::Common.DR.DataObjDepInfo
    {
        private IEnumParameter _radioStd;
        private SAListParameter<float> _iqPolarV;
        /// <summary>
        /// _iqPolarV is fetched with the same key that is passed to the base constructor.
        /// </summary>
        public IqPolarVDepInfo(IDataDictionary data) : base(data.SafeGet<SAListParameter<float>>(NameStrings.IQPolarV), data, m_superiors)
        {
            _radioStd = data.SafeGet<IEnumParameter>("WLANRadioStd");
            _iqPolarV = data.SafeGet<SAListParameter<float>>(NameStrings.IQPolarV);
        }

        public override void Adjust()
        {
            // The reset runs only when Adjust is triggered by the radio-standard setup, or when
            // there is no instigator and the resolve type is not ListValueModified. A direct list
            // edit with no instigator is therefore left as it is.
            if (Instigator is WlanModeSetupRadioStdDepInfo || (Instigator == null && ResolveType != DependencyResolveType.ListValueModified))
            {
                if ((WLANRadioStandard)_radioStd.Value == WLANRadioStandard.OTHER)
                {
                    // Replaces the list with a new two-element list whose entries are both -999f.
                    // For any standard other than OTHER, the list is not changed.
                    _iqPolarV.Value = new SAListValue<float>(new float[2] { -999f, -999f });
                }
            }
        }

        private static readonly Type[] m_superiors = new Type[]{
        typeof(WlanModeSetupRadioStdDepInfo),
        };
    }

    /// <summary>
    /// Sets the IQ offset limit from a fixed table keyed by radio standard.
    /// </summary>
    public class LimitIqOffsetDepInfo : global::Common.DR.DataObjDepInfo
    {
        private IEnumParameter _radioStd;
        private IDoubleParameter _limitIqOffset;
        public LimitIqOffsetDepInfo(IDataDictionary data) : base(data.SafeGet<IDoubleParameter>(NameStrings.LimitIQOffset), data, m_superiors)
        {
            _radioStd = data.SafeGet<IEnumParameter>("WLANRadioStd");
            _limitIqOffset = _data.SafeGet<IDoubleParameter>(NameStrings.LimitIQOffset);
        }

        public override void Adjust()
        {
            // Same trigger rule as IqPolarVDepInfo: the radio-standard setup, or no instigator
            // outside a list edit.
            if (Instigator is WlanModeSetupRadioStdDepInfo || (Instigator == null && ResolveType != DependencyResolveType.ListValueModified))
            {
                // DirtyMarker is set only when the radio-standard setup triggered the run, not on
                // runs with no instigator.
                if (Instigator is WlanModeSetupRadioStdDepInfo)
                {
                    var dirtyMarker = _data.SafeGet<IBooleanParameter>("DirtyMarker");
                    dirtyMarker.Value = true;
                }

                // The chain runs top to bottom and the first match wins. The Is11af and Is11ax
                // branches apply only to standards not named in an earlier test. For example, N or
                // J gives -18, AY or BA gives -27, and a standard matching none of the tests gives
                // -15.
                if ((WLANRadioStandard)_radioStd.Value == WLANRadioStandard.P_AH)
                {
                    _limitIqOffset.Value = -20;
                }
                else if ((WLANRadioStandard)_radioStd.Value == WLANRadioStandard.AG)
                {
                    _limitIqOffset.Value = -15;
                }
                else if ((WLANRadioStandard)_radioStd.Value == WLANRadioStandard.N || (WLANRadioStandard)_radioStd.Value == WLANRadioStandard.J)
                {
                    _limitIqOffset.Value = -18;
                }
                else if ((WLANRadioStandard)_radioStd.Value == WLANRadioStandard.AC || (WLANRadioStandard)_radioStd.Value == WLANRadioStandard.P80211J)
                {
                    _limitIqOffset.Value = -21;
                }
                else if ((WLANRadioStandard)_radioStd.Value == WLANRadioStandard.AF || (WLANRadioStandard)_radioStd.Value == WLANRadioStandard.P80211AH || (WLANRadioStandard)_radioStd.Value == WLANRadioStandard.P80211AF)
                {
                    _limitIqOffset.Value = -24;
                }
                else if ((WLANRadioStandard)_radioStd.Value == WLANRadioStandard.AY || (WLANRadioStandard)_radioStd.Value == WLANRadioStandard.BA)
                {
                    _limitIqOffset.Value = -27;
                }
                else if (Utilities.Is11af(_radioStd))
                {
                    _limitIqOffset.Value = -21;
                }
                else if (Utilities.Is11ax(_radioStd))
                {
                    _limitIqOffset.Value = -32;
                }
                else
                {
                    _limitIqOffset.Value = -15;
                }
            }
        }

        private static readonly Type[] m_superiors = new Type[]{
        typeof(WlanModeSetupRadioStdDepInfo),
        };
    }

    /// <summary>
    /// Has no superiors list and no Adjust override; it only binds the TrkPhase boolean through the
    /// base constructor overload that takes no list.
    /// </summary>
    public class TrkPhaseDepInfo : global::Common.DR.DataObjDepInfo
    {
        public TrkPhaseDepInfo(IDataDictionary data) : base(data.SafeGet<IBooleanParameter>(NameStrings.TrkPhase), data)
        {

        }
    }

    /// <summary>
    /// Like TrkPhaseDepInfo, it only binds the FromHtSig boolean.
    /// </summary>
    public class FromHtSigDepInfo : global::Common.DR.DataObjDepInfo
    {
        public FromHtSigDepInfo(IDataDictionary data) : base(data.SafeGet<IBooleanParameter>(NameStrings.FromHtSig), data)
        {
        }
    }

    /// <summary>
    /// One class serves any boolean compensation parameter. The constructor takes the parameter's
    /// name, passes it to the base constructor and uses it in the disabled message.
    /// </summary>
    public class IQCompensationDepInfo : global::Common.DR.DataObjDepInfo
    {
        private IBooleanParameter m_iqCompensation;
        private IEnumParameter m_radioStd;
        private string _parameterName;

        public IQCompensationDepInfo(string compensationName, IDataDictionary data) : base(data.SafeGet<IBooleanParameter>(compensationName), data, m_superiors, compensationName)
        {
            // The cast relies on _externalObj holding an IBooleanParameter, since the base
            // constructor was given data.SafeGet<IBooleanParameter>(compensationName).
            m_iqCompensation = (IBooleanParameter)_externalObj;
            m_radioStd = data.SafeGet<IEnumParameter>("WLANRadioStd");
            this._parameterName = compensationName;
        }

        public override void Adjust()
        {
            base.Adjust();
            // Disabled for OTHER and for standards Is11ag_OFDM accepts. The message is the
            // parameter name followed by the fixed text. Re-enabling does not clear
            // DisabledErrorMessage.
            if ((WLANRadioStandard)(m_radioStd.Value) == WLANRadioStandard.OTHER || Utilities.Is11ag_OFDM(m_radioStd))
            {
                m_iqCompensation.Enabled = false;
                m_iqCompensation.DisabledErrorMessage = this._parameterName + " is not available for current Radio Setting";
            }
            else
            {
                m_iqCompensation.Enabled = true;
            }
        }

        /// <summary>
        /// PresetDepInfo is listed alongside the radio-standard setup.
        /// </summary>
        private static readonly Type[] m_superiors = new Type[] {
        typeof(WlanModeSetupRadioStdDepInfo),
        typeof(PresetDepInfo),
        };
    }

    /// <summary>
    /// Enables the sync training sequence only for standards Is11ag_OFDM accepts, the opposite of
    /// the rule in IQCompensationDepInfo.
    /// </summary>
    public class SyncTrainingSeqDepInfo : global::Common.DR.DataObjDepInfo
    {
        private IEnumParameter m_syncTrainingSequence;
        private IEnumParameter m_radioStd;

        public SyncTrainingSeqDepInfo(IDataDictionary data) : base(data.SafeGet<IEnumParameter>(NameStrings.SyncTrainingSeq), data, m_superiors)
        {
            m_syncTrainingSequence = data.SafeGet<IEnumParameter>(NameStrings.SyncTrainingSeq);
            m_radioStd = data.SafeGet<IEnumParameter>("WLANRadioStd");
        }

        /// <summary>
        /// When this parameter is first changed and the standard is B, the sequence is forced to
        /// LONG after base.FirstChange runs.
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();
            if ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.B) m_syncTrainingSequence.Value = SyncTraininType.LONG;
        }

        public override void Adjust()
        {
            base.Adjust();
            // The B check inside this branch runs only if Is11ag_OFDM accepts B. It forces LONG on
            // every Adjust, not only on the first change.
            if (Utilities.Is11ag_OFDM(m_radioStd))
            {
                m_syncTrainingSequence.Enabled = true;
                if ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.B) m_syncTrainingSequence.Value = SyncTraininType.LONG;
            }
            else
            {
                // When disabled, the current sequence value is kept and only the message is set.
                m_syncTrainingSequence.Enabled = false;
                m_syncTrainingSequence.DisabledErrorMessage = "Sync Training Sequence is not available for current Radio Setting";
            }
        }

        private static readonly Type[] m_superiors = new Type[] {
        typeof(WlanModeSetupRadioStdDepInfo),
        typeof(PresetDepInfo),
        };
    }
}
