/*
 * Defines the result containers for the LTE-Advanced EVM measurement as a state factory named
 * "ResultStateFactory". The constructor creates every list parameter up front. Each one starts as
 * an empty double list with SaveRecallType.State.
 */
using Keysight.SA.Data;
using BriroDor.Application;

namespace BriroDor.Measurements.LteAdvEvm
{
    public class ResultStateFactory : StateFactoryBase
    {
        private SAListParameter<double> m_frameSummaryScalarResults;
        private IListParameter m_errorStatus;

        private SAListParameter<double> m_scalarCrossCCResults;
        private SAListParameter<double> m_scalarIQOffsetResults;
        private SAListParameter<double> m_scalarResults;

        private SAListParameter<double> m_scalarResultsForCC1;
        private SAListParameter<double> m_scalarResultsForCC2;
        private SAListParameter<double> m_scalarResultsForCC3;
        private SAListParameter<double> m_scalarResultsForCC4;

        public ResultStateFactory()
            : base("ResultStateFactory")
        {
            DefineDataObjects();
        }

        private void DefineDataObjects()
        {
            // ScalarResults holds the overall results, and the following four lists hold one set
            // for each of component carriers 1 to 4.
            m_scalarResults = CreateDoubleListParameter("ScalarResults");

            // Starting at 1 makes the keys "ScalarResults1" to "ScalarResults4". This keeps them
            // distinct from the plain "ScalarResults" key above.
            int IndexCC = 1;
            m_scalarResultsForCC1 = CreateDoubleListParameter("ScalarResults" + IndexCC.ToString());
            m_scalarResultsForCC2 = CreateDoubleListParameter("ScalarResults" + (IndexCC+1).ToString()) ;
            m_scalarResultsForCC3 = CreateDoubleListParameter("ScalarResults" + (IndexCC+2).ToString()) ;
            m_scalarResultsForCC4 = CreateDoubleListParameter("ScalarResults" + (IndexCC+3).ToString()) ;
            
            // The key is spelled "FrameSummaryScalareResults", and any code reading it must use
            // that exact text.
            m_frameSummaryScalarResults = CreateDoubleListParameter("FrameSummaryScalareResults");

            // The error status is built directly as a ListParameter with a DoubleParameter element
            // type, not through CreateDoubleListParameter. Its initial empty value is a ListValue
            // rather than an SAListValue.
            m_errorStatus = new ListParameter() 
            { 
                Key = "ErrorStatus", 
                ElementType = new DoubleParameter(), 
                Value = new Keysight.Ccl.Api.UI.ListValue(new double[0]), 
                SaveRecallType = SaveRecallType.State 
            };

            m_scalarCrossCCResults = CreateDoubleListParameter("ScalarCrossCCResults");
            m_scalarIQOffsetResults = CreateDoubleListParameter("ScalarIQOffsetResults");
        }

        /// <summary>
        /// The helper sets the key, an empty double array and state save/recall in one place, so
        /// each call returns a new, separate empty list.
        /// </summary>
        private SAListParameter<double> CreateDoubleListParameter(string keyName)
        {
            SAListParameter<double> para = new SAListParameter<double>();
            para.Key = keyName;
            para.Value = new SAListValue<double>(new double[0]);
            para.SaveRecallType = SaveRecallType.State;
            return para;
        }
    }
}
