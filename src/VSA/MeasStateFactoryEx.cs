/*
 * Builds the measurement's own state parameters and binds some of them to SCPI commands. The
 * constructor creates each parameter the same way: a key from NameStringMeas (or
 * NameStringNewMeas), a default, a starting value equal to that default, and the SysRecallOnOnly
 * save/recall type. The per-trace settings live in arrays of MAX_NUM_TRACE_COUNT, filled in one
 * loop. SetupScpiCommand runs last and binds the six scalar parameters to SCPI paths; the
 * per-trace arrays are not passed to it. KeyTrc and TrcInx build and parse the ".Trace<n>" key
 * suffix, and NameStrings supplies the per-trace display labels.
 */
using System;
using BriroDor.Application;
using BriroDor.Data;
using BriroDor.Utils;
using BriroDor.Vsa;
using System.ComponentModel;
using BriroDor.GpsaTypes;
using Keysight.SA.Data;


namespace BriroDor.Measurements.VSA
{
    public class MeasStateFactoryEx : VsaStateFactoryBase
    {
        /// <summary>
        /// Holds per-trace display labels, built once by the static constructor and shared by every
        /// factory instance.
        /// </summary>
        public class NameStrings
        {
            public static readonly string ObwThreshold_DisplayName;
            public static readonly string[] ObwThreshold_DisplayNameArray;

            /// <summary>
            /// Fills one label per trace. The array index is zero-based but the label number is
            /// one-based: i = 0 gives "Trc 1 OBW Limit" and i = 2 gives "Trc 3 OBW Limit".
            /// </summary>
            static NameStrings()
            {
                ObwThreshold_DisplayNameArray = new string[VsaMeasurementSuper.MAX_NUM_TRACE_COUNT];
                for (int i = 0; i < VsaMeasurementSuper.MAX_NUM_TRACE_COUNT; i++)
                {
                    ObwThreshold_DisplayNameArray[i] =
                        "Trc " + (i + 1).ToString() + " OBW Limit";
                }
                // The single-trace label is element 0, which is the trace 1 text. If
                // MAX_NUM_TRACE_COUNT were 0, this line would throw inside the type initializer.
                ObwThreshold_DisplayName = ObwThreshold_DisplayNameArray[0];
            }
        }

        public static double DEFAULT_RF_CENTER_FREQ = 1e+09;

        private IEnumParameter _DisplayLayout;
        private IEnumParameter _XCenterFreq;
        private IBooleanParameter _AverageFast;
        private IIntParameter _AverageUpdate;
        private IBooleanParameter _AverageUpdateIsCnt;
        private IDoubleParameter[] _ObwPercent;
        private IBooleanParameter[] _ObwVisible;
        private IFrequencyParameter[] _ObwThreshold;
        private IBooleanParameter[] _ObwThresholdOn;
        private IBooleanParameter[] _LimVisible;
        private IIntParameter[] _LimFrom;
        private IStringParameter[] _LimName;
        private IBooleanParameter _TriggerRefLine;

        /// <summary>
        /// Builds a per-trace key from a one-based trace number. Trace 1 keeps the bare base name,
        /// so KeyTrc("Lim", 1) is "Lim" and KeyTrc("Lim", 3) is "Lim.Trace3". There is no range
        /// check, so 0 or a negative number still gets a suffix, such as "Lim.Trace0".
        /// </summary>
        public static string KeyTrc(string baseName, int iTrc)
        {
            if (iTrc == 1)
            {
                return baseName;
            }
            else
            {
                return string.Format("{0}.Trace{1}", new object[] { baseName, iTrc });
            }
        }

        /// <summary>
        /// Inverse of KeyTrc. It finds the last ".Trace" and parses what follows it. A key without
        /// the marker is trace 1, so "GateDelay.InCh2" gives 1. "X.Trace3" gives 3. "X.Trace" and
        /// "X.Tracer" give -1. A null key throws at LastIndexOf.
        /// </summary>
        public static int TrcInx(string key)
        {
            string ext = ".Trace";
            int indx = key.LastIndexOf(ext);
            if (indx < 0)
            {
                return 1;
            }
            indx += ext.Length;
            if (indx >= key.Length)
            {
                return -1;
            }
            string suffix = key.Substring(indx);
            int iTrc;
            if (suffix == null || suffix.Length <= 0)
            {
                return -1;
            }
            // Int32.TryParse with default styles also accepts a leading sign and surrounding
            // whitespace, so "X.Trace-2" returns -2 rather than -1. Callers must range-check the
            // result themselves.
            if (Int32.TryParse(suffix, out iTrc))
            {
                return iTrc;
            }
            return -1;
        }

        public MeasStateFactoryEx(VsaMeasurementBaseEx meas)
            : base(meas, "MeasStateFactory")
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(GetType());

            ActiveIFDatabase ifDB = _data["ActiveIFDB"] as ActiveIFDatabase;
            // Every parameter below follows the same sequence: key, default, Value copied from the
            // default, then save/recall type. A new parameter should do the same so that its
            // starting value matches what a reset would give.
            _DisplayLayout = new EnumParameter<DisplayLayoutType>(true);
            _DisplayLayout.Key = NameStringMeas.DisplayLayout;
            _DisplayLayout.DefaultValue = DisplayLayoutType.Stack2;
            _DisplayLayout.Value = _DisplayLayout.DefaultValue;
            _DisplayLayout.SaveRecallType =
                MeasurementSaveRecallType.SysRecallOnOnly;

            _XCenterFreq = new EnumParameter<FreqAnnotationType>(true);
            _XCenterFreq.Key = NameStringMeas.XCenterFreq;
            _XCenterFreq.DefaultValue = FreqAnnotationType.CenterSpan;
            _XCenterFreq.Value = _XCenterFreq.DefaultValue;
            _XCenterFreq.SaveRecallType =
                MeasurementSaveRecallType.SysRecallOnOnly;

            _AverageFast = new BooleanParameter();
            _AverageFast.Key = NameStringMeas.AverageFast;
            _AverageFast.DefaultValue = false;
            _AverageFast.Value = _AverageFast.DefaultValue;
            _AverageFast.SaveRecallType =
                MeasurementSaveRecallType.SysRecallOnOnly;

            _AverageUpdate = new IntParameter();
            _AverageUpdate.Key = NameStringMeas.AverageUpdate;
            // The count is limited to 1 through int.MaxValue and starts at 10. Ordinary steps move
            // by 10. The Rpg provider moves by 1, with 48 ticks per revolution.
            _AverageUpdate.MinValue = 1;
            _AverageUpdate.MaxValue = int.MaxValue;
            _AverageUpdate.DefaultValue = 10;
            _AverageUpdate.Value = _AverageUpdate.DefaultValue;
            _AverageUpdate.SaveRecallType =
                MeasurementSaveRecallType.SysRecallOnOnly;
            _AverageUpdate.DisplayName = "Fast Average Count";
            _AverageUpdate.StepProvider = new ConstantStepProvider(10);
            _AverageUpdate.RpgProvider = new ConstantStepProvider(1);
            _AverageUpdate.RpgTicksPerRevolution = 48;

            _AverageUpdateIsCnt = new BooleanParameter();
            _AverageUpdateIsCnt.Key = NameStringMeas.AverageUpdateIsCnt;
            _AverageUpdateIsCnt.DefaultValue = true;
            _AverageUpdateIsCnt.Value = _AverageUpdateIsCnt.DefaultValue;
            _AverageUpdateIsCnt.SaveRecallType =
                MeasurementSaveRecallType.SysRecallOnOnly;

            // Slot i in each array holds the settings for trace i + 1. The loop below indexes
            // NameStringMeas's key arrays with the same i, so each of those arrays must have at
            // least MAX_NUM_TRACE_COUNT entries, or construction throws IndexOutOfRangeException.
            _ObwPercent = new IDoubleParameter[VsaMeasurementSuper.MAX_NUM_TRACE_COUNT];
            _ObwVisible = new IBooleanParameter[VsaMeasurementSuper.MAX_NUM_TRACE_COUNT];
            _ObwThreshold = new IFrequencyParameter[VsaMeasurementSuper.MAX_NUM_TRACE_COUNT];
            _ObwThresholdOn = new IBooleanParameter[VsaMeasurementSuper.MAX_NUM_TRACE_COUNT];
            _LimVisible = new IBooleanParameter[VsaMeasurementSuper.MAX_NUM_TRACE_COUNT];
            _LimFrom = new IIntParameter[VsaMeasurementSuper.MAX_NUM_TRACE_COUNT];
            _LimName = new IStringParameter[VsaMeasurementSuper.MAX_NUM_TRACE_COUNT];

            for (int i = 0; i < VsaMeasurementSuper.MAX_NUM_TRACE_COUNT; i++)
            {
                _ObwPercent[i] = new DoubleParameter();
                _ObwPercent[i].Key = NameStringMeas.ObwPercentArray[i];
                // No MinValue or MaxValue is assigned to this double, unlike the integer
                // parameters in this constructor.
                _ObwPercent[i].DefaultValue = 0.99;
                _ObwPercent[i].Value = _ObwPercent[i].DefaultValue;
                _ObwPercent[i].SaveRecallType =
                    MeasurementSaveRecallType.SysRecallOnOnly;

                _ObwVisible[i] = new BooleanParameter();
                _ObwVisible[i].Key = NameStringMeas.ObwVisibleArray[i];
                _ObwVisible[i].DefaultValue = false;
                _ObwVisible[i].Value = _ObwVisible[i].DefaultValue;
                _ObwVisible[i].SaveRecallType =
                    MeasurementSaveRecallType.SysRecallOnOnly;

                _ObwThreshold[i] = new FrequencyParameter();
                _ObwThreshold[i].Key = NameStringMeas.ObwThresholdArray[i];
                // Only the threshold parameters receive a DisplayName in this loop. Trace i + 1
                // gets the matching "Trc n OBW Limit" label from NameStrings.
                _ObwThreshold[i].DisplayName = MeasStateFactoryEx.NameStrings.ObwThreshold_DisplayNameArray[i];
                _ObwThreshold[i].DefaultValue = 1e6; // in Hz
                _ObwThreshold[i].Value = _ObwThreshold[i].DefaultValue;
                _ObwThreshold[i].SaveRecallType =
                    MeasurementSaveRecallType.SysRecallOnOnly;
                _ObwThreshold[i].Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Relative(10);
                _ObwThreshold[i].StepProvider = new DecadeStepProvider(100);
                _ObwThreshold[i].RpgProvider = new DecadeStepProvider(1e3);
                _ObwThreshold[i].RpgTicksPerRevolution = 48;

                _ObwThresholdOn[i] = new BooleanParameter();
                _ObwThresholdOn[i].Key = NameStringMeas.ObwThresholdOnArray[i];
                _ObwThresholdOn[i].DefaultValue = false;
                _ObwThresholdOn[i].Value = _ObwThresholdOn[i].DefaultValue;
                _ObwThresholdOn[i].SaveRecallType =
                    MeasurementSaveRecallType.SysRecallOnOnly;

                _LimVisible[i] = new BooleanParameter();
                _LimVisible[i].Key = NameStringMeas.LimVisibleArray[i];
                _LimVisible[i].DefaultValue = false;
                _LimVisible[i].Value = _LimVisible[i].DefaultValue;
                _LimVisible[i].SaveRecallType =
                    MeasurementSaveRecallType.SysRecallOnOnly;

                _LimFrom[i] = new IntParameter();
                _LimFrom[i].Key = NameStringMeas.LimFromArray[i];
                // Unlike AverageUpdate, this integer is allowed over the full int range, including
                // zero and negatives. Its default is 1.
                _LimFrom[i].MinValue = int.MinValue;
                _LimFrom[i].MaxValue = int.MaxValue;
                _LimFrom[i].DefaultValue = 1;
                _LimFrom[i].Value = _LimFrom[i].DefaultValue;
                _LimFrom[i].SaveRecallType =
                    MeasurementSaveRecallType.SysRecallOnOnly;

                _LimName[i] = new StringParameter();
                _LimName[i].Key = NameStringMeas.LimNameArray[i];
                // Value is assigned after SaveRecallType here, but the end state is the same as
                // for the others: the value equals the default.
                _LimName[i].DefaultValue = "";
                _LimName[i].SaveRecallType =
                    MeasurementSaveRecallType.SysRecallOnOnly;
                _LimName[i].Value = _LimName[i].DefaultValue;
            }

            _TriggerRefLine = new BooleanParameter();
            // This key comes from NameStringNewMeas rather than NameStringMeas.
            _TriggerRefLine.Key = NameStringNewMeas.TriggerRefLine;
            _TriggerRefLine.DefaultValue = true;
            _TriggerRefLine.Value = _TriggerRefLine.DefaultValue;
            _TriggerRefLine.SaveRecallType =
                MeasurementSaveRecallType.SysRecallOnOnly;

            // Must stay the last step, because SetupScpiCommand reads the parameter fields. Moving
            // it earlier would hand it null parameters.
            SetupScpiCommand(meas);
        }

        protected void SetupScpiCommand(VsaMeasurementBaseEx meas)
        {
            // SENSE and DISP are the prefixes supplied by the base class. The trigger command
            // below uses a literal prefix instead, written in SCPI notation: the bracketed node is
            // optional, and the capitals mark the short form.
            string _sense = SENSE;
            string _display = DISP;

            string triggerSeq = ":TRIGger[:SEQuence]";

            // The two branches differ only in the window node. The WPF path carries a "<>" marker
            // in it, and the other path does not.
            if (BriroDor.Application.MeasurementBase.IsWpfPresentation())
            {
                MyScpiCommand(_DisplayLayout, _display, ":WINDow<>:FORMat");
            }
            else
            {
                MyScpiCommand(_DisplayLayout, _display, ":WINDow:FORMat");
            }
            MyScpiCommand(_XCenterFreq, _display, ":FANNotation");


            // The three fast-averaging settings share one SCPI subtree under the sense prefix. The
            // boolean AverageUpdateIsCnt is bound to the ":AUTO" leaf of the update-rate command.
            MyScpiCommand(_AverageFast, _sense, ":AVERage:FAST");
            MyScpiCommand(_AverageUpdate, _sense, ":AVERage:FAST:URATe");
            MyScpiCommand(_AverageUpdateIsCnt, _sense, ":AVERage:FAST:URATe:AUTO");

            MyScpiCommand(_TriggerRefLine, triggerSeq, ":RLINe");
        } // SetupScpiCommand()

#region privates statics
        private static void DoDiagStat(string filename, bool isVsa)
        {
            DiagState.SerializeIState(filename, isVsa);
        }
#endregion privates statics
    }
}
