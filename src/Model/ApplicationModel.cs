/*
 * Holds process-wide locations under the application's base directory: the task configuration file
 * and a table of .wav sounds, built once when the class is first used.
 */
namespace TaskScheduler.Model
{
    using System;
    using System.Collections;
    using System.IO;

    public static class ApplicationModel
    {
        public static readonly string TaskConfig = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TaskConfig.xml");

        /// <summary>
        /// Empty when the Audio folder is missing; keys are bare file names such as Ding.wav,
        /// compared case-sensitively, and values are full paths.
        /// </summary>
        public static readonly Hashtable AudioList = LoadAudioList();

        private static Hashtable LoadAudioList()
        {
            Hashtable audioList = new Hashtable();
            string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Audio");
            if (Directory.Exists(folder))
            {
                foreach (string file in Directory.GetFiles(folder, "*.wav"))
                {
                    audioList.Add(Path.GetFileName(file), file);
                }
            }
            return audioList;
        }
    }
}
