// Stands in for the LUE UI library (LUE.Binder): models, view models, windows and commands.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using LUE.Binding;

namespace LUE.Binder
{
    public interface IViewModelArgs1
    {
        void SetArg1(object arg);
    }

    public class Model : INotifyPropertyChanged
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public event PropertyChangedEventHandler PropertyChanged;

        protected T GetValue<T>(Func<T> create = null, [CallerMemberName] string name = null)
        {
            lock (this.values)
            {
                if (!this.values.TryGetValue(name, out var value))
                    this.values[name] = value = create is null ? default : create();
                return (T)value;
            }
        }

        protected void SetValue<T>(ref T field, T value, [CallerMemberName] string name = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
                return;
            field = value;
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        protected void SetValue<T>(T value, Action changed = null, [CallerMemberName] string name = null)
        {
            lock (this.values)
            {
                if (this.values.TryGetValue(name, out var old) && Equals(old, value))
                    return;
                this.values[name] = value;
            }
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
            changed?.Invoke();
        }
    }

    public class ViewModel : Model, IDisposable
    {
        public FrameworkElement View { get; set; }

        protected internal virtual Task OnViewCreatedAsync() => Task.CompletedTask;

        public Task InvokeAsync(Action action, DispatcherPriority priority) => MyApp.InvokeAsync(action, priority);

        protected Command GetCommand(Action execute, [CallerMemberName] string name = null)
            => GetValue(() => new Command(execute), name);

        protected Command<T> GetCommand<T>(Action<T> execute, [CallerMemberName] string name = null)
            => GetValue(() => new Command<T>(execute), name);

        protected AsyncCommand GetAsyncCommand(Func<Task> execute, [CallerMemberName] string name = null)
            => GetValue(() => new AsyncCommand(execute), name);

        protected virtual void DisposeOverride()
        {
        }

        public void Dispose()
        {
            DisposeOverride();
            (this.View as IDisposable)?.Dispose();
        }
    }

    public class WindowModel : ViewModel
    {
        public virtual string Title { get; set; }
        public virtual double Width { get; set; } = 800;
        public virtual double Height { get; set; } = 600;
        public virtual ViewModel CaptionViewModel { get; }

        public void Show()
        {
            var caption = new ViewHost { Model = this.CaptionViewModel };
            DockPanel.SetDock(caption, Dock.Top);
            var panel = new DockPanel();
            panel.Children.Add(caption);
            panel.Children.Add(new ViewHost { Model = this });
            var window = new Window { Title = this.Title, Width = this.Width, Height = this.Height, Content = panel };
            window.Closed += (_, _) => Dispose();
            window.Show();
        }
    }

    public class Command : ICommand
    {
        private readonly Action execute;
        public Command(Action execute) => this.execute = execute;
        public event EventHandler CanExecuteChanged { add { } remove { } }
        public bool CanExecute(object parameter) => true;
        public void Execute(object parameter) => this.execute();
    }

    public class Command<T> : ICommand
    {
        private readonly Action<T> execute;
        public Command(Action<T> execute) => this.execute = execute;
        public event EventHandler CanExecuteChanged { add { } remove { } }
        public bool CanExecute(object parameter) => true;
        void ICommand.Execute(object parameter) => Execute(parameter is T value ? value : default);
        public void Execute(T parameter) => this.execute(parameter);
    }

    public class AsyncCommand : ICommand
    {
        private readonly Func<Task> execute;
        public AsyncCommand(Func<Task> execute) => this.execute = execute;
        public event EventHandler CanExecuteChanged { add { } remove { } }
        public bool CanExecute(object parameter) => true;
        public async void Execute(object parameter) => await this.execute();
    }
}
