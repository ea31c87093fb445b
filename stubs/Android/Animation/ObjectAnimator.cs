// Stands in for Android.Animation (ObjectAnimator, PropertyValuesHolder) of Mono.Android: an animation sets its end values and ends after its duration.
using System;
using System.Collections.Generic;
using System.Reflection;
using Android.Host;

namespace Android.Animation
{
    /// <summary>Animates properties of an object ("X", "Y", "Rotation", "ScaleX", "ScaleY").</summary>
    public class ObjectAnimator : Java.Lang.Object
    {
        private readonly List<PropertyValuesHolder> _values = new List<PropertyValuesHolder>();
        private Java.Lang.Object _target;
        private long _duration = 300;

        public ObjectAnimator()
        {
        }

        public static ObjectAnimator OfFloat(Java.Lang.Object target, string propertyName, params float[] values)
        {
            var animator = new ObjectAnimator { _target = target };
            animator._values.Add(PropertyValuesHolder.OfFloat(propertyName, values));
            return animator;
        }

        public static ObjectAnimator OfPropertyValuesHolder(Java.Lang.Object target, params PropertyValuesHolder[] values)
        {
            var animator = new ObjectAnimator { _target = target };
            animator._values.AddRange(values);
            return animator;
        }

        public ObjectAnimator SetDuration(long duration)
        {
            _duration = duration;
            return this;
        }

        /// <summary>After the duration, on the UI thread, the properties take their last values and AnimationEnd is raised.</summary>
        public void Start()
        {
            MainThread.PostDelayed(() =>
            {
                foreach (var holder in _values)
                    holder.SetEnd(_target);
                AnimationEnd?.Invoke(this, EventArgs.Empty);
            }, _duration);
        }

        public event EventHandler AnimationEnd;
    }

    /// <summary>The values one property runs through.</summary>
    public class PropertyValuesHolder : Java.Lang.Object
    {
        private readonly string _property;
        private readonly float[] _values;

        private PropertyValuesHolder(string property, float[] values)
        {
            _property = property;
            _values = values;
        }

        public static PropertyValuesHolder OfFloat(string propertyName, params float[] values) => new PropertyValuesHolder(propertyName, values);

        /// <summary>Sets the property to its last value through its property or its Set method.</summary>
        internal void SetEnd(object target)
        {
            if (target == null || _values.Length == 0)
                return;
            var value = _values[_values.Length - 1];
            var property = target.GetType().GetProperty(_property, BindingFlags.Public | BindingFlags.Instance);
            if (property != null && property.CanWrite)
            {
                property.SetValue(target, value);
                return;
            }
            target.GetType().GetMethod("Set" + _property, new[] { typeof(float) })?.Invoke(target, new object[] { value });
        }
    }
}
