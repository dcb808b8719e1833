/*
 * Makes sure the slow IQ storing directory exists each time its path changes, and restores the
 * earlier path if the directory cannot be created.
 */
using BriroDor.Measurements.CodeDomainWcdma;
namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
	using BriroDor.InstInterfaces;
	using global::Common.DR;
	using System.IO;

	/// <summary>
	/// SlowIQ storing path dependent info
	/// </summary>
	internal class SlowIQStoringPathDepInfo : DataObjDepInfo
	{
		private Keysight.SA.Data.IStringParameter m_SlowIQStoringPath;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="data"></param>
		public SlowIQStoringPathDepInfo(IDataDictionary data)
			: base(data.SafeGet<Keysight.SA.Data.IStringParameter>("SlowIQStoringPath"), data)
		{
			m_SlowIQStoringPath = data.SafeGet<Keysight.SA.Data.IStringParameter>("SlowIQStoringPath");
		}

		public override void FirstChange()
		{
			System.IO.DirectoryInfo info = null;
			try
			{
				// CreateDirectory creates any missing parent directories and does not fail when
				// the directory already exists.
				info = Directory.CreateDirectory(m_SlowIQStoringPath.Value);
			}
			catch
			{
				IMessageService iMs = InstrumentServiceProvider.GetService<IMessageService>();
				iMs.PostErrorMsg(MessageCode.DirNotFoundErr, "Failed to create directory " + m_SlowIQStoringPath.Value);
				// On any exception, an error message is posted and the previous path is restored.
				// base.FirstChange still runs afterwards.
				m_SlowIQStoringPath.Value = m_SlowIQStoringPath.PreviousValue;
			}

			base.FirstChange();
		}
	}
}
