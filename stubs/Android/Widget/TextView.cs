// Stands in for Android.Widget.TextView, EditText, Button and the compound buttons (CheckBox, RadioButton, ToggleButton) of Mono.Android.
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Text;
using Android.Text.Method;
using Android.Util;
using Android.Views;
using Java.Lang;

namespace Android.Widget
{
    /// <summary>Shows text; raises TextChanged whenever its text is set.</summary>
    public class TextView : View
    {
        private string _text = "";

        public TextView(Context context) : base(context)
        {
        }

        public string Text
        {
            get => _text;
            set
            {
                var before = _text;
                _text = value ?? "";
                _formatted = null;
                TextChanged?.Invoke(this, new TextChangedEventArgs(_text, 0, before.Length, _text.Length));
            }
        }

        private ICharSequence _formatted;

        /// <summary>The text with its spans (links).</summary>
        public ICharSequence TextFormatted
        {
            get => _formatted ?? (Java.Lang.Object.Value)(Java.Lang.Object)_text;
            set
            {
                Text = value?.ToString();
                _formatted = value;
            }
        }

        public string Hint { get; set; }

        public float TextSize { get; set; } = 14;

        public IMovementMethod MovementMethod { get; set; }

        internal Color TextColor { get; private set; }

        public void SetTextColor(Color color) => TextColor = color;

        /// <summary>
        /// Empty here, so the hint color is dropped; Android applies it to the hint.
        /// </summary>
        public void SetHintTextColor(Color color)
        {
        }

        /// <summary>
        /// Ignores the unit and stores the size as given, whereas Android converts it by the unit,
        /// for example scaling dp by screen density.
        /// </summary>
        public void SetTextSize(ComplexUnitType unit, float size) => TextSize = size;

        /// <summary>
        /// Empty here, so the typeface is dropped; Android applies it.
        /// </summary>
        public void SetTypeface(Typeface typeface, TypefaceStyle style)
        {
        }

        /// <summary>
        /// This method, SetMinWidth and SetCompoundDrawablesWithIntrinsicBounds have empty bodies
        /// here, unlike Android, which applies the minimum size or the drawables.
        /// </summary>
        public void SetMinHeight(int minHeight)
        {
        }

        public void SetMinWidth(int minWidth)
        {
        }

        public void SetCompoundDrawablesWithIntrinsicBounds(Drawable left, Drawable top, Drawable right, Drawable bottom)
        {
        }

        public event EventHandler<TextChangedEventArgs> TextChanged;
    }

    /// <summary>Text the user can edit.</summary>
    public class EditText : TextView
    {
        public EditText(Context context) : base(context)
        {
            Focusable = true;
            Clickable = true;
        }

        public InputTypes InputType { get; set; } = InputTypes.ClassText;
    }

    /// <summary>A push button.</summary>
    public class Button : TextView
    {
        public Button(Context context) : base(context)
        {
            Clickable = true;
        }
    }

    /// <summary>A button with a checked state; a tap toggles it.</summary>
    public abstract class CompoundButton : Button
    {
        private bool _checked;

        protected CompoundButton(Context context) : base(context)
        {
        }

        public virtual bool Checked
        {
            get => _checked;
            set
            {
                if (_checked == value)
                    return;
                _checked = value;
                CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
                (Parent as RadioGroup)?.ChildChecked(this);
            }
        }

        public void SetButtonDrawable(int resId)
        {
        }

        public virtual void Toggle() => Checked = !Checked;

        public override bool PerformClick()
        {
            Toggle();
            return base.PerformClick();
        }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        /// <summary>Arguments of CheckedChange.</summary>
        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked)
            {
                IsChecked = isChecked;
            }

            public bool IsChecked { get; }
        }
    }

    /// <summary>A check box.</summary>
    public class CheckBox : CompoundButton
    {
        public CheckBox(Context context) : base(context)
        {
        }
    }

    /// <summary>A radio button; a tap checks it but never unchecks it.</summary>
    public class RadioButton : CompoundButton
    {
        public RadioButton(Context context) : base(context)
        {
        }

        public override void Toggle()
        {
            if (!Checked)
                Checked = true;
        }
    }

    /// <summary>An on/off button showing TextOn or TextOff.</summary>
    public class ToggleButton : CompoundButton
    {
        private string _textOn = "ON";
        private string _textOff = "OFF";

        public ToggleButton(Context context) : base(context)
        {
            Text = _textOff;
        }

        public string TextOn
        {
            get => _textOn;
            set
            {
                // Shows a new on-label at once while checked; Android's ToggleButton only stores
                // it until the checked state is next set.
                _textOn = value;
                if (Checked)
                    Text = value;
            }
        }

        public string TextOff
        {
            get => _textOff;
            set
            {
                _textOff = value;
                if (!Checked)
                    Text = value;
            }
        }

        public override bool Checked
        {
            get => base.Checked;
            set
            {
                var changed = base.Checked != value;
                base.Checked = value;
                if (changed)
                    Text = value ? _textOn : _textOff;
            }
        }
    }
}
