/*
 * Builds, for each trace slot, the save/recall parameter set of an ACP measurement: one reference
 * channel plus five lettered offsets, each with a key, a default, limits, a display name and step
 * settings. NameStringAcp's static constructor produces the per-trace key names first.
 * AcpStateFactory's constructor then reads those names by the same zero-based trace index to key
 * every parameter it creates. The first trace keeps the bare key, and later traces add a ".TraceN"
 * suffix. Display names come from the class's resources, and the constructor ends by calling
 * SetupScpiCommand, whose body is empty.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Resources;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using BriroDor.Instrument.Shared;

namespace BriroDor.Measurements.VSA
{
    [DesignerCategory("")]
    public class AcpStateFactory : VsaStateFactoryBase
    {
        /// <summary>
        /// Maps a one-based trace number to a key using the same rule as
        /// NameStringAcp.CreateParameterNames. For example, ("AcpBw", 1) returns "AcpBw" and
        /// ("AcpBw", 3) returns "AcpBw.Trace3", which matches index 2 of the generated arrays.
        /// </summary>
        public static string KeyTrc(string baseName, int iTrc)
        {
            // Only trace 1 keeps the bare name. Any other value, including 0 or a negative number,
            // gets the ".Trace" suffix.
            if (iTrc == 1)
                return baseName;
            else
                return String.Format("{0}.Trace{1}", baseName, iTrc);
        }
        //
        // Offset Letter for a zero based index
        //
        string OffsetName(int i)
        {
            // The letters cover offset indices 0 through 4, matching AcpOffsetCount's value of 5.
            string strAlphabet = "ABCDE";

            // Index 0 gives "A" and index 4 gives "E". An index outside 0..4 makes Substring throw
            // ArgumentOutOfRangeException.
            return strAlphabet.Substring(i, 1);
        }
        //
        // Construct the settings
        //
        public AcpStateFactory(VsaMeasurementSuper meas)
            : base(meas, "AcpStateFactory")
        {
            // Uses the runtime type, so a derived class looks up its display names in its own
            // resources. Keys follow the pattern "_AcpAlpha_DisplayName" for trace index 0 and
            // "_AcpAlphaTrace2_DisplayName" for index 1.
            ResourceManager resourceManager = new ResourceManager(GetType());
            // Every outer array has one slot per trace. The loop below fills each slot, so no
            // element stays null after construction.
            _AcpOffsetRrc = new BooleanParameter[VsaMeasurementSuper.MAX_NUM_TRACE_COUNT];
            _AcpAlpha = new DoubleParameterArray[VsaMeasurementSuper.MAX_NUM_TRACE_COUNT];
            _AcpBw = new FrequencyParameterArray[VsaMeasurementSuper.MAX_NUM_TRACE_COUNT];
            _AcpLimits = new DoubleParameterArray[VsaMeasurementSuper.MAX_NUM_TRACE_COUNT];
            _AcpLimitsOn = new BooleanParameterArray[VsaMeasurementSuper.MAX_NUM_TRACE_COUNT];
            _AcpOffset = new FrequencyParameterArray[VsaMeasurementSuper.MAX_NUM_TRACE_COUNT];
            _AcpOn = new BooleanParameterArray[VsaMeasurementSuper.MAX_NUM_TRACE_COUNT];
            _AcpRefAlpha = new DoubleParameter[VsaMeasurementSuper.MAX_NUM_TRACE_COUNT];
            _AcpRefBw = new FrequencyParameter[VsaMeasurementSuper.MAX_NUM_TRACE_COUNT];
            _AcpRefOffset = new FrequencyParameter[VsaMeasurementSuper.MAX_NUM_TRACE_COUNT];
            _AcpRefRrc = new BooleanParameter[VsaMeasurementSuper.MAX_NUM_TRACE_COUNT];
            _AcpVisible = new BooleanParameter[VsaMeasurementSuper.MAX_NUM_TRACE_COUNT];
            // iTrace is zero-based while key and resource names are one-based, so iTrace 1 maps to
            // "Trace2".
            for (int iTrace = 0; iTrace < VsaMeasurementSuper.MAX_NUM_TRACE_COUNT; iTrace++)
            {
                //
                // Parameter AcpOffsetRrc
                //
                _AcpOffsetRrc[iTrace] = new Keysight.SA.Data.BooleanParameter();
                // Reading NameStringAcp runs its static constructor first, so the name arrays are
                // filled before this line indexes them by the same trace index.
                _AcpOffsetRrc[iTrace].Key = NameStringAcp.AcpOffsetRrcArray[iTrace];
                _AcpOffsetRrc[iTrace].DefaultValue = false;
                // Starting Value at DefaultValue puts every parameter at its default on
                // construction. The same two-step pattern repeats for each parameter below.
                _AcpOffsetRrc[iTrace].Value = _AcpOffsetRrc[iTrace].DefaultValue;
                _AcpOffsetRrc[iTrace].SaveRecallType = Keysight.SA.Data.SaveRecallType.Save;
                //
                // Parameter AcpAlpha
                //
                _AcpAlpha[iTrace] = new Keysight.SA.Data.DoubleParameterArray();
                _AcpAlpha[iTrace].Key = NameStringAcp.AcpAlphaArray[iTrace];
                _AcpAlpha[iTrace].SaveRecallType = Keysight.SA.Data.SaveRecallType.Save;
                // Size sets how many per-offset entries the loop below configures; with
                // AcpOffsetCount at 5, that is offsets A through E.
                _AcpAlpha[iTrace].Size = AcpStateFactory.AcpOffsetCount;
                for (int i = 0; i < _AcpAlpha[iTrace].Size; i++)
                {
                    // Each element gets its own key, derived by MeasUtil.KeyArray from the array's
                    // key and the offset index.
                    _AcpAlpha[iTrace][i].Key = MeasUtil.KeyArray(_AcpAlpha[iTrace].Key, i);
                    // The per-trace resource string is formatted with the offset letter as
                    // argument {0}. For example, iTrace 1 and i 2 look up
                    // "_AcpAlphaTrace2_DisplayName" and pass "C".
                    _AcpAlpha[iTrace][i].DisplayName = String.Format(resourceManager.GetString(string.Format("_AcpAlpha{0}_DisplayName", (iTrace == 0) ? "" : "Trace" + (iTrace + 1).ToString(CultureInfo.InvariantCulture))), OffsetName(i));
                    _AcpAlpha[iTrace][i].FormatString = "{0:F2}";
                    // Alpha is limited to 0..1 and defaults to 0.35, the same range and default as
                    // the scalar reference alpha below.
                    _AcpAlpha[iTrace][i].MinValue = 0.0;
                    _AcpAlpha[iTrace][i].MaxValue = 1;
                    _AcpAlpha[iTrace][i].DefaultValue = 0.35;
                    _AcpAlpha[iTrace][i].Value = _AcpAlpha[iTrace][i].DefaultValue;
                    // Step keys move by 0.1, while each knob tick moves by the finer 0.01.
                    _AcpAlpha[iTrace][i].StepProvider = new ConstantStepProvider(0.1);
                    _AcpAlpha[iTrace][i].RpgProvider = new ConstantStepProvider(0.01);
                    _AcpAlpha[iTrace][i].RpgTicksPerRevolution = 48;
                }
                //
                // Parameter AcpBw
                //
                _AcpBw[iTrace] = new Keysight.SA.Data.FrequencyParameterArray();
                _AcpBw[iTrace].Key = NameStringAcp.AcpBwArray[iTrace];
                _AcpBw[iTrace].SaveRecallType = Keysight.SA.Data.SaveRecallType.Save;
                _AcpBw[iTrace].Size = AcpStateFactory.AcpOffsetCount;
                for (int i = 0; i < _AcpBw[iTrace].Size; i++)
                {
                    _AcpBw[iTrace][i].Key = MeasUtil.KeyArray(_AcpBw[iTrace].Key, i);
                    _AcpBw[iTrace][i].DisplayName = String.Format(resourceManager.GetString(string.Format("_AcpBw{0}_DisplayName", (iTrace == 0) ? "" : "Trace" + (iTrace + 1).ToString(CultureInfo.InvariantCulture))), OffsetName(i));
                    _AcpBw[iTrace][i].DefaultValue = 0;
                    _AcpBw[iTrace][i].Value = _AcpBw[iTrace][i].DefaultValue;
                    // Bandwidth and offset frequencies use a relative accuracy of 10 and decade
                    // step providers of 100 for keys and 1000 for the knob. The reference
                    // bandwidth and offset below use the same settings.
                    _AcpBw[iTrace][i].Accuracy = AccuracyFactory.Relative(10);
                    _AcpBw[iTrace][i].StepProvider = new DecadeStepProvider(100);
                    _AcpBw[iTrace][i].RpgProvider = new DecadeStepProvider(1000);
                    _AcpBw[iTrace][i].RpgTicksPerRevolution = 48;
                }
                // Placed after the loop so the loop's default of 0 does not overwrite it. Offset A
                // starts at 1e6 while offsets B through E stay at 0.
                _AcpBw[iTrace][0].DefaultValue = 1e6;
                _AcpBw[iTrace][0].Value = _AcpBw[iTrace][0].DefaultValue;
                //
                // Parameter AcpLimits
                //
                _AcpLimits[iTrace] = new Keysight.SA.Data.DoubleParameterArray();
                _AcpLimits[iTrace].Key = NameStringAcp.AcpLimitsArray[iTrace];
                _AcpLimits[iTrace].SaveRecallType = Keysight.SA.Data.SaveRecallType.Save;
                _AcpLimits[iTrace].Size = AcpStateFactory.AcpOffsetCount;
                for (int i = 0; i < _AcpLimits[iTrace].Size; i++)
                {
                    _AcpLimits[iTrace][i].Key = MeasUtil.KeyArray(_AcpLimits[iTrace].Key, i);
                    // This display name is not formatted with the offset letter, so all five limit
                    // entries of one trace share the same name.
                    _AcpLimits[iTrace][i].DisplayName = resourceManager.GetString(string.Format("_AcpLimits{0}_DisplayName", (iTrace == 0) ? "" : "Trace" + (iTrace + 1).ToString(CultureInfo.InvariantCulture)));
                    _AcpLimits[iTrace][i].FormattedValueSuffix = "dB";
                    _AcpLimits[iTrace][i].FormatString = "{0:A4}";
                    // Relative limits run from -200 to -1 dB and default to -120. Any value from
                    // the allowed range stays negative.
                    _AcpLimits[iTrace][i].MaxValue = -1;
                    _AcpLimits[iTrace][i].MinValue = -200;
                    _AcpLimits[iTrace][i].DefaultValue = -120;
                    _AcpLimits[iTrace][i].Value = _AcpLimits[iTrace][i].DefaultValue;
                    _AcpLimits[iTrace][i].Accuracy = AccuracyFactory.Relative(10);
                    _AcpLimits[iTrace][i].StepProvider = new ConstantStepProvider(5);
                    // The knob moves the limit by 0.1 dB per tick, while step keys move it by 5
                    // dB.
                    _AcpLimits[iTrace][i].RpgProvider = new ConstantStepProvider(0.1);
                    _AcpLimits[iTrace][i].RpgTicksPerRevolution = 48;
                }
                //
                // Parameter AcpLimitsOn
                //
                _AcpLimitsOn[iTrace] = new Keysight.SA.Data.BooleanParameterArray();
                _AcpLimitsOn[iTrace].Key = NameStringAcp.AcpLimitsOnArray[iTrace];
                _AcpLimitsOn[iTrace].SaveRecallType = Keysight.SA.Data.SaveRecallType.Save;
                // Limit enables form a parallel array indexed by offset, so entry i switches the
                // limit at index i of _AcpLimits for the same trace.
                _AcpLimitsOn[iTrace].Size = AcpStateFactory.AcpOffsetCount;
                for (int i = 0; i < _AcpLimitsOn[iTrace].Size; i++)
                {
                    // These enable entries get only a key and a default; no display name or step
                    // settings are set for them.
                    _AcpLimitsOn[iTrace][i].Key = MeasUtil.KeyArray(_AcpLimitsOn[iTrace].Key, i);
                    _AcpLimitsOn[iTrace][i].DefaultValue = false;
                    _AcpLimitsOn[iTrace][i].Value = _AcpLimitsOn[iTrace][i].DefaultValue;
                }
                //
                // Parameter AcpOffset
                //
                _AcpOffset[iTrace] = new Keysight.SA.Data.FrequencyParameterArray();
                _AcpOffset[iTrace].Key = NameStringAcp.AcpOffsetArray[iTrace];
                _AcpOffset[iTrace].SaveRecallType = Keysight.SA.Data.SaveRecallType.Save;
                // Offsets are frequency entries parallel to _AcpBw, so index i of both arrays
                // describes the same lettered offset.
                _AcpOffset[iTrace].Size = AcpStateFactory.AcpOffsetCount;
                for (int i = 0; i < _AcpOffset[iTrace].Size; i++)
                {
                    _AcpOffset[iTrace][i].Key = MeasUtil.KeyArray(_AcpOffset[iTrace].Key, i);
                    _AcpOffset[iTrace][i].DisplayName = String.Format(resourceManager.GetString(string.Format("_AcpOffset{0}_DisplayName", (iTrace == 0) ? "" : "Trace" + (iTrace + 1).ToString(CultureInfo.InvariantCulture))), OffsetName(i));
                    _AcpOffset[iTrace][i].DefaultValue = 0;
                    _AcpOffset[iTrace][i].Value = _AcpOffset[iTrace][i].DefaultValue;
                    _AcpOffset[iTrace][i].Accuracy = AccuracyFactory.Relative(10);
                    _AcpOffset[iTrace][i].StepProvider = new DecadeStepProvider(100);
                    _AcpOffset[iTrace][i].RpgProvider = new DecadeStepProvider(1000);
                    _AcpOffset[iTrace][i].RpgTicksPerRevolution = 48;
                }
                // Same override pattern as for the bandwidth: offset A defaults to 3e6 and the
                // others stay at 0.
                _AcpOffset[iTrace][0].DefaultValue = 3E+06;
                _AcpOffset[iTrace][0].Value = _AcpOffset[iTrace][0].DefaultValue;
                //
                // Parameter AcpOn
                //
                _AcpOn[iTrace] = new Keysight.SA.Data.BooleanParameterArray();
                _AcpOn[iTrace].Key = NameStringAcp.AcpOnArray[iTrace];
                _AcpOn[iTrace].SaveRecallType = Keysight.SA.Data.SaveRecallType.Save;
                _AcpOn[iTrace].Size = AcpStateFactory.AcpOffsetCount;
                for (int i = 0; i < _AcpOn[iTrace].Size; i++)
                {
                    _AcpOn[iTrace][i].Key = MeasUtil.KeyArray(_AcpOn[iTrace].Key, i);
                    _AcpOn[iTrace][i].DefaultValue = false;
                    _AcpOn[iTrace][i].Value = _AcpOn[iTrace][i].DefaultValue;
                }
                // Only offset A is switched on by default; offsets B through E start off.
                _AcpOn[iTrace][0].DefaultValue = true;
                _AcpOn[iTrace][0].Value = _AcpOn[iTrace][0].DefaultValue;
                //
                // Parameter AcpRefAlpha
                //
                _AcpRefAlpha[iTrace] = new Keysight.SA.Data.DoubleParameter();
                _AcpRefAlpha[iTrace].Key = NameStringAcp.AcpRefAlphaArray[iTrace];
                _AcpRefAlpha[iTrace].DisplayName = resourceManager.GetString(string.Format("_AcpRefAlpha{0}_DisplayName", (iTrace == 0) ? "" : "Trace" + (iTrace + 1).ToString(CultureInfo.InvariantCulture)));
                _AcpRefAlpha[iTrace].FormatString = "{0:F2}";
                _AcpRefAlpha[iTrace].DefaultValue = 0.35;
                _AcpRefAlpha[iTrace].MinValue = 0.0;
                _AcpRefAlpha[iTrace].MaxValue = 1;
                _AcpRefAlpha[iTrace].Value = _AcpRefAlpha[iTrace].DefaultValue;
                // Unlike the per-offset arrays, the reference scalars set SaveRecallType on the
                // parameter itself because they have no enclosing array.
                _AcpRefAlpha[iTrace].SaveRecallType = Keysight.SA.Data.SaveRecallType.Save;
                _AcpRefAlpha[iTrace].StepProvider = new ConstantStepProvider(0.1);
                _AcpRefAlpha[iTrace].RpgProvider = new ConstantStepProvider(0.01);
                _AcpRefAlpha[iTrace].RpgTicksPerRevolution = 48;
                //
                // Parameter AcpRefBw
                //
                _AcpRefBw[iTrace] = new Keysight.SA.Data.FrequencyParameter();
                _AcpRefBw[iTrace].Key = NameStringAcp.AcpRefBwArray[iTrace];
                _AcpRefBw[iTrace].DisplayName = resourceManager.GetString(string.Format("_AcpRefBw{0}_DisplayName", (iTrace == 0) ? "" : "Trace" + (iTrace + 1).ToString(CultureInfo.InvariantCulture)));
                // The reference bandwidth default of 1e6 equals offset A's default bandwidth, and
                // the reference offset starts at 0.
                _AcpRefBw[iTrace].DefaultValue = 1e6;
                _AcpRefBw[iTrace].Value = _AcpRefBw[iTrace].DefaultValue;
                _AcpRefBw[iTrace].SaveRecallType = Keysight.SA.Data.SaveRecallType.Save;
                _AcpRefBw[iTrace].Accuracy = AccuracyFactory.Relative(10);
                _AcpRefBw[iTrace].StepProvider = new DecadeStepProvider(100);
                _AcpRefBw[iTrace].RpgProvider = new DecadeStepProvider(1000);
                _AcpRefBw[iTrace].RpgTicksPerRevolution = 48;
                //
                // Parameter AcpRefOffset
                //
                _AcpRefOffset[iTrace] = new Keysight.SA.Data.FrequencyParameter();
                _AcpRefOffset[iTrace].Key = NameStringAcp.AcpRefOffsetArray[iTrace];
                _AcpRefOffset[iTrace].DisplayName = resourceManager.GetString(string.Format("_AcpRefOffset{0}_DisplayName", (iTrace == 0) ? "" : "Trace" + (iTrace + 1).ToString(CultureInfo.InvariantCulture)));
                _AcpRefOffset[iTrace].DefaultValue = 0;
                _AcpRefOffset[iTrace].Value = _AcpRefOffset[iTrace].DefaultValue;
                _AcpRefOffset[iTrace].SaveRecallType = Keysight.SA.Data.SaveRecallType.Save;
                _AcpRefOffset[iTrace].Accuracy = AccuracyFactory.Relative(10);
                _AcpRefOffset[iTrace].StepProvider = new DecadeStepProvider(100);
                _AcpRefOffset[iTrace].RpgProvider = new DecadeStepProvider(1000);
                _AcpRefOffset[iTrace].RpgTicksPerRevolution = 48;
                //
                // Parameter AcpRefRrc
                //
                _AcpRefRrc[iTrace] = new Keysight.SA.Data.BooleanParameter();
                _AcpRefRrc[iTrace].Key = NameStringAcp.AcpRefRrcArray[iTrace];
                _AcpRefRrc[iTrace].DefaultValue = false;
                _AcpRefRrc[iTrace].Value = _AcpRefRrc[iTrace].DefaultValue;
                _AcpRefRrc[iTrace].SaveRecallType = Keysight.SA.Data.SaveRecallType.Save;
                //
                // Parameter AcpVisible
                //
                _AcpVisible[iTrace] = new Keysight.SA.Data.BooleanParameter();
                _AcpVisible[iTrace].Key = NameStringAcp.AcpVisibleArray[iTrace];
                _AcpVisible[iTrace].DefaultValue = false;
                _AcpVisible[iTrace].Value = _AcpVisible[iTrace].DefaultValue;
                // Visibility also defaults to false for every trace, and it gets no display name
                // here.
                _AcpVisible[iTrace].SaveRecallType = Keysight.SA.Data.SaveRecallType.Save;
            }


            // Runs only after every trace's parameters exist, so any command setup added there can
            // reach all the fields.
            SetupScpiCommand();
        }

        //
        // Construct SCPI Commands
        //
        protected void SetupScpiCommand()
        {
        }
        #region Fields
        /// <summary>
        /// Fields are typed as interfaces but hold the concrete parameter objects created in the
        /// constructor. Each array holds one entry per trace.
        /// </summary>
        private Keysight.SA.Data.IBooleanParameter[] _AcpOffsetRrc;
        private Keysight.SA.Data.IDoubleParameterArray[] _AcpAlpha;
        private Keysight.SA.Data.IFrequencyParameterArray[] _AcpBw;
        private Keysight.SA.Data.IDoubleParameterArray[] _AcpLimits;
        private Keysight.SA.Data.IBooleanParameterArray[] _AcpLimitsOn;
        private Keysight.SA.Data.IFrequencyParameterArray[] _AcpOffset;
        private Keysight.SA.Data.IBooleanParameterArray[] _AcpOn;
        private Keysight.SA.Data.IDoubleParameter[] _AcpRefAlpha;
        private Keysight.SA.Data.IFrequencyParameter[] _AcpRefBw;
        private Keysight.SA.Data.IFrequencyParameter[] _AcpRefOffset;
        private Keysight.SA.Data.IBooleanParameter[] _AcpRefRrc;
        private Keysight.SA.Data.IBooleanParameter[] _AcpVisible;
        #endregion
        /// <summary>
        /// This static field is shared by every instance and sets the Size of each per-offset
        /// array. OffsetName's five letters cover exactly indices 0 through 4.
        /// </summary>
        public static int AcpOffsetCount = 5;
    }
    [DesignerCategory("")]
    public class NameStringAcp
    {
        /// <summary>
        /// Runs once, before the first access to any member, which is why the factory constructor
        /// can index the arrays right away.
        /// </summary>
        static NameStringAcp()
        {
            // Some key stems differ from the C# names: AcpOffsetRrc uses "AcpAcRrcEnabled", the
            // limits use "AcpRelTestLevel", and the limit enables use "AcpRelTestOn". Save/recall
            // keys follow the string, not the field name.
            AcpOffsetRrcArray = CreateParameterNames("AcpAcRrcEnabled");
            // The single-string fields alias index 0, which is the bare first-trace key.
            AcpOffsetRrc = AcpOffsetRrcArray[0];
            AcpAlphaArray = CreateParameterNames("AcpAlpha");
            AcpBwArray = CreateParameterNames("AcpBw");
            AcpLimitsArray = CreateParameterNames("AcpRelTestLevel");
            AcpLimitsOnArray = CreateParameterNames("AcpRelTestOn");
            AcpOffsetArray = CreateParameterNames("AcpOffset");
            AcpOnArray = CreateParameterNames("AcpOn");
            AcpRefAlphaArray = CreateParameterNames("AcpRefAlpha");
            AcpRefAlpha = AcpRefAlphaArray[0];
            AcpRefBwArray = CreateParameterNames("AcpRefBw");
            AcpRefBw = AcpRefBwArray[0];
            AcpRefOffsetArray = CreateParameterNames("AcpRefOffset");
            AcpRefOffset = AcpRefOffsetArray[0];
            AcpRefRrcArray = CreateParameterNames("AcpRefRrc");
            AcpRefRrc = AcpRefRrcArray[0];
            AcpVisibleArray = CreateParameterNames("AcpVisible");
            AcpVisible = AcpVisibleArray[0];
        }

        /// <summary>
        /// With three traces, "AcpBw" becomes "AcpBw", "AcpBw.Trace2" and "AcpBw.Trace3". Index i
        /// carries the suffix of trace i + 1, matching KeyTrc(parName, i + 1).
        /// </summary>
        public static string[] CreateParameterNames(string parName)
        {
            string[] rtnVal = new string[VsaMeasurementSuper.MAX_NUM_TRACE_COUNT];
            rtnVal[0] = parName;
            for (int i = 1; i < VsaMeasurementSuper.MAX_NUM_TRACE_COUNT; i++)
            {
                // Index 0 is already set above, so the loop starts at 1 and numbers suffixes from
                // 2.
                rtnVal[i] = parName + ".Trace" + (i + 1).ToString();
            }
            return rtnVal;
        }

        #region NameString
        /// <summary>
        /// Only the reference, Rrc and visibility parameters get a single first-trace name. The
        /// per-offset parameters are exposed only through their Array fields.
        /// </summary>
        public static readonly string AcpOffsetRrc;
        public static readonly string[] AcpOffsetRrcArray;
        public static readonly string[] AcpAlphaArray;
        public static readonly string[] AcpBwArray;
        public static readonly string[] AcpLimitsArray;
        public static readonly string[] AcpLimitsOnArray;
        public static readonly string[] AcpOffsetArray;
        public static readonly string[] AcpOnArray;
        public static readonly string AcpRefAlpha;
        public static readonly string[] AcpRefAlphaArray;
        public static readonly string AcpRefBw;
        public static readonly string[] AcpRefBwArray;
        public static readonly string AcpRefOffset;
        public static readonly string[] AcpRefOffsetArray;
        public static readonly string AcpRefRrc;
        public static readonly string[] AcpRefRrcArray;
        public static readonly string AcpVisible;
        public static readonly string[] AcpVisibleArray;
        #endregion
    }
}
