/*
 * Builds the result tables for the measurement. The first is a scalar "Trace Power" category of
 * seven rows, followed by one category per sweep list with one row per step. Each row carries an
 * enable parameter and a handler that formats a value fetched from the data dictionary when the
 * row is refreshed, so the categories are built once and show live values. The returned array
 * holds the scalar category at index 0 and sweep i at index i + 1, 51 entries in all.
 */
using System.Collections.Generic;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Utils;
using BriroDor.Measurements.Common;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ListPowerStep
{
    public class LPSUtil
    {
        public static ICategory[] GetResultCategories(IDataDictionary data)
        {
            string traceName = "Trace Power";
            // The capacity of 8 is only an initial size; seven rows are added below, matching
            // NUM_OF_SCALAR_RESULTS.
            var scalarCategory = new MeasurementCategory(traceName)
            {
                EnableData
                    = data.SafeGet<IBooleanParameter>("TraceResultEnable"),
                Items = new List<IRowDefinition>(8)
            };

            // Sample Interval

            var item = new MeasurementInfoItemDefinition(traceName,
                "Sample Interval")
            {
                EnableData =
                    data.SafeGet<IBooleanParameter>("TraceResultEnable"),
                UpdateResultHandler =
                    (MeasurementInfoItemDefinition info) =>
                        data.SafeGet<ITimeParameter>("LPS_SampleInterval")
                            .FormattedValue
            };
            // Each handler looks its parameter up on every call, so a row shows whatever value is
            // current when it refreshes.
            scalarCategory.Add(item);

            // Mean Current Power

            item = new MeasurementInfoItemDefinition(traceName,
                "Mean Power")
            {
                EnableData =
                    data.SafeGet<IBooleanParameter>("TraceResultEnable"),
                UpdateResultHandler =
                    (MeasurementInfoItemDefinition info) =>
                        data.SafeGet<IAmplitudeParameter>("LPS_MeanCurrentPwr")
                            .FormattedValue
            };
            scalarCategory.Add(item);

            // Mean Power Averaged

            item = new MeasurementInfoItemDefinition(traceName,
                "Mean Power Averaged")
            {
                EnableData =
                    data.SafeGet<IBooleanParameter>("TraceResultEnable"),
                UpdateResultHandler =
                    (MeasurementInfoItemDefinition info) =>
                        data.SafeGet<IAmplitudeParameter>("LPS_MeanPwr")
                            .FormattedValue
            };
            scalarCategory.Add(item);

            // Sweep Points
            item = new MeasurementInfoItemDefinition(traceName,
                "Sweep Points")
            {
                EnableData =
                    data.SafeGet<IBooleanParameter>("TraceResultEnable"),
                UpdateResultHandler =
                    (MeasurementInfoItemDefinition info) =>
                        data.SafeGet<IIntParameter>("LPS_ActualAcqPoints")
                            .FormattedValue
            };
            // This row shows LPS_ActualAcqPoints, the acquired point count, not the
            // TotalSweepPoints setting that SweepPointsDepInfo wraps.
            scalarCategory.Add(item);

            // Peak to Mean
            item = new MeasurementInfoItemDefinition(traceName,
            "Peak to Mean")
            {
                EnableData =
                    data.SafeGet<IBooleanParameter>("TraceResultEnable"),
                UpdateResultHandler =
                    (MeasurementInfoItemDefinition info) =>
                        data.SafeGet<IRelativeAmplitudeParameter>("LPS_PeakToMean")
                            .FormattedValue
            };
            scalarCategory.Add(item);

            // Maximum Power
            item = new MeasurementInfoItemDefinition(
                traceName,
                "Maximum Power")
            {
                EnableData
                    = data.SafeGet<IBooleanParameter>(
                    "TraceResultEnable"),
                UpdateResultHandler =
                    (MeasurementInfoItemDefinition info) =>

                        data.SafeGet<IAmplitudeParameter>("LPS_MaxPwr")
                            .FormattedValue
            };
            scalarCategory.Add(item);

            // Minimum Power
            item = new MeasurementInfoItemDefinition(
                traceName,
                "Minimum Power")
            {
                EnableData
                    = data.SafeGet<IBooleanParameter>(
                    "TraceResultEnable"),
                UpdateResultHandler =
                    (MeasurementInfoItemDefinition info) =>

                        data.SafeGet<IAmplitudeParameter>("LPS_MinPwr")
                            .FormattedValue
            };
            scalarCategory.Add(item);

            //sweep array category
            MeasurementInfoItemDefinition stepPower;
            const string SWEEP_ROOT = "Sweep List {0}";
            const string STEP_ROOT = "Step Power {0}";

            // Names are formatted once and shared by every category: sweepName[0] is "Sweep List
            // 1" and stepName[99] is "Step Power 100".
            var listCat = new MeasurementCategory[Constants.MAX_NUM_OF_SWEEPS];
            var sweepName = new string[Constants.MAX_NUM_OF_SWEEPS];
            var stepName = new string[Constants.MAX_NUM_OF_STEP];

            for (int i = 0; i < Constants.MAX_NUM_OF_SWEEPS; ++i)
                sweepName[i] = string.Format(SWEEP_ROOT, i + 1);
            for (int j = 0; j < Constants.MAX_NUM_OF_STEP; ++j)
                stepName[j] = string.Format(STEP_ROOT, j + 1);

            // Element i of this array enables sweep category i, so it is indexed 0 to 49.
            var sweepStateArray = data.SafeGet<IBooleanParameterArray>("SweepStateArray");

            for (int i = 0; i < Constants.MAX_NUM_OF_SWEEPS; ++i)
            {
                // The parameter name uses the zero-based index, so sweep i = 0, shown as "Sweep
                // List 1", reads StepPowerResultEnable0, and element j of that array enables step
                // row j.
                string resultEnableParamName = string.Format("StepPowerResultEnable{0}", i);
                var resultEnableArray = data.SafeGet<IBooleanParameterArray>(resultEnableParamName);

                // create a measurement category.
                listCat[i] = new MeasurementCategory(sweepName[i])
                {
                    EnableData = sweepStateArray[i],
                    Items = new List<IRowDefinition>(100)
                };

                // create measurement items for this category.
                for (int j = 0; j < Constants.MAX_NUM_OF_STEP; ++j)
                {
                    // All 100 rows per sweep are created whatever the configured step count; the
                    // handler below decides what each row shows.
                    stepPower = new MeasurementInfoItemDefinition(sweepName[i],
                        stepName[j])
                    {
                        EnableData = resultEnableArray[j],
                        // the following appendix is used to sync the DisplayResult with
                        // trace average type and make the switching between Rms and PPeak work
                        Appendix = new int[] { i, j },
                        UpdateResultHandler = (MeasurementInfoItemDefinition info) =>
                        {
                            // first figure out which measured bin to use when displaying the result
                            var var = (int[])info.Appendix;
                            // The indices are read from Appendix instead of capturing i and j,
                            // because a C# for-loop variable is shared by every closure made in
                            // the loop and would read its final value in each handler.
                            var iSweep = var[0];
                            var iStep = var[1];

                            var type = data.SafeGet<IEnumParameter>("MeasResultCalcType");
                            string measResultName = "ResultRMS";
                            // Any calculation type other than Maximum or Minimum keeps the RMS
                            // results.
                            switch ((CalcType)type.Value)
                            {
                                case CalcType.Rms:
                                    measResultName = "ResultRMS"; break;
                                case CalcType.Maximum:
                                    measResultName = "ResultMAX"; break;
                                case CalcType.Minimum:
                                    measResultName = "ResultMIN"; break;
                            }
                            var measResultArray = data.SafeGet<SAListParameterArray<double>>(measResultName);
                            var numOfSteps = data.SafeGet<IIntParameterArray>("NumOfStepsArray");

                            // Element iSweep holds that sweep's list of step values for the chosen
                            // calculation type.
                            var iListParam = measResultArray[iSweep];
                            double listValue = -999d;
                            // A step shows a value only below both the configured step count and
                            // the stored list length. With 5 steps configured, row j = 5 ("Step
                            // Power 6") shows -999.00 dBm.
                            if (iStep < numOfSteps[iSweep].Value && iStep < iListParam.Value.Length)
                                listValue = (double)iListParam.Value[iStep];

                            // F2 keeps two decimals, so -12.3 is shown as "-12.30 dBm".
                            return string.Format("{0:F2} dBm", listValue);
                        }
                    };

                    listCat[i].Add(stepPower);
                }
            }


            //overall categories
            var categories = new ICategory[Constants.MAX_NUM_OF_SWEEPS + 1];
            categories[0] = scalarCategory;
            for (int i = 0; i < Constants.MAX_NUM_OF_SWEEPS; i++)
            {
                categories[i + 1] = listCat[i];
            }

            return categories;
        }
    }
}
