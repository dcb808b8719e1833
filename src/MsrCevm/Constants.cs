namespace BriroDor.Measurements.MsrCevm
{
    /// <summary>
    /// Common constnat values for this measurement
    /// </summary>
    internal class Constants
    {
        /// <summary>
        /// 3 param sets - one for each Radio Format
        /// </summary>
        public const int NumberOfParameterSets = 3;
        /// <summary>
        /// Max number of carriers
        /// </summary>
        public const int MaxNumberOfCarriers = 100;
        /// <summary>
        /// One megahertz in hertz
        /// </summary>
        public const double MHz = 1e6;
        /// <summary>
        /// Each count equals the number of result keys the matching generator method reads for that
        /// format and link direction. A change to one of those key lists must be matched here.
        /// </summary>
        public const int NumberOfGsmResults = 21;
        public const int NumberOfWcdmaDlResults = 22;
        public const int NumberOfWcdmaUlResults = 24;
        public const int NumberOfLteFddDlResults = 31;
        public const int NumberOfLteFddUlResults = 32;
        public const int NumberOfCdma2kResults = 11;
        /// <summary>
        /// The largest count here, 59, is also the starting capacity of the per-carrier result list
        /// in the generator.
        /// </summary>
        public const int NumberOfEvdoFwdResults = 59;
        public const int NumberOfEvdoRevResults = 22;
        public const int NumberOfLteTddDlResults = 31;
        public const int NumberOfLteTddUlResults = 32;
        public const int NumberOfTdscdmaResults = 34;
        /// <summary>
        /// Invalid result number
        /// </summary>
        public const double InvalidResultNumber = -999;
        /// <summary>
        /// Invalid result text
        /// </summary>
        public const string InvalidResultText = "---";
        /// <summary>
        /// Max number of elements allowed in Wcdma trace number's trace
        /// </summary>
        public const int MaxNumberOfElementWcdmaTrace = 15;
    }

}
