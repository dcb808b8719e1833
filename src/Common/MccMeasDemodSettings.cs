using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.Common
{
    // this class is the base for each measurement's settings used by Measurement Control Center.
    public abstract class MccMeasDemodSettings
    {
        /// <summary>
        /// Protected so derived settings can read the current dictionary; SetCcDictionary may
        /// replace it after construction.
        /// </summary>
        protected IDataDictionary _ccDic;

        public MccMeasDemodSettings(IDataDictionary ccDic)
        {
            // Goes through the setter so construction and later replacement store the dictionary
            // the same way.
            SetCcDictionary(ccDic);
        }

        /// <summary>
        /// Replaces the data dictionary held by these settings, so that callers can
        /// keep it current instead of relying on the reference given at construction.
        /// </summary>
        public void SetCcDictionary(IDataDictionary ccDic)
        {
            _ccDic = ccDic;
        }

        /// <summary>
        /// Each measurement supplies its own search length; the base class gives no default.
        /// </summary>
        public abstract double SearchLength { get; }
    }
}
