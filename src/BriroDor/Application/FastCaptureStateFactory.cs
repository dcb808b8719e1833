/*
 * Creates the fast capture parameters with defaults, limits and enable states taken from the
 * license and the platform database. It can also bind four of them to SCPI commands under
 * [:SENSe]:FCAPture. Availability shows whether capture is licensed and active on the current
 * input path. Most settable parameters are enabled when capture is licensed and hardware exists;
 * while disabled, some report the CAPTURE_LIMITED message. Their keys are the names that
 * FastCaptureCommon looks up when fetching data.
 */
using System;
using System.ComponentModel;
using BriroDor.Types;
using BriroDor.Application.ResourceCatalog;
using BriroDor.Application.ResourceCatalog.files;
using BriroDor.Application.ResourceCatalog.files.Common;
using System.Collections;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Measurements;
using BriroDor.Utils;

namespace BriroDor.Application
{
	[DesignerCategory("")]
	public class FastCaptureStateFactory : StateFactoryBase
	{
		#region DataObjects

		private IBooleanParameter m_fastCaptureAvailable;
		private IBooleanParameter m_fastCaptureActivated;
		private IStringParameter m_fastCaptureName;
		private IInt64Parameter m_fastCaptureLength;
		private IEnumParameter m_fastCaptureDataFormat;
		private IInt64Parameter m_fastCaptureBlockSize;
		private IInt64Parameter m_fastCapturePointer;
		private IEnumParameter m_fastCaptureOperation;

		#endregion

		#region constructor/destructor

		public FastCaptureStateFactory(IDataDictionary data, bool createScpi)
			: base("FastCaptureStateFactory")
		{
			var pdb = data.SafeGet<Hashtable>("PlatformDatabase");
			bool fastCaptureAvailableOnOpt = IoUtils.FastCaptureIsLicensed;
			// Both hardware flags require the license first, so without it capture shows as
			// unavailable and every parameter that uses this enable state starts disabled.
			bool fastCaptureAvailableOnHw = fastCaptureAvailableOnOpt && FastCaptureCommon.IsFastCaptureHWAvailable(data);
			bool fastCaptureActiveOnHw = fastCaptureAvailableOnOpt && FastCaptureCommon.IsFastCaptureHWActive(data);
			string enableErrorMsg = ApplicationResourceHelper.GetMessage(CommonResources.CAPTURE_LIMITED);

			// Fast Capture available
			m_fastCaptureAvailable = new BooleanParameter();
			m_fastCaptureAvailable.Key = "FastCaptureAvailable";
			// Follows the current input path rather than only the installed hardware, and is not
			// saved or recalled.
			m_fastCaptureAvailable.DefaultValue = m_fastCaptureAvailable.Value = fastCaptureActiveOnHw;
			m_fastCaptureAvailable.SaveRecallType = Data.ESaveRecallSetting.NotPersisted;

			// Fast Capture active
			m_fastCaptureActivated = new BooleanParameter();
			m_fastCaptureActivated.Key = "FastCaptureActivated";
			m_fastCaptureActivated.Value = m_fastCaptureActivated.DefaultValue = false;
			// Starts off, and is enabled only when capture is licensed and either RF or baseband
			// IQ hardware is present.
			m_fastCaptureActivated.Enabled = m_fastCaptureActivated.DefaultEnableState = fastCaptureAvailableOnHw;

			// Save file name
			m_fastCaptureName = new StringParameter();
			m_fastCaptureName.Key = "FastCaptureName";
			m_fastCaptureName.DefaultValue = "";

			// Length
			m_fastCaptureLength = new Int64Parameter();
			m_fastCaptureLength.Key = "FastCaptureLength";
			// Measured in I/Q pairs, since GetFastCaptureData sizes two floats per pair; the
			// default is 1,048,576, the minimum 2 and the maximum comes from the platform
			// database.
			m_fastCaptureLength.Value = m_fastCaptureLength.DefaultValue = 1048576;
			m_fastCaptureLength.MinValue = 2;
			m_fastCaptureLength.MaxValue = (Int64)pdb["FastCaptureLengthMaxDouble"];
			m_fastCaptureLength.FormatString = "{0:A3}";
			m_fastCaptureLength.DisplayName = "Capture Length";
			m_fastCaptureLength.Enabled = m_fastCaptureLength.DefaultEnableState = fastCaptureAvailableOnHw;
			m_fastCaptureLength.DisabledErrorMessage = enableErrorMsg;
			m_fastCaptureLength.StepProvider = new ConstantStepProvider(2);
			// Values step by 2, and entries go through the even round-down quantizer.
			m_fastCaptureLength.EntryQuantizer = new EvenQuantizerRoundDown(true);

			// Data width
			m_fastCaptureDataFormat = new EnumParameter<FastCaptureDataFormatType>();
			m_fastCaptureDataFormat.Key = "FastCaptureDataFormat";
			m_fastCaptureDataFormat.Value = m_fastCaptureDataFormat.DefaultValue = FastCaptureDataFormatType.kDataFormatAuto;
			m_fastCaptureDataFormat.Enabled = m_fastCaptureDataFormat.DefaultEnableState = fastCaptureAvailableOnHw;
			m_fastCaptureDataFormat.DisabledErrorMessage = enableErrorMsg;

			// Block size
			m_fastCaptureBlockSize = new Int64Parameter();
			m_fastCaptureBlockSize.Key = "FastCaptureBlockSize";
			m_fastCaptureBlockSize.Value = m_fastCaptureBlockSize.DefaultValue = 1024;
			// A block size of 0 is allowed; GetFastCaptureData then treats the read as empty and
			// reports not enough data.
			m_fastCaptureBlockSize.MinValue = 0;
			// Capped at the same platform maximum that PrepareResources doubles to size the shared
			// buffer, so a full block always fits.
			m_fastCaptureBlockSize.MaxValue = (Int64)pdb["FastCaptureBlockSizeMax"];
			m_fastCaptureBlockSize.FormatString = "{0:A3}";
			m_fastCaptureBlockSize.DisplayName = "Block Size";
			m_fastCaptureBlockSize.Enabled = m_fastCaptureBlockSize.DefaultEnableState = fastCaptureAvailableOnHw;
			m_fastCaptureBlockSize.DisabledErrorMessage = enableErrorMsg;
			m_fastCaptureBlockSize.StepProvider = new ConstantStepProvider(2);
			m_fastCaptureBlockSize.EntryQuantizer = new EvenQuantizerRoundDown(true);

			// Pointer/Reset
			m_fastCapturePointer = new Int64Parameter();
			m_fastCapturePointer.Key = "FastCapturePointer";
			// Read position into the capture; GetFastCaptureData advances it by the block size
			// after each successful read, and setting it back to 0 starts again from the
			// beginning.
			m_fastCapturePointer.Value = m_fastCapturePointer.DefaultValue = 0;
			m_fastCapturePointer.MinValue = 0;
			m_fastCapturePointer.MaxValue = 1048576;
			m_fastCapturePointer.FormatString = "{0:A3}";
			m_fastCapturePointer.DisplayName = "Block Size";
			m_fastCapturePointer.Enabled = m_fastCapturePointer.DefaultEnableState = fastCaptureAvailableOnHw;
			m_fastCapturePointer.DisabledErrorMessage = enableErrorMsg;
			m_fastCapturePointer.StepProvider = new ConstantStepProvider(2);
			m_fastCapturePointer.EntryQuantizer = new EvenQuantizerRoundDown(true);

			// Enable/Disable
			m_fastCaptureOperation = new EnumParameter<FastCaptureOperation>();
			m_fastCaptureOperation.Key = "FastCaptureOperation";
			// Default is kDataStore; GetFastCaptureData copies it into the request table's
			// operation entry on each read, and it gets no SCPI command here.
			m_fastCaptureOperation.Value = m_fastCaptureOperation.DefaultValue = FastCaptureOperation.kDataStore;
			m_fastCaptureOperation.Enabled = m_fastCaptureOperation.DefaultEnableState = fastCaptureAvailableOnHw;

			if (createScpi)
			{
				// SCPI binding is optional, so the parameters can exist without commands.
				SetupScpiCommand();
			}
		}

		#endregion

		#region Scpi
		protected virtual void SetupScpiCommand()
		{
			// Length maps to :LENGth, data format to :WLENgth, block size to :BLOCk and pointer to
			// :POINter; the bracketed :SENSe node is optional in SCPI syntax.
			string scpiString = "[:SENSe]:FCAPture";

			SetScpiCommand(m_fastCaptureLength, scpiString + ":LENGth");
			SetScpiCommand(m_fastCaptureDataFormat, scpiString + ":WLENgth");
			SetScpiCommand(m_fastCaptureBlockSize, scpiString + ":BLOCk");
			SetScpiCommand(m_fastCapturePointer, scpiString + ":POINter");
		}
		#endregion
	}
}
