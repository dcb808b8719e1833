/*
 * Dependency infos that turn a user-entered LAN or VISA address into a connection on the
 * measurement's external LO controller, for either the DUT LO or the system LO. Each connect
 * attempt follows one order: set the matching Selecting flag, call Connect, read the matching
 * connection-valid flag, then reset the Selecting flag. If the valid flag is false after Connect,
 * the address fields are emptied. The address dep infos also refill or clear their address in
 * Adjust when a connection-valid dep info instigates the change. The remaining classes are plain
 * NFDataObjDepInfo wrappers for single parameters.
 */
using System;

using BriroDor.InstInterfaces;
using static BriroDor.Names;
using BriroDor.Types;
using BriroDor.Application;
using Common.DR;
using Keysight.Ccl.Api;
using Keysight.SA.Data;

namespace BriroDor.Measurements.NoiseFigure
{
	internal class ExternalSourceIPAddressDepInfo : DataObjDepInfo
	{
		INoiseFigureExtLOController m_ExtLOController;

		IStringParameter m_ExtLOIPAddress;
		IStringParameter m_ExtLOAddress;
		IStringParameter m_SysLOAddress;
		IBooleanParameter m_DUTLOConValid;
		IBooleanParameter m_SysLOConValid;
		IEnumParameter m_DUT;
		IBooleanParameter m_SystDownconv;
		IMessageService m_MessageService;
		/// <summary>
		/// Superiors are passed as null. All parameters used later are fetched once here from the
		/// data dictionary.
		/// </summary>
		public ExternalSourceIPAddressDepInfo(IDataDictionary info, NoiseFigureMeasurement theMeas)
			: base(info[NameStrings.SourceAddress], info, null, null)
		{
			m_ExtLOController = theMeas.ExtLOController;
			m_ExtLOIPAddress = _data.SafeGet<IStringParameter>(NameStrings.SourceAddress);
			m_ExtLOAddress = _data.SafeGet<IStringParameter>(NameStrings.ExtLOAddress);
			m_SysLOAddress = _data.SafeGet<IStringParameter>(NameStrings.SysExtLOAddress);
			m_DUTLOConValid = _data.SafeGet<IBooleanParameter>(NameStrings.SourceConnectionValid);
			m_SysLOConValid = _data.SafeGet<IBooleanParameter>(NameStrings.SysLOConnectionValid);
			m_DUT = _data.SafeGet<IEnumParameter>("DUT");
			m_SystDownconv = _data.SafeGet<IBooleanParameter>("SysDownConv");

			m_MessageService = InstrumentServiceProvider.GetService<IMessageService>();
		}

		/// <summary>
		/// An empty IP clears only the DUT LO address and its valid flag, and then returns. An
		/// invalid IP clears the IP and both addresses, disconnects, and marks the DUT LO
		/// connection invalid. The system LO valid flag is not touched on either path.
		/// </summary>
		public override void FirstChange()
		{
			base.FirstChange();

			// validate ip address
			if (m_ExtLOIPAddress.Value == string.Empty)
			{
				m_ExtLOAddress.Value = string.Empty;
				m_DUTLOConValid.Value = false;
				return;
			}
			if (NoiseFigureExtLOUtil.ValidateIpAddress(m_ExtLOIPAddress.Value))
			{
				ConnectExtLO(m_ExtLOIPAddress.Value);
			}
			// if not valid
			else
			{
				m_ExtLOIPAddress.Value = string.Empty;
				m_ExtLOAddress.Value = string.Empty;
				m_SysLOAddress.Value = string.Empty;

				m_ExtLOController.Disconnect();

				m_DUTLOConValid.Value = false;
			}
		}

		/// <summary>
		/// The IP is wrapped as a VISA TCPIP resource string, "TCPIP0::" + ip + "::INSTR". A
		/// NonConverting DUT routes the connection to the system LO.
		/// </summary>
		private void ConnectExtLO(string address)
		{
			if ((DUTTypes)m_DUT.Value == DUTTypes.NonConverting)
			{
				m_SysLOAddress.Value = "TCPIP0::" + address + "::INSTR";
				m_ExtLOController.SelectingSysLO = true;
				m_ExtLOController.Connect(m_SysLOAddress.Value);
				// The valid flag is read immediately after Connect. If the connection did not
				// become valid, the entered IP and the system LO address are emptied.
				if (!m_SysLOConValid.Value)
				{
					m_ExtLOIPAddress.Value = string.Empty;
					m_SysLOAddress.Value = string.Empty;
				}
				m_ExtLOController.SelectingSysLO = false;
			}
			else
			{
				// Only a tunable, fixed or receiver DUT without a system downconverter connects a
				// DUT LO. Any other case posts a settings-conflict error and leaves the entered IP
				// as it is.
				if (m_SystDownconv.Value == false && ((DUTTypes)m_DUT.Value == DUTTypes.ConvertingTunable
					|| (DUTTypes)m_DUT.Value == DUTTypes.ConvertingFixed
					|| (DUTTypes)m_DUT.Value == DUTTypes.ReceiverMode))
				{
					m_ExtLOAddress.Value = "TCPIP0::" + address + "::INSTR";
					m_ExtLOController.SelectingDUTLO = true;
					m_ExtLOController.Connect(m_ExtLOAddress.Value);
					if (!m_DUTLOConValid.Value)
					{
						m_ExtLOIPAddress.Value = string.Empty;
						m_ExtLOAddress.Value = string.Empty;
					}
					m_ExtLOController.SelectingDUTLO = false;
				}
				else
				{
					// post advisory message
					m_MessageService.PostErrorMsg(ScpiStatusNumber.SETTINGS_CONFLICT, "Command invalid when measuring freq converting devices with system downconverter.");
				}
			}
		}
	}
	internal class ExtLOAddressDepInfo : NFDataObjDepInfo
	{
		INoiseFigureExtLOController m_ExtLOController;

		IStringParameter m_ExtLOIPAddress;
		IStringParameter m_ExtLOAddress;
		IBooleanParameter m_ConnectionValid;
		NoiseFigureExtLOPool m_ExtLOPool;

		/// <summary>
		/// Lists DUTLOConnectionValidDepInfo as its superior, which Adjust checks for as the
		/// instigator.
		/// </summary>
		public ExtLOAddressDepInfo(IDataDictionary info, IMeasurement theMeas)
			: base(info[NameStrings.ExtLOAddress], info, new Type[] { typeof(DUTLOConnectionValidDepInfo) }, true, false)
		{
			m_ExtLOPool = NoiseFigureExtLOPool.Instance;
			m_ExtLOController = ((NoiseFigureMeasurement)theMeas).ExtLOController;
			m_ExtLOIPAddress = _data.SafeGet<IStringParameter>(NameStrings.SourceAddress);
			m_ExtLOAddress = _data.SafeGet<IStringParameter>(NameStrings.ExtLOAddress);
			m_ConnectionValid = _data.SafeGet<IBooleanParameter>(NameStrings.SourceConnectionValid);
		}

		/// <summary>
		/// An empty address also empties the shared IP field. Otherwise the IP is derived from the
		/// address before connecting, and both are emptied if the connection is not valid
		/// afterwards.
		/// </summary>
		public override void FirstChange()
		{
			base.FirstChange();

			if (m_ExtLOAddress.Value == string.Empty)
			{
				m_ExtLOIPAddress.Value = string.Empty;
				m_ExtLOAddress.Value = string.Empty;
				return;
			}

			m_ExtLOIPAddress.Value = NoiseFigureExtLOUtil.GetLanAddress(m_ExtLOAddress.Value);
			m_ExtLOController.SelectingDUTLO = true;
			m_ExtLOController.Connect(m_ExtLOAddress.Value);
			if (!m_ConnectionValid.Value)
			{
				m_ExtLOIPAddress.Value = string.Empty;
				m_ExtLOAddress.Value = string.Empty;
			}
			m_ExtLOController.SelectingDUTLO = false;
		}
		/// <summary>
		/// Acts only when the DUT LO connection-valid dep info started the change. A valid
		/// connection copies the pool's current device address, and an invalid one empties the
		/// address.
		/// </summary>
		public override void Adjust()
		{
			base.Adjust();
			if (_dependencyResolver.Instigator is DUTLOConnectionValidDepInfo && m_ConnectionValid.Value == true)
			{
				m_ExtLOAddress.Value = m_ExtLOPool.CurrentDeviceAddress;
			}
			else if (_dependencyResolver.Instigator is DUTLOConnectionValidDepInfo && m_ConnectionValid.Value == false)
			{
				m_ExtLOAddress.Value = string.Empty;
			}
		}
	}

	internal class SysLOAddressDepInfo : NFDataObjDepInfo
	{
		INoiseFigureExtLOController m_ExtLOController;

		IStringParameter m_ExtLOIPAddress;
		IStringParameter m_SysLOAddress;
		IBooleanParameter m_ConnectionValid;
		NoiseFigureExtLOPool m_ExtLOPool;

		/// <summary>
		/// Mirrors ExtLOAddressDepInfo for the system LO, keyed to the system LO address and its
		/// connection-valid flag.
		/// </summary>
		public SysLOAddressDepInfo(IDataDictionary info, IMeasurement theMeas)
			: base(info[NameStrings.SysExtLOAddress], info, new Type[] { typeof(SysLOConnectionValidDepInfo) }, true, false)
		{
			m_ExtLOPool = NoiseFigureExtLOPool.Instance;
			m_ExtLOController = ((NoiseFigureMeasurement)theMeas).ExtLOController;
			m_ExtLOIPAddress = _data.SafeGet<IStringParameter>(NameStrings.SourceAddress);
			m_SysLOAddress = _data.SafeGet<IStringParameter>(NameStrings.SysExtLOAddress);
			m_ConnectionValid = _data.SafeGet<IBooleanParameter>(NameStrings.SysLOConnectionValid);
		}

		public override void FirstChange()
		{
			base.FirstChange();

			if (m_SysLOAddress.Value == string.Empty)
			{
				m_ExtLOIPAddress.Value = string.Empty;
				m_SysLOAddress.Value = string.Empty;
				return;
			}

			m_ExtLOIPAddress.Value = NoiseFigureExtLOUtil.GetLanAddress(m_SysLOAddress.Value);
			m_ExtLOController.SelectingSysLO = true;
			m_ExtLOController.Connect(m_SysLOAddress.Value);
			if (!m_ConnectionValid.Value)
			{
				m_ExtLOIPAddress.Value = string.Empty;
				m_SysLOAddress.Value = string.Empty;
			}
			m_ExtLOController.SelectingSysLO = false;
		}
		/// <summary>
		/// Acts only when the system LO connection-valid dep info started the change. It copies the
		/// pool's current device address when valid and empties the address otherwise.
		/// </summary>
		public override void Adjust()
		{
			base.Adjust();
			if (_dependencyResolver.Instigator is SysLOConnectionValidDepInfo && m_ConnectionValid.Value == true)
			{
				m_SysLOAddress.Value = m_ExtLOPool.CurrentDeviceAddress;
			}
			else if (_dependencyResolver.Instigator is SysLOConnectionValidDepInfo && m_ConnectionValid.Value == false)
			{
				m_SysLOAddress.Value = string.Empty;
			}
		}
	}

	/// <summary>
	/// Has no superiors and no overrides. It exists so ExtLOAddressDepInfo can recognise it as the
	/// instigator.
	/// </summary>
	internal class DUTLOConnectionValidDepInfo : NFDataObjDepInfo
	{
		public DUTLOConnectionValidDepInfo(IDataDictionary info)
			: base(info[NameStrings.SourceConnectionValid], info, null, true, false)
		{
		}
	}

	/// <summary>
	/// Has no superiors and no overrides. It exists so SysLOAddressDepInfo can recognise it as the
	/// instigator.
	/// </summary>
	internal class SysLOConnectionValidDepInfo : NFDataObjDepInfo
	{
		public SysLOConnectionValidDepInfo(IDataDictionary info)
			: base(info[NameStrings.SysLOConnectionValid], info, null, true, false)
		{
		}
	}

	internal class LOFrequencyMinDepInfo : NFDataObjDepInfo
	{
		public LOFrequencyMinDepInfo(IDataDictionary info)
			: base(info[NameStrings.LOMinFreq], info, sups, true, false)
		{
		}

		/// <summary>
		/// An empty superior list for the LO minimum frequency parameter.
		/// </summary>
		static Type[] sups = new Type[] { };
	}
}
