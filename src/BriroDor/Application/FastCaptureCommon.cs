/*
 * Holds the shared fast capture state: a static request table and a static float buffer that
 * GetFastCaptureData fills and returns. Constructing an instance rebuilds the request table with
 * default entries. PrepareResources sizes the buffer for the largest block, at two floats per I/Q
 * pair. GetFastCaptureData holds the data object lock while it copies pointer, block size, length,
 * format and operation from the data dictionary into the table, asks the MAC measurement to fill
 * the buffer and then moves the pointer forward. Static helpers answer hardware availability
 * questions, abort an active capture, pick a data format and add the resources a capture needs.
 */
using Keysight.SA.Data;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using FactorySCPI = Keysight.SA.Data.IScpiFactoryObject;

using Keysight.Ccl.Api.UI.Scpi;
using BriroDor.MAC;
using BriroDor.InstInterfaces;
using BriroDor.Application.ResourceCatalog.files;
using BriroDor.Application.ResourceCatalog.files.Common;
using BriroDor.Application.ResourceCatalog;
using BriroDor.Measurements;
using BriroDor.Utils;
using BriroDor.Instrument.Shared.Utils;
using Agilent.SAPhysics.ResourceLock;
using Agilent.Common.MemoryManager;
using BriroDor.Types;

namespace BriroDor.Application
{
	public class FastCaptureCommon
	{
		#region member variables
		private IDataDictionary m_data;
		private Hashtable m_pdb;

		/// <summary>
		/// Static and shared by all instances, and created only in Initialize, so an instance must
		/// be constructed before GetFastCaptureData runs; each new instance replaces the table.
		/// </summary>
		private static Hashtable m_CaptureRequestTable;
		/// <summary>
		/// A single buffer for the whole process; GetFastCaptureData returns this same object, so
		/// its contents change on the next read.
		/// </summary>
		private static ArraySegmentEx<float> m_FastCaptureBuffer = new ArraySegmentEx<float>();
		public static ArraySegmentEx<float> FastCaptureBuffer { get { return m_FastCaptureBuffer; } }

		private ArrayManager<float> _arrayManagerF;
		#endregion

		#region Trace Switch

		private static DiagTraceSwitch m_TraceSwitch = new DiagTraceSwitch("FastCaptureTrace", "Debug information for FastCapture");
		public static DiagTraceSwitch TraceSwitch { get { return m_TraceSwitch; } }
		/// <summary>
		/// Writes only when the switch's TraceInfo is set; the thread name is appended straight
		/// after the message text.
		/// </summary>
		public static void TraceWritelineIf(string message, Thread thread)
		{
			Trace.WriteLineIf(m_TraceSwitch.TraceInfo, message + "Thread: " + thread.Name);
		}


		#endregion
		#region constructor

		public FastCaptureCommon(IDataDictionary data, ArrayManager<float> arrayManager)
		{
			m_data = data;

			m_pdb = data.SafeGet<Hashtable>("PlatformDatabase");

			_arrayManagerF = arrayManager;

			// Runs for every instance and resets the shared static request table.
			Initialize();
		}

		#endregion

		#region INST APP API

		/// <summary>
		/// Initialize
		/// </summary>
		private void Initialize()
		{
			/// Lets set Distinguished request constants as part of a hash table
			/// Format strings are from values in FastCaptureDataFormat enum!!!!!
			m_CaptureRequestTable = new Hashtable();
			m_CaptureRequestTable.Add(FastCaptureRequests.kFastCaptureDataStart, (Int64)0);
			m_CaptureRequestTable.Add(FastCaptureRequests.kFastCaptureDataSize, (Int64)0);
			m_CaptureRequestTable.Add(FastCaptureRequests.kFastCaptureLength, (Int32)0);
			m_CaptureRequestTable.Add(FastCaptureRequests.kFastCaptureDataFormat, FastCaptureDataFormatType.kDataFormatAuto);
			m_CaptureRequestTable.Add(FastCaptureRequests.kFastCaptureOperation, FastCaptureOperation.kDataStore);
		}

		public void PrepareResources()
		{
			// Example: a block size maximum of 1,048,576 pairs gives 2,097,152 floats;
			// Convert.ToInt32 throws OverflowException if the doubled value exceeds
			// Int32.MaxValue.
			Int64 memorySizeMax = (Int64)m_pdb["FastCaptureBlockSizeMax"] * 2;

			int memorySizeMaxInt = Convert.ToInt32(memorySizeMax);

			_arrayManagerF.AllocSegment(m_FastCaptureBuffer, memorySizeMaxInt);
			// The buffer is allocated and then emptied; later reads stay within this size, because
			// the block size parameter is capped at the same FastCaptureBlockSizeMax.
			m_FastCaptureBuffer.Resize(0);
		}

		public void Dispose()
		{
			// Empties the shared buffer; nothing else is released here.
			m_FastCaptureBuffer.Resize(0);
		}

		// Static function to determine if fast capture hardware is available
		public static bool IsFastCaptureHWAvailable(IDataDictionary data)
		{
			Hashtable pdb = data.SafeGet<Hashtable>("PlatformDatabase");
			bool captureAvailRF = pdb.SafeGet<bool>("FastCaptureRFAvailable");
			bool captureAvailBBIQ = pdb.SafeGet<bool>("FastCaptureBbiqAvailable");

			// True if either RF or baseband IQ capture hardware is present, whichever input is
			// selected.
			return captureAvailRF || captureAvailBBIQ;
		}

		public static bool IsFastCaptureAvailableForUpgrade(IDataDictionary data)
		{
			Hashtable pdb = data.SafeGet<Hashtable>("PlatformDatabase");
			bool captureAvailRF = pdb.SafeGet<bool>("FastCaptureRFCanBeAdded");
			bool captureAvailBBIQ = pdb.SafeGet<bool>("FastCaptureBbiqCanBeAdded");

			// Same either-path rule, but for hardware that can be added rather than hardware
			// already present.
			return captureAvailRF || captureAvailBBIQ;
		}

		// Static function to determine if fast capture hardware is activated/configured
		public static bool IsFastCaptureHWActive(IDataDictionary data)
		{
			bool captureAvailable;
			Hashtable pdb = data.SafeGet<Hashtable>("PlatformDatabase");

			// The selected input decides which flag is checked: the IQ input uses the baseband
			// flag, and any other input uses the active IF path if there is one, otherwise the
			// platform RF flag.
			SignalInput inputPort = (SignalInput)IoUtils.InputPort.Value;

			if (inputPort == SignalInput.kIPortIQ)
			{
				// baseband
				captureAvailable = pdb.SafeGet<bool>("FastCaptureBbiqAvailable");
			}
			else
			{
				// full capability should be determined by current measurements path
				ActiveIFDatabase activeIFDB = data["ActiveIFDB"] as ActiveIFDatabase;
				if (activeIFDB != null)
				{
					Hashtable currentPath = activeIFDB.CurrentPath;
					captureAvailable = currentPath.SafeGet<bool>("CapturePlaybackSupported", false, true);
				}
				else
				{
					captureAvailable = pdb.SafeGet<bool>("FastCaptureRFAvailable");
				}
			}

			return captureAvailable;
		}



		private static bool? _isSegmentedCaptureEnabledByRegistry;

		public static bool IsSegmentedCaptureSupported(IDataDictionary data)
		{
			// The registry is read only on the first call and cached in the static nullable, so
			// later registry edits are not seen; the boolean returned by TryGetKeyValue is ignored
			// and the out value is used as it is.
			if (!_isSegmentedCaptureEnabledByRegistry.HasValue)
			{
				Xsa.InstConfiguration.RegHelper.TryGetKeyValue(Xsa.InstConfiguration.RegistryKeys.Builds, "ForceEnableSegmentedCapture", out bool forceEnableSegmentedCapture);
				_isSegmentedCaptureEnabledByRegistry = forceEnableSegmentedCapture;
			}

			Hashtable pdb = data.SafeGet<Hashtable>("PlatformDatabase");

			// Either platform support or the registry override turns segmented capture on.
			return pdb.SafeGet<bool>("SegmentedCaptureSupported") || _isSegmentedCaptureEnabledByRegistry.Value; 
		}

		// Static function to abort fast capture (if possible)
		public static void AbortFastCapture(IDataDictionary data)
		{
			IBooleanParameter fastCaptureActivated = data["FastCaptureActivated"] as IBooleanParameter;
			// Does nothing when the parameter is missing or already false, so the advisory is
			// posted only when a running capture is stopped.
			if (fastCaptureActivated != null && fastCaptureActivated.Value == true)
			{
				fastCaptureActivated.Value = false;

				IMessageService service = InstrumentServiceProvider.GetService<IMessageService>();
				service.PostAdvisoryMsg("Aborted Fast Capture");
			}
		}


		#endregion

		#region Physics required resource definitions for fast capture
		/// <summary>
		/// Adds the four resources a capture needs to the caller's list, skipping any already
		/// there, and returns that same list, so the argument itself is changed.
		/// </summary>
		public static List<ResourcesToAcquireEnum> GetRequiredPhysicsResourceList(List<ResourcesToAcquireEnum> requiredPhysicsResourceList)
		{
			if (!requiredPhysicsResourceList.Contains(ResourcesToAcquireEnum.kFastCaptureDataResource))
			{
				requiredPhysicsResourceList.Add(ResourcesToAcquireEnum.kFastCaptureDataResource);
			}

			if (!requiredPhysicsResourceList.Contains(ResourcesToAcquireEnum.kHardwareResource))
			{
				requiredPhysicsResourceList.Add(ResourcesToAcquireEnum.kHardwareResource);
			}
			if (!requiredPhysicsResourceList.Contains(ResourcesToAcquireEnum.kHardwareFlags))
			{
				requiredPhysicsResourceList.Add(ResourcesToAcquireEnum.kHardwareFlags);
			}
			if (!requiredPhysicsResourceList.Contains(ResourcesToAcquireEnum.kActiveChannelResource))
			{
				requiredPhysicsResourceList.Add(ResourcesToAcquireEnum.kActiveChannelResource);
			}

			return requiredPhysicsResourceList;
		}

		// Get fast capture data
		public static ArraySegmentEx<float> GetFastCaptureData(IDataDictionary data, MacIQMeasBase macMeas)
		{
			// The whole read, including the updates to the shared static table and buffer, happens
			// under the data object lock.
			lock (DataObject.SyncRoot)
			{
				TraceWritelineIf("START FastCaptureCommon.GetFastCaptureData", Thread.CurrentThread);

				IInt64Parameter capturePointerInt = data.SafeGet<IInt64Parameter>("FastCapturePointer");
				IInt64Parameter captureBlockSizeLong = data.SafeGet<IInt64Parameter>("FastCaptureBlockSize");
				IInt64Parameter captureLengthLong = data.SafeGet<IInt64Parameter>("FastCaptureLength");
				IEnumParameter captureDataFormatEnum = data.SafeGet<IEnumParameter>("FastCaptureDataFormat");
				IEnumParameter captureOperationEnum = data.SafeGet<IEnumParameter>("FastCaptureOperation");

				bool showErrorMsg = false;

				// if the pointer + block size is > length they are trying to use more data than is saved
				// adjust the block size to only capture saved data and flag for error message
				long captureBlockSize = captureBlockSizeLong.Value;
				// Example: pointer 1000, block 1024 and length 1500 give 2024 > 1500, so only 500
				// pairs are read and the error is flagged.
				if (capturePointerInt.Value + captureBlockSize > captureLengthLong.Value)
				{
					showErrorMsg = true;
					captureBlockSize = captureLengthLong.Value - capturePointerInt.Value;
				}

				// A size of zero or less (pointer at or past the length, or a block size of 0)
				// skips the MAC call and returns a single NaN.
				if (captureBlockSize > 0)
				{
					// Set values in variables
					m_CaptureRequestTable[FastCaptureRequests.kFastCaptureDataStart] = capturePointerInt.Value;
					m_CaptureRequestTable[FastCaptureRequests.kFastCaptureDataSize] = captureBlockSize;
					m_CaptureRequestTable[FastCaptureRequests.kFastCaptureLength] = captureLengthLong.Value;
					m_CaptureRequestTable[FastCaptureRequests.kFastCaptureDataFormat] = captureDataFormatEnum.Value;
					m_CaptureRequestTable[FastCaptureRequests.kFastCaptureOperation] = captureOperationEnum.Value;

					// Size the memory to use (each I/Q pair takes two floats)
					int fastCaptureSize = Convert.ToInt32(captureBlockSize * 2);
					m_FastCaptureBuffer.Resize(fastCaptureSize);

					// Get data
					bool macSuccess = macMeas.GetFastCaptureData(m_CaptureRequestTable, m_FastCaptureBuffer);
					// On success the pointer advances by the configured block size, not the
					// clamped one: in the example above it moves from 1000 to 2024, past the
					// length of 1500, so the next call reports not enough data.
					if (macSuccess)
					{

						// Error dialog
						if (showErrorMsg == true)
						{
							ShowNotEnoughDataError();
						}
						// Up the capture pointer for next read
						capturePointerInt.Value += captureBlockSizeLong.Value;
					}
					else
					{
						// Error trying to get fast capture data
						m_FastCaptureBuffer.Resize(1);
						// A one-element NaN buffer signals a failed read to the caller instead of
						// an exception.
						ListValueUtil.Fill<float>(m_FastCaptureBuffer, float.NaN);
					}

					TraceWritelineIf("END FastCaptureCommon.GetFastCaptureData", Thread.CurrentThread);

					// The static buffer itself is returned, not a copy.
					return m_FastCaptureBuffer;
				}
				else
				{
					ShowNotEnoughDataError();
					m_FastCaptureBuffer.Resize(1);
					ListValueUtil.Fill<float>(m_FastCaptureBuffer, float.NaN);

					TraceWritelineIf("END FastCaptureCommon.GetFastCaptureData NOT ENOUGH DATA", Thread.CurrentThread);
					return m_FastCaptureBuffer;
				}

			} // end lock
		}


		/// <summary>
		/// Turns the requested format into the one to use; explicit Int16, ScaledInt16 and Float32
		/// requests pass through, and any other value falls back to Float32.
		/// </summary>
		public static FastCaptureDataFormatType GetFastCaptureDataFormat(IEnumParameter formatType, IFrequencyParameter ifBw)
		{
			FastCaptureDataFormatType requestCaptureDataFormat = (FastCaptureDataFormatType)formatType.Value;
			FastCaptureDataFormatType captureDataFormat = FastCaptureDataFormatType.kDataFormatFloat32;

			double dataFormatThreshold = 40000000.0;
			switch (requestCaptureDataFormat)
			{
				case FastCaptureDataFormatType.kDataFormatAuto:
					// Auto selects by IF bandwidth: 160 MHz is above 40 MHz and gives Int16, while
					// 25 MHz, or exactly 40 MHz, gives ScaledInt16.
					if (ifBw.Value > dataFormatThreshold)
					{
						captureDataFormat = FastCaptureDataFormatType.kDataFormatInt16;
					}
					else
					{
						captureDataFormat = FastCaptureDataFormatType.kDataFormatScaledInt16;
					}
					break;

				case FastCaptureDataFormatType.kDataFormatInt16:
					captureDataFormat = FastCaptureDataFormatType.kDataFormatInt16;
					break;

				case FastCaptureDataFormatType.kDataFormatScaledInt16:
					captureDataFormat = FastCaptureDataFormatType.kDataFormatScaledInt16;
					break;

				case FastCaptureDataFormatType.kDataFormatFloat32:
					captureDataFormat = FastCaptureDataFormatType.kDataFormatFloat32;
					break;

				default:
					break;
			}
			return captureDataFormat;
		}


		/// <summary>
		/// Shows an error when sweep is aborted due to an error
		/// </summary>
		static private void ShowNotEnoughDataError()
		{
			// Posted as a CommandInappropriate SCPI status with the NotEnoughData text; it is used
			// both for a clamped read and for an empty one.
			IMessageService service = InstrumentServiceProvider.GetService<IMessageService>();
			service.PostErrorMsg((Keysight.Ccl.Api.ScpiStatusNumber)Keysight.Ccl.Api.ScpiStatusNumber.CommandInappropriate,
								(CommonResources.NotEnoughData));
		}

		#endregion
	} // class
} // namespace
