// Stands in for the LUE UI library (LUE.Localization, LUE.Logging, LUE.FileDialogs): texts, log and the save dialog.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Resources;
using System.Threading.Tasks;
using System.Windows;
using Microsoft.Win32;

namespace LUE.Localization
{
    public static class Lang
    {
        private static readonly ConcurrentDictionary<Type, ResourceManager> resources = new ConcurrentDictionary<Type, ResourceManager>();

        public static string Get(Enum key, params object[] args)
        {
            var manager = resources.GetOrAdd(key.GetType(), type => new ResourceManager(type.FullName, type.Assembly));
            string text = manager.GetString(key.ToString()) ?? key.ToString();
            return args.Length == 0 ? text : string.Format(text, args);
        }
    }
}

namespace LUE.Logging
{
    public static class Log
    {
        public static void Error(string message) => Trace.TraceError(message);

        public static void Error(string message, Exception exception) => Trace.TraceError(message + Environment.NewLine + exception);

        public static void Error(Exception exception) => Trace.TraceError(exception.ToString());
    }
}

namespace LUE.FileDialogs
{
    public class LightSaveFile
    {
        public string Title { get; set; }
        public string Path { get; set; }
        public string Formats { get; set; }

        public Task<bool?> ShowModalAsync() => Application.Current.Dispatcher.InvokeAsync(() =>
        {
            var dialog = new SaveFileDialog { Title = this.Title, FileName = this.Path, Filter = this.Formats };
            bool? result = dialog.ShowDialog();
            if (result == true)
                this.Path = dialog.FileName;
            return result;
        }).Task;
    }
}
