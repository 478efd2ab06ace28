/*
 * Locates, creates and versions a SQLite database file named data.db3 in a folder named after the
 * entry assembly, under the user's local application data directory. The constructor builds the
 * paths and a DbHelperSQLite for them, reads the stored schema version with GetVersion, and then
 * passes it to OnUpgrade. OnUpgrade calls OnCreate when that version is 0, which creates the file
 * and its Project, RecordData and Version tables. Later queries go through the public DbHelper
 * field.
 */
using System;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Diagnostics;
using DBUtility;

namespace Pack
{
        //SQLiteOpenHelper帮助类用来管理数据库的创建管理，提供数据库打开方法和数据板本更新方法
        //DbHelpSQLite帮助类用来执行数据库操作函数
        public class SQLiteOpenHelper
        {
            private string strFileName;
            private string path;
            string UserPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            string productName = Path.GetFileName(System.Reflection.Assembly.GetEntryAssembly().GetName().Name);
            public DbHelperSQLite DbHelper;
            /// <summary>
            /// OnCreate writes this schema version into a new database, and OnUpgrade loops from
            /// the stored version up to this value.
            /// </summary>
            int newVersion = 1;//最新数据库版本
            int oldVersion = 0;
            public SQLiteOpenHelper(string DbPath)
            {
                UserPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                productName = Path.GetFileName(System.Reflection.Assembly.GetEntryAssembly().GetName().Name);//程序名字
                strFileName = UserPath + "\\" + productName + "\\data.db3";
                path = UserPath + "\\" + productName;
                string ConnectionString = string.Format("Data Source={0};Version=3;", strFileName);
                DbHelper = new DbHelperSQLite(ConnectionString);
                // GetVersion must run before OnUpgrade: it creates the folder and reports 0 when
                // the file is missing, which is what makes OnUpgrade build the database.
                oldVersion = GetVersion();//获取当前数据库版本
                OnUpgrade(oldVersion);//升级数据库，如果不是最新数据版本，根据当前数据库版本对应升级，如果没有找到指定版本，则新建
                Debug.WriteLine(string.Format("oldVersion:{0},newVersion:{1}", oldVersion, newVersion));
            }

            //获取现在的数据板本
            public int GetVersion()
            {
                int Newtion = 0;
                // The directory is made here as well as in OnCreate, so it exists even before the
                // file is created.
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                // A missing file means no schema at all, and that is reported as version 0.
                if (!File.Exists(strFileName))
                {
                    return Newtion;
                }
                else
                {
                    // Any exception from the query or the cast, such as an absent Version table,
                    // sends control to the catch, which creates that table, inserts version 1 and
                    // reports 1.
                    try
                    {
                        string sql = "select * from Version Order by ID desc";
                        SQLiteDataReader reader = DbHelper.ExecuteReader(sql);//没有有这个表会出现异常
                        // Rows come newest ID first, so the first row read gives the latest
                        // recorded version; an empty table leaves the result at 0.
                        if (reader.Read())
                        {
                            Newtion = (int)reader["Version"];
                        }
                        reader.Close();
                    }
                    catch
                    {
                        //新建表格
                        string SQLStringTable = "CREATE TABLE if not exists Version (ID INTEGER PRIMARY KEY AUTOINCREMENT,Version INT NOT NULL)";
                        DbHelper.ExecuteSql(SQLStringTable);
                        //写入版本号
                        string SQLStringVerstion = string.Format("Insert into Version (Version) values ({0})", 1);
                        DbHelper.ExecuteSql(SQLStringVerstion);
                        Newtion = 1;
                    }
                    return Newtion;
                }
            }

            //创建数据库事件，创建完成都自动调用此函数来完成表格创建
            public void OnCreate()
            {
                try
                {
                    if (!File.Exists(strFileName))
                    {
                        Directory.CreateDirectory(path);
                        // CreateFile writes an empty database file, which the connection below
                        // then opens to add the tables.
                        SQLiteConnection.CreateFile(strFileName);
                        SQLiteConnection con = null;
                        con = new SQLiteConnection(string.Format("Data Source={0};Version=3;", strFileName));
                        con.Open();
                        string SQLStringTable = "CREATE TABLE Project (ID INTEGER PRIMARY KEY AUTOINCREMENT,Project Text NOT NULL,Type Int NOT NULL,ParmCount Int,Devconfig Text,Reserve1 Text,Reserve2 Text,StartTime DateTime,EndTime DateTime)";
                        SQLiteCommand CreatTB1 = new SQLiteCommand(SQLStringTable, con);
                        CreatTB1.ExecuteNonQuery();
                        string RecordDataTable = "CREATE TABLE RecordData (ID INTEGER PRIMARY KEY AUTOINCREMENT,Type Int,Project Text NOT NULL,Name Text,NickName Text,Value1 Text,Value2 Text,Value3 Text,Value4 Text,ValueTotal Text,Reserve1 Text,Reserve2 Text,Time DateTime)";
                        SQLiteCommand CreatTB2 = new SQLiteCommand(RecordDataTable, con);
                        CreatTB2.ExecuteNonQuery();
                        string VersionTable = "CREATE TABLE if not exists Version (ID INTEGER PRIMARY KEY AUTOINCREMENT,Version INT NOT NULL)";
                        SQLiteCommand CreatTB3 = new SQLiteCommand(VersionTable, con);
                        CreatTB3.ExecuteNonQuery();
                        string SQLStringVerstion = string.Format("Insert into Version (Version) values ({0})", newVersion);
                        // The version row goes through DbHelper's own connection, not con, after
                        // con has created the Version table.
                        DbHelper.ExecuteSql(SQLStringVerstion);
                    }
                }
                catch (Exception e1)
                {
                    // Any failure during creation shows its message to the user and lets the
                    // constructor carry on.
                    ShowError(e1.Message);
                }
            }

            // Apart from OnCreate, so that creating the database JIT-compiles no WPF type (Mono has none)
            private static void ShowError(string message)
            {
                MessageBox.Show(message);
            }

            //升级时执行，oldVersion：当前数据库版本
            public void OnUpgrade(int oldVersion)
            {
                // With newVersion at 1, only a stored version of 0 enters the loop; a stored
                // version of 1 or higher skips it.
                for (int i = oldVersion; i < newVersion; i++)
                {
                    switch (i)
                    {
                        case 0:
                            OnCreate(); // 创建数据库表
                            // OnCreate already builds the latest schema, so i is set to newVersion
                            // and the loop ends at the next check instead of running later upgrade
                            // steps.
                            i = newVersion;
                            break;
                        default:
                            break;
                    }
                }
            }

            public void setVersion(int ver)
            {
                // With no WHERE clause, this rewrites the Version column of every row in the
                // Version table.
                string Sql = string.Format("update Version Set Version = {0}", ver);
                DbHelper.ExecuteSql(Sql);
            }
        }
}
