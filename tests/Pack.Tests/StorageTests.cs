using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Xunit;

namespace Pack.Tests
{
    /// <summary>
    /// The recording database, the analyser's databases and the exports of a stored session,
    /// through Pack's own classes as its pages call them.
    /// </summary>
    public class StorageTests
    {
        // 2021-07-01 12:00:00 UTC, in summer time where a zone has it
        const long T0 = 1625140800000;
        static DateTime Local(long ms) => DateTimeOffset.FromUnixTimeMilliseconds(ms).LocalDateTime;
        static string Values(HoleRow h) => string.Join("|", h.Value1, h.Value2, h.Value3, h.Value4);

        /// <summary>
        /// Called by ReportTests.Main: jobs run in a child process, where SQLiteOpenHelper finds an
        /// entry assembly (there is none under the test runner) and TZ sets the local zone.
        /// </summary>
        internal static bool RunAsChild(string[] args)
        {
            if (args[0] == "time")
            {
                // 12:00 UTC is 14:00 in Amsterdam in July (CEST) and 13:00 in January (CET)
                Assert.Equal("2021-07-01 14:00:00", Common.ConvertToTime(Common.TimeStampType.T13, T0));
                Assert.Equal("2021-01-15 13:00:00", Common.ConvertToTime(Common.TimeStampType.T13, 1610712000000));
                return true;
            }
            if (args[0] != "localdb")
                return false;

            // MainWindow: new DBManager(""); Page_Record: AddRecordData per sample while recording,
            // AddProject when it stops
            DBManager db = new DBManager("");
            Assert.True(File.Exists(Path.Combine(args[1], "Pack.Tests", "data.db3")));
            Assert.Equal(3L, db.SQLiteHelper.DbHelper.GetSingle("select count(*) from sqlite_master where name in ('Project','RecordData','Version')"));
            DateTime start = new DateTime(2021, 7, 1, 10, 0, 0);
            for (int i = 0; i < 2; i++)
                foreach (string name in new[] { "Vrms", "Arms" })
                    db.AddRecordData("Record-1", 0, new HoleRow { Name = name, NickName = name, Value1 = name + i, Value2 = "2", Value3 = "3", Value4 = "4", ValueTotal = "" }, start.AddSeconds(i));
            db.AddProject("Record-1", 0, 2, new DevConfig(), start, start.AddSeconds(1));
            // an Inrush page's project (its type is the FunctionCode) is not a Record page's
            db.AddProject("Inrush-1", 0xE810, 1, new DevConfig(), start.AddHours(1), start.AddHours(2));

            // as at the next start of the program
            db = new DBManager("");
            ProjectClass project = Assert.Single(db.QueryRecordProject());
            Assert.Equal(("Record-1", 2, start, start.AddSeconds(1)), (project.Project, project.ParmCount, project.StartTime, project.EndTime));
            Assert.Equal("Inrush-1", Assert.Single(db.QueryProject("Inrush-")).Project);
            List<List<HoleRow>> data = db.QueryRecordData("Record-1");
            Assert.Equal("Vrms0 Arms0,Vrms1 Arms1", string.Join(",", data.Select(g => string.Join(" ", g.Select(h => h.Value1)))));
            Assert.Equal(start.AddSeconds(1), data[1][1].TimeStamp);

            db.DelectProject(project);
            Assert.Empty(db.QueryProject("Record-"));
            Assert.Equal(0L, db.SQLiteHelper.DbHelper.GetSingle("select count(*) from RecordData"));
            return true;
        }

        [Fact]
        public void LocalRecordingDatabase()
        {
            // %LOCALAPPDATA%\<exe name>\data.db3; under Mono LocalApplicationData is XDG_DATA_HOME
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            ReportTests.RunSelf(dir, "localdb \"" + dir + "\"", "XDG_DATA_HOME", dir);
            Directory.Delete(dir, true);
        }

        [Fact]
        public void DeviceTimeHasTheOffsetOfItsDate()
        {
            ReportTests.RunSelf(Path.GetTempPath(), "time", "TZ", "Europe/Amsterdam");
        }

        /// <summary>
        /// An analyser database as the storage window opens it: Record sessions rec-1 (kW and cosφ,
        /// two samples a minute apart, no enddate) and rec-2 (an enddate), and an Inrush session.
        /// </summary>
        static ADBManager AnalyserDb(string path)
        {
            ADBManager adb = new ADBManager(path);
            Action<string> sql = s => adb.SQLiteHelper.DbHelper.ExecuteSql(s);
            foreach (string t in new[] { "sql", "inrush" })
            {
                sql($"create table {t}databean (id int, filename text, checkparameters text, modetype int, startdate integer, enddate integer, samplerates int, devicename text, nominalfreq real, voltagev real)");
                sql($"create table {t}meterdata ({t}databean_id int, parametertype int, phasetype int, value text, time integer)");
            }
            Action<string, int, long, int, string[]> sample = (t, id, time, code, v) =>
                sql($"insert into {t}meterdata values " + string.Join(",", v.Select((x, p) => $"({id}, {code}, {p + 1}, '{x}', {time})")));
            sql($"insert into sqldatabean values (1, 'rec-1', '334,338', 0, {T0}, null, 60, 'SN1', 50, 230), (2, 'rec-2', '334', 0, {T0 + 3600000}, {T0 + 7200000}, 60, 'SN1', 50, 230)");
            sql($"insert into inrushdatabean values (7, 'inr-1', '349', 0, {T0}, {T0 + 1000}, 1, 'SN1', 50, 230)");
            for (int i = 0; i < 2; i++)
            {
                sample("sql", 1, T0 + i * 60000, 334, new[] { "1.5", "2.5", "0", "4" });
                sample("sql", 1, T0 + i * 60000, 338, new[] { "0.95", "0.9" + i, "1", "" });
                sample("inrush", 7, 0, 349, new[] { "5.1", "5.2", "5.3", "0." + i });
            }
            sample("sql", 2, T0 + 3600000, 334, new[] { "1", "1", "1", "1" });
            return adb;
        }

        [Fact]
        public void AnalyserDatabaseSessionsAndValues()
        {
            string path = Path.GetTempFileName();
            ADBManager adb = AnalyserDb(path);

            StorageProjectClass inrush = Assert.Single(adb.QueryProject(TableType.Inrush));
            Assert.Equal(("inr-1", 1, Local(T0), "SN1"), (inrush.Project, inrush.ParmCount, inrush.StartTime, inrush.SerialNumber));
            List<HoleRow> arms = Assert.Single(adb.QueryRecordData(TableType.Inrush, inrush));
            Assert.Equal(new[] { "Arms", "Arms" }, arms.Select(h => h.Name));
            Assert.Equal("5.1|5.2|5.3|0.1", Values(arms[1]));
            // an inrush's values are spread over its span
            Assert.Equal(new[] { Local(T0), Local(T0 + 500) }, arms.Select(h => h.TimeStamp));
            // with no enddate, over the span up to its last value's time
            adb.SQLiteHelper.DbHelper.ExecuteSql($"insert into inrushdatabean values (8, 'inr-2', '349', 0, {T0}, null, 1, 'SN1', 50, 230)");
            adb.SQLiteHelper.DbHelper.ExecuteSql("insert into inrushmeterdata values " + string.Join(",", Enumerable.Range(0, 8).Select(k => $"(8, 349, {k % 4 + 1}, '1', {T0 + k / 4 * 1000})")));
            StorageProjectClass open = adb.QueryProject(TableType.Inrush).First(p => p.Project == "inr-2");
            Assert.Equal(new[] { Local(T0), Local(T0 + 500) }, adb.QueryRecordData(TableType.Inrush, open)[0].Select(h => h.TimeStamp));

            // newest first; a Record session ends at its enddate, else at its last value
            List<StorageProjectClass> records = adb.QueryProject(TableType.Record);
            Assert.Equal(new[] { "rec-2", "rec-1" }, records.Select(p => p.Project));
            // the session list's End column, before a session is opened
            Assert.Equal(Local(T0 + 7200000), records[0].EndTime);
            adb.QueryRecordData(TableType.Record, records[0]);
            Assert.Equal(Local(T0 + 7200000), records[0].EndTime);
            List<List<HoleRow>> data = adb.QueryRecordData(TableType.Record, records[1]);
            Assert.Equal(Local(T0 + 60000), records[1].EndTime);
            Assert.Equal("kW kW,cosφ cosφ", string.Join(",", data.Select(t => string.Join(" ", t.Select(h => h.Name)))));
            Assert.Equal(Local(T0 + 60000), data[1][1].TimeStamp);
            Assert.Equal("0.95|0.91|1|", Values(data[1][1]));
            // kW are stored; the charts take W
            Assert.Equal(1500, data[0][0].Value1d);

            // deleting a session leaves another of the same file name, and its values
            adb.SQLiteHelper.DbHelper.ExecuteSql($"insert into sqldatabean values (3, 'rec-2', '334', 0, {T0 + 7200000}, null, 60, 'SN1', 50, 230)");
            adb.SQLiteHelper.DbHelper.ExecuteSql("insert into sqlmeterdata values (3, 334, 1, '7', 0), (3, 334, 2, '7', 0), (3, 334, 3, '7', 0), (3, 334, 4, '7', 0)");
            adb.DelectProject(TableType.Record, records[0]);
            StorageProjectClass kept = adb.QueryProject(TableType.Record)[0];
            Assert.Equal((3, "rec-2"), (kept.ProjectId, kept.Project));
            Assert.Equal("7|7|7|7", Values(Assert.Single(Assert.Single(adb.QueryRecordData(TableType.Record, kept)))));

            // what WinStorage.IsDBFile relies on
            File.WriteAllText(path, "not a database, but a text file of more than a few bytes");
            Assert.ThrowsAny<Exception>(() => new ADBManager(path).QueryProject(TableType.Inrush));
            File.Delete(path);
        }

        static List<List<HoleRow>> StoredSession(out StorageProjectClass session)
        {
            string path = Path.GetTempFileName();
            ADBManager adb = AnalyserDb(path);
            session = adb.QueryProject(TableType.Record)[1];
            List<List<HoleRow>> data = adb.QueryRecordData(TableType.Record, session);
            File.Delete(path);
            return data;
        }

        [Fact]
        public void StoredSessionToCsv()
        {
            // Page_StorageAllGraph btnSave: a CsvData per value of each parameter
            List<CsvData> export = StoredSession(out _).SelectMany(rows => rows).Select(hole => new CsvData() { Name = hole.Name, A = hole.Value1, B = hole.Value2, C = hole.Value3, D = hole.Value4, Data = hole.TimeStamp.ToString("yyyy-MM-dd"), Time = hole.TimeStamp.ToString("HH:mm:ss") }).ToList();
            string csv = Path.GetTempFileName();
            Assert.True(CsvHelper.dt2csv(new ModelHandler<CsvData>().FillDataTable(export), csv));

            string[] lines = File.ReadAllLines(csv);
            File.Delete(csv);
            Assert.Equal(5, lines.Length);
            Assert.Equal("Name,A,B,C,D,Data,Time", lines[0]);
            Assert.Equal("kW,1.5,2.5,0,4," + Local(T0).ToString("yyyy-MM-dd,HH:mm:ss"), lines[1]);
            Assert.Equal("cosφ,0.95,0.91,1,," + Local(T0 + 60000).ToString("yyyy-MM-dd,HH:mm:ss"), lines[4]);
        }

        [Fact]
        public void StoredSessionToExcel()
        {
            // Page_StorageAllGraph btnSaveExcel: the session's start and end, then a line per
            // sample with the A, B, C, N values of each parameter
            List<List<HoleRow>> data = StoredSession(out StorageProjectClass session);
            DataTable header = new DataTable(), table = new DataTable();
            foreach (string name in new[] { "Start date", "Start time", "End date", "End time" })
                header.Columns.Add(name);
            header.Rows.Add(session.StartTime.ToString("yyyy/MM/dd"), session.StartTime.ToString("HH:mm:ss"), session.EndTime.ToString("yyyy/MM/dd"), session.EndTime.ToString("HH:mm:ss"));
            foreach (string name in new[] { "Date", "Time" }.Concat(data.SelectMany(rows => new[] { " A", " B", " C", " N" }.Select(p => rows[0].Name + p))))
                table.Columns.Add(name);
            for (int i = 0; i < data[0].Count; i++)
                table.Rows.Add(new[] { data[0][i].TimeStamp.ToString("yyyy/MM/dd"), data[0][i].TimeStamp.ToString("HH:mm:ss") }
                    .Concat(data.SelectMany(rows => new[] { rows[i].Value1, rows[i].Value2, rows[i].Value3, rows[i].Value4 })).ToArray());
            string xlsx = Path.GetTempFileName();
            NPOIHelper.ExportCustomExcel(header, table, xlsx);

            ISheet sheet;
            using (FileStream file = File.OpenRead(xlsx))
                sheet = new XSSFWorkbook(file).GetSheetAt(0);
            File.Delete(xlsx);
            Func<int, string> row = r => string.Join("|", sheet.GetRow(r).Cells.Select(c => c.StringCellValue));
            Assert.Equal(4, sheet.LastRowNum);
            Assert.Equal("Start date|Start time|End date|End time", row(0));
            Assert.Equal(Local(T0).ToString("yyyy/MM/dd|HH:mm:ss|") + Local(T0 + 60000).ToString("yyyy/MM/dd|HH:mm:ss"), row(1));
            Assert.Equal("Date|Time|kW A|kW B|kW C|kW N|cosφ A|cosφ B|cosφ C|cosφ N", row(2));
            Assert.Equal(Local(T0 + 60000).ToString("yyyy/MM/dd|HH:mm:ss") + "|1.5|2.5|0|4|0.95|0.91|1|", row(4));
        }
    }
}
