/*
 * Builds and configures the parameter objects for a power-versus-time measurement setup. The
 * parameters are the slot count, three hidden timing margins, a noise floor, the trace length, the
 * mask choice and the custom lower and upper mask lists. The constructor runs three steps in a
 * fixed order: create and describe each parameter, assign its lookup key from the constant table
 * at the bottom of the file, then set default values and limits. Later steps use fields that only
 * the first step assigns. NameStringMeasSetup holds these keys and other key strings as
 * compile-time constants.
 */
using Keysight.Ccl.Api.UI;

using BriroDor.Application;
using Keysight.SA.Data;
using Keysight.SA.Hooks;

namespace BriroDor.Measurements.TdPvT
{
    using BriroDor.InstInterfaces;

    /// <summary>
    /// Setup state factory for T-Domain PvT Meaurement
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class StateFactoryMeasSetup : StateFactoryBase
    {
        #region Private Fields

        /// <summary>
        /// Count of measured time slots, limited to 1 through 9 with a default of 1 by
        /// SetMinMaxDefValue.
        /// </summary>
        private IIntParameter m_slotNum;

        /// <summary>
        /// The display margin and the extra heading and trailing capture times are hidden from the
        /// user (CustomerVisible false, empty DisplayName). They are still saved and recalled with
        /// the configuration template.
        /// </summary>
        private ITimeParameter m_displayMarginTime;
        private ITimeParameter m_extraHeadingCaptureTime;
        private ITimeParameter m_extraTrailingCaptureTime;
        /// <summary>
        /// Noise floor is held internally in dBm and ranges from -200 to 0.
        /// </summary>
        private IAmplitudeParameter m_noiseFloor;
        /// <summary>
        /// Number of points in the result trace, 500 through 20000, default 2000.
        /// </summary>
        private IIntParameter m_pointsInResultTrace;
        /// <summary>
        /// Chooses between the standard mask and the custom lists below. Its default, Standard, is
        /// set in SetMinMaxDefValue.
        /// </summary>
        private IEnumParameter m_maskSelection;

        //  Mask

        private IListParameter m_custLowMaskAbs;
        private IListParameter m_custLowMaskRel;
        private IListParameter m_custLowMaskTime;
        /// <summary>
        /// Each mask point count defaults to 4, the same as the number of entries in each default
        /// list built in Initialize.
        /// </summary>
        private IIntParameter m_custLowMaskPoint;
        private IListParameter m_custUpMaskAbs;
        private IListParameter m_custUpMaskRel;
        private IListParameter m_custUpMaskTime;
        private IIntParameter m_custUpMaskPoint;

        #endregion Private Fields

        #region Public Constructors

        /// <summary>
        /// The order matters: BindKey and SetMinMaxDefValue dereference fields that Initialize
        /// creates, so calling either one first would throw a NullReferenceException.
        /// </summary>
        public StateFactoryMeasSetup(IDataDictionary data)
            : base("MeasSetupParamsStateFactory")
        {
            Initialize(data);
            BindKey();
            SetMinMaxDefValue();
        }

        #endregion Public Constructors

        #region Private Methods

        /// <summary>
        /// Initialize all the parameter object
        /// </summary>
        /// <param name="data"></param>
        private void Initialize(IDataDictionary data)
        {
            // Scratch buffer that is refilled with a new constant before each custom-mask default
            // is built. Its length of 4 matches the default point count of 4.
            double[] maskArray = new double[4];

            // Every parameter object is created before any property is set, so the configuration
            // blocks below can run in any order.
            m_slotNum = new IntParameter();
            m_displayMarginTime = new TimeParameter();
            m_extraHeadingCaptureTime = new TimeParameter();
            m_extraTrailingCaptureTime = new TimeParameter();
            m_noiseFloor = new AmplitudeParameter();
            m_pointsInResultTrace = new IntParameter();
            m_maskSelection = new EnumParameter<MaskSelection>();

            //  Custom Mask

            m_custLowMaskAbs = new ListParameter();
            m_custLowMaskRel = new ListParameter();
            m_custLowMaskTime = new ListParameter();
            m_custLowMaskPoint = new IntParameter();
            m_custUpMaskAbs = new ListParameter();
            m_custUpMaskRel = new ListParameter();
            m_custUpMaskTime = new ListParameter();
            m_custUpMaskPoint = new IntParameter();

            // FormatString "{0:D}" shows the slot count as a plain integer, followed by the
            // "slots" suffix.
            m_slotNum.CustomerVisible = true;
            m_slotNum.DisplayName = "Measured Time Slots";
            m_slotNum.EntryQuantizer = null;
            m_slotNum.FormatString = "{0:D}";
            m_slotNum.FormattedValue = "1";
            m_slotNum.SaveRecallType = SaveRecallType.ConfigurationTemplate;
            m_slotNum.FormattedValueSuffix = "slots";
            // The slot count uses the two-argument SetScpiCommand overload. The mask parameters
            // below pass two extra boolean flags.
            SetScpiCommand(m_slotNum, "[:SENSe]:PVTime:SWEep:TIME");

            // Hidden time parameters are formatted with "{0:A3}s" and reject NaN. DynamicMin and
            // DynamicMax are cleared, so only the fixed limits from SetMinMaxDefValue apply.
            m_displayMarginTime.CustomerVisible = false;
            m_displayMarginTime.DisplayName = "";
            m_displayMarginTime.DynamicMax = null;
            m_displayMarginTime.DynamicMin = null;
            m_displayMarginTime.EntryQuantizer = null;
            m_displayMarginTime.FormatString = "{0:A3}s";
            // This formatted "100 ns" is written before SetMinMaxDefValue runs, so the later Value
            // assignment of 200e-6 is the last value written during construction. The same holds
            // for the two capture times.
            m_displayMarginTime.FormattedValue = "100 ns";
            m_displayMarginTime.NanAllowed = false;
            m_displayMarginTime.SaveRecallType = SaveRecallType.ConfigurationTemplate;

            m_extraHeadingCaptureTime.CustomerVisible = false;
            m_extraHeadingCaptureTime.DisplayName = "";
            m_extraHeadingCaptureTime.DynamicMax = null;
            m_extraHeadingCaptureTime.DynamicMin = null;
            m_extraHeadingCaptureTime.EntryQuantizer = null;
            m_extraHeadingCaptureTime.FormatString = "{0:A3}s";
            m_extraHeadingCaptureTime.FormattedValue = "100 ns";
            m_extraHeadingCaptureTime.NanAllowed = false;
            m_extraHeadingCaptureTime.SaveRecallType = SaveRecallType.ConfigurationTemplate;

            m_extraTrailingCaptureTime.CustomerVisible = false;
            m_extraTrailingCaptureTime.DisplayName = "";
            m_extraTrailingCaptureTime.DynamicMax = null;
            m_extraTrailingCaptureTime.DynamicMin = null;
            m_extraTrailingCaptureTime.EntryQuantizer = null;
            m_extraTrailingCaptureTime.FormatString = "{0:A3}s";
            m_extraTrailingCaptureTime.FormattedValue = "100 ns";
            m_extraTrailingCaptureTime.NanAllowed = false;
            m_extraTrailingCaptureTime.SaveRecallType = SaveRecallType.ConfigurationTemplate;

            // Unlike the three time parameters above, the noise floor is visible and gets no
            // explicit SetScpiCommand call here.
            m_noiseFloor.CustomerVisible = true;
            m_noiseFloor.DisplayName = "Noise Floor";
            m_noiseFloor.DynamicMax = null;
            m_noiseFloor.DynamicMin = null;
            m_noiseFloor.EntryQuantizer = null;
            m_noiseFloor.FormatString = "{0:A5}dBm";
            m_noiseFloor.FormattedValue = "-60.0 dBm";
            m_noiseFloor.InternalUnit = AntennaAmplitudeUnit.dBm;
            m_noiseFloor.NanAllowed = false;
            m_noiseFloor.SaveRecallType = SaveRecallType.ConfigurationTemplate;
            //amplitude quantities are automatically convert the default scpi command 
            //from the value in internalunit and the unit specified in the parameter object
            //the client can override this behavior 
            //scpi pattern not necessary. we only do the convertion

            m_pointsInResultTrace.CustomerVisible = true;
            // Visible with an integer format. The formatted "2000" matches the default that
            // SetMinMaxDefValue sets later.
            m_pointsInResultTrace.DisplayName = "Points In Trace";
            m_pointsInResultTrace.EntryQuantizer = null;
            m_pointsInResultTrace.FormatString = "{0:D}";
            m_pointsInResultTrace.FormattedValue = "2000";
            m_pointsInResultTrace.SaveRecallType = SaveRecallType.ConfigurationTemplate;

            // Only save/recall behaviour and the SCPI mnemonic are set here. The enum default and
            // current value come from SetMinMaxDefValue.
            m_maskSelection.SaveRecallType = SaveRecallType.ConfigurationTemplate;
            SetScpiCommand(m_maskSelection, "[:SENSe]:PVTime:MASK:SELect", true, true);

            //  ********************** Custom Mask ***************************
            for (int ii = 0; ii < 4; ii++)
            {
                // Lower absolute mask default: four entries of -200, the same as the noise floor
                // minimum.
                maskArray[ii] = -200;
            }
            m_custLowMaskAbs.DefaultValue = new ListValue(maskArray);
            m_custLowMaskAbs.SaveRecallType = SaveRecallType.ConfigurationTemplate;
            SetScpiCommand(m_custLowMaskAbs, "[:SENSe]:PVTime:MASK:LIST:LOWer:ABSolute", true, true);

            for (int ii = 0; ii < 4; ii++)
            {
                // Lower relative mask default: four entries of 100.
                maskArray[ii] = 100;
            }
            m_custLowMaskRel.DefaultValue = new ListValue(maskArray);
            m_custLowMaskRel.SaveRecallType = SaveRecallType.ConfigurationTemplate;
            SetScpiCommand(m_custLowMaskRel, "[:SENSe]:PVTime:MASK:LIST:LOWer:RELative", true, true);

            for (int ii = 0; ii < 4; ii++)
            {
                // Lower mask time default: four entries of 0.
                maskArray[ii] = 0;
            }
            m_custLowMaskTime.DefaultValue = new ListValue(maskArray);
            m_custLowMaskTime.SaveRecallType = SaveRecallType.ConfigurationTemplate;
            SetScpiCommand(m_custLowMaskTime, "[:SENSe]:PVTime:MASK:LIST:LOWer:TIME", true, true);

            // Point count default of 4 agrees with the four-entry lists above. The point counts
            // pass false as the first SCPI flag, where the list parameters pass true.
            m_custLowMaskPoint.DefaultValue = 4;
            m_custLowMaskPoint.SaveRecallType = SaveRecallType.ConfigurationTemplate;
            SetScpiCommand(m_custLowMaskPoint, "[:SENSe]:PVTime:MASK:LIST:LOWer:POINts", false, true);

            for (int ii = 0; ii < 4; ii++)
            {
                // The upper mask repeats the lower mask defaults: -200 absolute, 100 relative, 0
                // time, each with four entries.
                maskArray[ii] = -200;
            }
            m_custUpMaskAbs.DefaultValue = new ListValue(maskArray);
            m_custUpMaskAbs.SaveRecallType = SaveRecallType.ConfigurationTemplate;
            SetScpiCommand(m_custUpMaskAbs, "[:SENSe]:PVTime:MASK:LIST:UPPer:ABSolute", true, true);

            for (int ii = 0; ii < 4; ii++)
            {
                maskArray[ii] = 100;
            }
            m_custUpMaskRel.DefaultValue = new ListValue(maskArray);
            m_custUpMaskRel.SaveRecallType = SaveRecallType.ConfigurationTemplate;
            SetScpiCommand(m_custUpMaskRel, "[:SENSe]:PVTime:MASK:LIST:UPPer:RELative", true, true);

            for (int ii = 0; ii < 4; ii++)
            {
                maskArray[ii] = 0;
            }
            m_custUpMaskTime.DefaultValue = new ListValue(maskArray);
            m_custUpMaskTime.SaveRecallType = SaveRecallType.ConfigurationTemplate;
            SetScpiCommand(m_custUpMaskTime, "[:SENSe]:PVTime:MASK:LIST:UPPer:TIME", true, true);

            // Upper mask point count, default 4, configured the same way as the lower one.
            m_custUpMaskPoint.DefaultValue = 4;
            m_custUpMaskPoint.SaveRecallType = SaveRecallType.ConfigurationTemplate;
            SetScpiCommand(m_custUpMaskPoint, "[:SENSe]:PVTime:MASK:LIST:UPPer:POINts", false, true);
        }

        private void InitializeListArray(ref IListParameterArray target, System.Type elementType, System.Type enumType, string scpiMnemonic)
        {
            target.CustomerVisible = true;
            target.DefaultValue =  null;
            target.Size = 2;
            target.SaveRecallType = SaveRecallType.None;
            if (typeof(IBooleanParameter).IsAssignableFrom(elementType))
            {
                target[0].ElementType = new BooleanParameter();
                target[1].ElementType = new BooleanParameter();
            }
            else if (typeof(IEnumParameter).IsAssignableFrom(elementType))
            {
                target[0].ElementType = new EnumParameter(enumType, true, null);
                target[1].ElementType = new EnumParameter(enumType, true, null);
            }
            else if (typeof(IAmplitudeParameter).IsAssignableFrom(elementType))
            {
                target[0].ElementType = new AmplitudeParameter();
                target[1].ElementType = new AmplitudeParameter();
            }
            else if (typeof(IRelativeAmplitudeParameter).IsAssignableFrom(elementType))
            {
                target[0].ElementType = new RelativeAmplitudeParameter();
                target[1].ElementType = new RelativeAmplitudeParameter();
            }
            else if (typeof(ITimeParameter).IsAssignableFrom(elementType))
            {
                target[0].ElementType = new TimeParameter();
                target[1].ElementType = new TimeParameter();
            }



            SetScpiCommand(target, scpiMnemonic, false);
        }

        /// <summary>
        /// Binds the key with a unique name.
        /// </summary>
        private void BindKey()
        {
            // Each key comes from NameStringMeasSetup, so renaming a constant there changes the
            // key this parameter is stored under. The custom mask parameters get their keys here,
            // after their SCPI commands were set in Initialize.
            m_slotNum.Key = NameStringMeasSetup.SlotNum;
            m_displayMarginTime.Key = NameStringMeasSetup.DisplayMarginTime;
            m_extraHeadingCaptureTime.Key = NameStringMeasSetup.ExtraHeadingCaptureTime;
            m_extraTrailingCaptureTime.Key = NameStringMeasSetup.ExtraTrailingCaptureTime;
            m_noiseFloor.Key = NameStringMeasSetup.NoiseFloor;
            m_pointsInResultTrace.Key = NameStringMeasSetup.PointsInResultTrace;
            m_maskSelection.Key = NameStringMeasSetup.MaskSelection;
            m_custLowMaskAbs.Key = NameStringMeasSetup.CustLowMaskAbs;
            m_custLowMaskRel.Key = NameStringMeasSetup.CustLowMaskRel;
            m_custLowMaskTime.Key = NameStringMeasSetup.CustLowMaskTime;
            m_custLowMaskPoint.Key = NameStringMeasSetup.CustLowMaskPoint;
            m_custUpMaskAbs.Key = NameStringMeasSetup.CustUpMaskAbs;
            m_custUpMaskRel.Key = NameStringMeasSetup.CustUpMaskRel;
            m_custUpMaskTime.Key = NameStringMeasSetup.CustUpMaskTime;
            m_custUpMaskPoint.Key = NameStringMeasSetup.CustUpMaskPoint;
        }

        /// <summary>
        /// Initializes the min,max and default value for the parameter objects.
        /// </summary>
        private void SetMinMaxDefValue()
        {
            // Each block sets DefaultValue, copies it into Value, then sets MaxValue and MinValue.
            // Slots start at 1 within 1..9.
            m_slotNum.DefaultValue = 1;
            m_slotNum.Value = m_slotNum.DefaultValue;
            m_slotNum.MaxValue = 9;
            m_slotNum.MinValue = 1;

            // Display margin: 200e-6 s (200 µs) default, range 0 to 0.01 s (10 ms).
            m_displayMarginTime.DefaultValue = 200e-6;
            m_displayMarginTime.Value = m_displayMarginTime.DefaultValue;
            m_displayMarginTime.MaxValue = 0.01;
            m_displayMarginTime.MinValue = 0;

            // Extra heading capture: 300e-6 s (300 µs) default, range 0 to 0.01 s.
            m_extraHeadingCaptureTime.DefaultValue = 300e-6;
            m_extraHeadingCaptureTime.Value = m_extraHeadingCaptureTime.DefaultValue;
            m_extraHeadingCaptureTime.MaxValue = 0.01;
            m_extraHeadingCaptureTime.MinValue = 0;

            // Extra trailing capture: 5e-3 s (5 ms) default, with a wider range of 0 to 0.1 s (100
            // ms).
            m_extraTrailingCaptureTime.DefaultValue = 5e-3;
            m_extraTrailingCaptureTime.Value = m_extraTrailingCaptureTime.DefaultValue;
            m_extraTrailingCaptureTime.MaxValue = 0.1;
            m_extraTrailingCaptureTime.MinValue = 0;

            // -60 agrees with the "-60.0 dBm" formatted value given in Initialize. Valid range is
            // -200 to 0 in the internal unit, dBm.
            m_noiseFloor.DefaultValue = -60;  
            m_noiseFloor.Value = m_noiseFloor.DefaultValue;
            m_noiseFloor.MaxValue = 0; 
            m_noiseFloor.MinValue = -200;

            // 2000 points default, bounded to 500..20000.
            m_pointsInResultTrace.DefaultValue = 2000;
            m_pointsInResultTrace.Value = m_pointsInResultTrace.DefaultValue;
            m_pointsInResultTrace.MaxValue = 20000;
            m_pointsInResultTrace.MinValue = 500;

            // The enum gets no min or max, only a default that is copied into Value.
            m_maskSelection.DefaultValue = MaskSelection.Standard;
            m_maskSelection.Value = m_maskSelection.DefaultValue;
        }

        private void CopyToScpiArray(IParameterArray array, IListParameterArray scpiListArray, System.Type elementType, int indexOfScpiArray)
        {

        }
        #endregion Private Methods
    }

    /// <summary>
    /// Key strings grouped by region. BindKey assigns the setup keys and the mask-selection and
    /// custom-mask keys to parameters in this file.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class NameStringMeasSetup
    {
#region Setup Cluster
        /// <summary>
        /// Key strings for the setup parameters. Most begin with "PvT_", and the last three begin
        /// with "PVT_".
        /// </summary>
        public const string SlotNum = "PvT_SlotNum";
        public const string DisplayMarginTime = "PvT_DisplayMarginTime";
        public const string ExtraHeadingCaptureTime = "PvT_ExtraHeadingCaptureTime";
        public const string ExtraTrailingCaptureTime = "PvT_ExtraTrailingCaptureTime";
        public const string NoiseFloor = "PvT_NoiseFloor";
        public const string HWVideoDecimationAuto = "PVT_HWVideoDecimationAuto";
        public const string HWVideoDecimation = "PVT_HWVideoDecimation";
        public const string PointsInResultTrace = "PVT_PointsInResultTrace";
#endregion
#region BurstPower and MeanPower Cluster
        //  Upper limit without args
        public const string UpperFailConditionListArray = "PvT_UpperFailConditionListArray";
        /// <summary>
        /// Each limit quantity has a ListArray key plus a pair of keys ending in _BS and _MS. The
        /// lower-limit group below follows the same pattern.
        /// </summary>
        public const string UpperFailConditionArray_BS = "PvT_UpperFailConditionArray_BS";
        public const string UpperFailConditionArray_MS = "PvT_UpperFailConditionArray_MS";
        public const string UpperAbsStartListArray = "PvT_UpperAbsStartListArray";
        public const string UpperAbsStartArray_BS = "PvT_UpperAbsStartArray_BS";
        public const string UpperAbsStartArray_MS = "PvT_UpperAbsStartArray_MS";
        public const string UpperAbsStopAutoListArray = "PvT_UpperAbsStopAutoListArray";
        public const string UpperAbsStopAutoArray_BS = "PvT_UpperAbsStopAutoArray_BS";
        public const string UpperAbsStopAutoArray_MS = "PvT_UpperAbsStopAutoArray_MS";
        public const string UpperAbsStopListArray = "PvT_UpperAbsStopListArray";
        public const string UpperAbsStopArray_BS = "PvT_UpperAbsStopArray_BS";
        public const string UpperAbsStopArray_MS = "PvT_UpperAbsStopArray_MS";
        public const string UpperRelStartListArray = "PvT_UpperRelStartListArray";
        public const string UpperRelStartArray_BS = "PvT_UpperRelStartArray_BS";
        public const string UpperRelStartArray_MS = "PvT_UpperRelStartArray_MS";
        public const string UpperRelStopAutoListArray = "PvT_UpperRelStopAutoListArray";
        public const string UpperRelStopAutoArray_BS = "PvT_UpperRelStopAutoArray_BS";
        public const string UpperRelStopAutoArray_MS = "PvT_UpperRelStopAutoArray_MS";
        public const string UpperRelStopListArray = "PvT_UpperRelStopListArray";
        public const string UpperRelStopArray_BS = "PvT_UpperRelStopArray_BS";
        public const string UpperRelStopArray_MS = "PvT_UpperRelStopArray_MS";

        //  Lower limit without args
        public const string LowerFailConditionListArray = "PvT_LowerFailConditionListArray";
        public const string LowerFailConditionArray_BS = "PvT_LowerFailConditionArray_BS";
        public const string LowerFailConditionArray_MS = "PvT_LowerFailConditionArray_MS";
        public const string LowerAbsStartListArray = "PvT_LowerAbsStartListArray";
        public const string LowerAbsStartArray_BS = "PvT_LowerAbsStartArray_BS";
        public const string LowerAbsStartArray_MS = "PvT_LowerAbsStartArray_MS";
        public const string LowerAbsStopAutoListArray = "PvT_LowerAbsStopAutoListArray";
        public const string LowerAbsStopAutoArray_BS = "PvT_LowerAbsStopAutoArray_BS";
        public const string LowerAbsStopAutoArray_MS = "PvT_LowerAbsStopAutoArray_MS";
        public const string LowerAbsStopListArray = "PvT_LowerAbsStopListArray";
        public const string LowerAbsStopArray_BS = "PvT_LowerAbsStopArray_BS";
        public const string LowerAbsStopArray_MS = "PvT_LowerAbsStopArray_MS";
        public const string LowerRelStartListArray = "PvT_LowerRelStartListArray";
        public const string LowerRelStartArray_BS = "PvT_LowerRelStartArray_BS";
        public const string LowerRelStartArray_MS = "PvT_LowerRelStartArray_MS";
        public const string LowerRelStopAutoListArray = "PvT_LowerRelStopAutoListArray";
        public const string LowerRelStopAutoArray_BS = "PvT_LowerRelStopAutoArray_BS";
        public const string LowerRelStopAutoArray_MS = "PvT_LowerRelStopAutoArray_MS";
        public const string LowerRelStopListArray = "PvT_LowerRelStopListArray";
        public const string LowerRelStopArray_BS = "PvT_LowerRelStopArray_BS";
        public const string LowerRelStopArray_MS = "PvT_LowerRelStopArray_MS";

#endregion
#region MaskCluster
        /// <summary>
        /// Slot state follows the same ListArray / _BS / _MS pattern. The remaining keys belong to
        /// the mask-selection and custom-mask parameters bound in BindKey.
        /// </summary>
        public const string SlotStateListArray = "PvT_SlotStateListArray";
        public const string SlotStateArray_BS = "PvT_SlotStateArray_BS";
        public const string SlotStateArray_MS = "PvT_SlotStateArray_MS";
        public const string MaskSelection = "PvT_MaskSelection";
        public const string CustLowMaskAbs = "PvT_CustLowMaskAbs";
        public const string CustLowMaskRel = "PvT_CustLowMaskRel";
        public const string CustLowMaskTime = "PvT_CustLowMaskTime";
        public const string CustLowMaskPoint = "PvT_CustLowMaskPoint";
        public const string CustUpMaskAbs = "PvT_CustUpMaskAbs";
        public const string CustUpMaskRel = "PvT_CustUpMaskRel";
        public const string CustUpMaskTime = "PvT_CustUpMaskTime";
        public const string CustUpMaskPoint = "PvT_CustUpMaskPoint";
#endregion
    }
}
