using Common.DR;
using BriroDor.Vsa.Interfaces;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.T2EVMMeasurement
{
    /// <summary>
    /// DataSymbolsDepInfo is used to resolve the dependencies and valid states between
    /// Data Symbols.
    /// </summary>
    public class DataSymbolsDepInfo : DataObjDepInfo                     
	{
		#region Public Methods

        /// <summary>
        /// This class has no Adjust override and no superiors, so it only registers Data Symbols
        /// with the base class.
        /// </summary>
        public DataSymbolsDepInfo(IDataDictionary data)
            : base(data.SafeGet<IIntParameter>("Data Symbols"), data)
		{
		}
        #endregion
	}
}
