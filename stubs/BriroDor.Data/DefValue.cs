// Stand-in for the host platform's data model: DefValue (BriroDor.Data).
namespace BriroDor.Data
{
    public class DefValue
    {
        public static int MAX_LENGTH_IQ_RAWDATA;
        public static int MAX_LENGTH_SYMBOL_TRACE;
        public static int MAX_LENGTH_DEMOD_BITS_TRACE;
    }
}
