/*
 * Builds the dependency-info objects for SEM offset limits and per-offset settings, each wired to
 * a set of data-dictionary entry names. Every instance method puts KeyPrefix in front of its key
 * names; the prefix is "Inner" when the factory is built with isInner true and empty otherwise, so
 * one class serves both key sets. Builders come in MS/BTS pairs: the MS form passes device index 1
 * together with the matching BTS key names, while the BTS form passes index 0 and null in those
 * places. Each call returns a new object, and the factory keeps no record of what it created.
 */
using BriroDor.Common;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.Sem
{
    /// <summary>
    /// Holds only the dictionary, the inner flag and the prefix, so the creation methods can be
    /// called in any order after construction.
    /// </summary>
    public class SemDepInfoFactory
    {
        /// <summary>
        /// Read back, negated, through IsOuter and passed to the builders that take an outer flag.
        /// </summary>
        bool _isInner;

        /// <summary>
        /// Public and settable, so assigning it later changes the dictionary that every following
        /// creation call hands on.
        /// </summary>
        public IDataDictionary DataDictionary{get; set;}
        /// <summary>
        /// Assigned only in the constructor in this class.
        /// </summary>
        string KeyPrefix {get; set;}

        public SemDepInfoFactory(IDataDictionary dataDictionary, bool isInner)
        {
            DataDictionary = dataDictionary;
            _isInner = isInner;
            // For example, with isInner true the BTS relative stop entry becomes
            // "InnerOffsetLimitRelStopBTS"; with false it stays "OffsetLimitRelStopBTS".
            KeyPrefix = isInner ? "Inner" : "";
        }

        /// <summary>
        /// Setting IsOuter after construction flips the flag passed to the coupling, stop-list,
        /// start/stop-frequency and side builders, but KeyPrefix keeps the value set in the
        /// constructor.
        /// </summary>
        public bool IsOuter
        {
            get { return !_isInner; }
            set { _isInner = !value; }
        }

        /// <summary>
        /// Passing true selects the absolute form; the relative coupling builder passes false with
        /// the same dictionary and outer flag.
        /// </summary>
        public LimitCouplingListParamArrayDepInfo CreateLimitCouplingListParamArrayAbsDepInfo()
        {
            return new LimitCouplingListParamArrayDepInfo(DataDictionary, true, this.IsOuter);
        }

        /// <summary>
        /// Relative start limits: one prefixed list array, then the BTS and MS arrays, their two
        /// per-device dep-info names and the list dep-info name.
        /// </summary>
        public ListParamArrayWithDoubleArraySuperiorsDepInfo CreateListParamArrayWithDoubleArraySuperiorsRelDepInfo()
        {
            var temp = new ListParamArrayWithDoubleArraySuperiorsDepInfo(
                DataDictionary,
                KeyPrefix + "OffsetLimitRelStartListArray",
                KeyPrefix + "OffsetLimitRelStartBTS", KeyPrefix + "OffsetLimitRelStartMS",
                KeyPrefix + "LimitRelStartDepInfo_BTS", KeyPrefix + "LimitRelStartDepInfo_MS",
                KeyPrefix + "LimitRelStartListParamArrayDepInfo");

            return temp;
        }

        /// <summary>
        /// The BTS and MS relative stop builders differ only in the BTS/MS suffix on all three
        /// keys; the middle key is the Auto counterpart of the first.
        /// </summary>
        public LimitStopDoubleArrayDepInfo CreateLimitStopDoubleArrayRelBtsDepInfo()
        {
            return new LimitStopDoubleArrayDepInfo(DataDictionary,
                KeyPrefix + "OffsetLimitRelStopBTS",
                KeyPrefix + "OffsetLimitRelStopAutoBTS",
                KeyPrefix + "LimitRelStopDepInfo_BTS"
                );
        }

        /// <summary>
        /// MS counterpart of the BTS relative stop builder, with _MS and MS suffixes throughout.
        /// </summary>
        public LimitStopDoubleArrayDepInfo CreateLimitStopDoubleArrayRelMsDepInfo()
        {
            return new LimitStopDoubleArrayDepInfo(DataDictionary,
                KeyPrefix + "OffsetLimitRelStopMS",
                KeyPrefix + "OffsetLimitRelStopAutoMS",
                KeyPrefix + "LimitRelStopDepInfo_MS"
                );
        }

        /// <summary>
        /// One object covers both devices. Its arguments are the list array, the BTS and MS
        /// dep-info names, the list dep-info name, then the BTS and MS mask arrays, in that order.
        /// </summary>
        public LimitFailMaskListParamArrayDepInfo CreateLimitFailMaskListParamArrayDepInfo()
        {
            return new LimitFailMaskListParamArrayDepInfo(DataDictionary,
                KeyPrefix + "OffsetLimitFailMaskListArray",
                KeyPrefix + "LimitFailMaskArrayDepInfo_BTS",
                KeyPrefix + "LimitFailMaskArrayDepInfo_MS",
                KeyPrefix + "LimitFailMaskListParamArrayDepInfo",
                KeyPrefix + "OffsetLimitFailMaskBTS", KeyPrefix + "OffsetLimitFailMaskMS");
        }

        /// <summary>
        /// Relative counterpart of the absolute coupling builder; only the false argument differs.
        /// </summary>
        public LimitCouplingListParamArrayDepInfo CreateLimitCouplingListParamArrayRelDepInfo()
        {
            return new LimitCouplingListParamArrayDepInfo(DataDictionary, false, this.IsOuter);
        }

        /// <summary>
        /// Relative stop list; the absolute builder passes true with otherwise identical arguments.
        /// </summary>
        public LimitStopListParamArrayDepInfo CreateLimitStopListParamArrayRelDepInfo()
        {
            return new LimitStopListParamArrayDepInfo(DataDictionary, false, this.IsOuter);
        }

        /// <summary>
        /// Same argument layout as the relative start builder, with Abs in place of Rel in every
        /// key.
        /// </summary>
        public ListParamArrayWithDoubleArraySuperiorsDepInfo CreateListParamArrayWithDoubleArraySuperiorsAbsDepInfo()
        {
            return new ListParamArrayWithDoubleArraySuperiorsDepInfo(DataDictionary,
                KeyPrefix + "OffsetLimitAbsStartListArray",
                KeyPrefix + "OffsetLimitAbsStartBTS", KeyPrefix + "OffsetLimitAbsStartMS",
                KeyPrefix + "LimitAbsStartDepInfo_BTS", KeyPrefix + "LimitAbsStartDepInfo_MS",
                KeyPrefix + "LimitAbsStartListParamArrayDepInfo");
        }

        /// <summary>
        /// Absolute counterpart of the relative stop-list builder.
        /// </summary>
        public LimitStopListParamArrayDepInfo CreateLimitStopListParamArrayAbsDepInfo()
        {
            return new LimitStopListParamArrayDepInfo(DataDictionary, true, this.IsOuter);
        }

        /// <summary>
        /// Absolute MS stop limits, laid out like the relative MS builder with Abs keys.
        /// </summary>
        public LimitStopDoubleArrayDepInfo CreateLimitStopDoubleArrayAbsMsDepInfo()
        {
            return new LimitStopDoubleArrayDepInfo(DataDictionary,
                KeyPrefix + "OffsetLimitAbsStopMS",
                KeyPrefix + "OffsetLimitAbsStopAutoMS",
                KeyPrefix + "LimitAbsStopDepInfo_MS"
                );
        }

        /// <summary>
        /// Absolute BTS stop limits, laid out like the relative BTS builder with Abs keys.
        /// </summary>
        public LimitStopDoubleArrayDepInfo CreateLimitStopDoubleArrayAbsBtsDepInfo()
        {
            return new LimitStopDoubleArrayDepInfo(DataDictionary,
                KeyPrefix + "OffsetLimitAbsStopBTS",
                KeyPrefix + "OffsetLimitAbsStopAutoBTS",
                KeyPrefix + "LimitAbsStopDepInfo_BTS"
                );
        }
        /// <summary>
        /// numOfOffsets is forwarded unchanged. Both start-frequency builders share one list array
        /// and differ only in the single superior name, the dep-info suffix and the device index, 1
        /// here for MS.
        /// </summary>
        public OffsetStartFreqListParamDepInfo CreateOffsetStartFreqListParamMsDepInfo(int numOfOffsets)
        {
            return new OffsetStartFreqListParamDepInfo(DataDictionary,
                KeyPrefix + "OffsetStartFrequencyListArray", new string[] { KeyPrefix + "OffsetStartFreqDepInfo_MS" }, KeyPrefix + "OffsetStartFreqListParamDepInfo_MS",
                1, numOfOffsets, IsOuter);
        }

        /// <summary>
        /// BTS form: index 0 with the _BTS superior and dep-info names.
        /// </summary>
        public OffsetStartFreqListParamDepInfo CreateOffsetStartFreqListParamBtsDepInfo(int numOfOffsets)
        {
            return new OffsetStartFreqListParamDepInfo(DataDictionary,
                KeyPrefix + "OffsetStartFrequencyListArray", new string[] { KeyPrefix + "OffsetStartFreqDepInfo_BTS" }, KeyPrefix + "OffsetStartFreqListParamDepInfo_BTS",
                0, numOfOffsets, IsOuter);
        }

        /// <summary>
        /// Stop-frequency builders mirror the start ones. The superior key is spelled
        /// OffsetStopFrequencyDepInfo, while the dep-info name uses OffsetStopFreqListParamDepInfo.
        /// </summary>
        public OffsetStopFreqListParamDepInfo CreateOffsetStopFreqListParamMsDepInfo(int numOfOffsets)
        {
            return new OffsetStopFreqListParamDepInfo(DataDictionary,
                KeyPrefix + "OffsetStopFrequencyListArray", new string[] { KeyPrefix + "OffsetStopFrequencyDepInfo_MS" }, KeyPrefix + "OffsetStopFreqListParamDepInfo_MS",
                1, numOfOffsets, IsOuter);
        }

        /// <summary>
        /// BTS form of the stop-frequency builder, index 0.
        /// </summary>
        public OffsetStopFreqListParamDepInfo CreateOffsetStopFreqListParamBtsDepInfo(int numOfOffsets)
        {
            return new OffsetStopFreqListParamDepInfo(DataDictionary,
                KeyPrefix + "OffsetStopFrequencyListArray", new string[] { KeyPrefix + "OffsetStopFrequencyDepInfo_BTS" }, KeyPrefix + "OffsetStopFreqListParamDepInfo_BTS",
                0, numOfOffsets, IsOuter);
        }

        /// <summary>
        /// The superiors come from the caller rather than being built here. After index 1, the MS
        /// form also passes the BTS value and BTS auto keys; the BTS form puts two nulls in those
        /// places.
        /// </summary>
        public ListParamArrayWithDoubleParamSuperiorsDepInfo CreateOffsetRbwMsDepInfo(
            string[] offsetRbwListParamDepInfoSuperiorsMS)
        {
            return new ListParamArrayWithDoubleParamSuperiorsDepInfo(DataDictionary,
                KeyPrefix + "OffsetResolutionBWListArray", KeyPrefix + "OffsetResolutionBWMS", KeyPrefix + "OffsetResolutionBWAutoMS",
                offsetRbwListParamDepInfoSuperiorsMS, KeyPrefix + "OffsetResBwListParamArrayDepInfo_MS", 1, KeyPrefix + "OffsetResolutionBWBTS",
                KeyPrefix + "OffsetResolutionBWAutoBTS");
        }

        /// <summary>
        /// BTS RBW values: index 0 with no BTS counterpart keys.
        /// </summary>
        public ListParamArrayWithDoubleParamSuperiorsDepInfo CreateOffsetRbwBtsDepInfo(string[] offsetRbwListParamDepInfoSuperiorsBts)
        {
            return new ListParamArrayWithDoubleParamSuperiorsDepInfo(DataDictionary,
                KeyPrefix + "OffsetResolutionBWListArray", KeyPrefix + "OffsetResolutionBWBTS", KeyPrefix + "OffsetResolutionBWAutoBTS",
                offsetRbwListParamDepInfoSuperiorsBts, KeyPrefix + "OffsetResBwListParamArrayDepInfo_BTS", 0, null, null);
        }

        /// <summary>
        /// The boolean auto-list builders split the same way: the MS form passes index 1 and the
        /// BTS auto key, and the BTS form passes 0 and a single null.
        /// </summary>
        public ListParamArrayWithBooleanParamSuperiorsDepInfo CreateOffsetRbwAutoMsDepInfo(
            string[] offsetRbwAutoListParamDepInfoSuperiorsMS)
        {
            return new ListParamArrayWithBooleanParamSuperiorsDepInfo(DataDictionary,
                KeyPrefix + "OffsetResolutionBWAutoListArray", KeyPrefix + "OffsetResolutionBWAutoMS",
                offsetRbwAutoListParamDepInfoSuperiorsMS, KeyPrefix + "OffsetResBwAutoListParamArrayDepInfo_MS", 1, KeyPrefix + "OffsetResolutionBWAutoBTS");
        }

        /// <summary>
        /// BTS RBW auto flags, with no counterpart key.
        /// </summary>
        public ListParamArrayWithBooleanParamSuperiorsDepInfo CreateOffsetRbwAutoBtsDepInfo(
            string[] offsetRbwAutoListParamDepInfoSuperiorsBts)
        {
            return new ListParamArrayWithBooleanParamSuperiorsDepInfo(DataDictionary,
                KeyPrefix + "OffsetResolutionBWAutoListArray", KeyPrefix + "OffsetResolutionBWAutoBTS",
                offsetRbwAutoListParamDepInfoSuperiorsBts, KeyPrefix + "OffsetResBwAutoListParamArrayDepInfo_BTS",
                0, null);
        }

        /// <summary>
        /// Video-bandwidth values repeat the RBW layout with OffsetVideoBW keys, including the
        /// trailing BTS value and auto keys for MS.
        /// </summary>
        public ListParamArrayWithDoubleParamSuperiorsDepInfo CreateOffsetVbwMsDepInfo(string[] offsetVbwListParamDepInfoSuperiorsMS)
        {
            return new ListParamArrayWithDoubleParamSuperiorsDepInfo(DataDictionary,
                KeyPrefix + "OffsetVideoBWListArray", KeyPrefix + "OffsetVideoBWMS", KeyPrefix + "OffsetVideoBWAutoMS",
                offsetVbwListParamDepInfoSuperiorsMS, KeyPrefix + "OffsetVideoBwListParamArrayDepInfo_MS", 1, KeyPrefix + "OffsetVideoBWBTS",
                KeyPrefix + "OffsetVideoBWAutoBTS");
        }

        /// <summary>
        /// BTS video-bandwidth values, index 0 and two nulls.
        /// </summary>
        public ListParamArrayWithDoubleParamSuperiorsDepInfo CreateOffsetVbwBtsDepInfo(string[] offsetVbwListParamDepInfoSuperiorsBts)
        {
            return new ListParamArrayWithDoubleParamSuperiorsDepInfo(DataDictionary,
                KeyPrefix + "OffsetVideoBWListArray", KeyPrefix + "OffsetVideoBWBTS", KeyPrefix + "OffsetVideoBWAutoBTS",
                offsetVbwListParamDepInfoSuperiorsBts, KeyPrefix + "OffsetVideoBwListParamArrayDepInfo_BTS", 0, null, null);
        }

        /// <summary>
        /// MS video-bandwidth auto flags, pointing at the BTS auto key as the extra argument.
        /// </summary>
        public ListParamArrayWithBooleanParamSuperiorsDepInfo CreateOffsetVbwAutoMsDepInfo(
            string[] offsetVbwAutoListParamDepInfoSuperiorsMS)
        {
            return new ListParamArrayWithBooleanParamSuperiorsDepInfo(DataDictionary,
                KeyPrefix + "OffsetVideoBWAutoListArray", KeyPrefix + "OffsetVideoBWAutoMS",
                offsetVbwAutoListParamDepInfoSuperiorsMS, 
                KeyPrefix + "OffsetVideoBwAutoListParamArrayDepInfo_MS",
                1, KeyPrefix + "OffsetVideoBWAutoBTS");
        }

        /// <summary>
        /// BTS video-bandwidth auto flags, index 0 and a null counterpart.
        /// </summary>
        public ListParamArrayWithBooleanParamSuperiorsDepInfo CreateOffsetVbwAutoBtsDepInfo(
            string[] offsetVbwAutoListParamDepInfoSuperiorsBts)
        {
            return new ListParamArrayWithBooleanParamSuperiorsDepInfo(DataDictionary,
                KeyPrefix + "OffsetVideoBWAutoListArray", KeyPrefix + "OffsetVideoBWAutoBTS",
                offsetVbwAutoListParamDepInfoSuperiorsBts, KeyPrefix + "OffsetVideoBwAutoListParamArrayDepInfo_BTS", 0, null);
        }

        /// <summary>
        /// Same value layout for the VBW/RBW ratio, with OffsetVbwRbwRatio keys.
        /// </summary>
        public ListParamArrayWithDoubleParamSuperiorsDepInfo CreateOffsetVbwRbwRatioMsDepInfo(string[] offsetVbwRbwRatioListParamDepInfoSuperiorsMS)
        {
            return new ListParamArrayWithDoubleParamSuperiorsDepInfo(DataDictionary,
                KeyPrefix + "OffsetVbwRbwRatioListArray", KeyPrefix + "OffsetVbwRbwRatioMS", KeyPrefix + "OffsetVbwRbwRatioAutoMS",
                offsetVbwRbwRatioListParamDepInfoSuperiorsMS, KeyPrefix + "OffsetVbwRbwRatioListParamArrayDepInfo_MS", 1, KeyPrefix + "OffsetVbwRbwRatioBTS",
                KeyPrefix + "OffsetVbwRbwRatioAutoBTS");
        }

        /// <summary>
        /// BTS ratio values, index 0 and two nulls.
        /// </summary>
        public ListParamArrayWithDoubleParamSuperiorsDepInfo CreateOffsetVbwRbwRatioBtsDepInfo(string[] offsetVbwRbwRatioListParamDepInfoSuperiorsBts)
        {
            return new ListParamArrayWithDoubleParamSuperiorsDepInfo(DataDictionary,
                KeyPrefix + "OffsetVbwRbwRatioListArray", KeyPrefix + "OffsetVbwRbwRatioBTS", KeyPrefix + "OffsetVbwRbwRatioAutoBTS",
                offsetVbwRbwRatioListParamDepInfoSuperiorsBts, KeyPrefix + "OffsetVbwRbwRatioListParamArrayDepInfo_BTS", 0, null, null);
        }

        /// <summary>
        /// MS ratio auto flags; the extra argument is the BTS ratio auto key.
        /// </summary>
        public ListParamArrayWithBooleanParamSuperiorsDepInfo CreateOffsetVbwRbwRatioAutoMsDepInfo(
            string[] offsetVbwRbwRatioAutoListParamDepInfoSuperiorsMS)
        {
            return new ListParamArrayWithBooleanParamSuperiorsDepInfo(DataDictionary,
                KeyPrefix + "OffsetVbwRbwRatioAutoListArray", KeyPrefix + "OffsetVbwRbwRatioAutoMS",
                offsetVbwRbwRatioAutoListParamDepInfoSuperiorsMS, 
                KeyPrefix + "OffsetVbwRbwRatioAutoListParamArrayDepInfo_MS",
                1, KeyPrefix + "OffsetVbwRbwRatioAutoBTS");
        }

        /// <summary>
        /// BTS ratio auto flags, index 0 and a null counterpart.
        /// </summary>
        public ListParamArrayWithBooleanParamSuperiorsDepInfo CreateOffsetVbwRbwRatioAutoBtsDepInfo(
            string[] offsetVbwRbwRatioAutoListParamDepInfoSuperiorsBts)
        {
            return new ListParamArrayWithBooleanParamSuperiorsDepInfo(DataDictionary,
                KeyPrefix + "OffsetVbwRbwRatioAutoListArray", KeyPrefix + "OffsetVbwRbwRatioAutoBTS",
                offsetVbwRbwRatioAutoListParamDepInfoSuperiorsBts, KeyPrefix + "OffsetVbwRbwRatioAutoListParamArrayDepInfo_BTS", 0, null);
        }

        /// <summary>
        /// One object for both devices, built from the BTS and MS arrays, their two per-device
        /// dep-info names and the list dep-info name.
        /// </summary>
        public ListParamArrayWithIntArraySuperiorsDepInfo CreateOffsetMeasBwBtsMsDepInfo()
        {
            return new ListParamArrayWithIntArraySuperiorsDepInfo(DataDictionary,
                KeyPrefix + "OffsetMeasBWListArray", KeyPrefix + "OffsetMeasBWBTS", KeyPrefix + "OffsetMeasBWMS",
                KeyPrefix + "OffsetMeasBwDepInfo_BTS", KeyPrefix + "OffsetMeasBwDepInfo_MS", KeyPrefix + "OffsetMeasBwListParamArrayDepInfo");
        }

        public ListParamArrayWithBooleanArraySuperiorsDepInfo CreateOffsetStateBtsMsDepInfo()
        {
            // The list array key keeps its m_ spelling and still gets the prefix, e.g.
            // "Innerm_OffsetStateListArray" for the inner set.
            return new ListParamArrayWithBooleanArraySuperiorsDepInfo(DataDictionary,
                KeyPrefix + "m_OffsetStateListArray", KeyPrefix + "OffsetStateBTS", KeyPrefix + "OffsetStateMS",
                KeyPrefix + "OffsetStateDepInfo_BTS", KeyPrefix + "OffsetStateDepInfo_MS", KeyPrefix + "OffsetStateListParamArrayDepInfo");
        }

        /// <summary>
        /// The side list also receives IsOuter, unlike the state and measurement-bandwidth
        /// builders.
        /// </summary>
        public OffsetSideListParamArrayDepInfo CreateOffsetSideBtsMsDepInfo()
        {
            return new OffsetSideListParamArrayDepInfo(DataDictionary,
                KeyPrefix + "OffsetSideListArray", KeyPrefix + "OffsetSideDepInfo_BTS", KeyPrefix + "OffsetSideDepInfo_MS",
                KeyPrefix + "OffsetSideListParamArrayDepInfo", this.IsOuter);
        }



        /// <summary>
        /// Sweep-time builders use the same value/auto pairing as RBW and VBW: the MS form ends
        /// with the BTS value and auto keys.
        /// </summary>
        public ListParamArrayWithDoubleParamSuperiorsDepInfo CreateOffsetSweepTimeMsDepInfo(
            string[] offsetSweepTimeListParamDepInfoSuperiorsMS)
        {
            return new ListParamArrayWithDoubleParamSuperiorsDepInfo(DataDictionary,
                KeyPrefix + "OffsetSweepTimeListArray", KeyPrefix + "OffsetSweepTimeMS", KeyPrefix + "OffsetSweepTimeAutoMS",
                offsetSweepTimeListParamDepInfoSuperiorsMS, KeyPrefix + "OffsetSweepTimeListParamArrayDepInfo_MS", 1, KeyPrefix + "OffsetSweepTimeBTS",
                KeyPrefix + "OffsetSweepTimeAutoBTS");
        }

        /// <summary>
        /// BTS sweep-time values, index 0 and two nulls.
        /// </summary>
        public ListParamArrayWithDoubleParamSuperiorsDepInfo CreateOffsetSweepTimeBtsDepInfo(
            string[] offsetSweepTimeListParamDepInfoSuperiorsBts)
        {
            return new ListParamArrayWithDoubleParamSuperiorsDepInfo(DataDictionary,
                KeyPrefix + "OffsetSweepTimeListArray", KeyPrefix + "OffsetSweepTimeBTS", KeyPrefix + "OffsetSweepTimeAutoBTS",
                offsetSweepTimeListParamDepInfoSuperiorsBts, KeyPrefix + "OffsetSweepTimeListParamArrayDepInfo_BTS", 0, null, null);
        }

        /// <summary>
        /// MS sweep-time auto flags, with the BTS auto key as the extra argument.
        /// </summary>
        public ListParamArrayWithBooleanParamSuperiorsDepInfo CreateOffsetSweepTimeAutoMsDepInfo(
            string[] offsetSweepTimeAutoListParamDepInfoSuperiorsMS)
        {
            return new ListParamArrayWithBooleanParamSuperiorsDepInfo(DataDictionary,
                KeyPrefix + "OffsetSweepTimeAutoListArray", KeyPrefix + "OffsetSweepTimeAutoMS",
                offsetSweepTimeAutoListParamDepInfoSuperiorsMS, KeyPrefix + "OffsetSweepTimeAutoListParamArrayDepInfo_MS",
                1, KeyPrefix + "OffsetSweepTimeAutoBTS");
        }

        /// <summary>
        /// BTS sweep-time auto flags, index 0 and a null counterpart.
        /// </summary>
        public ListParamArrayWithBooleanParamSuperiorsDepInfo CreateOffsetSweepTimeAutoBtsDepInfo(
            string[] offsetSweepTimeAutoListParamDepInfoSuperiorsBts)
        {
            return new ListParamArrayWithBooleanParamSuperiorsDepInfo(DataDictionary,
                KeyPrefix + "OffsetSweepTimeAutoListArray", KeyPrefix + "OffsetSweepTimeAutoBTS",
                offsetSweepTimeAutoListParamDepInfoSuperiorsBts, KeyPrefix + "OffsetSweepTimeAutoListParamArrayDepInfo_BTS", 0, null);
        }

        /// <summary>
        /// Static, so it takes its own dictionary and uses the plain key names. The result is the
        /// same whether the caller works with the inner or the outer key set.
        /// </summary>
        public static ListParamArrayWithDoubleArraySuperiorsDepInfo CreateOffsetRelativeAttenBtsMsDepInfo(IDataDictionary dataDictionary)
        {
            return new ListParamArrayWithDoubleArraySuperiorsDepInfo(dataDictionary,
                "OffsetRelativeAttenuationListArray", "OffsetRelativeAttenuationBTS", "OffsetRelativeAttenuationMS",
                "OffsetRelativeAttenDepInfo_BTS", "OffsetRelativeAttenDepInfo_MS", "OffsetRelativeAttenListParamArrayDepInfo");
        }
    }
}
