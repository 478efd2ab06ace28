/*
 * Manages a SQLite database file and the version number stored in its Version table. The
 * constructor keeps the file path and its directory, and builds a DbHelperSQLite on a "Version=3"
 * connection string. GetVersion reads the newest stored version. OnCreate builds a missing file
 * with the Project, RecordData and Version tables. OnUpgrade steps from a given version up to
 * newVersion, which from version 0 means calling OnCreate. setVersion rewrites the stored number.
 */
using DBUtility;
using System;
using System.Linq;
using System.Data.SQLite;
using System.Windows;

namespace Pack
{
    public class ASQLiteOpenHelper
    {
        /// <summary>
        /// strFileName keeps the path exactly as passed in; path is the full directory that holds
        /// it.
        /// </summary>
        private string strFileName;
        private string path;
        public DbHelperSQLite DbHelper;
        /// <summary>
        /// OnCreate writes this value into the Version table, and OnUpgrade loops up to it.
        /// </summary>
        private int newVersion = 1; //最新版本  
        private int oldVersion = 0; //从数据库中读到的老版本 
        public ASQLiteOpenHelper(string DbPath)
        {
            // GetFullPath runs first, so a bare name such as "data.db" resolves against the
            // current directory before its directory is taken.
            path = System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(DbPath));
            strFileName = DbPath;

            // OnCreate rebuilds the same connection string for its own connection.
            string strConn = string.Format("Data Source={0};Version=3;",strFileName);
            DbHelper = new DbHelperSQLite(strConn); 
        }

        /// <summary>  
        /// 获取老的数据库版本  
        /// </summary>  
        /// <returns></returns>  
        public int GetVersion()
        {
            int version = 0;
            // The directory is created here even when the file does not exist, but the file itself
            // is not, so a missing file still returns 0.
            if(!System.IO.Directory.Exists(path))
            {
                System.IO.Directory.CreateDirectory(path);
            }

            if (!System.IO.File.Exists(strFileName))
            {
                return version;
            }

            try
            {
                // Sorting by ID descending makes the first row the most recently inserted one; on
                // an empty table Read() is false and 0 is returned.
                string strSql = "select * from Version Order by ID desc";

                SQLiteDataReader reader = DbHelper.ExecuteReader(strSql);
                if (reader.Read())
                {
                    version =(int)reader["Version"];
                }
                reader.Close();
            }
            catch
            {
                //设置最新版本号  
                string strSql = "CREATE TABLE if not exists Version (ID INTEGER PRIMARY KEY AUTOINCREMENT,Version INT NOT NULL)";
                // Any failure of the read, such as a Version table that is not there yet, lands
                // here: the table is created if absent and a row holding 1 is inserted, so this
                // call returns 1 and later calls find that row.
                DbHelper.ExecuteSql(strSql);


                
                strSql = string.Format("Insert into Version (Version) values ({0})",1);
                DbHelper.ExecuteSql(strSql);

                version = 1;
            }
            return version;
        }

        /// <summary>  
        /// 如果不存在，则创建数据库  
        /// </summary>  
        public void OnCreate()
        {
            try
            {
                // OnCreate only acts when the file is absent, so an existing database is left
                // untouched.
                if (!System.IO.File.Exists(strFileName))
                {
                    //创建目录
                    System.IO.Directory.CreateDirectory(path);
                    // CreateFile makes an empty file, which the connection below then opens to add
                    // the tables.
                    SQLiteConnection.CreateFile(strFileName);



                    SQLiteConnection conn = null; //创建数据库实例，指定文件位置  

                    conn = new SQLiteConnection(string.Format("Data Source={0};Version=3;", strFileName));
                    conn.Open();



                    string strSql = "CREATE TABLE Project (ID INTEGER PRIMARY KEY AUTOINCREMENT,Project Text NOT NULL,Type Int NOT NULL,ParmCount Int,Devconfig Text,Reserve1 Text,Reserve2 Text,StartTime DateTime,EndTime DateTime)";

                    SQLiteCommand cmd = new SQLiteCommand(strSql, conn);
                    cmd.ExecuteNonQuery();


                    strSql = "CREATE TABLE RecordData (ID INTEGER PRIMARY KEY AUTOINCREMENT,Type Int,Project Text NOT NULL,Name Text,NickName Text,Value1 Text,Value2 Text,Value3 Text,Value4 Text,ValueTotal Text,Reserve1 Text,Reserve2 Text,Time DateTime)";

                    cmd = new SQLiteCommand(strSql, conn);
                    cmd.ExecuteNonQuery();

                    //设置最新版本号  
                    strSql = "CREATE TABLE if not exists Version (ID INTEGER PRIMARY KEY AUTOINCREMENT,Version INT NOT NULL)";
                    cmd = new SQLiteCommand(strSql, conn);
                    cmd.ExecuteNonQuery();

                 

                    // This insert goes through DbHelper's connection, not through conn, while conn
                    // is still open.
                    strSql = string.Format("Insert into Version (Version) values ({0})", newVersion);
                    DbHelper.ExecuteSql(strSql);
                }
            }
            catch(Exception err)
            {
                // Any exception is shown in a message box and then swallowed, so the caller
                // carries on with no error raised.
                MessageBox.Show(err.Message);
            }
        }


        /// <summary>  
        /// 更新数据库  
        /// 这里根据 oldVersion 来逐级升级，也可以直接到最新版本。这样做的好处：  
        /// 在以前版本基础上做增量的修改，不会影响到其它功能；  
        /// </summary>  
        /// <param name="oldVersion"></param>  
        public void OnUpgrade(int oldVersion)
        {
            // Trace with newVersion 1: oldVersion 0 runs OnCreate, sets i to 1, and the i++ makes
            // it 2, which ends the loop. An oldVersion of 1 or more never enters the body.
            for (int i = oldVersion; i < newVersion; i++)
            {
                switch (i)
                {                   
                    case 0:                                             
                        OnCreate();
                        i = newVersion;
                        break;
                    default:
                        break;
                }
            }
        }


        public void setVersion(int ver)
        {
            // With no WHERE clause, every row in Version gets the new value.
            string strSql = string.Format("update Version Set Version = {0}",ver);
            DbHelper.ExecuteSql(strSql);
        }
    }
}
