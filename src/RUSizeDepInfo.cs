namespace BriroDor.Measurements
{
	using global::Common.DR;
	using Keysight.SA.Data;
	using BriroDor.InstInterfaces;

	/// <summary>
	/// 1. This dependency addresses the action of:
	/// -	SetRuSize
	///
	/// 2. This dependency addresses the impact on the following data objs:
	/// -	RuSize
	/// </summary>
	public class RuSizeDepInfo : DataObjDepInfo
	{
		/// <summary>
		/// Registers the RU size list with the data dictionary but no superiors and no Adjust
		/// override.
		/// </summary>
		public RuSizeDepInfo(IDataDictionary data) :
			base(DDUtil.NullCheck<ListParameter>(data, "Vector-RU Size"), data)
		{ }
	}

	/// <summary>
	/// 1. This dependency addresses the action of:
	/// -	SetMcsPerRu
	/// -	SetRuSize
	///
	/// 2. This dependency addresses the impact on the following data objs:
	/// -	McsPerRu
	/// </summary>
	public class RuMcsDepInfo : DataObjDepInfo
	{
		/// <summary>
		/// Registers the per-user, per-RU MCS list; it has no superiors.
		/// </summary>
		public RuMcsDepInfo(IDataDictionary data) :
			base(DDUtil.NullCheck<ListParameter>(data, "Vector-MCS Per each user in each RU"), data)
		{ }
	}

	/// <summary>
	/// 1. This dependency addresses the action of:
	/// -	SetResourceUnitCtrl
	///
	/// 2. This dependency addresses the impact on the following data objs:
	/// -	RuState
	/// </summary>
	public class RuStateDepInfo : DataObjDepInfo
	{
		/// <summary>
		/// Registers the RU state list; the key must match the dictionary name exactly, spaces
		/// included.
		/// </summary>
		public RuStateDepInfo(IDataDictionary data) :
			base(DDUtil.NullCheck<ListParameter>(data, "Vector-RU State"), data)
		{ }
	}
}
