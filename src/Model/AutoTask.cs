/*
 * Plain holder for one scheduled task read from an ApplicationPath element; every field stays a
 * string exactly as stored, so Enable, TaskType and TimeType are never parsed.
 */
namespace TaskScheduler.Model
{
    public class AutoTask
    {
        public string ID { get; set; }

        public string Title { get; set; }

        public string ApplicationPath { get; set; }

        public string StartParameters { get; set; }

        public string Enable { get; set; }

        public string Remark { get; set; }

        public string TaskType { get; set; }

        public string AudioPath { get; set; }

        public string TimeType { get; set; }
    }
}
