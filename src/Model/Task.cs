/*
 * Maps an ApplicationPath element onto an AutoTask through one shared instance, since the private
 * constructor allows no other.
 */
namespace TaskScheduler.Model
{
    using System.Xml;

    public class Task
    {
        public static readonly Task Instance = new Task();

        private Task()
        {
        }

        public AutoTask GetTaskModel(XmlElement xmlElement)
        {
            AutoTask autoTask = new AutoTask();
            // A null element yields an AutoTask whose properties are all null, not a null
            // reference.
            if (xmlElement != null)
            {
                autoTask.ApplicationPath = xmlElement.InnerText;
                // GetAttribute returns an empty string for an absent attribute, so missing ones
                // read as empty; attributes such as Interval are not copied.
                autoTask.ID = xmlElement.GetAttribute("ID");
                autoTask.Title = xmlElement.GetAttribute("Title");
                autoTask.StartParameters = xmlElement.GetAttribute("StartParameters");
                autoTask.Enable = xmlElement.GetAttribute("Enable");
                autoTask.Remark = xmlElement.GetAttribute("Remark");
                autoTask.TaskType = xmlElement.GetAttribute("TaskType");
                autoTask.AudioPath = xmlElement.GetAttribute("AudioPath");
                autoTask.TimeType = xmlElement.GetAttribute("TimeType");
            }
            return autoTask;
        }
    }
}
