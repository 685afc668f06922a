/*
 * A lazily created single SQLite connection shared by all callers. Connector must succeed before
 * ExecuteQuery is used, because it creates the one command object that every query reuses. The
 * finalizer closes everything again.
 */
using UnityEngine;
using Mono.Data.Sqlite;
using System;
using System.IO;


public class SqLiteConnector
{
    static SqLiteConnector s_Instance = null;

    private SqLiteConnector()
    {
        
    }
    ~SqLiteConnector()
    {
        Connector_Close();
    }

    public static SqLiteConnector Instance
    {
        get
        {
            if(s_Instance == null)
            {
                s_Instance = new SqLiteConnector();
            }
            return s_Instance;
        }
    }

    /// <summary>
    /// 连接到sqlite文件
    /// </summary>
    SqliteConnection sqlite_driver;
    SqliteCommand dbCommand;
    SqliteDataReader reader;
    public bool bConnect = false;

    public void Connector(string dbName)
    {
        try
        {
            //数据库保存到硬盘持久化运行目录
            String SyncFolderPath = Application.persistentDataPath;

            String databasePath = String.Format("{0}/SyncFolder/{1}", SyncFolderPath, dbName);
            // On first run the database is copied from StreamingAssets into SyncFolder under the
            // persistent data path; later runs open the existing copy.
            if (!File.Exists(databasePath))
            {
                WWW load = new WWW(string.Format("{0}/{1}", Application.streamingAssetsPath, dbName));
                // Busy-waits until the request finishes, because the file has to be written before
                // the connection opens.
                while (!load.isDone) { }

                Directory.CreateDirectory(Path.GetDirectoryName(databasePath));
                File.WriteAllBytes(databasePath, load.bytes);
            }

            sqlite_driver = new SqliteConnection(string.Format("URI=file:{0}", databasePath));

            sqlite_driver.Open();
            //链接对象
            dbCommand = sqlite_driver.CreateCommand();

            // bConnect is set only when opening succeeds; any exception is logged and leaves it
            // false.
            bConnect = true;
        }
        catch(Exception e)
        {
            Debug.Log(e);
        }
    }

    /// <summary>
    /// 执行查询指令
    /// </summary>
    /// <param name="sqlQuery"></param>
    /// <returns>返回的数据结构</returns>
    public SqliteDataReader ExecuteQuery(string sqlQuery)
    {
        // Only one reader is kept: each query closes the previous one, so a caller must finish
        // reading before issuing another query.
        if(null != reader)
        {
            reader.Close();
        }
        dbCommand.CommandText = sqlQuery;
        reader = dbCommand.ExecuteReader();
        return reader;
    }


    public void Connector_Close()
    {
        // Each member is null-checked and then cleared, so calling this again after a close does
        // nothing.
        if (null != dbCommand)
            dbCommand.Cancel();
        dbCommand = null;
        if (null != reader)
            reader.Close();
        reader = null;
        if (null != sqlite_driver)
            sqlite_driver.Close();
        sqlite_driver = null;
    }
}
