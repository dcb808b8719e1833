using Common.DR;
using BriroDor.Vsa.Interfaces;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.T2EVMMeasurement
{
    /// <summary>
    /// L1PostScrambledDepInfo is used to resolve the dependencies and valid states between
    /// L1Post Scrambled.
    /// </summary>
    public class L1PostScrambledDepInfo : DataObjDepInfo
	{
		#region Public Methods

        /// <summary>
        /// This class has no Adjust override and no superiors, so it only registers L1Post
        /// Scrambled with the base class.
        /// </summary>
        public L1PostScrambledDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("L1Post Scrambled"), data)
		{
		}
		#endregion
	}
}
