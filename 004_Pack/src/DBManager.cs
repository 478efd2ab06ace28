/*
 * Stores and reads measurement projects and their record rows in a SQLite database, building every
 * statement as a formatted SQL string sent through the SQLiteHelper's DbHelper. Text values pass
 * through EscapeSql before they are spliced in. Times are written in one fixed-width millisecond
 * format, so string comparisons on Time follow chronological order. A project row holds a start
 * and an end time, and QueryRecordData and DelectProject use that window to find the project's
 * RecordData rows. QueryRecordData also splits those rows into groups of the project's ParmCount.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Pack
{
    public class DBManager
    {
        /// <summary>
        /// Every method in this class sends its SQL through this helper's DbHelper.
        /// </summary>
        public SQLiteOpenHelper SQLiteHelper;

        public DBManager(string DbPath)
        {
            SQLiteHelper = new SQLiteOpenHelper(DbPath);
        }

        /// <summary>
        /// Doubles each occurrence of the chosen quote character so a value can sit inside a
        /// literal delimited by that character; for example O'Neil with quote ' becomes O''Neil.
        /// Null stays null, which string.Format then writes as an empty string.
        /// </summary>
        private static string EscapeSql(string value, char quote)
        {
            if (value == null)
            {
                return null;
            }
            return value.Replace(quote.ToString(), new string(quote, 2));
        }

        public void AddRecordData(string project, int type, HoleRow data, DateTime time)
        {
            // Every value here, including the integer type, is wrapped in double quotes, so text
            // is escaped for the double quote. The time uses the same format as the Project bounds
            // so the later range queries can match it.
            string sqlStr = string.Format("insert into RecordData (Project,Type,Name,NickName,Value1,Value2,Value3,Value4,ValueTotal,Time) values (\"{0}\",\"{1}\",\"{2}\",\"{3}\",\"{4}\",\"{5}\",\"{6}\",\"{7}\",\"{8}\",\"{9}\")",
                EscapeSql(project, '"'), type, EscapeSql(data.Name, '"'), EscapeSql(data.NickName, '"'), EscapeSql(data.Value1, '"'), EscapeSql(data.Value2, '"'), EscapeSql(data.Value3, '"'), EscapeSql(data.Value4, '"'), EscapeSql(data.ValueTotal, '"'), time.ToString("yyyy-MM-dd HH:mm:ss.fff"));
            SQLiteHelper.DbHelper.ExecuteSql(sqlStr);
        }

        public void AddProject(string project, int type, int parmCount, DevConfig config, DateTime startTime, DateTime endTime)
        {
            // Builds JSON-shaped text from the three config strings, which is stored as a single
            // Devconfig column.
            string devconfig = string.Format("{{\"config\":\"{0}\",\"vnom\":\"{1}\",\"freq\":\"{2}\"}}", config.config, config.vnom, config.freq);

            // Here text values sit in single quotes, so escaping uses the single quote, while type
            // is written unquoted as a number.
            string sqlStr = string.Format("insert into Project (Project,Type,ParmCount,Devconfig,StartTime,EndTime) values ('{0}',{1},'{2}','{3}','{4}','{5}')",
                EscapeSql(project, '\''), type, parmCount, EscapeSql(devconfig, '\''), startTime.ToString("yyyy-MM-dd HH:mm:ss.fff"), endTime.ToString("yyyy-MM-dd HH:mm:ss.fff"));

            SQLiteHelper.DbHelper.ExecuteSql(sqlStr);
        }

        public List<List<HoleRow>> QueryRecordData(string project)
        {
            // QueryProject matches by prefix, so this keeps only names equal to project ignoring
            // case; if none match, indexing [0] below throws.
            List<ProjectClass> queryRecordClass = QueryProject(project).Where(p => string.Equals(p.Project, project, StringComparison.OrdinalIgnoreCase)).ToList();
            int _parmCount = queryRecordClass[0].ParmCount;
            int k = 0;
            List<List<HoleRow>> _holeData = new List<List<HoleRow>>();
            // Selects the rows whose Time falls inside the project's window, inclusive at both
            // ends.
            string sqltr = string.Format("select* from RecordData where Time >= '{0}' and Time <= '{1}'",queryRecordClass[0].StartTime.ToString("yyyy-MM-dd HH:mm:ss.fff"), queryRecordClass[0].EndTime.ToString("yyyy-MM-dd HH:mm:ss.fff"));
            System.Data.SQLite.SQLiteDataReader reader = SQLiteHelper.DbHelper.ExecuteReader(sqltr);
            while (reader.Read())
            {
                // k counts rows in the current group; with ParmCount 3 and seven rows the groups
                // hold 3, 3 and 1 rows. If ParmCount is zero or less, every row starts its own
                // group.
                if (k >= _parmCount)
                {
                    k = 0;
                }
                if (k == 0)
                {
                    _holeData.Add(new List<HoleRow>());
                }
                HoleRow item = new HoleRow();
                item.Name = reader["Name"].ToString();
                item.NickName = reader["NickName"].ToString();
                item.Value1 = reader["Value1"].ToString();
                item.Value2 = reader["Value2"].ToString();
                item.Value3 = reader["Value3"].ToString();
                item.Value4 = reader["Value4"].ToString();
                item.ValueTotal = reader["ValueTotal"].ToString();
                item.TimeStamp = (DateTime)reader["Time"];
                k++;
                _holeData.Last().Add(item);
            }
            reader.Close();
            return _holeData;
        }

        public List<ProjectClass> QueryRecordProject()
        {
            List<ProjectClass> projectList = new List<ProjectClass>();
            // Lists only projects whose Type is from 0 to 7, newest StartTime first.
            string sqltr = string.Format("select* from Project where Type >= 0 and Type < 8 Order By StartTime Desc");
            System.Data.SQLite.SQLiteDataReader reader = SQLiteHelper.DbHelper.ExecuteReader(sqltr);
            while (reader.Read())
            {
                ProjectClass queryRecordClass = new ProjectClass();
                queryRecordClass.Project = reader["Project"].ToString();
                // ParmCount and Type are parsed from their text form, so a non-numeric value
                // throws FormatException.
                queryRecordClass.ParmCount = int.Parse(reader["ParmCount"].ToString());
                queryRecordClass.Type = int.Parse(reader["Type"].ToString());
                queryRecordClass.StartTime = (DateTime)reader["StartTime"];
                queryRecordClass.EndTime = (DateTime)reader["EndTime"];
                projectList.Add(queryRecordClass);
            }
            reader.Close();
            return projectList;
        }

        /// <summary>
        /// 查询指定名称项目
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public List<ProjectClass> QueryProject(string name)
        {
            List<ProjectClass> projectList = new List<ProjectClass>();
            // Prefix match: a name of A returns A, AB and so on, newest first.
            string sqltr = string.Format("select* from Project where Project Like '{0}%' Order By StartTime Desc", EscapeSql(name, '\''));
            System.Data.SQLite.SQLiteDataReader reader = SQLiteHelper.DbHelper.ExecuteReader(sqltr);
            while (reader.Read())
            {
                ProjectClass queryRecordClass = new ProjectClass();
                queryRecordClass.Project = reader["Project"].ToString();
                queryRecordClass.ParmCount = int.Parse(reader["ParmCount"].ToString());
                queryRecordClass.Type = int.Parse(reader["Type"].ToString());
                queryRecordClass.StartTime = (DateTime)reader["StartTime"];
                queryRecordClass.EndTime = (DateTime)reader["EndTime"];
                projectList.Add(queryRecordClass);
            }
            reader.Close();
            return projectList;
        }

        /// <summary>
        /// 删除项目记录数据和项目数据
        /// </summary>
        /// <param name="project"></param>
        public void DelectProject(ProjectClass project)
        {
            // Record rows are removed by the project's time window first, then the project row by
            // exact name. Both statements rely on the same fixed time format as the inserts.
            string sqlStr = string.Format("delete from {0} where Time >= '{1}' and Time <= '{2}'",
                "RecordData", project.StartTime.ToString("yyyy-MM-dd HH:mm:ss.fff"), project.EndTime.ToString("yyyy-MM-dd HH:mm:ss.fff"));
            SQLiteHelper.DbHelper.ExecuteSql(sqlStr);

            string sqlStr1 = string.Format("delete from Project where Project == '{0}'", EscapeSql(project.Project, '\''));
            SQLiteHelper.DbHelper.ExecuteSql(sqlStr1);
        }
    }
}
