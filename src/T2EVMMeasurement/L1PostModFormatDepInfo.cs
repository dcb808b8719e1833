using Common.DR;
using BriroDor.Vsa.Interfaces;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.T2EVMMeasurement
{
	/// <summary>
    /// L1PostModFormatDepInfo is used to resolve the dependencies and valid states between
    /// Modulation Format of Preamble.
	/// </summary>
    public class L1PostModFormatDepInfo : DataObjDepInfo
	{
		#region Public Methods

        /// <summary>
        /// This class has no Adjust override and no superiors, so it only registers L1Post Mod with
        /// the base class.
        /// </summary>
        public L1PostModFormatDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("L1Post Mod"), data)
		{
		}
        #endregion
	}
}
