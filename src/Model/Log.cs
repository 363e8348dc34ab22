/*
 * Appends one line, made of a timestamp, the title and then the content, to Log/Log.txt under the
 * base directory, creating the folder when needed.
 */
namespace TaskScheduler.Model
{
    using System;
    using System.IO;

    public static class Log
    {
        public static void SaveLog(string title, string content)
        {
            // Every failure is swallowed, so logging never throws into the caller.
            try
            {
                string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log");
                Directory.CreateDirectory(folder);
                File.AppendAllText(Path.Combine(folder, "Log.txt"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + title + " " + content + Environment.NewLine);
            }
            catch (Exception)
            {
            }
        }
    }
}
