/*
 * Pushes the packed transmission-mode include mask out to the nine per-mode TMnInclude parameters.
 * TransmissionModeIncludeBitMaskDepInfo makes the DemodLTETransmissionModeInclude integer a named
 * dependency node. GeneralTMIncludeDepInfo names that node as its only superior, and in Adjust
 * reads the mask and writes each TMnInclude from the matching LteTransmissionMode flag. Both names
 * carry the same suffix, so the two must be built with an identical suffix to be linked.
 */
using Common.DR;
using BriroDor.Utils;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Measurements.Lte;


namespace BriroDor.Measurements.LteAdvEvm
{
	// TransmissionModeIncludeBitMaskDepInfo
	public class TransmissionModeIncludeBitMaskDepInfo : global::Common.DR.DataObjDepInfo
	{
		/// <summary>
		/// The name built here must equal the superior name GeneralTMIncludeDepInfo builds from the
		/// same suffix.
		/// </summary>
		public TransmissionModeIncludeBitMaskDepInfo(IDataDictionary dic, string suffixStr)
			: base(dic.SafeGet<IParameter>("DemodLTETransmissionModeInclude"), dic, null,
			string.Concat("TransmissionModeIncludeBitMaskDepInfo", suffixStr))
		{
		}
	}
	// GeneralTMIncludeDepInfo
	public class GeneralTMIncludeDepInfo : global::Common.DR.SADepInfo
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

		/// <summary>
		/// SADepInfo takes no parameter object, so this node reaches the mask and the nine include
		/// parameters only through the dictionary lookups below.
		/// </summary>
		public GeneralTMIncludeDepInfo(IDataDictionary dic, string suffixStr)
			: base(new string[] { string.Concat("TransmissionModeIncludeBitMaskDepInfo", suffixStr) },
			string.Concat("GeneralTMIncludeDepInfo", suffixStr))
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
			doAdjust(false);
		}

		/// <summary>
		/// Each flag maps to value 1 when set and 0 when clear. For example, a mask holding only
		/// the TM1 and TM3 flags sets TM1Include and TM3Include to 1 and the other seven to 0. Bits
		/// outside the nine flags have no effect.
		/// </summary>
		private void doAdjust(bool isFirstChange)
		{
			// Mask on UI to be updated
			int tempBitMap = m_TransmissionModeBitMask.Value;
			LteTransmissionMode transMask = (LteTransmissionMode)tempBitMap;
			m_TM1Include.Value = (LteInclude)(transMask.HasFlag(LteTransmissionMode.LTETransmissionMode1)? 1 : 0);
			m_TM2Include.Value = (LteInclude)(transMask.HasFlag(LteTransmissionMode.LTETransmissionMode2) ? 1 : 0);
			m_TM3Include.Value = (LteInclude)(transMask.HasFlag(LteTransmissionMode.LTETransmissionMode3) ? 1 : 0);
			m_TM4Include.Value = (LteInclude)(transMask.HasFlag(LteTransmissionMode.LTETransmissionMode4) ? 1 : 0);
			m_TM5Include.Value = (LteInclude)(transMask.HasFlag(LteTransmissionMode.LTETransmissionMode5) ? 1 : 0);
			m_TM6Include.Value = (LteInclude)(transMask.HasFlag(LteTransmissionMode.LTETransmissionMode6) ? 1 : 0);
			m_TM7Include.Value = (LteInclude)(transMask.HasFlag(LteTransmissionMode.LTETransmissionMode7) ? 1 : 0);
			m_TM8Include.Value = (LteInclude)(transMask.HasFlag(LteTransmissionMode.LTETransmissionMode8) ? 1 : 0);
			m_TM9Include.Value = (LteInclude)(transMask.HasFlag(LteTransmissionMode.LTETransmissionMode9) ? 1 : 0);
		}
	}
}
