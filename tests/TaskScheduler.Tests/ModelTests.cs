/*
 * Round-trips tasks through a real temporary XML file: each test writes or copies a configuration,
 * loads it with XmlHelper, reads tasks back through Common or Task, and checks attributes,
 * lookups, the missing-file failure and the audio table. xUnit builds a new instance for each
 * test, so every test gets its own temp file, which Dispose deletes.
 */
namespace TaskScheduler.Tests
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Xml;
    using TaskScheduler.Model;
    using Xunit;

    public class ModelTests : IDisposable
    {
        /// <summary>
        /// The first task has inner text but no TaskType; the second has TaskType but no inner
        /// text.
        /// </summary>
        private const string TwoTasks = "<Configuration>"
            + "<ApplicationPath ID=\"1\" Title=\"备份\">C:\\backup.exe</ApplicationPath>"
            + "<ApplicationPath ID=\"2\" Title=\"定时提醒\" TaskType=\"1\" />"
            + "</Configuration>";

        private readonly string _path = Path.GetTempFileName();

        public void Dispose()
        {
            File.Delete(this._path);
        }

        [Fact]
        public void ListsEveryTaskInFileOrder()
        {
            File.WriteAllText(this._path, TwoTasks);
            List<AutoTask> list = Common.GetTaskTitleList(new XmlHelper(this._path));
            Assert.Equal(new[] { "备份", "定时提醒" }, list.ConvertAll(task => task.Title));
            Assert.Equal("C:\\backup.exe", list[0].ApplicationPath);
            // An absent attribute reads as an empty string, not null.
            Assert.Equal("", list[0].TaskType);
        }

        [Fact]
        public void AddedTaskIsReadBack()
        {
            // Starts from the shipped configuration so that a Configuration element exists for
            // InsertNode to append under.
            File.Copy(ApplicationModel.TaskConfig, this._path, true);
            XmlHelper xmlHelper = new XmlHelper(this._path);
            Dictionary<string, string> dic = new Dictionary<string, string>
            {
                {"ID", "20261213213000"}, {"StartParameters", "-q"}, {"Title", "备份"}, {"NextStartDate", "2026-12-13 21:35:00"},
                {"Enable", "1"}, {"StartDate", "2026/12/13 21:30:00"}, {"StopDate", "2026/12/23 21:30:00"}, {"Remark", "每晚"},
                {"AudioPath", "Ding.wav"}, {"TaskType", "1"}, {"Status", ""}, {"TimeType", "4"}, {"Interval", "5"}, {"Dayth", "0"}
            };
            xmlHelper.InsertNode("Configuration", "ApplicationPath", "C:\\backup.exe", dic);
            xmlHelper.Save();
            // A fresh XmlHelper rereads the saved file, proving the node was written to disk
            // rather than only held in memory.
            XmlElement xmlElement = new XmlHelper(this._path).GetElementsByNameAttribute("ApplicationPath", "ID", "20261213213000");
            AutoTask task = Task.Instance.GetTaskModel(xmlElement);
            Assert.Equal(
                new[] { "C:\\backup.exe", "备份", "-q", "1", "每晚", "1", "Ding.wav", "4" },
                new[] { task.ApplicationPath, task.Title, task.StartParameters, task.Enable, task.Remark, task.TaskType, task.AudioPath, task.TimeType });
            // Interval is stored on the element, but AutoTask has no such property, so it is
            // checked on the XML directly.
            Assert.Equal("5", xmlElement.Attributes["Interval"].Value);
        }

        [Fact]
        public void EditedTaskIsReadBack()
        {
            File.WriteAllText(this._path, TwoTasks);
            XmlHelper xmlHelper = new XmlHelper(this._path);
            XmlElement xmlElement = xmlHelper.GetElementsByNameAttribute("ApplicationPath", "ID", "2");
            // Edits change the loaded tree in place; only Save persists them, and the element
            // keeps its position in the list.
            xmlElement.InnerText = "C:\\remind.exe";
            xmlElement.Attributes["Title"].Value = "喝水";
            xmlHelper.Save();
            List<AutoTask> list = Common.GetTaskTitleList(new XmlHelper(this._path));
            Assert.Equal(new[] { "备份", "喝水" }, list.ConvertAll(task => task.Title));
            Assert.Equal("C:\\remind.exe", list[1].ApplicationPath);
        }

        [Fact]
        public void NewTaskFindsNothing()
        {
            File.WriteAllText(this._path, TwoTasks);
            XmlHelper xmlHelper = new XmlHelper(this._path);
            // Both stored tasks carry an ID, and an attribute value is never null, so neither
            // lookup matches.
            Assert.Null(xmlHelper.GetElementsByNameAttribute("ApplicationPath", "ID", ""));
            Assert.Null(xmlHelper.GetElementsByNameAttribute("ApplicationPath", "ID", null));
            Assert.NotNull(Task.Instance.GetTaskModel(null));
        }

        [Fact]
        public void MissingFileFailsToInsertAndIsLogged()
        {
            // With no file, the document stays empty and InsertNode finds no Configuration parent.
            File.Delete(this._path);
            XmlHelper xmlHelper = new XmlHelper(this._path);
            Exception ex = Record.Exception(() => xmlHelper.InsertNode("Configuration", "ApplicationPath", "", new Dictionary<string, string>()));
            Assert.NotNull(ex);
            Log.SaveLog("TaskDetail btnOK_Click", this._path + ex.ToString());
            // The logged line holds the title, a space, then the content, which begins with the
            // temp path.
            Assert.Contains("TaskDetail btnOK_Click " + this._path, File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Log", "Log.txt")));
        }

        [Fact]
        public void AudioListHoldsTheShippedSound()
        {
            Assert.Equal(Path.Combine(AppContext.BaseDirectory, "Audio", "Ding.wav"), ApplicationModel.AudioList["Ding.wav"]);
        }
    }
}
