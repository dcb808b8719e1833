/*
 * Binds the integer parameter "TraceStorageDepth" as a dependency whose superiors come from the
 * caller, and keeps a typed reference to it for derived classes.
 */
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.GPSA.Deps {
    /// <summary>
    /// Sets the TraceStorageDepth default value
    /// </summary>
    public class BaseTraceStorageDepthDepInfo : DataObjDepInfo {
        #region Construction
        public BaseTraceStorageDepthDepInfo(BriroDor.InstInterfaces.IDataDictionary data, string[] superiors)
            : base(data.SafeGet<IIntParameter>("TraceStorageDepth"), data, superiors) {
            // The as cast yields null if the looked-up object is not an IIntParameter.
            _storageDepth = _externalObj as IIntParameter;
        }
        #endregion

        #region Private fields
        protected IIntParameter _storageDepth;
        #endregion
    }
}
