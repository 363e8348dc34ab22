/*
 * Static helpers that turn the loaded configuration into task models and play a named sound from
 * the shared audio table.
 */
namespace TaskScheduler.Model
{
    using System.Collections.Generic;
    using System.Media;
    using System.Xml;

    public static class Common
    {
        public static List<AutoTask> GetTaskTitleList(XmlHelper xmlHelper)
        {
            List<AutoTask> list = new List<AutoTask>();
            // Matches ApplicationPath elements at any depth, in document order; an empty document
            // gives an empty list.
            foreach (XmlElement xmlElement in xmlHelper.Document.GetElementsByTagName("ApplicationPath"))
            {
                list.Add(Task.Instance.GetTaskModel(xmlElement));
            }
            return list;
        }

        public static void PlayAudio(string name)
        {
            // A name not in the table is ignored silently.
            if (ApplicationModel.AudioList.ContainsKey(name))
            {
                new SoundPlayer((string)ApplicationModel.AudioList[name]).Play();
            }
        }
    }
}
