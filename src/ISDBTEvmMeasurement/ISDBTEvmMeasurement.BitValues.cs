/*
 * Two helpers read an inclusive run of entries from a bit array, either as concatenated digit text
 * or as an integer with the first entry most significant.
 */
using System;
using System.Windows;
using BriroDor.Application;
using BriroDor.BackusDsp;
using BriroDor.Data;
using BriroDor.Dsp;
using BriroDor.Instrument;
using BriroDor.Interfaces;
using BriroDor.Types;
using BriroDor.Vsa;
using Agilent.TMFramework.DataVisualization;



namespace BriroDor.Measurements.ISDBTEvmMeasurement
{
    /// <summary>
    /// ISDBT Evm  measurement
    /// </summary>
    public partial class ISDBTEvmMeasurement : MeasurementBase, IIQCaptureMeasurement
    {
        private string ChangeValueToString(Int32[] bits, int start_index, int end_index)
        {
            string bitvalue;
            // The first entry is read before the loop, so start must be a valid index; if end is
            // before start, only that entry comes back.
            bitvalue = bits[start_index].ToString();
 
            for (int i=start_index+1; i <= end_index; i++)
            {
                bitvalue += bits[i].ToString();
            }
            return bitvalue;


        }
        private int ChangeValueToInt(Int32[] bits, int start_index, int stop_index)
        {
            int value = 0;
            int symbols = 0;
            // This is the exponent of the first entry; for bits {1,0,1} from 0 to 2, the weights
            // are 4, 2 and 1, giving 5.
            symbols = stop_index-start_index;
            for (int i = start_index; i <= stop_index; i++)
            {
                value = value + (int)(bits[i]*Math.Pow(2,(double)(symbols-(i-start_index))));
            }
            return value;


        }
    }
}
