/*
 * Runs the WPF application on an STA thread with TaskDetail as its main window.
 */
namespace TaskScheduler
{
    using System;
    using System.Windows;
    using TaskScheduler.View;

    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            new Application().Run(new TaskDetail());
        }
    }
}
