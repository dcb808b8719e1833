/*
 * Keeps per-offset limit list parameters in step with their BTS and MS parameter arrays, and
 * clears per-offset coupling flags when stop values are edited. Each list class owns a two-element
 * list parameter whose element 0 pairs with BTS arrays and element 1 with MS arrays.
 * ElementFirstChanged passes an edited element to its side's arrays, and Adjust calls
 * SetOffsetList for the elements chosen by the instigating dependency's name. The isAbs and
 * isOuter flags build the parameter and dependency names, and inner names carry an Inner prefix. A
 * dictionary boolean named CoptMsToBts makes MS edits also apply to the BTS side.
 */
namespace BriroDor.Measurements.Sem {
    using static BriroDor.MAC.Sem;
    using Keysight.Ccl.Api.UI;
    using System.Linq;
    using global::Common.DR;
    using Keysight.SA.Data;
    using BriroDor.MAC;
    using BriroDor.InstInterfaces;
    using System.Collections.ObjectModel;
    using System;

    /// <summary>
    /// 設定対象と関連付けるDoubleParameterArrayのDependencyInfoを実装
    /// </summary>
    public class LimitStopDoubleArrayDepInfo : ParameterArrayDepInfo
    {
        /// <summary>Couplingを保持したParameterArray</summary>
        private readonly IBooleanParameterArray m_couplingArray;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dictionary">データディクショナリ</param>
        /// <param name="stopArrayName">DoubleParameterArray名</param>
        /// <param name="couplingArrayName">BooleanParameterArray名</param>
        /// <param name="DepInfoName">DepInfo名</param>
        public LimitStopDoubleArrayDepInfo(IDataDictionary dictionary, string stopArrayName, string couplingArrayName, string DepInfoName)
            : base(dictionary, stopArrayName, (string[])null, DepInfoName)
        {
            // No superiors are passed to the base. FirstChange indexes the coupling array by the
            // same positions as the watched stop array, so it needs at least as many elements.
            this.m_couplingArray = this._data.SafeGet<IBooleanParameterArray>(couplingArrayName);
        }

        #region DepInfo members
        /// <summary>
        /// 配下のすべてのパラメータの変更が確定した後に呼び出される
        /// 反映対象のパラメータの「注視」を行える
        /// </summary>
        public override void FirstChange()
        {
            // Compares each entry's current and previous value exactly as doubles. For example, if
            // entry 2 went from 1.0e6 to 1.5e6, coupling[2] becomes false, while unchanged entries
            // keep their flag.
            for (int i = 0; i < this._externalObj.Size; i++) {
                if ((double)this._externalObj[i].Value != (double)this._externalObj[i].PreviousValue)
                    this.m_couplingArray[i].Value = false;
            }
        }
        #endregion
    }

    /// <summary>
    /// 設定対象と関連付けるListParameterArrayのDependencyInfoを実装
    /// LimitStopDepInfo_***に依存する
    /// </summary>
    public class LimitStopListParamArrayDepInfo : ParameterArrayDepInfo
    {
        /// <summary>OffsetSideListを保持したParameterArray</summary>
        private readonly IListParameterArray m_listParameterArray;
        /// <summary>BaseStation設定対象(Stop)を保持したParameterArray</summary>
        private IDoubleParameterArray m_stopArrayBTS;
        /// <summary>BaseStation設定対象(Start)を保持したParameterArray</summary>
        private IDoubleParameterArray m_startArrayBTS;
        /// <summary>BaseStation設定対象(Coupling)を保持したParameterArray</summary>
        private IBooleanParameterArray m_couplingArrayBTS;
        /// <summary>MobileStation設定対象(Stop)を保持したParameterArray</summary>
        private IDoubleParameterArray m_stopArrayMS;
        /// <summary>MobileStation設定対象(Start)を保持したParameterArray</summary>
        private IDoubleParameterArray m_startArrayMS;
        /// <summary>MobileStation設定対象(Coupling)を保持したParameterArray</summary>
        private IBooleanParameterArray m_couplingArrayMS;
        /// <summary>
        /// Read from the dictionary entry named CoptMsToBts; when true, MS list edits are also
        /// applied to the BTS list, the BTS stop array and the BTS coupling array.
        /// </summary>
        private readonly IBooleanParameter _copyMsToBts;
        /// <summary>
        /// Selects the Inner prefix in InstigatorsForMs and InstigatorsForBts.
        /// </summary>
        private bool _isOuter;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public LimitStopListParamArrayDepInfo(IDataDictionary dictionary, bool isAbs, bool isOuter)
            : base(dictionary, GetListParamName(isAbs, isOuter), CreateSuperiors(isAbs, isOuter), GetDepInfoName(isAbs, isOuter))
        {
            // The static name helpers run again here because the base call cannot hand back their
            // results. For isAbs true and isOuter false, the list name is
            // InnerOffsetLimitAbsStopListArray.
            this._isOuter = isOuter;
            var listParamName = GetListParamName(isAbs, isOuter);

            this.m_listParameterArray = base._data.SafeGet<IListParameterArray>(listParamName);
            this._copyMsToBts = this._data.SafeGet<IBooleanParameter>("CoptMsToBts");

            // Resolves the six stop, start and coupling arrays; those fields stay null until this
            // call.
            this.BindData(isAbs, isOuter);
        }

        #region DepInfo members
        /// <summary>
        /// 配下のすべてのパラメータの変更が確定した後に呼び出される
        /// 反映対象のパラメータの「注視」を行える
        /// </summary>
        public override void ElementFirstChanged(int index)
        {
            // Read before any SemUtilities call, so the comparison below uses the value from
            // before this edit, even if the calls below change the element.
            var oldListValues = this.m_listParameterArray[index].PreviousValue;
            if (index == 1) {
                SemUtilities.GetOffsetList<double>(this.m_stopArrayMS, this.m_listParameterArray[index]);
                // A false result or a length mismatch with the stop array makes SetOffsetList run
                // with the list element and the stop array.
                var result = SemUtilities.CheckDoubleValueLimitAndQuantize(this.m_listParameterArray[index], this.m_stopArrayMS);
                if (result == false || this.m_listParameterArray[index].Value.Length != this.m_stopArrayMS.Size) {
                    SemUtilities.SetOffsetList<double>(this.m_listParameterArray[index], this.m_stopArrayMS, false);
                }

                var newListValues = this.m_listParameterArray[index].Value;

                // Each position whose value differs from the pre-edit list clears that MS coupling
                // flag; for example, old {10, 20, 30} and new {10, 25, 30} clear only position 1.
                // Both value arrays are indexed up to the MS stop array size.
                for (int i = 0; i < this.m_stopArrayMS.Size; i++) {
                    if ((double)newListValues[i] != (double)oldListValues[i]) {
                        this.m_couplingArrayMS[i].Value = false;
                    }
                }
                // With CoptMsToBts set, element 0 and the BTS stop array follow the MS edit.
                // CopyOffsetArray is then called with the BTS and MS coupling arrays, after the MS
                // flags were cleared above.
                if (this._copyMsToBts.Value) {
                    SemUtilities.CopyOffsetList<double>(this.m_listParameterArray[0], this.m_listParameterArray[index]);
                    SemUtilities.GetOffsetList<double>(this.m_stopArrayBTS, this.m_listParameterArray[0]);
                    SemUtilities.CopyOffsetArray(m_couplingArrayBTS, m_couplingArrayMS);
                }
            } else {
                // Any index other than 1 is treated as the BTS element. It goes through the same
                // check, length test and coupling clearing against the BTS arrays, with no
                // mirroring to MS.
                SemUtilities.GetOffsetList<double>(this.m_stopArrayBTS, this.m_listParameterArray[index]);
                var result = SemUtilities.CheckDoubleValueLimitAndQuantize(this.m_listParameterArray[index], this.m_stopArrayBTS);
                if (result == false || this.m_listParameterArray[index].Value.Length != this.m_stopArrayBTS.Size) {
                    SemUtilities.SetOffsetList<double>(this.m_listParameterArray[index], this.m_stopArrayBTS, false);
                }

                var newListValues = this.m_listParameterArray[index].Value;

                for (int i = 0; i < this.m_stopArrayBTS.Size; i++) {
                    if ((double)newListValues[i] != (double)oldListValues[i]) {
                        this.m_couplingArrayBTS[i].Value = false;
                    }
                }
            }
        }

        /// <summary>
        /// DepInfoで管理されているパラメータの調整を行う。
        /// このメソッドが呼び出されるのは、DepInfoで管理されているパラメータの「ロード」時、
        /// パラメータの依存関係ツリーで配下にあるDepInfoによってパラメータが変更されたとき
        /// （上位パラメータの調整がされるとき）
        /// </summary>
        public override void Adjust()
        {
            // A null instigator refreshes both elements, BTS first. The BTS name set is checked
            // before the MS set, and the two sets share no name.
            if (this._dependencyResolver.Instigator == null) {
                this.SetOffsetListBts();
                this.SetOffsetListMs();
            } else {
                var instigatorName = this._dependencyResolver.Instigator.Name;
                if (this.InstigatorsForBts.Contains(instigatorName)) {
                    this.SetOffsetListBts();
                } else if (this.InstigatorsForMs.Contains(instigatorName)) {
                    this.SetOffsetListMs();
                } else {
                    // Any other instigator, such as the start list or coupling list dependency
                    // from CreateSuperiors, sets stop to start where coupled. Only the sides where
                    // some entry was coupled then get SetOffsetList.
                    var result = this.SetOffsetStopFreqIfCoupleIsTrue();
                    var btsset = result.Item1;
                    var msset = result.Item2;
                    if (btsset) {
                        this.SetOffsetListBts();
                    }
                    if (msset) {
                        this.SetOffsetListMs();
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// 引数情報から，それぞれImplicitなパラメータ名を作成する
        /// </summary>
        private void BindData(bool isAbs, bool isOuter)
        {
            // Example: isAbs false and isOuter true give names such as OffsetLimitRelStopBTS and
            // OffsetLimitRelStopAutoMS; the coupling arrays are the StopAuto entries.
            var prefix = GetKeyPrefix(isOuter);

            string stopBtsName, startBtsName, couplingBtsName, stopMsName, startMsName, couplingMsName;

            if (isAbs) {
                stopBtsName = prefix + "OffsetLimitAbsStopBTS";
                startBtsName = prefix + "OffsetLimitAbsStartBTS";
                couplingBtsName = prefix + "OffsetLimitAbsStopAutoBTS";
                stopMsName = prefix + "OffsetLimitAbsStopMS";
                startMsName = prefix + "OffsetLimitAbsStartMS";
                couplingMsName = prefix + "OffsetLimitAbsStopAutoMS";
            } else {
                stopBtsName = prefix + "OffsetLimitRelStopBTS";
                startBtsName = prefix + "OffsetLimitRelStartBTS";
                couplingBtsName = prefix + "OffsetLimitRelStopAutoBTS";
                stopMsName = prefix + "OffsetLimitRelStopMS";
                startMsName = prefix + "OffsetLimitRelStartMS";
                couplingMsName = prefix + "OffsetLimitRelStopAutoMS";
            }

            this.m_stopArrayBTS = this._data.SafeGet<IDoubleParameterArray>(stopBtsName);
            this.m_startArrayBTS = this._data.SafeGet<IDoubleParameterArray>(startBtsName);
            this.m_couplingArrayBTS = this._data.SafeGet<IBooleanParameterArray>(couplingBtsName);
            this.m_stopArrayMS = this._data.SafeGet<IDoubleParameterArray>(stopMsName);
            this.m_startArrayMS = this._data.SafeGet<IDoubleParameterArray>(startMsName);
            this.m_couplingArrayMS = this._data.SafeGet<IBooleanParameterArray>(couplingMsName);
        }

        /// <summary>
        /// True gives an empty prefix and false gives "Inner"; every name built in this class uses
        /// this rule.
        /// </summary>
        private static string GetKeyPrefix(bool isOuter)
        {
            return isOuter == true ? "" : "Inner";
        }

        private static string GetListParamName(bool isAbs, bool isOuter)
        {
            var prefix = GetKeyPrefix(isOuter);
            string param;
            if (isAbs) {
                param = prefix + "OffsetLimitAbsStopListArray";
            } else {
                param = prefix + "OffsetLimitRelStopListArray";
            }
            return param;
        }

        private static string GetDepInfoName(bool isAbs, bool isOuter)
        {
            var prefix = GetKeyPrefix(isOuter);
            if (isAbs) {
                return prefix + "LimitAbsStopListParamArrayDepInfo";
            } else {
                return prefix + "LimitRelStopListParamArrayDepInfo";
            }
        }

        /// <summary>
        /// Lists four parents with the same prefix: the BTS and MS stop dependencies, plus the
        /// start list and coupling list dependencies. Adjust tells them apart by name.
        /// </summary>
        public static string[] CreateSuperiors(bool isAbs, bool isOuter)
        {
            var prefix = GetKeyPrefix(isOuter);
            if (isAbs) {
                return new string[] { prefix + "LimitAbsStopDepInfo_BTS", prefix + "LimitAbsStopDepInfo_MS",
                    prefix + "LimitAbsStartListParamArrayDepInfo", prefix + "LimitAbsCouplingListParamArrayDepInfo"};
            } else {
                return new string[] { prefix + "LimitRelStopDepInfo_BTS", prefix + "LimitRelStopDepInfo_MS",
                    prefix + "LimitRelStartListParamArrayDepInfo", prefix + "LimitRelCouplingListParamArrayDepInfo"};
            }
        }


        /// <summary>
        /// Built anew on each read. It matches the MS stop dependencies of both the Abs and the Rel
        /// kind, so either variant of this class finds its own.
        /// </summary>
        private Collection<string> InstigatorsForMs
        {
            get
            {
                var prefix = this._isOuter == true ? "" : "Inner";
                return new Collection<string>() {
					prefix + "LimitAbsStopDepInfo_MS",
					prefix + "LimitRelStopDepInfo_MS"
                };
            }
        }

        /// <summary>
        /// Also contains LimitStateDepInfo, so that instigator refreshes only element 0.
        /// </summary>
        private Collection<string> InstigatorsForBts
        {
            get
            {
                var prefix = this._isOuter == true ? "" : "Inner";
                var list = new Collection<string>() {
					prefix + "LimitAbsStopDepInfo_BTS",
					prefix + "LimitRelStopDepInfo_BTS",
					prefix + "LimitStateDepInfo"
                };
                return list;
            }
        }

        /// <summary>
        /// Walks positions up to the BTS stop array size for both sides, setting stop to start
        /// wherever a coupling flag is true. Example: BTS coupling {true, false}, start {5, 6} and
        /// stop {9, 9} leave stop {5, 9} and return BtsSet true. The flags report that some entry
        /// was coupled, not that a value changed.
        /// </summary>
        private Tuple<bool, bool> SetOffsetStopFreqIfCoupleIsTrue()
        {
            bool BtsSet = false;
            bool MsSet = false;
            for (var i = 0; i < this.m_stopArrayBTS.Size; i++) {
                if (this.m_couplingArrayBTS[i].Value) {
                    this.m_stopArrayBTS[i].Value = this.m_startArrayBTS[i].Value;
                    BtsSet = true;
                }
                if (this.m_couplingArrayMS[i].Value) {
                    this.m_stopArrayMS[i].Value = this.m_startArrayMS[i].Value;
                    MsSet = true;
                }
            }
            return new Tuple<bool, bool>(BtsSet, MsSet);
        }

        private void SetOffsetListMs()
        {
            // Element 1 always pairs with the MS stop array, and element 0 with the BTS one.
            SemUtilities.SetOffsetList<double>(this.m_listParameterArray[1], this.m_stopArrayMS, false);
        }

        private void SetOffsetListBts()
        {
            SemUtilities.SetOffsetList<double>(this.m_listParameterArray[0], this.m_stopArrayBTS, false);
        }
    }


    /// <summary>
    /// 設定対象と関連付けるListParameterArrayのDependencyInfoを実装
    /// LimitStopDepInfo_***に依存する
    /// </summary>
    public class LimitCouplingListParamArrayDepInfo : ParameterArrayDepInfo
    {
        /// <summary>
        /// Selects the Inner prefix for the instigator sets used in Adjust.
        /// </summary>
        private bool _isOuter;
        /// <summary>
        /// Read from the dictionary entry named CoptMsToBts; when true, MS edits in
        /// ElementFirstChanged are also applied to the BTS side.
        /// </summary>
        private readonly IBooleanParameter _copyMsToBts;

        /// <summary>
        /// Two-element list of coupling flags: element 0 pairs with CouplingArrayBts and element 1
        /// with CouplingArrayMs. Only the constructor sets these.
        /// </summary>
        protected IListParameterArray IListParameterArray { get; private set; }
        protected IBooleanParameterArray CouplingArrayBts { get; private set; }
        protected IBooleanParameterArray CouplingArrayMs { get; private set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public LimitCouplingListParamArrayDepInfo(IDataDictionary dictionary, bool isAbs, bool isOuter)
            : base(dictionary, GetParamNames(isAbs, isOuter).ListParamName, CreateSuperiors(isAbs, isOuter), CreateDepInfoName(isAbs, isOuter))
        {
            // GetParamNames runs a second time because the value computed for the base call cannot
            // be kept.
            var p = GetParamNames(isAbs, isOuter);
            // Unlike the other lookups, this uses the dictionary indexer with a direct cast, so an
            // entry of another type throws InvalidCastException here.
            this.IListParameterArray = (IListParameterArray)base._data[p.ListParamName];
            this.CouplingArrayBts = this._data.SafeGet<IBooleanParameterArray>(p.BtsArrayName);
            this.CouplingArrayMs = this._data.SafeGet<IBooleanParameterArray>(p.MsArrayName);
            this._copyMsToBts = this._data.SafeGet<IBooleanParameter>("CoptMsToBts");
            this._isOuter = isOuter;
        }

        /// <summary>
        /// Example: isAbs true and isOuter false give InnerLimitAbsCouplingListParamArrayDepInfo,
        /// the same string LimitStopListParamArrayDepInfo.CreateSuperiors builds for that case.
        /// </summary>
        public static string CreateDepInfoName(bool isAbs, bool isOuter)
        {
            if (isOuter) {
                return isAbs ? "LimitAbsCouplingListParamArrayDepInfo" : "LimitRelCouplingListParamArrayDepInfo";
            } else {
                return isAbs ? "InnerLimitAbsCouplingListParamArrayDepInfo" : "InnerLimitRelCouplingListParamArrayDepInfo";
            }
        }

        /// <summary>
        /// Five parents: the BTS and MS coupling dependencies, the BTS and MS stop dependencies,
        /// and the stop list dependency of the same kind. That last name equals what
        /// LimitStopListParamArrayDepInfo registers for itself.
        /// </summary>
        public static string[] CreateSuperiors(bool isAbs, bool isOuter)
        {
            if (isOuter) {
                return isAbs
                        ? new string[] {"LimitAbsCouplingDepInfo_BTS", "LimitAbsCouplingDepInfo_MS",
                            "LimitAbsStopDepInfo_BTS", "LimitAbsStopDepInfo_MS", "LimitAbsStopListParamArrayDepInfo"}
                        : new string[] {"LimitRelCouplingDepInfo_BTS", "LimitRelCouplingDepInfo_MS",
                            "LimitRelStopDepInfo_BTS", "LimitRelStopDepInfo_MS", "LimitRelStopListParamArrayDepInfo"};
            } else {
                return isAbs
                        ? new string[]{ "InnerLimitAbsCouplingDepInfo_BTS", "InnerLimitAbsCouplingDepInfo_MS",
                            "InnerLimitAbsStopDepInfo_BTS", "InnerLimitAbsStopDepInfo_MS", "InnerLimitAbsStopListParamArrayDepInfo"}
                        : new string[] {"InnerLimitRelCouplingDepInfo_BTS", "InnerLimitRelCouplingDepInfo_MS",
                            "InnerLimitRelStopDepInfo_BTS", "InnerLimitRelStopDepInfo_MS", "InnerLimitRelStopListParamArrayDepInfo"};
            }
        }

        /// <summary>
        /// Groups the three dictionary names so one static call can serve both the base-constructor
        /// argument and the constructor body.
        /// </summary>
        protected class ParamNames
        {
            public string ListParamName { get; set; }
            public string BtsArrayName { get; set; }
            public string MsArrayName { get; set; }
        }

        /// <summary>
        /// The BTS and MS arrays are the StopAuto names that LimitStopListParamArrayDepInfo binds
        /// as its coupling arrays, so both classes work on the same flag arrays.
        /// </summary>
        protected static ParamNames GetParamNames(bool isAbs, bool isOuter)
        {
            if (isOuter) {
                return isAbs
                    ? new ParamNames() { ListParamName = "OffsetLimitAbsStopAutoListArray", BtsArrayName = "OffsetLimitAbsStopAutoBTS", MsArrayName = "OffsetLimitAbsStopAutoMS" }
                    : new ParamNames() { ListParamName = "OffsetLimitRelStopAutoListArray", BtsArrayName = "OffsetLimitRelStopAutoBTS", MsArrayName = "OffsetLimitRelStopAutoMS" }
                  ;
            } else {
                return isAbs
                    ? new ParamNames() { ListParamName = "InnerOffsetLimitAbsStopAutoListArray", BtsArrayName = "InnerOffsetLimitAbsStopAutoBTS", MsArrayName = "InnerOffsetLimitAbsStopAutoMS" }
                    : new ParamNames() { ListParamName = "InnerOffsetLimitRelStopAutoListArray", BtsArrayName = "InnerOffsetLimitRelStopAutoBTS", MsArrayName = "InnerOffsetLimitRelStopAutoMS" }
                  ;
            }
        }

        #region DepInfo members
        /// <summary>
        /// 配下のすべてのパラメータの変更が確定した後に呼び出される
        /// 反映対象のパラメータの「注視」を行える
        /// </summary>
        public override void ElementFirstChanged(int index)
        {
            // Element 1 goes to the MS array and any other index to the BTS array, and a length
            // mismatch triggers SetOffsetList. Only MS edits are mirrored, and only when
            // CoptMsToBts is set.
            if (index == 1) {
                SemUtilities.GetOffsetList<bool>(this.CouplingArrayMs, this.IListParameterArray[index]);
                if (this.IListParameterArray[index].Value.Length != this.CouplingArrayMs.Size)
                    SemUtilities.SetOffsetList<bool>(this.IListParameterArray[index], this.CouplingArrayMs, false);
                if (this._copyMsToBts.Value) {
                    SemUtilities.CopyOffsetList<bool>(this.IListParameterArray[0], this.IListParameterArray[index]);
                    SemUtilities.GetOffsetList<bool>(this.CouplingArrayBts, this.IListParameterArray[0]);
                }
            } else {
                SemUtilities.GetOffsetList<bool>(this.CouplingArrayBts, this.IListParameterArray[index]);
                if (this.IListParameterArray[index].Value.Length != this.CouplingArrayBts.Size)
                    SemUtilities.SetOffsetList<bool>(this.IListParameterArray[index], this.CouplingArrayBts, false);
            }
        }

        /// <summary>
        /// DepInfoで管理されているパラメータの調整を行う。
        /// このメソッドが呼び出されるのは、DepInfoで管理されているパラメータの「ロード」時、
        /// パラメータの依存関係ツリーで配下にあるDepInfoによってパラメータが変更されたとき
        /// （上位パラメータの調整がされるとき）
        /// </summary>
        public override void Adjust()
        {
            // A null instigator refreshes both elements, BTS first.
            if (this._dependencyResolver.Instigator == null) {
                this.SetOffsetListBothBtsMs();
            }  else {
                var instigatorName = this._dependencyResolver.Instigator.Name;
                // Checks run in order: no-action names first, then both-sides, MS and BTS, and
                // finally both sides for any unmatched name. For an outer instance,
                // LimitAbsStartDepInfo_BTS leaves the list untouched, while LimitStateDepInfo
                // refreshes only element 0.
                if (this.InstigatorsForNoAction.Contains(instigatorName)) {
                } else if (this.InstigatorsForBothBtsMs.Contains(instigatorName)) {
                    this.SetOffsetListBothBtsMs();
                } else if (this.InstigatorsForMs.Contains(instigatorName)) {
                    this.SetOffsetListMs();
                } else if (this.InstigatorsForBts.Contains(instigatorName)) {
                    this.SetOffsetListBts();
                } else {
                    this.SetOffsetListBothBtsMs();
                }
            }
        }
        #endregion

        private Collection<string> InstigatorsForBothBtsMs
        {
            get
            {
                var prefix = this._isOuter == true ? "" : "Inner";
                var result = new Collection<string>() {
					prefix + "LimitAbsStopListParamArrayDepInfo",
                };
                return result;
            }
        }

        /// <summary>
        /// Start-side dependencies trigger no refresh of the coupling list.
        /// </summary>
        private Collection<string> InstigatorsForNoAction
        {
            get
            {
                var prefix = this._isOuter == true ? "" : "Inner";
                var result = new Collection<string>() {
					prefix + "LimitAbsStartListParamArrayDepInfo",
					prefix + "LimitAbsStartDepInfo_BTS",
					prefix + "LimitAbsStartDepInfo_MS",
                };
                return result;
            }
        }

        private Collection<string> InstigatorsForBts
        {
            get
            {
                var prefix = this._isOuter == true ? "" : "Inner";
                var result = new Collection<string>() {
					prefix + "LimitAbsCouplingDepInfo_BTS",
					prefix + "LimitRelCouplingDepInfo_BTS",
					prefix + "LimitAbsStopDepInfo_BTS",
					prefix + "LimitRelStopDepInfo_BTS",
					prefix + "LimitStateDepInfo"
                };
                return result;
            }
        }

        private Collection<string> InstigatorsForMs
        {
            get
            {
                var prefix = this._isOuter == true ? "" : "Inner";
                var result = new Collection<string>() {
					prefix + "LimitAbsCouplingDepInfo_MS",
					prefix + "LimitRelCouplingDepInfo_MS",
					prefix + "LimitAbsStopDepInfo_MS",
					prefix + "LimitRelStopDepInfo_MS"
                };
                return result;
            }
        }

        private void SetOffsetListBts()
        {
            SemUtilities.SetOffsetList<bool>(this.IListParameterArray[0], this.CouplingArrayBts, false);
        }

        private void SetOffsetListMs()
        {
            SemUtilities.SetOffsetList<bool>(this.IListParameterArray[1], this.CouplingArrayMs, false);
        }

        /// <summary>
        /// BTS is refreshed before MS.
        /// </summary>
        private void SetOffsetListBothBtsMs()
        {
            this.SetOffsetListBts();
            this.SetOffsetListMs();
        }
    }

    /// <summary>
    /// Keeps a two-element FailMask list in step with a BTS and an MS enum array. The caller passes
    /// in those array names, unlike the OffsetSide class, which builds them from a flag.
    /// </summary>
    public class LimitFailMaskListParamArrayDepInfo : ParameterArrayDepInfo
    {

        private readonly IListParameterArray m_listParameterArray;
        private readonly IEnumParameterArray m_eunmArrayBTS;
        private readonly IEnumParameterArray m_eunmArrayMS;
        /// <summary>
        /// Only the MS name is compared in Adjust; both names go to the base as the superior list.
        /// </summary>
        private readonly string m_superiorNameBTS;
        private readonly string m_superiorNameMS;
        /// <summary>
        /// Read from the dictionary entry named CoptMsToBts; when true, an MS edit is also applied
        /// to element 0 and the BTS array.
        /// </summary>
        private readonly IBooleanParameter _copyMsToBts;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dictionary">データディクショナリ</param>
        /// <param name="limitFailMaskListParamName">OffsetSideListParameterArray</param>
        /// <param name="superiorNameBTS">BaseStation設定Dependency</param>
        /// <param name="superiorNameMS">MobileStation設定Dependency</param>
        /// <param name="DepInfoName">DepInfo名</param>
        public LimitFailMaskListParamArrayDepInfo(IDataDictionary dictionary, string limitFailMaskListParamName,
                                        string superiorNameBTS, string superiorNameMS, string DepInfoName, string offsetLimitFailMaskBTS, string offsetLimitFailMaskMS)
            : base(dictionary, limitFailMaskListParamName, new string[] { superiorNameBTS, superiorNameMS }, DepInfoName)
        {
            this.m_listParameterArray = base._data.SafeGet<IListParameterArray>(limitFailMaskListParamName);
            this.m_eunmArrayBTS = base._data.SafeGet<IEnumParameterArray>(offsetLimitFailMaskBTS);
            this.m_eunmArrayMS = base._data.SafeGet<IEnumParameterArray>(offsetLimitFailMaskMS);
            this.m_superiorNameBTS = superiorNameBTS;
            this.m_superiorNameMS = superiorNameMS;
            this._copyMsToBts = _data.SafeGet<IBooleanParameter>("CoptMsToBts");
        }

        #region DepInfo members
        /// <summary>
        /// 配下のすべてのパラメータの変更が確定した後に呼び出される
        /// 反映対象のパラメータの「注視」を行える
        /// </summary>
        public override void ElementFirstChanged(int index)
        {
            // Element 1 pairs with the MS array, and any other index takes the BTS branch. A
            // length mismatch after GetOffsetList triggers SetOffsetList with the element and the
            // array.
            if (index == 1) {
                SemUtilities.GetOffsetList<FailMask>(this.m_eunmArrayMS, this.m_listParameterArray[index]);
                if (this.m_listParameterArray[index].Value.Length != this.m_eunmArrayMS.Size)
                    SemUtilities.SetOffsetList<FailMask>(this.m_listParameterArray[index], this.m_eunmArrayMS, false);
                if (this._copyMsToBts.Value) {
                    SemUtilities.CopyOffsetList<FailMask>(this.m_listParameterArray[0], this.m_listParameterArray[index]);
                    SemUtilities.GetOffsetList<FailMask>(this.m_eunmArrayBTS, this.m_listParameterArray[0]);
                }
            } else {
                SemUtilities.GetOffsetList<FailMask>(this.m_eunmArrayBTS, this.m_listParameterArray[index]);
                if (this.m_listParameterArray[index].Value.Length != this.m_eunmArrayBTS.Size)
                    SemUtilities.SetOffsetList<FailMask>(this.m_listParameterArray[index], this.m_eunmArrayBTS, false);
            }
        }

        /// <summary>
        /// DepInfoで管理されているパラメータの調整を行う。
        /// このメソッドが呼び出されるのは、DepInfoで管理されているパラメータの「ロード」時、
        /// パラメータの依存関係ツリーで配下にあるDepInfoによってパラメータが変更されたとき
        /// （上位パラメータの調整がされるとき）
        /// </summary>
        public override void Adjust()
        {
            // A null instigator refreshes both elements, MS first. Otherwise the MS superior name
            // selects element 1, and every other name selects element 0.
            if (this._dependencyResolver.Instigator == null) {
                SemUtilities.SetOffsetList<FailMask>(this.m_listParameterArray[1], this.m_eunmArrayMS, false);
                SemUtilities.SetOffsetList<FailMask>(this.m_listParameterArray[0], this.m_eunmArrayBTS, false);
            } else {
                if (this._dependencyResolver.Instigator.Name == this.m_superiorNameMS) {
                    SemUtilities.SetOffsetList<FailMask>(this.m_listParameterArray[1], this.m_eunmArrayMS, false);
                } else {
                    SemUtilities.SetOffsetList<FailMask>(this.m_listParameterArray[0], this.m_eunmArrayBTS, false);
                }
            }
        }
        #endregion
    }
}
