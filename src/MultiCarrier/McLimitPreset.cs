/*
 * Loads preset limit masks for multi-carrier measurements from serialized mask files into the
 * application's data dictionary. LimitPresetSem, LimitPresetAcp and LimitPresetSpur each build
 * file names, join them to <personal folder>/<SCPI name>\data\masks/<measurement folder>, recall
 * each file and keep the table stored under the application's name. SEM and ACP names come from
 * virtual methods that subclasses override; the spurious-emission name is built locally. Recalled
 * tables are applied between DependencyDeferResolve and a Persistate DependencyResolve. For
 * spurious emission the recalled table is edited before it is applied, and the live parameters are
 * adjusted again afterwards.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.Interfaces.MultiCarrier;
using BriroDor.Serialize;
using BriroDor.Types;
using BriroDor.Utils;
using Keysight.SA.Data;

namespace BriroDor.Measurements.MultiCarrier
{
    // Defines categories. Do NOT change them.
    // These values can reside in data files.
    public class McLimitPreset
    {

        /// <summary>
        /// GetStr maps these values to the CatA and CatB name parts; only B is requested in the
        /// names built here.
        /// </summary>
        public enum Category
        {
            A = 0,
            B = 1
        }

        #region Constants.
        /// <summary>
        /// Each generated mask name starts with one of these prefixes; the loaders' folder names
        /// (SEM_BS, ACP_MS and so on) use the same base without the trailing underscore.
        /// </summary>
        protected const string BsAcpFilePrefixStr = "ACP_BS_";
        protected const string MsAcpFilePrefixStr = "ACP_MS_";
        protected const string BsSemFilePrefixStr = "SEM_BS_";
        protected const string MsSemFilePrefixStr = "SEM_MS_";
        protected const string BsSpurFilePrefixStr = "SPUR_BS_";
        protected const string MsSpurFilePrefixStr = "SPUR_MS_";
        protected const string MaskFileExt = ".mask";
        #endregion Constants.

        #region Fields.

        protected IDataDictionary _dataDic;
        protected IApplication _parent;
        /// <summary>
        /// Relative mask root of the form &lt;SCPI name&gt;\data\masks, placed under the personal
        /// folder by each loader.
        /// </summary>
        protected string _appFolderPath;
        /// <summary>
        /// Supplies LinkDirection, which decides the BS or MS folder and name prefix throughout.
        /// </summary>
        protected ICommonParametersAdapter _paramsAdapter;

        /// <summary>
        /// Error channel used by PostInvalidMsg.
        /// </summary>
        IMessageService _messageService;
        #endregion Fields.

        #region Constructors.
        /// <summary>
        /// Requires the data dictionary to hold a CommonParametersAdapterRef entry that is an
        /// ICommonParametersAdapter, otherwise the cast throws. The message service is looked up
        /// once here and kept for later errors.
        /// </summary>
        public McLimitPreset(IApplication parent, IDataDictionary dataDic)
        {
            this._parent = parent;
            this._dataDic = dataDic;
            this._appFolderPath = _parent.ApplicationInfo.ScpiName + "\\data\\masks";

            _paramsAdapter = (ICommonParametersAdapter)dataDic.SafeGet("CommonParametersAdapterRef", true);

            _messageService = InstrumentServiceProvider.GetService<IMessageService>();
        }

        #endregion Constructors.

        /// <summary>
        /// Reports msg as a SettingsConflict SCPI error; subclasses call it just before returning a
        /// null mask name.
        /// </summary>
        protected void PostInvalidMsg(string msg)
        {
           _messageService.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.SettingsConflict, msg);
        }

        #region Fetch From InvokeOptions
        /// <summary>
        /// Returns at once while the application is recalling a state, so recalled values are left
        /// untouched.
        /// </summary>
        public void LimitPresetSem()
        {
            if (_parent.IsStateRecalling) return;

            // Slot 0 holds the outer name and slot 1 the inner name; either may be null.
            string[] filenames = GetSemMaskFileName();

            string fullPathFilename = null;
            if (_paramsAdapter.LinkDirection.Value == LteLinkType.Downlink)
            {
                fullPathFilename = @"SEM_BS";
            }
            else
            {
                fullPathFilename = @"SEM_MS";
            }

            string path = Path.Combine(SaveRecallHelper.GetPersonalFolder(),
                            _appFolderPath, fullPathFilename);

            // A null name becomes an empty path so the checks below skip it. With both paths set,
            // outer then inner are loaded in one batch; with one set, only that one is loaded;
            // with neither, nothing happens.
            string filepathOuter = filenames[0] == null ? "" : Path.Combine(path, filenames[0]);
            string filepathInner = filenames[1] == null ? "" : Path.Combine(path, filenames[1]);

            if (!string.IsNullOrWhiteSpace(filepathOuter) && !string.IsNullOrWhiteSpace(filepathInner))
                DoLimitPreset(new string[] { filepathOuter, filepathInner });
            else if (!string.IsNullOrWhiteSpace(filepathOuter) && string.IsNullOrWhiteSpace(filepathInner))
                DoLimitPreset(filepathOuter);
            else if (string.IsNullOrWhiteSpace(filepathOuter) && !string.IsNullOrWhiteSpace(filepathInner))
                DoLimitPreset(filepathInner);
        }

        /// <summary>
        /// The base builds the pair by calling SemMaskFileName for the outer mask first, then the
        /// inner mask; subclasses may override it to change the pair.
        /// </summary>
        public virtual string[] GetSemMaskFileName()
        {
            return new string[] { SemMaskFileName(_dataDic, false), SemMaskFileName(_dataDic, true) };
        }

        /// <summary>
        /// The base has no SEM naming rule, so a subclass must override this or GetSemMaskFileName
        /// before LimitPresetSem can run.
        /// </summary>
        protected virtual string SemMaskFileName(IDataDictionary dic, bool isInner)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Recalls every path and skips files that recall as null or have no table under the
        /// application's name. It runs the optional action on each kept table, then applies all of
        /// them in path order inside a single defer/resolve pair. Example: with {outer, inner} both
        /// found, the outer table is set before the inner one.
        /// </summary>
        void DoLimitPreset(string[] paths, Action<IDictionary> actionToDoWithRecalledHashtable = null)
        {
            var hashtables = new List<Hashtable>();

            foreach (var path in paths) 
            {
                var table = SerializeService.Recall(path);
                if (table != null)
                {
                    // Recalled files hold per-application tables keyed by the application's name;
                    // a non-Hashtable value there makes the cast throw.
                    table = (Hashtable)table[_parent.Name]; 
                    if (table != null)
                    {
                        if (actionToDoWithRecalledHashtable != null)
                            actionToDoWithRecalledHashtable(table);
                        hashtables.Add(table);    
                    }
                }
                
            }

            // All SetDataCollection calls sit between the defer and the Persistate resolve; the
            // pair still runs when no table was found.
            _parent.DependencyDeferResolve();
            foreach (var ht in hashtables)
            {
                _parent.DataDictionary.SetDataCollection(ht);
            }
            _parent.DependencyResolve(Types.DependencyResolveType.Persistate);
        }
        #endregion Fetch From InvokOptions.

        #region Fetch From ACP.
        /// <summary>
        /// Follows the same flow as LimitPresetSem, using the ACP names and the ACP_BS or ACP_MS
        /// folder.
        /// </summary>
        public void LimitPresetAcp()
        {
            if (_parent.IsStateRecalling) return;

            string[] filenames = GetAcpMaskFileName();

            string fullPathFilename = null;
            if (_paramsAdapter.LinkDirection.Value == LteLinkType.Downlink)
            {
                fullPathFilename = @"ACP_BS";
            }
            else
            {
                fullPathFilename = @"ACP_MS";
            }

            string path = Path.Combine(SaveRecallHelper.GetPersonalFolder(),
            _appFolderPath, fullPathFilename);

            string filepathOuter = filenames[0] == null ? "" : Path.Combine(path, filenames[0]);
            string filepathInner = filenames[1] == null ? "" : Path.Combine(path, filenames[1]);

            if (!string.IsNullOrWhiteSpace(filepathOuter) && !string.IsNullOrWhiteSpace(filepathInner))
                DoLimitPreset(new string[] { filepathOuter, filepathInner });
            else if (!string.IsNullOrWhiteSpace(filepathOuter) && string.IsNullOrWhiteSpace(filepathInner))
                DoLimitPreset(filepathOuter);
            else if (string.IsNullOrWhiteSpace(filepathOuter) && !string.IsNullOrWhiteSpace(filepathInner))
                DoLimitPreset(filepathInner);
        }

        public virtual string[] GetAcpMaskFileName()
        {
            return new string[] { AcpMaskFileName(_dataDic, false), AcpMaskFileName(_dataDic, true) };
        }

        /// <summary>
        /// A subclass such as LteAdvFDDLimitPreset must override this or GetAcpMaskFileName before
        /// LimitPresetAcp can run.
        /// </summary>
        protected virtual string AcpMaskFileName(IDataDictionary dic, bool isInner)
        {
            throw new NotSupportedException();
        }


        #endregion Fetch From ACP.

        #region Fetch From Spurious Emission.

        /// <summary>
        /// Loads one spurious-emission mask. The recalled table's range states are first trimmed
        /// against the platform maximum frequency, then the table is applied. After dependency
        /// resolution, ranges starting at 12750 MHz are handled on the live parameters.
        /// </summary>
        public void LimitPresetSpur()
        {
            if (_parent.IsStateRecalling) return;

            var filename = GetSpurMaskFileName();
            if (string.IsNullOrEmpty(filename)) return;

            string fullPathFilename = string.Empty;
            if (_paramsAdapter.LinkDirection.Value == LteLinkType.Downlink)
                fullPathFilename = @"SPUR_BS";
            else
                fullPathFilename = @"SPUR_MS";

            var path = Path.Combine(
                SaveRecallHelper.GetPersonalFolder(),
                _appFolderPath, fullPathFilename);

            var fullpathFilename = Path.Combine(path, filename);

            DoLimitPreset(fullpathFilename, DoLimitPresetSpurActionToDoWithRecalledHashtable);

            DoLimitPresetSpurPostProcessAfterDepResolve();
        }

        /// <summary>
        /// Receives the raw recalled mode table; its SPUR entry is the measurement sub-table whose
        /// range arrays are edited in place before SetDataCollection.
        /// </summary>
        void DoLimitPresetSpurActionToDoWithRecalledHashtable(IDictionary modeDic) 
        {
            var spurMeasDic = modeDic["SPUR"] as IDictionary;
            SpurTurnOffRangesInDicWhoseStartIsAboveMaxFreq(spurMeasDic, _dataDic);
        }

        /// <summary>
        /// Runs after DependencyResolve, so it acts on the live SPUR parameters in the
        /// application's data dictionary, not on the recalled table.
        /// </summary>
        void DoLimitPresetSpurPostProcessAfterDepResolve() 
        {
            SpurAdjustRagnesToThe5thHarmonic(this._parent.DataDictionary);
        }

        #endregion Fetch From Spurious Emission.

        /// <summary>
        /// Single-file form of the loader. It returns without touching the dictionary or the
        /// dependency state when the file recalls as null or lacks a table under the application's
        /// name. Otherwise it runs the action and applies the table in its own defer/resolve pair.
        /// </summary>
        void DoLimitPreset(string path, Action<IDictionary> actionToDoWithRecalledHashtable = null)
        {
            var ht = SerializeService.Recall(path);
            if (ht == null)
                return;

            ht = (Hashtable)ht[_parent.Name];
            if (ht == null)
                return;

            if (actionToDoWithRecalledHashtable != null)
                actionToDoWithRecalledHashtable(ht);

            _parent.DependencyDeferResolve();
            _parent.DataDictionary.SetDataCollection(ht);
            _parent.DependencyResolve(Types.DependencyResolveType.Persistate);
        }

        #region SPUR Helpers
        #region Helpers for Limit Preset.
        /// <summary>
        /// Uses the platform FreqMax as the threshold and touches only ranges whose frequency type
        /// is Absolute.
        /// </summary>
        void SpurTurnOffRangesInDicWhoseStartIsAboveMaxFreq(
            IDictionary spurMeasDic, 
            IDataDictionary modeDic) 
        {
            var maxFreq = GetMaxFreq(modeDic);
            SpurTurnOffAboveAbsThresholdFreq(spurMeasDic, maxFreq, 
                                                    BriroDor.Measurements.SpuriousEmission.McFrequencyType.Absolute);
        }

        /// <summary>
        /// FreqMax must be stored in the PlatformDatabase hashtable as a boxed double; any other
        /// type makes the unboxing cast throw.
        /// </summary>
        double GetMaxFreq(IDataDictionary modeDic) 
        {
            var platformDic = modeDic.SafeGet<Hashtable>("PlatformDatabase");
            return (double)platformDic["FreqMax"];
        }

        /// <summary>
        /// Inclusive at both ends: 5 lies in [5, 10], and so does 10.
        /// </summary>
        bool IsInRangeOf(double value, double rangeStart, double rangeStop) 
        {
            return (rangeStart <= value && value <= rangeStop);
        }

        /// <summary>
        /// The recalled arrays arrive as object[] and are copied to typed arrays before the new
        /// states are computed. The result is written back into the same object[] held by the
        /// dictionary, so the change reaches SetDataCollection without replacing the entry. Type,
        /// start and stop arrays must cover every enabled index of the state array.
        /// </summary>
        void SpurTurnOffAboveAbsThresholdFreq(IDictionary spurMeasDic,
                                              double thresholdAbsFreq,
                                              BriroDor.Measurements.SpuriousEmission.McFrequencyType rangeFrequencyTypeToTurnOff)
        {
            var freqTypes = ((object[])spurMeasDic["McSpurFrequencyTypeArray"]).Cast<BriroDor.Measurements.SpuriousEmission.McFrequencyType>().ToArray();
            var rangeStates = ((object[])spurMeasDic[BriroDor.Measurements.SpuriousEmission.SpuriousEmissionNameStrings.RangeStateArray]).Cast<bool>().ToArray();

            var rangeStarts = ((object[])spurMeasDic[BriroDor.Measurements.SpuriousEmission.SpuriousEmissionNameStrings.RangeStartFrequencyArray]).Cast<double>().ToArray();
            var rangeStops = ((object[])spurMeasDic[BriroDor.Measurements.SpuriousEmission.SpuriousEmissionNameStrings.RangeStopFrequencyArray]).Cast<double>().ToArray();

            var newRangeState = SpurTurnOffRangesAboveAbsThresholdFreq(thresholdAbsFreq, 
                rangeStates.ToArray(), freqTypes.ToArray(), 
                rangeFrequencyTypeToTurnOff, rangeStarts, rangeStops);
            var processingArray = (object[])spurMeasDic[BriroDor.Measurements.SpuriousEmission.SpuriousEmissionNameStrings.RangeStateArray];
            // Copies processingArray.Length elements; newRangeState was built from this same
            // array, so the lengths match.
            Array.Copy(newRangeState.ToArray(), processingArray, processingArray.Length);
        }

        void CopyBoolArrayToBoolParamArray(IEnumerable<bool> srcArray, IBooleanParameterArray destParamArray) 
        {
            var destParamArrayIterator = ((IEnumerable) destParamArray).Cast<IBooleanParameter>();

            var idxOfSrcArrayAndParamsArray =
                destParamArrayIterator.Zip(srcArray, (destParam, srcVal) => new { destParam = destParam, srcVal = srcVal });

            foreach (var pair in idxOfSrcArrayAndParamsArray)
                pair.destParam.Value = pair.srcVal;
        }

        /// <summary>
        /// Copies each state and clears it only when the range is on, has the requested frequency
        /// type and starts above the threshold. Example: with a threshold of 6e9 Hz, an enabled
        /// Absolute range from 7e9 to 8e9 Hz is turned off, while one from 5e9 to 7e9 Hz stays on.
        /// Disabled ranges and ranges of other types keep their state.
        /// </summary>
        IEnumerable<bool> SpurTurnOffRangesAboveAbsThresholdFreq(double thresholdAbsFreq,
            bool[] rangeStates,
            BriroDor.Measurements.SpuriousEmission.McFrequencyType[] freqTypes,
            BriroDor.Measurements.SpuriousEmission.McFrequencyType rangeFrequencyTypeToTurnOff,
            double[] absFreqStarts, double[] absFreqStops)
        {
            var newRangeStates = new bool[rangeStates.Length];
            for (var i = 0; i < rangeStates.Length; ++i)
            {
                var rangeState = rangeStates[i];
                newRangeStates[i] = rangeState;
                if (rangeState &&
                    freqTypes[i] == rangeFrequencyTypeToTurnOff &&
                    !IsInRangeOf(thresholdAbsFreq, absFreqStarts[i], absFreqStops[i]) &&
                    absFreqStarts[i] > thresholdAbsFreq)
                    newRangeStates[i] = false;
            }
            return newRangeStates;
        }
        #endregion Helpers for Limit Preset.

        /// <summary>
        /// Downlink gives SPUR_BS_&lt;SCPI name&gt;_CatB.mask and uplink gives SPUR_MS_&lt;SCPI
        /// name&gt;.mask, with no carrier information in either.
        /// </summary>
        string GetSpurMaskFileName() 
        {
            var sb = new System.Text.StringBuilder();

            if (_paramsAdapter.LinkDirection.Value == LteLinkType.Downlink)
            {
                sb.Append(BsSpurFilePrefixStr + this._parent.ApplicationInfo.ScpiName + "_");
                sb.Append(GetStr(Category.B));
            }
            else
            {
                sb.Append(MsSpurFilePrefixStr + this._parent.ApplicationInfo.ScpiName);
            }

            sb.Append(MaskFileExt);

            return sb.ToString();
        }

        /// <summary>
        /// Throws ArgumentOutOfRangeException for a value outside A and B, such as an integer cast
        /// to Category.
        /// </summary>
        string GetStr(Category cat)
        {
            switch (cat)
            {
                case Category.A:
                    return "CatA";
                case Category.B:
                    return "CatB";
                default:
                    throw new ArgumentOutOfRangeException("cat");
            }
        }
        #endregion SPUR Helpers

        /// <summary>
        /// Each enabled Absolute range whose start equals exactly 12750e6 Hz is compared with
        /// max5thHarmonic; the double equality means a start even slightly off that value is not
        /// matched. With the constant 10850e6 Hz, below 12750e6 Hz, such a range is turned off. A
        /// constant at or above the start would instead set its stop frequency to that constant.
        /// </summary>
        void SpurAdjustRagnesToThe5thHarmonic(IDataDictionary modeDic) 
        {
            var spurDic = modeDic.SafeGet<IDataDictionary>("SPUR");

            var freqTypes = spurDic.SafeGet<IEnumParameterArray>("McSpurFrequencyTypeArray");
            var rangeStates = spurDic.SafeGet<IBooleanParameterArray>(BriroDor.Measurements.SpuriousEmission.SpuriousEmissionNameStrings.RangeStateArray);
            var rangeStarts = spurDic.SafeGet<IFrequencyParameterArray>(BriroDor.Measurements.SpuriousEmission.SpuriousEmissionNameStrings.RangeStartFrequencyArray);
            var rangeStops = spurDic.SafeGet<IFrequencyParameterArray>(BriroDor.Measurements.SpuriousEmission.SpuriousEmissionNameStrings.RangeStopFrequencyArray);

            double max5thHarmonic = 10850.0 * 1e6;
            for (int i = 0; i < rangeStates.Size; i++)
            {
                if (rangeStates[i].Value && (BriroDor.Measurements.SpuriousEmission.McFrequencyType)freqTypes[i].Value == BriroDor.Measurements.SpuriousEmission.McFrequencyType.Absolute)
                {
                    double rangeStart = rangeStarts[i].Value;
                    if (rangeStart == 12750.0 * 1e6)
                    {
                        if (max5thHarmonic < rangeStart)
                        {
                            rangeStates[i].Value = false;
                        }
                        else
                        {
                            rangeStops[i].Value = max5thHarmonic;
                        }
                    }
                }
            }
        }
    }
}
