/*
 * Holds one string constant naming the transmit power average type.
 */
using System.ComponentModel;

namespace BriroDor.Measurements.TxPower
{
    [DesignerCategory("")]
    public class NameStringAvg
    {
        public const string AverageType = "Average Type Txp";
    }
}
