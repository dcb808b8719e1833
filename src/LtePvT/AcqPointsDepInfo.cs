/*
 * Exposes the "PVT_ActualAcqPoints" double parameter from the data dictionary as a dependency node
 * that adds nothing to DataObjDepInfo.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.LtePvT
{
	public class AcqPointsDepInfo : DataObjDepInfo
	{
		#region Constructors

        public AcqPointsDepInfo(IDataDictionary data)
			: base(data.SafeGet<IDoubleParameter>("PVT_ActualAcqPoints"), data)
		{
		}
		#endregion
	}

}
