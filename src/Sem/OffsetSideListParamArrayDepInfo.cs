/*
 * Keeps a two-element list parameter of OffsetSide values in step with two enum parameter arrays:
 * element 0 pairs with the BTS array and element 1 with the MS array. The constructor resolves the
 * list and both arrays from the data dictionary. The isOuter flag chooses between plain and
 * Inner-prefixed array names. ElementFirstChanged hands an edited list element to its side's
 * array, and Adjust calls SetOffsetList for the elements picked by the name of the instigating
 * superior.
 */
namespace BriroDor.Measurements.Sem {
    using static BriroDor.MAC.Sem;
    using Keysight.Ccl.Api.UI;
    using global::Common.DR;
    using Keysight.SA.Data;
    using BriroDor.MAC;
    using BriroDor.InstInterfaces;

    /// <summary>
    /// 設定対象と関連付けるListParameterArrayのDependencyInfoを実装
    /// </summary>
    public class OffsetSideListParamArrayDepInfo : ParameterArrayDepInfo
    {
        /// <summary>OffsetSideListを保持したParameterArray</summary>
        private readonly IListParameterArray _listParameterArray;
        /// <summary>BaseStation設定対象パラメータを保持したParameterArray</summary>
        private readonly IEnumParameterArray _eunmArrayBTS;
        /// <summary>MobileStation設定対象パラメータを保持したParameterArray</summary>
        private readonly IEnumParameterArray _eunmArrayMS;
        /// <summary>BaseStation設定トリガー相手のSuperiorName</summary>
        private string _superiorNameBTS;
        /// <summary>MobileStation設定トリガー相手のSuperiorName</summary>
        private string _superiorNameMS;
        /// <summary>
        /// Chooses between the plain and the Inner-prefixed array names; OffsetSideMS and
        /// OffsetSideBts read it.
        /// </summary>
        private readonly bool _isOuter;
        /// <summary>
        /// Read from the dictionary entry named CoptMsToBts; when true, an MS edit in
        /// ElementFirstChanged is also applied to the BTS side.
        /// </summary>
        private readonly IBooleanParameter _copyMsToBts;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dictionary">データディクショナリ</param>
        /// <param name="offsetSideListParamName">OffsetSideListParameterArray</param>
        /// <param name="superiorNameBTS">BaseStation設定Dependency</param>
        /// <param name="superiorNameMS">MobileStation設定Dependency</param>
        /// <param name="DepInfoName">DepInfo名</param>
        /// <param name="isOuter">Outer側のパラメータか</param>
        public OffsetSideListParamArrayDepInfo(IDataDictionary dictionary, string offsetSideListParamName,
            string superiorNameBTS, string superiorNameMS, string DepInfoName, bool isOuter)
            : base(dictionary, offsetSideListParamName, new string[] { superiorNameBTS, superiorNameMS }, DepInfoName)
        {
            // Must be set before the SafeGet calls below, because OffsetSideBts and OffsetSideMS
            // read it; if it were set later, they would see the default false and resolve the
            // Inner-prefixed names.
            this._isOuter = isOuter;
            this._listParameterArray = this._data.SafeGet<IListParameterArray>(offsetSideListParamName);
            this._eunmArrayBTS = this._data.SafeGet<IEnumParameterArray>(this.OffsetSideBts);
            this._eunmArrayMS = this._data.SafeGet<IEnumParameterArray>(this.OffsetSideMS);
            // Only the MS name is compared in Adjust; both names also go to the base constructor
            // as the superior list.
            this._superiorNameBTS = superiorNameBTS;
            this._superiorNameMS = superiorNameMS;
            this._copyMsToBts = this._data.SafeGet<IBooleanParameter>("CoptMsToBts");
        }

        private string OffsetSideMS
        {
            get
            {
                // For example, isOuter false gives "InnerOffsetSideMS" and isOuter true gives
                // "OffsetSideMS".
                string paramName = this._isOuter == true ? "" : "Inner";
                return paramName + "OffsetSideMS";
            }
        }

        private string OffsetSideBts
        {
            get
            {
                string paramName = this._isOuter == true ? "" : "Inner";
                return paramName + "OffsetSideBTS";
            }
        }

        #region DepInfo members
        /// <summary>
        /// 配下のすべてのパラメータの変更が確定した後に呼び出される
        /// 反映対象のパラメータの「注視」を行える
        /// </summary>
        public override void ElementFirstChanged(int index)
        {
            // Element 1 is the MS side; any other index, 0 included, takes the BTS branch. If the
            // element's value length still differs from the array size after GetOffsetList,
            // SetOffsetList is called with the element first and the array second.
            if (index == 1) {
                SemUtilities.GetOffsetList<OffsetSide>(this._eunmArrayMS, this._listParameterArray[index]);
                if (this._listParameterArray[index].Value.Length != this._eunmArrayMS.Size)
                    SemUtilities.SetOffsetList<OffsetSide>(this._listParameterArray[index], this._eunmArrayMS, false);
                // Only an MS edit is mirrored: CopyOffsetList receives element 0 and element 1,
                // then element 0 goes to the BTS array through GetOffsetList. The BTS branch has
                // no reverse step.
                if (this._copyMsToBts.Value) {
                    SemUtilities.CopyOffsetList<OffsetSide>(this._listParameterArray[0], this._listParameterArray[index]);
                    SemUtilities.GetOffsetList<OffsetSide>(this._eunmArrayBTS, this._listParameterArray[0]);
                }
            } else {
                SemUtilities.GetOffsetList<OffsetSide>(this._eunmArrayBTS, this._listParameterArray[index]);
                if (this._listParameterArray[index].Value.Length != this._eunmArrayBTS.Size)
                    SemUtilities.SetOffsetList<OffsetSide>(this._listParameterArray[index], this._eunmArrayBTS, false);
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
            // A null instigator, as on load, refreshes both elements, MS first. Otherwise only the
            // MS superior name selects element 1, and any other name selects element 0.
            if (this._dependencyResolver.Instigator == null) {
                SemUtilities.SetOffsetList<OffsetSide>(this._listParameterArray[1], this._eunmArrayMS, false);
                SemUtilities.SetOffsetList<OffsetSide>(this._listParameterArray[0], this._eunmArrayBTS, false);
            } else {
                if (this._dependencyResolver.Instigator.Name == this._superiorNameMS) {
                    SemUtilities.SetOffsetList<OffsetSide>(this._listParameterArray[1], this._eunmArrayMS, false);
                } else {
                    SemUtilities.SetOffsetList<OffsetSide>(this._listParameterArray[0], this._eunmArrayBTS, false);
                }
            }
        }
        #endregion
    }
}
