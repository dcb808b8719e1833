/*
 * Configures a SCPI list parameter for the chosen trace data format and byte order. TraceQuery
 * calls both methods on its query and load parameters whenever the format or byte order setting
 * changes, so the two stay in step. ASCII uses separated text lists, while each binary format
 * switches to block data whose element type sets the kind of each value.
 */
using System.Text;

using BriroDor.Types;
using BriroDor.Graph;

using Keysight.Ccl.Api.UI.Scpi;
using BriroDor.Application.ResourceCatalog.files.Common;
using Keysight.SA.Data;
using ListParameter = Keysight.Ccl.Api.UI.Scpi.ListParameter;

namespace BriroDor.GPSA
{
    /// <summary>
    /// This class contains a bunch of static methods for implementing the CDF query and command data obercts.
    /// </summary>
    public class CdfScpiUtils
    {
        /// <summary>Static method to apply the data format choice to a list parameter.</summary>
        public static void UpdateDataFormat(ListParameter parm, DataFormatType formatType)
        {
            // Each handled case sets all four properties together, so no setting from an earlier
            // format survives a switch.
            switch (formatType)
            {
                case DataFormatType.Ascii:
                    parm.EnableAsciiListInput = true;
                    parm.EnableBlockInput = false;
                    parm.OutputFormat = Keysight.Ccl.Api.UI.Scpi.ListResponseFormat.AsciiSeparated;
                    parm.BlockElementType = typeof(byte);
                    break;
                // Binary32 sends integers, and TraceQuery multiplies queried values by 1000 before
                // they are sent in this format.
                case DataFormatType.Binary32:
                    parm.EnableAsciiListInput = false;
                    parm.EnableBlockInput = true;
                    parm.OutputFormat = Keysight.Ccl.Api.UI.Scpi.ListResponseFormat.BlockResponse;
                    parm.BlockElementType = typeof(int);
                    break;
                case DataFormatType.Binary32F:
                    parm.EnableAsciiListInput = false;
                    parm.EnableBlockInput = true;
                    parm.OutputFormat = Keysight.Ccl.Api.UI.Scpi.ListResponseFormat.BlockResponse;
                    parm.BlockElementType = typeof(float);
                    break;
                case DataFormatType.Binary64F:
                    parm.EnableAsciiListInput = false;
                    parm.EnableBlockInput = true;
                    parm.OutputFormat = Keysight.Ccl.Api.UI.Scpi.ListResponseFormat.BlockResponse;
                    parm.BlockElementType = typeof(double);
                    break;
                // Any other format value leaves the parameter as it was.
                default:
                    break;
            }
        }

        /// <summary>Static method to handle the byte order choice change.</summary>
        public static void ByteOrderChange(ListParameter parm, ByteOrderType newByteOrder)
        {
            // Any nonzero byte order value turns on little-endian, and only zero turns it off.
            parm.DoLittleEndian = (uint)newByteOrder != 0;
        }
    }
}
