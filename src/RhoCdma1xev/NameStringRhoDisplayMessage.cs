using System.ComponentModel;

namespace BriroDor.Measurements.RhoCdma1xev
{
    /// <summary>
    /// This class is for bringing the message 'Overall' to name
    /// </summary>
    [DesignerCategory("")]
    public class NameStringRhoDisplayMessage
    {
        public const string Pilot = "Pilot";
        public const string MAC = "MAC";
        public const string Data = "Data";
        public const string Preamble = "Preamble";
        /// <summary>
        /// Overall1 and Overall2 are separate keys and must stay distinct.
        /// </summary>
        public const string Overall1 = "Overall1";
        public const string Overall2 = "Overall2";
    }
}
