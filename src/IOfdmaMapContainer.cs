using BriroDor.Measurements;
using BriroDor.Serialize;

namespace BriroDor.Measurements
{
	/// <summary>
	/// Inherits from <c>IApplication</c> and <c>IDataContainer</c>. Provides access to a serialization dictionary for
	/// use with the OFDMA Map Editor.
	/// </summary>
	public interface IOfdmaMapContainer
		: Application.IApplication, InstInterfaces.IDataContainer, IDataSerializerContainer
	{
		/// <summary>
		/// Serializer dictionary for OFDMA map
		/// </summary>
		DataSerializerDictionary OfdmaMapSerializerTable { get; }
	}
}
