/*
 * Appends timestamped text lines to log files in a folder under the application base directory,
 * creating that folder on first use. The category methods (error, debug, input, trace) prefix a
 * message and pass it to logWriter, which names the file after the category and puts the current
 * time in front. The send and receive methods build one bracketed line with time, padded ip and
 * port and a SEND or RECV tag, then pass it to ComLogWriter, which appends to a single shared
 * file. Each write opens, appends to and closes the file, and exceptions raised inside the write
 * are swallowed. fileBinWriter appends raw bytes to a path given by the caller.
 */
using System;
using System.Text;
using System.IO;
using log4net;

namespace Retail.util
{
    public class Log
    {
        #region Field

        /// <summary>
        /// Builds the folder path on every get, but checks for and creates the directory only until
        /// the first get returns, because bExists is set after that. A folder removed later is not
        /// recreated, and the exceptions from later writes are caught by the writers.
        /// </summary>
        private static string STR_LOG_PATH
        {
            get
            {
                string str_log_path = System.AppDomain.CurrentDomain.BaseDirectory + "JalvaniaLog\\log";
                if (!bExists && !Directory.Exists(str_log_path))
                {
                    Directory.CreateDirectory(str_log_path);
                }
                bExists = true;
                return str_log_path;
            }
        }

        /// <summary>
        /// Shared static flag for the whole app domain, read and set only by the STR_LOG_PATH
        /// getter.
        /// </summary>
        private static bool bExists = false;

        /// <summary>
        /// These values become file names, so ErrorLog writes to ERROR.log.
        /// </summary>
        private const string _TRACE = "TRACE";
        private const string _ERROR = "ERROR";
        private const string _INPUT = "INPUT";
        private const string _DEBUG = "DEBUG";
        #endregion


        #region Function

        public static void ErrorLog(string strMsg)
        {
            // The surrounding line breaks put multi-line error text on its own lines after the
            // timestamp.
            logWriter(_ERROR, "\r\n" + strMsg + "\r\n");
        }

        public static void DebugLog(string strData)
        {
            // The string is turned into default code page bytes and decoded back, so characters
            // that code page cannot hold may come out replaced.
            DebugLog(Encoding.Default.GetBytes(strData));
        }

        public static void DebugLog(byte[] data)
        {
            logWriter(_DEBUG, " " + Encoding.Default.GetString(data));
        }

        public static void InputLog(string strData)
        {
            logWriter(_INPUT, " " + strData);
        }

        public static void SendLog(string ip, int port, byte[] buffer)
        {
            DateTime dt;
            string time;
            string section;
            string newMessage;
            string message;

            dt = System.DateTime.Now;
            time = dt.ToString("yyyy/MM/dd HH:mm:ss:ff");
            section = "SendReceiveLog.log";
            // The whole buffer is decoded with the default code page, and a null buffer throws
            // here, outside any catch.
            newMessage = Encoding.Default.GetString(buffer, 0, buffer.Length);
            // With "ff" (hundredths) the stamp is exactly 22 characters. The ip is padded to 11
            // and the port to 6 so short values line up in columns, and longer values are not cut.
            message = "[" +
                            time.PadRight(22, ' ') +
                            @"][" +
                            ip.PadRight(11, ' ') +
                            @"][" +
                            port.ToString().PadRight(6, ' ') +
                            "][SEND][" + newMessage + "]";

            ComLogWriter(section, message);
        }

        public static void SendLog(string ip, int port, string strmsg)
        {
            DateTime dt;
            string time;
            string section;
            string message;

            dt = System.DateTime.Now;
            time = dt.ToString("yyyy/MM/dd HH:mm:ss:ff");
            section = "SendReceiveLog.log";
            message = "[" +
                            time.PadRight(22, ' ') +
                            @"][" +
                            ip.PadRight(11, ' ') +
                            @"][" +
                            port.ToString().PadRight(6, ' ') +
                            "][SEND][" + strmsg + "]";

            ComLogWriter(section, message);
        }

        /// <summary>
        /// Same line layout as SendLog, but tagged RECV.
        /// </summary>
        public static void ReceiveLog(string ip, int port, byte[] buffer)
        {
            DateTime dt;
            string time;
            string section;
            string newMessage;
            string message;

            dt = System.DateTime.Now;
            time = dt.ToString("yyyy/MM/dd HH:mm:ss:ff");
            section = "SendReceiveLog.log";
            newMessage = Encoding.Default.GetString(buffer, 0, buffer.Length);
            message = "[" +
                            time.PadRight(22, ' ') +
                            @"][" +
                            ip.PadRight(11, ' ') +
                            @"][" +
                            port.ToString().PadRight(6, ' ') +
                            "][RECV][" + newMessage + "]";

            ComLogWriter(section, message);
        }

        public static void ReceiveLog(string ip, int port, string strmsg)
        {
            DateTime dt;
            string time;
            string section;
            string message;

            dt = System.DateTime.Now;
            time = dt.ToString("yyyy/MM/dd HH:mm:ss:ff");
            section = "SendReceiveLog.log";
            message = "[" +
                            time.PadRight(22, ' ') +
                            @"][" +
                            ip.PadRight(11, ' ') +
                            @"][" +
                            port.ToString().PadRight(6, ' ') +
                            "][RECV][" + strmsg + "]";

            ComLogWriter(section, message);
        }

        public static void TraceLog(string nameSpace, string className, string functionName, string strMsg)
        {
            // For example, TraceLog("Retail", "Pos", "Open", "ok") writes "[Retail.Pos.Open]
            // [ok]" after the timestamp.
            string msg = "[" + nameSpace + "." + className + "." + functionName + "]" + "  " + "[" + strMsg + "]";
            logWriter(_TRACE, msg);
        }

        public static void TraceLog(string strMsg)
        {
            logWriter(_TRACE, " " + strMsg);
        }
        #endregion

        #region Methods
        /// <summary>
        /// 写日志信息
        /// </summary>
        /// <param name="section">区域</param>
        /// <param name="text">文本</param>
        public static void logWriter(string section, string text)
        {
            StreamWriter sw = null;
            string strDate = System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss:ff");
            string logText = "[" + strDate.PadRight(22, ' ') + "]" + text;

            try
            {
                string fileName = STR_LOG_PATH + "\\" + section + ".log";
                // Append mode adds to an existing file or creates a missing one.
                sw = new StreamWriter(fileName, true, Encoding.Default);
                sw.WriteLine(logText);
            }
            catch (Exception)
            {
            }
            finally
            {
                // Closing in finally releases the handle even when WriteLine throws, which matters
                // because every call opens the file again.
                if (sw != null)
                    sw.Close();
            }
        }



        public static void ComLogWriter(string filename, string text)
        {
            StreamWriter swr = null;
            try
            {
                // The name is joined to the log folder, unlike in fileBinWriter.
                swr = new StreamWriter(STR_LOG_PATH + "\\" + filename, true, Encoding.Default);
                swr.WriteLine(text);
            }
            catch
            {
            }
            finally
            {
                if (swr != null)
                    swr.Close();
            }
        }


        public static void fileBinWriter(string filename, byte[] stmByte, int iStart, int iCount)
        {
            FileStream fs = null;

            try
            {
                // The path is used as given, so a relative name resolves against the current
                // directory. Append creates a missing file, and an iStart/iCount range outside
                // stmByte makes Write throw, which is swallowed.
                fs = new FileStream(filename, FileMode.Append);
                fs.Write(stmByte, iStart, iCount);
            }
            catch
            {
            }
            finally
            {
                if (fs != null)
                    fs.Close();
            }
        }

        #endregion
    }
}
