using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.GPSA.Deps {
    /// <summary>
    /// Sets TraceNumberDisplayTrace to default values on entry
    /// </summary>
    public class TraceNumberDisplayTraceDepInfo : ParameterArrayDepInfo {
        #region Construction
        /// <summary>
        /// No superiors are passed, so TraceNumberDisplayTraces only takes its defaults here.
        /// </summary>
        public TraceNumberDisplayTraceDepInfo(BriroDor.InstInterfaces.IDataDictionary dict)
            : base(dict.SafeGet<IIntParameterArray>("TraceNumberDisplayTraces")) {
        }
        #endregion
    }
}
