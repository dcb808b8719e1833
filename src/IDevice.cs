using BriroDor.InstInterfaces;



namespace BriroDor.Measurements
{
	/// <summary>
	/// Defines the interface for an instance of an instrument subsystem.
	/// </summary>
	public interface IDevice
	{
		/// <summary>
		/// Get last saved serial number read from the instrument.
		/// </summary>
		string SerialNumber{get;}

		/// <summary>
		/// Initialize the device.
		/// </summary>
		/// <param name="data">The data dictionary to which this device applies.</param>
		/// <param name="index">The device slot.</param>
		void Initialize(IDataDictionary data, int index);

		/// <summary>
		/// Initialize the subsystem indexed parameters.
		/// </summary>
		/// <param name="data">The data dictionary to which this device applies.</param>
		/// <param name="index">The device slot.</param>
		void InitIndexedParams(IDataDictionary data, int index);

		/// <summary>
		/// Open the resources.
		/// </summary>
		void Connect();

		/// <summary>
		/// Close the resources.
		/// </summary>
		void Disconnect();

		/// <summary>
		/// Update the Identify information cached at start up from the instrument.
		/// </summary>
		void UpdateIdnInfo();
	}
}
