using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.GPSA.Deps {
    /// <summary>
    /// Set the default value of MaxStorageWidth
    /// </summary>
    public class MaxStorageWidthDepInfo : DataObjDepInfo {
        #region Construction
        /// <summary>
        /// No superiors are passed, so MaxStorageWidth only receives its default value.
        /// </summary>
        public MaxStorageWidthDepInfo(BriroDor.InstInterfaces.IDataDictionary dict)
            : base(dict.SafeGet<IIntParameter>("MaxStorageWidth"), dict) {
        }
        #endregion
    }
}
