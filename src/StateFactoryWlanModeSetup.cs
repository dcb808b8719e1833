/*
 * Holds, as private fields of a partial class derived from StateFactoryBase, the handles to the
 * WLAN mode setup parameters. These are the radio standard and its auto flag, then a modulation
 * format, guard interval, other guard interval and subcarrier spacing parameter for each standard
 * and channel width. After those come the Ax HE subcarrier spacings, center frequencies, the SIGB
 * symbol count, the Ru configuration lists and the HeLtf sizes. Only one field has an initializer,
 * and it is null, so every handle is null until something assigns it. The groups share one suffix
 * per standard and width, for example 11Ac80M appears once in each.
 */
using Keysight.SA.Data;
using BriroDor.Application;

namespace BriroDor.Measurements
{
    public partial class StateFactoryWlanModeSetup : StateFactoryBase
    {
        #region « Framework state definitions »

        /// <summary>
        /// Modulation format parameter
        /// </summary>
        private IEnumParameter m_radioStd;
        private IBooleanParameter m_radioStdAuto;
        /// <summary>
        /// Modulation format enums, one per standard and width, 25 fields in all; this is the only
        /// group with an 11Bg entry.
        /// </summary>
        private IEnumParameter m_modFormat11Ag;
        private IEnumParameter m_modFormatDsssOfdm;
        private IEnumParameter m_modFormat11Bg;
        private IEnumParameter m_modFormat11N20M;
        private IEnumParameter m_modFormat11N40M;
        private IEnumParameter m_modFormat11Ac20M;
        private IEnumParameter m_modFormat11Ac40M;
        private IEnumParameter m_modFormat11Ac80M;
        private IEnumParameter m_modFormat11AcTwo80M;
        private IEnumParameter m_modFormat11Ac160M;

        /// <summary>
        /// Second block of the same pattern, for the Ah widths 1M to 16M and the Jp10M, P5M and
        /// Af6M to Af8M suffixes.
        /// </summary>
        private IEnumParameter m_modFormat11Ah1M;
        private IEnumParameter m_modFormat11Ah2M;
        private IEnumParameter m_modFormat11Ah4M;
        private IEnumParameter m_modFormat11Ah8M;
        private IEnumParameter m_modFormat11Ah16M;
        private IEnumParameter m_modFormat11Jp10M;
        private IEnumParameter m_modFormat11P5M;
        private IEnumParameter m_modFormat11Af6M;
        private IEnumParameter m_modFormat11Af7M;
        private IEnumParameter m_modFormat11Af8M;

        /// <summary>
        /// Ax entries use the same five widths as the Ac block, with Two80M kept as its own entry
        /// beside 160M.
        /// </summary>
        private IEnumParameter m_modFormat11Ax20M;
        private IEnumParameter m_modFormat11Ax40M;
        private IEnumParameter m_modFormat11Ax80M;
        private IEnumParameter m_modFormat11AxTwo80M;
        private IEnumParameter m_modFormat11Ax160M;


        /// <summary>
        /// Guard interval enums mirror the modulation format block without 11Bg, giving 24 fields;
        /// the DSSS-OFDM entry is spelled Dsssofdm here but DsssOfdm in the other groups, so a
        /// search by name has to allow both spellings.
        /// </summary>
        private IEnumParameter m_guardIntvl11Ag;
        private IEnumParameter m_guardIntvlDsssofdm;
        private IEnumParameter m_guardIntvl11N20M;
        private IEnumParameter m_guardIntvl11N40M;
        private IEnumParameter m_guardIntvl11Ac20M;
        private IEnumParameter m_guardIntvl11Ac40M;
        private IEnumParameter m_guardIntvl11Ac80M;
        private IEnumParameter m_guardIntvl11AcTwo80M;
        private IEnumParameter m_guardIntvl11Ac160M;

        private IEnumParameter m_guardIntvl11Ah1M;
        private IEnumParameter m_guardIntvl11Ah2M;
        private IEnumParameter m_guardIntvl11Ah4M;
        private IEnumParameter m_guardIntvl11Ah8M;
        private IEnumParameter m_guardIntvl11Ah16M;
        private IEnumParameter m_guardIntvl11Jp10M;
        private IEnumParameter m_guardIntvl11P5M;
        private IEnumParameter m_guardIntvl11Af6M;
        private IEnumParameter m_guardIntvl11Af7M;
        private IEnumParameter m_guardIntvl11Af8M;


        private IEnumParameter m_guardIntvl11Ax20M;
        private IEnumParameter m_guardIntvl11Ax40M;
        private IEnumParameter m_guardIntvl11Ax80M;
        private IEnumParameter m_guardIntvl11AxTwo80M;
        private IEnumParameter m_guardIntvl11Ax160M;

        /// <summary>
        /// Double-valued guard intervals with the same 24 suffixes as the enum block above, one per
        /// standard and width.
        /// </summary>
        private IDoubleParameter m_otherGuardIntvl11Ag;
        private IDoubleParameter m_otherGuardIntvlDsssOfdm;
        private IDoubleParameter m_otherGuardIntvl11N20M;
        private IDoubleParameter m_otherGuardIntvl11N40M;
        private IDoubleParameter m_otherGuardIntvl11Ac20M;
        private IDoubleParameter m_otherGuardIntvl11Ac40M;
        private IDoubleParameter m_otherGuardIntvl11Ac80M;
        private IDoubleParameter m_otherGuardIntvl11AcTwo80M;
        private IDoubleParameter m_otherGuardIntvl11Ac160M;

        private IDoubleParameter m_otherGuardIntvl11Ah1M;
        private IDoubleParameter m_otherGuardIntvl11Ah2M;
        private IDoubleParameter m_otherGuardIntvl11Ah4M;
        private IDoubleParameter m_otherGuardIntvl11Ah8M;
        private IDoubleParameter m_otherGuardIntvl11Ah16M;
        private IDoubleParameter m_otherGuardIntvl11Jp10M;
        private IDoubleParameter m_otherGuardIntvl11P5M;
        private IDoubleParameter m_otherGuardIntvl11Af6M;
        private IDoubleParameter m_otherGuardIntvl11Af7M;
        private IDoubleParameter m_otherGuardIntvl11Af8M;


        private IDoubleParameter m_otherGuardIntvl11Ax20M;
        private IDoubleParameter m_otherGuardIntvl11Ax40M;
        private IDoubleParameter m_otherGuardIntvl11Ax80M;
        private IDoubleParameter m_otherGuardIntvl11AxTwo80M;
        private IDoubleParameter m_otherGuardIntvl11Ax160M;

        /// <summary>
        /// Subcarrier spacings are frequency parameters, again 24 of them, matching the guard
        /// interval suffixes one for one.
        /// </summary>
        private IFrequencyParameter m_subCarrSpacing11Ag;
        private IFrequencyParameter m_subCarrSpacingDsssOfdm;
        private IFrequencyParameter m_subCarrSpacing11N20M;
        private IFrequencyParameter m_subCarrSpacing11N40M;
        private IFrequencyParameter m_subCarrSpacing11Ac20M;
        private IFrequencyParameter m_subCarrSpacing11Ac40M;
        private IFrequencyParameter m_subCarrSpacing11Ac80M;
        private IFrequencyParameter m_subCarrSpacing11AcTwo80M;
        private IFrequencyParameter m_subCarrSpacing11Ac160M;

        private IFrequencyParameter m_subCarrSpacing11Ah1M;
        private IFrequencyParameter m_subCarrSpacing11Ah2M;
        private IFrequencyParameter m_subCarrSpacing11Ah4M;
        private IFrequencyParameter m_subCarrSpacing11Ah8M;
        private IFrequencyParameter m_subCarrSpacing11Ah16M;
        private IFrequencyParameter m_subCarrSpacing11Jp10M;
        private IFrequencyParameter m_subCarrSpacing11P5M;
        private IFrequencyParameter m_subCarrSpacing11Af6M;
        private IFrequencyParameter m_subCarrSpacing11Af7M;
        private IFrequencyParameter m_subCarrSpacing11Af8M;


        private IFrequencyParameter m_subCarrSpacing11Ax20M;
        private IFrequencyParameter m_subCarrSpacing11Ax40M;
        private IFrequencyParameter m_subCarrSpacing11Ax80M;
        private IFrequencyParameter m_subCarrSpacing11AxTwo80M;
        private IFrequencyParameter m_subCarrSpacing11Ax160M;

        /// <summary>
        /// HE subcarrier spacings exist only for the five Ax widths and use the concrete
        /// FrequencyParameter type, not the IFrequencyParameter interface used by the
        /// m_subCarrSpacing11Ax fields.
        /// </summary>
        private FrequencyParameter m_HEsubCarrSpacing11Ax20M;
        private FrequencyParameter m_HEsubCarrSpacing11Ax40M;
        private FrequencyParameter m_HEsubCarrSpacing11Ax80M;
        private FrequencyParameter m_HEsubCarrSpacing11AxTwo80M;
        private FrequencyParameter m_HEsubCarrSpacing11Ax160M;

        //OFDMA center frequency for 11ax
        private IFrequencyParameter m_centerFreqSegment1;
        /// <summary>
        /// Second segment, paired with m_centerFreqSegment1 above; both are frequency parameters.
        /// </summary>
        private IFrequencyParameter m_centerFreqSegment2;

        //802.11af center frequency
        private IFrequencyParameter m_wlan11af_centerFrequency;
        /// <summary>
        /// The center frequency is split into an 11af handle and a non-11af handle, so each kind of
        /// standard has its own field.
        /// </summary>
        private IFrequencyParameter m_wlanNon11af_centerFrequency;

        private IIntParameter m_SIGBSymbols;


        /// <summary>
        /// Two flags declared as the concrete BooleanParameter, unlike the IBooleanParameter fields
        /// such as m_ImportFileValid.
        /// </summary>
        private BooleanParameter m_IsPartialConfigRu;
        private BooleanParameter m_IsLastTimeUpdatingRuInfo;
        /// <summary>
        /// Ru size, Ru state and m_RuMcsList are untyped IListParameter lists.
        /// </summary>
        private IListParameter m_RuSizeList;
        private IListParameter m_RuStateList;
        /// <summary>
        /// Per-Ru and per-user counts and formats are SAListParameter&lt;int&gt;, so their elements
        /// are ints.
        /// </summary>
        private SAListParameter<int> m_NumOfUsersPerRuV;
        private SAListParameter<int> m_NumOfTxChainsPerRuV;
        private SAListParameter<int> m_NumOfStsPerUserV;
        private SAListParameter<int> m_ModulationFormatPerUserV;
        private IListParameter m_RuMcsList;
        private IBooleanParameter m_ImportFileValid;

        /// <summary>
        /// One HeLtf size enum with no width suffix, followed by one for each Ax width.
        /// </summary>
        private IEnumParameter m_HeLtfSize;

        private IEnumParameter m_HeLtfSize11ax20M;
        private IEnumParameter m_HeLtfSize11ax40M;
        private IEnumParameter m_HeLtfSize11ax80M;
        private IEnumParameter m_HeLtfSize11ax160M;
        private IEnumParameter m_HeLtfSize11axTwo80M;

        /// <summary>
        /// This explicit null is the same as the default value of a reference field, so it leaves
        /// the field in the same state as the other handles.
        /// </summary>
        private IBooleanParameter m_RadioStdAutoDetectionAvailable = null;

        #endregion « Framework definitions »

    }
}
