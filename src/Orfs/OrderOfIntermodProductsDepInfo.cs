namespace BriroDor.Measurements.Orfs
{
    using global::Common.DR;
    using Keysight.SA.Data;
    using InstInterfaces = BriroDor.InstInterfaces;

    /// <summary>
    /// A class to track the dependencies for the OrderOfIntermodProducts
    /// </summary>
    public class OrderOfIntermodProductsDepInfo : DataObjDepInfo
    {
        private InstInterfaces.IDataDictionary _dic;
        /// <summary>
        /// Initializes a new instance of the OrderOfIntermodProductsDepInfo class
        /// </summary>
        /// <param name="dict">The data dictionary interface for the measurement</param>
        public OrderOfIntermodProductsDepInfo(InstInterfaces.IDataDictionary dict) : base(dict.SafeGet<IIntParameter>("OrderOfIntermodProducts"))
        {
            _dic = dict;
        }

        #region Overrides of TriggeredDepInfo

        /// <summary>
        /// Handles the FirstChange method
        /// </summary>
        public override void FirstChange()
        {
            var param = _dic.SafeGet<IIntParameter>("OrderOfIntermodProducts");
            if (param != null)
            {
                // Negative odd values give a remainder of -1 in C#, so they are not changed.
                if ((param.Value % 2) == 0)
                {
                    param.Value -= 1; 
                }
            }
        }

        #endregion

    }
}
