// Stands in for the Android extension methods of MvvmLight (GalaSoft.MvvmLight.Platform for monoandroid): SetBinding, SetCommand, GetAdapter.
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Windows.Input;
using Android.Views;

namespace GalaSoft.MvvmLight.Helpers
{
    /// <summary>Creates bindings and wires commands to control events.</summary>
    public static class Extensions
    {
        /// <summary>A binding with a source path and no target (for WhenSourceChanges).</summary>
        public static Binding<TSource, TSource> SetBinding<TSource>(this object source, Expression<Func<TSource>> sourcePropertyExpression,
            BindingMode mode = BindingMode.Default, TSource fallbackValue = default(TSource), TSource targetNullValue = default(TSource))
        {
            return new Binding<TSource, TSource>(source, sourcePropertyExpression, null, null, mode, fallbackValue, targetNullValue);
        }

        /// <summary>A binding from the source path to the target path.</summary>
        public static Binding<TSource, TTarget> SetBinding<TSource, TTarget>(this object target, Expression<Func<TSource>> sourcePropertyExpression,
            Expression<Func<TTarget>> targetPropertyExpression, BindingMode mode = BindingMode.Default,
            TSource fallbackValue = default(TSource), TSource targetNullValue = default(TSource))
        {
            return new Binding<TSource, TTarget>(null, sourcePropertyExpression, target, targetPropertyExpression, mode, fallbackValue, targetNullValue);
        }

        /// <summary>
        /// Runs the command when the element raises the event (a plain EventHandler event); a view's
        /// Enabled follows the command's CanExecute.
        /// </summary>
        public static void SetCommand(this object element, string eventName, ICommand command)
        {
            var eventInfo = element.GetType().GetEvent(eventName)
                            ?? throw new ArgumentException("Event not found: " + eventName, nameof(eventName));
            EventHandler handler = (s, e) => command.Execute(null);
            eventInfo.AddEventHandler(element, handler);
            if (element is View view)
            {
                view.Enabled = command.CanExecute(null);
                command.CanExecuteChanged += (s, e) => view.Enabled = command.CanExecute(null);
            }
        }
    }

    /// <summary>Android list helpers.</summary>
    public static class ExtensionsAndroid
    {
        /// <summary>An adapter showing the list through the template delegate.</summary>
        public static ObservableAdapter<T> GetAdapter<T>(this IList<T> list, Func<int, T, View, View> getTemplateDelegate)
        {
            return new ObservableAdapter<T> { DataSource = list, GetTemplateDelegate = getTemplateDelegate };
        }
    }
}
