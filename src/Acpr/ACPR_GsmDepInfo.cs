/*
 * Couples the per-offset fail-condition and measurement-method settings for offsets B, C and D so
 * they act as one group, but only when the radio bandwidth is BW_8 and the device type is
 * Transmitter. Each of the six dependency-info classes is built over one parameter and a shared
 * data dictionary, and its constructor looks up the same named parameters by name. FirstChange
 * copies the currently selected offset's entry into the other two slots of the group. For the
 * method classes, Adjust also reduces slots 1 to 3 to one boolean and mirrors it into a UI enum
 * array, but only when the change came from an OffsetMethodListArrayDepInfo. Each m_superiors
 * array goes to the base constructor as the list of dependency infos the class depends on.
 */
using System;

using BriroDor.InstInterfaces;
using BriroDor.Types;

using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Acpr
{
	#region CMMB
	/// <summary>
	/// Dependency entry for the offset B fail-condition parameter. When the radio is at BW_8 and
	/// set up as a transmitter, a change to the selected offset's fail condition is spread to the
	/// other two slots of the B, C, D group so they share one setting.
	/// </summary>
	public class CMMBOffsetB_LimFailConditionArrayCoupleDepInfo : DataObjDepInfo
	{
		/// <summary>
		/// The passed parameter goes to the base as the owned data object. The other parameters are
		/// looked up by name in the same dictionary, so every class here reads and writes the same
		/// shared arrays.
		/// </summary>
		public CMMBOffsetB_LimFailConditionArrayCoupleDepInfo(IEnumParameter OffsetB_FailCondition, IDataDictionary data)
			: base(OffsetB_FailCondition, data, m_superiors)
		{
			m_cmmbRaidoBW = data.SafeGet<IEnumParameter>("Radio BW");
			m_cmmbDeviceType = data.SafeGet<IEnumParameter>("Device Type");
			// AcpSelectedOffset decides which slot is the source of the copy, whatever offset this
			// instance was built for.
			m_selectedOffset = data.SafeGet<IEnumParameter>("AcpSelectedOffset");
			m_offsetFailConditionArray = data.SafeGet<IEnumParameterArray>("AcpOffsetFailConditionArrayBS");
		}
		#region methods

		/// <summary>
		/// The switch keys on the selected offset, not on B. So whichever of B, C or D is selected
		/// becomes the source and the other two are overwritten. A, E, F and unnamed values leave
		/// the array untouched.
		/// </summary>
		public override void FirstChange()
		{
			// Any other bandwidth or device type skips the coupling, which leaves each offset's
			// fail condition independent.
			if (((CMMBModeParamStateFactory.enumRadioBW)m_cmmbRaidoBW.Value == CMMBModeParamStateFactory.enumRadioBW.BW_8) &&
				((CMMBModeParamStateFactory.enumDeviceType)m_cmmbDeviceType.Value == CMMBModeParamStateFactory.enumDeviceType.Transmitter))
			{
				Offset offs;
				offs = (Offset)m_selectedOffset.Value;
				switch (offs)
				{
					case Offset.A:
						break;
					case Offset.B:
						// Worked case with B selected: if B's numeric value is n, slots n+1 and
						// n+2 receive slot n's value. Both lines read slot n, so their order does
						// not matter.
						m_offsetFailConditionArray[(int)offs + 1].Value = m_offsetFailConditionArray[(int)offs].Value;
						m_offsetFailConditionArray[(int)offs + 2].Value = m_offsetFailConditionArray[(int)offs].Value;
						break;
					case Offset.C:
						// With C selected, the slot just below it and the slot just above it are
						// both copied from C.
						m_offsetFailConditionArray[(int)offs - 1].Value = m_offsetFailConditionArray[(int)offs].Value;
						m_offsetFailConditionArray[(int)offs + 1].Value = m_offsetFailConditionArray[(int)offs].Value;
						break;
					case Offset.D:
						// With D selected, the two slots below it receive its value, so the group
						// is filled from the top.
						m_offsetFailConditionArray[(int)offs - 2].Value = m_offsetFailConditionArray[(int)offs].Value;
						m_offsetFailConditionArray[(int)offs - 1].Value = m_offsetFailConditionArray[(int)offs].Value;
						break;
					case Offset.E:
						break;
					case Offset.F:
						break;
					default:
						break;
				}
			}
		}

		/// <summary>
		/// This coupling has no follow-up step; all of its work happens in FirstChange.
		/// </summary>
		public override void Adjust()
		{

		}

		#endregion

		// l	o	c	a	l		v	a	r	i	a	b	l	e	s
		#region local variables
		private IEnumParameter m_cmmbRaidoBW;
		private IEnumParameter m_cmmbDeviceType;
		private IEnumParameter m_selectedOffset;
		/// <summary>
		/// Shared fail-condition array, indexed by the Offset enum's numeric value; writing its
		/// entries is how the coupling takes effect.
		/// </summary>
		private IEnumParameterArray m_offsetFailConditionArray;
		#endregion
		/// <summary>
		/// This field is static because a base-constructor argument may not refer to instance
		/// fields. It names the bandwidth and device-type dependency infos this entry is declared
		/// to depend on.
		/// </summary>
		private static Type[] m_superiors = { typeof(CMMBAcprRadioBandwidthDepInfo), typeof(CMMBAcprDeviceTypeDepInfo) };

	}
	/// <summary>
	/// Same coupling as the offset B class, bound to the offset C fail-condition parameter. Its
	/// switch matches B's exactly, so either class spreads the selected value in the same way.
	/// </summary>
	public class CMMBOffsetC_LimFailConditionArrayCoupleDepInfo : DataObjDepInfo
	{
		public CMMBOffsetC_LimFailConditionArrayCoupleDepInfo(IEnumParameter OffsetC_FailCondition, IDataDictionary data)
			: base(OffsetC_FailCondition, data, m_superiors)
		{
			m_cmmbRaidoBW = data.SafeGet<IEnumParameter>("Radio BW");
			m_cmmbDeviceType = data.SafeGet<IEnumParameter>("Device Type");
			m_selectedOffset = data.SafeGet<IEnumParameter>("AcpSelectedOffset");
			m_offsetFailConditionArray = data.SafeGet<IEnumParameterArray>("AcpOffsetFailConditionArrayBS");
		}
		#region methods

		public override void FirstChange()
		{
			if (((CMMBModeParamStateFactory.enumRadioBW)m_cmmbRaidoBW.Value == CMMBModeParamStateFactory.enumRadioBW.BW_8) &&
				((CMMBModeParamStateFactory.enumDeviceType)m_cmmbDeviceType.Value == CMMBModeParamStateFactory.enumDeviceType.Transmitter))
			{
				Offset offs;
				// The raw value is cast straight to Offset; a number outside the named cases falls
				// to default and changes nothing.
				offs = (Offset)m_selectedOffset.Value;
				//指定在哪一个Offset
				switch (offs)
				{
					case Offset.A:
						break;
					case Offset.B:
						m_offsetFailConditionArray[(int)offs + 1].Value = m_offsetFailConditionArray[(int)offs].Value;
						m_offsetFailConditionArray[(int)offs + 2].Value = m_offsetFailConditionArray[(int)offs].Value;
						break;
					case Offset.C:
						m_offsetFailConditionArray[(int)offs - 1].Value = m_offsetFailConditionArray[(int)offs].Value;
						m_offsetFailConditionArray[(int)offs + 1].Value = m_offsetFailConditionArray[(int)offs].Value;
						break;
					case Offset.D:
						m_offsetFailConditionArray[(int)offs - 2].Value = m_offsetFailConditionArray[(int)offs].Value;
						m_offsetFailConditionArray[(int)offs - 1].Value = m_offsetFailConditionArray[(int)offs].Value;
						break;
					case Offset.E:
						break;
					case Offset.F:
						break;
					default:
						break;
				}
			}
		}

		public override void Adjust()
		{

		}

		#endregion

		// l	o	c	a	l		v	a	r	i	a	b	l	e	s
		#region local variables
		private IEnumParameter m_cmmbRaidoBW;
		private IEnumParameter m_cmmbDeviceType;
		private IEnumParameter m_selectedOffset;
		private IEnumParameterArray m_offsetFailConditionArray;
		#endregion
		private static Type[] m_superiors = { typeof(CMMBAcprRadioBandwidthDepInfo), typeof(CMMBAcprDeviceTypeDepInfo) };

	}
	/// <summary>
	/// Third copy of the fail-condition coupling, bound to offset D's parameter, with the same
	/// superiors and the same switch.
	/// </summary>
	public class CMMBOffsetD_LimFailConditionArrayCoupleDepInfo : DataObjDepInfo
	{
		public CMMBOffsetD_LimFailConditionArrayCoupleDepInfo(IEnumParameter OffsetD_FailCondition, IDataDictionary data)
			: base(OffsetD_FailCondition, data, m_superiors)
		{
			m_cmmbRaidoBW = data.SafeGet<IEnumParameter>("Radio BW");
			m_cmmbDeviceType = data.SafeGet<IEnumParameter>("Device Type");
			m_selectedOffset = data.SafeGet<IEnumParameter>("AcpSelectedOffset");
			m_offsetFailConditionArray = data.SafeGet<IEnumParameterArray>("AcpOffsetFailConditionArrayBS");
		}
		#region methods

		public override void FirstChange()
		{
			if (((CMMBModeParamStateFactory.enumRadioBW)m_cmmbRaidoBW.Value == CMMBModeParamStateFactory.enumRadioBW.BW_8) &&
				((CMMBModeParamStateFactory.enumDeviceType)m_cmmbDeviceType.Value == CMMBModeParamStateFactory.enumDeviceType.Transmitter))
			{
				Offset offs;
				offs = (Offset)m_selectedOffset.Value;
				switch (offs)
				{
					case Offset.A:
						break;
					case Offset.B:
						m_offsetFailConditionArray[(int)offs + 1].Value = m_offsetFailConditionArray[(int)offs].Value;
						m_offsetFailConditionArray[(int)offs + 2].Value = m_offsetFailConditionArray[(int)offs].Value;
						break;
					case Offset.C:
						m_offsetFailConditionArray[(int)offs - 1].Value = m_offsetFailConditionArray[(int)offs].Value;
						m_offsetFailConditionArray[(int)offs + 1].Value = m_offsetFailConditionArray[(int)offs].Value;
						break;
					case Offset.D:
						m_offsetFailConditionArray[(int)offs - 2].Value = m_offsetFailConditionArray[(int)offs].Value;
						m_offsetFailConditionArray[(int)offs - 1].Value = m_offsetFailConditionArray[(int)offs].Value;
						break;
					case Offset.E:
						break;
					case Offset.F:
						break;
					default:
						break;
				}
			}
		}

		public override void Adjust()
		{

		}

		#endregion

		// l	o	c	a	l		v	a	r	i	a	b	l	e	s
		#region local variables
		private IEnumParameter m_cmmbRaidoBW;
		private IEnumParameter m_cmmbDeviceType;
		private IEnumParameter m_selectedOffset;
		private IEnumParameterArray m_offsetFailConditionArray;
		#endregion
		private static Type[] m_superiors = { typeof(CMMBAcprRadioBandwidthDepInfo), typeof(CMMBAcprDeviceTypeDepInfo) };

	}

	/// <summary>
	/// Dependency entry for offset B's measurement method, held as one boolean per offset in
	/// AcpOffsetMethodArrayBS. Unlike the fail-condition classes, its FirstChange writes only when
	/// B itself is selected. Its Adjust keeps slots 1 to 3 in agreement and mirrors them into the
	/// UI array.
	/// </summary>
	public class CMMBOffsetB_MeasMethodArrayCoupleDepInfo : DataObjDepInfo
	{
		public CMMBOffsetB_MeasMethodArrayCoupleDepInfo(IBooleanParameter OffsetB_MeasMethod, IDataDictionary data)
			: base(OffsetB_MeasMethod, data, m_superiors)
		{
			m_cmmbRaidoBW = data.SafeGet<IEnumParameter>("Radio BW");
			m_cmmbDeviceType = data.SafeGet<IEnumParameter>("Device Type");
			m_selectedOffset = data.SafeGet<IEnumParameter>("AcpSelectedOffset");
			m_offsetMeasMethodArray = data.SafeGet<IBooleanParameterArray>("AcpOffsetMethodArrayBS");
		}
		#region methods

		/// <summary>
		/// Only the B case writes, copying B's boolean to the next two slots. When C or D is
		/// selected this method does nothing, and the C and D classes cover those cases.
		/// </summary>
		public override void FirstChange()
		{
			if (((CMMBModeParamStateFactory.enumRadioBW)m_cmmbRaidoBW.Value == CMMBModeParamStateFactory.enumRadioBW.BW_8) &&
				((CMMBModeParamStateFactory.enumDeviceType)m_cmmbDeviceType.Value == CMMBModeParamStateFactory.enumDeviceType.Transmitter))
			{
				Offset offs;
				offs = (Offset)m_selectedOffset.Value;
				switch (offs)
				{
					case Offset.A:
						break;
					case Offset.B:
						m_offsetMeasMethodArray[(int)offs + 1].Value = m_offsetMeasMethodArray[(int)offs].Value;
						m_offsetMeasMethodArray[(int)offs + 2].Value = m_offsetMeasMethodArray[(int)offs].Value;
						break;
					case Offset.C:
						break;
					case Offset.D:
						break;
					case Offset.E:
						break;
					case Offset.F:
						break;
					default:
						break;
				}
			}
		}

		/// <summary>
		/// Second phase, run under the same BW_8 and transmitter guard. It acts only when the
		/// change that started resolution came from an OffsetMethodListArrayDepInfo, so changes
		/// from other sources are not folded.
		/// </summary>
		public override void Adjust()
		{
			if (((CMMBModeParamStateFactory.enumRadioBW)m_cmmbRaidoBW.Value == CMMBModeParamStateFactory.enumRadioBW.BW_8) &&
				((CMMBModeParamStateFactory.enumDeviceType)m_cmmbDeviceType.Value == CMMBModeParamStateFactory.enumDeviceType.Transmitter))
			{
				DependencyInfo depInfo;
				ParameterArrayDepInfo paraArray;
				depInfo = _dependencyResolver.Instigator;
				paraArray = _dependencyResolver.Instigator as ParameterArrayDepInfo;
				// The as-cast gives null for any instigator that is not a ParameterArrayDepInfo.
				// Together with the is test, this limits the fold to instigators that are
				// OffsetMethodListArrayDepInfo.
				if ((paraArray != null) && (paraArray is OffsetMethodListArrayDepInfo))
				{
					bool bRRC;
					// Folding rule: the group stays RRC only if all three slots are true. For
					// example, true, false, true gives false, so slots 1, 2 and 3 all become
					// false; one false entry pulls the whole group down.
					bRRC = (m_offsetMeasMethodArray[1].Value && m_offsetMeasMethodArray[2].Value && m_offsetMeasMethodArray[3].Value);
					m_offsetMeasMethodArray[1].Value = bRRC;
					m_offsetMeasMethodArray[2].Value = bRRC;
					m_offsetMeasMethodArray[3].Value = bRRC;
					//UI
					IEnumParameterArray offsetMethodArray;
					// The UI copy is fetched without a type argument. If the as-cast gives null,
					// only the boolean array is updated.
					offsetMethodArray = _data.SafeGet("AcpOffsetMethodArrayBS_UI") as IEnumParameterArray;
					if (offsetMethodArray != null)
					{
						// Each boolean maps true to OffsetMethod.RRC and false to
						// OffsetMethod.IBW. Since slots 1 to 3 were just set to the same value,
						// the three UI entries end up equal.
						if (m_offsetMeasMethodArray[1].Value)
						{
							offsetMethodArray[1].Value = OffsetMethod.RRC;
						}
						else
						{
							offsetMethodArray[1].Value = OffsetMethod.IBW;
						}
						if (m_offsetMeasMethodArray[2].Value)
						{
							offsetMethodArray[2].Value = OffsetMethod.RRC;
						}
						else
						{
							offsetMethodArray[2].Value = OffsetMethod.IBW;
						}
						if (m_offsetMeasMethodArray[3].Value)
						{
							offsetMethodArray[3].Value = OffsetMethod.RRC;
						}
						else
						{
							offsetMethodArray[3].Value = OffsetMethod.IBW;
						}
					}
				}
			}
		}

		#endregion

		// l	o	c	a	l		v	a	r	i	a	b	l	e	s
		#region local variables
		private IEnumParameter m_cmmbRaidoBW;
		private IEnumParameter m_cmmbDeviceType;
		private IEnumParameter m_selectedOffset;
		/// <summary>
		/// One boolean per offset; the UI mapping in Adjust reads true as RRC and false as IBW.
		/// </summary>
		private IBooleanParameterArray m_offsetMeasMethodArray;
		#endregion
		/// <summary>
		/// Besides bandwidth and device type, this entry lists the C and D method classes as
		/// superiors, and each of those lists this class in turn.
		/// </summary>
		private static Type[] m_superiors = { typeof(CMMBAcprRadioBandwidthDepInfo), typeof(CMMBOffsetC_MeasMethodArrayCoupleDepInfo), typeof(CMMBOffsetD_MeasMethodArrayCoupleDepInfo), typeof(CMMBAcprDeviceTypeDepInfo) };

	}

	/// <summary>
	/// Offset C's measurement-method coupling. FirstChange acts only when C is selected, copying
	/// C's value to the slots on either side of it. Adjust performs the same fold as the B class.
	/// </summary>
	public class CMMBOffsetC_MeasMethodArrayCoupleDepInfo : DataObjDepInfo
	{
		public CMMBOffsetC_MeasMethodArrayCoupleDepInfo(IBooleanParameter OffsetC_MeasMethod, IDataDictionary data)
			: base(OffsetC_MeasMethod, data, m_superiors)
		{
			m_cmmbRaidoBW = data.SafeGet<IEnumParameter>("Radio BW");
			m_cmmbDeviceType = data.SafeGet<IEnumParameter>("Device Type");
			m_selectedOffset = data.SafeGet<IEnumParameter>("AcpSelectedOffset");
			m_offsetMeasMethodArray = data.SafeGet<IBooleanParameterArray>("AcpOffsetMethodArrayBS");
		}
		#region methods

		public override void FirstChange()
		{
			if (((CMMBModeParamStateFactory.enumRadioBW)m_cmmbRaidoBW.Value == CMMBModeParamStateFactory.enumRadioBW.BW_8) &&
				((CMMBModeParamStateFactory.enumDeviceType)m_cmmbDeviceType.Value == CMMBModeParamStateFactory.enumDeviceType.Transmitter))
			{
				Offset offs;
				offs = (Offset)m_selectedOffset.Value;
				switch (offs)
				{
					case Offset.A:
						break;
					case Offset.B:
						break;
					case Offset.C:
						// Example: if C's numeric value is m, slots m-1 and m+1 take slot m's
						// boolean. Choosing RRC on C therefore sets both neighbouring slots to
						// true as well.
						m_offsetMeasMethodArray[(int)offs - 1].Value = m_offsetMeasMethodArray[(int)offs].Value;
						m_offsetMeasMethodArray[(int)offs + 1].Value = m_offsetMeasMethodArray[(int)offs].Value;
						break;
					case Offset.D:
						break;
					case Offset.E:
						break;
					case Offset.F:
						break;
					default:
						break;
				}
			}
		}

		/// <summary>
		/// The fold is the same as in the B and D classes, so whichever method class runs it, slots
		/// 1 to 3 end up with the same value.
		/// </summary>
		public override void Adjust()
		{
			if (((CMMBModeParamStateFactory.enumRadioBW)m_cmmbRaidoBW.Value == CMMBModeParamStateFactory.enumRadioBW.BW_8) &&
				((CMMBModeParamStateFactory.enumDeviceType)m_cmmbDeviceType.Value == CMMBModeParamStateFactory.enumDeviceType.Transmitter))
			{
				DependencyInfo depInfo;
				ParameterArrayDepInfo paraArray;
				depInfo = _dependencyResolver.Instigator;
				paraArray = _dependencyResolver.Instigator as ParameterArrayDepInfo;
				if ((paraArray != null) && (paraArray is OffsetMethodListArrayDepInfo))
				{
					bool bRRC;
					bRRC = (m_offsetMeasMethodArray[1].Value && m_offsetMeasMethodArray[2].Value && m_offsetMeasMethodArray[3].Value);
					m_offsetMeasMethodArray[1].Value = bRRC;
					m_offsetMeasMethodArray[2].Value = bRRC;
					m_offsetMeasMethodArray[3].Value = bRRC;
					//UI
					IEnumParameterArray offsetMethodArray;
					offsetMethodArray = _data.SafeGet("AcpOffsetMethodArrayBS_UI") as IEnumParameterArray;
					if (offsetMethodArray != null)
					{
						if (m_offsetMeasMethodArray[1].Value)
						{
							offsetMethodArray[1].Value = OffsetMethod.RRC;
						}
						else
						{
							offsetMethodArray[1].Value = OffsetMethod.IBW;
						}
						if (m_offsetMeasMethodArray[2].Value)
						{
							offsetMethodArray[2].Value = OffsetMethod.RRC;
						}
						else
						{
							offsetMethodArray[2].Value = OffsetMethod.IBW;
						}
						if (m_offsetMeasMethodArray[3].Value)
						{
							offsetMethodArray[3].Value = OffsetMethod.RRC;
						}
						else
						{
							offsetMethodArray[3].Value = OffsetMethod.IBW;
						}
					}
				}
			}
		}

		#endregion

		// l	o	c	a	l		v	a	r	i	a	b	l	e	s
		#region local variables
		private IEnumParameter m_cmmbRaidoBW;
		private IEnumParameter m_cmmbDeviceType;
		private IEnumParameter m_selectedOffset;
		private IBooleanParameterArray m_offsetMeasMethodArray;
		#endregion
		/// <summary>
		/// Lists the B and D method classes alongside bandwidth and device type, matching how those
		/// classes list this one.
		/// </summary>
		private static Type[] m_superiors = { typeof(CMMBAcprRadioBandwidthDepInfo), typeof(CMMBOffsetB_MeasMethodArrayCoupleDepInfo), typeof(CMMBOffsetD_MeasMethodArrayCoupleDepInfo), typeof(CMMBAcprDeviceTypeDepInfo) };

	}
	/// <summary>
	/// Offset D's measurement-method coupling. FirstChange acts only when D is selected, and Adjust
	/// repeats the same all-true fold and UI mirroring.
	/// </summary>
	public class CMMBOffsetD_MeasMethodArrayCoupleDepInfo : DataObjDepInfo
	{
		public CMMBOffsetD_MeasMethodArrayCoupleDepInfo(IBooleanParameter OffsetD_MeasMethod, IDataDictionary data)
			: base(OffsetD_MeasMethod, data, m_superiors)
		{
			m_cmmbRaidoBW = data.SafeGet<IEnumParameter>("Radio BW");
			m_cmmbDeviceType = data.SafeGet<IEnumParameter>("Device Type");
			m_selectedOffset = data.SafeGet<IEnumParameter>("AcpSelectedOffset");
			m_offsetMeasMethodArray = data.SafeGet<IBooleanParameterArray>("AcpOffsetMethodArrayBS");
		}
		#region methods

		public override void FirstChange()
		{
			if (((CMMBModeParamStateFactory.enumRadioBW)m_cmmbRaidoBW.Value == CMMBModeParamStateFactory.enumRadioBW.BW_8) &&
				((CMMBModeParamStateFactory.enumDeviceType)m_cmmbDeviceType.Value == CMMBModeParamStateFactory.enumDeviceType.Transmitter))
			{
				Offset offs;
				offs = (Offset)m_selectedOffset.Value;
				switch (offs)
				{
					case Offset.A:
						break;
					case Offset.B:
						break;
					case Offset.C:
						break;
					case Offset.D:
						// With D selected, the two slots below it take D's boolean, so one choice
						// on D sets the whole group.
						m_offsetMeasMethodArray[(int)offs - 2].Value = m_offsetMeasMethodArray[(int)offs].Value;
						m_offsetMeasMethodArray[(int)offs - 1].Value = m_offsetMeasMethodArray[(int)offs].Value;
						break;
					case Offset.E:
						break;
					case Offset.F:
						break;
					default:
						break;
				}
			}
		}

		/// <summary>
		/// The fold and UI mirroring are the same as in the B and C classes, under the same guard
		/// and instigator test.
		/// </summary>
		public override void Adjust()
		{
			if (((CMMBModeParamStateFactory.enumRadioBW)m_cmmbRaidoBW.Value == CMMBModeParamStateFactory.enumRadioBW.BW_8) &&
				((CMMBModeParamStateFactory.enumDeviceType)m_cmmbDeviceType.Value == CMMBModeParamStateFactory.enumDeviceType.Transmitter))
			{
				DependencyInfo depInfo;
				ParameterArrayDepInfo paraArray;
				depInfo = _dependencyResolver.Instigator;
				paraArray = _dependencyResolver.Instigator as ParameterArrayDepInfo;
				if ((paraArray != null) && (paraArray is OffsetMethodListArrayDepInfo))
				{
					bool bRRC;
					bRRC = (m_offsetMeasMethodArray[1].Value && m_offsetMeasMethodArray[2].Value && m_offsetMeasMethodArray[3].Value);
					m_offsetMeasMethodArray[1].Value = bRRC;
					m_offsetMeasMethodArray[2].Value = bRRC;
					m_offsetMeasMethodArray[3].Value = bRRC;
					//UI
					IEnumParameterArray offsetMethodArray;
					offsetMethodArray = _data.SafeGet("AcpOffsetMethodArrayBS_UI") as IEnumParameterArray;
					if (offsetMethodArray != null)
					{
						if (m_offsetMeasMethodArray[1].Value)
						{
							offsetMethodArray[1].Value = OffsetMethod.RRC;
						}
						else
						{
							offsetMethodArray[1].Value = OffsetMethod.IBW;
						}
						if (m_offsetMeasMethodArray[2].Value)
						{
							offsetMethodArray[2].Value = OffsetMethod.RRC;
						}
						else
						{
							offsetMethodArray[2].Value = OffsetMethod.IBW;
						}
						if (m_offsetMeasMethodArray[3].Value)
						{
							offsetMethodArray[3].Value = OffsetMethod.RRC;
						}
						else
						{
							offsetMethodArray[3].Value = OffsetMethod.IBW;
						}
					}
				}
			}
		}

		#endregion

		// l	o	c	a	l		v	a	r	i	a	b	l	e	s
		#region local variables
		private IEnumParameter m_cmmbRaidoBW;
		private IEnumParameter m_cmmbDeviceType;
		private IEnumParameter m_selectedOffset;
		private IBooleanParameterArray m_offsetMeasMethodArray;
		#endregion
		/// <summary>
		/// Lists the B and C method classes alongside bandwidth and device type.
		/// </summary>
		private static Type[] m_superiors = { typeof(CMMBAcprRadioBandwidthDepInfo), typeof(CMMBOffsetB_MeasMethodArrayCoupleDepInfo), typeof(CMMBOffsetC_MeasMethodArrayCoupleDepInfo), typeof(CMMBAcprDeviceTypeDepInfo) };

	}
	#endregion
}
