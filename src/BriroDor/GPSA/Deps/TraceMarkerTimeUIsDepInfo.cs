/*
 * Registers the TraceMarkerTimeUIs time array as a dependency, passing only that array to the base
 * constructor; no adjustment logic is added here.
 */
using Keysight.SA.Data;

using Common.DR;

namespace BriroDor.GPSA.Deps {
    /// <summary>
    /// Set the default value of TraceMarkerTimeUIs
    /// </summary>
    public class TraceMarkerTimeUIsDepInfo : ParameterArrayDepInfo {
        #region Construction
        public TraceMarkerTimeUIsDepInfo(BriroDor.InstInterfaces.IDataDictionary data)
            : base(data.SafeGet<ITimeParameterArray>("TraceMarkerTimeUIs")) {
        }
        #endregion
    }
}
