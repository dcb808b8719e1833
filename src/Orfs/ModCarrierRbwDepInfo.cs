namespace BriroDor.Measurements.Orfs
{
    using global::Common.DR;
    using Keysight.SA.Data;
    using InstInterfaces = BriroDor.InstInterfaces;

    /// <summary>
    /// A class to track the dependencies for the ModCarrierRbw
    /// </summary>
    public class ModCarrierRbwDepInfo : DataObjDepInfo
    {
        private InstInterfaces.IDataDictionary _dic;
        /// <summary>
        /// Initializes a new instance of the ModCarrierRbwDepInfo class
        /// </summary>
        /// <param name="dict">The data dictionary interface for the measurement</param>
        public ModCarrierRbwDepInfo(InstInterfaces.IDataDictionary dict) : base(dict.SafeGet<IFrequencyParameter>("ModCarrierRbw"), typeof(ModCarrierRbwAutoDepInfo))
        {
            _dic = dict;
        }

        #region Overrides of TriggeredDepInfo

        /// <summary>
        /// Handles the FirstChange method
        /// </summary>
        public override void FirstChange()
        {
            var autoParam = _dic.SafeGet<IBooleanParameter>("ModCarrierRbwAuto");
            if (autoParam != null)
            {
                autoParam.Value = false;
            }
            
            
        }

        #endregion

        #region Overrides of DataObjDepInfo

        /// <summary>
        /// Adjusts the value of the resolution bandwidth if in automatic mode
        /// </summary>
        public override void Adjust()
        {
            IBooleanParameter autoParam = _dic.SafeGet<IBooleanParameter>("ModCarrierRbwAuto");
            if (autoParam == null)
                return;

            IFrequencyParameter param = _dic.SafeGet<IFrequencyParameter>("ModCarrierRbw");
            if (param == null)
                return;

            // In auto mode the RBW is always forced to 30 kHz, and a manual value is kept only
            // while auto is off.
            if (autoParam.Value)
            {
                param.Value = 30E3;
            }
        }
        #endregion

    }
}
