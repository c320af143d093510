/*
 * Creates the WPF Application, registers a FileOperateService as the IFileOperateService, shows
 * the view for DebugView_Model, then runs the message loop until the application ends.
 */
using System;
using System.Windows;
using AnalyzeUI.Common.Interfaces;
using AnalyzeUI.Preview.Views;
using LUE.Services;

namespace AnalyzeUI.Preview
{
    public static class Program
    {
        /// <summary>
        /// WPF requires its UI thread to be a single-threaded apartment.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            var app = new Application();
            Service.Register<IFileOperateService>(new FileOperateService());
            Service.CreateInstance<DebugView_Model>().Show();
            app.Run();
        }
    }
}
