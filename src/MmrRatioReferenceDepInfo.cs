#region Using Directives

using BriroDor.Types;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

#endregion

namespace BriroDor.Measurements
{
    /// <summary>
    /// This class establishes dependency between the MetricMonitor ratio reference and the result.
    /// </summary>
    /// <remarks>
    /// Whenever the ratio reference is changed directly, this class will be notified.
    /// It will set the ratio reference mode state to off.
    ///
    /// When the display mode or the ratio reference mode changes,
    /// the dependency will decide if the ratio reference should be reset to the result.
    /// This will occur only in linear mode.
    /// </remarks>
    public class MmrRatioReferenceDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// This class will be dependent on Display Mode and the Ratio Reference Mode.
        /// </summary>
        private static string[] _sups = new string[] { "DisplayMode", "RatioReferenceMode" };


        #region Private members

        /// <summary>
        /// Maintains a pointer to IEnumParameter, which stores display mode value
        /// </summary>
        private IEnumParameter<DisplayMode> _displayMode;
        /// <summary>
        /// Maintains a pointer to amplitude parameter, which stores ratio reference value
        /// </summary>
        private IAmplitudeParameter _ratioReference;
        /// <summary>
        /// Maintains a pointer to boolean parameter, which stores the mode of ratio reference
        /// </summary>
        private IBooleanParameter _ratioReferenceMode;
        /// <summary>
        /// Maintains a pointer to double parameter, which stores the result value
        /// </summary>
        private IDoubleParameter _result;

        #endregion


        /// <summary>
        /// Constructor for this class
        /// </summary>
        /// <param name="dic"> The data dictionary to use.</param>
        /// <param name="ratioRefKey">The key to the ratio reference value.</param>
        /// <param name="resultKey">The key to thte result value.</param>
        /// <remarks>
        /// This class must be created in all measurements that have ratio references that depend on the result,
        /// such as SEM, ACPR and MTPR.
        /// </remarks>
        public MmrRatioReferenceDepInfo(IDataDictionary dic, string ratioRefKey, string resultKey)
            : base(dic.SafeGet<IParameter>(ratioRefKey), dic, _sups)
        {
            // The ratio reference is fetched both as a plain parameter for the base and here as an
            // amplitude, so one key serves both uses.
            _displayMode = dic.SafeGet<IEnumParameter<DisplayMode>>("DisplayMode");
            _ratioReference = dic.SafeGet<IAmplitudeParameter>(ratioRefKey);
            _ratioReferenceMode = dic.SafeGet<IBooleanParameter>("RatioReferenceMode");
            _result = dic.SafeGet<IDoubleParameter>(resultKey);
        }

        /// <summary>
        /// Turns off the ratio reference mode when the ratio reference is changed directly.
        /// </summary>
        public override void FirstChange()
        {
            // Any direct edit of the reference turns off the mode that copies the result into it.
            _ratioReferenceMode.Value = false;
        }

        /// <summary>
        /// This adjust method will set the reference to the result
        /// in linear mode if the ratio reference mode state has been enabled.
        /// </summary>
        public override void Adjust()
        {
            // With no instigator there is no display or mode change to react to, so the reference
            // is left alone.
            if (Instigator == null)
            {
                return;
            }
            // The reference is copied from the result only in linear ratiometric display and only
            // while the mode is on.
            if (_displayMode.Value == DisplayMode.LinearRatiometric)
            {
                if (_ratioReferenceMode.Value) //mode is on
                {
                    // This write does not go through FirstChange, so the mode stays on.
                    _ratioReference.Value = _result.Value;
                }
            }
        }
    }
}
