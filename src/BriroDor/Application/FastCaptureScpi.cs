/*
 * Registers the FETCh:FCAPture list query in the SCPI tree when fast capture hardware is present
 * or can be added, and routes the query to the handlers subscribed to OnFCAPtureQuery.
 */
using Keysight.SA.Data;
using FactorySCPI = Keysight.SA.Data.IScpiFactoryObject;

using BriroDor.InstInterfaces;
using Keysight.Ccl.Api.UI.Scpi;
using ScpiListQueryDelegate = BriroDor.Application.ScpiListQuery.ListQueryDelegate;

namespace BriroDor.Application
{
	public class FastCaptureScpi
	{

		#region Scpi ListQuery
		public event ScpiListQueryDelegate OnFCAPtureQuery;

		#endregion

		#region member variables
		IDataDictionary m_data;
		#endregion

		#region Constructor
		public FastCaptureScpi(IDataDictionary data)
		{
			m_data = data;
		}
		#endregion

		#region ConnectScpi
		public virtual void ConnectScpi(ScpiTree theTree)
		{
			ScpiNode FETCGroup = ApplicationBase.FindOrCreateScpiNode(theTree.Root, "FETCh", null);
			if (FastCaptureCommon.IsFastCaptureHWAvailable(m_data) || FastCaptureCommon.IsFastCaptureAvailableForUpgrade(m_data))
			{
				// The event's delegate is passed as it stands when ConnectScpi runs, so handlers
				// must subscribe before this call; handlers added later are not reached.
				FETCGroup.AddChild(Keysight.Ccl.Api.UI.Scpi.ScpiListQuery.CreateScpiNode("FCAPture", OnFCAPtureQuery));
			}
		}
		#endregion

	}
}
