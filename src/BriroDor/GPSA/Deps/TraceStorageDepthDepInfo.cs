/*
 * Registers TraceStorageDepth through the base class, naming SpectrogramViewDepInfo as a superior
 * by string and merging it with any names the caller passes.
 */
using Keysight.SA.Data;

using Common.DR;

namespace BriroDor.GPSA.Deps {
    /// <summary>
    /// Sets the TraceStorageDepth default value
    /// </summary>
    public class TraceStorageDepthDepInfo : BaseTraceStorageDepthDepInfo {
        #region Construction
        public TraceStorageDepthDepInfo(BriroDor.InstInterfaces.IDataDictionary data, params string[] superiors)
            : base(data, DependencyInfo.GenerateMergedSuperiors(_superiors, superiors)) {
        }
        #endregion

        #region Private fields
        private static string[] _superiors = new string[] {
            "SpectrogramViewDepInfo"
        };
        #endregion
    }
}
