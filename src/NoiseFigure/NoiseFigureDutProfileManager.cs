/*
 * Keeps twelve separate copies of the noise-figure DUT settings and calibration data inside the
 * shared data dictionary, and switches the live parameters between them. Each
 * NoiseFigureDutProfile clones every live parameter named in its key lists under a key ending in
 * its 1-based number, and maps the live key to that clone. While a profile is current, its
 * handlers copy every live value or enabled-state change into its clones.
 * NoiseFigureDutProfileManager builds all profiles in Initialize and wires events in
 * InitializeEvents. When the selection parameter changes, it disconnects the old profile, loads
 * the new one through _dutParamGroup, and connects the new one.
 */
#region Namespaces

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Resources;
using BriroDor.Common;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Agilent.TMFrameworkInternal.DataVisualization;
using BriroDor.Application;
using Keysight.Ccl.Api.UI;
using BriroDor.Application.ResourceCatalog;
using BriroDor.Hooks;
using BriroDor.Utils;
#endregion

namespace BriroDor.Measurements.NoiseFigure
{
    /// <summary>
    /// One stored profile. Parameters and CalData map live keys to clone objects owned by this
    /// profile, and the same clones also sit in the data dictionary under suffixed keys.
    /// </summary>
    public class NoiseFigureDutProfile
    {
        #region Local Data

        /// <summary>
        /// Key array.
        /// </summary>
        private string[] _keys;

        /// <summary>
        /// DUT parameter table.
        /// </summary>
        private Dictionary<string, object> _parameters;

        /// <summary>
        /// Calibration data table.
        /// </summary>
        private Dictionary<string, object> _calData;

        /// <summary>
        /// Live keys whose values are kept per profile. A key that the dictionary doesn't hold as
        /// an IParameter or IParameterArray is skipped by cloning and event wiring.
        /// </summary>
        public static string[] DutKeys = new String[]
        {
            // ----------- DUT Parameters  -------------
            "Internal Preamp Auto",
            "Internal Preamp",
            "Mechanical Atten",
            "Mechanical Atten Step Size",
            "Resolution Band Width",
            "Resolution Bandwidth Auto",
            NameStrings.FrequencyMode,
            "RFFixedFreq",
            "RFFreqStart",
            "RFFreqStop",
            "RFCenterFreq",
            "LOFixedFreqUpConv",
            "LOFixedFreqDownConv",
            "LOFixedFreqSystDownConv",
            "LOFreqStart",
            "LOFreqStop",
            "LOCenterFreq",
            "IFFixedFreqAmplifier",
            "IFFixedFreqUpConv",
            "IFFixedFreqDownConv",
            "IFFixedFreqSystDownConv",
            "IFFreqStart",
            "IFFreqStop",
            "IFCenterFreq",
            NameStrings.UserFrequencyList,
            NameStrings.RFFrequencyList,
            NameStrings.LOFrequencyList,
            NameStrings.IFFrequencyList,
            NameStrings.RFSpan,
            NameStrings.LOSpan,
            NameStrings.IFSpan,
            NameStrings.ListStartFreq,
            NameStrings.ListStopFreq,
            NameStrings.ListSpan,
            NameStrings.ListFixed,
            NameStrings.ListCenter,
            NameStrings.SelectedFreqList,
            NameStrings.RFUserFreqList,
            NameStrings.LOUserFreqList,
            NameStrings.IFUserFreqList,
            Names.NoiseFigureLOFixedFreqMultiStage,
            Names.NoiseFigureIFFixedFreqMultiStage,
            "Sweep Time",
            "Sweep Time Auto",
            "Sweep Points",
            "DUT",
            "SysDownConv",
            "DownconvSideband",
            "UpConvSideband",
            "SystDownConvSideband",

            // ------------ DUT Profile Parameters  -------------
            "LOFreqMode",
            "LOControlOnOff",
            "Context",
            NameStrings.SysLOControlOnOff,
            NameStrings.SysLOPower,
            Names.NFSysLOFreqMode,
            NameStrings.LOPower,
            NameStrings.SourceAddress,
            NameStrings.LOSettlingTime,
            NameStrings.MultiplierNumerator,
            NameStrings.MultiplierDenominator,
            NameStrings.LOMinFreq,
            NameStrings.LOMaxFreq,
            NameStrings.SourceName,
            NameStrings.CommandSet,
            NameStrings.PowerPrefix,
            NameStrings.PowerSuffix,
            NameStrings.FreqPrefix,
            NameStrings.FreqSuffix,
            NameStrings.Auxiliary,
            NameStrings.SysLOSettlingTime,
            NameStrings.SysMultiplierNumerator,
            NameStrings.SysMultiplierDenominator,
            NameStrings.SysLOMinFreq,
            NameStrings.SysLOMaxFreq,
            NameStrings.SysLOPrefix + NameStrings.SourceName,
            NameStrings.SysCommandSet,
            NameStrings.SysPowerPrefix,
            NameStrings.SysPowerSuffix,
            NameStrings.SysFreqPrefix,
            NameStrings.SysFreqSuffix,
            NameStrings.SysAuxiliary,
            NameStrings.SysExtLOAddress,
            NameStrings.ExtLOAddress,
            NameStrings.CalibrationStatus,
            NameStrings.ENRMode,
            "ENRState",
            NameStrings.UseCommonENRTable,
            NameStrings.MeasENRFrequencies,
            NameStrings.MeasENRValues,
            NameStrings.CalENRFrequencies,
            NameStrings.CalENRValues,
            "ApplyCal",
            NameStrings.CalibrationType,
            NameStrings.MinUserCalAttenuation,
            NameStrings.MaxUserCalAttenuation,
            NameStrings.MeasENRModelID,
            NameStrings.MeasENRSerialNumer,
            NameStrings.CalENRModelID,
            NameStrings.CalENRSerialNumer,
            NameStrings.AutoLoadENR,
            NameStrings.NoiseSourcePreference,
            NameStrings.NoiseSourceState,
            NameStrings.SpotENRMode,
            NameStrings.SpotENR,
            NameStrings.SpotTHot,
            NameStrings.TColdMode,
            NameStrings.BWCC_TColdOnOff,
            NameStrings.TCold,
            NameStrings.SNSTColdMode,
            NameStrings.UserTColdFromSNS,
            NameStrings.SNSTColdValue,
            "Loss Before DUT Mode",
            NameStrings.BWCC_LossBeforeDUTMode,
            NameStrings.LossBeforeDUTFixedValue,
            NameStrings.LossBeforeDUTTemperature,
            "Loss After DUT Mode",
            NameStrings.BWCC_LossAfterDUTMode,
            NameStrings.LossAfterDUTFixedValue,
            NameStrings.LossAfterDUTTemperature,
            NameStrings.LossBeforeDUTFrequencies,
            NameStrings.LossBeforeDUTValues,
            NameStrings.LossAfterDUTFrequencies,
            NameStrings.LossAfterDUTValues,
            NameStrings.NoiseSourceSettlingTime,
            NameStrings.MeasFreqList,
            NameStrings.DisplayFreqList,
            NameStrings.NoiseFigureYTFFrequencies,
            NameStrings.NoiseFigureYTFValues
        };

        /// <summary>
        /// Appended to a profile's keys only when the manager finds NameStrings.SignalPathConfig in
        /// the dictionary.
        /// </summary>
        public static string[] SignalPathConfigKeys = new String[]
        {
            NameStrings.SignalPathConfig,
            NameStrings.SignalPathConfigExpDutNF,
            NameStrings.SignalPathConfigExpDutGain,
            NameStrings.SignalPathConfigDutBw,
            NameStrings.SignalPathConfigDutInMatch,
            NameStrings.SignalPathConfigDutOutMatch,
            NameStrings.SignalPathConfigUsbPreamp,
            NameStrings.SignalPathConfigNoiseSource,
            NameStrings.SignalPathConfigAttenResults,
            NameStrings.SingalPathConfigOnOffList,
            NameStrings.UserDefinedOnOff,
            NameStrings.UserDefinedUsbPA,
            NameStrings.UserDefinedIntPA,
            NameStrings.UserDefinedAtten
        };

        #endregion

        #region Properties

        /// <summary>
        /// Zero-based position in the manager's collection; the clone key suffix is Index + 1.
        /// </summary>
        public int Index { get; private set; }
        public Dictionary<string, object> Parameters { get { return _parameters; } } 
        public Dictionary<string, object> CalData { get { return _calData; } }

        #endregion
        
        #region Construtor

        public NoiseFigureDutProfile(int index, bool supportSigPathCfg)
        {
            Index = index;

            _parameters  = new Dictionary<string, object>();
            _calData = new Dictionary<string, object>();

            // _keys first refers to the shared static array. Concat with ToArray builds a new
            // array, so DutKeys itself is never modified.
            _keys = DutKeys;

            if (supportSigPathCfg)
            {                        
                _keys = _keys.Concat(SignalPathConfigKeys).ToArray();
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Create default DUT settings and connect with DUT profile.
        /// </summary>
        public void CreateDutParameters(IDataDictionary data)
        {
            // Call this only once per profile, because the table uses Dictionary.Add, which throws
            // on a key that is already present.
            CreateParameters(data, _keys, _parameters);
        }

        /// <summary>
        /// Create default cal data and connect with DUT profile.
        /// </summary>
        public void CreateCalData(IDataDictionary data)
        {
            CreateParameters(data, CalCollection.CalDataKeys, _calData);
        }

        private void CreateParameters(IDataDictionary data, string[] keys, Dictionary<string, object> table)
        {
            // Profile 0 uses suffix "1" and profile 11 uses "12", matching the 1-based value of
            // the selection parameter.
            String suffix = (Index + 1).ToString();

            foreach (String key in keys)
            {
                IParameter parameter = data.SafeGet(key) as IParameter;

                if (null != parameter)
                {
                    IParameter clonedParameter = CloneParameter(parameter, suffix);
                    // The clone goes into the dictionary under its suffixed key, e.g. "Sweep
                    // Points" becomes "Sweep Points3" for Index 2. The table keeps the live key so
                    // the change handlers can find the clone from the sender's Key.
                    data.Add(clonedParameter.Key, clonedParameter);
                    table.Add(parameter.Key, clonedParameter);
                }

                // Each key is tested again as an array, so keys that hold per-point arrays are
                // cloned through CloneParameterArray.
                var   parameterArray = data.SafeGet(key) as IParameterArray;

                if (null != parameterArray)
                {
                    IParameterArray clonedParameterArray = CloneParameterArray(parameterArray, suffix);
                    data.Add(clonedParameterArray.Key, clonedParameterArray);
                    table.Add(parameterArray.Key, clonedParameterArray);
                }
            }
        }

        /// <summary>
        /// Builds a new parameter of the same kind as obj. Enum parameters are rebuilt from the
        /// runtime type of the current value, list parameters through ListParameter, and all others
        /// through the type's parameterless constructor. Value, suffixed key, enabled state,
        /// defaults and save/recall type are then copied.
        /// </summary>
        private IParameter CloneParameter(IParameter obj, String suffix)
        {
            IParameter clonedParameter = null;

            try
            {
                Type type = obj.GetType();

                if (typeof(IEnumParameter).IsAssignableFrom(type))
                {
                    IEnumParameter enumObj = obj as IEnumParameter;
                    // The enum type comes from the current value's runtime type, so the clone
                    // accepts the same enum members as the source.
                    clonedParameter = new EnumParameter(enumObj.DataElement.Value.GetType(), true, null);
                    clonedParameter.DefaultValue = enumObj.DefaultValue;
                }
                else if (typeof(IListParameter).IsAssignableFrom(type))
                {
                    var    listObj = obj as IListParameter;
                    IListParameter listParameter = new ListParameter();
                    listParameter.ElementType = listObj.ElementType;
                    clonedParameter = listParameter;
                    clonedParameter.DefaultValue = new ListValue(listObj.DefaultValue.ToArray());
                    clonedParameter.Value = new ListValue(listObj.Value.ToArray());
                    clonedParameter.Key = listObj.Key + suffix;
                    clonedParameter.Enabled = listObj.Enabled;
                    clonedParameter.DefaultEnableState = listObj.DefaultEnableState;
                    clonedParameter.SaveRecallType = listObj.SaveRecallType;
                }
                else
                {
                    // Activator.CreateInstance needs a public parameterless constructor; when
                    // there is none it throws, and the catch below handles that.
                    clonedParameter = Activator.CreateInstance(type) as IParameter;
                }

                if (type != typeof(IListParameter) && null != clonedParameter)
                {
                    IDoubleParameter dbl = (clonedParameter as IDoubleParameter);
                    if (dbl != null)
                    {
                        // NanAllowed is copied only for double-valued clones, and the cast assumes
                        // obj is also an IDoubleParameter in that case.
                        dbl.NanAllowed = ((IDoubleParameter)obj).NanAllowed;
                    }

                    clonedParameter.Value = obj.Value;
                    clonedParameter.Key = obj.Key + suffix;
                    clonedParameter.Enabled = obj.Enabled;
                    clonedParameter.DefaultEnableState = obj.DefaultEnableState;
                    clonedParameter.DefaultValue = obj.DefaultValue;
                    clonedParameter.SaveRecallType = obj.SaveRecallType;
                }
            }
            catch (Exception e)
            {
                // Failures are reported through a debug assertion instead of being thrown, so the
                // caller receives whatever was created before the exception, which may be null.
                AssertUtil.DebugAssert("NoiseFigureDutProfile.CloneParameter()", false, "failed to CloneParameter", 
                    string.Format("Type={0}, Key={1}", obj.GetType().ToString(), obj.Key), e);
            }

            return clonedParameter;
        }

        /// <summary>
        /// Creates a matching array through CreateSimilarParameterArray, gives it the suffixed key,
        /// and copies each element's value for indexes 0 to obj.Size - 1. Errors are reported the
        /// same way as in CloneParameter.
        /// </summary>
        private IParameterArray CloneParameterArray(IParameterArray obj, String suffix)
        {
            IParameterArray clonedParameterArray = null;

            try
            {
                clonedParameterArray = obj.CreateSimilarParameterArray(true, true);
                clonedParameterArray.Key = obj.Key + suffix;

                for (int i = 0; i < obj.Size; i++)
                {
                    clonedParameterArray[i].Value = obj[i].Value;
                }
            }
            catch (Exception e)
            {
                AssertUtil.DebugAssert("NoiseFigureDutProfile.CloneParameterArray()", false, "failed to CloneParameterArray", 
                    string.Format("Type={0}, Key={1}", obj.GetType(), obj.Key), e);
            }

            return clonedParameterArray;
        }

        /// <summary>
        /// Connects the operation and parameters to instrument data.
        /// </summary>
        public void ConnectEvents(IDataDictionary data)
        {
            // Handlers attach to the live, unsuffixed parameters, not to the clones. Only
            // IParameter keys are connected, so arrays listed in _keys are not copied by these
            // handlers.
            foreach (string key in _keys)
            {
                IParameter param = data.SafeGet(key) as IParameter;

                if (null != param)
                {
                    param.AfterValueChanged += OnParamAfterValueChanged;
                    param.EnabledChanged   += OnParamEnabledValueChanged;
                }
            }
        }

        /// <summary>
        /// Must be given the same dictionary that ConnectEvents used. Removing a handler that was
        /// never added leaves a C# event unchanged.
        /// </summary>
        public void DisconnectEvents(IDataDictionary data)
        {
            foreach (string key in _keys)
            {
                IParameter param = data.SafeGet(key) as IParameter;

                if (null != param)
                {
                    param.AfterValueChanged -= OnParamAfterValueChanged;
                    param.EnabledChanged -= OnParamEnabledValueChanged;
                }
            }
        }

        private void OnParamEnabledValueChanged(object sender, EventArgs e)
        {
            IParameter parameter = sender as IParameter;

            if (null == parameter)
                return;

            // Changes from parameters outside this profile's table are ignored, which also covers
            // senders that aren't parameters.
            if (!_parameters.ContainsKey(parameter.Key))
                return;

            IParameter currentDutParam = _parameters[parameter.Key] as IParameter;
            currentDutParam.Enabled = parameter.Enabled;
        }

        private void OnParamAfterValueChanged(object sender, EventArgs agrs)
        {
            IParameter parameter = sender as IParameter;

            if (null == parameter)
                return;

            if (!_parameters.ContainsKey(parameter.Key))
                return;

            // List values are wrapped in a new ListValue built from ToArray() instead of assigning
            // the live Value object to the clone.
            if (parameter is IListParameter)
            {
                IListParameter currentDutParam = _parameters[parameter.Key] as IListParameter;
                currentDutParam.Value = new ListValue(((IListParameter)parameter).Value.ToArray());
            }
            else
            {
                IParameter currentDutParam = _parameters[parameter.Key] as IParameter;
                currentDutParam.Value = parameter.Value;
            }
        }

        /// <summary>
        /// Updates the operation and parameters to current state.
        /// </summary>
        public void UpdateCalData(IDataDictionary data)
        {
            // Unlike the DUT settings, cal data is not copied through events; this method pulls
            // the current live values of every cal key into the profile on demand.
            foreach (string key in CalCollection.CalDataKeys)
            {
                IParameter parameter = data.SafeGet(key) as IParameter;

                if (null != parameter)
                {
                    if (parameter is IListParameter)
                    {
                        // The Dictionary indexer throws KeyNotFoundException for a cal key that
                        // CreateCalData didn't add to _calData.
                        IListParameter curDutCalData = _calData[parameter.Key] as IListParameter;
                        curDutCalData.Value = new ListValue(((IListParameter)parameter).Value.ToArray());
                    }
                    else
                    {
                        IParameter curDutCalData = _calData[parameter.Key] as IParameter;
                        curDutCalData.Value = parameter.Value;
                    }
                }

                IParameterArray parameterArray = data.SafeGet(key) as IParameterArray;

                if (null != parameterArray)
                {
                    IParameterArray curDutCalData = (IParameterArray)_calData[parameterArray.Key];
                    // The clone is resized first so that every index exists before copying. For
                    // example, a live array grown from 10 to 20 points makes the clone 20 long
                    // before elements 0 to 19 are copied.
                    curDutCalData.Size = parameterArray.Size;

                    for (int i = 0; i < parameterArray.Size; i++)
                    {
                        curDutCalData[i].Value = parameterArray[i].Value;
                    }
                }
            }
        }
        
        /// <summary>
        /// Resets this profile's stored cal data to an empty grid sized from the profile's own
        /// stored settings, not from the live ones.
        /// </summary>
        public void ClearCalData(IDataDictionary data)
        {
            int totalFreqPoints  = ((IListParameter)_parameters[NameStrings.MeasFreqList]).Value.Length;
            int maxUserCalAtten  = (int)((IDoubleParameter)_parameters[NameStrings.MaxUserCalAttenuation]).Value;
            int minUserCalAtten  = (int)((IDoubleParameter)_parameters[NameStrings.MinUserCalAttenuation]).Value;
            int attStepSize      = ((IIntParameter)_parameters["Mechanical Atten Step Size"]).Value;
            // Integer arithmetic: max 20, min 0 and step 2 give 1 + 20/2 = 11 steps, and max 21
            // gives 11 as well because the division truncates. A step size of 0 throws
            // DivideByZeroException.
            int totalAttSteps    = 1 + ((maxUserCalAtten - minUserCalAtten) / attStepSize);
            // The stored TCold setting becomes the cal temperature of the cleared grid.
            double defTcold      = ((ITemperatureParameter)_parameters[NameStrings.TCold]).Value;

            IIntParameter calFreqPoints   = (IIntParameter) _calData[NameStrings.NoiseFigureCalFreqPoints];
            IIntParameter calAttenSteps   = (IIntParameter) _calData[NameStrings.NoiseFigureCalAttenSteps];
            IIntParameter calCalPoints    = (IIntParameter) _calData[NameStrings.NumCalPoints];
            IDoubleParameter calTcold     = (IDoubleParameter) _calData[NameStrings.NoiseFigureCalTcold];
            IIntParameter calInterpPoints = (IIntParameter) _calData[NameStrings.NoiseFigureCalAnyPtsInterpolated];
            IIntParameter calRbwApd       = (IIntParameter) _calData[NameStrings.NoiseFigureCalAnyPtsRBWAdjusted];
            IIntParameter calPointIndex   = (IIntParameter) _calData[NameStrings.NoiseFigureCalCalPointIndex];
            IStringParameter calUsbPaSN   = (IStringParameter) _calData["USB Ext Preamp Serial"];

            calFreqPoints.Value   = totalFreqPoints;
            calAttenSteps.Value   = totalAttSteps;
            // One cal point per frequency and attenuation pair, e.g. 5 frequencies × 11 steps = 55
            // points.
            calCalPoints.Value    = totalFreqPoints * totalAttSteps;
            calTcold.Value        = defTcold;
            calInterpPoints.Value = 0;
            calRbwApd.Value       = 0;
            calPointIndex.Value   = 0;
            calUsbPaSN.Value      = String.Empty;

            int totalPoints = calCalPoints.Value;
            // Every per-point array in _calData is resized to the new point count; scalar entries
            // keep the values set above.
            foreach (var param in _calData.Keys)
            {
                var parameterArray = _calData[param] as IParameterArray;

                if (null != parameterArray)
                {
                    parameterArray.Size = totalPoints;
                }
            }
        }

        #endregion
    }

    /// <summary>
    /// Owns the twelve profiles, tracks which one is current, and switches profiles when the
    /// selection parameter changes, pausing an active measurement during the switch.
    /// </summary>
    public class NoiseFigureDutProfileManager
    {
        #region Constants

        /// <summary>        
        /// Number of DUT profile supported.        
        /// </summary>
        public const int DutProfileNum = 12;

        #endregion

        #region Events

        /// <summary>
        /// Raised after a switch, when CurrentProfile already returns the new profile but before
        /// its events are connected.
        /// </summary>
        public event EventHandler ProfileChanged;

        #endregion

        #region Local 

        /// <summary>
        /// Holds the 1-based number of the selected profile, in the range 1 to DutProfileNum.
        /// </summary>
        private IIntParameter _selectProfile;
        private IDataDictionary _data;
        private IMeasurement _measurement;

        private NoiseFigureDutParamGroup _dutParamGroup;

        private NoiseFigureDutProfile[]  _dutProfileCollection;

        private NoiseFigureDutProfile _currentProfile;

        #endregion

        #region Property

        public NoiseFigureDutProfile      CurrentProfile    { get { return _currentProfile; } }
        public NoiseFigureDutProfile[]    ProfileCollection { get { return _dutProfileCollection; } }
        /// <summary>
        /// True only while _dutParamGroup.LoadProfile runs, so other code can tell value changes
        /// caused by a profile load from direct edits.
        /// </summary>
        public bool LoadingProfile { get; set; }
        
        #endregion

        #region Construction

        /// <summary>
        /// Only collects references. Initialize must run before InitializeEvents, UpdateCalData or
        /// any profile load, because they all use the collection or the current profile.
        /// </summary>
        public NoiseFigureDutProfileManager(IMeasurement meas)
        {
            _measurement = meas;
            _data = meas.DataDictionary;
            LoadingProfile = false;
            _selectProfile = _data.SafeGet<IIntParameter>(NameStrings.SelectDutProfile);
        } 

        #endregion

        #region Methods

        /// <summary>
        /// Create DUT profile
        /// </summary>
        public void Initialize()
        {
            _dutParamGroup = new NoiseFigureDutParamGroup(_data);
            _dutProfileCollection = new NoiseFigureDutProfile[DutProfileNum];

            // Profiles include the signal-path keys only if this measurement's dictionary defines
            // the signal-path configuration.
            bool supportSignalPathConfig = _data.Contains(NameStrings.SignalPathConfig);

            for (int i = 0; i < DutProfileNum; ++i)
            {
                _dutProfileCollection[i] = new NoiseFigureDutProfile(i, supportSignalPathConfig);
                _dutProfileCollection[i].CreateDutParameters(_data);
                _dutProfileCollection[i].CreateCalData(_data);
            }

            // A selection value of 1 picks index 0, the profile whose clones end in "1". A value
            // outside 1 to 12 throws IndexOutOfRangeException.
            NoiseFigureDutProfile profile = _dutProfileCollection[_selectProfile.Value - 1];
            _currentProfile = profile;
        }

        /// <summary>
        /// Connect dut profile manager with instrument data.
        /// </summary>
        public void InitializeEvents()
        {
            // Call once after Initialize; a second call would subscribe the handlers twice and
            // load each profile change twice.
            _selectProfile.ValueChanged += SelectedDutProfileOnValueChanged;
            _currentProfile.ConnectEvents(_data);
        }

        public void UpdateCalData()
        {
            _currentProfile.UpdateCalData(_data);
        }

        private void SelectedDutProfileOnValueChanged(object sender, EventArgs eventArgs)
        {
            // A change of the selection parameter brackets the load with DeferResolve and Resolve.
            LoadDutProfile(true);
        }

        public void LoadPonPersistents()
        {
            // The power-on path loads the selected profile without the DeferResolve and Resolve
            // bracket.
            LoadDutProfile(false);
        }

        private void LoadDutProfile(bool resolveChanges)
        {
            // The outgoing profile is detached first so that live values changed during the switch
            // are not copied into its stored clones.
            if (null != _currentProfile)
            {
                _currentProfile.DisconnectEvents(_data);
            }

            // The selection parameter already holds the new number when this runs, so the same
            // 1-based indexing as in Initialize applies.
            NoiseFigureDutProfile profile = _dutProfileCollection[_selectProfile.Value - 1];   

            // An active measurement is paused here and resumed at the end, bracketing the
            // parameter changes made by the load.
            if (_measurement.IsActive)
            {
                _measurement.Pause();
            }

            if (resolveChanges)
            {
                _measurement.DeferResolve();
            }

            LoadingProfile = true;

            _dutParamGroup.LoadProfile(profile);

            LoadingProfile = false;

            if (resolveChanges)
            {
                _measurement.Resolve();
            }

            // _currentProfile changes only after the load, so during LoadProfile CurrentProfile
            // still returns the outgoing profile.
            _currentProfile = profile;

            if (null != ProfileChanged)
            {
                ProfileChanged(this, EventArgs.Empty);
            }

            // The new profile is connected only after loading, so the values it just loaded aren't
            // copied back into it while it loads.
            _currentProfile.ConnectEvents(_data);

            if (_measurement.IsActive)
            {
                _measurement.Resume();
            }
        } 

        #endregion
    }
}
