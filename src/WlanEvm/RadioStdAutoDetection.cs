/*
 * Concrete detector that adds nothing to RadioStdAutoDetectionBase, so it uses the base's
 * acquisition setup and detection flow unchanged.
 */
using Keysight.SA.Data;
using BriroDor.DataManipulation;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.Types;
using BriroDor.Utils;

namespace BriroDor.Measurements.WlanEvm
{
	public class RadioStdAutoDetection : RadioStdAutoDetectionBase
	{
		public RadioStdAutoDetection( IMacSyncEngine theAcqEngine, IDataDictionary data )
			: base( theAcqEngine, data )
		{
		}
	}
}
