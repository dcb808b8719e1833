/*
 * Dependency wrappers for the Orfs measurement setup enums. OrfsMeasSetupParamDepInfo undoes a
 * change to its parameter when the measurement method and type form a disallowed pair. The other
 * three classes only register one enum parameter with the base class.
 */
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Resources;
using System.Windows.Forms;
using Common;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.FPGA;
using BriroDor.GpsaEngine;
using BriroDor.GpsaTypes;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using static BriroDor.MAC.Orfs;
using BriroDor.PlatformDatabase;
using BriroDor.Dsp;
using BriroDor.Graph.DrawEngine.Wpf;
using BriroDor.InternalSource;

namespace BriroDor.Measurements.Orfs
{
    using MeasType = BriroDor.MAC.Orfs.MeasType;
	public class OrfsMeasSetupParamDepInfo : DataObjDepInfo
	{
		protected IEnumParameter m_parameter;
		protected IEnumParameter m_measMethod;
		protected IEnumParameter m_measType;


		public OrfsMeasSetupParamDepInfo(IEnumParameter param, IDataDictionary dic, string name)
			: base(param, dic)
		{
			_name = name;
			m_parameter = param;
			// Method and type are looked up once here and read on every FirstChange.
			m_measMethod = DDUtil.NullCheck(dic, "MeasMethod") as IEnumParameter;
			m_measType = DDUtil.NullCheck(dic, "MeasType") as IEnumParameter;
		}


		public override void FirstChange()
		{
			MeasMethod measMethod = (MeasMethod)m_measMethod.Value;
			MeasType measType = (MeasType)m_measType.Value;
			// The disallowed pairs are SINGLEBURSTSLOT with HIGHSPEED, and MULTIBURSTSYNCHOPPING
			// with NORMAL or HIGHSPEED. For those the parameter returns to its previous value;
			// every other pair keeps the change.
			if ((measMethod == MeasMethod.SINGLEBURSTSLOT && measType == MeasType.HIGHSPEED) ||
				(measMethod == MeasMethod.MULTIBURSTSYNCHOPPING && (measType == MeasType.NORMAL || measType == MeasType.HIGHSPEED)))
			{
				m_parameter.Value = m_parameter.PreviousValue;
			}
		}
	}
	public class MeasMethodDepInfo : DataObjDepInfo
	{
		public MeasMethodDepInfo(string name, IEnumParameter measMethod)
			: base(measMethod, (string[])null, name)
		{
		}
	}

	public class MeasTypeDepInfo : DataObjDepInfo
	{
		public MeasTypeDepInfo(string name, IEnumParameter measType)
			: base(measType, (string[])null, name)
		{
		}
	}

	public class PowRefCarrTypeDepInfo : DataObjDepInfo
	{
		/// <summary>
		/// The parameter is taken from the dictionary under PowRefCarrierType, with no superiors or
		/// name passed.
		/// </summary>
		public PowRefCarrTypeDepInfo(IDataDictionary dict)
			: base(dict.SafeGet<IEnumParameter>("PowRefCarrierType"))
		{
		}
	}
}
