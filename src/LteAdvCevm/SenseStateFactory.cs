/*
 * Creates all sense-side settings of the carrier-aggregation EVM measurement in one constructor.
 * These cover averaging, measurement method, hardbop diagnostics, SAMM result enable and
 * output-selection arrays, component-carrier selectors, internal preamp, RF bandwidth center,
 * per-carrier auto-range and an NB-IoT result enable array. Array sizes and per-element defaults
 * come from the ResultHelper passed in, so each array's length follows one of its result counts.
 * User settings get SCPI commands under the [:SENSe]:CEVM root and diagnostics under
 * :DIAGnostic:CEVM. CreateBoolParamArray builds every boolean array, after which the constructor
 * may override its save/recall type or element defaults.
 */
using System.ComponentModel;
using Keysight.SA.Data;
using BriroDor.Application;
using BriroDor.Measurements.Lte;
using BriroDor.Measurements.LteAdvCommon;
using BriroDor.Measurements.LteAdvEvmCommon;
using Agilent.SAPhysics.Interfaces1;
using Agilent.SAPhysics.Interfaces17;
using BriroDor.Physics;
using BriroDor.InstInterfaces;
using BriroDor.Utils;
using System;
using BriroDor.Types;
using Common.DR;

using BriroDor.MacUtilities;
using BriroDor.Physics;
using BriroDor.PlatformDatabase;



namespace BriroDor.Measurements.LteAdvCevm
{ 
    [DesignerCategory("")]
    public class SenseStateFactory : StateFactoryBase
    {
        #region Fields

        private IIntParameter m_averageNumber;
        private IBooleanParameter m_averageState;
        private IBooleanParameterArray m_sammGeneralCategoryEnableArray;
        private IBooleanParameterArray m_sammGeneralMeasEnableArray;
        private IBooleanParameterArray m_dlResultSelectionArray;
        private IBooleanParameterArray m_ulResultSelectionArray;
        private IBooleanParameter m_dlResultSelectionAll;
        private IBooleanParameter m_ulResultSelectionAll;
        private IBooleanParameter m_crossCCResultsEnable;
        private IBooleanParameterArray m_sammCrossCCMeasEnableArray;
        private IEnumParameter m_copyToCC;
        private IEnumParameter m_selectedComponentCarrier;
        private IBooleanParameter m_internalPreamp;
        private IEnumParameter m_internalPreampBand;
        private IEnumParameter m_measMethod;
        private IBooleanParameter m_diagHardbopHold;
        private IBooleanParameter m_diagHardbopOnly;
        private IBooleanParameter m_diagLimitedModeNoSync;
        private IIntParameter m_diagHardbopRegOutputSelect;
        private FrequencyParameter _rfbwCenter;
        private IEnumParameter _autoRangeForCC;
        private IBooleanParameterArray _NBIoTsammGeneralMeasEnableArray;

        #endregion

        /// <summary>
        /// Root node for the hardbop and limited-mode diagnostic commands, separate from the sense
        /// root used for user-facing settings.
        /// </summary>
        private string HARDBOP_DIAG_NODE = ":DIAGnostic:CEVM";

        #region Constructor
        public SenseStateFactory(ResultHelper results)
            : base("SenseStateFactory")
        {
            // Sense root shared by the averaging, method, copy, selection and range commands; in
            // SCPI the bracketed SENSe keyword is optional.
            string scpiCmd = "[:SENSe]:CEVM";

            // The average/hold count allows 1 to 10000 with a default of 10; the limits are set
            // through the INumericParameter<int> view of the parameter.
            m_averageNumber = new IntParameter();
            m_averageNumber.Key = "Lte Adv Avg/Hold Number";
            m_averageNumber.DefaultValue = 10;
            ((DataObject)m_averageNumber).DisplayName = "Lte Adv Avg/Hold Number";
            ((INumericParameter<int>)m_averageNumber).MinValue = 1;
            ((INumericParameter<int>)m_averageNumber).MaxValue = 10000;
            ((ISetting)m_averageNumber).SaveRecallType = 22;
            SetScpiCommand(m_averageNumber, scpiCmd + ":AVERage:COUNt");

            m_averageState = new BooleanParameter();
            m_averageState.Key = "Lte Adv Avg/Hold State";
            m_averageState.DefaultValue = false;
            ((ISetting)m_averageState).SaveRecallType = 22;
            SetScpiCommand(m_averageState, scpiCmd + ":AVERage[:STATe]");

            // The measurement method offers exactly two members, Normal and Fast, with SCPI forms
            // NORMal and FAST, and defaults to Normal.
            m_measMethod = new EnumParameter<MeasMethodType>(false, null);
            m_measMethod.CustomerVisible = true;
            m_measMethod.DefaultValue = MeasMethodType.NORMAL;
            m_measMethod.DisabledErrorMessage = "";
            m_measMethod.FormatProvider = null;
            m_measMethod.Key = "MeasMethod";
            m_measMethod.Members.Add(new EnumMemberInfo(MeasMethodType.NORMAL, "Normal", "NORMal", 1, true));
            m_measMethod.Members.Add(new EnumMemberInfo(MeasMethodType.FAST, "Fast", "FAST", 2, true));

            ((ISetting)m_measMethod).SaveRecallType = 22;
            SetScpiCommand(m_measMethod, scpiCmd + ":METHod");

            #region Hardbop Diagnosis

            // The diagnostic flags start false, with Value copied from the default so they read
            // false before anything is recalled or sent.
            m_diagHardbopHold = new BooleanParameter();
            m_diagHardbopHold.Key = "DiagHardbopHold";
            m_diagHardbopHold.DefaultValue = false;
            m_diagHardbopHold.Value = m_diagHardbopHold.DefaultValue;
            ((ISetting)m_diagHardbopHold).SaveRecallType = 0;
            SetScpiCommand(m_diagHardbopHold, HARDBOP_DIAG_NODE + ":HARDbop:HOLD");

            m_diagHardbopOnly = new BooleanParameter();
            m_diagHardbopOnly.Key = "DiagHardbopOnly";
            m_diagHardbopOnly.DefaultValue = false;
            m_diagHardbopOnly.Value = m_diagHardbopOnly.DefaultValue;
            ((ISetting)m_diagHardbopOnly).SaveRecallType = 2;
            SetScpiCommand(m_diagHardbopOnly, HARDBOP_DIAG_NODE + ":HARDbop:HWONly");
            
            m_diagLimitedModeNoSync = new BooleanParameter();
            m_diagLimitedModeNoSync.Key = "DiagLimitedModeNoSync";
            m_diagLimitedModeNoSync.DefaultValue = false;
            m_diagLimitedModeNoSync.Value = m_diagLimitedModeNoSync.DefaultValue;
            ((ISetting)m_diagLimitedModeNoSync).SaveRecallType = 22;
            SetScpiCommand(m_diagLimitedModeNoSync, HARDBOP_DIAG_NODE + ":LMODe:NOSYnc");

            // The register output selector starts at -999 and, like the other hardbop entries, is
            // addressed under the diagnostic node.
            m_diagHardbopRegOutputSelect = new IntParameter();
            m_diagHardbopRegOutputSelect.Key = "DiagHardbopRegOutputSelect";
            m_diagHardbopRegOutputSelect.DefaultValue = -999;
            m_diagHardbopRegOutputSelect.Value = m_diagHardbopRegOutputSelect.DefaultValue;
            ((ISetting)m_diagHardbopRegOutputSelect).SaveRecallType = 2;
            SetScpiCommand(m_diagHardbopRegOutputSelect, HARDBOP_DIAG_NODE + ":HARDbop:OUTSelect");

            #endregion

            // Five category display flags, all defaulting to true.
            m_sammGeneralCategoryEnableArray =
                CreateBoolParamArray( "SammGeneralCategoryEnable",
                                      " SAMM General Category Display Enable",
                                      5,
                                      true);

            // Replaces the InstState save type that CreateBoolParamArray assigned with the numeric
            // type 2; the general and NB-IoT enable arrays do the same.
            m_sammGeneralCategoryEnableArray.SaveRecallType = 2;

            //
            // Create boolean parameter array for SAMM meas enable & output selection
            //
            m_sammGeneralMeasEnableArray =
                CreateBoolParamArray( "SammGeneralMeasEnable",
                                      "Dummy",
                                      results.ResultCount,
                                      true );
            m_sammGeneralMeasEnableArray.SaveRecallType = 2;

            // Replaces the array-wide true default element by element: downlink results default on
            // and all others off. For example, an index for which IsDownlinkResult returns false
            // starts unselected.
            for ( int i = 0; i < results.ResultCount; i++ )
            {
                m_sammGeneralMeasEnableArray[i].DefaultValue = results.IsDownlinkResult(i);
            }
            // Create boolean parameter array for DL result output selection
            m_dlResultSelectionArray =
                CreateBoolParamArray( "DlResultSelectionArray",
                                      "DL Result Output Selection",
                                      results.DownlinkResultCount,
                                      true );

            // Create boolean parameter array for UL result output selection
            m_ulResultSelectionArray =
               CreateBoolParamArray( "UlResultSelectionArray",
                                    "Uplink Result Output Selection",
                                    results.UplinkResultCount,
                                    true );

            // The DL and UL selection arrays are sized by the helper's downlink and uplink counts
            // rather than by ResultCount, and keep the InstState save type.
            m_dlResultSelectionArray.SaveRecallType = SaveRecallState.InstState;
            m_ulResultSelectionArray.SaveRecallType = SaveRecallState.InstState;
            //
            // SAMM result selector of All
            //
            m_dlResultSelectionAll = new BooleanParameter();
            // The select-all flags for each direction default to true, matching the true default
            // of every entry in the selection arrays.
            m_dlResultSelectionAll.Key = "DlResultSelectionAll";
            m_dlResultSelectionAll.DefaultValue = true;
            m_dlResultSelectionAll.Value = m_dlResultSelectionAll.DefaultValue;
            ((ISetting)m_dlResultSelectionAll).SaveRecallType = 22;

            m_ulResultSelectionAll = new BooleanParameter();
            m_ulResultSelectionAll.Key = "UlResultSelectionAll";
            m_ulResultSelectionAll.DefaultValue = true;
            m_ulResultSelectionAll.Value = m_ulResultSelectionAll.DefaultValue;
            ((ISetting)m_ulResultSelectionAll).SaveRecallType = 22;

            //
            // SAMM Cross Carrier result category selector
            //
            m_crossCCResultsEnable = new BooleanParameter();
            // The cross-carrier category starts off, while its result array, sized by
            // CrossCCResultCount, defaults every entry to true.
            m_crossCCResultsEnable.Key = "CrossCarrierCategoryEnable";
            m_crossCCResultsEnable.DefaultValue = false;
            m_crossCCResultsEnable.Value = m_crossCCResultsEnable.DefaultValue;
            ((ISetting)m_crossCCResultsEnable).SaveRecallType = SaveRecallState.InstState;

            //
            // Create boolean parameter array for SAMM Cross Carrier meas enable & output selection
            //
            m_sammCrossCCMeasEnableArray =
            CreateBoolParamArray( "CrossCarrierMeasEnable",
                                  "Cross-carrier Result Output Selection",
                                  results.CrossCCResultCount,
                                  true );

            m_sammCrossCCMeasEnableArray.SaveRecallType = SaveRecallState.InstState;

            #region Selected Component Carrier
            // The copy target defaults to All but starts disabled. SetCarrierState on the common
            // carrier dependency is called with 0 here and with 1 for the selected-carrier and
            // auto-range parameters.
            m_copyToCC = new EnumParameter<LteAdvExtendedCarrier>();
            m_copyToCC.Key = "CevmCopyToComponentCarrier";
            m_copyToCC.DefaultValue = LteAdvExtendedCarrier.All;
            m_copyToCC.Value = m_copyToCC.DefaultValue;
            // "All" selection is available only in RXALL mode
            m_copyToCC.DefaultEnableState = false;
            m_copyToCC.Enabled = m_copyToCC.DefaultEnableState;
            ((ISetting)m_copyToCC).SaveRecallType = SaveRecallState.InstState;
            SetScpiCommand(m_copyToCC, scpiCmd + ":COPY");
            ComponentCarrierCommonDepInfo.SetCarrierState(m_copyToCC, 0, true);

            // The selected carrier defaults to CC0 and is exposed as :SELected under the sense
            // root.
            m_selectedComponentCarrier = new EnumParameter<LteAdvComponentCarrier>();
            m_selectedComponentCarrier.Key = "CevmSelectedComponentCarrier";
            m_selectedComponentCarrier.DefaultValue = LteAdvComponentCarrier.CC0;
            m_selectedComponentCarrier.Value = m_selectedComponentCarrier.DefaultValue;
            ((ISetting)m_selectedComponentCarrier).SaveRecallType = SaveRecallState.InstState;
            SetScpiCommand(m_selectedComponentCarrier, scpiCmd + ":SELected");
            ComponentCarrierCommonDepInfo.SetCarrierState(m_selectedComponentCarrier, 1, true);
            #endregion

            #region Internal Preamp
            m_internalPreamp = new BooleanParameter();
            m_internalPreamp.Key = "Internal Preamp";
            // The message shown when the preamp is disabled comes from the shared common
            // resources.
            m_internalPreamp.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.InternalPreampIsNotAvailable);
            m_internalPreamp.DefaultValue = false;
            m_internalPreamp.Value = m_internalPreamp.DefaultValue;
            ((ISetting)m_internalPreamp).SaveRecallType = SaveRecallState.InstState;
            // The preamp state and band commands are bound only when IoUtils reports an internal
            // preamp. Otherwise both parameters still exist with their defaults but have no SCPI
            // command.
            if (IoUtils.InternalPreampAvailable)
            {
                SetScpiCommand(m_internalPreamp, ScpiStrings.SensPowRfGainStat);
            }

            m_internalPreampBand = new EnumParameter<PreampBand>();
            m_internalPreampBand.Key = "Internal Preamp Band";
            m_internalPreampBand.DefaultValue = PreampBand.NormalBand;
            m_internalPreampBand.Value = m_internalPreampBand.DefaultValue;
            ((ISetting)m_internalPreampBand).SaveRecallType = SaveRecallState.InstState;
            if (IoUtils.InternalPreampAvailable)
            {
                SetScpiCommand(m_internalPreampBand, ScpiStrings.SensPowRfGainBand);
            }
            #endregion

            #region RFBW
            
            // The RF bandwidth center frequency uses SaveRecallState.NONE and gets no SCPI command
            // or default here.
            _rfbwCenter = new FrequencyParameter();
            _rfbwCenter.Key = "LteAdvRFBWCenterFrequency";
            ((ISetting)_rfbwCenter).SaveRecallType = SaveRecallState.NONE;

            // The carrier used for range optimisation defaults to CC0 and is set through
            // :RANGe:OPTimize under the sense root.
            _autoRangeForCC = new EnumParameter<LteAdvExtendedCarrier>();
            _autoRangeForCC.Key = "Auto Range For CC";
            _autoRangeForCC.DefaultValue = LteAdvExtendedCarrier.CC0;
            _autoRangeForCC.Value = _autoRangeForCC.DefaultValue;
            ((ISetting)_autoRangeForCC).SaveRecallType = 22;
            SetScpiCommand(_autoRangeForCC, scpiCmd + ":RANGe:OPTimize");
            ComponentCarrierCommonDepInfo.SetCarrierState(_autoRangeForCC, 1, true);

            #endregion

            #region NB-IoT Display Mode
            // NB-IoT counterpart of the general enable array, with the same size and save type,
            // but its per-element defaults come from IsNBIoTDownlinkResult.
            _NBIoTsammGeneralMeasEnableArray = CreateBoolParamArray("NBIoTSammGeneralMeasEnable",
                                      "Dummy",
                                      results.ResultCount,
                                      true);
            _NBIoTsammGeneralMeasEnableArray.SaveRecallType = 2;

            for (int i = 0; i < results.ResultCount; i++)
            {
                _NBIoTsammGeneralMeasEnableArray[i].DefaultValue = results.IsNBIoTDownlinkResult(i);
            }
            #endregion

        }
        #endregion

        #region CreateBoolParamArray

        /// <summary>
        /// Builds a boolean array with the given key and size, then sets the array-wide default and
        /// the InstState save type. Every element gets the same display name, so entries differ
        /// only by index. A size of 0 yields an empty array, and the naming loop does nothing.
        /// </summary>
        public static IBooleanParameterArray CreateBoolParamArray( string key,
                                                                   string dispKey,
                                                                   int size,
                                                                   bool def )
        {
            IBooleanParameterArray returnValue = new BooleanParameterArray();
            ((ISetting)returnValue).Key = key;
            ((IParameterArray)returnValue).Size = size;
            ((IParameterArray<bool>)returnValue).DefaultValue = def;
            ((ISetting)returnValue).SaveRecallType = SaveRecallState.InstState;

            for ( int i = 0; i < ((IParameterArray)returnValue).Size; i++ )
            {
                ((IDataObject)returnValue[i]).DisplayName = dispKey;
            }

            return returnValue;
        }
        #endregion
    }
}
