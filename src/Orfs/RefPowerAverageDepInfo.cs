namespace BriroDor.Measurements.Orfs
{
    using global::Common.DR;
    using Keysight.SA.Data;
    using InstInterfaces = BriroDor.InstInterfaces;

    /// <summary>
    /// A class to track the dependencies for the RefPowerAverage
    /// </summary>
    public class RefPowerAverageDepInfo : DataObjDepInfo
    {
        private InstInterfaces.IDataDictionary _dic;
        /// <summary>
        /// Initializes a new instance of the RefPowerAverageDepInfo class
        /// </summary>
        /// <param name="dict">The data dictionary interface for the measurement</param>
        public RefPowerAverageDepInfo(InstInterfaces.IDataDictionary dict) : base(dict.SafeGet<IIntParameter>("RefPowerAveraqge"), typeof(RefPowerAverageStateDepInfo))
        {
            _dic = dict;
        }

        #region Overrides of TriggeredDepInfo

        /// <summary>
        /// Handles the FirstChange method
        /// </summary>
        public override void FirstChange()
        {
            var autoParam = _dic.SafeGet<IBooleanParameter>("RefPowerAverageState");
            if (autoParam != null)
            {
                autoParam.Value = false;
            }
            
            
        }

        #endregion

        #region Overrides of DataObjDepInfo

        /// <summary>
        /// Adjusts the reference power average count if averaging is on
        /// </summary>
        public override void Adjust()
        {
            IBooleanParameter autoParam = _dic.SafeGet<IBooleanParameter>("RefPowerAverageState");
            if (autoParam == null)
                return;

            IIntParameter param = _dic.SafeGet<IIntParameter>("RefPowerAveraqge");
            if (param == null)
                return;

            // While averaging is on, the count is always reset to 10.
            if (autoParam.Value)
            {
                param.Value = 10;
            }
        }
        #endregion

    }
}
