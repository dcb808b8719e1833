/*
 * Converts between ACP offsets and channel names of the form Channel<letter>_<Lower|Upper>, and
 * merges absolute and relative limits into one limit. CreateOffsetName builds these names from an
 * offset and a side, and the two Extract methods parse them back. The name format must therefore
 * stay the same in all three. A carrier is recognised only by a name that starts with Carrier.
 */
namespace BriroDor.Measurements.Acpr
{
    using System;
    using System.Text;

    using BriroDor.Application;
    using BriroDor.InstInterfaces;

    public class AcprUtil
    {
        /// <summary>
        /// And takes the larger of the two limits and Or takes the smaller. For example, abs -30
        /// and rel -45 give -30 under And and -45 under Or. Any other condition value skips every
        /// case and returns 0.0.
        /// </summary>
        public static double CalcLimitValue(double absLimit, double relLimit, FailCondition failCondition)
        {
            var result = 0.0;
            switch (failCondition)
            {
                case FailCondition.And:
                    result = absLimit < relLimit ? relLimit : absLimit;
                    break;
                case FailCondition.Or:
                    result = absLimit > relLimit ? relLimit : absLimit;
                    break;
                case FailCondition.Absolute:
                    result = absLimit;
                    break;
                case FailCondition.Relative:
                    result = relLimit;
                    break;
            }
            return result;
        }

        /// <summary>
        /// Offset.C with Pos gives ChannelC_Upper. Side Both throws in GetSideString, so each name
        /// covers a single side.
        /// </summary>
        public static string CreateOffsetName(Offset offset, OffsetSideSelection offsetSideSelection)
        {
            var sb = new StringBuilder();
            sb.Append("Channel");
            sb.Append(GetOffsetString(offset));
            sb.Append("_");
            sb.Append(GetSideString(offsetSideSelection));
            return sb.ToString();
        }

        private static string GetSideString(OffsetSideSelection offsetSideSelection)
        {
            var result = "";
            switch (offsetSideSelection)
            {
                case OffsetSideSelection.Neg:
                    result = "Lower";
                    break;
                case OffsetSideSelection.Pos:
                    result = "Upper";
                    break;
                case OffsetSideSelection.Both:
                    throw new ArgumentOutOfRangeException("Both is not supported in this method.");
                default:
                    throw new ArgumentOutOfRangeException("offsetSideSelection");
            }
            return result;
        }

        private static string GetOffsetString(Offset offset)
        {
            var result = "";
            switch (offset)
            {
                case Offset.A:
                    result = "A";
                    break;
                case Offset.B:
                    result = "B";
                    break;
                case Offset.C:
                    result = "C";
                    break;
                case Offset.D:
                    result = "D";
                    break;
                case Offset.E:
                    result = "E";
                    break;
                case Offset.F:
                    result = "F";
                    break;
                default:
                    throw new ArgumentOutOfRangeException("offset");
            }
            return result;
        }

        /// <summary>
        /// Reads only the one character right after Channel in the part before the first
        /// underscore, so ChannelC_Upper gives Offset.C. A name that doesn't start with Channel, or
        /// has a letter outside A to F, throws ArgumentException.
        /// </summary>
        public static Offset ExtractOffsetFromOffsetName(string channelName)
        {
            var splits = channelName.Split('_');
            if (splits[0].StartsWith("Channel"))
            {
                var offsetString = splits[0].Substring("Channel".Length, 1);
                if (offsetString == "A")
                {
                    return Offset.A;
                }
                else if (offsetString == "B")
                {
                    return Offset.B;
                }
                else if (offsetString == "C")
                {
                    return Offset.C;
                }
                else if (offsetString == "D")
                {
                    return Offset.D;
                }
                else if (offsetString == "E")
                {
                    return Offset.E;
                }
                else if (offsetString == "F")
                {
                    return Offset.F;
                }
            }
            throw new ArgumentException("Unexpected channel name.");
        }

        /// <summary>
        /// Takes the text after the first underscore, so ChannelC_Upper gives Pos and
        /// ChannelC_Lower gives Neg. Any other suffix, or a name that doesn't start with Channel,
        /// throws ArgumentException.
        /// </summary>
        public static OffsetSideSelection ExtractSideFromOuterOffsetName(string channelName)
        {
            var splits = channelName.Split('_');
            if (splits[0].StartsWith("Channel"))
            {
                var sideString = splits[1];
                if (sideString == "Lower")
                {
                    return OffsetSideSelection.Neg;
                }
                else if (sideString == "Upper")
                {
                    return OffsetSideSelection.Pos;
                }
            }
            throw new ArgumentException("Unexpected channel name.");
        }

        /// <summary>
        /// Returns true for any name that begins with Carrier, such as Carrier1, and false for
        /// offset names such as ChannelA_Lower.
        /// </summary>
        public static bool JudgeIfThisIsCarrier(string name)
        {
            var res = false;
            if (name.StartsWith("Carrier"))
            {
                res = true;
            }
            return res;
        }
    }
}
