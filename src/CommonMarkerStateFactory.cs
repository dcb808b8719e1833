/*
 * Builds the parameters that hold a measurement's marker settings and readings: per-marker arrays
 * for X, absolute X, Y, X index, mode, trace, reference and on/off state, plus a single coupling
 * flag and a selected-marker number. Each constructor that takes arguments calls Initialize, which
 * fills every array element with a key, a display name and a starting value. It then adds a
 * zero-delta action to the factory's data dictionary and finally binds the parameters to SCPI
 * command paths through SetScpiCommands, which reads the fields Initialize has just created. The
 * static helpers return element keys and display names from tables built once for the first twelve
 * indexes, and build the same strings on demand for any other index.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Ccl = Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements
{
    [DesignerCategory("")]
    public class CommonMarkerStateFactory : StateFactoryBase
    {
        /// <summary>
        /// Sizes the static name tables only; a factory built with a larger marker count still gets
        /// keys and names, built per call by the helpers below.
        /// </summary>
        private const int MarkerCountDefault = 12;
        // The number of markers every marker array of a factory holds.
        public const int MarkerCount = MarkerCountDefault;
        /// <summary>
        /// Lookup tables filled once by the static constructor, indexed by zero-based marker
        /// number, so the per-element loops reuse the same strings instead of concatenating new
        /// ones.
        /// </summary>
        private static readonly string[] _markerParamElementKeys;
        private static readonly string[] _normalMarkerDisplayNames;
        private static readonly string[] _deltaMarkerDisplayNames;

        /// <summary>
        /// When true the measurement node is bracketed in the command paths, for example
        /// ":CALCulate[:NODE]:MARKer&lt;12&gt;"; only one constructor sets it, and it must be set
        /// before Initialize runs because the paths are built from it.
        /// </summary>
        protected bool m_isMeasNodeOptional;
        protected ImmediateAction m_markerAOff;
        protected IDoubleParameterArray m_markerAbsXArray;
        protected IBooleanParameter m_markerCoupling;
        protected IIntParameterArray m_markerRefArray;
        protected IBooleanParameterArray m_markerStateArray;
        protected IEnumParameterArray m_markerTraceArray;
        protected IEnumParameterArray m_markerTypeArray;
        protected IDoubleParameterArray m_markerXArray;
        protected IDoubleParameterArray m_markerXIndexArray;
        protected IParameterArray m_markerYArray;
        protected IIntParameter m_selectedMarker;
        // The traces markers may be placed on, as the derived factory restricts them.
        protected object m_TraceAllowedEnums;
        // The number written between the brackets of "MARKer<>" in the per-marker command paths:
        // the marker count, as in the paths the common commands are given.
        protected int MarkerArrayCommandFormatterIndex { get; private set; }

        /// <summary>
        /// Fills the tables for indexes 0 to 11; index 0 gives key "0", name "Marker 1" and delta
        /// name "Marker 1 Δ".
        /// </summary>
        static CommonMarkerStateFactory()
        {
            _markerParamElementKeys = new string[MarkerCountDefault];
            _normalMarkerDisplayNames = new string[MarkerCountDefault];
            _deltaMarkerDisplayNames = new string[MarkerCountDefault];
            for (int index = 0;  index < MarkerCountDefault; index++)
            {
                _markerParamElementKeys[index] = index.ToString();
                _normalMarkerDisplayNames[index] = "Marker " + (index + 1);
                _deltaMarkerDisplayNames[index] = "Marker " + (index + 1) + " Δ";
            }
        }

        /// <summary>
        /// Creates no parameters and registers no zero-delta action, so every parameter field stays
        /// null.
        /// </summary>
        public CommonMarkerStateFactory() : base("CommonMarkerStateFactory")
        {

        }


        public CommonMarkerStateFactory(string scpiMeasNode, bool isMeasNodeOptional, int markerCount, Type markerYType, Type markerXType, Enum markerTraceDefaultValue, MarkerDataHandlerBase dataHandler) : base("CommonMarkerStateFactory")
        {
            // Assigned before Initialize because SetScpiCommands, called at its end, reads this
            // flag to shape the paths.
            m_isMeasNodeOptional = isMeasNodeOptional;
            Initialize(scpiMeasNode, markerCount, markerYType, markerXType, markerTraceDefaultValue, dataHandler, null);
        }

        public CommonMarkerStateFactory(string scpiMeasNode, int markerCount, Type markerYType, Type markerXType, Enum markerTraceDefaultValue, MarkerDataHandlerBase dataHandler) : base("CommonMarkerStateFactory")
        {
            // Leaves the node flag false, so the measurement node is required in every command
            // path.
            Initialize(scpiMeasNode, markerCount, markerYType, markerXType, markerTraceDefaultValue, dataHandler, null);
        }

        public CommonMarkerStateFactory(string scpiMeasNode, int markerCount, Type markerYType, Type markerXType, Enum markerTraceDefaultValue, MarkerDataHandlerBase dataHandler, IDataDictionary parentData) : base("CommonMarkerStateFactory")
        {
            // The parent dictionary, when given, supplies the Y axis unit and impedance that
            // amplitude-type Y elements share.
            Initialize(scpiMeasNode, markerCount, markerYType, markerXType, markerTraceDefaultValue, dataHandler, parentData);
        }

        private void Initialize(string scpiMeasNode, int markerCount, Type markerYType, Type markerXType, Enum markerTraceDefaultValue, MarkerDataHandlerBase dataHandler, IDataDictionary parentData)
        {
            string markerscpiPath = m_isMeasNodeOptional ? ":CALCulate[:" + scpiMeasNode + "]:MARKer" + '<' + markerCount + '>' : ":CALCulate:" + scpiMeasNode + ":MARKer" + '<' + markerCount + ">";
            // With markerCount 12 the per-marker paths read "MARKer<12>".
            MarkerArrayCommandFormatterIndex = markerCount;
            // Absolute X readings start at 0, accept NaN and have no practical range limit; unlike
            // the other arrays, its elements are given no per-element key here.
            m_markerAbsXArray = new DoubleParameterArray
            {
                Key = "MarkerAbsX",
                Size = markerCount,
                SaveRecallType = RecallType.FromNamePhysics
            };
            for (int index = 0; index < markerCount; index++)
            {
                m_markerAbsXArray[index].NanAllowed = true;
                m_markerAbsXArray[index].DefaultValue = 0;
                m_markerAbsXArray[index].Value = 0;
                m_markerAbsXArray[index].MaxValue = double.MaxValue;
                m_markerAbsXArray[index].MinValue = double.MinValue;
                m_markerAbsXArray[index].AllowReentrantCalls = true;
            }
            // The Y array's kind follows markerYType, which must have a constructor taking the
            // query object. The two double kinds read through GetMarkerScpiY and the list kind
            // through GetMarkerScpiYList; any other type leaves the field null, so setting its
            // recall type further down throws NullReferenceException.
            if (markerYType == typeof(ExtendedDoubleParameterArray) || markerYType == typeof(ExtendedAmplitudeParameterArray))
            {
                m_markerYArray = (IDoubleParameterArray)Activator.CreateInstance(markerYType, new DoubleParameterArrayQuery(dataHandler.GetMarkerScpiY));
                m_markerYArray.Key = "MarkerYValue";
                m_markerYArray.Size = markerCount;
                IAmplitudeUnitParameter amplitudeUnit = null;
                IImpedanceParameter impedanceParameter = null;
                // A missing or null "Y Axis Unit" or "Impedance" entry falls back to the
                // holding-setting unit or to 50.0; an entry of another type makes the cast throw
                // InvalidCastException.
                if (parentData != null)
                {
                    IAmplitudeUnitParameter amplitudeUnitParameter = (IAmplitudeUnitParameter)parentData["Y Axis Unit"] ?? new AmplitudeUnitParameter { Value = AntennaAmplitudeUnit.AntennaOutputHoldingSetting };
                    amplitudeUnit = amplitudeUnitParameter;
                    IImpedanceParameter impedanceParameter1 = (IImpedanceParameter)parentData["Impedance"] ?? new ImpedanceParameter { Value = 50.0 };
                    impedanceParameter = impedanceParameter1;
                }
                else
                {
                    var unit = new AmplitudeUnitParameter { Value = AntennaAmplitudeUnit.AntennaOutputHoldingSetting };
                    amplitudeUnit = unit;
                    impedanceParameter = new ImpedanceParameter { Value = 50.0 };
                }
                // Every element starts at NaN, marking that no reading exists yet; the plain
                // double kind is formatted with "{0:A5}", while the amplitude kind has all
                // elements share the same unit and impedance objects.
                for (int index = 0; index < markerCount; index++)
                {
                    m_markerYArray[index].Key = GetMarkerParamElementKey(index);
                    m_markerYArray[index].DisplayName = GetNormalMarkerDisplayName(index);
                    ((IDoubleParameterArray)m_markerYArray)[index].NanAllowed = true;
                    if (markerYType == typeof(ExtendedDoubleParameterArray))
                    {
                        m_markerYArray[index].FormatString = "{0:A5}";
                    }
                    else if (markerYType == typeof(ExtendedAmplitudeParameterArray))
                    {
                        ((IAmplitudeParameterArray)m_markerYArray)[index].AmplitudeUnit = amplitudeUnit;
                        ((IAmplitudeParameterArray)m_markerYArray)[index].Impedance = impedanceParameter;
                    }
                    m_markerYArray[index].DefaultValue = double.NaN;
                    m_markerYArray[index].Value = double.NaN;
                    m_markerYArray[index].AllowReentrantCalls = true;
                }
            }
            else if (markerYType == typeof(ExtendedListParameterArray))
            {
                // List Y elements start as empty lists and get no per-element key or display name.
                m_markerYArray = (IListParameterArray)Activator.CreateInstance(markerYType, new ListParameterArrayQuery(dataHandler.GetMarkerScpiYList));
                m_markerYArray.Key = "MarkerYValue";
                m_markerYArray.Size = markerCount;
                for (int index = 0; index < markerCount; index++)
                {
                    m_markerYArray[index].Value = new Ccl.ListValue(new double[] { });
                }
            }
            m_markerYArray.SaveRecallType = RecallType.FromNamePhysics;
            // markerXType must accept a DoubleParameterArrayQuery in its constructor; X positions
            // are saved by name only, not recalled from physics.
            m_markerXArray = (IDoubleParameterArray)Activator.CreateInstance(markerXType, new DoubleParameterArrayQuery(dataHandler.GetMarkerScpiX));
            m_markerXArray.Key = "MarkerXValue";
            m_markerXArray.Size = markerCount;
            m_markerXArray.SaveRecallType = RecallType.NameOnly;
            // X elements start at NaN with no practical range limit, and a knob moves them in 160
            // steps per revolution.
            for (int index = 0; index < markerCount; index++)
            {
                m_markerXArray[index].Key = GetMarkerParamElementKey(index);
                m_markerXArray[index].DisplayName = GetNormalMarkerDisplayName(index);
                m_markerXArray[index].NanAllowed = true;
                m_markerXArray[index].DefaultValue = double.NaN;
                m_markerXArray[index].Value = double.NaN;
                m_markerXArray[index].MaxValue = double.MaxValue;
                m_markerXArray[index].MinValue = double.MinValue;
                m_markerXArray[index].AllowReentrantCalls = true;
                m_markerXArray[index].RpgTicksPerRevolution = 160;
            }
            // The array-level default is 0 while each element's default is NaN; positions come
            // from GetMarkerXIndex.
            m_markerXIndexArray = new ExtendedDoubleParameterArray(new DoubleParameterArrayQuery(dataHandler.GetMarkerXIndex))
            {
                Key = "MarkerXPosition",
                Size = markerCount,
                DefaultValue = 0,
                SaveRecallType = RecallType.NameOnly
            };
            for (int index = 0; index < markerCount; index++)
            {
                m_markerXIndexArray[index].Key = GetMarkerParamElementKey(index);
                m_markerXIndexArray[index].NanAllowed = true;
                m_markerXIndexArray[index].DefaultValue = double.NaN;
                m_markerXIndexArray[index].DefaultValue = double.NaN;
                m_markerXIndexArray[index].AllowReentrantCalls = true;
            }
            // Every marker starts in Normal mode; IsMarkerModeDelta and SetMarkerModeDelta later
            // read and write this array.
            m_markerTypeArray = EnumParameterArray<MarkerDepInfos.MarkerType>.EasyCreateEnumParameterArray(MarkerDepInfos.MarkerType.Normal, true);
            m_markerTypeArray.Key = "MarkerTypeEnum";
            m_markerTypeArray.Size = markerCount;
            m_markerTypeArray.SaveRecallType = RecallType.FromNamePhysics;
            for (int index = 0; index < markerCount; index++)
            {
                m_markerTypeArray[index].Key = GetMarkerParamElementKey(index);
                m_markerTypeArray[index].DefaultValue = MarkerDepInfos.MarkerType.Normal;
                m_markerTypeArray[index].Value = MarkerDepInfos.MarkerType.Normal;
                m_markerTypeArray[index].AllowReentrantCalls = true;
            }
            // Every element starts at the trace passed in, and its reset default is that same
            // trace.
            m_markerTraceArray = EnumParameterArray.EasyCreateEnumParameterArray(markerTraceDefaultValue, true);
            m_markerTraceArray.Key = "MarkerTraceEnum";
            m_markerTraceArray.Size = markerCount;
            m_markerTraceArray.SaveRecallType = RecallType.FromNamePhysics;
            for (int index = 0; index < markerCount; index++)
            {
                m_markerTraceArray[index].Key = GetMarkerParamElementKey(index);
                m_markerTraceArray[index].DefaultValue = markerTraceDefaultValue;
                m_markerTraceArray[index].Value = markerTraceDefaultValue;
                m_markerTraceArray[index].AllowReentrantCalls = true;
            }
            m_markerRefArray = new IntParameterArray
            {
                Key = "ReferenceTo",
                Size = markerCount,
                MaximumValue = markerCount,
                MinimumValue = 1,
                SaveRecallType = RecallType.FromNamePhysics
            };
            // Reference values are one-based and limited to 1 through markerCount, stepping by 1
            // for both step keys and the knob. Each marker defaults to the next one and the last
            // wraps round: with 4 markers the defaults are 2, 3, 4 and 1.
            for (int index = 0; index < markerCount; index++)
            {
                m_markerRefArray[index].Key = GetMarkerParamElementKey(index);
                m_markerRefArray[index].StepProvider = new Ccl.LinearSequenceProvider(1);
                m_markerRefArray[index].RpgProvider = new Ccl.LinearSequenceProvider(1);
                if (index != (markerCount - 1))
                {
                    m_markerRefArray[index].DefaultValue = index + 2;
                }
                else
                {
                    m_markerRefArray[index].DefaultValue = 1;
                }
                m_markerRefArray[index].Value = m_markerRefArray[index].DefaultValue;
            }
            // Every marker starts off.
            m_markerStateArray = new BooleanParameterArray
            {
                Key = "MarkerState",
                Size = markerCount,
                SaveRecallType = RecallType.FromNamePhysics
            };
            for (int index = 0; index < markerCount; index++)
            {
                m_markerStateArray[index].Key = GetMarkerParamElementKey(index);
                m_markerStateArray[index].DefaultValue = false;
                m_markerStateArray[index].Value = false;
                m_markerStateArray[index].AllowReentrantCalls = true;
            }
            // A single flag for all markers, bound to the path without a marker number.
            m_markerCoupling = new BooleanParameter
            {
                Key = "CoupleMarkers",
                DefaultValue = false,
                Value = false,
                SaveRecallType = RecallType.FromNamePhysics
            };
            // One-based like the reference values, limited to 1 through markerCount, starting at
            // marker 1.
            m_selectedMarker = new IntParameter
            {
                Key = "SelectedMarker",
                MaxValue = markerCount,
                MinValue = 1,
                DefaultValue = 1,
                SaveRecallType = RecallType.FromNamePhysics
            };

            // The callback runs ExecZeroDelta on a shim that carries this factory's dictionary,
            // and KeyMap tells the utility which reference key belongs to each marker value key.
            var pad = new ImmediateAction
            {
                CallbackDelegate = new ZeroDeltaEventShim
                {
                    DataDictionary = base.DataDictionary,
                    // This is mapping the marker parameter key Strings to the marker reference key strings
                    KeyMap = new Dictionary<string, string>()
                    {
                        {"MarkerAbsX", "MarkerAbsXReference"},
                        {"MarkerXValue", "MarkerXRefValue"},
                        {"MarkerXPosition", "MarkerXPositionReference"},
                        {"MarkerYValue", "MarkerYRefValue"}
                    }
                }.ExecZeroDelta
            };
            // Registered under "ZeroDeltaAction" in the factory's own dictionary.
            base.DataDictionary.Add("ZeroDeltaAction", pad);

            // Runs last, after every parameter it binds has been created.
            SetScpiCommands(scpiMeasNode, markerCount);
        }
        /// <summary>
        /// Indexes 0 to 11 return cached strings; any other index, negative ones included, is
        /// converted directly, so 15 gives "15" and -1 gives "-1".
        /// </summary>
        public static string GetMarkerParamElementKey(int zeroBasedIndex)
        {
            if ((zeroBasedIndex < 0) || (zeroBasedIndex >= MarkerCountDefault))
            {
                return zeroBasedIndex.ToString();
            }
            else
            {
                return _markerParamElementKeys[zeroBasedIndex];
            }
        }
        /// <summary>
        /// Converts a zero-based index to a one-based name: 0 gives "Marker 1", 12 gives "Marker
        /// 13".
        /// </summary>
        public static string GetNormalMarkerDisplayName(int zeroBasedIndex)
        {
            if ((zeroBasedIndex < 0) || (zeroBasedIndex >= MarkerCountDefault))
            {
                return "Marker " + (zeroBasedIndex + 1);
            }
            else
            {
                return _normalMarkerDisplayNames[zeroBasedIndex];
            }
        }

        /// <summary>
        /// Same numbering as the normal name with " Δ" appended, so 2 gives "Marker 3 Δ".
        /// </summary>
        public static string GetDeltaMarkerDisplayName(int zeroBasedIndex)
        {
            if ((zeroBasedIndex < 0) || (zeroBasedIndex >= MarkerCountDefault))
            {
                return "Marker " + (zeroBasedIndex + 1) + " Δ";
            }
            else
            {
                return _deltaMarkerDisplayNames[zeroBasedIndex];
            }
        }

        /// <summary>
        /// Holds the dictionary and key map so that the parameterless ExecZeroDelta can serve as
        /// the action's callback; both properties must be set before it is called.
        /// </summary>
        public class ZeroDeltaEventShim
        {
            public Dictionary<string, string> KeyMap { get; set; }
            public IDataDictionary DataDictionary { get; set; }
            public void ExecZeroDelta()
            {
                // Passes the mode test and setter below so the utility can check and switch the
                // selected marker's mode.
                MarkerUtilities.ZeroDeltaMarker(DataDictionary, KeyMap, IsMarkerModeDelta, SetMarkerModeDelta);
            }
        }

        /// <summary>
        /// selectedMarker is used directly as the array index, and the element's value must be a
        /// MarkerType for the cast to succeed.
        /// </summary>
        protected static bool IsMarkerModeDelta(IEnumParameterArray markerModeArray, int selectedMarker)
        {
            return (MarkerDepInfos.MarkerType)markerModeArray[selectedMarker].Value == MarkerDepInfos.MarkerType.Delta;
        }
        /// <summary>
        /// Writes through the IDataObject interface of the selected element.
        /// </summary>
        protected static void SetMarkerModeDelta(IEnumParameterArray markerModeArray, int selectedMarker)
        {
            ((IDataObject)markerModeArray[selectedMarker]).Value = MarkerDepInfos.MarkerType.Delta;
        }

        /// <summary>
        /// Builds two paths: a per-marker one with the count inside the brackets and a global one
        /// with empty brackets. With node "NODE", the node required and 12 markers, the result is
        /// ":CALCulate:NODE:MARKer&lt;12&gt;:Y" for Y and
        /// ":CALCulate:NODE:MARKer&lt;&gt;:COUPle[:STATe]" for coupling.
        /// </summary>
        protected void SetScpiCommands(string scpiMeasNode, int numOfMerkers)
        {
            string markerscpiPath = m_isMeasNodeOptional ? ":CALCulate[:" + scpiMeasNode + "]:MARKer" + '<' + numOfMerkers + '>' : ":CALCulate:" + scpiMeasNode + ":MARKer" + '<' + numOfMerkers + ">";
            string markersGlobalScpiPath = m_isMeasNodeOptional ? ":CALCulate[:" + scpiMeasNode + "]:MARKer" + '<' + '>' : ":CALCulate:" + scpiMeasNode + ":MARKer" + '<' + '>';

            // The Y array answers to ":Y" and to the alias ":FUNCtion:RESult", both with the same
            // flag arguments.
            SetScpiCommand(m_markerYArray, markerscpiPath + ":Y", false, true);
            SetScpiCommandAlias(m_markerYArray, markerscpiPath + ":FUNCtion:RESult", false, true);
            SetScpiCommand(m_markerXArray, markerscpiPath + ":X");
            SetScpiCommand(m_markerXIndexArray, markerscpiPath + ":X:POSition");
            SetScpiCommand(m_markerTypeArray, markerscpiPath + ":MODE");
            SetScpiCommand(m_markerTraceArray, markerscpiPath + ":TRACe");
            SetScpiCommand(m_markerRefArray, markerscpiPath + ":REFerence");
            SetScpiCommand(m_markerStateArray, markerscpiPath + ":STATe");
            // Coupling is the only setting bound to the global path.
            SetScpiCommand(m_markerCoupling, markersGlobalScpiPath + ":COUPle[:STATe]");
        }
    }
}
