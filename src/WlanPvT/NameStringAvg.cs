/*
 * Holds the key string that StateFactoryAverage assigns to its PvT average-type parameter.
 */
using System;
using System.ComponentModel;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.WlanPvT
{
	[DesignerCategory("")]
	public class NameStringAvg
	{
		public const string AverageType = "Average Type PvT";
	}
}
