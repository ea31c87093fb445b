/*
 * Checks text lookup in StaticLanguageService. The nested Language class gives it a fixed language
 * number, and GetText maps a text id to the string from that language's embedded dictionary.
 */
using GARDEZO.Communication.DDCP.Language;
using GARDEZO.Core.Common.Info;
using Xunit;

namespace GARDEZO.Tests.Ddcp
{
    /// <summary>
    /// The DDCP texts come from the embedded dictionaries in the user's language, with English as fallback.
    /// </summary>
    public class LanguageServiceTests
    {
        private sealed class Language : ILanguageNumberProvider
        {
            private readonly short _number;
            public Language(short number) => _number = number;
            public short GetSystemLanguage() => _number;
        }

        /// <summary>
        /// Numbers 0 and 100 both give the English text, 1 gives German and 20 gives Finnish for
        /// the same id 2122.
        /// </summary>
        [Theory]
        [InlineData(0, "Motor Voltage")]
        [InlineData(1, "Motornennspannung")]
        [InlineData(20, "Moottorin jännite")]
        [InlineData(100, "Motor Voltage")]
        public void TextComesInTheUsersLanguage(short language, string text)
        {
            Assert.Equal(text, new StaticLanguageService(new Language(language)).GetText(2122));
        }

        [Fact]
        public void TextMissingInTheLanguageFallsBackToEnglish()
        {
            // Language 1 returns the English help text for id 2123, which is how the fallback
            // shows.
            Assert.Equal("Rated motor voltage from the nameplate", new StaticLanguageService(new Language(1)).GetText(2123));
        }

        [Fact]
        public void IdLanguageShowsTheIds()
        {
            // With language -1, GetText returns the id as text, while useBasic: true still gives
            // the English string.
            var service = new StaticLanguageService(new Language(-1));

            Assert.Equal("2122", service.GetText(2122));
            Assert.Equal("Motor Voltage", service.GetText(2122, useBasic: true));
        }
    }
}
