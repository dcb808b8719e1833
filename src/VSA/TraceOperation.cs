/*
 * Holds the delegates that set up and update a trace view, in plain, non-Bebop and CrossCC
 * variants. It also holds the default Y coordinate type and a flag saying whether the non-Bebop
 * parameter is needed.
 */
using BriroDor.Types;
using System;
using BriroDor.InstInterfaces;
using System.Collections;
using System.Collections.Generic;

namespace BriroDor.Measurements.VSA {
	public class TraceOperation {
		public Action<ITraceView, IDataDictionary, IDictionary, int> Setup { get; set; }
		public Action<ITraceView, IDataDictionary, IDictionary, IDictionary, int> SetupNonBebop { get; set; }
		public Action<ITraceView, IDataDictionary, IDictionary, IDictionary, int> Update { get; set; }
		public Action<ITraceView, IDataDictionary, IDictionary, IDictionary, IDictionary, int> UpdateNonBebop { get; set; }
		public Action<ITraceView, IDataDictionary, IDictionary[]> SetupCrossCC { get; set; }
		public Action<ITraceView, IDataDictionary, IDictionary[], List<Hashtable>> UpdateCrossCC { get; set; }
		/// <summary>
		/// Backing field of IsNonBebopParameterNeeded. It is false until it is set.
		/// </summary>
		bool isNonBebopParameterNeeded;
		public YCoordinateType DefaultYCoordinate { get; set; }

		public bool IsNonBebopParameterNeeded {
			get {
				return isNonBebopParameterNeeded;
			}
			set {
				isNonBebopParameterNeeded = value; 
			}
		}

	}
}
