/*
 * Folds a change to one per-mode TMnInclude parameter back into the
 * DemodLTETransmissionModeInclude bit mask. The node names the nine
 * TransmissionModeNIncludeDepInfo nodes, all with the same suffix, as superiors. In Adjust it asks
 * the resolver which node instigated the change, sets or clears that mode's flag through
 * UpdateBitMask, and writes the mask back. For modes that exclude one another (3 with 8 and 9, 5
 * with 6), it also re-reads the partner's include value, so a partner set to Exclude in the same
 * change has its bit cleared too.
 */
using Common.DR;
using BriroDor.Utils;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Measurements.Lte;

namespace BriroDor.Measurements.LteAdvEvm
{
	// GeneralTransmissionModeIncludeDepInfo
	public class GeneralTransmissionModeIncludeDepInfo : global::Common.DR.DataObjDepInfo
	{
		IIntParameter m_TransmissionModeBitMask;
		IEnumParameter m_TM1Include;
		IEnumParameter m_TM2Include;
		IEnumParameter m_TM3Include;
		IEnumParameter m_TM4Include;
		IEnumParameter m_TM5Include;
		IEnumParameter m_TM6Include;
		IEnumParameter m_TM7Include;
		IEnumParameter m_TM8Include;
		IEnumParameter m_TM9Include;

		public GeneralTransmissionModeIncludeDepInfo(IDataDictionary dic, string suffixStr)
			: base(dic.SafeGet<IParameter>("DemodLTETransmissionModeInclude"), dic,
			new string[] { string.Concat("TransmissionMode1IncludeDepInfo", suffixStr),
			string.Concat("TransmissionMode2IncludeDepInfo", suffixStr),
			string.Concat("TransmissionMode3IncludeDepInfo", suffixStr),
			string.Concat("TransmissionMode4IncludeDepInfo", suffixStr),
			string.Concat("TransmissionMode5IncludeDepInfo", suffixStr),
			string.Concat("TransmissionMode6IncludeDepInfo", suffixStr),
			string.Concat("TransmissionMode7IncludeDepInfo", suffixStr),
			string.Concat("TransmissionMode8IncludeDepInfo", suffixStr),
			string.Concat("TransmissionMode9IncludeDepInfo", suffixStr)},
			string.Concat("GeneralTransmissionModeIncludeDepInfo", suffixStr))
		{
			m_TransmissionModeBitMask = dic.SafeGet<IIntParameter>("DemodLTETransmissionModeInclude");
			m_TM1Include = dic.SafeGet<IEnumParameter>("TM1Include");
			m_TM2Include = dic.SafeGet<IEnumParameter>("TM2Include");
			m_TM3Include = dic.SafeGet<IEnumParameter>("TM3Include");
			m_TM4Include = dic.SafeGet<IEnumParameter>("TM4Include");
			m_TM5Include = dic.SafeGet<IEnumParameter>("TM5Include");
			m_TM6Include = dic.SafeGet<IEnumParameter>("TM6Include");
			m_TM7Include = dic.SafeGet<IEnumParameter>("TM7Include");
			m_TM8Include = dic.SafeGet<IEnumParameter>("TM8Include");
			m_TM9Include = dic.SafeGet<IEnumParameter>("TM9Include");
		}
		public override void Adjust()
		{
			base.Adjust();
			// If the instigator is null or not one of the nine per-mode types, the cast or the
			// type tests fail, no branch runs, and the mask is written back unchanged.
			DataObjDepInfo instigator = this._dependencyResolver.Instigator as DataObjDepInfo;

			int tempBitMap = m_TransmissionModeBitMask.Value;
			if (instigator is TransmissionMode1IncludeDepInfo)
			{
				tempBitMap = UpdateBitMask(tempBitMap, (LteInclude)m_TM1Include.Value,
					LteTransmissionMode.LTETransmissionMode1);
			}
			else if (instigator is TransmissionMode2IncludeDepInfo)
			{
				tempBitMap = UpdateBitMask(tempBitMap, (LteInclude)m_TM2Include.Value,
					LteTransmissionMode.LTETransmissionMode2);
			}
			else if (instigator is TransmissionMode3IncludeDepInfo)
			{
				// TM3 conflicts with TM8 and TM9, so their bits are refreshed from their current
				// include values as well. This keeps the mask in step when a per-mode node has
				// forced one of them to Exclude.
				tempBitMap = UpdateBitMask(tempBitMap, (LteInclude)m_TM3Include.Value,
					LteTransmissionMode.LTETransmissionMode3);
				tempBitMap = UpdateBitMask(tempBitMap, (LteInclude)m_TM8Include.Value,
					LteTransmissionMode.LTETransmissionMode8);
				tempBitMap = UpdateBitMask(tempBitMap, (LteInclude)m_TM9Include.Value,
					LteTransmissionMode.LTETransmissionMode9);
			}
			else if (instigator is TransmissionMode4IncludeDepInfo)
			{
				tempBitMap = UpdateBitMask(tempBitMap, (LteInclude)m_TM4Include.Value,
					LteTransmissionMode.LTETransmissionMode4);
			}
			else if (instigator is TransmissionMode5IncludeDepInfo)
			{
				// TM5 and TM6 exclude each other, so both bits are refreshed whichever of the two
				// was the instigator.
				tempBitMap = UpdateBitMask(tempBitMap, (LteInclude)m_TM5Include.Value,
					LteTransmissionMode.LTETransmissionMode5);
				tempBitMap = UpdateBitMask(tempBitMap, (LteInclude)m_TM6Include.Value,
					LteTransmissionMode.LTETransmissionMode6);
			}
			else if (instigator is TransmissionMode6IncludeDepInfo)
			{
				tempBitMap = UpdateBitMask(tempBitMap, (LteInclude)m_TM5Include.Value,
					LteTransmissionMode.LTETransmissionMode5);
				tempBitMap = UpdateBitMask(tempBitMap, (LteInclude)m_TM6Include.Value,
					LteTransmissionMode.LTETransmissionMode6);
			}
			else if (instigator is TransmissionMode7IncludeDepInfo)
			{
				tempBitMap = UpdateBitMask(tempBitMap, (LteInclude)m_TM7Include.Value,
					LteTransmissionMode.LTETransmissionMode7);
			}
			else if (instigator is TransmissionMode8IncludeDepInfo)
			{
				// A TM8 change refreshes the TM3 bit as well, but not the TM9 bit, which keeps its
				// previous state.
				tempBitMap = UpdateBitMask(tempBitMap, (LteInclude)m_TM8Include.Value,
					LteTransmissionMode.LTETransmissionMode8);
				tempBitMap = UpdateBitMask(tempBitMap, (LteInclude)m_TM3Include.Value,
					LteTransmissionMode.LTETransmissionMode3);
			}
			else if (instigator is TransmissionMode9IncludeDepInfo)
			{
				tempBitMap = UpdateBitMask(tempBitMap, (LteInclude)m_TM9Include.Value,
					LteTransmissionMode.LTETransmissionMode9);
				tempBitMap = UpdateBitMask(tempBitMap, (LteInclude)m_TM3Include.Value,
					LteTransmissionMode.LTETransmissionMode3);
			}
			// Written back on every Adjust, including when no branch changed the value.
			m_TransmissionModeBitMask.Value = tempBitMap;
		}
		/// <summary>
		/// Sets or clears only the flag's bits and leaves all others. For a flag value of 4, mask 3
		/// with Include becomes 7, and mask 7 with any other value becomes 3. Every value except
		/// LteInclude.Include clears the bit.
		/// </summary>
		private int UpdateBitMask(int tempBitMap, LteInclude include, LteTransmissionMode tm)
		{
			if (include == LteInclude.Include)
			{
				tempBitMap |= (int)tm;
			}
			else
			{
				tempBitMap &= (~(int)tm);
			}
			return tempBitMap;
		}
	}
}
