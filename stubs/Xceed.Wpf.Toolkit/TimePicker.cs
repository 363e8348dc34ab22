// Stand-in for the Extended WPF Toolkit's TimePicker, which no registry here serves:
// a text box that shows the time of Value and reads back the time a user types.
namespace Xceed.Wpf.Toolkit
{
    using System;
    using System.Windows.Controls;

    public class TimePicker : TextBox
    {
        public DateTime? Value
        {
            get
            {
                DateTime value;
                return DateTime.TryParse(this.Text, out value) ? new Nullable<DateTime>(value) : null;
            }
            set
            {
                this.Text = value.HasValue ? value.Value.ToString("HH:mm:ss") : "";
            }
        }
    }
}
