/*
 * Registers the physical layer subtype parameter as a dependency node with an empty superiors
 * list, so no other node drives it; the mode restart node lists it as a superior, so subtype
 * changes lead to a restart.
 */
using BriroDor.InstConfInterfaces;
using BriroDor.InstInterfaces;

namespace BriroDor.Application.CDMA1XEVDO
{
    #region CDMA1XEVDO_Mode_PhysicalLayerSubtype
    public class CDMA1XEVDO_Mode_PhysicalLayerSubTypeDepInfo : global::Common.DR.DataObjDepInfo
    {
		private Keysight.SA.Data.IEnumParameter m_physicalLayerSubType;
		
		public CDMA1XEVDO_Mode_PhysicalLayerSubTypeDepInfo(IDataDictionary data) :
			base((Keysight.SA.Data.IParameter)data.SafeGet<Keysight.SA.Data.IEnumParameter>(
					Application.CDMA1XEVDO.NameStrings_CDMA1XEVDO_Mode.CDMA1XEVDO_Mode_PhysicalLayerSubType), data, m_superiors)
		{
			m_physicalLayerSubType = data.SafeGet<Keysight.SA.Data.IEnumParameter>(Application.CDMA1XEVDO.NameStrings_CDMA1XEVDO_Mode.CDMA1XEVDO_Mode_PhysicalLayerSubType);
		}
		
		private static System.Type[] m_superiors = new System.Type[] {  };
    }
    #endregion
}
