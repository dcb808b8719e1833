using Agilent.Vsa.Assets.Interop;
using Agilent.Vsa.Measurement.Interop;
using Agilent.Vsa.Steps.Interop;
using Agilent.Vsa.Trace.Interop;
using BriroDor.Measurements.CustomOfdm;

namespace BriroDor.Measurements.CustomOfdm
{
	/// <summary>
	/// Interface for getting resource mapping
	/// </summary>
    public interface ICustomOfdmResourceMappingGetter
	{
		/// <summary>
		/// Gets resource mapping
		/// </summary>
		/// <returns>Resource mapping instance</returns>
        IMapping GetResourceMapping();

		/// <summary>
		/// Gets user mapping
		/// </summary>
		/// <returns>User mapping instance</returns>
        IMapping GetUserMapping();
	}
		
	/// <summary>
	/// Mapping interface
	/// </summary>
    public interface IMapping
	{
		/// <summary>
		/// Is the mapping changed
		/// </summary>
        bool IsChanged();

		/// <summary>
		/// Add a resource to the end of the mapping
		/// </summary>
        void Add();

		/// <summary>
		/// Delete one resource in the mapping
		/// </summary>
		/// <param name="index">The index of the resource to be deleted</param>
        void Delete(int index);

		/// <summary>
		/// Clear the mapping
		/// </summary>
		void Clear();

		/// <summary>
		/// Auto generate a resource mapping
		/// </summary>
		void AutoFill();

		/// <summary>
		/// Apply current resource mapping
		/// </summary>
		void Apply();

		/// <summary>
		/// Restore former mapping
		/// </summary>
        void RestoreMapping();
	}
}
