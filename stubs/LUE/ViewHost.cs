// Stands in for the LUE UI library (LUE.Binding): shows a view model through the view named after it.
using System;
using System.Windows;
using System.Windows.Controls;
using LUE.Binder;
using LUE.Services;

namespace LUE.Binding
{
    public class ViewHost : ContentControl
    {
        public static readonly DependencyProperty ModelProperty = DependencyProperty.Register(
            nameof(Model), typeof(ViewModel), typeof(ViewHost), new PropertyMetadata(null, OnModelChanged));

        public static readonly DependencyProperty ModelTypeProperty = DependencyProperty.Register(
            nameof(ModelType), typeof(Type), typeof(ViewHost),
            new PropertyMetadata(null, (d, e) => ((ViewHost)d).Model = e.NewValue is Type type ? Service.CreateInstance<ViewModel>(type) : null));

        public static readonly DependencyProperty Arg1Property = DependencyProperty.Register(
            nameof(Arg1), typeof(object), typeof(ViewHost), new PropertyMetadata(null, (d, e) => ((ViewHost)d).PassArg1()));

        public ViewModel Model
        {
            get => (ViewModel)GetValue(ModelProperty);
            set => SetValue(ModelProperty, value);
        }

        public Type ModelType
        {
            get => (Type)GetValue(ModelTypeProperty);
            set => SetValue(ModelTypeProperty, value);
        }

        public object Arg1
        {
            get => GetValue(Arg1Property);
            set => SetValue(Arg1Property, value);
        }

        private void PassArg1() => (this.Model as IViewModelArgs1)?.SetArg1(this.Arg1);

        private static void OnModelChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var host = (ViewHost)d;
            if (e.NewValue is not ViewModel model)
            {
                host.Content = null;
                return;
            }

            var modelType = model.GetType();
            var viewType = modelType.Assembly.GetType(modelType.FullName[..^"_Model".Length]);
            var view = (FrameworkElement)Activator.CreateInstance(viewType);
            view.DataContext = model;
            model.View = view;
            host.Content = view;
            host.PassArg1();
            _ = model.OnViewCreatedAsync();
        }
    }
}
