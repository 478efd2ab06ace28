/*
 * Checks recorded power-quality series against bands derived from the rated values and writes the
 * limits, the observed percentile or extreme values and a pass/fail verdict back onto each
 * MeasurementInfo. The caller sets the rated values, fills measurementInfos and then calls
 * Analysis. CreateReport does not run Analysis itself, so Analysis has to come first for the items
 * to carry results when the instance is handed to PQPDFWriter. The rated fields and VHarmonicLimit
 * are state shared by every branch of the analysis.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using iTextSharp.text;
using iTextSharp.text.pdf;

namespace PQ
{
    public class PQ_EN50160
    {
        public DateTime StarTime;
        public DateTime StopTime;

        /// <summary>
        /// Analysis reads each series from these items and stores its results in the same objects,
        /// so the caller sees the results through its own references.
        /// </summary>
        public List<MeasurementInfo> measurementInfos = new List<MeasurementInfo>();
        public int SampleRate = 0;
        /// <summary>
        /// The voltage branch multiplies this value into its band edges. Left at 0, every voltage
        /// band collapses to zero, and any positive sample then counts as out of band.
        /// </summary>
        public double RatedVoltage = 0;
        public double RatedCurrent = 0;
        public double RatedFrequency = 0;
        public String Model = "";
        public String SerialNumber = "";

        /// <summary>
        /// Ordered limit table holding 25 entries after construction. The harmonic branch reads
        /// entry Number - 1, so harmonic order n uses the n-th entry. The THD branch reuses the
        /// first entry.
        /// </summary>
        public List<double> VHarmonicLimit = new List<double>();

        /// <summary>
        /// Fills VHarmonicLimit in index order. Reordering or inserting a value shifts which
        /// harmonic number each limit applies to.
        /// </summary>
        public PQ_EN50160()
        {
            VHarmonicLimit.Add(8);
            VHarmonicLimit.Add(2);
            VHarmonicLimit.Add(5);
            VHarmonicLimit.Add(1);
            VHarmonicLimit.Add(6);
            VHarmonicLimit.Add(0.5);
            VHarmonicLimit.Add(5);
            VHarmonicLimit.Add(0.5);
            VHarmonicLimit.Add(1.5);
            VHarmonicLimit.Add(0.5);
            VHarmonicLimit.Add(3.5);
            VHarmonicLimit.Add(0.5);
            VHarmonicLimit.Add(3);
            VHarmonicLimit.Add(0.5);
            VHarmonicLimit.Add(0.5);
            VHarmonicLimit.Add(0.5);
            VHarmonicLimit.Add(2);
            VHarmonicLimit.Add(0.5);
            VHarmonicLimit.Add(1.5);
            VHarmonicLimit.Add(0.5);
            VHarmonicLimit.Add(0.5);
            VHarmonicLimit.Add(0.5);
            VHarmonicLimit.Add(1.5);
            VHarmonicLimit.Add(0.5);
            VHarmonicLimit.Add(1.5);
        }

        /// <summary>
        /// Runs one pass over measurementInfos and picks a rule set from each item's valueType.
        /// Each rule sorts a copy of the samples to read ranks, and counts out-of-band samples on
        /// the unsorted list.
        /// </summary>
        public void Analysis()
        {
            foreach (MeasurementInfo item in this.measurementInfos)
            {   
                // Empty series are skipped. Without this, the rank lookups below would index into
                // an empty list and throw.
                if (item.values.Count == 0)
                {
                    continue;
                }
                switch (item.valueType)
                {
                    case ValueType.Frequency:
                        // Only the phase A frequency series is evaluated. Frequency items for
                        // other phases pass through with no results set.
                        if (item.phase == Phase.A)
                        {
                            // The narrow band is ±1 % of rated frequency. At 50 Hz that gives 49.5
                            // to 50.5.
                            item.Target_995_MinValue = RatedFrequency * 0.99;
                            item.Target_995_MaxValue = RatedFrequency * 1.01;
                            // The wide band runs from -6 % to +4 %. At 50 Hz that is 47 to 52.
                            item.Target_100_MinValue = RatedFrequency * 0.94;
                            item.Target_100_MaxValue = RatedFrequency * 1.04;

                            List<double> _list = item.values.OrderBy(x => x).ToList();
                            int countAll = _list.Count;
                            List<double> errList = item.values.FindAll(o => (o < item.Target_995_MinValue));
                            List<double> errList2 = item.values.FindAll(o => (o > item.Target_995_MaxValue));
                            // Ranks come from the sorted copy, and the index truncates toward
                            // zero. With 1000 samples this takes rank 2 for the 0.25 % point and
                            // rank 997 for the 99.75 % point, so together the two bands hold the
                            // middle 99.5 % of the samples.
                            item.Measurement_995_MinValue = (double)_list[(int)(countAll * 0.0025)];
                            item.Measurement_995_MaxValue = (double)_list[(int)(countAll * 0.9975)];
                            int countErr = errList.Count;
                            int countErr2 = errList2.Count;
                            // Fraction of samples outside the narrow band. For example, 6 of 1000
                            // gives 0.006.
                            double per995 = (countErr + countErr2) * 1.0 / item.values.Count;
                            // A fraction above 0.005 fails, so 5 of 1000 still passes and 6 of
                            // 1000 fails.
                            item.Measurement_995_Result = per995 > 0.005 ? MeasurementResult.Failed : MeasurementResult.Passed;

                            // The full-range values are the plain extremes of the series, not
                            // ranks.
                            item.Measurement_100_MinValue = (double)_list.Min();
                            item.Measurement_100_MaxValue = (double)_list.Max();
                            errList = item.values.FindAll(o => (o < item.Target_100_MinValue));
                            errList2 = item.values.FindAll(o => (o > item.Target_100_MaxValue));
                            countErr = errList.Count;
                            countErr2 = errList2.Count;
                            double per100 = (countErr + countErr2) * 1.0 / item.values.Count;
                            // A single sample outside the wide band is enough to fail the 100 %
                            // check.
                            item.Measurement_100_Result = per100 > 0 ? MeasurementResult.Failed : MeasurementResult.Passed;
                        }
                        break;
                    case ValueType.Voltage:
                        // The 95 % band is ±10 %. At 230 V rated this is 207 to 253.
                        item.Target_95_MinValue = RatedVoltage * 0.90;
                        item.Target_95_MaxValue = RatedVoltage * 1.10;
                        // The 100 % band runs from -15 % to +10 %. At 230 V rated that is 195.5 to
                        // 253.
                        item.Target_100_MinValue = RatedVoltage * 0.85;
                        item.Target_100_MaxValue = RatedVoltage * 1.1;

                        List<double> _list_v = item.values.OrderBy(x => x).ToList();
                        int countAll_v = _list_v.Count;
                        List<double> errList_v = item.values.FindAll(o => (o < item.Target_95_MinValue));
                        List<double> errList2_v = item.values.FindAll(o => (o > item.Target_95_MaxValue));
                        // The 2.5 % and 97.5 % ranks enclose 95 % of the samples. With 2000
                        // samples they are ranks 50 and 1950.
                        item.Measurement_95_MinValue = (double)_list_v[(int)(countAll_v * 0.025)];
                        item.Measurement_95_MaxValue = (double)_list_v[(int)(countAll_v * 0.975)];
                        int countErr_v = errList_v.Count;
                        int countErr2_v = errList2_v.Count;
                        // More than 5 % of samples outside the 95 % band fails. At 2000 samples,
                        // 100 outside still passes and 101 fails.
                        double per95 = (countErr_v + countErr2_v) * 1.0 / item.values.Count;
                        item.Measurement_95_Result = per95 > 0.05 ? MeasurementResult.Failed : MeasurementResult.Passed;

                        // First and last entries of the sorted copy are the minimum and maximum,
                        // matching the Min and Max calls in the frequency path.
                        item.Measurement_100_MinValue = (double)_list_v[0];
                        item.Measurement_100_MaxValue = (double)_list_v[countAll_v - 1];
                        errList_v = item.values.FindAll(o => (o < item.Target_100_MinValue));
                        errList2_v = item.values.FindAll(o => (o > item.Target_100_MaxValue));
                        countErr_v = errList_v.Count;
                        countErr2_v = errList2_v.Count;
                        double per100_v = (countErr_v + countErr2_v) * 1.0 / item.values.Count;
                        item.Measurement_100_Result = per100_v > 0 ? MeasurementResult.Failed : MeasurementResult.Passed;
                        break;
                    // The flicker check compares one rank of the series against the fixed value 1.
                    // Targets and results for the 100 % band are not set here.
                    case ValueType.FlickerPLT:
                        item.Target_95_MinValue = 1;
                        List<double> _list_f = (item.values.OrderBy(o => o)).ToList();
                        // The index truncates toward zero. With 100 samples it is 95, the 96th
                        // smallest value. With 20 samples it is 19, which is the maximum.
                        int index = (int)(item.values.Count * 0.95);

                        item.Measurement_95_MinValue = (double)_list_f[0];
                        item.Measurement_95_MaxValue = (double)_list_f[index];
                        // A 95 % value exactly equal to 1 passes, because only values strictly
                        // above 1 fail.
                        item.Measurement_95_Result = item.Measurement_95_MaxValue > 1 ? MeasurementResult.Failed : MeasurementResult.Passed;

                        break;
                    case ValueType.VoltageHarmonic:
                        // Item.Number selects the limit one-based. For example, Number 3 reads
                        // VHarmonicLimit[2].
                        item.Target_95_MinValue = this.VHarmonicLimit[item.Number - 1];

                        List<double> _list_vh = (item.values.OrderBy(o => o)).ToList();
                        int index_vh = (int)(item.values.Count * 0.95);
                        item.Measurement_95_Value = (double)_list_vh[index_vh];
                        // The comparison is strict, so a 95 % value equal to its limit fails. This
                        // differs from the flicker rule, where equality passes.
                        item.Measurement_95_Result = item.Measurement_95_Value < item.Target_95_MinValue ? MeasurementResult.Passed : MeasurementResult.Failed;
                        
                        break;
                    // This type, and the later cases in this switch, leave the item untouched, so
                    // their target and result fields keep whatever values they had before.
                    case ValueType.VoltageInterHarmonic:
                        break;
                    case ValueType.VoltageTHD:
                        // THD is checked against the same first table entry that harmonic Number 1
                        // uses.
                        item.Target_95_MinValue = this.VHarmonicLimit[0];

                        List<double> _list_thd = (item.values.OrderBy(o => o)).ToList();
                        int index_thd = (int)(item.values.Count * 0.95);
                        item.Measurement_95_Value = (double)_list_thd[index_thd];
                        item.Measurement_95_Result = item.Measurement_95_Value < item.Target_95_MinValue ? MeasurementResult.Passed : MeasurementResult.Failed;
                        break;
                    case ValueType.CurrentHarmonic:
                        break;
                    case ValueType.CurrentInterHarmonic:
                        break;
                    case ValueType.Current:
                        break;
                    case ValueType.FlickerPST:
                        break;
                }

            }
        }

        /// <summary>
        /// Report texts and labels default to empty strings. CreateReport passes the whole instance
        /// to PQPDFWriter, so whatever the caller assigns here travels with it.
        /// </summary>
        public String strReport = "";
        public String strCompany = "";
        
        public String strCompanyName = "";
        public String strCompanyCompany = "";
        public String strCompanyAddress = "";
        public String strCompanyPhone = "";
        public String strCompanyEmail = "";

        public String lblCompanyName = "";
        public String lblCompanyCompany = "";
        public String lblCompanyAddress = "";
        public String lblCompanyPhone = "";
        public String lblCompanyEmail = "";

        /// <summary>
        /// Unlike the other text fields, the client labels start with placeholder sample values
        /// rather than empty strings.
        /// </summary>
        public String lblClientName = "Sample Client";
        public String lblClientCompany = "Sample Client";
        public String lblClientAddress = "1 Sample Road, Sample City";
        public String lblClientPhone = "55500100";
        public String lblClientEmail = "client@mail.example";

        public String lblMeasurementStartTime = "";
        public String lblMeasurementEndTime = "";
        public String lblMeasurementDuration = "";
        public String lblMeasurementInterval = "";
        public String lblMeasurementNominalVoltage = "";
        public String lblMeasurementNominalFrequency = "";
        public String lblSerialNumber = "";
        public String lblModel = "";

        public String strClient = "";
        public String strClientName = "";
        public String strClientCompany = "";
        public String strClientAddress = "";
        public String strClientPhone = "";
        public String strClientEmail = "";

        public String strMeasurement = "";
        public String strMeasurementStarTime = "";
        public String strMeasurementStopTime = "";
        public String strMeasurementDuration = "";
        public String strMeasurementInterval = "";
        public String strMeasurementNominalVoltage = "";
        public String strMeasurementNominalFrequency = "";

        public String strInstrument = "";
        public String strInstrumentModel = "";
        public String strInstrumentSerialNumber = "";

        public String strStatus = "";
        public String strStatusPassed = "";
        public String strStatusFaild = "";
        public String strStatusMeasured = "";
        public String strStatusNotMeasured = "";

        public String strPowerFrequency = "";
        
        public String strSupplyVoltageVariations = "";
        
        public String strFlickerSeverity = "";

        public String strVoltageUnbalance = "";
        
        public String strHarmonicsVoltage = "";
        public String strHarmonics = "";

        public String strInterharmonicsVoltage = "";
        public String strInterharmonics = "";

        public String strSignalling = "";

        public String strDips = "";
        
        public String strSwells = "";

        public String strNominalFrequency = "";
        public String strEN50160Standard = "";
        
        public String strSection = "";
        public String strDipsVoltage = "";
        public String strDipsDuration = "";
        public String strSwellsVoltage = "";

        public String strRequirements = "";
        public String strMeasured = "";
        
        public String strWeek995 = "";
        public String strWeek95 = "";
        public String strWeek100 = "";

        /// <summary>
        /// Builds a PQPDFWriter over this instance and writes the PDF to the given path. It neither
        /// runs nor checks Analysis first.
        /// </summary>
        public void CreateReport(string path)
        {
            PQPDFWriter writer = new PQPDFWriter(this);
            writer.CreatPDF(path);
        }
        
    }
}
