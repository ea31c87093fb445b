// Stands in for the Android binding helpers of MvvmLight (GalaSoft.MvvmLight.Platform for monoandroid): Binding, Binding<TSource,TTarget>, BindingMode.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Reflection;
using Android.Widget;

namespace GalaSoft.MvvmLight.Helpers
{
    /// <summary>How changes flow between the source and the target of a binding.</summary>
    public enum BindingMode
    {
        Default = 0,
        OneTime = 1,
        OneWay = 2,
        TwoWay = 3
    }

    /// <summary>A binding between a source property path and a target property path.</summary>
    public abstract class Binding
    {
        /// <summary>Stops observing the source and the target.</summary>
        public abstract void Detach();

        public abstract void ForceUpdateValueFromSourceToTarget();

        public abstract void ForceUpdateValueFromTargetToSource();
    }

    /// <summary>
    /// Follows a property path such as "() => Vm.Child.Value": every object on the path that raises
    /// PropertyChanged is observed, as is an EditText's TextChanged or a CompoundButton's
    /// CheckedChange at the end of the path. A change updates the target (or runs the
    /// WhenSourceChanges action); a TwoWay binding also writes target changes back to the source.
    /// </summary>
    public class Binding<TSource, TTarget> : Binding
    {
        private readonly PropertyPath _source;
        private readonly PropertyPath _target;
        private readonly BindingMode _mode;
        private Func<TSource, TTarget> _convert;
        private Func<TTarget, TSource> _convertBack;
        private Action _onSourceUpdate;
        private bool _updating;
        private bool _detached;

        public Binding(object source, Expression<Func<TSource>> sourcePropertyExpression, object target, Expression<Func<TTarget>> targetPropertyExpression,
            BindingMode mode = BindingMode.Default, TSource fallbackValue = default(TSource), TSource targetNullValue = default(TSource))
        {
            _mode = mode == BindingMode.Default ? BindingMode.OneWay : mode;
            FallbackValue = fallbackValue;
            TargetNullValue = targetNullValue;
            _source = new PropertyPath(sourcePropertyExpression.Body, OnSourceChanged);
            if (targetPropertyExpression != null)
            {
                _target = new PropertyPath(targetPropertyExpression.Body, _mode == BindingMode.TwoWay ? OnTargetChanged : (Action)null);
                ForceUpdateValueFromSourceToTarget();
            }
            if (_mode == BindingMode.OneTime)
                Detach();
        }

        public TSource FallbackValue { get; set; }

        public TSource TargetNullValue { get; set; }

        /// <summary>The current value of the source path.</summary>
        public TSource Value
        {
            get
            {
                if (!_source.TryGetValue(out var value))
                    return FallbackValue;
                return value == null ? TargetNullValue : (TSource)value;
            }
        }

        /// <summary>Runs the action now and after every change of the source.</summary>
        public Binding<TSource, TTarget> WhenSourceChanges(Action callback)
        {
            if (_target != null)
                throw new InvalidOperationException("You cannot set both the SourceChanged callback and a target expression");
            _onSourceUpdate = callback;
            callback?.Invoke();
            return this;
        }

        /// <summary>Uses the function to turn source values into target values, and updates the target now.</summary>
        public Binding<TSource, TTarget> ConvertSourceToTarget(Func<TSource, TTarget> convert)
        {
            _convert = convert;
            ForceUpdateValueFromSourceToTarget();
            return this;
        }

        /// <summary>Uses the function to turn target values into source values.</summary>
        public Binding<TSource, TTarget> ConvertTargetToSource(Func<TTarget, TSource> convertBack)
        {
            _convertBack = convertBack;
            return this;
        }

        public override void Detach()
        {
            _detached = true;
            _source.Detach();
            _target?.Detach();
        }

        public override void ForceUpdateValueFromSourceToTarget()
        {
            if (_target == null || _updating)
                return;
            _updating = true;
            try
            {
                _target.SetValue(Convert(Value));
            }
            catch (Exception)
            {
                // As in MvvmLight, a path that throws (a view of a page no longer shown) leaves the
                // target as it is, and the source's change goes on.
            }
            finally
            {
                _updating = false;
            }
        }

        public override void ForceUpdateValueFromTargetToSource()
        {
            if (_target == null || _updating || !_target.TryGetValue(out var value))
                return;
            _updating = true;
            try
            {
                _source.SetValue(_convertBack != null ? _convertBack((TTarget)value) : ConvertTo<TSource>(value));
            }
            finally
            {
                _updating = false;
            }
        }

        private void OnSourceChanged()
        {
            if (_detached)
                return;
            if (_target != null)
                ForceUpdateValueFromSourceToTarget();
            else if (!_updating)
                _onSourceUpdate?.Invoke();
        }

        private void OnTargetChanged()
        {
            if (!_detached)
                ForceUpdateValueFromTargetToSource();
        }

        private TTarget Convert(TSource value) => _convert != null ? _convert(value) : ConvertTo<TTarget>(value);

        private static T ConvertTo<T>(object value)
        {
            if (value is T same)
                return same;
            if (value == null)
                return default(T);
            if (typeof(T) == typeof(string))
                return (T)(object)value.ToString();
            var type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            // As in MvvmLight, a value that does not convert (before a converter is set) gives the default.
            try
            {
                return (T)System.Convert.ChangeType(value, type, System.Globalization.CultureInfo.CurrentCulture);
            }
            catch (Exception e) when (e is InvalidCastException || e is FormatException || e is OverflowException)
            {
                return default(T);
            }
        }
    }

    /// <summary>
    /// A chain of member accesses from a root expression; observes each object on it and calls the
    /// callback when any link changes, then follows the new objects.
    /// </summary>
    internal sealed class PropertyPath
    {
        private readonly Expression _root;
        private readonly List<MemberInfo> _members = new List<MemberInfo>();
        private readonly Func<object> _whole;
        private readonly Action _changed;
        private readonly List<Action> _unsubscribe = new List<Action>();
        private bool _detached;

        internal PropertyPath(Expression body, Action changed)
        {
            _changed = changed;
            var expression = body;
            while (expression is UnaryExpression unary && unary.NodeType == ExpressionType.Convert)
                expression = unary.Operand;
            while (expression is MemberExpression member)
            {
                _members.Insert(0, member.Member);
                expression = member.Expression;
                if (expression == null)
                    break;
            }
            _root = expression;
            if (_members.Count == 0)
                _whole = Expression.Lambda<Func<object>>(Expression.Convert(body, typeof(object))).Compile();
            Subscribe();
        }

        /// <summary>False when an object before the last member is null.</summary>
        internal bool TryGetValue(out object value)
        {
            value = null;
            if (_whole != null)
            {
                value = _whole();
                return true;
            }
            if (!TryGetOwner(out var owner))
                return false;
            value = Get(_members[_members.Count - 1], owner);
            return true;
        }

        /// <summary>Sets the last member on its owner; nothing happens when the path is broken.</summary>
        internal void SetValue(object value)
        {
            if (_whole != null || !TryGetOwner(out var owner))
                return;
            var last = _members[_members.Count - 1];
            if (last is PropertyInfo property)
                property.SetValue(owner, value);
            else
                ((FieldInfo)last).SetValue(owner, value);
        }

        internal void Detach()
        {
            _detached = true;
            Unsubscribe();
        }

        private bool TryGetOwner(out object owner)
        {
            owner = _root == null ? null : EvaluateRoot();
            if (_root != null && owner == null)
                return false;
            for (var i = 0; i < _members.Count - 1; i++)
            {
                owner = Get(_members[i], owner);
                if (owner == null)
                    return false;
            }
            return true;
        }

        private object EvaluateRoot() => _root is ConstantExpression constant
            ? constant.Value
            : Expression.Lambda<Func<object>>(Expression.Convert(_root, typeof(object))).Compile()();

        private static object Get(MemberInfo member, object owner) =>
            member is PropertyInfo property ? property.GetValue(owner) : ((FieldInfo)member).GetValue(owner);

        /// <summary>Observes every object along the path.</summary>
        private void Subscribe()
        {
            if (_changed == null || _whole != null)
                return;
            object owner = _root == null ? null : EvaluateRoot();
            for (var i = 0; i < _members.Count; i++)
            {
                if (owner == null && (_root != null || i > 0))
                    break;
                var name = _members[i].Name;
                var last = i == _members.Count - 1;
                if (owner is INotifyPropertyChanged inpc)
                {
                    var index = i;
                    PropertyChangedEventHandler handler = (s, e) =>
                    {
                        if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == name)
                            OnLinkChanged(index);
                    };
                    inpc.PropertyChanged += handler;
                    _unsubscribe.Add(() => inpc.PropertyChanged -= handler);
                }
                else if (last && owner is EditText editText && name == nameof(TextView.Text))
                {
                    EventHandler<Android.Text.TextChangedEventArgs> handler = (s, e) => _changed();
                    editText.TextChanged += handler;
                    _unsubscribe.Add(() => editText.TextChanged -= handler);
                }
                else if (last && owner is CompoundButton button && name == nameof(CompoundButton.Checked))
                {
                    EventHandler<CompoundButton.CheckedChangeEventArgs> handler = (s, e) => _changed();
                    button.CheckedChange += handler;
                    _unsubscribe.Add(() => button.CheckedChange -= handler);
                }
                if (!last)
                    owner = Get(_members[i], owner);
            }
        }

        private void Unsubscribe()
        {
            foreach (var action in _unsubscribe)
                action();
            _unsubscribe.Clear();
        }

        /// <summary>A link changed: the objects after it may be new ones, so the path is observed afresh.</summary>
        private void OnLinkChanged(int index)
        {
            if (_detached)
                return;
            if (index < _members.Count - 1)
            {
                Unsubscribe();
                Subscribe();
            }
            _changed();
        }
    }
}
