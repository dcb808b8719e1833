using Keysight.SA.Data;
using Keysight.SA.AppCommon;

namespace BriroDor.SmiTools
{
	/// <summary>
	/// Base class for data groups.
	/// </summary>
	public class DataGroup
	{
		/// <summary>
		/// Name of the data group.
		/// </summary>
		protected string m_name;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="name">Data group name.</param>
		public DataGroup(string name)
		{
			m_name = name;
		}

		/// <summary>
		/// Virtual function for connecting parameters to SCPI.
		/// </summary>
		/// <param name="scpi">SCPI extender object.</param>
		/// <remarks>
		/// Subclasses should override this method.
		/// </remarks>
		public virtual void ConnectScpi(ScpiExtender scpi)
		{
		}

		/// <summary>
		/// Add SCPI handling for the given DataObject.
		/// </summary>
		/// <param name="scpi">SCPI extender object.</param>
		/// <param name="obj">DataObject to add to SCPI handler.</param>
		/// <param name="scpiNode">SCPI Command node to associate with object.</param>
		protected static void AddCommandAndQuery(ScpiExtender scpi, IParameter obj, string scpiNode)
		{
			// The same node is used for both setting and querying the parameter.
			scpi.SetScpiCommand(obj, scpiNode);
			scpi.SetScpiQuery(obj, scpiNode);
		}
		/// <summary>
		/// Add SCPI handling for the given DataObject.
		/// </summary>
		/// <param name="scpi">SCPI extender object.</param>
		/// <param name="obj">DataObject to add to SCPI handler.</param>
		/// <param name="scpiNode">SCPI Command node to associate with object.</param>
		protected static void AddCommandAndQuery(ScpiExtender scpi, ParameterArray obj, string scpiNode)
		{
			// Array parameters use the array variants; the false argument is passed as given by
			// the extender.
			scpi.SetArrayScpiCommand(obj, scpiNode, false);
			scpi.SetArrayScpiQuery(obj, scpiNode, false);
		}

		/// <summary>
		/// Virtual function for connecting parameters to the VSA Original State (recall).
		/// </summary>
		/// <remarks>
		/// Subclasses should override this method.
		/// </remarks>
		public virtual void ConnectRecall()
		{
		}

		/// <summary>
		/// The Name of this data group.
		/// </summary>
		public string Name 
		{
			get
			{
				return m_name;
			}
		}
	}
}
