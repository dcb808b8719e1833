/*
 * Holds the key string used to register the PvT average type parameter.
 */
using System;
using System.ComponentModel;

namespace BriroDor.Measurements.LtePvT
{
	[DesignerCategory("")]
	public class NameStringAvg
	{
		public const string AverageType = "Average Type PvT";

		public NameStringAvg()
		{
		}
	}

}
