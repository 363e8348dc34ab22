namespace TaskScheduler.View
{
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Threading;
    using System.Timers;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Markup;
    using System.Xml;
    using TaskScheduler.Model;
    using Microsoft.Win32;

    public class TaskDetail : Window, IComponentConnector
    {
        internal Border bd;

        internal Label lbl_Task;

        internal Button btnClose;

        internal TextBox txt_Title;

        internal TextBox txt_Path;

        internal Button btnOpenFile;

        internal TextBox txt_StartParameter;

        internal CheckBox cb_Enable;

        internal TextBox txt_Remark;

        internal ComboBox cb_TaskType;

        internal ComboBox cb_Audio;

        internal RadioButton rbt_Once;

        internal RadioButton rbt_Month;

        internal RadioButton rbt_Day;

        internal RadioButton rbt_Hour;

        internal RadioButton rbt_Minute;

        internal ComboBox cb_Month;

        internal ComboBox cb_Day;

        internal ComboBox cb_Minute;

        internal DatePicker dp_StartDate;

        internal Xceed.Wpf.Toolkit.TimePicker dp_StartTime;

        internal DatePicker dp_StopDate;

        internal Xceed.Wpf.Toolkit.TimePicker dp_StopTime;

        internal ListBox lv_TaskList;

        internal Button btnOK;

        internal Button btnReset;

        internal Label lbl_State;

        private bool _contentLoaded;
        
        public string ID { get; set; }

        private XmlHelper _xmlHelper = null;

        private TimeType _timeType = TimeType.Year;

        private string _statusText = "";

        private string _audio = "";

        public TaskDetail() : base()
        {
            this.InitializeComponent();
            int i = 1;
            while (i < 32)
            {
                this.cb_Day.Items.Add(i);
                i++;
            }
            i = 1;
            while (i < 61)
            {
                this.cb_Minute.Items.Add(i);
                i++;
            }
            this.cb_Audio.Items.Add("无");
            if (ApplicationModel.AudioList.Count > 0)
            {
                foreach (System.Collections.DictionaryEntry dictionaryEntry in ApplicationModel.AudioList)
                {
                    this.cb_Audio.Items.Add(dictionaryEntry.Key);
                }
            }
            this.cb_TaskType.Items.Add("定时任务");
            this.cb_TaskType.Items.Add("定时提醒");
            this.cb_TaskType.Items.Add("定时关机");
            this.cb_TaskType.Items.Add("关闭显示器");
            this.cb_Month.SelectedIndex = 0;
            this.cb_Day.SelectedIndex = 0;
            this.cb_Minute.SelectedIndex = 0;
            this.cb_TaskType.SelectedIndex = 0;
            this.cb_Audio.SelectedIndex = 0;
        }

        private void OnInit()
        {
            if (string.IsNullOrEmpty(this.ID))
            {
                this.btnOK.Content = "添加任务";
                this.rbt_Minute.IsChecked = true;
                this.cb_Enable.IsChecked = true;
                this.rbt_Minute_Click(null, null);
            }
            else
            {
                this.btnOK.Content = "保 存";
            }
            this.dp_StartDate.Text = DateTime.Now.AddMinutes(5).ToString("yyyy/MM/dd");
            this.dp_StartTime.Value = DateTime.Now;
            this.dp_StopDate.Text = DateTime.Now.AddDays(10).ToString("yyyy/MM/dd");
            this.dp_StopTime.Value = DateTime.Now;
            XmlElement xmlNode = this._xmlHelper.GetElementsByNameAttribute("ApplicationPath", "ID", this.ID);
            AutoTask taskModel = Task.Instance.GetTaskModel(xmlNode);
            if (xmlNode != null)
            {
                this.txt_Path.Text = taskModel.ApplicationPath;
                this.txt_Title.Text = taskModel.Title;
                this.txt_StartParameter.Text = taskModel.StartParameters;
                this.cb_Enable.IsChecked = taskModel.Enable == "1";
                this.txt_Remark.Text = taskModel.Remark;
                this.cb_TaskType.SelectedIndex = (string.IsNullOrEmpty(taskModel.TaskType) || taskModel.TaskType == "0") ? 0 : Convert.ToInt32(taskModel.TaskType);
                this.cb_Audio.SelectedItem = taskModel.AudioPath.Length == 0 ? "无" : taskModel.AudioPath;
                this.cb_Minute.SelectedValue = 1;
                this.cb_Day.SelectedValue = 1;
                switch (taskModel.TimeType)
                {
                    case "1":
                        this.rbt_Month.IsChecked = true;
                        this._timeType = TimeType.Month;
                        this.cb_Day.SelectedValue = Convert.ToInt32(xmlNode.Attributes["Dayth"].Value.Trim());
                        break;
                    case "2":
                        this.rbt_Day.IsChecked = true;
                        this._timeType = TimeType.Day;
                        break;
                    case "3":
                        this.rbt_Hour.IsChecked = true;
                        this._timeType = TimeType.Hour;
                        break;
                    case "4":
                        this.rbt_Minute.IsChecked = true;
                        this._timeType = TimeType.Minute;
                        this.cb_Minute.SelectedValue = Convert.ToInt32(xmlNode.Attributes["Interval"].Value.Trim());
                        break;
                    case "5":
                        this.rbt_Once.IsChecked = true;
                        this._timeType = TimeType.Once;
                        break;
                }
                try
                {
                    switch (this._timeType)
                    {
                        case TimeType.Once:
                            this.rbt_Once.IsChecked = true;
                            this.rbt_Once_Click(null, null);
                            break;
                        case TimeType.Month:
                            this.rbt_Month.IsChecked = true;
                            this.rbt_Month_Click(null, null);
                            break;
                        case TimeType.Day:
                            this.rbt_Day.IsChecked = true;
                            this.rbt_Day_Click(null, null);
                            break;
                        case TimeType.Hour:
                            this.rbt_Hour.IsChecked = true;
                            this.rbt_Hour_Click(null, null);
                            break;
                        case TimeType.Minute:
                            this.rbt_Minute.IsChecked = true;
                            this.rbt_Minute_Click(null, null);
                            break;
                    }
                    this.dp_StartDate.Text = xmlNode.Attributes["StartDate"].Value;
                    this.dp_StartTime.Value = Convert.ToDateTime(xmlNode.Attributes["StartDate"].Value);
                    this.dp_StopDate.Text = xmlNode.Attributes["StopDate"].Value;
                    this.dp_StopTime.Value = Convert.ToDateTime(xmlNode.Attributes["StopDate"].Value);
                }
                catch (Exception)
                {
                }
            }
        }
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this._xmlHelper = new XmlHelper(ApplicationModel.TaskConfig);
            System.Timers.Timer timer = new System.Timers.Timer();
            timer.Elapsed += this.Timer_Elapsed;
            timer.Interval = 100;
            timer.Enabled = true;
            this.Closed += (s, args) => timer.Dispose();
            List<AutoTask> listTitle = Common.GetTaskTitleList(this._xmlHelper);
            if (this.Dispatcher.Thread != Thread.CurrentThread)
            {
                this.Dispatcher.Invoke(new Action(() =>
                {
                    this.lv_TaskList.ItemsSource = listTitle;
                }));
            }
            else
            {
                this.lv_TaskList.ItemsSource = listTitle;
            }
            this.OnInit();
        }
        private void Timer_Elapsed(object sender, EventArgs e)
        {
            if (this.Dispatcher.Thread != Thread.CurrentThread)
            {
                this.Dispatcher.Invoke(new Action(() =>
                {
                    lbl_State.Content = "状态：" + this._statusText;
                }));
            }
        }
        private void bg_MouseLeftButtonDown( object sender, MouseButtonEventArgs e )
        {
            if ( e.LeftButton == MouseButtonState.Pressed )
            {
                this.DragMove();
            }
        }

        private void btnClose_Click( object sender, RoutedEventArgs e )
        {
            this.Close();
        }

        private void btnOpenFile_Click( object sender, RoutedEventArgs e )
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "可执行文件|*.exe";
            if (openFileDialog.ShowDialog() == true)
            {
                this.txt_Path.Text = openFileDialog.FileName;
            }
        }

        private void btnOK_Click( object sender, RoutedEventArgs e )
        {
            string filePath = this.txt_Path.Text.Trim();
            string titleName = this.txt_Title.Text.Trim();
            string remark = this.txt_Remark.Text.Trim();
            string startParameters = this.txt_StartParameter.Text.Trim();
            string startDate = "";
            string stopDate = "";
            string nextStartDate = "";
            if (this.rbt_Month.IsChecked == true)
            {
                this._timeType = TimeType.Month;
            }
            if (this.rbt_Day.IsChecked == true)
            {
                this._timeType = TimeType.Day;
            }
            if (this.rbt_Hour.IsChecked == true)
            {
                this._timeType = TimeType.Hour;
            }
            if (this.rbt_Minute.IsChecked == true)
            {
                this._timeType = TimeType.Minute;
            }
            if (this.rbt_Once.IsChecked == true)
            {
                this._timeType = TimeType.Once;
            }
            try
            {
                bool isAdd = string.IsNullOrEmpty(this.ID);

                if (this.cb_TaskType.SelectedIndex == 0)
                {
                    if (filePath.Length == 0 || !filePath.EndsWith(".exe"))
                    {
                        this._statusText = "不是可执行文件或文件路径不能为空！";
                        return;
                    }
                }
                startDate = this.dp_StartDate.Text + " " + Convert.ToDateTime(this.dp_StartTime.Value).ToString("HH:mm:ss");
                stopDate = this.dp_StopDate.Text + " " + Convert.ToDateTime(this.dp_StopTime.Value).ToString("HH:mm:ss");
                nextStartDate = this.GetNextStartDate();
                if (!isAdd)
                {
                    XmlElement xmlElement = this._xmlHelper.GetElementsByNameAttribute("ApplicationPath", "ID", this.ID);
                    xmlElement.InnerText = filePath;
                    xmlElement.Attributes["Title"].Value = titleName;
                    xmlElement.Attributes["StartParameters"].Value = startParameters;
                    xmlElement.Attributes["NextStartDate"].Value = nextStartDate;
                    xmlElement.Attributes["Enable"].Value = this.cb_Enable.IsChecked == true ? "1" : "0";
                    xmlElement.Attributes["StartDate"].Value = startDate;
                    xmlElement.Attributes["StopDate"].Value = stopDate;
                    xmlElement.Attributes["Remark"].Value = remark;
                    xmlElement.Attributes["AudioPath"].Value = _audio;
                    xmlElement.Attributes["TaskType"].Value = this.cb_TaskType.SelectedIndex.ToString();
                    xmlElement.Attributes["Status"].Value = "";
                    xmlElement.Attributes["Dayth"].Value = (this.rbt_Month.IsChecked == true) ? this.cb_Day.SelectedItem.ToString() : "0";
                    xmlElement.Attributes["Interval"].Value = (this.rbt_Minute.IsChecked == true) ? this.cb_Minute.SelectedItem.ToString() : "0";
                    xmlElement.Attributes["TimeType"].Value = ((int)this._timeType).ToString();
                    this._statusText = "保存设置成功！";
                }
                else
                {
                    this.ID = DateTime.Now.ToString("yyyyMMddHHmmss");
                    Dictionary<string, string> dic = new Dictionary<string, string>
                    {
					    {"ID",this.ID},
					    {"StartParameters",startParameters},
					    {"Title",titleName},
					    {"NextStartDate",nextStartDate},
					    {"Enable",(this.cb_Enable.IsChecked == true) ? "1" : "0"},
					    {"StartDate",startDate},
					    {"StopDate",stopDate},
					    {"Remark",remark},
					    {"AudioPath",_audio},
					    {"TaskType",this.cb_TaskType.SelectedIndex.ToString()},
					    {
						    "Status",
						    ""
					    },
					    {
						    "TimeType",
						    ((int)this._timeType).ToString()
					    },
					    {
						    "Interval",
						    (this.rbt_Minute.IsChecked == true) ? this.cb_Minute.SelectedItem.ToString() : "0"
					    },
					    {
						    "Dayth",
						    (this.rbt_Month.IsChecked == true) ? this.cb_Day.SelectedItem.ToString() : "0"
					    }
				    };
                    this._xmlHelper.InsertNode("Configuration", "ApplicationPath", filePath, dic);
                    this._statusText = "新增成功！";
                }
                
                this._xmlHelper.Save();
            }
            catch (Exception ex)
            {
                this._statusText = "保存设置失败，可能原因是：未找到指定的配置文件！";
                Log.SaveLog("TaskDetail btnOK_Click", this._statusText + ex.ToString());
            }
        }
        private void btnReset_Click(object sender, RoutedEventArgs e)
        {
            this.ID = "";
            this.txt_Path.Text = "";
            this.txt_Remark.Text = "";
            this.txt_StartParameter.Text = "";
            this.txt_Title.Text = "";
            this.cb_TaskType.SelectedIndex = 0;
            this.cb_Audio.SelectedIndex = 0;
            this.OnInit();
        }
        private string GetNextStartDate()
        {
            string result = "";
            DateTime now = DateTime.Now;
            switch (this._timeType)
            {
                case TimeType.Month:
                    result = now.AddMonths(1).ToString("yyyy-MM") + "-" + this.cb_Day.SelectedValue + " " + Convert.ToDateTime(this.dp_StartTime.Value).ToString("HH:mm:ss");
                    break;
                case TimeType.Day:
                    result = Convert.ToDateTime(this.dp_StartDate.Text + " " + Convert.ToDateTime(this.dp_StartTime.Value).ToString("HH:mm:ss")).AddDays(1.0).ToString("yyyy-MM-dd HH:mm:ss");
                    break;
                case TimeType.Hour:
                    result = Convert.ToDateTime(this.dp_StartDate.Text + " " + Convert.ToDateTime(this.dp_StartTime.Value).ToString("HH:mm:ss")).AddHours(1.0).ToString("yyyy-MM-dd HH:mm:ss");
                    break;
                case TimeType.Minute:
                    result = Convert.ToDateTime(this.dp_StartDate.Text + " " + Convert.ToDateTime(this.dp_StartTime.Value).ToString("HH:mm:ss")).AddMinutes(int.Parse(this.cb_Minute.Text)).ToString("yyyy-MM-dd HH:mm:ss");
                    break;
            }
            return result;
        }
        private void rbt_Once_Click(object sender, RoutedEventArgs e)
        {
            this.cb_Month.IsEnabled = false;
            this.cb_Day.IsEnabled = false;
            this.dp_StartDate.IsEnabled = true;
            this.dp_StartTime.IsEnabled = true;
            this.dp_StopDate.IsEnabled = false;
            this.dp_StopTime.IsEnabled = false;
            this.cb_Minute.IsEnabled = false;
        }
        private void rbt_Month_Click(object sender, RoutedEventArgs e)
        {
            this.cb_Month.IsEnabled = false;
            this.cb_Day.IsEnabled = true;
            this.dp_StartDate.IsEnabled = true;
            this.dp_StartTime.IsEnabled = true;
            this.dp_StopDate.IsEnabled = true;
            this.dp_StopTime.IsEnabled = true;
            this.cb_Minute.IsEnabled = false;
        }
        private void rbt_Day_Click(object sender, RoutedEventArgs e)
        {
            this.cb_Month.IsEnabled = false;
            this.cb_Day.IsEnabled = false;
            this.dp_StartDate.IsEnabled = false;
            this.dp_StartTime.IsEnabled = true;
            this.dp_StopDate.IsEnabled = true;
            this.dp_StopTime.IsEnabled = true;
            this.cb_Minute.IsEnabled = false;
        }
        private void rbt_Hour_Click(object sender, RoutedEventArgs e)
        {
            this.cb_Month.IsEnabled = false;
            this.cb_Day.IsEnabled = false;
            this.dp_StartDate.IsEnabled = false;
            this.dp_StartTime.IsEnabled = true;
            this.dp_StopDate.IsEnabled = true;
            this.dp_StopTime.IsEnabled = true;
            this.cb_Minute.IsEnabled = false;
        }
        private void rbt_Minute_Click(object sender, RoutedEventArgs e)
        {
            this.cb_Month.IsEnabled = false;
            this.cb_Day.IsEnabled = false;
            this.dp_StartDate.IsEnabled = true;
            this.dp_StartTime.IsEnabled = true;
            this.dp_StopDate.IsEnabled = true;
            this.dp_StopTime.IsEnabled = true;
            this.cb_Minute.IsEnabled = true;
        }
        private void cb_TaskType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.cb_TaskType.SelectedIndex != 0)
            {
                this.txt_Path.IsEnabled = false;
                this.txt_StartParameter.IsEnabled = false;
                if (this.txt_Title.Text.Length == 0)
                    this.txt_Title.Text = this.cb_TaskType.SelectedItem.ToString();
            }
            else
            {
                this.txt_Path.IsEnabled = true;
                this.txt_StartParameter.IsEnabled = true;
                if (this.txt_Title.Text.StartsWith("定时"))
                    this.txt_Title.Text = "";
            }
        }
        private void cb_Audio_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            _audio = this.cb_Audio.SelectedItem.ToString();
            Common.PlayAudio(_audio);
        }

        private void lv_TaskList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.lv_TaskList.SelectedItems.Count > 0)
            {
                AutoTask task = this.lv_TaskList.SelectedItem as AutoTask;
                this.ID = task.ID;
                this.OnInit();
            }
        }
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }
        [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        [DebuggerNonUserCode]
        public void InitializeComponent()
        {
            if (this._contentLoaded)
            {
                return;
            }
            this._contentLoaded = true;
            System.Uri resourceLocator = new System.Uri("/TaskScheduler;component/view/taskdetail.xaml", System.UriKind.Relative);
            Application.LoadComponent(this, resourceLocator);
        }

        [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        [DebuggerNonUserCode]
        [EditorBrowsable(EditorBrowsableState.Never)]
        void IComponentConnector.Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
                case 1:
                    ((TaskDetail)target).Loaded += new System.Windows.RoutedEventHandler(this.Window_Loaded);
                    ((TaskDetail)target).MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.bg_MouseLeftButtonDown);
                    return;
                case 2:
                    this.bd = (System.Windows.Controls.Border)target;
                    return;
                case 3:
                    this.lbl_Task = (System.Windows.Controls.Label)target;
        
                    return;
                case 4:
                    this.btnClose = (System.Windows.Controls.Button)target;
                    this.btnClose.Click += new System.Windows.RoutedEventHandler(this.btnClose_Click);

                    return;
                case 5:
                    this.txt_Title = (System.Windows.Controls.TextBox)target;
                    return;
                case 6:
                    this.txt_Path = (System.Windows.Controls.TextBox)target;
                    return;
                case 7:
                    this.btnOpenFile = (System.Windows.Controls.Button)target;
                    this.btnOpenFile.Click += new System.Windows.RoutedEventHandler(this.btnOpenFile_Click);
                    return;
                case 8:
                    this.txt_StartParameter = (System.Windows.Controls.TextBox)target;
                    return;
                case 9:
                    this.cb_Enable = (System.Windows.Controls.CheckBox)target;
                    return;
                case 10:
                    this.txt_Remark = (System.Windows.Controls.TextBox)target;
                    return;
                case 11:
                    this.cb_TaskType = (System.Windows.Controls.ComboBox)target;

                    this.cb_TaskType.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cb_TaskType_SelectionChanged);

                    return;
                case 12:
                    this.cb_Audio = (System.Windows.Controls.ComboBox)target;
                    this.cb_Audio.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cb_Audio_SelectionChanged);

                    return;
                case 13:
                    this.rbt_Once = (System.Windows.Controls.RadioButton)target;
                    this.rbt_Once.Click += new System.Windows.RoutedEventHandler(this.rbt_Once_Click);

                    return;
                case 14:
                    this.rbt_Month = (System.Windows.Controls.RadioButton)target;
                    this.rbt_Month.Click += new System.Windows.RoutedEventHandler(this.rbt_Month_Click);

                    return;
                case 15:
                    this.rbt_Day = (System.Windows.Controls.RadioButton)target;
                    this.rbt_Day.Click += new System.Windows.RoutedEventHandler(this.rbt_Day_Click);

                    return;
                case 16:
                    this.rbt_Hour = (System.Windows.Controls.RadioButton)target;
                    this.rbt_Hour.Click += new System.Windows.RoutedEventHandler(this.rbt_Hour_Click);

                    return;
                case 17:
                    this.rbt_Minute = (System.Windows.Controls.RadioButton)target;
                    this.rbt_Minute.Click += new System.Windows.RoutedEventHandler(this.rbt_Minute_Click);

                    return;
                case 18:
                    this.cb_Month = (System.Windows.Controls.ComboBox)target;
                    return;
                case 19:
                    this.cb_Day = (System.Windows.Controls.ComboBox)target;
                    return;
                case 20:
                    this.cb_Minute = (System.Windows.Controls.ComboBox)target;
                    return;
                case 21:
                    this.dp_StartDate = (System.Windows.Controls.DatePicker)target;
                    return;
                case 22:
                    this.dp_StartTime = (Xceed.Wpf.Toolkit.TimePicker)target;
                    return;
                case 23:
                    this.dp_StopDate = (System.Windows.Controls.DatePicker)target;
                    return;
                case 24:
                    this.dp_StopTime = (Xceed.Wpf.Toolkit.TimePicker)target;
                    return;
                case 25:
                    this.lv_TaskList = (System.Windows.Controls.ListBox)target;
                    this.lv_TaskList.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.lv_TaskList_SelectionChanged);
                    return;
                case 26:
                    this.btnOK = (System.Windows.Controls.Button)target;
                    this.btnOK.Click += new System.Windows.RoutedEventHandler(this.btnOK_Click);

                    return;
                case 27:
                    this.btnReset = (System.Windows.Controls.Button)target;
                    this.btnReset.Click += new System.Windows.RoutedEventHandler(this.btnReset_Click);

                    return;
                case 28:
                    this.lbl_State = (System.Windows.Controls.Label)target;
                    return;
            }
            this._contentLoaded = true;
        }
    }
}
