/*
 * Wraps the instrument roles of one X-Series instrument for VSA measurements: it configures them,
 * releases them and reads back a fast time capture. The constructor first checks that the physics
 * answers a hardware-capability preview. If so, it builds a configuration with one node holding
 * one instrument at a VISA TCPIP address and acquires hardware for every channel role, masters
 * first. It then sets ChannelConfig from the measurement's "Input Port" value. The ChannelConfig
 * setter releases hardware, chooses logical channel ids, resolves and numbers the channel roles,
 * calls ConfigHw and hands the roles to RangeControl; most later members act on _instrumentRole or
 * on the first role of the first channel, _channelConfigRoles[0][0]. Fast capture runs as
 * StartFastCapt, then polling FastCaptureDone, then repeated ReadFastCapt, then AbortFastCapt,
 * with the flags guarded by _hwLock.
 */
using System.Collections.ObjectModel;
using Agilent.Physics;
using BriroDor.VsaAssets;
using BriroDor.Vsa;
using BriroDor.VsaInternal;
using BriroDor.VsaImplementation.HardwareExtensions.XSeries;
using Keysight.SA.Data;

namespace BriroDor.Measurements.VSA
{
	/// <summary> The VSA acquisition class. This class communicates with the instrument driver.</summary>
	public class Hardware : VsaMeasInterfaceBase
	{
		#region TallalorVsaAssetsLib.VsaParms enum

		/// <summary> Enumeration with 
		///           intent to help user select correct parameter Id </summary>
		public enum HwType
		{
			/// <summary> ADC (Analog Digital Converter) </summary>
			Adc,
			/// <summary> Converter (IF or converter) </summary>
			Converter,
			/// <summary> Input </summary>
			Input,
			/// <summary> internal Source </summary>
			Source
		}

		#endregion TallalorVsaAssetsLib.VsaParms enum

		/// <summary>Number of channels to the application (2)   </summary>
		public static int APP_CHANNELS = 2;

		const int TIMEOUT_SEC = 600; // 10 minutes

		/// <summary>
		/// Cleared at the start of ConfigHw and in ReleaseHw, and set only when ConfigHw finishes;
		/// the ReferenceSource and VsaRfInputPort setters write to hardware only while it is true.
		/// </summary>
		bool _isConfigured;
		/// <summary>
		/// Raised by every ConfigHw and consumed once by RangeNearest, so a range re-apply for the
		/// LO-cannot-sweep case happens at most once per configuration.
		/// </summary>
		bool _isNeedSetRange;

		/// <summary>
		/// Null when the physics check or hardware setup failed; the ChannelConfig setter then
		/// falls back to channel 1 and calls ConfigHw without resolving roles.
		/// </summary>
		HardwareConfigurationInfo _vsaPhysicsConfigurationInfo;
		/// <summary>
		/// Role of the first instrument of the first node; ConfigHw and ReleaseHw handle it on its
		/// own and skip it in their role loops, and the instrument-level properties below cast it
		/// to the interface they need.
		/// </summary>
		TallalorVsaAssetsLib.IVisaConfigure _instrumentRole;

		/// <summary>
		/// Created before anything can fail, so it exists even when the constructor returns early;
		/// ChannelConfig gives it the roles and RangeNearest reads its entry 1.
		/// </summary>
		RangeControl _rangeControl;

		/// <summary>
		/// Signalled by HwCapsComplete.
		/// </summary>
		System.Threading.AutoResetEvent _capsEvent = new System.Threading.AutoResetEvent(false);

		/// <summary>
		/// Outer collection has one entry per physical channel id from ChannelIdsFrom, inner one
		/// holds that channel's role objects; null until ChannelConfig resolves roles from a valid
		/// configuration.
		/// </summary>
		Collection<Collection<object>> _channelConfigRoles;

		/// <summary>
		/// Serializes StartFastCapt, FastCaptureDone and AbortFastCapt so the capture flags and the
		/// capture role are not changed halfway through one another.
		/// </summary>
		object _hwLock = new object();

		/// <summary>
		/// Rebuilt on every ChannelConfig assignment and always left with exactly one logical id,
		/// which GetChannelList, GetChannelCombining and SetInState turn into arrays.
		/// </summary>
		System.Collections.Generic.List<LogicalChannelId> _logicalChannelIds = new System.Collections.Generic.List<LogicalChannelId>();

		/// <summary> 
		///  Constructor 
		/// </summary>
		public Hardware(PhysicsRequestFactory physics, VsaMeasurementBase oMeas) : base(oMeas.ScpiName) 
		{
			// Range control exists before the physics check so every path below, including the
			// early return, leaves it non-null.
			_rangeControl = new RangeControl();

			bool physicsOk = false;
			try
			{
				// An exception from the check is logged and treated the same as a "not ready"
				// answer.
				physicsOk = PhysicsReady(physics);
			}
			catch (System.Exception exc)
			{
				TracePrint(System.Diagnostics.TraceLevel.Error, exc.Message, "PhysicsReady error with physics");
			}
			if (!physicsOk)
			{
				// With no configuration info and no instrument role, this assignment only records
				// channel 1 and marks the hardware configured.
				ChannelConfig = ChanConfigType.Ch1;
				return;
			}

			// the hardware config part
			try
			{
                // create and initialize the XSeries GroupInfo object
                System.Collections.Generic.List<HardwareGroupInfo> lGroupInfo = new System.Collections.Generic.List<HardwareGroupInfo>();
				// The group info wraps the physics factory and is the only group registered with
				// the configuration.
				lGroupInfo.Add(new BriroDor.VsaImplementation.HardwareExtensions.XSeries.GroupInfo(physics));
                _vsaPhysicsConfigurationInfo = new BriroDor.VsaImplementation.HardwareExtensions.XSeries.ConfigurationInfo();
				_vsaPhysicsConfigurationInfo.SetGroupInfo(lGroupInfo);

				// define the hardware config
				System.Collections.Generic.List<System.Collections.Generic.List<HardwareInstrumentInfo>> listInstrumentInfo = new System.Collections.Generic.List<System.Collections.Generic.List<HardwareInstrumentInfo>>();
				// One node with one instrument, whose VISA address comes from GetHardwareAddress.
				System.Collections.Generic.List<HardwareInstrumentInfo> node1 = new System.Collections.Generic.List<HardwareInstrumentInfo>();

				HardwareInstrumentInfo info = new MeasInterface.HardwareInstrumentInfo(GetHardwareAddress(), "XSA");
				node1.Add(info);
				listInstrumentInfo.Add(node1);
				_vsaPhysicsConfigurationInfo.Initialize(listInstrumentInfo);

				//get vsa instrumentIO object
				// [0] is the first node, [0] is the internal instrument
				_instrumentRole = _vsaPhysicsConfigurationInfo.GetInstrumentRoles(0)[0] as TallalorVsaAssetsLib.IVisaConfigure;

				// acquire the hardware for all channel roles, master roles first
				Collection<Collection<object>> channelRoles = _vsaPhysicsConfigurationInfo.GetChannelRoles(_vsaPhysicsConfigurationInfo.ChannelIds);
				// First pass acquires only inactive roles that are their own instrument's master
				// role, so every master is acquired before any dependent role.
				foreach (Collection<object> channelRole in channelRoles)
				{
					foreach (object oRole in channelRole)
					{
						TallalorVsaAssetsLib.IVisaAcquire masterRoles = oRole as TallalorVsaAssetsLib.IVisaAcquire;
						if ((masterRoles != null) && (masterRoles.AcquireState == TallalorVsaAssetsLib.VsaAcquireStateType.vsaAcquire_Inactive) && (masterRoles.MasterRoleForInstrument==oRole))
						{
							masterRoles.AcquireHw();
						}							
					}
				}
				// Second pass acquires the remaining inactive roles whose master is a different
				// role; roles already active from the first pass are skipped.
				foreach (Collection<object> channelRole in channelRoles)
				{
					foreach (object oRole in channelRole)
					{
						TallalorVsaAssetsLib.IVisaAcquire masterRoles = oRole as TallalorVsaAssetsLib.IVisaAcquire;
						if ((masterRoles != null) && (masterRoles.AcquireState == TallalorVsaAssetsLib.VsaAcquireStateType.vsaAcquire_Inactive) && (masterRoles.MasterRoleForInstrument != oRole))
						{
							masterRoles.AcquireHw();
						}							
					}
				}
			}
			catch (System.Exception exc)
			{
				// Any failure leaves both fields null so the ChannelConfig setter and the
				// properties take their fallback paths.
				TracePrint(System.Diagnostics.TraceLevel.Error, exc.Message, "Error initializing VSA HardwareConfiguraiton");
				_vsaPhysicsConfigurationInfo = null;
				_instrumentRole = null;
			}

			// set the channel config roles

			Keysight.SA.Data.IEnumParameter port = oMeas.DataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("Input Port");
			BriroDor.Types.SignalInput sigInput = (BriroDor.Types.SignalInput)port.Value;
			// Exm selects the EXM path, Port2 selects the baseband IQ path, and every other input
			// falls back to channel 1; the assignment runs the full ChannelConfig setter.
			switch (sigInput)
			{
				default:
					{
						ChannelConfig = ChanConfigType.Ch1;
						break;
					}
				case BriroDor.Types.SignalInput.Exm:
					{
						ChannelConfig = ChanConfigType.Exm;
						break;
					}
				case BriroDor.Types.SignalInput.Port2:
					{
						ChannelConfig = ChanConfigType.IQCh1;
						break;
					}
			}

		}

		/// <summary>
		/// Returns true only when a "HWCapability" request can be built and its PreviewSettings
		/// call does not throw; a null request or a throwing preview gives false.
		/// </summary>
		bool PhysicsReady(PhysicsRequestFactory physics)
		{
			Agilent.SAPhysics.HWCapability.HWCapabilityRequest capsReq = (Agilent.SAPhysics.HWCapability.HWCapabilityRequest)physics.ConstructRequest("HWCapability");
			if (capsReq == null)
			{
				return false;
			}
			try
			{
				capsReq.PreviewSettings();
				return true;
			}
			catch
			{
			}
			return false;
		}

		/// <summary>
		/// Signals _capsEvent when the capability request reports completion.
		/// </summary>
		void HwCapsComplete(object sender, object outputs)
		{
			_capsEvent.Set();
		}

		// create the VISAAddress of instrument, used to build HardwareInstrumentInfo
		string GetHardwareAddress()
		{
			string machineName = "localhost";
			string hostName;
			// Both registry reads fall back to defaults: "localhost" for the host name and 0 for
			// the remote flag.
			Xsa.InstConfiguration.RegHelper.TryGetKeyValue<string>(Xsa.InstConfiguration.RegistryKeys.ApplicationXsaConfig, "ServerHostName", out hostName, machineName);
			int useRemote;
			Xsa.InstConfiguration.RegHelper.TryGetKeyValue<int>(Xsa.InstConfiguration.RegistryKeys.ApplicationXsaConfig, "UseRemoteServer", out useRemote, 0);
			
			// The remote host is used only when the remote flag is non-zero and the host name is
			// not empty, e.g. flag 1 with host "lab1" gives "TCPIP0::lab1::inst0::INSTR", flag 0
			// gives "TCPIP0::localhost::inst0::INSTR".
			if (useRemote == 0 || hostName == "")
				hostName = machineName;

			return "TCPIP0::" + hostName + "::inst0::INSTR";
		}
		#region Property Access
		
		/// <summary> Indicates that the hw has been initialized </summary>
		public bool IsConfigured { get { return _isConfigured; } }

		/// <summary> Configure the hardware for the specified mode. </summary>
		/// <param name="chanConfig"></param>
		public void ConfigHw(ChanConfigType chanConfig)
		{
			// Stays false while the roles are being reprogrammed, so properties that check
			// IsConfigured do not write during this step.
			_isConfigured = false;

            // The instrument role is configured before the channel roles; the loop below skips it
            // so it is not configured twice.
            if (_instrumentRole != null)
                _instrumentRole.ConfigHw();

            if (_channelConfigRoles != null)
            {
                foreach (Collection<object> channelRole in _channelConfigRoles)
                {
                    foreach (object oRole in channelRole)
                    {
                        if (_instrumentRole != oRole) 
                            (oRole as TallalorVsaAssetsLib.IVisaConfigure).ConfigHw();
                        
                        // DMR 58435: Selecting EXM path doesnt seem to apply hardware changes that have been programmed
                        TallalorVsaAssetsLib.IRoleFreqBand RF_roleFreqBand = oRole as TallalorVsaAssetsLib.IRoleFreqBand;
                        // Only roles with a frequency band are given one: IQCh1 maps to band 3,
                        // Exm to band 4, and every other configuration to band 0.
                        if (RF_roleFreqBand != null)
                        {
                            if (RF_roleFreqBand != null)
                            {
                                switch (chanConfig)
                                {
                                    case ChanConfigType.IQCh1:
                                        {
                                            //Input_Port2_BBIQ_SigFreqSource_Fixed_VSA_Direct
                                            RF_roleFreqBand.FreqBand = 3;
                                            break;
                                        }
                                    case ChanConfigType.Exm:
                                        {
                                            // Not_Used_Port4_SigFreqSource_exm
                                            RF_roleFreqBand.FreqBand = 4;
                                            break;
                                        }
                                    default:
                                        {
                                            //Input_Port1_RF_SigFreqSource_Fixed_VSA_Direct
                                            RF_roleFreqBand.FreqBand = 0;
                                            break;
                                        }
                                }
                            }


                            TallalorVsaAssetsLib.IRolePhysicsInfo RF_physInfo = RF_roleFreqBand as TallalorVsaAssetsLib.IRolePhysicsInfo;
                            // The baseband IQ channel switch is turned on only for IQCh1 and
                            // explicitly off for every other configuration.
                            if (RF_physInfo != null)
                            {
                                bool isIqPort = chanConfig == ChanConfigType.IQCh1;
                                RF_physInfo.BBIQChannelConfig(isIqPort);
                            }
                        }
                    }
                }
            }
            // Raising _isNeedSetRange here makes the next LO-cannot-sweep RangeNearest call
            // re-apply the channel 1 range after this new configuration.
            _isConfigured = true;
			_isNeedSetRange = true;
            }

        public void ReleaseHw()
        {
            // A running fast capture is aborted first because it uses the same channel role being
            // released.
            _isConfigured = false;
            
            if (FastCaptureInProcess) 
                AbortFastCapt();

            if (_instrumentRole != null)
                _instrumentRole.ReleaseHw();

            // _channelConfigRoles is not cleared here, so the next ConfigHw or parameter call
            // still sees the same roles until ChannelConfig replaces them.
            if (_channelConfigRoles != null)
            {
                foreach (Collection<object> channelRole in _channelConfigRoles)
                {
                    foreach (object oRole in channelRole)
                    {
                            if (_instrumentRole != oRole) 
                                (oRole as TallalorVsaAssetsLib.IVisaConfigure).ReleaseHw();
                        
                    }
                }
            }
        }

		/// <summary> Configures the channel mode </summary>
		public ChanConfigType ChannelConfig  
		{ 
			// Order matters: release, choose logical ids, validate, resolve roles, number them,
			// share the role array, configure, then pass the roles to range control.
			set 
            {
                // stop acquisition and release the hardware 
                ReleaseHw();

				// create the logical channel id to configure
				_logicalChannelIds.Clear();
				switch (value)
				{
					case ChanConfigType.IQCh1:
						{
							// IQCh1 uses physical channels 2 and 3 combined with OR, Exm uses
							// channel 4 alone, and the default uses channel 1 alone.
							_logicalChannelIds.Add(new LogicalChannelId(LogicalChannelOperation.OR, new ChannelId(2), new ChannelId(3)));
							break;
						}
					case ChanConfigType.Exm:
						{
							LogicalChannelId sClId = new LogicalChannelId(LogicalChannelOperation.AND, new ChannelId(4));
							_logicalChannelIds.Add(sClId);
							break;
						}
					default:
						{
							_logicalChannelIds.Add(new LogicalChannelId(LogicalChannelOperation.AND, new ChannelId(1)));
							break;
						}
				}

				// ensure that the selected channels are valid for the _vsaPhysicsConfigurationInfo object
				if (_vsaPhysicsConfigurationInfo == null || !_vsaPhysicsConfigurationInfo.IsValid(_logicalChannelIds))
				{
					// When the choice is not valid for this configuration, or there is no
					// configuration, channel 1 is used instead; the original value still selects
					// the frequency band in ConfigHw.
					_logicalChannelIds.Clear();
					_logicalChannelIds.Add(new LogicalChannelId(LogicalChannelOperation.AND, new ChannelId(1)));
				}

				// if the _vsaPhysicsConfigurationInfo is not set up, just call the old config code
				if (_vsaPhysicsConfigurationInfo == null)
				{
					// Without configuration info no roles are resolved, so _channelConfigRoles
					// keeps whatever it held before.
					ConfigHw(value);
					return;
				}

				// get the channnel roles
				_channelConfigRoles = _vsaPhysicsConfigurationInfo.GetChannelRoles(ChannelIdsFrom(_logicalChannelIds));

				System.Collections.Generic.List<TallalorVsaAssetsLib.IVisaConfigure> roles = new System.Collections.Generic.List<TallalorVsaAssetsLib.IVisaConfigure>();

				// get a list of all the roles
				foreach (Collection<object> channelRole in _channelConfigRoles)
				{
					// Each role is cast to IVisaConfigure by the foreach; null entries are skipped
					// so they get no channel number.
					foreach (TallalorVsaAssetsLib.IVisaConfigure oRole in channelRole)
					{
						if (oRole == null) continue;
						roles.Add(oRole);
					}
				}
						
				// initialize all of the physics instrument with channel and FS value
				for (int index = 0; index < roles.Count; index++)
				{
					// Channel numbers are 1-based in flattening order across all channels, e.g.
					// three roles get 1, 2 and 3.
					roles[index].Channel = System.Convert.ToInt16(index+1);
				}

				foreach (TallalorVsaAssetsLib.IVisaConfigure role in roles)
				{
					// Every role receives the same full array, so each knows all roles taking part
					// in the measurement.
					role.MeasHardware = roles.ToArray();
				}
				TracePrint(System.Diagnostics.TraceLevel.Info, "Hardware.ChannelConfig = {0}", value == ChanConfigType.Exm? "EXM" : value == ChanConfigType.IQCh1? "IQ" : "RF");
				ConfigHw(value);
				try
				{
					// A failure here is published to the message log and not rethrown, so the
					// hardware stays configured even when range control could not take the roles.
					_rangeControl.SetRoles(_channelConfigRoles, _logicalChannelIds, _vsaPhysicsConfigurationInfo, typeof(GroupInfo).ToString()); 
				}
				catch (System.Exception exc)
				{
					BriroDor.SystemInternal.MessageLogger.Instance.Publish("Hardware: Incompatible hardware with Physics - %1", System.Diagnostics.EventLogEntryType.Error, exc.ToString());
				}
			}
		}

		/// <summary>
		/// Builds [count, then per logical id: operation, id count, running indexes]; e.g. one OR
		/// id over channels 2 and 3 gives [1, numeric value of OR, 2, 0, 1]. The indexes count
		/// positions across all logical ids, not channel numbers.
		/// </summary>
		int[] ChannelCombiningFrom(System.Collections.Generic.IEnumerable<LogicalChannelId> logicalChannels)
		{
            System.Collections.Generic.List<int> wantedPhysicalChannels = new System.Collections.Generic.List<int>();

			//wantedPhysicalChannels[0] = count
			wantedPhysicalChannels.Add(0);

			int logicalChannelListCounterNumber = 0;
			int physicalChannelListIndex = 0;
			foreach (LogicalChannelId logicalChannelId in logicalChannels)
			{
				wantedPhysicalChannels.Add(System.Convert.ToInt32(logicalChannelId.Operation));
				wantedPhysicalChannels.Add(logicalChannelId.ChannelIds.Count);
				for (int index = 0; index < logicalChannelId.ChannelIds.Count; index++)
				{
					wantedPhysicalChannels.Add(physicalChannelListIndex);
					physicalChannelListIndex++;
				}
				logicalChannelListCounterNumber += 1;
			}
			// The first slot is reserved with 0 above and filled once the number of logical ids is
			// known.
			wantedPhysicalChannels[0] = logicalChannelListCounterNumber;
			return wantedPhysicalChannels.ToArray();
		}

        /// <summary>
        /// Helper to extract the list of channel IDs 
        /// </summary>
        /// <param name="logicalChannels"></param>
        /// <returns></returns>
        ChannelId[] ChannelIdsFrom(System.Collections.Generic.IEnumerable<LogicalChannelId> logicalChannels)
		{
            // Channel ids are de-duplicated by Contains, which relies on ChannelId equality, and
            // keep the order in which they first appear.
            System.Collections.Generic.List<ChannelId> phyChannelIds = new System.Collections.Generic.List<ChannelId>();
			
			foreach (LogicalChannelId logicalChannelId in logicalChannels)
			{
				for (int index = 0; index < logicalChannelId.ChannelIds.Count; index++)
				{
					if (!phyChannelIds.Contains(logicalChannelId.ChannelIds[index]))
					{
						phyChannelIds.Add(logicalChannelId.ChannelIds[index]);
					}
				}
			}
			return phyChannelIds.ToArray();
		}

		/// <summary>
		/// create string array of channel ids for the IO
		/// dsp_server_controller will parse string array to create channel list
		/// </summary>
        /// <param name="logicalChannels"></param>
        /// <returns></returns>
        string[] ChannelIdsArrayFrom(System.Collections.Generic.IEnumerable<LogicalChannelId> logicalChannels)
		{
			// Same ids as ChannelIdsFrom, each turned into text with ToString.
			ChannelId[] ids = ChannelIdsFrom(logicalChannels);
			string[] idsAsString = new string[ids.Length];
			for (int idIndex = 0; idIndex < ids.Length; idIndex++)
			{
				idsAsString[idIndex] = ids[idIndex].ToString();
			}
			return idsAsString;
		}

		/// <summary>
		/// Both accessors rebuild their arrays from the current logical ids on every call.
		/// </summary>
		internal System.Array GetChannelList()
		{
			return ChannelIdsArrayFrom(_logicalChannelIds);
		}
		internal System.Array GetChannelCombining()
		{
			return ChannelCombiningFrom(_logicalChannelIds);
		}

		/// <summary>
		/// Stores the range control object, the channel id strings and the combining description in
		/// the state under three named marks.
		/// </summary>
		internal void SetInState(AgtVsaDataLib.IState state)
		{
			// this setting is used in OptionsRawDataFile.cs
			state.SetMarkItem("RangeControlObject", true, _rangeControl);
			string[] channelIds = ChannelIdsArrayFrom(_logicalChannelIds);
			state.SetMarkItem("InputChannelList", true, channelIds);
			int[] channelDescriptions = ChannelCombiningFrom(_logicalChannelIds);
			state.SetMarkItem("InputChannelCombining",
								true, channelDescriptions);
		}

		/// <summary>
		/// Snaps a requested peak voltage to an entry of range control's table 1. For a descending
		/// table [10, 5, 1]: 7 gives 5 (10-7=3 is not less than 7-5=2), 8 gives 10 (2 &lt; 3), 12
		/// gives 10, 0.5 gives the last entry 1, and an exact 5 gives 5.
		/// </summary>
		public double RangeNearest(double rangeReqVoltsPeak, bool isLOCanNotSweep)
		{
			// Re-applies channel 1's current range, mixer level and peak-to-average ratio once
			// after each ConfigHw when the LO cannot sweep.
			if (isLOCanNotSweep && _isNeedSetRange)
			{
				//LOCanNotSweep range ctrl fix
				_rangeControl.SetRange(
					1, _rangeControl.Range[1], _rangeControl.MixerLevel(1),
					_rangeControl.PeakToAveragePowerRatio[1]);
				_isNeedSetRange = false;
			}

			// A missing or non-double table leaves the request unchanged.
			object oRangeTable = _rangeControl.RangeTable[1];
			if (oRangeTable == null)
				return rangeReqVoltsPeak;

			double[] rangeTable = oRangeTable as double[];
			if (rangeTable == null)
				return rangeReqVoltsPeak;

			int tableSize = rangeTable.Length;
			for (int tableIndex = 0; tableIndex < tableSize; tableIndex++)
			{
				if (rangeReqVoltsPeak > rangeTable[tableIndex])
				{
					// The first entry has no larger neighbour, so it is returned as is; ties
					// between the two neighbours go to the smaller entry because the test is
					// strict.
					if (tableIndex > 0)
					{
						if (
							(rangeTable[tableIndex - 1] - rangeReqVoltsPeak) <
							(rangeReqVoltsPeak - rangeTable[tableIndex])
							)
						{
							tableIndex--;
						}
					}
					return rangeTable[tableIndex];
				}
			}
			// Reached when the request is not above any entry, so the last entry is returned.
			return rangeTable[tableSize - 1];
		}

		/// <summary>sets / gets the external source reference frequency  </summary>
		public double ExtRefFreq
		{
			get
			{
				// Reads give 10e6 and writes do nothing when range control is missing or the
				// instrument role has no external reference interface.
				if (_rangeControl == null)
					return 10e6;


				TallalorVsaAssetsLib.IExtRef extRef = _instrumentRole as TallalorVsaAssetsLib.IExtRef;
				if (extRef == null)
					return 10e6;

				return extRef.ExtRefFreq;
			}
			set
			{
				if (_rangeControl == null) return;

				TallalorVsaAssetsLib.IExtRef extRef = _instrumentRole as TallalorVsaAssetsLib.IExtRef;
				if (extRef == null) return;

				extRef.ExtRefFreq = value;
			}
		}

		/// <summary>
		/// Reference Oscillator Source
		/// </summary>
		public BriroDor.Types.ReferenceOscillator ReferenceSource
		{
			get
			{
				// Without a physics info role the source reads as Internal; any other hardware
				// value than External or 1.6 GHz also reads as Internal.
				TallalorVsaAssetsLib.IRolePhysicsInfo role = _instrumentRole as TallalorVsaAssetsLib.IRolePhysicsInfo;
				if (role == null)
					return Types.ReferenceOscillator.Internal;

				TallalorVsaAssetsLib.VsaExtRefType extRefSource = role.ExtRefSource;
				switch (extRefSource)
				{
					case TallalorVsaAssetsLib.VsaExtRefType.vsaExtRefType_External:
						return Types.ReferenceOscillator.External;
					case TallalorVsaAssetsLib.VsaExtRefType.vsaExtRefType_1dotSixGig:
						return Types.ReferenceOscillator.OneDot6G;
				}

				return BriroDor.Types.ReferenceOscillator.Internal;
			}
			set
			{
				TallalorVsaAssetsLib.IRolePhysicsInfo role = _instrumentRole as TallalorVsaAssetsLib.IRolePhysicsInfo;
				if (role == null) return;

				TallalorVsaAssetsLib.VsaExtRefType extRefSource = role.ExtRefSource;
				TallalorVsaAssetsLib.VsaExtRefType extRefSourceNew;
				// Any value other than OneDot6G or External is written as Internal.
				if (value == Types.ReferenceOscillator.OneDot6G)
					extRefSourceNew = TallalorVsaAssetsLib.VsaExtRefType.vsaExtRefType_1dotSixGig;
				else if (value == Types.ReferenceOscillator.External)
					extRefSourceNew = TallalorVsaAssetsLib.VsaExtRefType.vsaExtRefType_External;
				else
					extRefSourceNew = TallalorVsaAssetsLib.VsaExtRefType.vsaExtRefType_Internal;

				// The hardware is written only while configured and only when the source actually
				// changes.
				if (this.IsConfigured)
				{
					if (extRefSourceNew != extRefSource)
						role.ExtRefSource = extRefSourceNew;
				}
			}
		}

		public TallalorVsaAssetsLib.VsaInputType VsaRfInputPort 
		{ 
			get
			{
				// Without a physics info role the port reads as RF input 1 and writes are ignored.
				TallalorVsaAssetsLib.IRolePhysicsInfo role = _instrumentRole as TallalorVsaAssetsLib.IRolePhysicsInfo;
				if (role == null)
					return TallalorVsaAssetsLib.VsaInputType.vsaInput_1_RF;

				return role.InputSource;
			}
			set
			{
				TallalorVsaAssetsLib.IRolePhysicsInfo role = _instrumentRole as TallalorVsaAssetsLib.IRolePhysicsInfo;
				if (role == null) return;

				// Unlike DataLocation, the port is written only while the hardware is configured.
				if (this.IsConfigured)
				{
					role.InputSource = value;
				}
			}
		}

		public string DataLocation
		{
			get
			{
				// Without a physics info role the location reads as an empty string and writes are
				// ignored; a write reaches the role only when the value differs.
				TallalorVsaAssetsLib.IRolePhysicsInfo role = _instrumentRole as TallalorVsaAssetsLib.IRolePhysicsInfo;
				if (role == null)
					return "";

				return role.DataLocation;
			}
			set
			{
				TallalorVsaAssetsLib.IRolePhysicsInfo role = _instrumentRole as TallalorVsaAssetsLib.IRolePhysicsInfo;
				if (role == null) return ;

				if (role.DataLocation != value)
				{
					role.DataLocation = value;
				}
			}
		}

		public BriroDor.MAC.PhysicsEnums.LocationType DataLocationType
		{
			get
			{
				// Location types map one to one; any hardware value not listed reads as Invalid
				// and any value not listed is written as the hardware's Invalid.
				TallalorVsaAssetsLib.IRolePhysicsInfo role = _instrumentRole as TallalorVsaAssetsLib.IRolePhysicsInfo;
				if (role == null)
					return MAC.PhysicsEnums.LocationType.Invalid;

				switch (role.DataLocationType)
				{
					case TallalorVsaAssetsLib.VsaLocationType.vsaLocation_NonVolatile:
						return MAC.PhysicsEnums.LocationType.NonVolatile;
					case TallalorVsaAssetsLib.VsaLocationType.vsaLocation_Memory:
						return MAC.PhysicsEnums.LocationType.Memory;
					case TallalorVsaAssetsLib.VsaLocationType.vsaLocation_Unknown:
						return MAC.PhysicsEnums.LocationType.Unknown;
					default:
						return MAC.PhysicsEnums.LocationType.Invalid;

				}
				
			}
			set
			{
				TallalorVsaAssetsLib.IRolePhysicsInfo role = _instrumentRole as TallalorVsaAssetsLib.IRolePhysicsInfo;
				if (role == null) return;

				TallalorVsaAssetsLib.VsaLocationType dataLocationType;
				switch(value)
				{
					case MAC.PhysicsEnums.LocationType.Memory:
						dataLocationType = TallalorVsaAssetsLib.VsaLocationType.vsaLocation_Memory;
						break;
					case MAC.PhysicsEnums.LocationType.NonVolatile:
						dataLocationType = TallalorVsaAssetsLib.VsaLocationType.vsaLocation_NonVolatile;
						break;
					case MAC.PhysicsEnums.LocationType.Unknown:
						dataLocationType = TallalorVsaAssetsLib.VsaLocationType.vsaLocation_Unknown;
						break;
					default:
						dataLocationType = TallalorVsaAssetsLib.VsaLocationType.VsaLocation_Invalid;
						break;
					
				}
				// The role is written only when the location type actually changes.
				if (role.DataLocationType != dataLocationType)
				{
					role.DataLocationType = dataLocationType;
				}
			}
		}

		public BriroDor.MAC.PhysicsEnums.SimulationType DataSimulationType
		{
			get
			{
				// Simulation types map one to one; anything not listed reads as None and is
				// written as the hardware's none.
				TallalorVsaAssetsLib.IRolePhysicsInfo role = _instrumentRole as TallalorVsaAssetsLib.IRolePhysicsInfo;
				if (role == null) return MAC.PhysicsEnums.SimulationType.None;

				switch (role.DataSimulationType)
				{
					default:
						return MAC.PhysicsEnums.SimulationType.None;
					case TallalorVsaAssetsLib.VsaSimulationType.vsaSimulation_SG:
						return MAC.PhysicsEnums.SimulationType.SG;
					case TallalorVsaAssetsLib.VsaSimulationType.vsaSimulation_Player:
						return MAC.PhysicsEnums.SimulationType.Player;
					case TallalorVsaAssetsLib.VsaSimulationType.vsaSimulation_PSA:
						return MAC.PhysicsEnums.SimulationType.PSA;
					case TallalorVsaAssetsLib.VsaSimulationType.vsaSimulation_VSA:
						return MAC.PhysicsEnums.SimulationType.VSA;
				}
			}
			set
			{
				TallalorVsaAssetsLib.IRolePhysicsInfo role = _instrumentRole as TallalorVsaAssetsLib.IRolePhysicsInfo;
				if (role == null) return;

				TallalorVsaAssetsLib.VsaSimulationType dataSimulationType;
				switch (value)
				{
					default:
						dataSimulationType = TallalorVsaAssetsLib.VsaSimulationType.vsaSimulation_none;
						break;
					case MAC.PhysicsEnums.SimulationType.SG:
						dataSimulationType = TallalorVsaAssetsLib.VsaSimulationType.vsaSimulation_SG;
						break;
					case MAC.PhysicsEnums.SimulationType.Player:
						dataSimulationType = TallalorVsaAssetsLib.VsaSimulationType.vsaSimulation_Player;
						break;
					case MAC.PhysicsEnums.SimulationType.PSA:
						dataSimulationType = TallalorVsaAssetsLib.VsaSimulationType.vsaSimulation_PSA;
						break;
					case MAC.PhysicsEnums.SimulationType.VSA:
						dataSimulationType = TallalorVsaAssetsLib.VsaSimulationType.vsaSimulation_VSA;
						break;
				}
				// The role is written only when the simulation type actually changes.
				if (role.DataSimulationType != dataSimulationType)
				{
					role.DataSimulationType = dataSimulationType;
				}
			}
		}

		/// <summary> Set IO parameter in hardware layer  </summary>
		/// <param name="sParm">    IVisaConfigure parameter name </param>
		/// <param name="oVal"> value </param>
		public void SetHardwareParameter(string sParm, object oVal) 
		{
			// call the channel 0 instrumentIO
			SetHardwareParameter(sParm, 0, oVal);
		}
		
		/// <summary> Set IO parameter in hardware layer </summary>
		/// <param name="sParm">    IVisaConfigure parameter name </param>
		/// <param name="iChan"> Channel id </param>
		/// <param name="oVal"> value </param>
		public void SetHardwareParameter(string sParm, int iChan, object oVal) 
		{
			// Channel must be 0 or 1 and roles must exist; the value goes to the first role of
			// that channel, and any exception, including a channel index the current configuration
			// lacks, is logged and swallowed.
			if (iChan < 0 || iChan > APP_CHANNELS - 1 || _channelConfigRoles == null)
				return;
			try
			{
				(_channelConfigRoles[iChan][0] as TallalorVsaAssetsLib.IVisaConfigure).set_Parameter(sParm, oVal);
			}
			catch (System.Exception exc)
			{
				TracePrint(System.Diagnostics.TraceLevel.Error, "Hardware.set_Parameter error '{0}'", exc.Message);
			}
		}

		/// <summary> Get IO parameter in hardware layer </summary>
		/// <param name="sParm">    IVisaConfigure parameter name </param>
		/// <returns>value of the parameter</returns>
		public object GetHardwareParameter(string sParm)
		{
			// call the channel 0 instrumentIO
			return GetHardwareParameter(sParm, 0);
		}

		/// <summary> Get IO parameter in hardware layer </summary>
		/// <param name="sParm">    IVisaConfigure parameter name </param>
		/// <param name="iChan"> Channel id </param>
		/// <returns>value of the parameter</returns>
		public object GetHardwareParameter(string sParm, int iChan)
		{
			// Returns null on a bad channel, missing roles or any exception, so a null result
			// cannot tell a failure from a null parameter value.
			if (iChan < 0 || iChan > APP_CHANNELS - 1 || _channelConfigRoles == null)
				return null;
			object oPar = null;
			try
			{
				oPar = (_channelConfigRoles[iChan][0] as TallalorVsaAssetsLib.IVisaConfigure).get_Parameter(sParm);
			}
			catch(System.Exception exc)
			{
				TracePrint(System.Diagnostics.TraceLevel.Error, "Hardware.get_Parameter error '{0}'", exc.Message);
			}
			return oPar;
		}

		/// <summary> Get the fast capture length limits of the hardware </summary>
		/// <param name="lenMin">    minimum allowed fast capture length</param>
		/// <param name="lenMax">    maximum allowed fast capture buffer length</param>
		/// <param name="readBlockMax">    maximum block size for reading the data</param>
		public void FastCaptureMaxLength(out int lenMin, out int lenMax, out int readBlockMax)
		{
			// These values stay when no roles exist or time capture is unsupported: lengths 0 and
			// the default read block size.
			lenMin = 0;
			lenMax = 0;
			readBlockMax = 131072;
			if (_channelConfigRoles == null)
				return;

			// use the Bb IQ channel since that is the main channel of all instruments (ie has more samples than RF/UW)
			TallalorVsaAssetsLib.IRoleTimeCaptureBufEx role = _channelConfigRoles[0][0] as TallalorVsaAssetsLib.IRoleTimeCaptureBufEx;
			if (role == null || !role.IsTCapSupported)
			{
				TracePrint(System.Diagnostics.TraceLevel.Info, "Hardware.FastCaptureMaxLength reports: TCapt not supported");
				return;
			}
			// Limits are made even by rounding the minimum up and the maximum down, e.g. 3 and 101
			// become 4 and 100.
			role.TCapSize(out lenMin, out lenMax);
			// ensure it is an even number
			if (lenMin % 2 != 0)
				lenMin += 1;
			if (lenMax % 2 != 0)
				lenMax -= 1;
			// check for 0 lenMax
			if (lenMax <= lenMin)
			{
				// If rounding leaves no usable span, both become 0, e.g. 5 and 5 become 6 and 4.
				lenMin = 0;
				lenMax = 0;
			}
			// The read block size is replaced only on this fully successful path.
			readBlockMax = role.ReadBlocksize;
		}
		/// <summary> return input data sample rate </summary>
		public double InputSampleRate
		{
			get
			{
				// NaN signals that no roles exist yet or the first role has no time input setup.
				if (_channelConfigRoles == null)
					return double.NaN;

				// use the Bb IQ channel since that is the main channel of all instruments (ie has more samples than RF/UW)
				AgtVsaAssetsLib.IRoleTimeInputSetup role = _channelConfigRoles[0][0] as AgtVsaAssetsLib.IRoleTimeInputSetup;
				if (role == null)
					return double.NaN;

				double sampleRate = role.DataSampleRate;
				return sampleRate;
			}
		}
		public bool FastCaptSupported
		{
			get
			{
				// Reports false before channel roles exist; otherwise asks the first role of the
				// first channel.
				if (_channelConfigRoles == null)
					return false;

				// use the Bb IQ channel since that is the main channel of all instruments (ie has more samples than RF/UW)
				TallalorVsaAssetsLib.IRoleTimeCaptureBufEx role = _channelConfigRoles[0][0] as TallalorVsaAssetsLib.IRoleTimeCaptureBufEx;
				return role.IsTCapSupported;
			}
		}

		/// <summary>
		/// Volatile because FastCaptureInProcess and ReleaseHw read it without taking _hwLock; it
		/// is set in StartFastCapt and cleared only in AbortFastCapt.
		/// </summary>
		volatile bool _fastCaptureInProcess = false;
		/// <summary>
		/// Set when ReadFastCapt starts playback so it starts only once per capture; cleared in
		/// AbortFastCapt.
		/// </summary>
		bool _readingFastCapture = false;

		public bool FastCaptureInProcess { get { return _fastCaptureInProcess; } }

		public bool FastCaptureDone
		{
			get
			{
				lock (_hwLock)
				{
					// With no capture in process this reports done at once.
					if (!_fastCaptureInProcess)
						return true;

					TallalorVsaAssetsLib.IRoleTimeCaptureBufEx role = _channelConfigRoles[0][0] as
						TallalorVsaAssetsLib.IRoleTimeCaptureBufEx;
					bool isDone = false;
					try
					{
						isDone = role.IsTCapDone;
						if (isDone)
							return true; // no need to check COM errors
					}
					catch (System.Runtime.InteropServices.COMException exc)
					{
						// The complete CAP signal isn't being passed from hardware to local.
						// The signal is complete in the hardware.
						int code = System.Runtime.InteropServices.Marshal.GetHRForException(exc);
						// These two HRESULT codes are treated as "not done yet"; any other COM
						// error is rethrown to the caller.
						if (code == 0x40201 || code == 0x40203)
						{
							// Not completed yet. Return false.
							isDone = false;
						}
						else
							throw;
					}
					return isDone;
				}
			}
		}

		/// <summary>
		/// Needs resolved channel roles; sets the capture length only when it differs, stops the
		/// running measurement, then starts the capture and marks it in process.
		/// </summary>
		public void StartFastCapt(int bufLength)
		{
			lock (_hwLock)
			{
				TallalorVsaAssetsLib.IRoleTimeCaptureBufEx role = _channelConfigRoles[0][0] as TallalorVsaAssetsLib.IRoleTimeCaptureBufEx;
				TallalorVsaAssetsLib.IRoleTimeInputData inputRole = role as TallalorVsaAssetsLib.IRoleTimeInputData;
				if (role.TCapPoints != bufLength)
					role.TCapPoints = bufLength;

				inputRole.MeasStop();

				role.StartTCap();
				_fastCaptureInProcess = true;
			}
		}

		// returns allBand bandwidth data ... starting with block number
		// block length is in hardware configuration
		public float[] ReadFastCapt(ref int fastCaptBufferPointer, int blockSize)
		{
			// Returns a single NaN while the capture is not done or once the pointer reaches the
			// end, so callers loop until they see it. With 1000 points, pointer 900 and block 256,
			// the block shrinks to 100, 200 floats (two per point) are read and the pointer moves
			// to 1000.
			TallalorVsaAssetsLib.IRoleTimeCaptureBufEx role = _channelConfigRoles[0][0] as TallalorVsaAssetsLib.IRoleTimeCaptureBufEx;

			// wait until capture is done - since there is no check in the calling code
			// The app should check this first to improve performance
			if (!FastCaptureDone)
				return new float[] { float.NaN };

			// Playback is started on the first read after a capture and stays running for later
			// reads.
			if (!_readingFastCapture)
			{
				role.StartPlayback();
				_readingFastCapture = true;
			}
			bool endOfData;
			
			int fastCaptPoints = role.TCapPoints;

			// read all data
			if (fastCaptBufferPointer >= fastCaptPoints)
				return new float[] { float.NaN };

			// recalc length if it extends past end of stream
			if (fastCaptPoints - fastCaptBufferPointer < blockSize)
				blockSize = fastCaptPoints - fastCaptBufferPointer;

			// The buffer holds two floats per point and is handed to the role by reference.
			object readBuf = new float[blockSize * 2];
			role.GetNextBlockRandom(blockSize, fastCaptBufferPointer, ref readBuf, out endOfData);

			// set up next read
			fastCaptBufferPointer += blockSize;

			return (float[])readBuf;
		}

		/// <summary>
		/// Does nothing when no capture is in process; otherwise ends playback and clears both
		/// capture flags under the lock, letting StartFastCapt begin a new capture.
		/// </summary>
		public void AbortFastCapt()
		{
			lock (_hwLock)
			{
				if (_fastCaptureInProcess)
				{
					TracePrint(System.Diagnostics.TraceLevel.Info, "Hardware.AbortFastCapt() begin");
					TallalorVsaAssetsLib.IRoleTimeCaptureBufEx role = _channelConfigRoles[0][0] as TallalorVsaAssetsLib.IRoleTimeCaptureBufEx;
					role.EndPlayback();
					_readingFastCapture = false;
					_fastCaptureInProcess = false;
					TracePrint(System.Diagnostics.TraceLevel.Info, "Hardware.AbortFastCapt() end");
				}
			}
		}
		#endregion
	}
}
