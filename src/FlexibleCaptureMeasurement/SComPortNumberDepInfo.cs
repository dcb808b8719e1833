/*
 * Links the serial-port and Bluetooth HCI settings in the data dictionary to the static BtHciCtrl
 * controller on FlexibleCaptureMeasurement. The port number and baud rate nodes copy their values
 * into the controller on every first change or adjust. The port-state node opens or closes the
 * device under test and then writes the controller's open flag back into its parameter. The
 * TX-state node starts transmission only while the device is open, and the channel node stores the
 * new channel and starts transmission again if it was already running. All of these nodes read and
 * write the same static controller flags.
 */
using BriroDor.Measurements.CodeDomainWcdma;
namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
	using BriroDor.InstInterfaces;
	using global::Common.DR;
	using Keysight.SA.Data;

	internal class SComPortNumberDepInfo : DataObjDepInfo
	{
		IIntParameter m_scomPortNumber;
		public SComPortNumberDepInfo(IDataDictionary data)
			: base(data.SafeGet<IIntParameter>("SerialComPortNumber"), data)
		{
			m_scomPortNumber = data.SafeGet<IIntParameter>("SerialComPortNumber");
		}

		public override void FirstChange()
		{
			// Builds the port name from the number; for example, a value of 3 gives "COM3". Adjust
			// repeats this so that changes pushed by the resolver also reach the controller.
			FlexibleCaptureMeasurement.BtHciCtrl.m_scomPortName = "COM" + m_scomPortNumber.Value.ToString();
			base.FirstChange();
		}

		public override void Adjust()
		{
			FlexibleCaptureMeasurement.BtHciCtrl.m_scomPortName = "COM" + m_scomPortNumber.Value.ToString();
			base.Adjust();
		}
	}

	/// <summary>
	/// Copies the baud rate integer into the controller unchanged, on both first change and adjust.
	/// </summary>
	internal class SComPortBaudRateDepInfo : DataObjDepInfo
	{
		IIntParameter m_scomPortBaudRate;
		public SComPortBaudRateDepInfo(IDataDictionary data)
			: base(data.SafeGet<IIntParameter>("SerialComPortBaudRate"), data)
		{
			m_scomPortBaudRate = data.SafeGet<IIntParameter>("SerialComPortBaudRate");
		}

		public override void FirstChange()
		{
			FlexibleCaptureMeasurement.BtHciCtrl.m_scomPortBaudRate = m_scomPortBaudRate.Value;
			base.FirstChange();
		}

		public override void Adjust()
		{
			FlexibleCaptureMeasurement.BtHciCtrl.m_scomPortBaudRate = m_scomPortBaudRate.Value;
			base.Adjust();
		}
	}

	internal class SComPortStateDepInfo : DataObjDepInfo
	{
		/// <summary>
		/// Fetched once for each instance when the object is constructed.
		/// </summary>
		IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();

		IBooleanParameter m_SComPortState;
		public SComPortStateDepInfo(IDataDictionary data)
			: base(data.SafeGet<IBooleanParameter>("SerialComPortState"), data)
		{
			m_SComPortState = data.SafeGet<IBooleanParameter>("SerialComPortState");
		}

		public override void FirstChange()
		{
			try
			{
				// The four branches cover each pairing of the requested state with the
				// controller's open flag. The two pairings that already match only post an
				// advisory.
				if (m_SComPortState.Value && !FlexibleCaptureMeasurement.BtHciCtrl.m_bOpenDUT)
				{
					FlexibleCaptureMeasurement.BtHciCtrl.openDUT();
				}
				else if (!m_SComPortState.Value && FlexibleCaptureMeasurement.BtHciCtrl.m_bOpenDUT)
				{
					FlexibleCaptureMeasurement.BtHciCtrl.closeDUT();
				}
				else if (m_SComPortState.Value && FlexibleCaptureMeasurement.BtHciCtrl.m_bOpenDUT)
				{
					messageService.PostAdvisoryMsg("COM port is already opened");
				}
				else if (!m_SComPortState.Value && !FlexibleCaptureMeasurement.BtHciCtrl.m_bOpenDUT)
				{
					messageService.PostAdvisoryMsg("COM port is already closed");
				}

				// If open or close did not leave the controller's flag at the requested value, the
				// parameter is set back to the flag.
				if (m_SComPortState.Value != FlexibleCaptureMeasurement.BtHciCtrl.m_bOpenDUT)
				{
					m_SComPortState.Value = FlexibleCaptureMeasurement.BtHciCtrl.m_bOpenDUT;
				}
			}
			catch (System.Exception)
			{
			}

			// Reached even when the controller throws, because the empty catch discards the
			// exception.
			base.FirstChange();
		}
	}

	internal class HciBtDutTxStateDepInfo : DataObjDepInfo
	{
		IBooleanParameter m_HciBtDutTxState;
		IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
		bool isDutOpen;


		public HciBtDutTxStateDepInfo(IDataDictionary data)
			: base(data.SafeGet<IBooleanParameter>("HciBtDutTxState"), data)
		{
			m_HciBtDutTxState = data.SafeGet<IBooleanParameter>("HciBtDutTxState");
		}

		public override void FirstChange()
		{
			try
			{
				// startDutTx is called whenever the device is open, whatever new value the
				// parameter has.
				isDutOpen = FlexibleCaptureMeasurement.BtHciCtrl.m_bOpenDUT;
				
				if (isDutOpen)
				{
					FlexibleCaptureMeasurement.BtHciCtrl.startDutTx();
				}
				else
				{
					messageService.PostErrorMsg(MessageCode.NotSupported, "DUT is not opened. Cannot start DUT TX");
				}

				// Copies the controller's TX flag back into the parameter, so the switch shows
				// what the controller reports.
				if (m_HciBtDutTxState.Value != FlexibleCaptureMeasurement.BtHciCtrl.m_bStartTx)
				{
					m_HciBtDutTxState.Value = FlexibleCaptureMeasurement.BtHciCtrl.m_bStartTx;
				}
			}
			catch
			{
			}

			base.FirstChange();
		}
	}

	internal class HciBtChanNumberDepInfo : DataObjDepInfo
	{
		IIntParameter m_hciBtChanNumber;
		bool isDutOpen;
		bool isDutTX;
		public HciBtChanNumberDepInfo(IDataDictionary data)
			: base(data.SafeGet<IIntParameter>("HciBtChan"), data)
		{
			m_hciBtChanNumber = data.SafeGet<IIntParameter>("HciBtChan");
		}

		public override void FirstChange()
		{
			// Both flags are read before the new channel is stored and before base.FirstChange
			// runs.
			isDutOpen = FlexibleCaptureMeasurement.BtHciCtrl.m_bOpenDUT;
			isDutTX = FlexibleCaptureMeasurement.BtHciCtrl.m_bStartTx;
			
			FlexibleCaptureMeasurement.BtHciCtrl.m_BtChan = m_hciBtChanNumber.Value;

			base.FirstChange();

			// Transmission is started on the new channel only when the device was open and already
			// transmitting.
			if (isDutOpen && isDutTX)
			{
				FlexibleCaptureMeasurement.BtHciCtrl.startDutTx();
				FlexibleCaptureMeasurement.BtHciCtrl.startDutTx();
			}
		}

		/// <summary>
		/// Follows the same sequence as FirstChange, for changes pushed by the dependency resolver.
		/// </summary>
		public override void Adjust()
		{
			isDutOpen = FlexibleCaptureMeasurement.BtHciCtrl.m_bOpenDUT;
			isDutTX = FlexibleCaptureMeasurement.BtHciCtrl.m_bStartTx;
			
			FlexibleCaptureMeasurement.BtHciCtrl.m_BtChan = m_hciBtChanNumber.Value;

			base.Adjust();

			if (isDutOpen && isDutTX)
			{
				FlexibleCaptureMeasurement.BtHciCtrl.startDutTx();
				FlexibleCaptureMeasurement.BtHciCtrl.startDutTx();
			}
		}
	}
}
