/*
 * Connects the CDMA 1xEV-DO mode's gate parameters to a dependency resolver, so that a change to
 * the radio device, interval/offset or gate source recomputes gate delay and gate length from one
 * shared table. CDMA1XEVDO_Mode_DepInfo_Helper registers every node, and each node lists its
 * superiors for the resolver. Gate delay reads column 0 of SLOT_DELAY_LENGTH and gate length reads
 * column 1, both indexed by the interval/offset enum value. An Outbound device reverts
 * interval/offset changes, and the restart nodes abort and restart the measurement.
 */
namespace BriroDor.Application.CDMA1XEVDO
{
	/// <summary>
	/// Gate length node; unlike the other nodes it lists its superiors as type-name strings, and
	/// these include gate control, gate delay compensation and RBW.
	/// </summary>
	public class CDMA1XEVDOGateLengthDepInfo : BriroDor.Measurements.SOAppsGateLengthDepInfo
	{
		public CDMA1XEVDOGateLengthDepInfo(BriroDor.InstInterfaces.IDataDictionary data) :
			base(data, m_superiors)
		{
			
		}

		/// <summary>
		/// GateLength is rewritten only when the instigator is the radio device, interval/offset or
		/// gate source node; changes from the other superiors go straight to base.Adjust. Example:
		/// interval/offset value 2 selects row 2, so GateLength becomes 0.00083333. A value outside
		/// 0 to 10 makes the array index throw IndexOutOfRangeException.
		/// </summary>
		public override void Adjust()
		{
			if (null != _dependencyResolver.Instigator)
			{
				if (_dependencyResolver.Instigator.Name == typeof(CDMA1XEVDO_Mode_RadioDeviceDepInfo).Name ||
				    _dependencyResolver.Instigator.Name == typeof(CDMA1XEVDO_Mode_PreDefinedIntervalOffsetDepInfo).Name ||
				    _dependencyResolver.Instigator.Name == typeof(CDMA1XEVDOGateSourceDepInfo).Name)
				{
					// SafeGet followed by `as` yields null when the key is absent or the type
					// differs; either null leaves GateLength unchanged.
					Keysight.SA.Data.IEnumParameter preDefinedIntervalOffset = 
						_data.SafeGet(Application.CDMA1XEVDO.NameStrings_CDMA1XEVDO_Mode.CDMA1XEVDO_Mode_PreDefinedIntervalOffset) as Keysight.SA.Data.IEnumParameter;
					
					if (null != preDefinedIntervalOffset)
					{
						Keysight.SA.Data.ITimeParameter gateLength =
							_data.SafeGet("GateLength") as Keysight.SA.Data.ITimeParameter;
						
						if (null != gateLength)
						{
							gateLength.Value = CDMA1XEVDOGateDelayDepInfo.SLOT_DELAY_LENGTH[(int)preDefinedIntervalOffset.Value, 1];
						}
					}
				}
			}
			
			base.Adjust();
		}
		
		private static string[] m_superiors =
			{
					typeof(CDMA1XEVDO_Mode_RadioDeviceDepInfo).Name, 
					typeof(CDMA1XEVDO_Mode_PreDefinedIntervalOffsetDepInfo).Name, 
					typeof(CDMA1XEVDOGateSourceDepInfo).Name,
					typeof(BriroDor.Measurements.GateControlDepInfo).Name,
					typeof(BriroDor.Measurements.GateDelayCompensationDepInfo).Name,
					typeof(BriroDor.Measurements.RbwDepInfo).Name
			   };
	}

	/// <summary>
	/// Gate delay node, built around the GateDelay parameter; it caches its parameter references at
	/// construction so that Adjust reads them directly.
	/// </summary>
	public class CDMA1XEVDOGateDelayDepInfo : global::Common.DR.DataObjDepInfo
	{
		private IMeasurement _theMeas;

		private Keysight.SA.Data.ITimeParameter m_gateDelay;
		private Keysight.SA.Data.ITimeParameter m_gateViewSweepTime;
		private Keysight.SA.Data.IEnumParameter m_preDefinedIntervalOffset;
		private Keysight.SA.Data.IEnumParameter<BriroDor.Types.TriggerSource> m_gateSource;
		private Keysight.SA.Data.IEnumParameter<BriroDor.Types.RadioDevice> m_device;
		private Keysight.SA.Data.IEnumParameter m_ACPMeasMethod;

		public CDMA1XEVDOGateDelayDepInfo(BriroDor.InstInterfaces.IDataDictionary data, IMeasurement theMeas) :
			base((Keysight.SA.Data.IParameter)data.SafeGet<Keysight.SA.Data.ITimeParameter>(
					"GateDelay"), data, m_superiors)
		{
			// For a measurement named SEM in any letter case, the node takes GateDelayDepInfo's
			// name in place of its own.
			if (theMeas.Name.ToUpper() == "SEM")
			{
				_name = typeof(BriroDor.Measurements.GateDelayDepInfo).Name;
			}
			
			m_gateDelay = data.SafeGet<Keysight.SA.Data.ITimeParameter>("GateDelay");
			m_gateViewSweepTime = data.SafeGet<Keysight.SA.Data.ITimeParameter>("GateViewSweepTime");
			m_preDefinedIntervalOffset = data.SafeGet<Keysight.SA.Data.IEnumParameter>(Application.CDMA1XEVDO.NameStrings_CDMA1XEVDO_Mode.CDMA1XEVDO_Mode_PreDefinedIntervalOffset);
			m_gateSource = data.SafeGet<Keysight.SA.Data.IEnumParameter<BriroDor.Types.TriggerSource>>("GateSource");
			m_device =  (Keysight.SA.Data.IEnumParameter<BriroDor.Types.RadioDevice>)data["Radio Device"];
			m_ACPMeasMethod = data.SafeGet<Keysight.SA.Data.IEnumParameter>(Application.CDMA1XEVDO.NameStrings_CDMA1XEVDO_Mode.CDMA1XEVDO_Mode_ACP_Meas_Method);
			
			_theMeas = theMeas;
			_data = data;
		}

		public override void Adjust()
		{
			// base.Adjust runs first; the gate is then rewritten only for an Inbound device, and
			// any other device leaves delay and sweep time untouched.
			base.Adjust();
			if (m_device.Value == BriroDor.Types.RadioDevice.Inbound)
			{
				ModifyGate();
			}
		}
		
		private void ModifyGate()
		{
			// Nothing changes unless the change has an instigator and the measurement is active.
			if (null != _dependencyResolver.Instigator
				&& _theMeas.IsActive)
			{
				// SEM and other measurements follow the same rule: External1 or External2 takes
				// the delay from column 0, and any other source sets it to zero. Example: value 6
				// with External1 gives 0.00199219.
				if (_theMeas.Name.Trim().ToUpper() == "SEM")
				{
					if (m_gateSource.Value == BriroDor.Types.TriggerSource.External1
					    || m_gateSource.Value == BriroDor.Types.TriggerSource.External2)
					{
						m_gateDelay.Value = SLOT_DELAY_LENGTH[(int)m_preDefinedIntervalOffset.Value, 0];
					}
					else
					{
						m_gateDelay.Value = 0.0;
					}
				}
				else
				{
					if (m_gateSource.Value == BriroDor.Types.TriggerSource.External1
					    || m_gateSource.Value == BriroDor.Types.TriggerSource.External2)
					{
						m_gateDelay.Value = SLOT_DELAY_LENGTH[(int)m_preDefinedIntervalOffset.Value, 0];
					}
					else
					{
						m_gateDelay.Value = 0.0;
					}
				}
				
				// Set to a fixed value whichever branch ran.
				m_gateViewSweepTime.Value = 0.0019;
			}
		}
		
		private static System.Type[] m_superiors = new System.Type[] 
		{
				typeof(CDMA1XEVDO_Mode_RadioDeviceDepInfo), 
				typeof(CDMA1XEVDO_Mode_PreDefinedIntervalOffsetDepInfo), 
				typeof(CDMA1XEVDOGateSourceDepInfo)
			};
		
		/// <summary>
		/// Rows are indexed by the interval/offset enum's integer value; column 0 is the delay and
		/// column 1 the length, matching the labels below. The array is public, static and
		/// writable, so a change to it affects both gate nodes.
		/// </summary>
		public static double[,] SLOT_DELAY_LENGTH =
			{ 
				{ 0.00199219, 0.00018229 }, 
				{ 0.00115885, 0.00018229 },
				{ 0.00166667, 0.00083333 },
				{ 0.00083333, 0.00083333 },
				{ 0.00204427, 0.00007813 },
				{ 0.00121094, 0.00007813 },
				{ 0.00199219, 0.00005208 },
				{ 0.00212240, 0.00005208 },
				{ 0.00115885, 0.00005208 },
				{ 0.00128906, 0.00005208 },
				{ 0.00166667, 0.00166667 }
			};
		
		// Idle Slot 1		 0.00199219		0.00018229
		// Idle Slot 2		 0.00115885		0.00018229
		// Access Slot 1	0.00166667		0.00083333
		// Access Slot 2	0.00083333		0.00083333
		// Access Probe 1	0.00204427		0.00007813
		// Access Probe 2	0.00121094		0.00007813
		// Traffic Slot 1	0.00199219		0.00005208
		// Traffic Slot 2	0.00212240		0.00005208
		// Traffic Slot 3	0.00115885		0.00005208
		// Traffic Slot 4	0.00128906		0.00005208
		// Traffic/Control	0.00166667		0.00166667
	}
	
	/// <summary>
	/// Interval/offset node, constructed without superiors; on its first change with an Outbound
	/// device it restores the previous value, so the offset holds only while the device is not
	/// Outbound.
	/// </summary>
	public class CDMA1XEVDO_Mode_PreDefinedIntervalOffsetDepInfo : global::Common.DR.DataObjDepInfo
	{
		private IMeasurement _theMeas;
		private Keysight.SA.Data.IEnumParameter m_preDefinedIntervalOffset;
		private Keysight.SA.Data.IEnumParameter<BriroDor.Types.RadioDevice> m_device;
		
		public CDMA1XEVDO_Mode_PreDefinedIntervalOffsetDepInfo(BriroDor.InstInterfaces.IDataDictionary data, IMeasurement theMeas) :
			base((Keysight.SA.Data.IParameter)data.SafeGet<Keysight.SA.Data.IEnumParameter>(
					Application.CDMA1XEVDO.NameStrings_CDMA1XEVDO_Mode.CDMA1XEVDO_Mode_PreDefinedIntervalOffset), data)
		{
			_theMeas = theMeas;
			_data = data;
			
			m_preDefinedIntervalOffset = data.SafeGet<Keysight.SA.Data.IEnumParameter>(Application.CDMA1XEVDO.NameStrings_CDMA1XEVDO_Mode.CDMA1XEVDO_Mode_PreDefinedIntervalOffset);
			m_device = (Keysight.SA.Data.IEnumParameter<BriroDor.Types.RadioDevice>)data["Radio Device"];
		}

		public override void FirstChange()
		{
			
			base.FirstChange();
			
			if(m_device.Value == BriroDor.Types.RadioDevice.Outbound)
			{
				m_preDefinedIntervalOffset.Value = m_preDefinedIntervalOffset.PreviousValue;
			}
		}
		
		public static string CDMA1XEVDO_Mode_PreDefinedIntervalOffsetDepInfo_Name = "CDMA1XEVDO_Mode_PreDefinedIntervalOffsetDepInfo";
	}
	
	public class CDMA1XEVDO_Mode_DepInfo_Helper
	{		
		/// <summary>
		/// The two shorter overloads pass true for any flag they omit.
		/// </summary>
		public static void AddModeDependencyInfo(global::Common.DR.DependencyResolver resolver, BriroDor.InstInterfaces.IDataDictionary data, IMeasurement theMeas)
		{
			CDMA1XEVDO_Mode_DepInfo_Helper.AddModeDependencyInfo(resolver, data, theMeas, true, true);
		}
		
		public static void AddModeDependencyInfo(global::Common.DR.DependencyResolver resolver, BriroDor.InstInterfaces.IDataDictionary data, IMeasurement theMeas, bool bHasGate)
		{
			CDMA1XEVDO_Mode_DepInfo_Helper.AddModeDependencyInfo(resolver, data, theMeas, bHasGate, true);
		}		

		/// <summary>
		/// Registers the three mode nodes, then the six gate nodes only when bHasGate is true, and
		/// then the mode restart node. The gate restart node is added only alongside the gate nodes
		/// it lists as superiors.
		/// </summary>
		public static void AddModeDependencyInfo(global::Common.DR.DependencyResolver resolver, BriroDor.InstInterfaces.IDataDictionary data, IMeasurement theMeas, bool bHasGate, bool bHasCF)
		{
			resolver.Add(new Application.CDMA1XEVDO.CDMA1XEVDO_Mode_RadioDeviceDepInfo(data));
			resolver.Add(new Application.CDMA1XEVDO.CDMA1XEVDO_Mode_PreDefinedIntervalOffsetDepInfo(data, theMeas));
			resolver.Add(new Application.CDMA1XEVDO.CDMA1XEVDO_Mode_PhysicalLayerSubTypeDepInfo(data));
			
			if (bHasGate)
			{
				resolver.Add(new Application.CDMA1XEVDO.CDMA1XEVDOGateStateDepInfo(data, theMeas));
				resolver.Add(new Application.CDMA1XEVDO.CDMA1XEVDOGateDelayDepInfo(data, theMeas));
				resolver.Add(new Application.CDMA1XEVDO.CDMA1XEVDOGateLengthDepInfo(data));
				resolver.Add(new Application.CDMA1XEVDO.CDMA1XEVDOGateViewStateDepInfo(data));
				resolver.Add(new Application.CDMA1XEVDO.CDMA1XEVDOGateSourceDepInfo(data));
				resolver.Add(new Application.CDMA1XEVDO.StateFactory_CDMA1XEVDO_ModeModeGateRestartDepInfo(theMeas));
			}
			
			resolver.Add(new Application.CDMA1XEVDO.StateFactory_CDMA1XEVDO_ModeModeRestartDepInfo(theMeas));
		}
	}
}
