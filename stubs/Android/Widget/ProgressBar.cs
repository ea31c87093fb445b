// Stands in for Android.Widget.ProgressBar, SeekBar and NumberPicker of Mono.Android.
using System;
using Android.Content;
using Android.Views;

namespace Android.Widget
{
    /// <summary>Shows progress between 0 and Max.</summary>
    public class ProgressBar : View
    {
        private int _max = 100;
        private int _progress;

        public ProgressBar(Context context) : base(context)
        {
        }

        public int Max
        {
            get => _max;
            set
            {
                _max = Math.Max(0, value);
                if (_progress > _max)
                    SetProgress(_max, false);
            }
        }

        public int Progress
        {
            get => _progress;
            set => SetProgress(value, false);
        }

        /// <summary>Sets the progress, kept within 0..Max.</summary>
        internal virtual void SetProgress(int value, bool fromUser)
        {
            _progress = Math.Min(Math.Max(0, value), _max);
        }
    }

    /// <summary>A progress bar the user can drag; tells its listener of every change.</summary>
    public class SeekBar : ProgressBar
    {
        private IOnSeekBarChangeListener _listener;

        public SeekBar(Context context) : base(context)
        {
            Focusable = true;
        }

        public void SetOnSeekBarChangeListener(IOnSeekBarChangeListener listener) => _listener = listener;

        internal override void SetProgress(int value, bool fromUser)
        {
            var before = Progress;
            base.SetProgress(value, fromUser);
            if (Progress != before)
                _listener?.OnProgressChanged(this, Progress, fromUser);
        }

        /// <summary>The user drags the thumb to value.</summary>
        internal void Drag(int value)
        {
            _listener?.OnStartTrackingTouch(this);
            SetProgress(value, true);
            _listener?.OnStopTrackingTouch(this);
        }

        /// <summary>Told of changes to a seek bar.</summary>
        public interface IOnSeekBarChangeListener
        {
            void OnProgressChanged(SeekBar seekBar, int progress, bool fromUser);

            void OnStartTrackingTouch(SeekBar seekBar);

            void OnStopTrackingTouch(SeekBar seekBar);
        }
    }

    /// <summary>Picks a number between MinValue and MaxValue; the user's picks raise ValueChanged.</summary>
    public class NumberPicker : ViewGroup
    {
        private int _value;

        public NumberPicker(Context context) : base(context)
        {
        }

        public int MinValue { get; set; }

        public int MaxValue { get; set; }

        /// <summary>Set by code: no event, as on Android.</summary>
        public int Value
        {
            get => _value;
            set => _value = Math.Min(Math.Max(value, MinValue), MaxValue);
        }

        public event EventHandler<ValueChangeEventArgs> ValueChanged;

        /// <summary>The user scrolls to value.</summary>
        internal void Pick(int value)
        {
            var old = _value;
            Value = value;
            if (_value != old)
                ValueChanged?.Invoke(this, new ValueChangeEventArgs(old, _value));
        }

        /// <summary>Arguments of ValueChanged.</summary>
        public class ValueChangeEventArgs : EventArgs
        {
            public ValueChangeEventArgs(int oldVal, int newVal)
            {
                OldVal = oldVal;
                NewVal = newVal;
            }

            public int OldVal { get; }

            public int NewVal { get; }
        }
    }
}
