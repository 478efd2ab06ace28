using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using GBLibrary;
using PQ;
using UglyToad.PdfPig;
using Xunit;
using GBType = GBLibrary.ValueType;
using PQType = PQ.ValueType;

namespace Pack.Tests
{
    /// <summary>
    /// The three PDF reports, filled and called as the storage pages do, and read back.
    /// </summary>
    public class ReportTests
    {
        /// <summary>
        /// Run as an exe (mono Pack.Tests.exe DIR): writes the GB voltage and current reports to
        /// DIR. PDFWriter loads its fonts from the exe's folder, so it runs in a process of its own.
        /// The jobs of StorageTests that need an entry assembly or another time zone run here too.
        /// </summary>
        public static int Main(string[] args)
        {
            if (StorageTests.RunAsChild(args))
                return 0;
            PDFWriter writer = new PDFWriter() { strPosition = "测试点甲" };
            AVHarmReport[] v = GbReports(GBType.Voltage), a = GbReports(GBType.Current);
            writer.CreatVoltPDF(System.IO.Path.Combine(args[0], "volt.pdf"), v[0], v[1], v[2]);
            writer.CreatCurrentPDF(System.IO.Path.Combine(args[0], "current.pdf"), a[0], a[1], a[2]);
            return 0;
        }

        // keys -1 (THD), 0 (fundamental), 1 (left empty) and 2..25, as Page_StorageAllGraph fills
        // them; every order holds the samples 0.05, 0.10 ... 5.00
        static AVHarmReport[] GbReports(GBType type)
        {
            Harmonic harmonic = new Harmonic();
            return new[] { PhaseType.APhase, PhaseType.BPhase, PhaseType.CPhase }.Select(p => harmonic.GetReport(Utility_Grid_V.Volt_380V, type, p,
                Enumerable.Range(-1, 27).ToDictionary(k => k, k => k == 1 ? new List<double>() : Enumerable.Range(1, 100).Select(x => x / 20.0).ToList()))).ToArray();
        }

        // iTextSharp.LGPLv2.Core has no text extractor: PdfPig reads the words back (joined
        // without spaces, as CJK text has none)
        static string PdfText(string path, out int pages)
        {
            using (PdfDocument pdf = PdfDocument.Open(File.ReadAllBytes(path)))
            {
                File.Delete(path);
                pages = pdf.NumberOfPages;
                return string.Concat(pdf.GetPages().SelectMany(p => p.GetWords()).Select(w => w.Text));
            }
        }

        [Fact]
        public void GbHarmonicReport_WritesVoltageAndCurrentPdfs()
        {
            // 95 % value: 5 % of the samples lie above it (4.75 of 0.05..5.00), over the odd-order
            // voltage limit of 4 % at 380 V
            AVHarmReportData h3 = GbReports(GBType.Voltage)[0].reportDatas[3];
            Assert.Equal(3, h3.Index);
            Assert.Equal(4.75, h3.Value95, 6);
            Assert.False(h3.Result);

            string dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            RunSelf(dir, "\"" + dir + "\"");
            foreach (string name in new[] { "volt.pdf", "current.pdf" })
            {
                string text = PdfText(System.IO.Path.Combine(dir, name), out int pages);
                Assert.Equal(1, pages);
                Assert.Contains("测试点甲", text);
                // the numbers print too: simsun.ttf must hold digits as well as Chinese
                Assert.Contains("5.00", text);
            }
            Directory.Delete(dir);
        }

        /// <summary>
        /// Runs this test exe with ARGS in DIR (env: name, value, ...); fails with its error output.
        /// </summary>
        internal static void RunSelf(string dir, string args, params string[] env)
        {
            string exe = new Uri(typeof(ReportTests).Assembly.CodeBase).LocalPath;
            bool mono = Type.GetType("Mono.Runtime") != null;
            ProcessStartInfo start = new ProcessStartInfo(mono ? "mono" : exe, (mono ? "\"" + exe + "\" " : "") + args)
            { UseShellExecute = false, WorkingDirectory = dir, RedirectStandardError = true };
            for (int i = 0; i < env.Length; i += 2)
                start.EnvironmentVariables[env[i]] = env[i + 1];
            using (Process child = Process.Start(start))
            {
                string error = child.StandardError.ReadToEnd();
                child.WaitForExit();
                Assert.True(child.ExitCode == 0, error);
            }
        }

        static string Between(string text, string from, string to)
        {
            int start = text.IndexOf(from);
            return text.Substring(start, text.IndexOf(to) - start);
        }

        // as after a save dialog has moved the working directory: the reports find their fonts
        // and logo in the program's folder
        static string CreateInTempDir(Action<string> create)
        {
            string path = System.IO.Path.GetTempFileName(), cwd = Environment.CurrentDirectory;
            Environment.CurrentDirectory = System.IO.Path.GetTempPath();
            try { create(path); } finally { Environment.CurrentDirectory = cwd; }
            return path;
        }

        static MeasurementInfo Add(List<MeasurementInfo> infos, PQType type, Phase phase, int count, Func<int, double> value, int number = 0)
        {
            MeasurementInfo info = new MeasurementInfo() { valueType = type, phase = phase, Number = number };
            info.values.AddRange(Enumerable.Range(0, count).Select(value));
            infos.Add(info);
            return info;
        }

        [Fact]
        public void En50160_AnalysisAndReport()
        {
            PQ_EN50160 report = new PQ_EN50160() { RatedVoltage = 230, RatedFrequency = 50, SampleRate = 60, strReport = "测试报告",
                strStatusPassed = "通过", strStatusFaild = "失败", strSupplyVoltageVariations = "电压变化", strFlickerSeverity = "闪变", strVoltageUnbalance = "不平衡" };
            List<MeasurementInfo> infos = report.measurementInfos;
            MeasurementInfo thd = null, hz = Add(infos, PQType.Frequency, Phase.A, 1000, i => 49.6 + i * 0.0008);
            MeasurementInfo voltA = Add(infos, PQType.Voltage, Phase.A, 1000, i => 225 + i * 0.01);
            MeasurementInfo voltB = Add(infos, PQType.Voltage, Phase.B, 1000, i => 300);
            Add(infos, PQType.Voltage, Phase.C, 1000, i => 230);
            foreach (Phase phase in new[] { Phase.A, Phase.B, Phase.C })
            {
                Add(infos, PQType.FlickerPLT, phase, 100, i => phase == Phase.B ? 2 : 0.5);
                thd = Add(infos, PQType.VoltageTHD, phase, 1000, i => i * 0.003);
            }

            report.Analysis();
            Assert.Equal(MeasurementResult.Passed, hz.Measurement_995_Result);
            // 99.5 % band: the 0.25 % and 99.75 % ranks
            Assert.Equal(hz.values[2], hz.Measurement_995_MinValue);
            Assert.Equal(hz.values[997], hz.Measurement_995_MaxValue);
            // 95 % block: the 2.5 % and 97.5 % ranks
            Assert.Equal(225.25, voltA.Measurement_95_MinValue, 6);
            Assert.Equal(234.75, voltA.Measurement_95_MaxValue, 6);
            Assert.Equal(MeasurementResult.Passed, voltA.Measurement_95_Result);
            Assert.Equal(MeasurementResult.Failed, voltB.Measurement_95_Result);
            Assert.Equal(MeasurementResult.Failed, voltB.Measurement_100_Result);
            // THD keeps its 95 % value (rank 950 of 0..2.997) where the PDF prints it from
            Assert.Equal(2.85, thd.Measurement_95_Value, 6);

            string text = PdfText(CreateInTempDir(report.CreateReport), out int pages);
            Assert.Equal(5, pages);
            Assert.Contains("测试报告", text);
            // a row passes only when every phase passed: phase B fails the voltage and flicker rows
            Assert.Contains("失败", Between(text, "电压变化", "闪变"));
            Assert.DoesNotContain("通过", Between(text, "电压变化", "不平衡"));
            // THD prints its 95 % value and its verdict
            Assert.Contains("THD<8.00%2.85%通过", text);

            // a single-phase measurement: the three-phase voltage row reads as not measured
            PQ_EN50160 single = new PQ_EN50160() { RatedVoltage = 230, strStatusNotMeasured = "未测量", strSupplyVoltageVariations = "电压变化", strFlickerSeverity = "闪变" };
            Add(single.measurementInfos, PQType.Voltage, Phase.A, 10, i => 230);
            single.Analysis();
            Assert.Contains("未测量", Between(PdfText(CreateInTempDir(single.CreateReport), out _), "电压变化", "闪变"));
        }

        [Fact]
        public void Summary_EnergiesAndReport()
        {
            PQ_Summary report = new PQ_Summary() { SampleRate = 60, languageType = 0, lblClientName = "Site-42", StrNightTime = "NIGHTROW", StrWeekdayAverage = "WEEKDAYROW" };
            List<MeasurementInfo> infos = report.measurementInfos;
            // per phase 1 kW, 2 kVA, 0.5 kvar over 120 one-minute samples: 90 on weekdays, 30 at
            // weekends, 20 at night (Number 3, 4, 2, as GetSummaryData fills them)
            var types = new[] { PQType.ActivePower, PQType.ApparentPower, PQType.ReactivePower };
            double[] perPhase = { 1, 2, 0.5 };
            for (int t = 0; t < 3; t++)
            {
                foreach (Phase phase in new[] { Phase.A, Phase.B, Phase.C, Phase.N })
                {
                    Add(infos, types[t], phase, 120, i => phase == Phase.N ? 0 : perPhase[t]);
                    Add(infos, types[t], phase, 20, i => perPhase[t], 2);
                    Add(infos, types[t], phase, 90, i => perPhase[t], 3);
                    Add(infos, types[t], phase, 30, i => perPhase[t], 4);
                }
                Add(infos, types[t], Phase.Total, 120, i => 3 * perPhase[t]);
            }

            report.Analysis();
            // energy = sum of the A, B, C samples x 60 s / 3600
            Assert.Equal(new[] { 6, 4.5, 1.5, 1 }, new[] { report.energyTotalKWH, report.energyWeekDayKWH, report.energyWeekEndKWH, report.energyNightKWH });
            Assert.Equal(new[] { 12, 9, 3, 2.0 }, new[] { report.energyTotalKVAH, report.energyWeekDayKVAH, report.energyWeekEndKVAH, report.energyNightKVAH });
            Assert.Equal(new[] { 3, 2.25, 0.75, 0.5 }, new[] { report.energyTotalKVARH, report.energyWeekDayKVARH, report.energyWeekEndKVARH, report.energyNightKVARH });
            Assert.Equal(0.5, report.powerAvgPFTotal, 6);

            string text = PdfText(CreateInTempDir(report.CreateReport), out int pages);
            Assert.Equal(1, pages);
            Assert.Contains("Site-42", text);
            Assert.Contains("WEEKDAYROW4.502.259.00", text);
            Assert.Contains("NIGHTROW1.000.502.00", text);
        }
    }
}
