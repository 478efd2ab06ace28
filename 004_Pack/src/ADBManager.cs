/*
 * Reads and writes measurement sessions in a SQLite database through ASQLiteOpenHelper's DbHelper.
 * Each TableType maps to two tables: a session table with one row per session, keyed by id, and a
 * value table whose rows point to a session through a column named after the session table plus
 * _id. QueryProject lists sessions, and the ProjectId and ParmCount it fills are then used by
 * QueryRecordData, QueryRecordDataCount and DelectProject to find that session's value rows.
 * QueryRecordData builds each point from four consecutive value rows and scales it with
 * GetMultiple.
 */
using PQ;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using static PQ.PQExportDataConfig;
namespace Pack
{
    /// <summary>
    /// Every query is built with string.Format and runs on the shared SQLiteHelper.DbHelper. Table
    /// and column names come only from the fixed switch mappings, and session ids come from
    /// QueryProject's int.Parse of the id column.
    /// </summary>
    public class ADBManager
    {
        /// <summary>
        /// Created once by the constructor. Every method goes through its DbHelper, and
        /// QueryRecordData and QueryProject close their readers after the read loop so that later
        /// queries open fresh ones.
        /// </summary>
        public ASQLiteOpenHelper SQLiteHelper = null;
        public ADBManager(string DbPath)
        {
            // DbPath is passed unchanged to the helper, and nothing else is set up here.
            SQLiteHelper = new ASQLiteOpenHelper(DbPath);
        }
        /// <summary>
        /// Writes one HoleRow to RecordData. Every value, the int type included, is placed inside
        /// double quotes. The text values pass through Quote first, and the time is written as
        /// yyyy-MM-dd HH:mm:ss.fff, so milliseconds are kept.
        /// </summary>
        public void AddRecordData(string project, int type, HoleRow data, DateTime time)
        {
            // Each placeholder sits between double quotes, so a quote inside a value must be
            // doubled by Quote to keep it from ending the literal early. For example, a Name of
            // a"b is written as "a""b".
            String s = String.Format("insert into RecordData (Project,Type,Name,NickName,Value1,Value2,Value3,Value4,ValueTotal,Time) values (\"{0}\",\"{1}\",\"{2}\",\"{3}\",\"{4}\",\"{5}\",\"{6}\",\"{7}\",\"{8}\",\"{9}\")",
                "", type, Quote(data.Name), Quote(data.NickName), Quote(data.Value1), Quote(data.Value2), Quote(data.Value3), Quote(data.Value4),
                Quote(data.ValueTotal), time.ToString("yyyy-MM-dd HH:mm:ss.fff"));

            SQLiteHelper.DbHelper.ExecuteSql(s);

        }
        private static string Quote(object value)
        {
            // Turns null into an empty string. Anything else goes through ToString() with each
            // double quote doubled, so a value of a"b gives a""b.
            return value == null ? "" : value.ToString().Replace("\"", "\"\"");
        }
        /// <summary>
        /// Loads all value rows of one session and regroups them into ParmCount lists of HoleRow,
        /// one list per parameter. Oscill points are grouped by runs of the same parameter name,
        /// and all other types hand finished points out to the lists in turn. Inrush, Dips and
        /// Transient then get evenly spaced timestamps, while Record and Oscill keep the row times.
        /// For non-Oscill types, project.EndTime is overwritten, so the caller's object changes.
        /// </summary>
        public List<List<HoleRow>> QueryRecordData(TableType type, StorageProjectClass project)
        {
            // True for Inrush, Dips and Transient. Those sessions have their timestamps spread
            // evenly between StartTime and EndTime instead of read from each row.
            bool havetime = false;
            string tablename = "";
            string type_name = "";
            // This is the value-table column that holds the owning session's id: the session table
            // name plus _id. DelectProject rebuilds the same name.
            string parmid = "";
            switch (type)
            {
                case TableType.Inrush:
                    {
                        tablename = "inrushmeterdata";
                        havetime = true;
                        type_name = "inrushdatabean";
                        parmid = "inrushdatabean_id";
                        break;
                    }
                case TableType.Dips:
                    {
                        tablename = "dipsswellsmeterdata";
                        havetime = true;
                        type_name = "dipsswellsdatabean";
                        parmid = "dipsswellsdatabean_id";
                        break;
                    }
                case TableType.Transient:
                    {
                        tablename = "transientmeterdata";
                        havetime = true;
                        type_name = "transientdatabean";
                        parmid = "transientdatabean_id";
                        break;
                    }
                case TableType.Record:
                    {
                        tablename = "sqlmeterdata";
                        type_name = "sqldatabean";
                        parmid = "sqldatabean_id";
                        break;
                    }
                case TableType.Oscill:
                    {
                        tablename = "oscillmeterdata";
                        type_name = "oscilldatabean";
                        parmid = "oscilldatabean_id";
                        break;
                    }

            }
            // Both branches expect the rows of one point to arrive with phasetype 1, 2, 3, 4 in
            // that order. Phasetype 1 creates the HoleRow, 2 and 3 fill it, and 4 completes it and
            // stores it in a list.
            switch (type)
            {
                case TableType.Oscill:
                    {
                        StorageProjectClass temp = project;
                        int ParmCount = temp.ParmCount;
                        // One list per parameter. ParmCount is the number of checkparameters
                        // entries counted by QueryProject.
                        List<List<HoleRow>> Tables = new List<List<HoleRow>>();

                        // The query has no ORDER BY, so the grouping below follows the order in
                        // which SQLite returns the rows.
                        string s = string.Format("select * from {0} where {1} = {2}", tablename, parmid, temp.ProjectId);
                        SQLiteDataReader dr = SQLiteHelper.DbHelper.ExecuteReader(s);
                        for (int i = 0; i < ParmCount; i++)
                        {
                            Tables.Add(new List<HoleRow>());
                        }
                        // Holds the point being assembled across its four phasetype rows. It is
                        // replaced on every phasetype 1 row.
                        HoleRow temphole = new HoleRow();
                        // offset selects the target list, and nn remembers the last parameter name
                        // seen, for the run detection below.
                        int offset = 0;
                        string nn = "";
                        double vv = 0;
                        while (dr.Read())
                        {
                            // Phasetypes outside 1 to 4 are ignored. A non-numeric phasetype makes
                            // int.Parse throw, and that exception leaves the method before
                            // dr.Close runs.
                            switch (int.Parse(dr["phasetype"].ToString()))
                            {
                                case 1:
                                    // A new object is needed for each point, because the previous
                                    // one is still referenced from its list. Reusing it would
                                    // overwrite points already stored.
                                    temphole = new HoleRow();
                                    temphole.Name = GetParmName(int.Parse(dr["parametertype"].ToString()));
                                    temphole.NickName = temphole.Name;

                                    temphole.Value1 = dr["value"].ToString();
                                    // If parsing fails, TryParse sets vv to 0, so Value1d becomes
                                    // 0 while Value1 keeps the raw text.
                                    double.TryParse(temphole.Value1, out vv);
                                    temphole.Value1d = vv;
                                    // Oscill never sets havetime, so every Oscill point takes its
                                    // stamp from the row's time column, converted with
                                    // Common.ConvertToTime as T13.
                                    if (!havetime)
                                    {
                                        temphole.TimeStamp = DateTime.Parse(Common.ConvertToTime(Common.TimeStampType.T13, long.Parse(dr["time"].ToString())));
                                    }
                                    // The first point only records its name. After that, each
                                    // change of name flips offset between 0 and 1. With names A,
                                    // A, B, B, A the points go to lists 0, 0, 1, 1, 0, so only
                                    // lists 0 and 1 are used, and ParmCount must be at least 2
                                    // once a second name appears. Codes that share a display name
                                    // count as one run.
                                    if (string.IsNullOrEmpty(nn))
                                    {
                                        nn = temphole.Name;
                                    }
                                    else
                                    {
                                        if (nn != temphole.Name)
                                        {
                                            offset = offset == 0 ? 1 : 0;
                                            nn = temphole.Name;
                                        }
                                    }
                                    break;
                                case 2:
                                    temphole.Value2 = dr["value"].ToString();
                                    double.TryParse(temphole.Value2, out vv);
                                    temphole.Value2d = vv;
                                    break;
                                case 3:
                                    temphole.Value3 = dr["value"].ToString();
                                    double.TryParse(temphole.Value3, out vv);
                                    temphole.Value3d = vv;
                                    break;
                                case 4:
                                    temphole.Value4 = dr["value"].ToString();
                                    // The row is added before Value4d is set. HoleRow must be a
                                    // class, since list elements have their TimeStamp assigned in
                                    // place, so the stored entry still gets Value4d.
                                    Tables[offset].Add(temphole);
                                    double.TryParse(temphole.Value4, out vv);
                                    temphole.Value4d = vv;
                                    break;
                            }


                        }
                        dr.Close();
                        if (havetime)
                        {
                            int counts = Tables[0].Count;
                            double pointtime = temp.EndTime.Subtract(temp.StartTime).TotalMilliseconds;
                            pointtime /= counts;
                            for (int i = 0; i < Tables.Count; i++)
                            {
                                for (int j = 0; j < counts; j++)
                                {
                                    Tables[i][j].TimeStamp = temp.StartTime.AddMilliseconds(j * pointtime);
                                }
                            }
                        }
                        return Tables;
                    }
                default:
                    {
                        // Record, Inrush, Dips and Transient share this branch.
                        StorageProjectClass temp = project;
                        int ParmCount = temp.ParmCount;
                        List<List<HoleRow>> Tables = new List<List<HoleRow>>();

                        // The row count is fetched only to compare it with the number of rows
                        // actually read. It sizes nothing.
                        string counts = string.Format("select count(*) from {0} where {1} = {2}", tablename, parmid, temp.ProjectId);
                        // count(*) comes back from System.Data.SQLite as a boxed Int64, which the
                        // direct unboxing cast needs.
                        long count = (Int64)(SQLiteHelper.DbHelper.GetSingle(counts));
                        for (int i = 0; i < ParmCount; i++)
                        {
                            Tables.Add(new List<HoleRow>());
                        }
                        HoleRow temphole = new HoleRow();
                        int offset = 0;
                        double vv = 0;
                        // ii counts every row read, whatever its phasetype, so it can be compared
                        // with count.
                        long ii = 0;
                        string s = string.Format("select * from {0} where {1} = {2}", tablename, parmid, temp.ProjectId);
                        SQLiteDataReader dr = SQLiteHelper.DbHelper.ExecuteReader(s);
                        // This is the same four-row assembly as the Oscill branch, except that
                        // values are scaled and lists are chosen in rotation rather than by name.
                        while (dr.Read())
                        {
                            ii++;
                            switch (int.Parse(dr["phasetype"].ToString()))
                            {
                                case 1:
                                    temphole = new HoleRow();
                                    // GetParmName returns an empty string for unknown codes, so
                                    // such points are stored with empty Name and NickName.
                                    temphole.Name = GetParmName(int.Parse(dr["parametertype"].ToString()));
                                    temphole.NickName = temphole.Name;
                                    temphole.Value1 = dr["value"].ToString();
                                    double.TryParse(temphole.Value1, out vv);
                                    // The value is scaled by GetMultiple for the row's own
                                    // parametertype. For example, a stored 2.5 with code 334
                                    // becomes 2500 here, while Value1 stays "2.5".
                                    temphole.Value1d = vv * GetMultiple(int.Parse(dr["parametertype"].ToString()));
                                    // Record takes its stamp from the row's time column.
                                    // Inrush, Dips and Transient get evenly spread times below,
                                    // and read it only to end a session that has no enddate.
                                    if (!havetime || temp.EndTimeStamp == "")
                                    {
                                        temphole.TimeStamp = DateTime.Parse(Common.ConvertToTime(Common.TimeStampType.T13, long.Parse(dr["time"].ToString())));
                                    }
                                    break;
                                case 2:
                                    temphole.Value2 = dr["value"].ToString();
                                    double.TryParse(temphole.Value2, out vv);
                                    temphole.Value2d = vv * GetMultiple(int.Parse(dr["parametertype"].ToString()));
                                    break;
                                case 3:
                                    temphole.Value3 = dr["value"].ToString();
                                    double.TryParse(temphole.Value3, out vv);
                                    temphole.Value3d = vv * GetMultiple(int.Parse(dr["parametertype"].ToString()));
                                    break;
                                case 4:
                                    temphole.Value4 = dr["value"].ToString();
                                    double.TryParse(temphole.Value4, out vv);
                                    temphole.Value4d = vv * GetMultiple(int.Parse(dr["parametertype"].ToString()));
                                    // Finished points are dealt out in rotation. With ParmCount 3,
                                    // the first, second and third points go to lists 0, 1 and 2,
                                    // and the fourth goes back to list 0. The lists only line up
                                    // per time step if the table stores every step's parameters
                                    // interleaved in the same order.
                                    Tables[offset++].Add(temphole);
                                    if (offset == ParmCount)
                                        offset = 0;
                                    break;
                            }
                        }
                        dr.Close();
                        // A mismatch is only written to the console, and the lists are returned as
                        // read.
                        if (ii != count)
                            Console.WriteLine(string.Format("offset:{0},sqlDataCount:{1}", ii, count));



                        // Overwrites the caller's EndTime. It comes from enddate when that is
                        // present, otherwise from the last point of list 0, which holds a row time
                        // because an empty EndTimeStamp also turns on per-row stamps. If list 0 is
                        // empty and there is no enddate, Last() throws InvalidOperationException.
                        temp.EndTime = (temp.EndTimeStamp != "") ? DateTime.Parse(Common.ConvertToTime(Common.TimeStampType.T13,
                            (long)Convert.ToUInt64(temp.EndTimeStamp)))
                            : (Tables[0].Last().TimeStamp);
                        if (havetime)
                        {
                            // 数据均匀分布在时间上，增加time点
                            int pointCounts = Tables[0].Count;
                            // Example: StartTime 10:00:00, EndTime 10:00:10 and 5 points give a
                            // spacing of 2000 ms, so the stamps fall 0, 2, 4, 6 and 8 s after the
                            // start and the last point lands one step before EndTime. Each list
                            // must hold at least as many points as list 0.
                            double pointtime = temp.EndTime.Subtract(temp.StartTime).TotalMilliseconds;
                            pointtime /= pointCounts;
                            for (int i = 0; i < Tables.Count; i++)
                            {
                                for (int j = 0; j < pointCounts; j++)
                                {
                                    Tables[i][j].TimeStamp = temp.StartTime.AddMilliseconds(j * pointtime);
                                }
                            }
                        }



                        return Tables;
                    }
            }
        }
        /// <summary>
        /// 查询数据数量
        /// </summary>
        /// <param name="type"></param>
        /// <param name="project"></param>
        /// <returns></returns>
        public long QueryRecordDataCount(TableType type, StorageProjectClass project)
        {
            bool havetime = false;
            string tablename = "";
            string type_name = "";
            string parmid = "";
            switch (type)
            {
                case TableType.Inrush:
                    {
                        tablename = "inrushmeterdata";
                        havetime = true;
                        type_name = "inrushdatabean";
                        parmid = "inrushdatabean_id";
                        break;
                    }
                case TableType.Dips:
                    {
                        tablename = "dipsswellsmeterdata";
                        havetime = true;
                        type_name = "dipsswellsdatabean";
                        parmid = "dipsswellsdatabean_id";
                        break;
                    }
                case TableType.Transient:
                    {
                        tablename = "transientmeterdata";
                        havetime = true;
                        type_name = "transientdatabean";
                        parmid = "transientdatabean_id";
                        break;
                    }
                case TableType.Record:
                    {
                        tablename = "sqlmeterdata";
                        type_name = "sqldatabean";
                        parmid = "sqldatabean_id";
                        break;
                    }
                case TableType.Oscill:
                    {
                        tablename = "oscillmeterdata";
                        type_name = "oscilldatabean";
                        parmid = "oscilldatabean_id";
                        break;
                    }
            }


            // Counts all value rows of the session. That is four per point when every point has
            // phasetypes 1 to 4, not the number of HoleRow objects QueryRecordData builds. The
            // table mapping above is the same as QueryRecordData's.
            StorageProjectClass temp = project;
            int ParmCount = temp.ParmCount;
            List<List<HoleRow>> Tables = new List<List<HoleRow>>();

            string counts = string.Format("select count(*) from {0} where {1} = {2}", tablename, parmid, temp.ProjectId);
            long count = (Int64)(SQLiteHelper.DbHelper.GetSingle(counts));
            return count;
        }
        /// <summary>
        /// 参数名称
        /// </summary>
        public static string GetParmName(int code)
        {
            // Codes not listed below return this empty string, and 358 returns it too.
            string str = "";
            switch (code)
            {
                case 201:
                    str = "Urms";
                    break;
                case 202:
                    str = "Vrms";
                    break;
                case 203:
                    str = "Arms";
                    break;
                case 204:
                    str = "Ucf";
                    break;
                case 205:
                    str = "Vcf";
                    break;
                case 206:
                    str = "Acf";
                    break;
                case 207:
                    str = "Udc";
                    break;
                case 208:
                    str = "Vdc";
                    break;
                case 209:
                    str = "Adc";
                    break;
                case 210:
                    str = "Upeak+";
                    break;
                case 211:
                    str = "Vpeak+";
                    break;
                case 212:
                    str = "Apeak+";
                    break;
                case 213:
                    str = "Upeak-";
                    break;
                case 214:
                    str = "Vpeak-";
                    break;
                case 215:
                    str = "Apeak-";
                    break;
                case 216:
                    str = "Pst(1min)";
                    break;
                case 217:
                    str = "Pst.";
                    break;
                case 218:
                    str = "Plt";
                    break;
                case 219:
                    str = "Pinst";
                    break;
                case 220:
                    str = "Hz";
                    break;
                case 221:
                    str = "Vfund";
                    break;
                case 222:
                    str = "Volt THD%f";
                    break;
                case 223:
                    str = "Volt THD%r";
                    break;
                case 224:
                    str = "Volt DC";
                    break;
                case 225:
                case 226:
                case 227:
                case 228:
                case 229:
                case 230:
                case 231:
                case 232:
                case 233:
                case 234:
                case 235:
                case 236:
                case 237:
                case 238:
                case 239:
                case 240:
                case 241:
                case 242:
                case 243:
                case 244:
                case 245:
                case 246:
                case 247:
                case 248:
                case 249:
                case 250:
                case 251:
                case 252:
                case 253:
                case 254:
                case 255:
                case 256:
                case 257:
                case 258:
                case 259:
                case 260:
                case 261:
                case 262:
                case 263:
                case 264:
                case 265:
                case 266:
                case 267:
                case 268:
                case 269:
                case 270:
                case 271:
                case 272:
                case 273:
                case 274:
                    // Takes the third '_'-separated part of the ParmType member's name and inserts
                    // a space after Volt. The member name needs at least three parts. A code with
                    // no ParmType member prints as digits with no '_', so the index throws
                    // IndexOutOfRangeException.
                    str = ((ParmType)code).ToString().Split('_')[2].Replace("Volt", "Volt ");
                    break;
                case 275:
                    str = "Afund";
                    break;
                case 276:
                    str = "Amp THD%f";
                    break;
                case 277:
                    str = "Amp THD%r";
                    break;
                case 278:
                    str = "Amp DC";
                    break;
                case 279:
                case 280:
                case 281:
                case 282:
                case 283:
                case 284:
                case 285:
                case 286:
                case 287:
                case 288:
                case 289:
                case 290:
                case 291:
                case 292:
                case 293:
                case 294:
                case 295:
                case 296:
                case 297:
                case 298:
                case 299:
                case 300:
                case 301:
                case 302:
                case 303:
                case 304:
                case 305:
                case 306:
                case 307:
                case 308:
                case 309:
                case 310:
                case 311:
                case 312:
                case 313:
                case 314:
                case 315:
                case 316:
                case 317:
                case 318:
                case 319:
                case 320:
                case 321:
                case 322:
                case 323:
                case 324:
                case 325:
                case 326:
                case 327:
                case 328:
                    // Same as the Volt range: third part of the ParmType name, with a space
                    // inserted after Amp, and the same need for at least three parts.
                    str = ((ParmType)code).ToString().Split('_')[2].Replace("Amp", "Amp ");
                    break;

                case 329:
                    str = "Unbal(%)";
                    break;
                case 330:
                    str = "Vneg";
                    break;
                case 331:
                    str = "Vzero";
                    break;
                case 332:
                    str = "Aneg";
                    break;
                case 333:
                    str = "Azero";
                    break;
                case 334:
                    str = "kW";
                    break;
                case 335:
                    str = "kVA";
                    break;
                case 336:
                    str = "kvar";
                    break;
                case 337:
                    str = "kVA Harm";
                    break;
                case 338:
                    str = "cosφ";
                    break;
                case 339:
                    str = "kVA Unb";
                    break;
                case 340:
                    str = "kW fund";
                    break;
                case 341:
                    str = "kVA fund";
                    break;
                case 342:
                    str = "W fund";
                    break;
                case 343:
                    str = "kVAh";
                    break;
                case 344:
                    str = "kWh Forw";
                    break;
                case 345:
                    str = "kwh";
                    break;
                case 346:
                    str = "kvarh";
                    break;
                case 347:
                    str = "kWh Rev";
                    break;
                case 348:
                    // Several codes share a display name: Vrms for 202, 348, 350, 352, 356 and
                    // 1356, and Arms for 203, 349, 351, 353, 357 and 1357. The returned name alone
                    // therefore does not identify the code.
                    str = "Vrms";
                    break;
                case 349:
                case 357:
                    str = "Arms";
                    break;
                case 350:
                case 356:
                    str = "Vrms";
                    break;
                case 351:
                    str = "Arms";
                    break;
                case 352:
                    str = "Vrms";
                    break;
                case 353:
                    str = "Arms";
                    break;
                case 354:
                    str = "f";
                    break;

                case 355:
                    str = "Urms";
                    break;
                case 358:
                    str = "";
                    break;
                case 359:
                    str = "PF";
                    break;
                case 360:
                    str = "Unbal(%)";
                    break;
                case 361:
                    str = "Vunbal(%)";
                    break;
                case 362:
                    str = "ØV(°)";
                    break;
                case 363:
                    str = "ØA(°)";
                    break;
                case 364:
                    str = "Ufund";
                    break;
                case 365:
                    str = "ØU(°)";
                    break;
                case 1356:
                    str = "Vrms";
                    break;
                case 1357:
                    str = "Arms";
                    break;

            }
            return str;


        }
        /// <summary>
        /// 乘以倍数
        /// </summary>
        public static double GetMultiple(int code)
        {
            // Codes 334 to 347, except 338 and 342, return 1000, and every other code returns 1.
            // Only the non-Oscill branch of QueryRecordData applies this, and only to the double
            // fields.
            double multi = 1;
            switch (code)
            {
                case 334:
                case 335:
                case 336:
                case 337:
                case 339:
                case 340:
                case 341:
                case 343:
                case 344:
                case 345:
                case 346:
                case 347:
                    multi = 1000;
                    break;
            }
            return multi;
        }
        /// <summary>
        /// Lists all sessions of one type, newest startdate first, as StorageProjectClass objects.
        /// The other queries rely on each object's ProjectId and ParmCount.
        /// </summary>
        public List<StorageProjectClass> QueryProject(TableType type)
        {
            string tablename = "";

            switch (type)
            {
                case TableType.Inrush:
                    {
                        tablename = "inrushdatabean";
                        break;
                    }
                case TableType.Dips:
                    {
                        tablename = "dipsswellsdatabean";
                        break;
                    }
                case TableType.Transient:
                    {
                        tablename = "transientdatabean";
                        break;
                    }
                case TableType.Record:
                    {
                        tablename = "sqldatabean";
                        break;
                    }
                case TableType.Oscill:
                    {
                        tablename = "oscilldatabean";
                        break;
                    }
            }

            List<StorageProjectClass> Projects = new List<StorageProjectClass>();
            string s = string.Format("select * from {0} Order By startdate Desc", tablename);
            SQLiteDataReader dr = SQLiteHelper.DbHelper.ExecuteReader(s);
            while (dr.Read())
            {
                // A session whose fields fail to parse or convert is dropped silently, so the list
                // can be shorter than the table.
                try
                {
                    StorageProjectClass temp = new StorageProjectClass();
                    temp.Project = dr["filename"].ToString();
                    // ParmCount is the number of comma-separated entries. An empty checkparameters
                    // still gives 1, because Split returns one empty element.
                    temp.ParmCount = dr["checkparameters"].ToString().Split(',').Length;
                    temp.Type = int.Parse(dr["modetype"].ToString());
                    // The (long) cast unboxes the column value directly, so startdate must come
                    // back as Int64. Any other stored type throws here and the session is skipped.
                    temp.StartTime = DateTime.Parse(Common.ConvertToTime(Common.TimeStampType.T13, (long)dr["startdate"]));
                    temp.StartTimeStamp = dr["startdate"].ToString();
                    // A NULL enddate reads as DBNull, whose ToString() is empty. That is the
                    // empty-string case tested here and in QueryRecordData.
                    temp.EndTimeStamp = dr["enddate"].ToString();
                    // The session list's End column reads EndTime.
                    if (temp.EndTimeStamp != "")
                        temp.EndTime = DateTime.Parse(Common.ConvertToTime(Common.TimeStampType.T13, (long)Convert.ToUInt64(temp.EndTimeStamp)));
                    temp.SampleRate = int.Parse(dr["samplerates"].ToString());
                    temp.SerialNumber = dr["devicename"].ToString();
                    temp.NominalFrequency = double.Parse(dr["nominalfreq"].ToString());
                    temp.NominalVoltage = double.Parse(dr["voltagev"].ToString());
                    // The row id becomes ProjectId, the value that all later lookups and deletes
                    // for this session match against.
                    temp.ProjectId = int.Parse(dr["id"].ToString());
                    Projects.Add(temp);
                }
                catch
                {
                }
            }
            dr.Close();//频繁读取之前应该先关闭上次读取
            return Projects;
        }
        /// <summary>
        /// 删除工程
        /// </summary>
        /// <param name="type"></param>
        /// <param name="name"></param>
        public void DelectProject(TableType type, StorageProjectClass name)
        {
            string tablename = "";
            // Here parmid holds the value table's name, the reverse of its meaning in
            // QueryRecordData.
            string parmid = "";
            switch (type)
            {
                case TableType.Inrush:
                    {
                        tablename = "inrushdatabean";
                        parmid = "inrushmeterdata";
                        break;
                    }
                case TableType.Dips:
                    {
                        tablename = "dipsswellsdatabean";
                        parmid = "dipsswellsmeterdata";
                        break;
                    }
                case TableType.Transient:
                    {
                        tablename = "transientdatabean";
                        parmid = "transientmeterdata";
                        break;
                    }
                case TableType.Record:
                    {
                        tablename = "sqldatabean";
                        parmid = "sqlmeterdata";
                        break;
                    }
                case TableType.Oscill:
                    {
                        tablename = "oscilldatabean";
                        parmid = "oscillmeterdata";
                        break;
                    }
            }


            // Value rows are removed first. tablename plus _id rebuilds the same session-id column
            // that QueryRecordData filters on.
            string s = string.Format("delete from {0} where {1} = {2}", parmid, tablename + "_id", name.ProjectId);
            SQLiteHelper.DbHelper.ExecuteSql(s);
            // The session row is matched on its id, as its values are above, so other sessions
            // with the same file name stay. The two deletes are separate statements, so a failure
            // here leaves the values already removed.
            string s1 = string.Format("delete from {0} where id = {1}", tablename, name.ProjectId);
            SQLiteHelper.DbHelper.ExecuteSql(s1);
        }

    }
}
