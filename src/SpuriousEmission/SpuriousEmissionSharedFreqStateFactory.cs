/*
 * Supplies the spurious emission measurement's shared frequency state factory without adding
 * anything of its own. Its constructor passes the state dictionary, parent application,
 * ParmsToExclude table and the baseband IQ and external mixing support flags straight to
 * SharedFreqStateFactory.
 */
using System.Collections;
using System.ComponentModel;

using BriroDor.Utils;
using BriroDor.Dsp;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.MAC;
using BriroDor.Application;
using BriroDor.Measurements;

namespace BriroDor.Measurements.SpuriousEmission
{
	/// <summary>
	/// Summary description for SpuriousEmissionSharedFreqStateFactory.
	/// </summary>
	[DesignerCategory("")]
	public class SpuriousEmissionSharedFreqStateFactory : SharedFreqStateFactory
	{
		public SpuriousEmissionSharedFreqStateFactory(
			IDataDictionary state,
			IApplication parent,
			Hashtable ParmsToExclude,
			bool supportBBIQ,
			bool supportExtMixing) :
			base (state, parent, ParmsToExclude, supportBBIQ, supportExtMixing)
		{
		}
	}
}
