/*
 * Builds and owns the per-trace display state of a VSA measurement: one parameter array per trace
 * property, each holding one element per trace with its own key, default, limits and key or knob
 * stepping. The constructor takes the size from the traceNum argument or, when that is below 1,
 * from the trace count already held in _data. It then creates every array in turn, and only after
 * all fields are assigned does it call SetupScpiCommand to attach SCPI command paths to them.
 * Static helpers build and parse "TraceN.Property" keys and decide whether a trace data name means
 * no data. The nameStringPrefix given to the constructor goes in front of every key and the
 * factory name, so factories made with different prefixes use different keys.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Resources;

using BriroDor.Application;
using Keysight.SA.Data;

using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using BriroDor.Data;

namespace BriroDor.Measurements.VSA
{
    /// <summary>
    /// _data, DISP and MyScpiCommand are not declared in this class and are used as members
    /// inherited from VsaStateFactoryBase. The base constructor receives the factory name with
    /// nameStringPrefix in front of it.
    /// </summary>
    [DesignerCategory("")]
    public class TraceStateFactory : VsaStateFactoryBase
    {
        #region State Lists

        public const char CH_NAME_SPACE = '_'; // Trace names can contain spaces (legal in SCPI)
        private const string STR_NAME_DELIM = "|";
        /// <summary>
        /// Each parameter-array field below holds one element per trace. Element i belongs to trace
        /// i + 1, as the display names built in the constructor show by formatting i + 1 into them.
        /// </summary>
        private Keysight.SA.Data.IBooleanParameterArray							_Active;
        private Keysight.SA.Data.IDoubleParameterArray							_Aperture;
        private Keysight.SA.Data.IEnumParameterArray							_DemodCodeOrder;
        private Keysight.SA.Data.IEnumParameterArray							_DemodFreqUnit;
        private Keysight.SA.Data.IBooleanParameterArray							_DemodShow2DAvgLine;
        private Keysight.SA.Data.IEnumParameterArray							_DemodStateShape;
        private Keysight.SA.Data.IDoubleParameterArray							_DemodStateSize;
        private Keysight.SA.Data.IEnumParameterArray							_DemodSymbolShape;
        private Keysight.SA.Data.IEnumParameterArray							_DemodTblFormat;
        private Keysight.SA.Data.IEnumParameterArray							_DemodTimeUnit;
        private Keysight.SA.Data.IDoubleParameterArray							_PhsOffset;
        private Keysight.SA.Data.IDoubleParameterArray							_ObwPower;
        private Keysight.SA.Data.IIntParameterArray								_SpecColorCount;
        private Keysight.SA.Data.IEnumParameterArray							_SpecColorMap;
        private Keysight.SA.Data.IIntParameterArray								_SpecCount;
        private Keysight.SA.Data.IDoubleParameterArray							_SpecEnhance;
        private Keysight.SA.Data.IIntParameterArray								_SpecFirst;
        private Keysight.SA.Data.IBooleanParameterArray							_SpecFirstAuto;
        private Keysight.SA.Data.IDoubleParameterArray							_SpecHeight;
        private Keysight.SA.Data.IBooleanParameterArray							_SpecHeightAuto;
        private Keysight.SA.Data.IIntParameterArray								_SpecHeightMax;
        private Keysight.SA.Data.IDoubleParameterArray							_SpecThreshold;
        private Keysight.SA.Data.IBooleanParameterArray							_SpecVisible;
        private Keysight.SA.Data.IBooleanParameterArray							_TrigRefLineVis;
        private Keysight.SA.Data.IDoubleParameterArray							_UnwrapRef;
        private Keysight.SA.Data.IDoubleParameterArray							_VectXCtr;
        private Keysight.SA.Data.IBooleanParameterArray							_Visible;
        private Keysight.SA.Data.IDoubleParameterArray							_XEyeLength;
        private Keysight.SA.Data.IDoubleParameterArray							_XLeft;
        private Keysight.SA.Data.IBooleanParameterArray							_XLog;
        private Keysight.SA.Data.IDoubleParameterArray							_XWidth;
        private Keysight.SA.Data.IEnumParameterArray							_XRefPos;
        private Keysight.SA.Data.IDoubleParameterArray							_XRefValue;
        private Keysight.SA.Data.IDoubleParameterArray							_XRight;
        private Keysight.SA.Data.IBooleanParameterArray							_XScaleAuto;
        /// <summary>
        /// Unlike the fields around it, this is a plain array of immediate actions rather than a
        /// parameter array. The constructor fills it with one action per trace and stores the array
        /// itself in _data under the prefixed YAutoScale key.
        /// </summary>
        private VsaImmediateAction[]											_YAutoScale;

        // As of 9.0, _YCoordinate is exposed in the SCPI Client as Trace1.FORMat whereas it is exposed to SA Clients as Trace1.Y.Coordinate.
        // Two nodes to avoid confusion given the Y value type is YCoordinateType and not YFormatType
        private Keysight.SA.Data.IEnumParameterArray							_YCoordinate;
        private Keysight.SA.Data.IDoubleParameterArray							_YPerDiv;
        private Keysight.SA.Data.IDoubleParameterArray							_YLogRatio;
        private Keysight.SA.Data.IDoubleParameterArray							_YRefLevel;
        private Keysight.SA.Data.IDoubleParameterArray							_YRefPos;
        /// <summary>
        /// Two arrays hold the Y reference position. _YRefPosEnum takes YReferencePos choices and
        /// is the one given an SCPI RPOSition command. _YRefPos is a number from 0 to 100 and has
        /// no SCPI node in this class.
        /// </summary>
        private Keysight.SA.Data.IEnumParameterArray							_YRefPosEnum;
        private Keysight.SA.Data.IBooleanParameterArray							_YRefTrackRange;
        private Keysight.SA.Data.IBooleanParameterArray							_YRefVisible;
        private Keysight.SA.Data.IEnumParameterArray							_YUnit;
        /// <summary>
        /// Starts as the empty string and is replaced by the constructor's nameStringPrefix
        /// argument. The keys built in the constructor read the argument directly rather than this
        /// field.
        /// </summary>
        private string															_nameStringPrefix = "";
        #endregion

        #region Programming Model

        /// <summary>
        /// This method is a copy of the one in VSA
        /// </summary>
        /// <param name="keyBase"></param>
        /// <param name="inx1">Unit are 1 based. Convenience for SCPI</param>
        public static string KeyTrc(string keyBase, int inx1, string nameStringPrefix="")
        {
            // The format places keyBase in slot {0} and the index in slot {1}, so the index
            // appears first. KeyTrc("Visible", 2) gives "Trace2.Visible", and with
            // nameStringPrefix "A_" it gives "A_Trace2.Visible". The index is written as given,
            // with no range check.
            return nameStringPrefix +string.Format("Trace{1}.{0}", keyBase, inx1);
        }

        /// <summary>
        /// The key of a trace's LED state. Every trace format keeps it under the one key that the
        /// trace data reads its status from (see MeasData.Status).
        /// </summary>
        public static string KeyTrcLed(BriroDor.Instrument.Shared.TraceFormatType format)
        {
            return StateKey.TRC_LED_BITS;
        }

        /// <summary>
        /// Return the TraecInx from VSA key "Trace1.SOMEPROP"
        /// key must be of the form as that returned by KeyTrc above with TrcTrace1 begin "Trace"
        /// and TrcInx1 providing the one based, integer offset.
        /// </summary>
        /// <param name="key"></param>
        /// <returns>Return the value after the first dot, "." in the key</returns>
        public static int TrcInx(string key)
        {
            // Parsing assumes the key begins with the five characters of "Trace" but never
            // compares them. It reads only the characters between that position and the first dot.
            // A null key throws at IndexOf.
            int nFirst = key.IndexOf('.');
            string sBegin = "Trace";
            // "Trace.Visible" has its dot at position 5, equal to the length of "Trace", so there
            // are no digits and -1 is returned. A key with no dot makes IndexOf return -1, which
            // also lands here.
            if (nFirst <= sBegin.Length) return -1; // No dot or no characters in between
            // For "Trace12.Visible" the dot is at 7, so Substring(5, 2) yields "12".
            string str = key.Substring(sBegin.Length, nFirst - sBegin.Length);
            if (null == str || str.Length <= 0) return -1;
            int nInx;
            // TryParse rejects text such as "X" from "TraceX.Visible". With its default number
            // style it accepts a leading sign, so "Trace-1.Visible" parses to -1, the same value
            // this method returns for failure.
            if (int.TryParse(str, out nInx))
            {
                return nInx;
            }
            return -1;
        }

        /// <summary>
        /// NameString sMeasData is considered to be "no data" if the string is either empty
        /// or the the value "NO_DATA" ignoring case (converted to Upper).
        ///  Method is here in TraceStateFactory since all measurements can have trace ndata names.
        /// </summary>
        /// <param name="sMeasData"></param>
        /// <returns></returns>
        public static bool DataNameNoData(string sMeasData)
        {
            // Calling this with null throws at Replace, because there is no null check before it.
            sMeasData = sMeasData.Replace(' ', '_'); // Don't allow ' ' in these strings. We replace w/ '_'
            // After the replacement, "no data" and "No Data" both become "NO_DATA" under ToUpper
            // and count as no data. A string of only spaces turns into underscores, so it is not
            // the empty string and returns false.
            return (sMeasData == "") || (sMeasData.ToUpper() == "NO_DATA");
        }

        /// <summary>
        /// The constructor passes its array size as numTraces, and the value is written between
        /// angle brackets in both hierarchy paths. Each MyScpiCommand call pairs one parameter
        /// array with the path plus a command suffix. The arrays must already exist when this runs,
        /// or null fields would be passed.
        /// </summary>
        protected void SetupScpiCommand(int numTraces)
        {
            // With numTraces 4 this yields ":TRACe<4>", which is appended to DISP to form the
            // trace-tree path.
            string sIndStr = ":TRACe<" + numTraces.ToString() + ">";
            string sHierarchyPath = DISP + sIndStr;
            // Not every array gets a command. _Active, _Visible, _DemodCodeOrder, _ObwPower,
            // _TrigRefLineVis, _XLeft, _XRight, _XLog, _YRefPos, _YAutoScale and the spectrogram
            // arrays receive no SCPI path in this method.
            MyScpiCommand(_Aperture, sHierarchyPath, ":FORMat:DELay:APERture");
            MyScpiCommand(_DemodFreqUnit, sHierarchyPath, ":DDEMod:UNIT:FREQuency");
            MyScpiCommand(_DemodShow2DAvgLine, sHierarchyPath, ":DDEMod:ALINe");
            MyScpiCommand(_DemodStateShape, sHierarchyPath, ":DDEMod:SYMBol:SHAPe");
            MyScpiCommand(_DemodStateSize, sHierarchyPath, ":DDEMod:SYMBol:SIZE");
            MyScpiCommand(_DemodSymbolShape, sHierarchyPath, ":DDEMod:SYMBol");
            MyScpiCommand(_DemodTblFormat, sHierarchyPath, ":DDEMod:SYMBol:FORMat");
            MyScpiCommand(_DemodTimeUnit, sHierarchyPath, ":DDEMod:UNIT:TIME");
            MyScpiCommand(_PhsOffset, sHierarchyPath, ":FORMat:PHASe:OFFSet");
            MyScpiCommand(_UnwrapRef, sHierarchyPath, ":FORMat:PHASe:UNWRap:REFerence");
            MyScpiCommand(_VectXCtr, sHierarchyPath, ":VHCenter");
            MyScpiCommand(_XEyeLength, sHierarchyPath, ":DDEMod:EYE:COUNt");
            // In SCPI notation the bracketed node is optional, so ":X:SPAN" and ":X:SCALe:SPAN"
            // name the same command. The four X-axis commands below share this prefix.
            string sSuffixX = ":X[:SCALe]";
            MyScpiCommand(_XWidth, sHierarchyPath, sSuffixX + ":SPAN");
            MyScpiCommand(_XRefValue, sHierarchyPath, sSuffixX + ":RLEVel");
            MyScpiCommand(_XRefPos, sHierarchyPath, sSuffixX + ":RPOSition");
            // The boolean auto-scale flag for X is reached through COUPle under the same optional
            // SCALe node as span, reference level and reference position.
            MyScpiCommand(_XScaleAuto, sHierarchyPath, sSuffixX + ":COUPle");
            MyScpiCommand(_YCoordinate, sHierarchyPath, ":FORMat");
            string sSuffixY = ":Y[:SCALe]";
            // The log-ratio and unit-preference commands hang from a plain ":Y" node, without the
            // optional SCALe part carried by per-division, reference level, reference position and
            // track-range.
            MyScpiCommand(_YLogRatio, sHierarchyPath, ":Y:LRATio");
            MyScpiCommand(_YPerDiv, sHierarchyPath, sSuffixY + ":PDIVision");
            MyScpiCommand(_YRefLevel, sHierarchyPath, sSuffixY + ":RLEVel");
            MyScpiCommand(_YRefPosEnum, sHierarchyPath, sSuffixY + ":RPOSition");
            // Appending ":AUTO" to the reference-level suffix maps the boolean track-range array
            // next to the level it belongs to.
            MyScpiCommand(_YRefTrackRange, sHierarchyPath, sSuffixY + ":RLEVel:AUTO");
            MyScpiCommand(_YRefVisible, sHierarchyPath, ":RLINe");
            MyScpiCommand(_YUnit, sHierarchyPath, ":Y:UNIT:PREFerence");

            // With the WPF presentation present, the same 24 arrays registered above are
            // registered a second time under a ":WINDow<n>" path built the same way, so each one
            // can be reached from both trees. Without WPF only the trace tree exists.
            if (MeasurementBase.IsWpfPresentation())
            {
                string sTrcIndStr = ":WINDow<" + numTraces.ToString() + ">";
                string sTrcHierarchyPath = DISP + sTrcIndStr;
                MyScpiCommand(_DemodShow2DAvgLine, sTrcHierarchyPath, ":DDEMod:ALINe");
                MyScpiCommand(_XEyeLength, sTrcHierarchyPath, ":DDEMod:EYE:COUNt");
                MyScpiCommand(_DemodSymbolShape, sTrcHierarchyPath, ":DDEMod:SYMBol");
                MyScpiCommand(_DemodTblFormat, sTrcHierarchyPath, ":DDEMod:SYMBol:FORMat");
                MyScpiCommand(_DemodStateShape, sTrcHierarchyPath, ":DDEMod:SYMBol:SHAPe");
                MyScpiCommand(_DemodStateSize, sTrcHierarchyPath, ":DDEMod:SYMBol:SIZE");
                MyScpiCommand(_DemodFreqUnit, sTrcHierarchyPath, ":DDEMod:UNIT:FREQuency");
                MyScpiCommand(_DemodTimeUnit, sTrcHierarchyPath, ":DDEMod:UNIT:TIME");
                MyScpiCommand(_Aperture, sTrcHierarchyPath, ":FORMat:DELay:APERture");
                MyScpiCommand(_PhsOffset, sTrcHierarchyPath, ":FORMat:PHASe:OFFSet");
                MyScpiCommand(_UnwrapRef, sTrcHierarchyPath, ":FORMat:PHASe:UNWRap:REFerence");
                MyScpiCommand(_YRefVisible, sTrcHierarchyPath, ":RLINe");
                // Under the window tree the Y coordinate is reached through ":TRACe:FORMat". Under
                // the trace tree it is reached through ":FORMat".
                MyScpiCommand(_YCoordinate, sTrcHierarchyPath, ":TRACe:FORMat");
                MyScpiCommand(_VectXCtr, sTrcHierarchyPath, ":VHCenter");
                // The X and Y suffixes are written out in full here rather than through sSuffixX
                // and sSuffixY, but they match the trace-tree suffixes. If a suffix changes, both
                // places need the change.
                MyScpiCommand(_XScaleAuto, sTrcHierarchyPath, ":X[:SCALe]:COUPle");
                MyScpiCommand(_XRefValue, sTrcHierarchyPath, ":X[:SCALe]:RLEVel");
                MyScpiCommand(_XRefPos, sTrcHierarchyPath, ":X[:SCALe]:RPOSition");
                MyScpiCommand(_XWidth, sTrcHierarchyPath, ":X[:SCALe]:SPAN");
                MyScpiCommand(_YLogRatio, sTrcHierarchyPath, ":Y:LRATio");
                MyScpiCommand(_YPerDiv, sTrcHierarchyPath, ":Y[:SCALe]:PDIVision");
                MyScpiCommand(_YRefLevel, sTrcHierarchyPath, ":Y[:SCALe]:RLEVel");
                MyScpiCommand(_YRefTrackRange, sTrcHierarchyPath, ":Y[:SCALe]:RLEVel:AUTO");
                MyScpiCommand(_YRefPosEnum, sTrcHierarchyPath, ":Y[:SCALe]:RPOSition");
                MyScpiCommand(_YUnit, sTrcHierarchyPath, ":Y:UNIT:PREFerence");
            }
        }
        #endregion

        /// <summary>
        /// traceNum below 1, including the default -1, means the size comes from _data. When
        /// creatScpi is false the arrays are still built but no SCPI paths are attached.
        /// nameStringPrefix goes in front of the factory name passed to the base and of every key.
        /// </summary>
        public TraceStateFactory(MeasurementBase meas, String factoryName = "TraceStateFactory", bool creatScpi = true, int traceNum = -1, string nameStringPrefix="") :
            base(meas, nameStringPrefix + factoryName)
        {
            _nameStringPrefix = nameStringPrefix;
            // The resource lookup uses GetType(), the runtime type, so when a subclass is
            // constructed its own name and assembly are searched. Most display names read from it
            // are format strings whose {0} receives the one-based trace number.
            var rm = new ResourceManager(this.GetType());

            int size = 0;
            // With traceNum 3 every array gets three elements. With 0 or -1 the count stored in
            // _data under NumTraces is cast to int and used instead.
            if (traceNum < 1)
            {
                size = (int)_data[NameStringTrace.NumTraces];
            }
            else
            {
                size = traceNum;
            }

            _Active = new BooleanParameterArray();
            _Active.Key = nameStringPrefix + NameStringTrace.Active;
            _Active.SaveRecallType = SaveRecallTypes.DEVICE_STATE_SAVE_RCL_HWSETTING;
            // Size is set before the per-element loop so that elements 0 through size - 1 exist to
            // receive keys and defaults. The loop bound reads the array's Size back rather than
            // the local size.
            _Active.Size = size;
            for (int i = 0; i < _Active.Size; i++)
            {
                // Each element key comes from MeasUtil.KeyArray applied to the array key and the
                // zero-based index, with nameStringPrefix put in front of the result. The same
                // pattern repeats for every array below.
                _Active[i].Key = nameStringPrefix + MeasUtil.KeyArray(_Active.Key, i);
                _Active[i].DefaultValue = false;
                // Value is copied from DefaultValue after the default is set, so every element
                // starts at its default. This order recurs in every array below.
                _Active[i].Value = _Active[i].DefaultValue;
            }
            // After the loop, element 0 is switched to true, leaving trace 1 active and all others
            // inactive. Indexing element 0 requires a size of at least 1.
            _Active[0].DefaultValue = true;     // Trace 1 active by default
            _Active[0].Value = _Active[0].DefaultValue;

            _Aperture = new DoubleParameterArray();
            _Aperture.Key = nameStringPrefix + NameStringTrace.Aperture;
            // Most arrays use this hardware-setting save and recall type. _ObwPower, _XWidth,
            // _XRefValue and _YRefPos use NONE. _YCoordinate, _YPerDiv, _YLogRatio, _YRefLevel and
            // _YRefPosEnum use the variant that adds the user-preference category.
            _Aperture.SaveRecallType = SaveRecallTypes.DEVICE_STATE_SAVE_RCL_HWSETTING;
            _Aperture.Size = size;
            for (int i = 0; i < _Aperture.Size; i++)
            {
                _Aperture[i].Key = nameStringPrefix + MeasUtil.KeyArray(_Aperture.Key, i);
                // For element index 1 the localized format receives 2, so each trace's display
                // name carries its own one-based number.
                _Aperture[i].DisplayName = String.Format(rm.GetString("_Aperture_DisplayName"), i + 1);
                _Aperture[i].FormatString = "{0:F8}";
                _Aperture[i].FormattedValueSuffix = rm.GetString("_Aperture_FormattedValueSuffix");
                _Aperture[i].DefaultValue = 0.5;
                // The default 0.5 equals 2^-1, so the range from 2^-8 to 2^4 lies seven halvings
                // below the default and five doublings above it.
                _Aperture[i].MinValue = 0.00390625;     // 2^-8
                _Aperture[i].MaxValue = 16.0;           // 2^4
                _Aperture[i].Value = _Aperture[i].DefaultValue;
                _Aperture[i].Accuracy = AccuracyFactory.Relative(6);
                _Aperture[i].StepProvider = new PowerOfTwoStepProvider();
                _Aperture[i].RpgProvider = new PowerOfTwoStepProvider();
                _Aperture[i].RpgTicksPerRevolution = 12;
            }

            // Each enum array is created, sized, keyed, and then every element receives a member
            // table built from the enum type, which gives that element the enum's members as its
            // choices. Size is assigned before the foreach so that there are elements to visit.
            _DemodCodeOrder = new EnumParameterArray<CodeOrder>(null, true);
            _DemodCodeOrder.Size = size;
            _DemodCodeOrder.Key = nameStringPrefix + NameStringTrace.DemodCodeOrder;
            foreach (IEnumParameter item in _DemodCodeOrder)
            {
                item.Members = new EnumMemberInfoHashtable(typeof(CodeOrder), null);
            }
            // Save and recall is set after the member tables here. Setting it in this order or
            // before Size has no bearing on the element keys, which are built in the loop that
            // follows.
            _DemodCodeOrder.SaveRecallType = SaveRecallTypes.DEVICE_STATE_SAVE_RCL_HWSETTING;
            for (int i = 0; i < _DemodCodeOrder.Size; i++)
            {
                _DemodCodeOrder[i].Key = nameStringPrefix + MeasUtil.KeyArray(_DemodCodeOrder.Key, i);
                _DemodCodeOrder[i].DefaultValue = CodeOrder.BitReverse;
                _DemodCodeOrder[i].Value = _DemodCodeOrder.DefaultValue;
            }

            _DemodFreqUnit = new EnumParameterArray<FrequencyUnit>(null, true);
            _DemodFreqUnit.Size = size;
            _DemodFreqUnit.Key = nameStringPrefix + NameStringTrace.DemodFreqUnit;
            foreach (IEnumParameter item in _DemodFreqUnit)
            {
                item.Members = new EnumMemberInfoHashtable(typeof(FrequencyUnit), null);
            }
            _DemodFreqUnit.SaveRecallType = SaveRecallTypes.DEVICE_STATE_SAVE_RCL_HWSETTING;
            for (int i = 0; i < _DemodFreqUnit.Size; i++)
            {
                _DemodFreqUnit[i].Key = nameStringPrefix + MeasUtil.KeyArray(_DemodFreqUnit.Key, i);
                // A default of Carrier is set for each trace's frequency unit. The time unit
                // further down defaults to Symbol in the same way.
                _DemodFreqUnit[i].DefaultValue = FrequencyUnit.Carrier;
                _DemodFreqUnit[i].Value = _DemodFreqUnit.DefaultValue;
            }

            _DemodShow2DAvgLine = new BooleanParameterArray();
            _DemodShow2DAvgLine.Key = nameStringPrefix + NameStringTrace.DemodShow2DAvgLine;
            _DemodShow2DAvgLine.SaveRecallType = SaveRecallTypes.DEVICE_STATE_SAVE_RCL_HWSETTING;
            _DemodShow2DAvgLine.Size = size;
            for (int i = 0; i < _DemodShow2DAvgLine.Size; i++)
            {
                _DemodShow2DAvgLine[i].Key = nameStringPrefix + MeasUtil.KeyArray(_DemodShow2DAvgLine.Key, i);
                _DemodShow2DAvgLine[i].DefaultValue = true;
                _DemodShow2DAvgLine[i].Value = _DemodShow2DAvgLine[i].DefaultValue;
            }

            _DemodStateShape = new EnumParameterArray<StateShape>(null, true);
            _DemodStateShape.Size = size;
            _DemodStateShape.Key = nameStringPrefix + NameStringTrace.DemodStateShape;
            foreach (IEnumParameter item in _DemodStateShape)
            {
                item.Members = new EnumMemberInfoHashtable(typeof(StateShape), null);
            }
            _DemodStateShape.SaveRecallType = SaveRecallTypes.DEVICE_STATE_SAVE_RCL_HWSETTING;
            for (int i = 0; i < _DemodStateShape.Size; i++)
            {
                _DemodStateShape[i].Key = nameStringPrefix + MeasUtil.KeyArray(_DemodStateShape.Key, i);
                // The defaults for the demodulation display are set per trace: state shape Circle
                // here, symbol shape Bars and table format Hexadecimal below. Every trace starts
                // with the same defaults.
                _DemodStateShape[i].DefaultValue = StateShape.Circle;
                _DemodStateShape[i].Value = _DemodStateShape.DefaultValue;
            }

            _DemodStateSize = new DoubleParameterArray();
            _DemodStateSize.Key = nameStringPrefix + NameStringTrace.DemodStateSize;
            _DemodStateSize.SaveRecallType = SaveRecallTypes.DEVICE_STATE_SAVE_RCL_HWSETTING;
            _DemodStateSize.Size = size;
            for (int i = 0; i < _DemodStateSize.Size; i++)
            {
                _DemodStateSize[i].Key = nameStringPrefix + MeasUtil.KeyArray(_DemodStateSize.Key, i);
                _DemodStateSize[i].DisplayName = String.Format(rm.GetString("_DemodStateSize_DisplayName"), i + 1);
                _DemodStateSize[i].FormatString = "{0:F1}";
                _DemodStateSize[i].FormattedValueSuffix = "%";
                _DemodStateSize[i].DefaultValue = 5.0;
                // The state size is a percentage limited to 0.1 through 50 with default 5, shown
                // with one decimal and a % suffix. Both key and knob providers use a constant step
                // of 1.
                _DemodStateSize[i].MinValue = 1.0e-1;
                _DemodStateSize[i].MaxValue = 50.0;
                _DemodStateSize[i].Value = _DemodStateSize[i].DefaultValue;
                _DemodStateSize[i].StepProvider = new ConstantStepProvider(1);
                // 24 ticks per revolution, whereas StepProvider step size equals 1%
                _DemodStateSize[i].RpgProvider = new ConstantStepProvider(1);
                _DemodStateSize[i].RpgTicksPerRevolution = 24;
            }

            // Here Key is assigned after the member tables rather than before them. The element
            // keys below still read it afterwards, so they are built the same way as in the other
            // enum arrays.
            _DemodSymbolShape = new EnumParameterArray<SymbolShape>(null, true);
            _DemodSymbolShape.Size = size;
            foreach (IEnumParameter item in _DemodSymbolShape)
            {
                item.Members = new EnumMemberInfoHashtable(typeof(SymbolShape), null);
            }
            _DemodSymbolShape.Key = nameStringPrefix + NameStringTrace.DemodSymbolShape;
            _DemodSymbolShape.SaveRecallType = SaveRecallTypes.DEVICE_STATE_SAVE_RCL_HWSETTING;
            for (int i = 0; i < _DemodSymbolShape.Size; i++)
            {
                _DemodSymbolShape[i].Key = nameStringPrefix + MeasUtil.KeyArray(_DemodSymbolShape.Key, i);
                _DemodSymbolShape[i].DefaultValue = SymbolShape.Bars;
                _DemodSymbolShape[i].Value = _DemodSymbolShape.DefaultValue;
            }

            _DemodTblFormat = new EnumParameterArray<TableFormat>(null, true);
            _DemodTblFormat.Size = size;
            _DemodTblFormat.Key = nameStringPrefix + NameStringTrace.DemodTblFormat;
            foreach (IEnumParameter item in _DemodTblFormat)
            {
                item.Members = new EnumMemberInfoHashtable(typeof(TableFormat), null);
            }
            _DemodTblFormat.SaveRecallType = SaveRecallTypes.DEVICE_STATE_SAVE_RCL_HWSETTING;
            for (int i = 0; i < _DemodTblFormat.Size; i++)
            {
                _DemodTblFormat[i].Key = nameStringPrefix + MeasUtil.KeyArray(_DemodTblFormat.Key, i);
                _DemodTblFormat[i].DefaultValue = TableFormat.Hexadecimal;
                _DemodTblFormat[i].Value = _DemodTblFormat.DefaultValue;
            }

            _DemodTimeUnit = new EnumParameterArray<TimeUnit>(null, true);
            _DemodTimeUnit.Size = size;
            _DemodTimeUnit.Key = nameStringPrefix + NameStringTrace.DemodTimeUnit;
            foreach (IEnumParameter item in _DemodTimeUnit)
            {
                item.Members = new EnumMemberInfoHashtable(typeof(TimeUnit), null);
            }
            _DemodTimeUnit.SaveRecallType = SaveRecallTypes.DEVICE_STATE_SAVE_RCL_HWSETTING;
            for (int i = 0; i < _DemodTimeUnit.Size; i++)
            {
                _DemodTimeUnit[i].Key = nameStringPrefix + MeasUtil.KeyArray(_DemodTimeUnit.Key, i);
                _DemodTimeUnit[i].DefaultValue = TimeUnit.Symbol;
                _DemodTimeUnit[i].Value = _DemodTimeUnit.DefaultValue;
            }

            _ObwPower = new DoubleParameterArray();
            _ObwPower.Key = nameStringPrefix + NameStringTrace.ObwPower;
            // Occupied-bandwidth power is marked NONE for save and recall, unlike its neighbours.
            // Its range is 0 to 100 percent, with a default of 99.
            _ObwPower.SaveRecallType = SaveRecallTypes.NONE;
            _ObwPower.Size = size;
            for (int i = 0; i < _ObwPower.Size; i++)
            {
                _ObwPower[i].Key = nameStringPrefix + MeasUtil.KeyArray(_ObwPower.Key, i);
                _ObwPower[i].DisplayName = String.Format(rm.GetString("_ObwPower_DisplayName"), i + 1);
                _ObwPower[i].FormatString = "{0:F2}";
                _ObwPower[i].FormattedValueSuffix = "%";
                _ObwPower[i].DefaultValue = 99;
                _ObwPower[i].MinValue = 0;
                _ObwPower[i].MaxValue = 100;
                _ObwPower[i].Value = _ObwPower[i].DefaultValue;
                // The same provider class serves keys and knob, told apart by its boolean
                // argument: false for key steps and true for the knob.
                _ObwPower[i].StepProvider = new ObwStepProvider(false);
                _ObwPower[i].RpgProvider = new ObwStepProvider(true);
                _ObwPower[i].RpgTicksPerRevolution = 24;
            }

            _PhsOffset = new DoubleParameterArray();
            _PhsOffset.Key = nameStringPrefix + NameStringTrace.PhsOffset;
            _PhsOffset.SaveRecallType = SaveRecallTypes.DEVICE_STATE_SAVE_RCL_HWSETTING;
            _PhsOffset.Size = size;
            for (int i = 0; i < _PhsOffset.Size; i++)
            {
                _PhsOffset[i].Key = nameStringPrefix + MeasUtil.KeyArray(_PhsOffset.Key, i);
                _PhsOffset[i].DisplayName = String.Format(rm.GetString("_PhsOffset_DisplayName"), i + 1);
                _PhsOffset[i].FormatString = "{0:F8}";
                _PhsOffset[i].FormattedValueSuffix = rm.GetString("_PhsOffset_FormattedValueSuffix");
                // The phase offset is limited to plus or minus 1e8 with default 0, and is compared
                // at Relative(8) accuracy rather than the 6 or 10 used by most arrays.
                _PhsOffset[i].MinValue = -1.0e8;
                _PhsOffset[i].MaxValue = 1.0e8;
                _PhsOffset[i].DefaultValue = 0.0;
                _PhsOffset[i].Value = _PhsOffset[i].DefaultValue;
                _PhsOffset[i].Accuracy = AccuracyFactory.Relative(8);
                _PhsOffset[i].StepProvider = new ConstantStepProvider(10);
                // 120 ticks per revolution, whereas StepProvider step size equals 10 Deg
                _PhsOffset[i].RpgProvider = new ConstantStepProvider(1);
                _PhsOffset[i].RpgTicksPerRevolution = 120;
            }

            _SpecColorCount = new IntParameterArray();
            _SpecColorCount.Key = nameStringPrefix + NameStringTrace.SpecColorCount;
            _SpecColorCount.SaveRecallType = SaveRecallTypes.DEVICE_STATE_SAVE_RCL_HWSETTING;
            _SpecColorCount.Size = size;
            for (int i = 0; i < _SpecColorCount.Size; i++)
            {
                _SpecColorCount[i].Key = nameStringPrefix + MeasUtil.KeyArray(_SpecColorCount.Key, i);
                // Spectrogram colour count runs from 2 to 64, and its default sits at the upper
                // limit of 64.
                _SpecColorCount[i].MinValue = 2;
                _SpecColorCount[i].MaxValue = 64;
                _SpecColorCount[i].DefaultValue = 64;
                _SpecColorCount[i].Value = _SpecColorCount[i].DefaultValue;
            }

            _SpecColorMap = new EnumParameterArray<SpecColorMapType>(null, true);
            _SpecColorMap.Size = size;
            _SpecColorMap.Key = nameStringPrefix + NameStringTrace.SpecColorMap;
            foreach (IEnumParameter item in _SpecColorMap)
            {
                item.Members = new EnumMemberInfoHashtable(typeof(SpecColorMapType), null);
            }
            _SpecColorMap.SaveRecallType = SaveRecallTypes.DEVICE_STATE_SAVE_RCL_HWSETTING;
            for (int i = 0; i < _SpecColorMap.Size; i++)
            {
                _SpecColorMap[i].Key = nameStringPrefix + MeasUtil.KeyArray(_SpecColorMap.Key, i);
                _SpecColorMap[i].DefaultValue = SpecColorMapType.ColorNormal;
                _SpecColorMap[i].Value = _SpecColorMap.DefaultValue;
                _SpecColorMap[i].DisplayName = rm.GetString("_SpecColorMap_DisplayName");
            }

            _SpecCount = new IntParameterArray();
            _SpecCount.Key = nameStringPrefix + NameStringTrace.SpecCount;
            _SpecCount.SaveRecallType = SaveRecallTypes.DEVICE_STATE_SAVE_RCL_HWSETTING;
            _SpecCount.Size = size;
            for (int i = 0; i < _SpecCount.Size; i++)
            {
                _SpecCount[i].Key = nameStringPrefix + MeasUtil.KeyArray(_SpecCount.Key, i);
                // The spectrogram count is limited to 1 through 100000 and starts at 1000 for
                // every trace.
                _SpecCount[i].MinValue = 1;
                _SpecCount[i].MaxValue = 100000;
                _SpecCount[i].DefaultValue = 1000;
                _SpecCount[i].Value = _SpecCount[i].DefaultValue;
            }

            _SpecEnhance = new DoubleParameterArray();
            _SpecEnhance.Key = nameStringPrefix + NameStringTrace.SpecEnhance;
            _SpecEnhance.SaveRecallType = SaveRecallTypes.DEVICE_STATE_SAVE_RCL_HWSETTING;
            _SpecEnhance.Size = size;
            for (int i = 0; i < _SpecEnhance.Size; i++)
            {
                _SpecEnhance[i].Key = nameStringPrefix + MeasUtil.KeyArray(_SpecEnhance.Key, i);
                _SpecEnhance[i].FormatString = "{0:F1}";
                _SpecEnhance[i].FormattedValueSuffix = "%";
                _SpecEnhance[i].DefaultValue = 50.0;
                _SpecEnhance[i].Value = _SpecEnhance[i].DefaultValue;
                _SpecEnhance[i].MinValue = 0;
                _SpecEnhance[i].MaxValue = 100;
                _SpecEnhance[i].Accuracy = AccuracyFactory.Relative(10);
                // This display name is read from resources without formatting, so it carries no
                // trace number, unlike the aperture or phase-offset names.
                _SpecEnhance[i].DisplayName = rm.GetString("_SpecEnhance_DisplayName");
                _SpecEnhance[i].StepProvider = new ConstantStepProvider(5);
                _SpecEnhance[i].RpgProvider = new ConstantStepProvider(1);    // 1% changes RPG value by approximately 48 ticks
                _SpecEnhance[i].RpgTicksPerRevolution = 48;
            }

            _SpecFirst = new IntParameterArray();
            _SpecFirst.Key = nameStringPrefix + NameStringTrace.SpecFirst;
            _SpecFirst.SaveRecallType = SaveRecallTypes.DEVICE_STATE_SAVE_RCL_HWSETTING;
            _SpecFirst.Size = size;
            for (int i = 0; i < _SpecFirst.Size; i++)
            {
                _SpecFirst[i].Key = nameStringPrefix + MeasUtil.KeyArray(_SpecFirst.Key, i);
                _SpecFirst[i].MinValue = 1;
                // The upper limit is int.MaxValue, so only the lower bound of 1 constrains this
                // value in practice. The _SpecFirstAuto array that follows defaults to true.
                _SpecFirst[i].MaxValue = int.MaxValue;
                _SpecFirst[i].DefaultValue = 1;
                _SpecFirst[i].Value = _SpecFirst[i].DefaultValue;
            }

            _SpecFirstAuto = new BooleanParameterArray();
            _SpecFirstAuto.Key = nameStringPrefix + NameStringTrace.SpecFirstAuto;
            _SpecFirstAuto.SaveRecallType = SaveRecallTypes.DEVICE_STATE_SAVE_RCL_HWSETTING;
            _SpecFirstAuto.Size = size;
            for (int i = 0; i < _SpecFirstAuto.Size; i++)
            {
                _SpecFirstAuto[i].Key = nameStringPrefix + MeasUtil.KeyArray(_SpecFirstAuto.Key, i);
                _SpecFirstAuto[i].DefaultValue = true;
                _SpecFirstAuto[i].Value = _SpecFirstAuto[i].DefaultValue;
            }

            _SpecHeight = new DoubleParameterArray();
            _SpecHeight.Key = nameStringPrefix + NameStringTrace.SpecHeight;
            _SpecHeight.SaveRecallType = SaveRecallTypes.DEVICE_STATE_SAVE_RCL_HWSETTING;
            _SpecHeight.Size = size;
            for (int i = 0; i < _SpecHeight.Size; i++)
            {
                _SpecHeight[i].Key = nameStringPrefix + MeasUtil.KeyArray(_SpecHeight.Key, i);
                _SpecHeight[i].MinValue = 0;
                // Height runs from 0 to 1e30 and defaults to 0, while the _SpecHeightAuto array
                // that follows defaults to true for every trace.
                _SpecHeight[i].MaxValue = 1e30;
                _SpecHeight[i].DefaultValue = 0;
                _SpecHeight[i].Value = _SpecHeight[i].DefaultValue;
                _SpecHeight[i].Accuracy = AccuracyFactory.Relative(10);
            }

            _SpecHeightAuto = new BooleanParameterArray();
            _SpecHeightAuto.Key = nameStringPrefix + NameStringTrace.SpecHeightAuto;
            _SpecHeightAuto.SaveRecallType = SaveRecallTypes.DEVICE_STATE_SAVE_RCL_HWSETTING;
            _SpecHeightAuto.Size = size;
            for (int i = 0; i < _SpecHeightAuto.Size; i++)
            {
                _SpecHeightAuto[i].Key = nameStringPrefix + MeasUtil.KeyArray(_SpecHeightAuto.Key, i);
                _SpecHeightAuto[i].DefaultValue = true;
                _SpecHeightAuto[i].Value = _SpecHeightAuto[i].DefaultValue;
            }

            _SpecHeightMax = new IntParameterArray();
            _SpecHeightMax.Key = nameStringPrefix + NameStringTrace.SpecHeightMax;
            _SpecHeightMax.SaveRecallType = SaveRecallTypes.DEVICE_STATE_SAVE_RCL_HWSETTING;
            _SpecHeightMax.Size = size;
            for (int i = 0; i < _SpecHeightMax.Size; i++)
            {
                _SpecHeightMax[i].Key = nameStringPrefix + MeasUtil.KeyArray(_SpecHeightMax.Key, i);
                // The default of 10000 equals the minimum, so this value can only be raised from
                // its starting point, up to 1000000.
                _SpecHeightMax[i].MinValue = 10000;
                _SpecHeightMax[i].MaxValue = 1000000;
                _SpecHeightMax[i].DefaultValue = 10000;
                _SpecHeightMax[i].Value = _SpecHeightMax[i].DefaultValue;
            }

            _SpecThreshold = new DoubleParameterArray();
            _SpecThreshold.Key = nameStringPrefix + NameStringTrace.SpecThreshold;
            _SpecThreshold.SaveRecallType = SaveRecallTypes.DEVICE_STATE_SAVE_RCL_HWSETTING;
            _SpecThreshold.Size = size;
            for (int i = 0; i < _SpecThreshold.Size; i++)
            {
                _SpecThreshold[i].Key = nameStringPrefix + MeasUtil.KeyArray(_SpecThreshold.Key, i);
                // This display name is a fixed English literal rather than a resource string, and
                // it carries no trace number. The same holds for _YRefPos further down.
                _SpecThreshold[i].DisplayName = "Spectrogram Threshold";
                _SpecThreshold[i].FormatString = "{0:F1}";
                _SpecThreshold[i].FormattedValueSuffix = "%";
                _SpecThreshold[i].MinValue = 0;
                _SpecThreshold[i].MaxValue = 100;
                _SpecThreshold[i].DefaultValue = 0;
                _SpecThreshold[i].Value = _SpecThreshold[i].DefaultValue;
                _SpecThreshold[i].Accuracy = AccuracyFactory.Relative(10);
                // Keys step the threshold by 5 and the knob by 1 at 48 ticks per revolution, the
                // same arrangement used for spectrogram enhancement above.
                _SpecThreshold[i].StepProvider = new ConstantStepProvider(5);
                _SpecThreshold[i].RpgProvider = new ConstantStepProvider(1);
                _SpecThreshold[i].RpgTicksPerRevolution = 48;
            }

            _SpecVisible = new BooleanParameterArray();
            _SpecVisible.Key = nameStringPrefix + NameStringTrace.SpecVisible;
            _SpecVisible.SaveRecallType = SaveRecallTypes.DEVICE_STATE_SAVE_RCL_HWSETTING;
            _SpecVisible.Size = size;
            for (int i = 0; i < _SpecVisible.Size; i++)
            {
                _SpecVisible[i].Key = nameStringPrefix + MeasUtil.KeyArray(_SpecVisible.Key, i);
                _SpecVisible[i].DefaultValue = false;
                _SpecVisible[i].Value = _SpecVisible[i].DefaultValue;
            }

            _TrigRefLineVis = new BooleanParameterArray();
            _TrigRefLineVis.Key = nameStringPrefix + NameStringTrace.TrigRefLineVis;
            _TrigRefLineVis.SaveRecallType = SaveRecallTypes.DEVICE_STATE_SAVE_RCL_HWSETTING;
            _TrigRefLineVis.Size = size;
            for (int i = 0; i < _TrigRefLineVis.Size; i++)
            {
                _TrigRefLineVis[i].Key = nameStringPrefix + MeasUtil.KeyArray(_TrigRefLineVis.Key, i);
                // The trigger reference line defaults to visible on every trace, while the Y
                // reference line further down defaults to hidden.
                _TrigRefLineVis[i].DefaultValue = true;
                _TrigRefLineVis[i].Value = _TrigRefLineVis[i].DefaultValue;
            }

            _UnwrapRef = new DoubleParameterArray();
            _UnwrapRef.Key = nameStringPrefix + NameStringTrace.UnwrapRef;
            _UnwrapRef.SaveRecallType = SaveRecallTypes.DEVICE_STATE_SAVE_RCL_HWSETTING;
            _UnwrapRef.Size = size;
            for (int i = 0; i < _UnwrapRef.Size; i++)
            {
                _UnwrapRef[i].Key = nameStringPrefix + MeasUtil.KeyArray(_UnwrapRef.Key, i);
                _UnwrapRef[i].DisplayName = String.Format(rm.GetString("_UnwrapRef_DisplayName"), i + 1);
                // No MinValue or MaxValue is set for the unwrap reference, so only whatever the
                // parameter type allows by default limits it.
                _UnwrapRef[i].FormatString = "{0:A4}";
                _UnwrapRef[i].DefaultValue = 0;
                _UnwrapRef[i].Value = _UnwrapRef[i].DefaultValue;
                _UnwrapRef[i].Accuracy = AccuracyFactory.Relative(10);
                // PhaseStepProvider receives the zero-based trace index i together with a step
                // factor: 1 for keys and 10 for the knob.
                _UnwrapRef[i].StepProvider = new PhaseStepProvider(i, 1);
                _UnwrapRef[i].RpgProvider = new PhaseStepProvider(i, 10);
                _UnwrapRef[i].RpgTicksPerRevolution = 48;
            }

            _VectXCtr = new DoubleParameterArray();
            _VectXCtr.Key = nameStringPrefix + NameStringTrace.VectXCtr;
            _VectXCtr.SaveRecallType = SaveRecallTypes.DEVICE_STATE_SAVE_RCL_HWSETTING;
            _VectXCtr.Size = size;
            for (int i = 0; i < _VectXCtr.Size; i++)
            {
                _VectXCtr[i].Key = nameStringPrefix + MeasUtil.KeyArray(_VectXCtr.Key, i);
                _VectXCtr[i].FormatString = "{0:A4}";
                _VectXCtr[i].DisplayName = String.Format(rm.GetString("_VectXCtr_DisplayName"), i + 1);
                _VectXCtr[i].DefaultValue = 0;
                _VectXCtr[i].Value = _VectXCtr[i].DefaultValue;
                _VectXCtr[i].Accuracy = AccuracyFactory.Relative(10);
                // The X centre reuses YRefStepProvider, the same class _YRefLevel uses, but with
                // factors 10 and 100 instead of 1 and 10.
                _VectXCtr[i].StepProvider = new YRefStepProvider(i, 10);
                _VectXCtr[i].RpgProvider = new YRefStepProvider(i, 100);
                _VectXCtr[i].RpgTicksPerRevolution = 48;
            }

            _Visible = new BooleanParameterArray();
            _Visible.Key = nameStringPrefix + NameStringTrace.Visible;
            _Visible.SaveRecallType = SaveRecallTypes.DEVICE_STATE_SAVE_RCL_HWSETTING;
            _Visible.Size = size;
            for (int i = 0; i < _Visible.Size; i++)
            {
                _Visible[i].Key = nameStringPrefix + MeasUtil.KeyArray(_Visible.Key, i);
                _Visible[i].DefaultValue = false;
                _Visible[i].Value = _Visible[i].DefaultValue;
                // The loop first sets every element hidden, then switches elements 0 and 1 back to
                // visible. Traces 1 and 2 therefore start shown and later traces start hidden.
                // With a size of 1 only trace 1 is changed.
                if (i == 0)
                {
                    _Visible[0].DefaultValue = true;    // Trace 1 visible by default
                    _Visible[0].Value = _Visible[0].DefaultValue;
                }
                else if (i == 1)
                {
                    _Visible[1].DefaultValue = true;    // Trace 2 visible by default
                    _Visible[1].Value = _Visible[1].DefaultValue;
                }
            }

            _XEyeLength = new DoubleParameterArray();
            _XEyeLength.Key = nameStringPrefix + NameStringTrace.XEyeLength;
            _XEyeLength.SaveRecallType = SaveRecallTypes.DEVICE_STATE_SAVE_RCL_HWSETTING;
            _XEyeLength.Size = size;
            for (int i = 0; i < _XEyeLength.Size; i++)
            {
                _XEyeLength[i].Key = nameStringPrefix + MeasUtil.KeyArray(_XEyeLength.Key, i);
                _XEyeLength[i].DisplayName = String.Format(rm.GetString("_XEyeLength_DisplayName"), i + 1);
                _XEyeLength[i].FormatString = "{0:F1}";
                _XEyeLength[i].MinValue = 0.1;
                _XEyeLength[i].MaxValue = 40;
                _XEyeLength[i].DefaultValue = 2;
                _XEyeLength[i].Value = _XEyeLength[i].DefaultValue;
                _XEyeLength[i].Accuracy = AccuracyFactory.Relative(6);
                _XEyeLength[i].StepProvider = new XEyeLengthStepProvider();
                // The knob is given the same provider object as the keys rather than a second
                // instance, so any state that provider holds is shared between the two.
                _XEyeLength[i].RpgProvider = _XEyeLength[i].StepProvider;
                _XEyeLength[i].RpgTicksPerRevolution = 12;    // 12 ticks per doubling
            }

            _XLeft = new DoubleParameterArray();
            _XLeft.Key = nameStringPrefix + NameStringTrace.XLeft;
            _XLeft.SaveRecallType = SaveRecallTypes.DEVICE_STATE_SAVE_RCL_HWSETTING;
            _XLeft.Size = size;
            for (int i = 0; i < _XLeft.Size; i++)
            {
                _XLeft[i].Key = nameStringPrefix + MeasUtil.KeyArray(_XLeft.Key, i);
                // _XLeft and _XRight get defaults of 0 and 1 and an accuracy, but no limits,
                // display names or step providers. Neither has an SCPI path in this class.
                _XLeft[i].DefaultValue = 0;
                _XLeft[i].Value = _XLeft[i].DefaultValue;
                _XLeft[i].Accuracy = AccuracyFactory.Relative(10);
            }

            _XLog = new BooleanParameterArray();
            _XLog.Key = nameStringPrefix + NameStringTrace.XLog;
            _XLog.SaveRecallType = SaveRecallTypes.DEVICE_STATE_SAVE_RCL_HWSETTING;
            _XLog.Size = size;
            for (int i = 0; i < _XLog.Size; i++)
            {
                _XLog[i].Key = nameStringPrefix + MeasUtil.KeyArray(_XLog.Key, i);
                _XLog[i].DefaultValue = false;
                _XLog[i].Value = _XLog[i].DefaultValue;
            }

            _XWidth = new DoubleParameterArray();
            _XWidth.Key = nameStringPrefix + NameStringTrace.XWidth;
            _XWidth.SaveRecallType = SaveRecallTypes.NONE;
            _XWidth.Size = size;
            for (int i = 0; i < _XWidth.Size; i++)
            {
                _XWidth[i].Key = nameStringPrefix + MeasUtil.KeyArray(_XWidth.Key, i);
                _XWidth[i].FormatString = "{0:A4}";
                _XWidth[i].MinValue = 0;
                // The width may be 0 to 9.999e14, and the reference value that follows may span
                // the same magnitude on either side of zero. Both default to a 0-to-1 span.
                _XWidth[i].MaxValue = 9.999e14;
                _XWidth[i].DefaultValue = 1.0;
                _XWidth[i].Value = _XWidth[i].DefaultValue;
                _XWidth[i].Accuracy = AccuracyFactory.Relative(10);
                _XWidth[i].DisplayName = String.Format(rm.GetString("_XWidth_DisplayName"), i + 1);
                // XWidthStepProvider is given the zero-based trace index and a boolean: false for
                // key steps and true for the knob. XRefStepProvider below follows the same
                // pattern.
                _XWidth[i].StepProvider = new XWidthStepProvider(i, false);
                _XWidth[i].RpgProvider = new XWidthStepProvider(i, true);
                _XWidth[i].RpgTicksPerRevolution = 48;
            }

            _XRefPos = new EnumParameterArray<XReferencePos>(null, true);
            _XRefPos.Size = size;
            _XRefPos.Key = nameStringPrefix + NameStringTrace.XRefPos;
            foreach (IEnumParameter item in _XRefPos)
            {
                item.Members = new EnumMemberInfoHashtable(typeof(XReferencePos), null);
            }
            _XRefPos.SaveRecallType = SaveRecallTypes.DEVICE_STATE_SAVE_RCL_HWSETTING;
            for (int i = 0; i < _XRefPos.Size; i++)
            {
                _XRefPos[i].Key = nameStringPrefix + MeasUtil.KeyArray(_XRefPos.Key, i);
                // The X reference position defaults to Left for every trace, and the Y reference
                // position enum further down defaults to Top.
                _XRefPos[i].DefaultValue = XReferencePos.Left;
                _XRefPos[i].Value = _XRefPos[i].DefaultValue;
            }

            _XRefValue = new DoubleParameterArray();
            _XRefValue.Key = nameStringPrefix + NameStringTrace.XRefValue;
            _XRefValue.SaveRecallType = SaveRecallTypes.NONE;
            _XRefValue.Size = size;
            for (int i = 0; i < _XRefValue.Size; i++)
            {
                _XRefValue[i].Key = nameStringPrefix + MeasUtil.KeyArray(_XRefValue.Key, i);
                _XRefValue[i].FormatString = "{0:A4}";
                _XRefValue[i].MinValue = -9.999e14;
                _XRefValue[i].MaxValue = 9.999e14;
                _XRefValue[i].DefaultValue = 0;
                _XRefValue[i].Value = _XRefValue[i].DefaultValue;
                _XRefValue[i].Accuracy = AccuracyFactory.Relative(10);
                _XRefValue[i].DisplayName = String.Format(rm.GetString("_XRefValue_DisplayName"), i + 1);
                _XRefValue[i].StepProvider = new XRefStepProvider(i, false);
                _XRefValue[i].RpgProvider = new XRefStepProvider(i, true);
                _XRefValue[i].RpgTicksPerRevolution = 48;
            }

            _XRight = new DoubleParameterArray();
            _XRight.Key = nameStringPrefix + NameStringTrace.XRight;
            _XRight.SaveRecallType = SaveRecallTypes.DEVICE_STATE_SAVE_RCL_HWSETTING;
            _XRight.Size = size;
            for (int i = 0; i < _XRight.Size; i++)
            {
                _XRight[i].Key = nameStringPrefix + MeasUtil.KeyArray(_XRight.Key, i);
                _XRight[i].DefaultValue = 1;
                _XRight[i].Value = _XRight[i].DefaultValue;
                _XRight[i].Accuracy = AccuracyFactory.Relative(10);
            }

            _XScaleAuto = new BooleanParameterArray();
            _XScaleAuto.Key = nameStringPrefix + NameStringTrace.XScaleAuto;
            _XScaleAuto.SaveRecallType = SaveRecallTypes.DEVICE_STATE_SAVE_RCL_HWSETTING;
            _XScaleAuto.Size = size;
            for (int i = 0; i < _XScaleAuto.Size; i++)
            {
                _XScaleAuto[i].Key = nameStringPrefix + MeasUtil.KeyArray(_XScaleAuto.Key, i);
                _XScaleAuto[i].DefaultValue = true;
                _XScaleAuto[i].Value = _XScaleAuto[i].DefaultValue;
            }

            // The array is sized with the local size directly. Each slot gets its own new action,
            // so no trace shares an action object with another.
            _YAutoScale = new VsaImmediateAction[size];
            for (int i = 0; i < _YAutoScale.Length; i++)
            {
                _YAutoScale[i] = new VsaImmediateAction();
            }
            // This is the only entry the constructor writes into _data itself. The parameter
            // arrays are only kept in fields here.
            _data[nameStringPrefix + NameStringTrace.YAutoScale] = _YAutoScale;

            _YCoordinate = new EnumParameterArray<YCoordinateType>(null, true);
            _YCoordinate.Size = size;
            _YCoordinate.Key = nameStringPrefix + NameStringTrace.YCoordinate;
            foreach (IEnumParameter item in _YCoordinate)
            {
                item.Members = new EnumMemberInfoHashtable(typeof(YCoordinateType), null);
            }
            // The Y coordinate defaults to LogMag. Its save and recall type adds the
            // user-preference category, as do the Y per-division, log-ratio, reference-level and
            // reference-position arrays.
            _YCoordinate.SaveRecallType = SaveRecallTypes.DEVICE_STATE_SAVE_RCL_HWSETTING_AND_USER_PREFERENCE;
            for (int i = 0; i < _YCoordinate.Size; i++)
            {
                _YCoordinate[i].Key = nameStringPrefix + MeasUtil.KeyArray(_YCoordinate.Key, i);
                _YCoordinate[i].DefaultValue = YCoordinateType.LogMag;
                _YCoordinate[i].Value = _YCoordinate[i].DefaultValue;
            }

            _YPerDiv = new DoubleParameterArray();
            _YPerDiv.Key = nameStringPrefix + NameStringTrace.YPerDiv;
            _YPerDiv.SaveRecallType = SaveRecallTypes.DEVICE_STATE_SAVE_RCL_HWSETTING_AND_USER_PREFERENCE;
            _YPerDiv.Size = size;
            for (int i = 0; i < _YPerDiv.Size; i++)
            {
                _YPerDiv[i].Key = nameStringPrefix + MeasUtil.KeyArray(_YPerDiv.Key, i);
                _YPerDiv[i].FormatString = "{0:A4}";
                _YPerDiv[i].DefaultValue = 10;
                // Only a lower limit of 1e-12 is set, so the per-division value has no upper bound
                // here. It defaults to 10, with key steps of 100 and knob steps of 1000.
                _YPerDiv[i].MinValue = 1e-12;
                _YPerDiv[i].Value = _YPerDiv[i].DefaultValue;
                _YPerDiv[i].Accuracy = AccuracyFactory.Relative(10);
                _YPerDiv[i].DisplayName = String.Format(rm.GetString("_YPerDiv_DisplayName"), i + 1);
                _YPerDiv[i].StepProvider = new YPerDivStepProvider(100);
                _YPerDiv[i].RpgProvider = new YPerDivStepProvider(1000);
                _YPerDiv[i].RpgTicksPerRevolution = 48;
            }

            _YLogRatio = new DoubleParameterArray();
            _YLogRatio.Key = nameStringPrefix + NameStringTrace.YLogRatio;
            _YLogRatio.SaveRecallType = SaveRecallTypes.DEVICE_STATE_SAVE_RCL_HWSETTING_AND_USER_PREFERENCE;
            _YLogRatio.Size = size;
            for (int i = 0; i < _YLogRatio.Size; i++)
            {
                _YLogRatio[i].Key = nameStringPrefix + MeasUtil.KeyArray(_YLogRatio.Key, i);
                _YLogRatio[i].FormatString = "{0:A4}";
                // The log ratio is limited to 1.001 through 1e8 with default 1e5, and each element
                // is created with Enabled set to false.
                _YLogRatio[i].DefaultValue = 100000;
                _YLogRatio[i].MinValue = 1.001;
                _YLogRatio[i].MaxValue = 1e8;
                _YLogRatio[i].Value = _YLogRatio[i].DefaultValue;
                _YLogRatio[i].Enabled = false;
                _YLogRatio[i].Accuracy = AccuracyFactory.Relative(10);
                _YLogRatio[i].DisplayName = String.Format(rm.GetString("_YLogRatio_DisplayName"), i + 1);
                _YLogRatio[i].StepProvider = new YLogRatioStepProvider(10);
                _YLogRatio[i].RpgProvider = new YLogRatioStepProvider(100);
                // Four ticks per revolution is the smallest knob resolution assigned in this
                // constructor. Most other knob settings use 12, 24, 48 or 120.
                _YLogRatio[i].RpgTicksPerRevolution = 4;
            }

            _YRefLevel = new DoubleParameterArray();
            _YRefLevel.Key = nameStringPrefix + NameStringTrace.YRefLevel;
            _YRefLevel.SaveRecallType = SaveRecallTypes.DEVICE_STATE_SAVE_RCL_HWSETTING_AND_USER_PREFERENCE;
            _YRefLevel.Size = size;
            for (int i = 0; i < _YRefLevel.Size; i++)
            {
                _YRefLevel[i].Key = nameStringPrefix + MeasUtil.KeyArray(_YRefLevel.Key, i);
                _YRefLevel[i].FormatString = "{0:A4}";
                // The reference level defaults to 20 with no limits set. Its providers are
                // YRefStepProvider with the trace index and factors 1 for keys and 10 for the
                // knob.
                _YRefLevel[i].DefaultValue = 20;
                _YRefLevel[i].Value = _YRefLevel[i].DefaultValue;
                _YRefLevel[i].Accuracy = AccuracyFactory.Relative(10);
                _YRefLevel[i].DisplayName = String.Format(rm.GetString("_YRefLevel_DisplayName"), i + 1);
                _YRefLevel[i].StepProvider = new YRefStepProvider(i, 1);
                _YRefLevel[i].RpgProvider = new YRefStepProvider(i, 10);
                _YRefLevel[i].RpgTicksPerRevolution = 48;
            }

            _YRefPos = new DoubleParameterArray();
            _YRefPos.Key = nameStringPrefix + NameStringTrace.YRefPos;
            _YRefPos.SaveRecallType = SaveRecallTypes.NONE;
            _YRefPos.Size = size;
            for (int i = 0; i < _YRefPos.Size; i++)
            {
                _YRefPos[i].Key = nameStringPrefix + MeasUtil.KeyArray(_YRefPos.Key, i);
                _YRefPos[i].FormatString = "{0:F2}";
                // The numeric reference position is limited to 0 through 100 with default 0, and
                // is marked NONE for save and recall.
                _YRefPos[i].MaxValue = 100;
                _YRefPos[i].MinValue = 0;
                _YRefPos[i].DefaultValue = 0;
                _YRefPos[i].Value = _YRefPos[i].DefaultValue;
                _YRefPos[i].Accuracy = AccuracyFactory.Relative(10);
                _YRefPos[i].DisplayName = "Reference Pos";
            }

            _YRefPosEnum = new EnumParameterArray<YReferencePos>(null, true);
            _YRefPosEnum.Size = size;
            _YRefPosEnum.Key = nameStringPrefix + NameStringTrace.YRefPosEnum;
            foreach (IEnumParameter item in _YRefPosEnum)
            {
                item.Members = new EnumMemberInfoHashtable(typeof(YReferencePos), null);
            }
            _YRefPosEnum.SaveRecallType = SaveRecallTypes.DEVICE_STATE_SAVE_RCL_HWSETTING_AND_USER_PREFERENCE;
            for (int i = 0; i < _YRefPosEnum.Size; i++)
            {
                _YRefPosEnum[i].Key = nameStringPrefix + MeasUtil.KeyArray(_YRefPosEnum.Key, i);
                _YRefPosEnum[i].DefaultValue = YReferencePos.Top;
                _YRefPosEnum[i].Value = _YRefPosEnum[i].DefaultValue;
            }

            _YRefTrackRange = new BooleanParameterArray();
            _YRefTrackRange.Key = nameStringPrefix + NameStringTrace.YRefTrackRange;
            _YRefTrackRange.SaveRecallType = SaveRecallTypes.DEVICE_STATE_SAVE_RCL_HWSETTING;
            _YRefTrackRange.Size = size;
            for (int i = 0; i < _YRefTrackRange.Size; i++)
            {
                _YRefTrackRange[i].Key = nameStringPrefix + MeasUtil.KeyArray(_YRefTrackRange.Key, i);
                // Range tracking of the reference level defaults to on for every trace.
                _YRefTrackRange[i].DefaultValue = true;
                _YRefTrackRange[i].Value = _YRefTrackRange[i].DefaultValue;
            }

            _YRefVisible = new BooleanParameterArray();
            _YRefVisible.Key = nameStringPrefix + NameStringTrace.YRefVisible;
            _YRefVisible.SaveRecallType = SaveRecallTypes.DEVICE_STATE_SAVE_RCL_HWSETTING;
            _YRefVisible.Size = size;
            for (int i = 0; i < _YRefVisible.Size; i++)
            {
                _YRefVisible[i].Key = nameStringPrefix + MeasUtil.KeyArray(_YRefVisible.Key, i);
                _YRefVisible[i].DefaultValue = false;
                _YRefVisible[i].Value = _YRefVisible[i].DefaultValue;
            }

            _YUnit = new EnumParameterArray<YUnitType>(null, true);
            _YUnit.Size = size;
            _YUnit.Key = nameStringPrefix + NameStringTrace.YUnit;
            foreach (IEnumParameter item in _YUnit)
            {
                item.Members = new EnumMemberInfoHashtable(typeof(YUnitType), null);
            }
            _YUnit.SaveRecallType = SaveRecallTypes.DEVICE_STATE_SAVE_RCL_HWSETTING;
            for (int i = 0; i < _YUnit.Size; i++)
            {
                _YUnit[i].Key = nameStringPrefix + MeasUtil.KeyArray(_YUnit.Key, i);
                // The Y unit preference defaults to Auto for every trace.
                _YUnit[i].DefaultValue = YUnitType.Auto;
                _YUnit[i].Value = _YUnit[i].DefaultValue;
            }
            // SCPI setup runs last so that every field it reads has already been assigned. It
            // receives size, so the paths carry the same number that sized the arrays.
            if(creatScpi)
            {
                this.SetupScpiCommand(size);
            }
        }
    }
}
