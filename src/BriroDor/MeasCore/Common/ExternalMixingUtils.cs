/*
 * Presets a parameter when the external mixing band changes. ExtMixPresetDepInfo is built for one
 * target key, lists "ExtMixBand" as its only key, and names itself with the class name plus the
 * target key. Its Adjust hands the key to PresetDataObject, which presets the target only when
 * "Input Port" is ExternalMix and the resolver is not doing a file-sequential or catalog load.
 */
using BriroDor.InstInterfaces;
using Common.DR;

namespace BriroDor.MeasCore.Common
{
	public class ExtMixPresetDepInfo : DataObjDepInfo
	{
		private readonly string _keyOfTargetDataObject;

		public ExtMixPresetDepInfo(string keyOfTargetDataObject, IDataDictionary data)
			: base(data.SafeGet<Keysight.SA.Data.IParameter>(keyOfTargetDataObject),
				   data,
				   new[] { "ExtMixBand" },
				   typeof(ExtMixPresetDepInfo).Name + keyOfTargetDataObject)
		{
			_keyOfTargetDataObject = keyOfTargetDataObject;
		}

		public override void Adjust()
		{
			ExternalMixingUtils.PresetDataObject(_keyOfTargetDataObject, _data, _dependencyResolver);
		}
	}

	public static class ExternalMixingUtils
	{
		public static void PresetDataObject(string keyOfTargeDataObject,
											IDataDictionary data,
											IDependencyResolver dependencyResolver)
		{
			var inputPort = data.SafeGet<Keysight.SA.Data.EnumParameter>("Input Port");
			// During those two load types no preset runs, so the values being loaded are left as
			// loaded.
			bool isolationRestore = dependencyResolver.ResolveType.Equals(BriroDor.Types.DependencyResolveType.FileSequentialLoad) ||
									dependencyResolver.ResolveType.Equals(BriroDor.Types.DependencyResolveType.CatalogLoad);

			if (!isolationRestore && Equals(inputPort.Value, BriroDor.Types.SignalInput.ExternalMix))
			{
				var obj = data.SafeGet<Keysight.SA.Data.IParameter>(keyOfTargeDataObject);
				obj.Preset();
			}
		}
	}
}
