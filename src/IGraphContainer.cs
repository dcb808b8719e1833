using System.Collections;


namespace BriroDor.Measurements
{
	/// <summary>Interface for trace container class.</summary>
	public interface IGraphContainer
	{
		/// <summary>A list of graphs which this container manages.</summary>
		ArrayList Graphs{ get;}
	}
}
