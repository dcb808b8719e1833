using System;
using Keysight.SA.Data;
using Common.DR;
using Keysight.Ccl.Api.UI;
using BriroDor.Vsa;
using BriroDor.InstInterfaces;
using BriroDor.Vsa.HardwareExtensions.Interfaces;

namespace BriroDor.Measurements
{
	// Utility class for the Max SEM DepInfo classes. 
	public class SpurDepInfoUtilities
	{
		// This method will set the start and stop frequency based on the center frequency and span taking in account Freq-0, Freq-Min and Freq-Max
		public static void SetStartFreqAndStopFreq(IFrequencyParameter CenterFrequencyHW, IFrequencyParameter Span, IFrequencyParameter StartFrequency, IFrequencyParameter StopFrequency)
		{
            // Clamp the span so the start and stop frequencies both stay inside their min and max.
            // Example: center 1 GHz, span 3 GHz, start min 0 gives start -500 MHz, so span becomes
            // 2 GHz.
            double TempStart = CenterFrequencyHW.Value - Span.Value / 2;
            double TempStop = CenterFrequencyHW.Value + Span.Value / 2;
            
            if (TempStart < StartFrequency.MinValue) 
            {
			    Span.Value = (CenterFrequencyHW.Value - StartFrequency.MinValue) * 2;
            }
            // Checked after the start clamp, so when both ends overflow the narrower of the two
            // spans is kept.
            if (TempStop > StopFrequency.MaxValue) 
            {
			    Span.Value = Math.Min(Span.Value, (StopFrequency.MaxValue - CenterFrequencyHW.Value) * 2);
            }

			// Both ends are recomputed from the final span, so they stay centered on the center
			// frequency.
			StopFrequency.Value = CenterFrequencyHW.Value + Span.Value / 2;
			StartFrequency.Value = CenterFrequencyHW.Value - Span.Value / 2;
         }
	}
}
