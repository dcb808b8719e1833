using System;

using Common.DR;

namespace BriroDor.GPSA.Deps {
    /// <summary>
    /// This dependency is used to allow VBW mode to be set as a superior of VBW.
    /// </summary>
    public class VbwModeDepInfo : DataObjDepInfo {

        #region Construction
        /// <summary>
        /// Adjust is empty, so this rule only places VbwMode in the resolve order ahead of VBW.
        /// </summary>
        public VbwModeDepInfo(BriroDor.InstInterfaces.IDataDictionary info)
            : base(info["VbwMode"], info, _sups, (string)null) {
        }
        #endregion

        #region Override base properties

        public override void Adjust() {
        }

        static Type[] _sups = new Type[] {
        };
        #endregion
    }
}
