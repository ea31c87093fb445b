// Stands in for Android.Text (InputTypes, TextChangedEventArgs, SpannableString, SpanTypes, Html, ISpanned) of Mono.Android.
using System;
using System.Collections.Generic;
using System.Net;
using System.Text.RegularExpressions;
using Java.Lang;

namespace Android.Text
{
    /// <summary>Kinds of text input.</summary>
    [Flags]
    public enum InputTypes
    {
        ClassText = 1,
        ClassNumber = 2,
        TextVariationPassword = 0x80
    }

    /// <summary>Arguments of TextView.TextChanged.</summary>
    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(IEnumerable<char> text, int start, int beforeCount, int afterCount)
        {
            Text = text;
            Start = start;
            BeforeCount = beforeCount;
            AfterCount = afterCount;
        }

        public IEnumerable<char> Text { get; }

        public int Start { get; }

        public int BeforeCount { get; }

        public int AfterCount { get; }
    }

    /// <summary>Text with marked-up spans.</summary>
    public interface ISpanned : ICharSequence
    {
    }

    /// <summary>Text whose spans can be changed.</summary>
    public interface ISpannable : ISpanned
    {
    }

    /// <summary>Text with spans (links) attached to ranges.</summary>
    public class SpannableString : Java.Lang.Object, ISpannable
    {
        private readonly string _text;

        public SpannableString(string text)
        {
            _text = text;
        }

        /// <summary>The spans by range; a ClickableSpan is clicked by the host through them.</summary>
        internal List<(Java.Lang.Object Span, int Start, int End)> Spans { get; } = new List<(Java.Lang.Object, int, int)>();

        public void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags) => Spans.Add((what, start, end));

        public override string ToString() => _text;
    }

    /// <summary>How a span grows when text is inserted at its ends.</summary>
    public enum SpanTypes
    {
        ExclusiveExclusive = 33
    }

    /// <summary>Turns HTML into styled text.</summary>
    public static class Html
    {
        /// <summary>The text of the HTML: tags dropped, line breaks kept, entities decoded.</summary>
        public static ISpanned FromHtml(string source)
        {
            var text = Regex.Replace(source ?? "", @"<\s*(br|/p|/div|/li|/h\d)\s*/?>", "\n", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, "<[^>]*>", "");
            return new Spanned(WebUtility.HtmlDecode(text).Trim());
        }

        private sealed class Spanned : Java.Lang.Object, ISpanned
        {
            private readonly string _text;

            public Spanned(string text)
            {
                _text = text;
            }

            public override string ToString() => _text;
        }
    }
}
