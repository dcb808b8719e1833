/*
 * Builds the SEM center-frequency state factory on the shared frequency base, handing it a
 * hashtable of setting names chosen by measurement mode, a fixed false flag and the caller's
 * external-mixing flag.
 */
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.PlatformDatabase;
using Agilent.TMFramework;
using BriroDor.Types;
using Keysight.SA.InstConfInterfaces;
using Keysight.SA.Data;
using Keysight.SA.Hooks;
using System.Collections;
using Keysight.Ccl.Api.UI.Scpi;
using System.ComponentModel;

namespace BriroDor.Measurements.Sem
{
	[DesignerCategory("")]
	public class SemCenterFreqStateFactory : SharedFreqStateFactory
	{
		public SemCenterFreqStateFactory(IDataDictionary data, IApplication parentApp, MeasMode measMode, bool supportExtMixing)
			: base(data, parentApp, BuildExcludeList(measMode), false, supportExtMixing)
		{
		}

		private static Hashtable BuildExcludeList(MeasMode measMode)
		{
			Hashtable strings = new Hashtable();

			// Only NativeOffset leaves the table empty; any other mode adds both keys mapped to
			// true, so the base gets two entries.
			if (measMode != MeasMode.NativeOffset)
			{
				strings.Add("Center Frequency UI", true);
				strings.Add("Frequency Offset", true);
			}

			return strings;
		}
	}
}
