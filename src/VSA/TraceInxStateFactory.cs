/*
 * Creates, for one trace index of a VSA measurement, a fixed set of fifteen parameters covering
 * the trace data name, marker settings and the Y bounds, each with its own key, default value and
 * save/recall category. Keys start from the base strings in NameStringTrace and pass through
 * KeyTrc, which puts the optional name prefix in front of whatever TraceStateFactory.KeyTrc builds
 * from the base and the index. When createScpi is set, every parameter except the data name is
 * then bound to one diagnostic SCPI node built from the measurement's SCPI name and the index.
 * Because KeyTrc reads _inx and _nameStringPrefix, both fields are set before any parameter is
 * built.
 */
using System;
using System.ComponentModel;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using BriroDor.Application;
using BriroDor.Serialize;
namespace BriroDor.Measurements.VSA
{
    [DesignerCategory("")]
    public class TraceInxStateFactory : VsaStateFactoryBase
    {
        /// <summary>
        /// Composite format for the SCPI node: {0} takes the measurement's ScpiName and {1} the
        /// trace index, so a ScpiName of "X" and index 2 give ":DIAGnostic:X:TRACe2".
        /// </summary>
        private static readonly string MyNode = ":DIAGnostic:{0}:TRACe{1}";
        /// <summary>
        /// One field per per-trace setting. The constructor creates all of them, and
        /// SetupScpiCommand registers every one of them except this one.
        /// </summary>
        private IStringParameter _DataName;
        private IBooleanParameter _MkrCarrier;
        private IBooleanParameter _MkrCouple;
        private IBooleanParameter _MkrFreqCount;
        private IBooleanParameter _MkrOffsetVisible;
        private IDoubleParameter _MkrOffsetX;
        private IDoubleParameter _MkrOffsetY;
        private IDoubleParameter _MkrOffsetZ;
        private IBooleanParameter _MkrPeakTrack;
        private IIntParameter _MkrPoint;
        private IIntParameter _MkrPolarFmt;
        private IBooleanParameter _MkrTrcSelVisible;
        private IBooleanParameter _MkrVisible;
        private IDoubleParameter _YBottom;
        private IDoubleParameter _YTop;
        
        /// <summary>
        /// Trace index that this factory serves. It goes into every key through KeyTrc and into the
        /// SCPI node.
        /// </summary>
        private int _inx;
        /// <summary>
        /// Text put in front of every key and of the factory name passed to the base class. It is
        /// empty by default.
        /// </summary>
        private string _nameStringPrefix;

        /// <summary>
        /// Builds a full key as the prefix followed by TraceStateFactory.KeyTrc(keyBase, _inx). It
        /// depends on both fields, so it gives correct keys only after the constructor has assigned
        /// them.
        /// </summary>
        private string KeyTrc(string keyBase)
        {
            return _nameStringPrefix + TraceStateFactory.KeyTrc(keyBase, _inx);
        }

        /// <summary>
        /// The base factory name is the prefix, then "TraceInxStateFactory", then the index; an
        /// empty prefix with index 1 gives "TraceInxStateFactory1". createScpi defaults to true, so
        /// SCPI binding happens unless the caller turns it off.
        /// </summary>
        public TraceInxStateFactory(MeasurementBase meas, int inx, bool createScpi = true,
            string nameStringPrefix = "")
            : base(meas, nameStringPrefix + "TraceInxStateFactory" + inx)
        {
            // These two assignments must come before the first KeyTrc call below. Otherwise every
            // key would be built with index 0 and no prefix.
            _inx = inx;
            _nameStringPrefix = nameStringPrefix;

            // The data name is a string that starts as "No Data". It is saved with Setup rather
            // than State, and it is the one parameter that SetupScpiCommand does not bind.
            _DataName = new StringParameter();
            _DataName.Key = KeyTrc(NameStringTrace.DataName);
            _DataName.DefaultValue = "No Data";
            _DataName.SaveRecallType = SaveRecallType.Setup;
            _DataName.Value = _DataName.DefaultValue;

            // The marker flags below share one pattern: they default to false, take their default
            // as the starting value, and are saved with State.
            _MkrCarrier = new BooleanParameter();
            _MkrCarrier.Key = KeyTrc(NameStringTrace.MkrCarrier);
            _MkrCarrier.DefaultValue = false;
            _MkrCarrier.Value = _MkrCarrier.DefaultValue;
            _MkrCarrier.SaveRecallType = SaveRecallType.State;

            _MkrCouple = new BooleanParameter();
            _MkrCouple.Key = KeyTrc(NameStringTrace.MkrCouple);
            _MkrCouple.DefaultValue = false;
            _MkrCouple.Value = _MkrCouple.DefaultValue;
            _MkrCouple.SaveRecallType = SaveRecallType.State;

            _MkrFreqCount = new BooleanParameter();
            _MkrFreqCount.Key = KeyTrc(NameStringTrace.MkrFreqCount);
            _MkrFreqCount.DefaultValue = false;
            _MkrFreqCount.Value = _MkrFreqCount.DefaultValue;
            _MkrFreqCount.SaveRecallType = SaveRecallType.State;

            _MkrOffsetVisible = new BooleanParameter();
            _MkrOffsetVisible.Key = KeyTrc(NameStringTrace.MkrOffsetVisible);
            _MkrOffsetVisible.DefaultValue = false;
            _MkrOffsetVisible.Value = _MkrOffsetVisible.DefaultValue;
            _MkrOffsetVisible.SaveRecallType = SaveRecallType.State;

            // The three marker offsets default to 0.0 and use the same
            // AccuracyFactory.Relative(10) setting as YBottom and YTop.
            _MkrOffsetX = new DoubleParameter();
            _MkrOffsetX.Key = KeyTrc(NameStringTrace.MkrOffsetX);
            _MkrOffsetX.DefaultValue = 0.0;
            _MkrOffsetX.Value = _MkrOffsetX.DefaultValue;
            _MkrOffsetX.SaveRecallType = SaveRecallType.State;
            _MkrOffsetX.Accuracy = AccuracyFactory.Relative(10);

            _MkrOffsetY = new DoubleParameter();
            _MkrOffsetY.Key = KeyTrc(NameStringTrace.MkrOffsetY);
            _MkrOffsetY.DefaultValue = 0.0;
            _MkrOffsetY.Value = _MkrOffsetY.DefaultValue;
            _MkrOffsetY.SaveRecallType = SaveRecallType.State;
            _MkrOffsetY.Accuracy = AccuracyFactory.Relative(10);

            _MkrOffsetZ = new DoubleParameter();
            _MkrOffsetZ.Key = KeyTrc(NameStringTrace.MkrOffsetZ);
            _MkrOffsetZ.DefaultValue = 0.0;
            _MkrOffsetZ.Value = _MkrOffsetZ.DefaultValue;
            _MkrOffsetZ.SaveRecallType = SaveRecallType.State;
            _MkrOffsetZ.Accuracy = AccuracyFactory.Relative(10);

            _MkrPeakTrack = new BooleanParameter();
            _MkrPeakTrack.Key = KeyTrc(NameStringTrace.MkrPeakTrack);
            _MkrPeakTrack.DefaultValue = false;
            _MkrPeakTrack.Value = _MkrPeakTrack.DefaultValue;
            _MkrPeakTrack.SaveRecallType = SaveRecallType.State;

            // Setting the range to int.MinValue..int.MaxValue lets any int value fall inside the
            // allowed range. The default is 0.
            _MkrPoint = new IntParameter();
            _MkrPoint.Key = KeyTrc(NameStringTrace.MkrPoint);
            _MkrPoint.MinValue = int.MinValue;
            _MkrPoint.MaxValue = int.MaxValue;
            _MkrPoint.DefaultValue = 0;
            _MkrPoint.Value = _MkrPoint.DefaultValue;
            _MkrPoint.SaveRecallType = SaveRecallType.State;

            // The polar format index uses the same full int range and a default of 0 as the marker
            // point.
            _MkrPolarFmt = new IntParameter();
            _MkrPolarFmt.Key = KeyTrc(NameStringTrace.MkrPolarFmt);
            _MkrPolarFmt.MinValue = int.MinValue;
            _MkrPolarFmt.MaxValue = int.MaxValue;
            _MkrPolarFmt.DefaultValue = 0;
            _MkrPolarFmt.Value = _MkrPolarFmt.DefaultValue;
            _MkrPolarFmt.SaveRecallType = SaveRecallType.State;

            _MkrTrcSelVisible = new BooleanParameter();
            _MkrTrcSelVisible.Key = KeyTrc(NameStringTrace.MkrTrcSelVisible);
            _MkrTrcSelVisible.DefaultValue = false;
            _MkrTrcSelVisible.Value = _MkrTrcSelVisible.DefaultValue;
            _MkrTrcSelVisible.SaveRecallType = SaveRecallType.State;

            _MkrVisible = new BooleanParameter();
            _MkrVisible.Key = KeyTrc(NameStringTrace.MkrVisible);
            _MkrVisible.DefaultValue = false;
            _MkrVisible.Value = _MkrVisible.DefaultValue;
            _MkrVisible.SaveRecallType = SaveRecallType.State;

            // YBottom and YTop are saved with Setup, like the data name, rather than with State.
            // Their defaults of 0.0 and 1.0 give a starting span of 1 from bottom to top.
            _YBottom = new DoubleParameter();
            _YBottom.Key = KeyTrc(NameStringTrace.YBottom);
            _YBottom.DefaultValue = 0.0;
            _YBottom.Value = _YBottom.DefaultValue;
            _YBottom.SaveRecallType = SaveRecallType.Setup;
            _YBottom.Accuracy = AccuracyFactory.Relative(10);

            _YTop = new DoubleParameter();
            _YTop.Key = KeyTrc(NameStringTrace.YTop);
            _YTop.DefaultValue = 1.0;
            _YTop.Value = _YTop.DefaultValue;
            _YTop.SaveRecallType = SaveRecallType.Setup;
            _YTop.Accuracy = AccuracyFactory.Relative(10);    
            
            // With createScpi false the parameters still exist but get no SCPI commands. A derived
            // class can call the protected SetupScpiCommand itself with a node of its choosing.
            if (createScpi)
            {
                // _meas.ScpiName and _inx fill MyNode; with index 3 the node ends in ":TRACe3".
                SetupScpiCommand(String.Format(MyNode, _meas.ScpiName, _inx));
            }
        }

        /// <summary>
        /// Hands each marker and Y-bound parameter to the inherited MyScpiCommand under the same
        /// node, fourteen calls in all; _DataName is left out.
        /// </summary>
        protected void SetupScpiCommand(string node)
        {
            MyScpiCommand(_MkrCarrier, node);
            MyScpiCommand(_MkrCouple, node);
            MyScpiCommand(_MkrFreqCount, node);
            MyScpiCommand(_MkrOffsetVisible, node);
            MyScpiCommand(_MkrOffsetX, node);
            MyScpiCommand(_MkrOffsetY, node);
            MyScpiCommand(_MkrOffsetZ, node);
            MyScpiCommand(_MkrPeakTrack, node);
            MyScpiCommand(_MkrPoint, node);
            MyScpiCommand(_MkrPolarFmt, node);
            MyScpiCommand(_MkrTrcSelVisible, node);
            MyScpiCommand(_MkrVisible, node);
            MyScpiCommand(_YBottom, node);
            MyScpiCommand(_YTop, node);
        }

    }

    /// <summary>
    /// Holds the base key strings for trace parameters. Entries built from Prefix carry "Trace." in
    /// front, while NumTraces, GraticuleState, ObwSummaryTrace and the entries from DataName onward
    /// are bare. TraceInxStateFactory uses only the bare entries from DataName onward and passes
    /// them through KeyTrc.
    /// </summary>
    [DesignerCategory("")]
    public class NameStringTrace
    {
        public static readonly string NumTraces = "NumTraces";
        public static readonly string GraticuleState = "GraticuleState";
        public static readonly string ObwSummaryTrace = "Obw Summary Trc";

        /// <summary>
        /// Every key built from Prefix depends on this value; for example, Active becomes
        /// "Trace.Active", so changing it changes all of those keys together.
        /// </summary>
        public static readonly string Prefix = "Trace.";
        public static readonly string Active = Prefix + "Active";
        public static readonly string Aperture = Prefix + "Aperture";

        public static readonly string DemodCodeOrder = Prefix + "DemodCodeOrder";
        public static readonly string DemodFreqUnit = Prefix + "DemodFreqUnit";
        public static readonly string DemodShow2DAvgLine = Prefix + "DemodShow2DAvgLine";
        public static readonly string DemodStateShape = Prefix + "DemodStateShape";
        public static readonly string DemodStateSize = Prefix + "DemodStateSize";
        public static readonly string DemodSymbolShape = Prefix + "DemodSymbolShape";
        public static readonly string DemodTblFormat = Prefix + "DemodTblFormat";
        public static readonly string DemodTimeUnit = Prefix + "DemodTimeUnit";
        public static readonly string ObwPower = Prefix + "ObwPower";
        public static readonly string PhsOffset = Prefix + "PhsOffset";

        /// <summary>
        /// The spectrogram keys add a second dotted level, giving strings such as
        /// "Trace.Spec.Count".
        /// </summary>
        public static readonly string SpecColorCount = Prefix + "Spec.ColorCount";
        public static readonly string SpecColorMap = Prefix + "Spec.ColorMap";
        public static readonly string SpecCount = Prefix + "Spec.Count";
        public static readonly string SpecEnhance = Prefix + "Spec.Enhance";
        public static readonly string SpecFirst = Prefix + "Spec.First";
        public static readonly string SpecFirstAuto = Prefix + "Spec.FirstAuto";
        public static readonly string SpecHeight = Prefix + "Spec.Height";
        public static readonly string SpecHeightAuto = Prefix + "Spec.HeightAuto";
        public static readonly string SpecHeightMax = Prefix + "Spec.HeightMax";
        public static readonly string SpecThreshold = Prefix + "Spec.Threshold";
        public static readonly string SpecVisible = Prefix + "Spec.Visible";

        public static readonly string TrigRefLineVis = Prefix + "TrigRefLineVis";

        public static readonly string UnwrapRef = Prefix + "UnwrapRef";
        public static readonly string VectXCtr = Prefix + "VectXCtr";
        public static readonly string Visible = Prefix + "Visible";
        public static readonly string XEyeLength = Prefix + "XEyeLength";
        public static readonly string XLeft = Prefix + "XLeft";
        public static readonly string XLog = Prefix + "XLog";
        public static readonly string XWidth = Prefix + "XWidth";
        public static readonly string XRefPos = Prefix + "XRefPos";
        public static readonly string XRefValue = Prefix + "XRefValue";
        public static readonly string XRight = Prefix + "XRight";
        public static readonly string XScaleAuto = Prefix + "XScaleAuto";

        public static readonly string YCoordinate = Prefix + "YCoordinate";
        public static readonly string YAutoScale = Prefix + "YAutoScale";
        public static readonly string YPerDiv = Prefix + "YPerDiv";
        public static readonly string YLogRatio = Prefix + "YLogRatio";
        public static readonly string YRefLevel = Prefix + "YRefLevel";
        public static readonly string YRefPos = Prefix + "YRefPos";
        public static readonly string YRefPosEnum = Prefix + "YRefPosEnum";
        public static readonly string YRefTrackRange = Prefix + "YRefTrackRange";
        public static readonly string YRefVisible = Prefix + "YRefVisible";
        public static readonly string YUnit = Prefix + "YUnit";

        /// <summary>
        /// These bare names get their per-trace form from KeyTrc; for example, DataName is combined
        /// with the prefix and the trace index.
        /// </summary>
        public static readonly string DataName = "DataName";

        public static readonly string MkrCarrier = "Mkr.Carrier";
        public static readonly string MkrCouple = "Mkr.Couple";
        public static readonly string MkrFreqCount = "Mkr.FreqCount";
        public static readonly string MkrOffsetVisible = "Mkr.OffsetVisible";
        public static readonly string MkrOffsetX = "Mkr.OffsetX";
        public static readonly string MkrOffsetY = "Mkr.OffsetY";
        public static readonly string MkrOffsetZ = "Mkr.OffsetZ";
        public static readonly string MkrPeakTrack = "Mkr.PeakTrack";
        public static readonly string MkrPoint = "Mkr.Point";
        public static readonly string MkrPolarFmt = "Mkr.PolarFmt";
        public static readonly string MkrTrcSelVisible = "Mkr.TrcSelVisible";
        public static readonly string MkrVisible = "Mkr.Visible";

        public static readonly string YBottom = "YBottom";
        public static readonly string YTop = "YTop";
    }
}
