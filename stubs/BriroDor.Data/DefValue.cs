// Stand-in for the host platform's data model: DefValue (BriroDor.Data), the buffer lengths a
// measurement reserves up front. The platform's sizes are not known; the stand-in's array segments
// grow as they are filled, so it reserves nothing ahead.
namespace BriroDor.Data
{
    public class DefValue
    {
        public const int MAX_LENGTH_IQ_RAWDATA = 0;
        public const int MAX_LENGTH_SYMBOL_TRACE = 0;
        public const int MAX_LENGTH_DEMOD_BITS_TRACE = 0;
    }
}
