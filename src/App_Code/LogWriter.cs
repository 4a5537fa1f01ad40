using System;
using System.Configuration;
using System.IO;
using System.Web;

public class LogWriter
{
    #region WriteLog
    /// <summary>
    /// WriteLog - appends a time-stamped line to the file that appSetting LogFile names; never throws
    /// </summary>
    public static void WriteLog(string message)
    {
        try
        {
            string path = Path.Combine(HttpRuntime.AppDomainAppPath, ConfigurationManager.AppSettings["LogFile"]);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.AppendAllText(path, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + message + Environment.NewLine);
        }
        catch (Exception)
        {
        }
    }
    #endregion
}
