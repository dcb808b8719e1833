/*
 * Copies the user-facing settings of a GSM/EDGE power-versus-time measurement from the parameter
 * dictionary `m_Dict` onto a `GsmEdgePvtInterface` before analysis. `Initialize` looks up most of
 * the parameter handles once and keeps them in fields. `SetupToMac` reads those fields, plus
 * further dictionary entries it binds on every call, and writes them onto the interface taken from
 * `m_MacInterface`. Along the way it derives capture timing, demodulation slot flags,
 * selective-sync flags, a pulse-shape index and a code word length. `Initialize` has to run before
 * `SetupToMac`, because the fields it assigns are dereferenced without null checks.
 */
using BriroDor.Types;
using BriroDor.MAC.Sequencer;
using Keysight.SA.Data;
using BriroDor.Utils;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    /// <summary>
    /// Leased flexible-capture measurement built around a `GsmEdgePvtInterface`. It keeps no
    /// measurement state of its own beyond the parameter handles below.
    /// </summary>
    class FlexCapEdgePvTMeasurement : FlexCapLeasedMeasurementBase
    {
        #region private members

        // measurement parameters
        private IBooleanParameter m_pvtLimitTest;
        /// <summary>
        /// Its value is cast to `LimitMaskType` when copied to the interface.
        /// </summary>
        private IEnumParameter m_limitMaskType;
        /// <summary>
        /// `modScheme` and `m_modScheme` are both bound to the `ModScheme` key, and the HSR pair
        /// both to `ModSchemeHsr`. The fields without the `m_` prefix feed the `ModScheme` and
        /// `ModSchemeHsr` properties directly. The prefixed ones drive the demodulation,
        /// selective-sync and code-word-length switches in `SetupToMac`.
        /// </summary>
        private IEnumParameter modScheme;
        private IEnumParameter modSchemeHsr;
        /// <summary>
        /// The four useful-part limit values are copied to the interface unchanged, with no range
        /// check here.
        /// </summary>
        private IDoubleParameter usefulPartRelLimitMaskForNbQam16;
        private IDoubleParameter usefulPartRelLimitMaskForNbQam32;
        private IDoubleParameter usefulPartRelLimitMaskForHbQam16;
        private IDoubleParameter usefulPartRelLimitMaskForHbQam32;
        /// <summary>
        /// Each mask list goes through `FlexCapCommonFunctions.SetParameterArrayToMac`. The
        /// matching point counts are separate integer parameters, copied on their own next to the
        /// lists.
        /// </summary>
        private IListParameter lowerMaskAbsAmpList;
        private IListParameter lowerMaskRelAmpList;
        private IListParameter lowerMaskTimePointsList;
        private IIntParameter lowerMaskPoints;
        private IListParameter upperMaskAbsAmpList;
        private IListParameter upperMaskRelAmpList;
        private IListParameter upperMaskTimePointsList;
        private IIntParameter upperMaskPoints;

        // Measurement parameters used to call MAC interface analysis
        private IBooleanParameter m_tscStateAutoDet;
        /// <summary>
        /// Tail-bit strings, one pair per modulation family. `SetupToMac` passes each to
        /// `ArrangeTailBitsStrings` together with a fixed integer that depends on the family.
        /// </summary>
        private IStringParameter m_normal16qamTailBits1;
        private IStringParameter m_normal16qamTailBits2;
        private IStringParameter m_normal32qamTailBits1;
        private IStringParameter m_normal32qamTailBits2;
        private IStringParameter m_hsrQpskTailBits1;
        private IStringParameter m_hsrQpskTailBits2;
        private IStringParameter m_hsr16qamTailBits1;
        private IStringParameter m_hsr16qamTailBits2;
        private IStringParameter m_hsr32qamTailBits1;
        private IStringParameter m_hsr32qamTailBits2;
        /// <summary>
        /// Assigned here in `Initialize`, then bound again near the top of `SetupToMac`, so the
        /// value read during setup comes from that later binding. It selects the demodulation
        /// flags, the selective-sync flags, `HighSymbolRateModeFlag` and the code-word-length
        /// branch.
        /// </summary>
        private IEnumParameter m_burstType;
        /// <summary>
        /// Compared against `GsmManualMethod.SSM`. SSM enables every slot type of the burst family,
        /// while any other value enables only the chosen scheme.
        /// </summary>
        private IEnumParameter m_manualMethod;
        /// <summary>
        /// The two auto flags together decide `ManualMethodStateOn`: it is false only when both
        /// flags are true.
        /// </summary>
        private IBooleanParameter m_modSchemeAuto;
        private IEnumParameter m_modScheme;
        private IBooleanParameter m_modSchemeHsrAuto;
        private IEnumParameter m_modSchemeHsr;
        /// <summary>
        /// Translated in `SetupToMac` into an integer index from 0 to 4, with unknown values
        /// falling back to 0.
        /// </summary>
        private IEnumParameter m_hsrPulseShapeFilter;
        #endregion

        #region Public methods

        /// <summary>
        /// Hands the fixed identifier `EPVT` and the interface, upcast to `MeasInterfaceBase`, to
        /// the base class. `SetupToMac` later casts it back from `m_MacInterface`.
        /// </summary>
        public FlexCapEdgePvTMeasurement(GsmEdgePvtInterface pvtInterface)
            : base("EPVT",(MAC.Sequencer.MeasInterfaceBase) pvtInterface)
        {
        }

        /// <summary>
        /// Binds parameter handles using three lookup styles: `SafeGet` with a hard cast, the
        /// dictionary indexer with `as`, and `DicUtil.SafeBind` with an expected type.
        /// </summary>
        protected override void Initialize()
        {
            m_pvtLimitTest = (IBooleanParameter)m_Dict.SafeGet("PvT_LimitTest");
            m_limitMaskType = (IEnumParameter)m_Dict.SafeGet("PvT_LimitMaskType");
            // With `as`, an entry of some other parameter type yields null rather than an
            // exception here. The failure would then surface as a `NullReferenceException` when
            // `SetupToMac` reads `.Value`.
            modScheme = m_Dict["ModScheme"] as Keysight.SA.Data.IEnumParameter;
            modSchemeHsr = m_Dict["ModSchemeHsr"] as Keysight.SA.Data.IEnumParameter;
            usefulPartRelLimitMaskForNbQam16 = m_Dict["PvT_UsefulPartRelLimitMaskForNbQam16"] as Keysight.SA.Data.IDoubleParameter;
            usefulPartRelLimitMaskForNbQam32 = m_Dict["PvT_UsefulPartRelLimitMaskForNbQam32"] as Keysight.SA.Data.IDoubleParameter;
            usefulPartRelLimitMaskForHbQam16 = m_Dict["PvT_UsefulPartRelLimitMaskForHbQam16"] as Keysight.SA.Data.IDoubleParameter;
            usefulPartRelLimitMaskForHbQam32 = m_Dict["PvT_UsefulPartRelLimitMaskForHbQam32"] as Keysight.SA.Data.IDoubleParameter;
            lowerMaskAbsAmpList = m_Dict["PvT_LowerMaskAbsAmpList"] as Keysight.SA.Data.IListParameter;
            lowerMaskRelAmpList = m_Dict["PvT_LowerMaskRelAmpList"] as Keysight.SA.Data.IListParameter;
            lowerMaskTimePointsList = m_Dict["PvT_LowerMaskTimePointsList"] as Keysight.SA.Data.IListParameter;
            upperMaskAbsAmpList = m_Dict["PvT_UpperMaskAbsAmpList"] as Keysight.SA.Data.IListParameter;
            upperMaskRelAmpList = m_Dict["PvT_UpperMaskRelAmpList"] as Keysight.SA.Data.IListParameter;
            upperMaskTimePointsList = m_Dict["PvT_UpperMaskTimePointsList"] as Keysight.SA.Data.IListParameter;
            lowerMaskPoints = m_Dict["PvT_LowerMaskPoints"] as Keysight.SA.Data.IIntParameter;
            upperMaskPoints = m_Dict["PvT_UpperMaskPoints"] as Keysight.SA.Data.IIntParameter;

            // These bindings name the expected interface type explicitly and then hard-cast the
            // result. A returned object of another type would throw `InvalidCastException` at this
            // point.
            m_tscStateAutoDet = (IBooleanParameter)DicUtil.SafeBind(m_Dict, "TSCStateAutoDet", typeof(IBooleanParameter));
            m_normal16qamTailBits1 = (IStringParameter)DicUtil.SafeBind(m_Dict, "Normal16qamTailBits1", typeof(IStringParameter));
            m_normal16qamTailBits2 = (IStringParameter)DicUtil.SafeBind(m_Dict, "Normal16qamTailBits2", typeof(IStringParameter));
            m_normal32qamTailBits1 = (IStringParameter)DicUtil.SafeBind(m_Dict, "Normal32qamTailBits1", typeof(IStringParameter));
            m_normal32qamTailBits2 = (IStringParameter)DicUtil.SafeBind(m_Dict, "Normal32qamTailBits2", typeof(IStringParameter));
            m_hsrQpskTailBits1 = (IStringParameter)DicUtil.SafeBind(m_Dict, "HsrQpskTailBits1", typeof(IStringParameter));
            m_hsrQpskTailBits2 = (IStringParameter)DicUtil.SafeBind(m_Dict, "HsrQpskTailBits2", typeof(IStringParameter));
            m_hsr16qamTailBits1 = (IStringParameter)DicUtil.SafeBind(m_Dict, "Hsr16qamTailBits1", typeof(IStringParameter));
            m_hsr16qamTailBits2 = (IStringParameter)DicUtil.SafeBind(m_Dict, "Hsr16qamTailBits2", typeof(IStringParameter));
            m_hsr32qamTailBits1 = (IStringParameter)DicUtil.SafeBind(m_Dict, "Hsr32qamTailBits1", typeof(IStringParameter));
            m_hsr32qamTailBits2 = (IStringParameter)DicUtil.SafeBind(m_Dict, "Hsr32qamTailBits2", typeof(IStringParameter));
            m_burstType = (IEnumParameter)DicUtil.SafeBind(m_Dict, "BurstType", typeof(IEnumParameter));
            m_manualMethod = (IEnumParameter)DicUtil.SafeBind(m_Dict, "ManualMethod", typeof(IEnumParameter));
            m_modSchemeAuto = (IBooleanParameter)DicUtil.SafeBind(m_Dict, "ModSchemeAuto", typeof(IBooleanParameter));
            // `ModScheme` and `ModSchemeHsr` are bound a second time here, under the prefixed
            // fields.
            m_modScheme = (IEnumParameter)DicUtil.SafeBind(m_Dict, "ModScheme", typeof(IEnumParameter));
            m_modSchemeHsrAuto = (IBooleanParameter)DicUtil.SafeBind(m_Dict, "ModSchemeHsrAuto", typeof(IBooleanParameter));
            m_modSchemeHsr = (IEnumParameter)DicUtil.SafeBind(m_Dict, "ModSchemeHsr", typeof(IEnumParameter));
            m_hsrPulseShapeFilter = (IEnumParameter)DicUtil.SafeBind(m_Dict, "HsrPulseShapeFilter", typeof(IEnumParameter));

        }

        #endregion

        #region Protected and Private methods

        /// <summary>
        /// Runs as one long sequence of property writes onto the interface. Several later steps
        /// read values written earlier in the same call: `BurstSync` picks the delay branch, and
        /// `manualMethodOn` together with `burstSync` gates the selective-sync block. Reordering
        /// the steps can therefore change the result.
        /// </summary>
        public override void SetupToMac()
        {
            // The `as` cast returns null if `m_MacInterface` is not a `GsmEdgePvtInterface`. The
            // next line would then throw.
            GsmEdgePvtInterface macInterface = m_MacInterface as GsmEdgePvtInterface;
            macInterface.LimitTest = m_pvtLimitTest.Value;
            macInterface.LimitMaskType = (LimitMaskType)m_limitMaskType.Value;
            macInterface.ModScheme = (GsmModSchemeType)modScheme.Value;
            macInterface.ModSchemeHsr = (GsmHsrModSchemeType)modSchemeHsr.Value;
            macInterface.ModSchemeAuto = m_modSchemeAuto.Value;
            macInterface.ModSchemeHsrAuto = m_modSchemeHsrAuto.Value;
            macInterface.UsefulPartRelLimitMaskForNbQam16 = usefulPartRelLimitMaskForNbQam16.Value;
            macInterface.UsefulPartRelLimitMaskForNbQam32 = usefulPartRelLimitMaskForNbQam32.Value;
            macInterface.UsefulPartRelLimitMaskForHbQam16 = usefulPartRelLimitMaskForHbQam16.Value;
            macInterface.UsefulPartRelLimitMaskForHbQam32 = usefulPartRelLimitMaskForHbQam32.Value;
            // The helper receives both the list parameter and the interface's current array. Its
            // return value replaces that array.
            macInterface.LowerMaskAbsAmpList = FlexCapCommonFunctions.SetParameterArrayToMac(lowerMaskAbsAmpList, macInterface.LowerMaskAbsAmpList);
            macInterface.LowerMaskRelAmpList = FlexCapCommonFunctions.SetParameterArrayToMac(lowerMaskRelAmpList, macInterface.LowerMaskRelAmpList);
            macInterface.LowerMaskTimePointsList = FlexCapCommonFunctions.SetParameterArrayToMac(lowerMaskTimePointsList, macInterface.LowerMaskTimePointsList);
            // The point count is copied separately from the lists it describes.
            macInterface.LowerMaskPoints = lowerMaskPoints.Value;
            macInterface.UpperMaskAbsAmpList = FlexCapCommonFunctions.SetParameterArrayToMac(upperMaskAbsAmpList, macInterface.UpperMaskAbsAmpList);
            macInterface.UpperMaskRelAmpList = FlexCapCommonFunctions.SetParameterArrayToMac(upperMaskRelAmpList, macInterface.UpperMaskRelAmpList);
            macInterface.UpperMaskTimePointsList = FlexCapCommonFunctions.SetParameterArrayToMac(upperMaskTimePointsList, macInterface.UpperMaskTimePointsList);
            macInterface.UpperMaskPoints = upperMaskPoints.Value;
            // Used as a time unit for both the requested and the trailing capture time. For
            // example, `PvT_CaptureNumFrames` = 2 gives `RequestedCaptureTime` = 2 ×
            // 0.000576923076923077 = 0.001153846153846154.
            const double bitPeriod = 0.000576923076923077;

            // The mask reference settings are bound on every call rather than cached in
            // `Initialize`. `maskRefPowerType` is kept in a local because the TSC-sync branch
            // below reads it again.
            IEnumParameter maskRefPowerType = DicUtil.SafeBind(m_Dict, "PvT_MaskRefPowerType", typeof(IEnumParameter)) as IEnumParameter;
            macInterface.MaskRefPowerType = (GsmMaskRefPowerType)maskRefPowerType.Value;

            IBooleanParameter maskRefPowerAuto = DicUtil.SafeBind(m_Dict, "PvT_MaskRefPowerAuto", typeof(IBooleanParameter)) as IBooleanParameter;
            macInterface.MaskRefPowerAuto = maskRefPowerAuto.Value;

            IDoubleParameter maskRefPower = DicUtil.SafeBind(m_Dict, "PvT_MaskRefPower", typeof(IDoubleParameter)) as IDoubleParameter;
            macInterface.MaskRefPower = maskRefPower.Value;

            IDoubleParameter maskRefOffset = DicUtil.SafeBind(m_Dict, "PvT_MaskRefOffset", typeof(IDoubleParameter)) as IDoubleParameter;
            macInterface.MaskRefOffset = maskRefOffset.Value;

            // Rebinding overwrites the field set in `Initialize`. Every later burst-type check in
            // this method uses this fresh binding.
            m_burstType = (IEnumParameter)DicUtil.SafeBind(m_Dict, "BurstType", typeof(IEnumParameter));
            macInterface.BurstType = (GsmBurstType)m_burstType.Value;

            bool isEdgeEvo = false;
            bool isEdgeEvoOsc = false;

            if (m_Dict != null)
            {
                // The parameter name contains spaces. Both EVO flags take its value. If `m_Dict`
                // is null, both keep their default of false.
                var _isEdgeEvoParam = (IBooleanParameter)DicUtil.SafeBind(m_Dict, "Edge Evo Enable", typeof(IBooleanParameter));
                isEdgeEvo = _isEdgeEvoParam.Value;
                isEdgeEvoOsc = _isEdgeEvoParam.Value;   // Osc is controlled by SSM when optimized
            }

            macInterface.IsEdgeEvo = isEdgeEvo;
            macInterface.IsEdgeEvoOsc = isEdgeEvoOsc;
            // Cleared on every call so the flag ends up true only when the TSC-sync branch below
            // sets it. A value from a previous configuration cannot carry over.
            macInterface.IsEstimatedCarrierPwrMode = false;

            // The dictionary enum is mapped onto the interface's own `BurstSyncType`. Each branch
            // also copies `TimeSlot` and `TimeSlotStateOn`, and only the non-TSC branch copies
            // `PvT_TimeSlotLength`.
            var burstSync = (GsmBurstSyncType)((IEnumParameter)DicUtil.SafeBind(m_Dict, "Burst Sync", typeof(IEnumParameter))).Value;
            switch (burstSync)
            {
                case GsmBurstSyncType.BurstSyncRfImpulse:
                    macInterface.BurstSync = MAC.PvT.BurstSyncType.BurstSyncRfImpulse;
                    macInterface.TimeSlot = ((IIntParameter)DicUtil.SafeBind(m_Dict, "TimeSlot", typeof(IIntParameter))).Value;
                    macInterface.TimeSlotStateOn = ((IBooleanParameter)DicUtil.SafeBind(m_Dict, "TimeSlotStateOn", typeof(IBooleanParameter))).Value;
                    break;
                case GsmBurstSyncType.BurstSyncNonTscSync:
                    macInterface.BurstSync = MAC.PvT.BurstSyncType.BurstSyncNonTscSync;
                    macInterface.TimeSlot = ((IIntParameter)DicUtil.SafeBind(m_Dict, "TimeSlot", typeof(IIntParameter))).Value;
                    macInterface.TimeSlotStateOn = ((IBooleanParameter)DicUtil.SafeBind(m_Dict, "TimeSlotStateOn", typeof(IBooleanParameter))).Value;
                    macInterface.TimeslotLength = (GsmTimeSlotLength)((IEnumParameter)DicUtil.SafeBind(m_Dict, "PvT_TimeSlotLength", typeof(IEnumParameter))).Value;
                    break;
                // Every value other than RF impulse and non-TSC falls through to TSC sync,
                // including any unrecognised value.
                default:
                    macInterface.BurstSync = MAC.PvT.BurstSyncType.BurstSyncTscSync;
                    // Estimated-carrier-power mode is enabled only in TSC sync with
                    // `Estimated_Carrier_Power` as the mask reference type. In the other sync
                    // modes that reference type leaves the flag false.
                    if ((GsmMaskRefPowerType)maskRefPowerType.Value == GsmMaskRefPowerType.Estimated_Carrier_Power)
                    {
                        macInterface.IsEstimatedCarrierPwrMode = true;
                    }
                    macInterface.TimeSlot = ((IIntParameter)DicUtil.SafeBind(m_Dict, "TimeSlot", typeof(IIntParameter))).Value;
                    macInterface.TimeSlotStateOn = ((IBooleanParameter)DicUtil.SafeBind(m_Dict, "TimeSlotStateOn", typeof(IBooleanParameter))).Value;
                    break;
            }

            // These timing values are read regardless of sync mode. Only `SlotMarginTime` is
            // copied straight through; the rest are combined below.
            var captureNumFrames = ((IIntParameter)DicUtil.SafeBind(m_Dict, "PvT_CaptureNumFrames", typeof(IIntParameter))).Value;
            double displayMarginTime = ((ITimeParameter)DicUtil.SafeBind(m_Dict, "PvT_DisplayMarginTime", typeof(ITimeParameter))).Value;
            double extraHeadingCaptureTime = ((ITimeParameter)DicUtil.SafeBind(m_Dict, "PvT_ExtraHeadingCaptureTime", typeof(ITimeParameter))).Value;

            double SlotMagTime = ((ITimeParameter)DicUtil.SafeBind(m_Dict, "PvT_SlotMarginTime", typeof(ITimeParameter))).Value;
            macInterface.SlotMarginTime = SlotMagTime;

            // `diff` holds the magnitude of a timing delay, and `addConstPeriodForOppPol` records
            // whether that delay was negative. Together they decide whether the magnitude
            // lengthens the heading or the trailing part of the capture.
            var addConstPeriodForOppPol = false;
            double diff = 0.0;

            // Branches on the `BurstSync` value written to the interface in the switch above.
            // Non-TSC uses the trigger delay; RF impulse and TSC both use `RFSyncDelay`.
            if (macInterface.BurstSync == MAC.PvT.BurstSyncType.BurstSyncNonTscSync)
            {
                bool triggerDelayState = ((IBooleanParameter)DicUtil.SafeBind(m_Dict, "Trigger Delay State", typeof(IBooleanParameter))).Value;
                if (triggerDelayState)
                {
                    double triggerDelay = ((ITimeParameter)DicUtil.SafeBind(m_Dict, "Trigger Delay", typeof(ITimeParameter))).Value;
                    double diff2 = triggerDelay;
                    // For example, a trigger delay of -0.00002 sets `diff` to 0.00002 and raises
                    // the flag. When the trigger delay state is off, `diff` stays 0 and the flag
                    // stays false.
                    if (diff2 < 0)
                    {
                        diff2 = -1 * diff2;
                        addConstPeriodForOppPol = true;
                    }
                    diff = diff2;
                }
            }
            else
            {
                // this is the value obtained from System--Calibration tab
                var rfSyncDelay = ((ITimeParameter)DicUtil.SafeBind(m_Dict, "RFSyncDelay", typeof(ITimeParameter))).Value;
                // Same sign handling as the trigger delay, applied to the calibration delay.
                double diff2 = rfSyncDelay;

                if (diff2 < 0)
                {
                    diff2 = -1 * diff2;
                    addConstPeriodForOppPol = true;
                }
                // The interface receives the signed delay. Only `diff` holds the absolute value.
                macInterface.RfSyncDelay = rfSyncDelay;
                diff = diff2;
            }

            macInterface.DisplayMarginTime = displayMarginTime;
            // The capture length is the frame count multiplied by `bitPeriod`; it does not depend
            // on `diff`.
            macInterface.RequestedCaptureTime = captureNumFrames * bitPeriod;

            // A negative delay adds its magnitude to the heading time. For example, with an extra
            // heading time of 0.0001 and `diff` of 0.00002, the result is 0.00012.
            if (addConstPeriodForOppPol)
            {
                macInterface.ExtraHeadingCaptureTime = extraHeadingCaptureTime + diff;
            }
            else
            {
                macInterface.ExtraHeadingCaptureTime = extraHeadingCaptureTime;
            }

            // The trailing time simplifies to `bitPeriod` − 2 × `displayMarginTime`, plus `diff`
            // only when the delay was not negative. So each delay magnitude lands on exactly one
            // side. For example, with a margin of 0.00001 and `diff` 0.000002:
            // 0.000576923076923077 − 0.00002 + 0.000002 = 0.000558923076923077.
            if (addConstPeriodForOppPol)
            {
                macInterface.ExtraTrailingCaptureTime = 2 * bitPeriod - 2 * displayMarginTime - bitPeriod;
            }
            else
            {
                macInterface.ExtraTrailingCaptureTime = 2 * bitPeriod - 2 * displayMarginTime - bitPeriod + diff;
            }

            // Read through the indexer with a hard cast rather than `SafeBind`, and converted to
            // `RBWType`.
            macInterface.FilterShape = (BriroDor.MAC.PhysicsEnums.RBWType)((IEnumParameter)m_Dict["PVT_IFFilterType"]).Value;
            macInterface.BurstSearchThreshold = ((IRelativeAmplitudeParameter)DicUtil.SafeBind(m_Dict, "BurstSearchThreshold", typeof(IRelativeAmplitudeParameter))).Value;

            // The external gain returned by `GetExtGainValue` is subtracted from the configured
            // floor. For example, a floor of -80 with a gain of 10 sends -90 to the interface.
            var noiseFloorVal = ((IAmplitudeParameter)DicUtil.SafeBind(m_Dict, "PvT_NoiseFloor", typeof(IAmplitudeParameter))).Value -
                                   InputOutputUtility.GetExtGainValue(m_Dict, true);
            macInterface.NoiseFloor = noiseFloorVal;
            // The measurement mode is always set to `Auto`, whatever the other settings are.
            macInterface.MeasMode = MAC.GmskEdgePvT.MeasModeEnum.Auto;
            // selectiveSyncForTscSyncFlag need to be set the same time via LTController in disp file
            if (burstSync == GsmBurstSyncType.BurstSyncTscSync)
            {
                // These TSC-specific settings are written only in TSC sync; otherwise the
                // interface keeps its previous values. The carrier bandpass filter is forced off
                // here.
                macInterface.TscStateAutoDet = ((IBooleanParameter)DicUtil.SafeBind(m_Dict, "TSCStateAutoDet", typeof(IBooleanParameter))).Value;
                macInterface.Carrier = (GsmCarrier)((IEnumParameter)DicUtil.SafeBind(m_Dict, "Carrier", typeof(IEnumParameter))).Value;
                macInterface.BurstAlign = (GsmBurstAlign)((IEnumParameter)DicUtil.SafeBind(m_Dict, "BurstAlign", typeof(IEnumParameter))).Value;
                macInterface.CarrierBandpassFilter = GsmCarrierBandpassFilter.Off;
                macInterface.Tsc = ((IIntParameter)DicUtil.SafeBind(m_Dict, "TSC", typeof(IIntParameter))).Value;
                macInterface.TscStateAutoDet = ((IBooleanParameter)DicUtil.SafeBind(m_Dict, "TSCStateAutoDet", typeof(IBooleanParameter))).Value;
            }

            // Depends only on the `TSCStateAutoDet` field bound in `Initialize`, whatever the sync
            // mode: 0 when auto-detection is on, 6 when it is off.
            var tscSyncMode = 0;
            if (!m_tscStateAutoDet.Value)
            {
                tscSyncMode = 6;
            }
            macInterface.TscSyncMode = tscSyncMode;

            // Each tail-bit string is passed with a family-specific integer: 12 and 15 for the
            // normal-burst QAM pair, and 8, 16 and 20 for the HSR QPSK, 16QAM and 32QAM pairs.
            macInterface.TailBitsNB16QAM_1 =
            GsmCommonUtilities.ArrangeTailBitsStrings(m_normal16qamTailBits1.Value.ToString(), 12);
            macInterface.TailBitsNB16QAM_2 =
                GsmCommonUtilities.ArrangeTailBitsStrings(m_normal16qamTailBits2.Value.ToString(), 12);
            macInterface.TailBitsNB32QAM_1 =
                GsmCommonUtilities.ArrangeTailBitsStrings(m_normal32qamTailBits1.Value.ToString(), 15);
            macInterface.TailBitsNB32QAM_2 =
                GsmCommonUtilities.ArrangeTailBitsStrings(m_normal32qamTailBits2.Value.ToString(), 15);
            macInterface.TailBitsHBQPSK_1 =
                GsmCommonUtilities.ArrangeTailBitsStrings(m_hsrQpskTailBits1.Value.ToString(), 8);
            macInterface.TailBitsHBQPSK_2 =
                GsmCommonUtilities.ArrangeTailBitsStrings(m_hsrQpskTailBits2.Value.ToString(), 8);
            macInterface.TailBitsHB16QAM_1 =
                GsmCommonUtilities.ArrangeTailBitsStrings(m_hsr16qamTailBits1.Value.ToString(), 16);
            macInterface.TailBitsHB16QAM_2 =
                GsmCommonUtilities.ArrangeTailBitsStrings(m_hsr16qamTailBits2.Value.ToString(), 16);
            macInterface.TailBitsHB32QAM_1 =
                GsmCommonUtilities.ArrangeTailBitsStrings(m_hsr32qamTailBits1.Value.ToString(), 20);
            macInterface.TailBitsHB32QAM_2 =
                GsmCommonUtilities.ArrangeTailBitsStrings(m_hsr32qamTailBits2.Value.ToString(), 20);

            // True only for the `GsmHsr` burst type. The combined `Edge` burst type leaves this
            // false even though it enables the HSR slot flags below.
            macInterface.HighSymbolRateModeFlag = (GsmBurstType)m_burstType.Value == GsmBurstType.GsmHsr;

            bool manualMethodOn = false;
            // Manual mode turns on as soon as either family is not automatic. For example,
            // `ModSchemeAuto` true with `ModSchemeHsrAuto` false gives `ManualMethodStateOn` true.
            if (m_modSchemeAuto.Value && m_modSchemeHsrAuto.Value)
            {
                macInterface.ManualMethodStateOn = false;
            }
            else
            {
                manualMethodOn = true;
                macInterface.ManualMethodStateOn = true;
            }
            // `ManualMethod` is copied even when manual mode is off.
            macInterface.ManualMethod = (GsmManualMethod)m_manualMethod.Value;
            // Only the four listed schemes set `ManualModSchemeForNormal`. Any other value, such
            // as `Osc_DeepLoop`, leaves the interface's previous setting in place.
            switch ((GsmModSchemeType)m_modScheme.Value)
            {
                case GsmModSchemeType.NormalGmsk:
                    macInterface.ManualModSchemeForNormal = GsmBurstMode.GsmModGmsk;
                    break;
                case GsmModSchemeType.Edge8Psk:
                    macInterface.ManualModSchemeForNormal = GsmBurstMode.EdgeMod8Psk;
                    break;
                case GsmModSchemeType.Edge16Qam:
                    macInterface.ManualModSchemeForNormal = GsmBurstMode.EdgeMod16Qam;
                    break;
                case GsmModSchemeType.Edge32Qam:
                    macInterface.ManualModSchemeForNormal = GsmBurstMode.EdgeMod32Qam;
                    break;
            }
            // As above, an HSR scheme outside the three cases leaves `ManualModSchemeForHsr`
            // unchanged.
            switch ((GsmHsrModSchemeType)m_modSchemeHsr.Value)
            {
                case GsmHsrModSchemeType.Qpsk:
                    macInterface.ManualModSchemeForHsr = GsmBurstMode.EdgeHbMod4Qam;
                    break;
                case GsmHsrModSchemeType.Qam16:
                    macInterface.ManualModSchemeForHsr = GsmBurstMode.EdgeHbMod16Qam;
                    break;
                case GsmHsrModSchemeType.Qam32:
                    macInterface.ManualModSchemeForHsr = GsmBurstMode.EdgeHbMod32Qam;
                    break;
            }

            // All nine demodulation flags are cleared first, so only the flags switched on below
            // are true. Nothing left over from an earlier call survives.
            if (manualMethodOn)
            {
                macInterface.DemodEdgeNb8PskSlot = false;
                macInterface.DemodEdgeNb16QamSlot = false;
                macInterface.DemodEdgeNb32QamSlot = false;
                macInterface.DemodEdgeHbQpskSlot = false;
                macInterface.DemodEdgeHb16QamSlot = false;
                macInterface.DemodEdgeHb32QamSlot = false;
                macInterface.DemodGsmNormalSlot = false;
                macInterface.DemodGsmAccessSlot = false;
                macInterface.DemodGsmSyncSlot = false;

                // SSM enables every slot type belonging to the burst family. The combined `Edge`
                // burst type enables both the normal-burst and HSR sets.
                if ((GsmManualMethod)m_manualMethod.Value == GsmManualMethod.SSM)
                {
                    if ((GsmBurstType)m_burstType.Value == GsmBurstType.GsmNormal || (GsmBurstType)m_burstType.Value == GsmBurstType.Edge)
                    {
                        macInterface.DemodGsmNormalSlot = true;
                        macInterface.DemodEdgeNb8PskSlot = true;
                        macInterface.DemodEdgeNb16QamSlot = true;
                        macInterface.DemodEdgeNb32QamSlot = true;
                    }
                    if ((GsmBurstType)m_burstType.Value == GsmBurstType.GsmAccess)
                    {
                        macInterface.DemodGsmAccessSlot = true;
                    }
                    if ((GsmBurstType)m_burstType.Value == GsmBurstType.GsmSync)
                    {
                        macInterface.DemodGsmSyncSlot = true;
                    }
                    if ((GsmBurstType)m_burstType.Value == GsmBurstType.GsmHsr || (GsmBurstType)m_burstType.Value == GsmBurstType.Edge)
                    {
                        macInterface.DemodEdgeHbQpskSlot = true;
                        macInterface.DemodEdgeHb16QamSlot = true;
                        macInterface.DemodEdgeHb32QamSlot = true;
                    }
                }
                else
                {
                    // Without SSM, each family enables only its chosen scheme. For example, an
                    // `Edge` burst with `Edge16Qam` and HSR `Qam32` enables exactly
                    // `DemodEdgeNb16QamSlot` and `DemodEdgeHb32QamSlot`.
                    if ((GsmBurstType)m_burstType.Value == GsmBurstType.GsmNormal || (GsmBurstType)m_burstType.Value == GsmBurstType.Edge)
                    {
                        // A normal-burst scheme outside the four cases, such as `Osc_DeepLoop`,
                        // enables no normal-burst demodulation flag.
                        switch ((GsmModSchemeType)m_modScheme.Value)
                        {
                            case GsmModSchemeType.NormalGmsk:
                                macInterface.DemodGsmNormalSlot = true;
                                break;
                            case GsmModSchemeType.Edge8Psk:
                                macInterface.DemodEdgeNb8PskSlot = true;
                                break;
                            case GsmModSchemeType.Edge16Qam:
                                macInterface.DemodEdgeNb16QamSlot = true;
                                break;
                            case GsmModSchemeType.Edge32Qam:
                                macInterface.DemodEdgeNb32QamSlot = true;
                                break;
                        }

                    }
                    if ((GsmBurstType)m_burstType.Value == GsmBurstType.GsmAccess)
                    {
                        macInterface.DemodGsmAccessSlot = true;
                    }
                    if ((GsmBurstType)m_burstType.Value == GsmBurstType.GsmSync)
                    {
                        macInterface.DemodGsmSyncSlot = true;
                    }
                    if ((GsmBurstType)m_burstType.Value == GsmBurstType.GsmHsr || (GsmBurstType)m_burstType.Value == GsmBurstType.Edge)
                    {
                        switch ((GsmHsrModSchemeType)m_modSchemeHsr.Value)
                        {
                            // Any HSR value other than `Qam16` or `Qam32` enables the QPSK slot.
                            case GsmHsrModSchemeType.Qpsk:
                            default:
                                macInterface.DemodEdgeHbQpskSlot = true;
                                break;
                            case GsmHsrModSchemeType.Qam16:
                                macInterface.DemodEdgeHb16QamSlot = true;
                                break;
                            case GsmHsrModSchemeType.Qam32:
                                macInterface.DemodEdgeHb32QamSlot = true;
                                break;
                        }
                    }
                }
            }
            else  // if manual method = auto
            {
                // Automatic mode clears the same nine flags and then enables every scheme of the
                // burst family.
                macInterface.DemodEdgeNb8PskSlot = false;
                macInterface.DemodEdgeNb16QamSlot = false;
                macInterface.DemodEdgeNb32QamSlot = false;
                macInterface.DemodEdgeHbQpskSlot = false;
                macInterface.DemodEdgeHb16QamSlot = false;
                macInterface.DemodEdgeHb32QamSlot = false;
                macInterface.DemodGsmNormalSlot = false;
                macInterface.DemodGsmAccessSlot = false;
                macInterface.DemodGsmSyncSlot = false;
                if ((GsmBurstType)m_burstType.Value == GsmBurstType.GsmNormal || (GsmBurstType)m_burstType.Value == GsmBurstType.Edge)
                {
                    macInterface.DemodEdgeNb8PskSlot = true;
                    macInterface.DemodEdgeNb16QamSlot = true;
                    macInterface.DemodEdgeNb32QamSlot = true;
                    macInterface.DemodGsmNormalSlot = true;
                }
                if ((GsmBurstType)m_burstType.Value == GsmBurstType.GsmHsr || (GsmBurstType)m_burstType.Value == GsmBurstType.Edge)
                {
                    macInterface.DemodEdgeHbQpskSlot = true;
                    macInterface.DemodEdgeHb16QamSlot = true;
                    macInterface.DemodEdgeHb32QamSlot = true;
                }
                // In automatic mode, access and sync bursts turn on `DemodGsmNormalSlot`.
                // `DemodGsmAccessSlot` and `DemodGsmSyncSlot` stay false here.
                if ((GsmBurstType)m_burstType.Value == GsmBurstType.GsmAccess || (GsmBurstType)m_burstType.Value == GsmBurstType.GsmSync)
                {
                    macInterface.DemodGsmNormalSlot = true;
                }
            }

            // Selective sync stays off unless all three conditions hold: TSC sync, manual mode and
            // the SSM method. In every other case the per-slot selection flags below are not
            // written at all.
            macInterface.SelectiveSyncForTscSyncFlag = false;
            if (burstSync == GsmBurstSyncType.BurstSyncTscSync && manualMethodOn == true && (GsmManualMethod)m_manualMethod.Value == GsmManualMethod.SSM)
            {
                macInterface.SelectiveSyncForTscSyncFlag = true;
                macInterface.SSyncTsc_selectNbGmskSlotFlag = false;
                macInterface.SSyncTsc_selectNb8PskSlotFlag = false;
                macInterface.SSyncTsc_selectNb16QamSlotFlag = false;
                macInterface.SSyncTsc_selectNb32QamSlotFlag = false;
                macInterface.SSyncTsc_selectHbQpskSlotFlag = false;
                macInterface.SSyncTsc_selectHb16QamSlotFlag = false;
                macInterface.SSyncTsc_selectHb32QamSlotFlag = false;
                macInterface.SSyncTsc_selectNbOscDLSlotFlag = false;
                macInterface.SSyncTsc_selectSyncGmskSlotFlag = false;
                macInterface.SSyncTsc_selectAccessGmskSlotFlag = false;
                macInterface.SSyncNonTsc_selectNsrOscDlFlag = false;

                // Inside selective sync, each family can still be automatic on its own. For
                // example, `ModSchemeAuto` true with `ModSchemeHsrAuto` false on an `Edge` burst
                // with HSR `Qam16` selects all five normal-burst flags plus only the HB 16QAM
                // flag.
                if ((GsmBurstType)m_burstType.Value == GsmBurstType.GsmNormal || (GsmBurstType)m_burstType.Value == GsmBurstType.Edge)
                {
                    if (m_modSchemeAuto.Value)
                    {
                        macInterface.SSyncTsc_selectNbGmskSlotFlag = true;
                        macInterface.SSyncTsc_selectNb8PskSlotFlag = true;
                        macInterface.SSyncTsc_selectNb16QamSlotFlag = true;
                        macInterface.SSyncTsc_selectNb32QamSlotFlag = true;
                        macInterface.SSyncTsc_selectNbOscDLSlotFlag = true;
                    }
                    else
                    {
                        // Unlike the demodulation switches, this one also maps `Osc_DeepLoop`, to
                        // its own selection flag.
                        switch ((GsmModSchemeType)m_modScheme.Value)
                        {
                            case GsmModSchemeType.Edge8Psk:
                                macInterface.SSyncTsc_selectNb8PskSlotFlag = true;
                                break;
                            case GsmModSchemeType.Edge16Qam:
                                macInterface.SSyncTsc_selectNb16QamSlotFlag = true;
                                break;
                            case GsmModSchemeType.Edge32Qam:
                                macInterface.SSyncTsc_selectNb32QamSlotFlag = true;
                                break;
                            case GsmModSchemeType.NormalGmsk:
                                macInterface.SSyncTsc_selectNbGmskSlotFlag = true;
                                break;
                            case GsmModSchemeType.Osc_DeepLoop:
                                macInterface.SSyncTsc_selectNbOscDLSlotFlag = true;
                                break;
                        }
                    }
                }
                if ((GsmBurstType)m_burstType.Value == GsmBurstType.GsmHsr || (GsmBurstType)m_burstType.Value == GsmBurstType.Edge)
                {
                    if (m_modSchemeHsrAuto.Value)
                    {
                        macInterface.SSyncTsc_selectHbQpskSlotFlag = true;
                        macInterface.SSyncTsc_selectHb16QamSlotFlag = true;
                        macInterface.SSyncTsc_selectHb32QamSlotFlag = true;
                    }
                    else
                    {
                        switch ((GsmHsrModSchemeType)m_modSchemeHsr.Value)
                        {
                            case GsmHsrModSchemeType.Qpsk:
                                macInterface.SSyncTsc_selectHbQpskSlotFlag = true;
                                break;
                            case GsmHsrModSchemeType.Qam16:
                                macInterface.SSyncTsc_selectHb16QamSlotFlag = true;
                                break;
                            case GsmHsrModSchemeType.Qam32:
                                macInterface.SSyncTsc_selectHb32QamSlotFlag = true;
                                break;
                        }
                    }
                }
                // An access burst in manual mode is selected only when the normal scheme is
                // `NormalGmsk`; other schemes leave its flag false.
                if ((GsmBurstType)m_burstType.Value == GsmBurstType.GsmAccess)
                {
                    if (m_modSchemeAuto.Value)
                    {
                        macInterface.SSyncTsc_selectAccessGmskSlotFlag = true;
                    }
                    else
                    {
                        switch ((GsmModSchemeType)m_modScheme.Value)
                        {
                            case GsmModSchemeType.NormalGmsk:
                                macInterface.SSyncTsc_selectAccessGmskSlotFlag = true;
                                break;
                        }
                    }
                }
                // The same rule applies to sync bursts.
                if ((GsmBurstType)m_burstType.Value == GsmBurstType.GsmSync)
                {
                    if (m_modSchemeAuto.Value)
                    {
                        macInterface.SSyncTsc_selectSyncGmskSlotFlag = true;
                    }
                    else
                    {

                        switch ((GsmModSchemeType)m_modScheme.Value)
                        {
                            case GsmModSchemeType.NormalGmsk:
                                macInterface.SSyncTsc_selectSyncGmskSlotFlag = true;
                                break;
                        }
                    }
                }
            }

            // The non-TSC selective-sync flag is set to false on every call, with no condition
            // that can raise it.
            macInterface.SelectiveSyncForNonTscSyncFlag = false;

            // Maps the enum to a consecutive index, from 0 for `_0_25_GssH10` to 4 for
            // `_0_45_GssH3`.
            switch ((GsmHsrPulseShapeFilter)m_hsrPulseShapeFilter.Value)
            {
                case GsmHsrPulseShapeFilter._0_25_GssH10:
                    macInterface.HsrPulseShapeFilter = 0;
                    break;
                case GsmHsrPulseShapeFilter._0_3_GssH6:
                    macInterface.HsrPulseShapeFilter = 1;
                    break;
                case GsmHsrPulseShapeFilter._0_35_GssH5:
                    macInterface.HsrPulseShapeFilter = 2;
                    break;
                case GsmHsrPulseShapeFilter._0_4_GssH4:
                    macInterface.HsrPulseShapeFilter = 3;
                    break;
                case GsmHsrPulseShapeFilter._0_45_GssH3:
                    macInterface.HsrPulseShapeFilter = 4;
                    break;
                // Unknown filter values get index 0, the same as the first case.
                default:
                    macInterface.HsrPulseShapeFilter = 0;
                    break;
            }

            // Starts at 3 and changes only in non-TSC and RF-impulse sync. TSC sync always sends
            // 3.
            var codeWordLength = 3;
            if (burstSync == GsmBurstSyncType.BurstSyncNonTscSync || burstSync == GsmBurstSyncType.BurstSyncRfImpulse)
            {
                // HSR bursts take the length from the HSR scheme: `Qpsk` gives 2, `Qam16` gives 4
                // and `Qam32` gives 5. A value outside these three keeps the starting 3.
                if ((GsmBurstType)m_burstType.Value == GsmBurstType.GsmHsr)
                {
                    switch ((GsmHsrModSchemeType)m_modSchemeHsr.Value)
                    {
                        case GsmHsrModSchemeType.Qpsk:
                            codeWordLength = 2;
                            break;
                        case GsmHsrModSchemeType.Qam16:
                            codeWordLength = 4;
                            break;
                        case GsmHsrModSchemeType.Qam32:
                            codeWordLength = 5;
                            break;
                    }
                }
                else
                {
                    // All other burst types, including `Edge`, use the normal scheme. For example,
                    // RF-impulse sync with `Edge16Qam` gives 4, and `NormalGmsk` gives 1.
                    switch ((GsmModSchemeType)m_modScheme.Value)
                    {
                        case GsmModSchemeType.NormalGmsk:
                            codeWordLength = 1;
                            break;
                        case GsmModSchemeType.Osc_DeepLoop:
                            codeWordLength = 2;
                            break;
                        case GsmModSchemeType.Edge8Psk:
                            codeWordLength = 3;
                            break;
                        case GsmModSchemeType.Edge16Qam:
                            codeWordLength = 4;
                            break;
                        case GsmModSchemeType.Edge32Qam:
                            codeWordLength = 5;
                            break;

                    }
                }
            }
            // Written last, after both the sync mode and the burst type have been settled above.
            macInterface.CodeWordLength = codeWordLength;
        }
        #endregion
    }
}
