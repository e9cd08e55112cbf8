/*
 * Appends timestamped debug and error lines to text files in a Log folder under the user's
 * application-data directory. The static constructor creates the folders and deletes the two Last
 * files, so those hold only the current run's entries, while the All files accumulate across runs.
 * Each error is also written to both debug files, which gives a single time-ordered trace.
 */
using System;
using System.IO;

namespace Entity
{
    public class LogServise
    {
        private static string emDirectory;
        private static string LogPath;

        /// <summary>
        /// Runs once per process, before the first call to any Write method.
        /// </summary>
        static LogServise()
        {
            emDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "EasiShow");
            LogPath = Path.Combine(emDirectory, "Log");
            if (!Directory.Exists(emDirectory))
            {
                Directory.CreateDirectory(emDirectory);
            }
            if (!Directory.Exists(LogPath))
            {
                Directory.CreateDirectory(LogPath);
            }
            if (File.Exists(LogPath + "\\LastDebug.txt"))
            {
                File.Delete(LogPath + "\\LastDebug.txt");
            }
            if (File.Exists(LogPath + "\\LastError.txt"))
            {
                File.Delete(LogPath + "\\LastError.txt");
            }
        }

        /// <summary>
        /// The four appends are separate: if one throws, the files before it are already written
        /// and the rest are skipped.
        /// </summary>
        public static void WriteError(Exception e, string errorString)
        {
            string log = LogErrorMessageGenerator(e, errorString);
            File.AppendAllText(LogPath + "\\AllError.txt", log);
            File.AppendAllText(LogPath + "\\LastError.txt", log);
            File.AppendAllText(LogPath + "\\AllDebug.txt", log);
            File.AppendAllText(LogPath + "\\LastDebug.txt", log);
        }

        /// <summary>
        /// Same as the other overload, with an empty description.
        /// </summary>
        public static void WriteError(Exception e)
        {
            string log = LogErrorMessageGenerator(e, "");
            File.AppendAllText(LogPath + "\\AllError.txt", log);
            File.AppendAllText(LogPath + "\\LastError.txt", log);
            File.AppendAllText(LogPath + "\\AllDebug.txt", log);
            File.AppendAllText(LogPath + "\\LastDebug.txt", log);
        }

        public static void WriteDebug(string debugString)
        {
            File.AppendAllText(LogPath + "\\AllDebug.txt", LogDebugMessageGenerator(debugString));
            File.AppendAllText(LogPath + "\\LastDebug.txt", LogDebugMessageGenerator(debugString));
        }

        private static string LogDebugMessageGenerator(string debugString)
        {
            string log;
            // DateTime.Now.ToString follows the current culture, so the timestamp format depends
            // on system settings.
            log = "    记录时间  " + DateTime.Now.ToString();
            log += "    日志级别  Debug";
            log += "    信息描述  " + debugString;

            log += "\r\n";
            return log;
        }
        private static string LogErrorMessageGenerator(Exception excpt, string errorString)
        {
            string log;
            log = "    记录时间  " + DateTime.Now.ToString();
            log += "    日志级别  Erorr";
            log += "    信息描述  " + errorString;
            // excpt must not be null; Exception.ToString includes the type, message and stack
            // trace.
            log += "    异常描述  " + excpt.ToString();

            log += "\r\n";
            return log;
        }
    }
}
