// Stands in for the LUE UI library (LUE.Services, LUE.Interfaces, LUE.MyApp): instances and the UI thread.
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;

namespace LUE
{
    public static class MyApp
    {
        public static Task InvokeAsync(Action action, DispatcherPriority priority)
            => Application.Current.Dispatcher.InvokeAsync(action, priority).Task;
    }
}

namespace LUE.Services
{
    public static class Service
    {
        private static readonly ConcurrentDictionary<Type, object> instances = new ConcurrentDictionary<Type, object>();

        public static void Register<T>(T instance) => instances[typeof(T)] = instance;

        public static T CreateInstance<T>(Type type = null)
        {
            var constructor = (type ?? typeof(T)).GetConstructors()[0];
            return (T)constructor.Invoke(constructor.GetParameters().Select(p => instances[p.ParameterType]).ToArray());
        }
    }
}

namespace LUE.Interfaces
{
    public interface IAsyncTreeNode
    {
        Task OnExpandAsync();
    }
}
