/*
 * Writes a noise-figure uncertainty setup and its computed uncertainty traces to a CSV file, and
 * turns down any import. The constructor looks up each input parameter and the three result traces
 * in a data dictionary once and keeps those references, so an export writes whatever values the
 * parameter objects hold at that time. DoExport holds SyncRoot and writes, in order: a header
 * block; DUT, noise-source, instrument and optional external-preamp rows under one shared "Spec
 * Style, Distribution" heading; the sweep settings; and one row per sweep point from the traces.
 * Each parameter row holds a label, a value, a spec style and, for match rows and some uncertainty
 * rows, a distribution.
 */
using System;
using System.Collections.Generic;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Serialize;
using System.IO;

namespace BriroDor.Measurements.NoiseFigure
{
    [System.Serializable]
    public class NoiseFigureUncertTraceSerializer : DataSerializerBase
    {
        /// <summary>
        /// Rows ended with NEWLINE get a bare line feed, while the WriteLine calls in this class
        /// use the writer's own NewLine string, so the two line endings can appear together in one
        /// file.
        /// </summary>
        private const string COMMA = ",";
        private const string NEWLINE = "\n";

        /// <summary>
        /// SpecStyleToString prints these labels for the two percentile styles and prints the enum
        /// member name for any other style.
        /// </summary>
        private const string SpecStyle95 = "95th %ile";
        private const string SpecStyle80 = "80th %ile";

        /// <summary>
        /// Rows whose distribution is not a user setting get this text: ENR uncertainty, instrument
        /// NF and gain uncertainty, and both NFE-improvement rows.
        /// </summary>
        private const string DistGaussian = "Gaussian";

        /// <summary>
        /// DoExport locks on this object, so it must be set before any export: a C# lock on a null
        /// reference throws ArgumentNullException.
        /// </summary>
        public object SyncRoot { get; set; }

        /// <summary>
        /// m_Application and m_Measurement go into the header block and also form the default
        /// export directory.
        /// </summary>
        private string m_Application;
        private string m_Measurement;

        /// <summary>
        /// Its enum value is written as text after the "DUT:" label at the top of the file.
        /// </summary>
        private IEnumParameter m_UcertCalcDut;

        private IRelativeAmplitudeParameter m_DutNF;
        private IRelativeAmplitudeParameter m_DutGain;
        private IDoubleParameter m_DutInputMatch;
        private IDoubleParameter m_DutOutputMatch;
        private IEnumParameter m_DutInputMatchSpec;
        private IEnumParameter m_DutInputMatchDist;
        private IEnumParameter m_DutOutputMatchSpec;
        private IEnumParameter m_DutOutputMatchDist;

        private IRelativeAmplitudeParameter m_EnrUncert;
        private IDoubleParameter m_NSMatch;
        private IEnumParameter m_NSMatchSpec;
        private IEnumParameter m_NSMatchDist;

        private IRelativeAmplitudeParameter m_InstNF;
        private IRelativeAmplitudeParameter m_InstNFUncert;
        private IRelativeAmplitudeParameter m_InstGainUncert;
        private IDoubleParameter m_InstMatch;
        private IRelativeAmplitudeParameter m_InstNfeImpr;

        private IEnumParameter m_InstMatchSpec;
        private IEnumParameter m_InstMatchDist;


        private IRelativeAmplitudeParameter m_ExtPreampNF;
        private IRelativeAmplitudeParameter m_ExtPreampGain;
        private IDoubleParameter m_ExtPreampInputMatch;
        private IRelativeAmplitudeParameter m_ExtPreampNfeImprv;
        private IEnumParameter m_ExtPreampInputMatchSpecStyle;
        private IEnumParameter m_ExtPreampInputMatchDist;

        private IEnumParameter m_UncertCalcExtPreamp;

        private IEnumParameter m_SweepParam;
        private IDoubleParameter m_SweepLower;
        private IDoubleParameter m_SweepUpper;
        private IIntParameter m_SweepPoints;

        /// <summary>
        /// The three traces are indexed by sweep point in ConstructUncertaintyResults, so each must
        /// hold at least m_SweepPoints.Value entries.
        /// </summary>
        private SAListParameter<float> m_UserCalUncertTrace;
        private SAListParameter<float> m_IntCalUncertTrace;
        private SAListParameter<float> m_UncalUncertTrace;

        /// <summary>
        /// This value is read once in the constructor and not refreshed afterwards; it decides
        /// whether the Int Cal column gets values.
        /// </summary>
        private bool m_UncertCalcIntCalValid;

        /// <summary>
        /// Only the parameter references are stored here, and their values are read at export time,
        /// except NFEValid, which is copied as a plain bool.
        /// </summary>
        public NoiseFigureUncertTraceSerializer(IDataDictionary dic, string appName, string measName)
        {
            m_Application = appName;
            m_Measurement = measName;

            m_UcertCalcDut = dic.SafeGet<IEnumParameter>(NameStrings.UncertaintyCalcDut);

            m_DutNF = dic.SafeGet<IRelativeAmplitudeParameter>(NameStrings.DUTNoiseFigure);
            m_DutGain = dic.SafeGet<IRelativeAmplitudeParameter>(NameStrings.DUTGain);
            m_DutInputMatch = dic.SafeGet<IDoubleParameter>(NameStrings.DUTInputMatch);
            m_DutOutputMatch = dic.SafeGet<IDoubleParameter>(NameStrings.DUTOutputMatch);
            m_DutInputMatchSpec = dic.SafeGet<IEnumParameter>(NameStrings.UncertaintyCalcDutInputMatchSpecStyle);
            m_DutInputMatchDist = dic.SafeGet<IEnumParameter>(NameStrings.UncertaintyCalcDutInputMatchDist);
            m_DutOutputMatchSpec = dic.SafeGet<IEnumParameter>(NameStrings.UncertaintyCalcDutOutputMatchSpecStyle);
            m_DutOutputMatchDist = dic.SafeGet<IEnumParameter>(NameStrings.UncertaintyCalcDutOutputMatchDist);

            m_EnrUncert = dic.SafeGet<IRelativeAmplitudeParameter>(NameStrings.ENRUncertainty);
            m_NSMatch = dic.SafeGet<IDoubleParameter>(NameStrings.NoiseSourceMatch);
            m_NSMatchSpec = dic.SafeGet<IEnumParameter>(NameStrings.UncertaintyCalcNoiseSourceMatchSpecStyle);
            m_NSMatchDist = dic.SafeGet<IEnumParameter>(NameStrings.UncertaintyCalcNoiseSourceMatchDistribution);

            m_InstNF = dic.SafeGet<IRelativeAmplitudeParameter>(NameStrings.InstrNoiseFigure);
            m_InstNFUncert = dic.SafeGet<IRelativeAmplitudeParameter>(NameStrings.InstrNoiseFigureUncertainty);
            m_InstGainUncert = dic.SafeGet<IRelativeAmplitudeParameter>(NameStrings.InstrGainUncertainty);

            m_InstMatch = dic.SafeGet<IDoubleParameter>(NameStrings.InstrInputMatch);
            m_InstNfeImpr = dic.SafeGet<IRelativeAmplitudeParameter>(NameStrings.UncertaintyCalcInstrNfeImprovement);

            m_InstMatchSpec = dic.SafeGet<IEnumParameter>(NameStrings.UncertaintyCalcInstMatchSpecSytle);
            m_InstMatchDist = dic.SafeGet<IEnumParameter>(NameStrings.UncertaintyCalcInstMatchDist);

            m_ExtPreampNF = dic.SafeGet<IRelativeAmplitudeParameter>(NameStrings.UncertaintyCalcExtPreampNF);
            m_ExtPreampGain = dic.SafeGet<IRelativeAmplitudeParameter>(NameStrings.UncertaintyCalcExtPreampGain);
            m_ExtPreampInputMatch = dic.SafeGet<IDoubleParameter>(NameStrings.UncertaintyCalcExtPreampInputMatch);
            m_ExtPreampNfeImprv = dic.SafeGet<IRelativeAmplitudeParameter>(NameStrings.UncertaintyCalcExtPreampNfeImprv);
            m_ExtPreampInputMatchSpecStyle = dic.SafeGet<IEnumParameter>(NameStrings.UncertaintyCalcExtPreampMatchSpecStyle);
            m_ExtPreampInputMatchDist = dic.SafeGet<IEnumParameter>(NameStrings.UncertaintyCalcExtPreampMatchDist);

            m_UncertCalcExtPreamp = dic.SafeGet<IEnumParameter>(NameStrings.UncertaintyCalcExtPreamp);

            m_SweepParam = dic.SafeGet<IEnumParameter>(NameStrings.UncertaintyCalcSweepParamType);
            m_SweepLower = dic.SafeGet<IDoubleParameter>(NameStrings.UncertaintyCalcSweepParamLower);
            m_SweepUpper = dic.SafeGet<IDoubleParameter>(NameStrings.UncertaintyCalcSweepParamUpper);
            m_SweepPoints = dic.SafeGet<IIntParameter>(NameStrings.UncertaintyCalcSweepPoints);

            m_UserCalUncertTrace = dic.SafeGet<SAListParameter<float>>(NameStrings.UncertaintyCalcUserCalUncertaintyTrace);
            m_IntCalUncertTrace = dic.SafeGet<SAListParameter<float>>(NameStrings.UncertaintyCalcIntCalUncertaintyTrace);
            m_UncalUncertTrace = dic.SafeGet<SAListParameter<float>>(NameStrings.UncertaintyCalcUnCalUncertaintyTrace);

            // Unlike the other entries, this one is read through the indexer with a direct cast
            // and not through SafeGet, so the dictionary entry must hold a boxed bool.
            m_UncertCalcIntCalValid = (bool)dic[NameStrings.NFEValid];

            this.FileExtension = "csv";
            this.FileNameFilter = "Uncertainty Result(*.csv)|*.csv";
            this.FilePrefix = "UncertaintyR";
            // For example, appName "NF" and measName "Uncert" give the relative path
            // NF\data\Uncert\results.
            this.InitialDirectory = appName + "\\data\\" + measName + "\\results";

            // Import is switched off here, and DoImport returns false to match.
            this._importable = false;
        }


        protected override bool DoExport(string path, int index)
        {
            // The whole export runs under SyncRoot, so two exports through instances that share
            // the same SyncRoot object cannot interleave their writes.
            lock (SyncRoot)
            {
                // export only csv
                if (Path.GetExtension(path) == ".csv")
                {
                    // Reached only when Path.GetExtension returns exactly ".csv"; the comparison
                    // is case-sensitive, so "r.CSV" returns false without writing. Passing false
                    // for append truncates an existing file.
                    using (StreamWriter sw = new StreamWriter(path, false))
                    {
                        this.WriteFileHeaders(sw);

                        sw.Write("DUT:");
                        sw.Write(COMMA);
                        // The enum value's ToString gives the member name, not its number.
                        sw.Write(m_UcertCalcDut.Value.ToString());
                        sw.Write(NEWLINE);

                        sw.WriteLine();

                        // Two leading empty cells put these headings in the third and fourth
                        // columns, above the spec-style and distribution cells of the parameter
                        // rows below.
                        sw.Write(COMMA);
                        sw.Write(COMMA);
                        sw.Write("Spec Style");
                        sw.Write(COMMA);
                        sw.Write("Distribution");
                        sw.Write(NEWLINE);

                        // Sections are written in a fixed order: DUT, noise source, instrument,
                        // then the external preamp, which can add no rows at all.
                        ConstructDutParamCSVResults(sw);

                        ConstructNSParamCSVResults(sw);

                        ConstructInstParamCSVResults(sw);

                        ConstructExtPreampParamCSVResults(sw);

                        // Blank lines separate the parameter table, the sweep block and the trace
                        // table.
                        sw.WriteLine();

                        ConstructSweepParamCSVResults(sw);

                        sw.WriteLine();

                        ConstructUncertaintyResults(sw);
                    }

                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Writes a three-column header and then one row per sweep point. For example, with 2
        /// points and NFE not valid, the output looks like "0.5,,0.9" and "0.6,,1.1": the Int Cal
        /// cell stays empty. A trace shorter than the point count makes the indexing fail partway
        /// through, after earlier rows have already been written.
        /// </summary>
        private void ConstructUncertaintyResults(StreamWriter sw)
        {
            sw.WriteLine("User Cal,Int Cal,Uncal");
            // The point count comes from the sweep setting, not from the trace lengths; zero or a
            // negative value writes only the header line.
            int numPoints = m_SweepPoints.Value;

            for (int i = 0; i < numPoints; i++)
            {
                sw.Write(m_UserCalUncertTrace.Value[i]);
                sw.Write(COMMA);

                if (m_UncertCalcIntCalValid)
                {
                    sw.Write(m_IntCalUncertTrace.Value[i]);
                }
                // The comma is written even when Int Cal is skipped, so Uncal always stays in the
                // third column.
                sw.Write(COMMA);
                
                sw.Write(m_UncalUncertTrace.Value[i]);
                sw.Write(NEWLINE);
            }
        }


        /// <summary>
        /// Writes a titled block of four label,value rows: the sweep parameter type as its enum
        /// name, then lower, upper and point count.
        /// </summary>
        private void ConstructSweepParamCSVResults(StreamWriter sw)
        {
            sw.WriteLine("Sweep Parameters");

            sw.Write("Parameter");
            sw.Write(COMMA);
            sw.Write(m_SweepParam.Value.ToString());
            sw.Write(NEWLINE);

            sw.Write("Lower");
            sw.Write(COMMA);
            sw.Write(m_SweepLower.Value);
            sw.Write(NEWLINE);

            sw.Write("Upper");
            sw.Write(COMMA);
            sw.Write(m_SweepUpper.Value);
            sw.Write(NEWLINE);

            sw.Write("Points");
            sw.Write(COMMA);
            sw.Write(m_SweepPoints.Value);
            sw.Write(NEWLINE);
        }


        /// <summary>
        /// Writes four external-preamp rows, or nothing when the setting is None; no blank
        /// placeholder rows are left in that case.
        /// </summary>
        private void ConstructExtPreampParamCSVResults(StreamWriter sw)
        {
            // The stored enum value is cast to the preamp enum type before it is compared with
            // None.
            if ((NoiseFigureEnums.UncertaintyCalcExtPreamp)m_UncertCalcExtPreamp.Value
                == NoiseFigureEnums.UncertaintyCalcExtPreamp.None)
            {
                return;
            }

            sw.Write("Ext PA NF (dB)");
            sw.Write(COMMA);
            sw.Write(m_ExtPreampNF.Value);
            sw.Write(COMMA);
            // Fixed falls through to SpecStyleToString's default branch, so the cell reads
            // "Fixed".
            sw.Write(this.SpecStyleToString(NoiseFigureEnums.UncertCalcSpecStyle.Fixed));
            sw.Write(NEWLINE);

            sw.Write("Ext PA Gain (dB)");
            sw.Write(COMMA);
            sw.Write(m_ExtPreampGain.Value);
            sw.Write(COMMA);
            sw.Write(this.SpecStyleToString(NoiseFigureEnums.UncertCalcSpecStyle.Fixed));
            sw.Write(NEWLINE);

            sw.Write("Ext PA Match");
            sw.Write(COMMA);
            sw.Write(m_ExtPreampInputMatch.Value);
            sw.Write(COMMA);
            // The match row is the only preamp row whose spec style and distribution come from
            // user settings; the stored value is cast to the spec-style enum.
            sw.Write(this.SpecStyleToString((NoiseFigureEnums.UncertCalcSpecStyle)m_ExtPreampInputMatchSpecStyle.Value));
            sw.Write(COMMA);
            sw.Write(m_ExtPreampInputMatchDist.Value.ToString());
            sw.Write(NEWLINE);

            sw.Write("Ext PA NFE Impr (dB)");
            sw.Write(COMMA);
            sw.Write(m_ExtPreampNfeImprv.Value);
            sw.Write(COMMA);
            // NFE-improvement rows are always written as 95th percentile Gaussian, whatever other
            // settings hold.
            sw.Write(this.SpecStyleToString(NoiseFigureEnums.UncertCalcSpecStyle.NinetyFivePercent));
            sw.Write(COMMA);
            sw.Write(DistGaussian);
            sw.Write(NEWLINE);
        }

        /// <summary>
        /// Writes five instrument rows. Only Inst Match takes its spec style and distribution from
        /// settings; the NF row has no distribution cell, and the other three rows use fixed styles
        /// with a Gaussian distribution.
        /// </summary>
        private void ConstructInstParamCSVResults(StreamWriter sw)
        {
            sw.Write("Inst NF (dB)");
            sw.Write(COMMA);
            sw.Write(m_InstNF.Value);
            sw.Write(COMMA);
            sw.Write(this.SpecStyleToString(NoiseFigureEnums.UncertCalcSpecStyle.Fixed));
            sw.Write(NEWLINE);

            sw.Write("Inst NF Uncert (dB)");
            sw.Write(COMMA);
            sw.Write(m_InstNFUncert.Value);
            sw.Write(COMMA);
            sw.Write(this.SpecStyleToString(NoiseFigureEnums.UncertCalcSpecStyle.Fixed));
            sw.Write(COMMA);
            sw.Write(DistGaussian);
            sw.Write(NEWLINE);

            sw.Write("Inst Gain Uncert (dB)");
            sw.Write(COMMA);
            sw.Write(m_InstGainUncert.Value);
            sw.Write(COMMA);
            sw.Write(this.SpecStyleToString(NoiseFigureEnums.UncertCalcSpecStyle.Fixed));
            sw.Write(COMMA);
            sw.Write(DistGaussian);
            sw.Write(NEWLINE);

            sw.Write("Inst Match");
            sw.Write(COMMA);
            sw.Write(m_InstMatch.Value);
            sw.Write(COMMA);
            sw.Write(this.SpecStyleToString((NoiseFigureEnums.UncertCalcSpecStyle)m_InstMatchSpec.Value));
            sw.Write(COMMA);
            sw.Write(m_InstMatchDist.Value.ToString());
            sw.Write(NEWLINE);

            sw.Write("Inst NFE Impr (dB)");
            sw.Write(COMMA);
            sw.Write(m_InstNfeImpr.Value);
            sw.Write(COMMA);
            sw.Write(this.SpecStyleToString(NoiseFigureEnums.UncertCalcSpecStyle.NinetyFivePercent));
            sw.Write(COMMA);
            sw.Write(DistGaussian);
            sw.Write(NEWLINE);
        }


        /// <summary>
        /// Writes two noise-source rows: ENR uncertainty with a fixed 95th-percentile Gaussian, and
        /// match with the spec style and distribution taken from settings.
        /// </summary>
        private void ConstructNSParamCSVResults(StreamWriter sw)
        {
            sw.Write("NS ENR Uncert (dB)");
            sw.Write(COMMA);
            sw.Write(m_EnrUncert.Value);
            sw.Write(COMMA);
            sw.Write(this.SpecStyleToString(NoiseFigureEnums.UncertCalcSpecStyle.NinetyFivePercent));
            sw.Write(COMMA);
            sw.Write(DistGaussian);
            sw.Write(NEWLINE);
                        
            sw.Write("NS Match");
            sw.Write(COMMA);
            sw.Write(m_NSMatch.Value);
            sw.Write(COMMA);
            sw.Write(this.SpecStyleToString((NoiseFigureEnums.UncertCalcSpecStyle)m_NSMatchSpec.Value));
            sw.Write(COMMA);
            sw.Write(m_NSMatchDist.Value.ToString());
            sw.Write(NEWLINE);

        }

        /// <summary>
        /// Writes four DUT rows. NF and gain rows carry only a "Fixed" spec-style cell, while the
        /// two match rows add a distribution cell, so the rows differ in column count.
        /// </summary>
        private void ConstructDutParamCSVResults(StreamWriter sw)
        {
            sw.Write("DUT NF (dB)");
            sw.Write(COMMA);
            sw.Write(m_DutNF.Value);
            sw.Write(COMMA);
            sw.Write(this.SpecStyleToString(NoiseFigureEnums.UncertCalcSpecStyle.Fixed));
            sw.Write(NEWLINE);

            sw.Write("DUT Gain (dB)");
            sw.Write(COMMA);
            sw.Write(m_DutGain.Value);
            sw.Write(COMMA);
            sw.Write(this.SpecStyleToString(NoiseFigureEnums.UncertCalcSpecStyle.Fixed));
            sw.Write(NEWLINE);

            sw.Write("DUT In Match");
            sw.Write(COMMA);
            sw.Write(m_DutInputMatch.Value);
            sw.Write(COMMA);
            sw.Write(this.SpecStyleToString((NoiseFigureEnums.UncertCalcSpecStyle)m_DutInputMatchSpec.Value));
            sw.Write(COMMA);
            sw.Write(m_DutInputMatchDist.Value.ToString());
            sw.Write(NEWLINE);

            sw.Write("DUT Out Match");
            sw.Write(COMMA);
            sw.Write(m_DutOutputMatch.Value);
            sw.Write(COMMA);
            sw.Write(this.SpecStyleToString((NoiseFigureEnums.UncertCalcSpecStyle)m_DutOutputMatchSpec.Value));
            sw.Write(COMMA);
            sw.Write(m_DutOutputMatchDist.Value.ToString());
            sw.Write(NEWLINE);
        }

        /// <summary>
        /// Writes Application, Measurement, Date and Time rows and then a blank line. The timestamp
        /// is local time taken once at the call, so the date and time match each other. The "D" and
        /// "T" formats are long date and long time in the current culture, and either may contain
        /// commas that shift CSV columns.
        /// </summary>
        protected void WriteFileHeaders(TextWriter tw)
        {
            DateTime dt = DateTime.Now;
            string datestr = dt.ToString("D");
            string timestr = dt.ToString("T");

            tw.Write("Application");
            tw.Write(COMMA);
            tw.WriteLine(m_Application);
            tw.Write("Measurement");
            tw.Write(COMMA);
            tw.WriteLine(m_Measurement);
            tw.Write("Date");
            tw.Write(COMMA);
            tw.WriteLine(datestr);
            tw.Write("Time");
            tw.Write(COMMA);
            tw.WriteLine(timestr);

            tw.Write(NEWLINE);
        }

        /// <summary>
        /// Maps a spec style to its column text. For example, NinetyFivePercent gives "95th %ile",
        /// EightyPercent gives "80th %ile", and Fixed gives "Fixed" through the enum's ToString.
        /// </summary>
        private string SpecStyleToString(NoiseFigureEnums.UncertCalcSpecStyle specStyle)
        {
            switch (specStyle)
            {
                case NoiseFigureEnums.UncertCalcSpecStyle.NinetyFivePercent:
                    return SpecStyle95;

                case NoiseFigureEnums.UncertCalcSpecStyle.EightyPercent:
                    return SpecStyle80;

                default:
                    return specStyle.ToString();
            }
        }

        /// <summary>
        /// Always returns false without reading the file, matching _importable being false.
        /// </summary>
        protected override bool DoImport(string path, int index, List<IRecallWarning> warnings = null )
        {
            return false;
        }
    }
}
