/*
 * Turns recorded power-quality series into the summary figures of a report and passes itself to
 * PQPDFSummary to write that report as a PDF. The caller fills measurementInfos, SampleRate and
 * the text fields, then calls Analysis, which reduces the series to per-phase maximum, minimum and
 * average, whole-system totals, a total power factor and energy figures. Analysis writes its
 * results into public fields on this same object. CreateReport does not run Analysis. It hands
 * over the whole object, so the PDF class sees whatever the last Analysis call left in those
 * fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using iTextSharp.text.pdf;
using System.Drawing.Imaging;
namespace PQ
{
    /// <summary>
    /// All state is public fields with defaults: strings start empty, ratings and SampleRate start
    /// at 0, and every result starts at -1.
    /// </summary>
    public class PQ_Summary
    {
        public DateTime StarTime;
        public DateTime StopTime;
        public TimeSpan NightStart;
        public TimeSpan NightStop;
        /// <summary>
        /// Input to Analysis. Each series is looked up by valueType, phase and Number with
        /// FirstOrDefault, so only the first match for a combination counts and later duplicates
        /// are ignored. Number 0 feeds the statistics and the total energies. Numbers 2, 3 and 4
        /// feed the night, weekday and weekend energies.
        /// </summary>
        public List<MeasurementInfo> measurementInfos = new List<MeasurementInfo>();
        public int languageType ;
        /// <summary>
        /// Used as seconds per sample in the energy formulas. Left at 0, every energy figure
        /// becomes 0.
        /// </summary>
        public int SampleRate=0;
        public double RatedVoltage = 0;
        public double RatedCurrent = 0;
        public double RatedFrequency = 0;
        public string Model="";
        public string SerialNumber="";
        public List<double> VHarmonicLimit = new List<double>();

        #region 客户端传来的列表
        /// <summary>
        /// Report texts supplied by the caller. CreateReport carries these to PQPDFSummary along
        /// with the rest of the object.
        /// </summary>
        public string strReport = "";

        public string strCompany = "";

        public string strCompanyName = "";

        public string strCompanyCompany = "";

        public string strCompanyAddress = "";

        public string strCompanyPhone = "";

        public string strCompanyEmail = "";
        #endregion
        #region 公司信息
        public string lblCompanyName = "";

        public string lblCompanyCompany = "";

        public string lblCompanyAddress = "";

        public string lblCompanyPhone = "";

        public string lblCompanyEmail = "";
        #endregion
        #region 客户信息
        public string lblClientName = "";

        public string lblClientCompany = "";

        public string lblClientAddress = "";

        public string lblClientPhone = "";

        public string lblClientEmail = "";
        #endregion

        #region 测量参数信息
        public string lblMeasurementStartTime = "";

        public string lblMeasurementEndTime = "";

        public string lblMeasurementDuration = "";

        public string lblMeasurementInterval = "";

        public string lblMeasurementNominalVoltage = "";

        public string lblMeasurementNominalFrequency = "";

        public string lblSerialNumber = "";

        public string lblModel = "";
        #endregion

        #region pdf所用组件
        public string strClient = "";

        public string strClientName = "";

        public string strClientCompany = "";

        public string strClientAddress = "";

        public string strClientPhone = "";

        public string strClientEmail = "";

        public string strMeasurement = "";

        public string strMeasurementStarTime = "";

        public string strMeasurementStopTime = "";

        public string strMeasurementDuration = "";

        public string strMeasurementInterval = "";

        public string strMeasurementNominalVoltage = "";

        public string strMeasurementNominalFrequency = "";

        public string strInstrument = "";

        public string strInstrumentModel = "";

        public string strInstrumentSerialNumber = "";

        public string strPowerFrequency = "";

        public string strSupplyVoltageVariations = "";

        public string strFlickerSeverity = "";

        public string strVoltageUnbalance = "";

        public string strHarmonicsVoltage = "";

        public string strHarmonics = "";

        public string strInterharmonicsVoltage = "";

        public string strInterharmonics = "";

        public string strSignalling = "";

        public string strDips = "";

        public string strSwells = "";


        public string strNominalFrequency = "";

        public string strEN50160Standard = "";

        public string strSection = "";

        public string strDipsVoltage = "";

        public string strDipsDuration = "";

        public string strSwellsVoltage = "";

        public string strRequirements = "";

        public string strMeasured = "";

        public string strStatus = "";

        public string strStatusPassed = "";

        public string strStatusFaild = "";

        public string strStatusMeasured = "";

        public string strStatusNotMeasured = "";

        public string strWeek995 = "";

        public string strWeek95 = "";

        public string strWeek100 = "";

        public string StrElectricEnergy = "";

        public string StrTotalPeriod = "";

        public string StrWeekdayAverage = "";

        public string StrWeekendAverage = "";

        public string StrNightTime = "";

        public string StrElectricPower = "";

        public string StrMax = "";

        public string StrMin = "";

        public string StrAverage = "";
        public string StrChannelParameter = "";
        #endregion

        #region 结果
        /// <summary>
        /// -1 marks a figure Analysis has not computed. A group of figures is overwritten only when
        /// its phase-A series was found and had samples, so an absent quantity keeps -1. The totals
        /// and energy steps test these -1 values to decide whether to run.
        /// </summary>
        public double powerMaxKWA = -1;
        public double powerMaxKWB = -1;
        public double powerMaxKWC = -1;
        public double powerMaxKWN = -1;
        public double powerMaxKWTotal = -1;
        public double powerMaxKVAA = -1;
        public double powerMaxKVAB = -1;
        public double powerMaxKVAC = -1;
        public double powerMaxKVAN = -1;
        public double powerMaxKVATotal = -1;
        public double powerMaxKVARA = -1;
        public double powerMaxKVARB = -1;
        public double powerMaxKVARC = -1;
        public double powerMaxKVARN = -1;
        public double powerMaxKVARTotal = -1;
        public double powerMaxPFA = -1;
        public double powerMaxPFB = -1;
        public double powerMaxPFC = -1;
        public double powerMaxPFN = -1;
        public double powerMaxPFTotal = -1;

        public double powerMinKWA = -1;
        public double powerMinKWB = -1;
        public double powerMinKWC = -1;
        public double powerMinKWN = -1;
        public double powerMinKWTotal = -1;
        public double powerMinKVAA = -1;
        public double powerMinKVAB = -1;
        public double powerMinKVAC = -1;
        public double powerMinKVAN = -1;
        public double powerMinKVATotal = -1;
        public double powerMinKVARA = -1;
        public double powerMinKVARB = -1;
        public double powerMinKVARC = -1;
        public double powerMinKVARN = -1;
        public double powerMinKVARTotal = -1;
        public double powerMinPFA = -1;
        public double powerMinPFB = -1;
        public double powerMinPFC = -1;
        public double powerMinPFN = -1;
        public double powerMinPFTotal = -1;
        public double powerAvgKWA = -1;
        public double powerAvgKWB = -1;
        public double powerAvgKWC = -1;
        public double powerAvgKWN = -1;
        public double powerAvgKWTotal = -1;
        public double powerAvgKVAA = -1;
        public double powerAvgKVAB = -1;
        public double powerAvgKVAC = -1;
        public double powerAvgKVAN = -1;
        public double powerAvgKVATotal = -1;
        public double powerAvgKVARA = -1;
        public double powerAvgKVARB = -1;
        public double powerAvgKVARC = -1;
        public double powerAvgKVARN = -1;
        public double powerAvgKVARTotal = -1;
        public double powerAvgPFA = -1;
        public double powerAvgPFB = -1;
        public double powerAvgPFC = -1;
        public double powerAvgPFN = -1;
        public double powerAvgPFTotal = -1;
        /// <summary>
        /// Voltage and current results share the power prefix: powerMaxVA is the maximum of the
        /// phase-A voltage series, not volt-amperes, and powerMaxAA is the maximum of the phase-A
        /// current series.
        /// </summary>
        public double powerMaxVA = -1;
        public double powerMaxVB = -1;
        public double powerMaxVC = -1;
        public double powerMaxVN = -1;
        public double powerMinVA = -1;
        public double powerMinVB = -1;
        public double powerMinVC = -1;
        public double powerMinVN = -1;
        public double powerAvgVA = -1;
        public double powerAvgVB = -1;
        public double powerAvgVC = -1;
        public double powerAvgVN = -1;
        public double powerMaxAA = -1;
        public double powerMaxAB = -1;
        public double powerMaxAC = -1;
        public double powerMaxAN = -1;
        public double powerMinAA = -1;
        public double powerMinAB = -1;
        public double powerMinAC = -1;
        public double powerMinAN = -1;
        public double powerAvgAA = -1;
        public double powerAvgAB = -1;
        public double powerAvgAC = -1;
        public double powerAvgAN = -1;

        /// <summary>
        /// Energy is power times seconds divided by 3600, using SampleRate as seconds per sample.
        /// If the power series are in kW, the results come out in kWh, kvarh and kVAh. A period
        /// figure whose phase-A series is missing or empty stays at -1.
        /// </summary>
        public double energyTotalKWH = -1;
        public double energyNightKWH = -1;
        public double energyWeekDayKWH = -1;
        public double energyWeekEndKWH = -1;

        public double energyTotalKVARH = -1;
        public double energyNightKVARH = -1;
        public double energyWeekDayKVARH = -1;
        public double energyWeekEndKVARH = -1;

        public double energyTotalKVAH = -1;
        public double energyNightKVAH = -1;
        public double energyWeekDayKVAH = -1;
        public double energyWeekEndKVAH = -1;
        #endregion

        public string lblDBName = "";

        public PQ_Summary()
        {

        }
        /// <summary>
        /// Builds a PQPDFSummary over this object, sets its language flag and writes the PDF to
        /// path. Run Analysis first if the report should show computed figures, because this method
        /// does not compute anything itself.
        /// </summary>
        public void CreateReport(string path)
        {
            PQPDFSummary pDF_SUMMARY = new PQPDFSummary(this);
            // Only languageType 0 selects English. Any other value, including negative ones, gives
            // IsEn false.
            if (languageType == 0)
            {
                pDF_SUMMARY.IsEn = true;
            }
            else
            {
                pDF_SUMMARY.IsEn=false;
            }
            pDF_SUMMARY.CreatPDF(path);
        }
        /// <summary>
        /// Works in three ordered stages: per-phase statistics for six quantities, then system
        /// totals with a total power factor, then energy. The second and third stages decide
        /// whether to run by testing the -1 values left or replaced by the first stage, so the
        /// stages cannot be reordered. Fields are never reset to -1 here, so on a repeated call a
        /// quantity that has since disappeared keeps its earlier figures.
        /// </summary>
        public void Analysis() //测量分析
        {

            // Finds the Number 0 active-power series for phases A, B, C and N. The block below
            // tests only phase A. It then reads B, C and N without a null check, and Max, Min and
            // Average throw on an empty sequence. So whenever A is present with samples, the other
            // three must be present with samples too.
            MeasurementInfo info = measurementInfos.Where(x => x.valueType == ValueType.ActivePower).Where(x => x.phase == Phase.A).Where(x => x.Number == 0).FirstOrDefault();
            MeasurementInfo infob = measurementInfos.Where(x => x.valueType == ValueType.ActivePower).Where(x => x.phase == Phase.B).Where(x => x.Number == 0).FirstOrDefault();
            MeasurementInfo infoc = measurementInfos.Where(x => x.valueType == ValueType.ActivePower).Where(x => x.phase == Phase.C).Where(x => x.Number == 0).FirstOrDefault();
            MeasurementInfo infon = measurementInfos.Where(x => x.valueType == ValueType.ActivePower).Where(x => x.phase == Phase.N).Where(x => x.Number == 0).FirstOrDefault();
            if (info != null && info.values.Count > 0)
            {
                // For example, phase-A samples 2, 4 and 6 give a maximum of 6, a minimum of 2 and
                // an average of 4.
                powerMaxKWA = info.values.Max();
                powerMaxKWB = infob.values.Max();
                powerMaxKWC = infoc.values.Max();
                powerMaxKWN = infon.values.Max();

                powerMinKWA = info.values.Min();
                powerMinKWB = infob.values.Min();
                powerMinKWC = infoc.values.Min();
                powerMinKWN = infon.values.Min();

                powerAvgKWA = info.values.Average();
                powerAvgKWB = infob.values.Average();
                powerAvgKWC = infoc.values.Average();
                powerAvgKWN = infon.values.Average();
            }
            // Apparent power follows the same pattern. The phase-A series alone gates the block,
            // and B, C and N must then exist and hold samples.
            MeasurementInfo info_KVa = measurementInfos.Where(x => x.valueType == ValueType.ApparentPower).Where(x => x.phase == Phase.A).Where(x => x.Number == 0).FirstOrDefault();
            MeasurementInfo infob_KVa = measurementInfos.Where(x => x.valueType == ValueType.ApparentPower).Where(x => x.phase == Phase.B).Where(x => x.Number == 0).FirstOrDefault();
            MeasurementInfo infoc_KVa = measurementInfos.Where(x => x.valueType == ValueType.ApparentPower).Where(x => x.phase == Phase.C).Where(x => x.Number == 0).FirstOrDefault();
            MeasurementInfo infon_KVa = measurementInfos.Where(x => x.valueType == ValueType.ApparentPower).Where(x => x.phase == Phase.N).Where(x => x.Number == 0).FirstOrDefault();
            if (info_KVa != null && info_KVa.values.Count > 0)
            {
                powerMaxKVAA = info_KVa.values.Max();
                powerMaxKVAB = infob_KVa.values.Max();
                powerMaxKVAC = infoc_KVa.values.Max();
                powerMaxKVAN = infon_KVa.values.Max();

                powerMinKVAA = info_KVa.values.Min();
                powerMinKVAB = infob_KVa.values.Min();
                powerMinKVAC = infoc_KVa.values.Min();
                powerMinKVAN = infon_KVa.values.Min();

                powerAvgKVAA = info_KVa.values.Average();
                powerAvgKVAB = infob_KVa.values.Average();
                powerAvgKVAC = infoc_KVa.values.Average();
                powerAvgKVAN = infon_KVa.values.Average();
            }

            // Reactive power follows the same pattern. Its samples can be negative, so the minimum
            // and average can fall below zero.
            MeasurementInfo info_KVar = measurementInfos.Where(x => x.valueType == ValueType.ReactivePower).Where(x => x.phase == Phase.A).Where(x => x.Number == 0).FirstOrDefault();
            MeasurementInfo infob_KVar = measurementInfos.Where(x => x.valueType == ValueType.ReactivePower).Where(x => x.phase == Phase.B).Where(x => x.Number == 0).FirstOrDefault();
            MeasurementInfo infoc_KVar = measurementInfos.Where(x => x.valueType == ValueType.ReactivePower).Where(x => x.phase == Phase.C).Where(x => x.Number == 0).FirstOrDefault();
            MeasurementInfo infon_KVar = measurementInfos.Where(x => x.valueType == ValueType.ReactivePower).Where(x => x.phase == Phase.N).Where(x => x.Number == 0).FirstOrDefault();

            if (info_KVar != null && info_KVar.values.Count > 0)
            {
                powerMaxKVARA = info_KVar.values.Max();
                powerMaxKVARB = infob_KVar.values.Max();
                powerMaxKVARC = infoc_KVar.values.Max();
                powerMaxKVARN = infon_KVar.values.Max();

                powerMinKVARA = info_KVar.values.Min();
                powerMinKVARB = infob_KVar.values.Min();
                powerMinKVARC = infoc_KVar.values.Min();
                powerMinKVARN = infon_KVar.values.Min();

                powerAvgKVARA = info_KVar.values.Average();
                powerAvgKVARB = infob_KVar.values.Average();
                powerAvgKVARC = infoc_KVar.values.Average();
                powerAvgKVARN = infon_KVar.values.Average();
            }
            // Per-phase power-factor figures are plain statistics of the recorded power-factor
            // series. The total power factor further down is not taken from such a series; it is
            // rebuilt from power ratios.
            MeasurementInfo info_PerF = measurementInfos.Where(x => x.valueType == ValueType.PowerFactor).Where(x => x.phase == Phase.A).Where(x => x.Number == 0).FirstOrDefault();
            MeasurementInfo infob_PerF = measurementInfos.Where(x => x.valueType == ValueType.PowerFactor).Where(x => x.phase == Phase.B).Where(x => x.Number == 0).FirstOrDefault();
            MeasurementInfo infoc_PerF = measurementInfos.Where(x => x.valueType == ValueType.PowerFactor).Where(x => x.phase == Phase.C).Where(x => x.Number == 0).FirstOrDefault();
            MeasurementInfo infon_PerF = measurementInfos.Where(x => x.valueType == ValueType.PowerFactor).Where(x => x.phase == Phase.N).Where(x => x.Number == 0).FirstOrDefault();

            if (info_PerF != null && info_PerF.values.Count > 0)
            {
                powerMaxPFA = info_PerF.values.Max();
                powerMaxPFB = infob_PerF.values.Max();
                powerMaxPFC = infoc_PerF.values.Max();
                powerMaxPFN = infon_PerF.values.Max();

                powerMinPFA = info_PerF.values.Min();
                powerMinPFB = infob_PerF.values.Min();
                powerMinPFC = infoc_PerF.values.Min();
                powerMinPFN = infon_PerF.values.Min();

                powerAvgPFA = info_PerF.values.Average();
                powerAvgPFB = infob_PerF.values.Average();
                powerAvgPFC = infoc_PerF.values.Average();
                powerAvgPFN = infon_PerF.values.Average();
            }
            // Voltage series use the same lookup and gate. The results go into the
            // powerMax/Min/Avg V fields, one per phase.
            MeasurementInfo info_V = measurementInfos.Where(x => x.valueType == ValueType.Voltage).Where(x => x.phase == Phase.A).Where(x => x.Number == 0).FirstOrDefault();
            MeasurementInfo infob_V = measurementInfos.Where(x => x.valueType == ValueType.Voltage).Where(x => x.phase == Phase.B).Where(x => x.Number == 0).FirstOrDefault();
            MeasurementInfo infoc_V = measurementInfos.Where(x => x.valueType == ValueType.Voltage).Where(x => x.phase == Phase.C).Where(x => x.Number == 0).FirstOrDefault();
            MeasurementInfo infon_V = measurementInfos.Where(x => x.valueType == ValueType.Voltage).Where(x => x.phase == Phase.N).Where(x => x.Number == 0).FirstOrDefault();

            if (info_V != null && info_V.values.Count > 0)
            {
                powerMaxVA = info_V.values.Max();
                powerMaxVB = infob_V.values.Max();
                powerMaxVC = infoc_V.values.Max();
                powerMaxVN = infon_V.values.Max();

                powerMinVA = info_V.values.Min();
                powerMinVB = infob_V.values.Min();
                powerMinVC = infoc_V.values.Min();
                powerMinVN = infon_V.values.Min();

                powerAvgVA = info_V.values.Average();
                powerAvgVB = infob_V.values.Average();
                powerAvgVC = infoc_V.values.Average();
                powerAvgVN = infon_V.values.Average();
            }
            // Current series use the same lookup and gate. The results go into the
            // powerMax/Min/Avg A fields, one per phase.
            MeasurementInfo info_A = measurementInfos.Where(x => x.valueType == ValueType.Current).Where(x => x.phase == Phase.A).Where(x => x.Number == 0).FirstOrDefault();
            MeasurementInfo infob_A = measurementInfos.Where(x => x.valueType == ValueType.Current).Where(x => x.phase == Phase.B).Where(x => x.Number == 0).FirstOrDefault();
            MeasurementInfo infoc_A = measurementInfos.Where(x => x.valueType == ValueType.Current).Where(x => x.phase == Phase.C).Where(x => x.Number == 0).FirstOrDefault();
            MeasurementInfo infon_A = measurementInfos.Where(x => x.valueType == ValueType.Current).Where(x => x.phase == Phase.N).Where(x => x.Number == 0).FirstOrDefault();

            if (info_A != null && info_A.values.Count > 0)
            {
                powerMaxAA = info_A.values.Max();
                powerMaxAB = infob_A.values.Max();
                powerMaxAC = infoc_A.values.Max();
                powerMaxAN = infon_A.values.Max();

                powerMinAA = info_A.values.Min();
                powerMinAB = infob_A.values.Min();
                powerMinAC = infoc_A.values.Min();
                powerMinAN = infon_A.values.Min();

                powerAvgAA = info_A.values.Average();
                powerAvgAB = infob_A.values.Average();
                powerAvgAC = infoc_A.values.Average();
                powerAvgAN = infon_A.values.Average();
            }
            //总和
            if (powerAvgKWA != -1 && powerAvgKVAA != -1)
            {

                // This block runs only when both the active and the apparent phase-A averages were
                // computed above. The Total-phase series for active, apparent and reactive power
                // are then all read without a null check, so each must exist and hold samples. The
                // reactive one is required even though the gate does not test reactive power.
                MeasurementInfo info_Total = measurementInfos.Where(x => x.valueType == ValueType.ActivePower).Where(x => x.phase == Phase.Total).Where(x => x.Number == 0).FirstOrDefault();
                MeasurementInfo info_va_Total = measurementInfos.Where(x => x.valueType == ValueType.ApparentPower).Where(x => x.phase == Phase.Total).Where(x => x.Number == 0).FirstOrDefault();
                MeasurementInfo info_var_Total = measurementInfos.Where(x => x.valueType == ValueType.ReactivePower).Where(x => x.phase == Phase.Total).Where(x => x.Number == 0).FirstOrDefault();
                powerMaxKWTotal = info_Total.values.Max();
                powerMinKWTotal = info_Total.values.Min();
                powerAvgKWTotal = info_Total.values.Average();

                powerMaxKVATotal = info_va_Total.values.Max();
                powerMinKVATotal = info_va_Total.values.Min();
                powerAvgKVATotal = info_va_Total.values.Average();


                powerMaxKVARTotal = info_var_Total.values.Max();
                powerMinKVARTotal = info_var_Total.values.Min();
                powerAvgKVARTotal = info_var_Total.values.Average();
                // Total power factor is built sample by sample as total active power divided by
                // total apparent power. The loop runs over the count of the phase-A active series,
                // so both Total series need at least that many samples. Samples with zero apparent
                // power are skipped to avoid dividing by zero. For example, 3 kW over 4 kVA gives
                // 0.75.
                List<double> tempdatas = new List<double>();
                for (int i = 0; i < info.values.Count; i++)
                {
                    if (info_va_Total.values[i] != 0)
                    {
                        tempdatas.Add(info_Total.values[i] / info_va_Total.values[i]);
                    }
                }
                // If every apparent sample was zero, no ratio is collected and all three figures
                // become 0 instead of staying at -1. A total power factor of 0 can therefore mean
                // that no usable sample was found.
                if (tempdatas.Count > 0)
                {
                    powerMaxPFTotal = tempdatas.Max();
                    powerMinPFTotal = tempdatas.Min();
                    powerAvgPFTotal = tempdatas.Average();
                }
                else
                {
                    powerMaxPFTotal = 0;
                    powerMinPFTotal = 0;
                    powerAvgPFTotal = 0;
                }
            }
            //电能
            if (powerAvgKWA != -1)
            {
                // The phase averages times the sample count equal the sum of all A, B and C
                // samples when the three series are the same length. Neutral is left out. For
                // example, averages of 1, 2 and 3 kW over 1200 samples with SampleRate 3 give 6 ×
                // 1200 × 3 / 3600 = 6 kWh. The double operands keep the division from truncating.
                energyTotalKWH = (powerAvgKWA + powerAvgKWB + powerAvgKWC) * info.values.Count * SampleRate / 3600;

                // Only phase A is checked for presence; the weekend, weekday and night energies
                // sum the A, B and C samples of their series (Number 4, 3 and 2) like the total.
                MeasurementInfo infoPWMIn = measurementInfos.Where(x => x.valueType == ValueType.ActivePower).Where(x => x.phase == Phase.A).Where(x => x.Number == 4).FirstOrDefault();
                MeasurementInfo infobPWMIn = measurementInfos.Where(x => x.valueType == ValueType.ActivePower).Where(x => x.phase == Phase.B).Where(x => x.Number == 4).FirstOrDefault();
                MeasurementInfo infocPWMIn = measurementInfos.Where(x => x.valueType == ValueType.ActivePower).Where(x => x.phase == Phase.C).Where(x => x.Number == 4).FirstOrDefault();
                if (infoPWMIn!=null && infoPWMIn.values.Count > 0)
                {
                    // Each period energy sums the samples directly instead of using an average, so
                    // the period series may be shorter than the Number 0 series. The B and C
                    // series of the same Number must exist whenever phase A is present.
                    energyWeekEndKWH = (infoPWMIn.values.Sum() + infobPWMIn.values.Sum() + infocPWMIn.values.Sum()) * SampleRate / 3600;
                }


                // Uses the weekday series, Number 3. Like the other period figures, it keeps -1 if
                // the phase-A series is missing or empty.
                MeasurementInfo infoP = measurementInfos.Where(x => x.valueType == ValueType.ActivePower).Where(x => x.phase == Phase.A).Where(x => x.Number == 3).FirstOrDefault();
                MeasurementInfo infobP = measurementInfos.Where(x => x.valueType == ValueType.ActivePower).Where(x => x.phase == Phase.B).Where(x => x.Number == 3).FirstOrDefault();
                MeasurementInfo infocP = measurementInfos.Where(x => x.valueType == ValueType.ActivePower).Where(x => x.phase == Phase.C).Where(x => x.Number == 3).FirstOrDefault();
                if (infoP != null && infoP.values.Count > 0)
                {
                    energyWeekDayKWH = (infoP.values.Sum() + infobP.values.Sum() + infocP.values.Sum()) * SampleRate / 3600;
                }

                MeasurementInfo infoPN = measurementInfos.Where(x => x.valueType == ValueType.ActivePower).Where(x => x.phase == Phase.A).Where(x => x.Number == 2).FirstOrDefault();
                MeasurementInfo infobPN = measurementInfos.Where(x => x.valueType == ValueType.ActivePower).Where(x => x.phase == Phase.B).Where(x => x.Number == 2).FirstOrDefault();
                MeasurementInfo infocPN = measurementInfos.Where(x => x.valueType == ValueType.ActivePower).Where(x => x.phase == Phase.C).Where(x => x.Number == 2).FirstOrDefault();
                if (infoPN != null && infoPN.values.Count > 0)
                {
                    // For example, 1800 kW·s of summed night samples with SampleRate 2 is 1 kWh.
                    energyNightKWH = (infoPN.values.Sum() + infobPN.values.Sum() + infocPN.values.Sum()) * SampleRate
                        / 3600;
                }
     
            }
            // Apparent energy is gated on the phase-A apparent average computed in the first
            // stage. It mirrors the active-energy formulas and uses the same period series,
            // Numbers 4, 3 and 2.
            if(powerAvgKVAA!=-1)
            {
                // The sample count comes from the phase-A apparent series. For example, a summed
                // average of 9 kVA over 400 samples with SampleRate 1 gives 9 × 400 / 3600 = 1
                // kVAh.
                energyTotalKVAH = (powerAvgKVAA + powerAvgKVAB + powerAvgKVAC) * info_KVa.values.Count * SampleRate / 3600;
                MeasurementInfo infoPWMIn = measurementInfos.Where(x => x.valueType == ValueType.ApparentPower).Where(x => x.phase == Phase.A).Where(x => x.Number == 4).FirstOrDefault();
                MeasurementInfo infobPWMIn = measurementInfos.Where(x => x.valueType == ValueType.ApparentPower).Where(x => x.phase == Phase.B).Where(x => x.Number == 4).FirstOrDefault();
                MeasurementInfo infocPWMIn = measurementInfos.Where(x => x.valueType == ValueType.ApparentPower).Where(x => x.phase == Phase.C).Where(x => x.Number == 4).FirstOrDefault();
                if (infoPWMIn != null && infoPWMIn.values.Count > 0)
                {
                    // Weekend apparent energy: for example, samples summing to 7200 kVA·s with
                    // SampleRate 1 give 2 kVAh.
                    energyWeekEndKVAH = (infoPWMIn.values.Sum() + infobPWMIn.values.Sum() + infocPWMIn.values.Sum()) * SampleRate / 3600;
                }

                MeasurementInfo infoP = measurementInfos.Where(x => x.valueType == ValueType.ApparentPower).Where(x => x.phase == Phase.A).Where(x => x.Number == 3).FirstOrDefault();
                MeasurementInfo infobP = measurementInfos.Where(x => x.valueType == ValueType.ApparentPower).Where(x => x.phase == Phase.B).Where(x => x.Number == 3).FirstOrDefault();
                MeasurementInfo infocP = measurementInfos.Where(x => x.valueType == ValueType.ApparentPower).Where(x => x.phase == Phase.C).Where(x => x.Number == 3).FirstOrDefault();
                
                if (infoP != null && infoP.values.Count > 0)
                {
                    energyWeekDayKVAH = (infoP.values.Sum() + infobP.values.Sum() + infocP.values.Sum()) * SampleRate / 3600;
                }

                MeasurementInfo infoPN = measurementInfos.Where(x => x.valueType == ValueType.ApparentPower).Where(x => x.phase == Phase.A).Where(x => x.Number == 2).FirstOrDefault();
                MeasurementInfo infobPN = measurementInfos.Where(x => x.valueType == ValueType.ApparentPower).Where(x => x.phase == Phase.B).Where(x => x.Number == 2).FirstOrDefault();
                MeasurementInfo infocPN = measurementInfos.Where(x => x.valueType == ValueType.ApparentPower).Where(x => x.phase == Phase.C).Where(x => x.Number == 2).FirstOrDefault();
               
                if (infoPN != null && infoPN.values.Count > 0)
                {
                    energyNightKVAH = (infoPN.values.Sum() + infobPN.values.Sum() + infocPN.values.Sum()) * SampleRate
                        / 3600;
                }
            }
            // Reactive energy is gated on the phase-A reactive average and follows the same
            // formulas. Reactive samples can be negative, so these energies can be negative, and
            // opposite-signed phases can cancel each other out.
            if(powerAvgKVARA!=-1)
            {
                // The sample count comes from the phase-A reactive series. For example, averages
                // of 2, -1 and 1 kvar over 1800 samples with SampleRate 2 give 2 × 1800 × 2 / 3600
                // = 2 kvarh.
                energyTotalKVARH = (powerAvgKVARA + powerAvgKVARB + powerAvgKVARC) * info_KVar.values.Count * SampleRate / 3600;
                MeasurementInfo infoPWMIn = measurementInfos.Where(x => x.valueType == ValueType.ReactivePower).Where(x => x.phase == Phase.A).Where(x => x.Number == 4).FirstOrDefault();
                MeasurementInfo infobPWMIn = measurementInfos.Where(x => x.valueType == ValueType.ReactivePower).Where(x => x.phase == Phase.B).Where(x => x.Number == 4).FirstOrDefault();
                MeasurementInfo infocPWMIn = measurementInfos.Where(x => x.valueType == ValueType.ReactivePower).Where(x => x.phase == Phase.C).Where(x => x.Number == 4).FirstOrDefault();
                if (infoPWMIn != null && infoPWMIn.values.Count > 0)
                {
                    energyWeekEndKVARH = (infoPWMIn.values.Sum() + infobPWMIn.values.Sum() + infocPWMIn.values.Sum()) * SampleRate / 3600;
                }

                MeasurementInfo infoP = measurementInfos.Where(x => x.valueType == ValueType.ReactivePower).Where(x => x.phase == Phase.A).Where(x => x.Number == 3).FirstOrDefault();
                MeasurementInfo infobP = measurementInfos.Where(x => x.valueType == ValueType.ReactivePower).Where(x => x.phase == Phase.B).Where(x => x.Number == 3).FirstOrDefault();
                MeasurementInfo infocP = measurementInfos.Where(x => x.valueType == ValueType.ReactivePower).Where(x => x.phase == Phase.C).Where(x => x.Number == 3).FirstOrDefault();
                if (infoP != null && infoP.values.Count > 0)
                {
                    energyWeekDayKVARH = (infoP.values.Sum() + infobP.values.Sum() + infocP.values.Sum()) * SampleRate / 3600;
                }

                MeasurementInfo infoPN = measurementInfos.Where(x => x.valueType == ValueType.ReactivePower).Where(x => x.phase == Phase.A).Where(x => x.Number == 2).FirstOrDefault();
                MeasurementInfo infobPN = measurementInfos.Where(x => x.valueType == ValueType.ReactivePower).Where(x => x.phase == Phase.B).Where(x => x.Number == 2).FirstOrDefault();
                MeasurementInfo infocPN = measurementInfos.Where(x => x.valueType == ValueType.ReactivePower).Where(x => x.phase == Phase.C).Where(x => x.Number == 2).FirstOrDefault();
                if (infoPN != null && infoPN.values.Count > 0)
                {
                    // Night reactive energy uses the Number 2 series of phases A, B and C. The B
                    // and C series are required whenever the phase-A series holds samples.
                    energyNightKVARH = (infoPN.values.Sum() + infobPN.values.Sum() + infocPN.values.Sum()) * SampleRate
                        / 3600;
                }
            }
        }

    }
}
