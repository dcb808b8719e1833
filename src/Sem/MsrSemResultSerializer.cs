/*
 * Extends the SEM result serializer for MSR: after the base results are added, result blocks 13
 * and 16 are taken from the held measurement when it is an MsrSem, and are skipped otherwise.
 */
using System;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Application.Controls;
using BriroDor.Measurements.Msr;

namespace BriroDor.Measurements.Sem
{
	class MsrSemResultSerializer : SemMeasResultSerializer
	{
		public MsrSemResultSerializer(Object measSyncObject,
										string[] keys, 
										DataDictionary dic,
										string appName, 
										string measName,
										SemMeasurement theMeas)
			: base(measSyncObject, keys, dic, appName, measName, theMeas)
		{ }

		protected override void AddResults()
		{
			base.AddResults();
			MsrSem measSem = m_semMeasurement as MsrSem;
			if (measSem != null)
			{
				AddMeasResult(13, measSem.ScpiIndex13Results());
				AddMeasResult(16, measSem.ScpiIndex16Results());
			}
		}
	}
}
