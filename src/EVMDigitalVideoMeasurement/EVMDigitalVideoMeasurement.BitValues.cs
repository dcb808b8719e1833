/*
 * Turns an inclusive span of an int array of bit values into either a digit string or an integer
 * that weights the bits from 2^7 downward.
 */
using System;
using System.Windows.Forms;


using BriroDor.Application;
using BriroDor.FPGA;
using BriroDor.Graph;
using BriroDor.Physics;
using BriroDor.Vsa;
using IPlatformResources = BriroDor.Common.Resources.IPlatformResources;
using ITextResources = BriroDor.Common.Resources.ITextResources;

namespace BriroDor.Measurements.EVMDigitalVideoMeasurement
{
    public partial class EVMDigitalVideoMeasurement : MeasurementBase, IIQCaptureMeasurement
    {
        private string ChangeValueToString(int[] TPS_bits, int start_index, int end_index)
        {
            // Starting from the first element means a span whose end lies below its start still
            // yields that single digit.
            string cell_id_string = TPS_bits[start_index].ToString();

            for (int index = start_index + 1; index <= end_index; index++)
                cell_id_string += TPS_bits[index];

            return cell_id_string;
        }

        private int ChangeValueToInt(int[] TPS_bits, int start_index, int end_index)
        {
            // The first bit always weighs 128, so a span is read as up to eight bits, most
            // significant first; bits 1,0,1 give 128+0+32=160.
            int value = (int)(TPS_bits[start_index] * Math.Pow(2, 7));

            for (int index = start_index + 1; index <= end_index; index++)
            {
                value += (int)(TPS_bits[index] * Math.Pow(2, 7 - (index - start_index)));
            }

            return value;
        }
    }
}
