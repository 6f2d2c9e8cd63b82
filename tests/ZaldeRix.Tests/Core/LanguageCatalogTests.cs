/*
 * Checks LanguageCatalog's CSV parsing, with quoting, comment lines and fallbacks, and its refusal
 * of malformed files. It also checks LanguageFilePolicy, which stamps a language file with a
 * version and decides whether to keep it or refresh it from the master copy.
 */
using Xunit;
using ZaldeRix.Core.Localization;

namespace ZaldeRix.Tests.Core
{
    public class LanguageCatalogTests
    {
        [Fact]
        public void ParsesQuotedCellsAndFallsBackOnEmptyOnes()
        {
            // The text starts with a byte-order mark and a comment line. Its header is
            // English,it,en,fr, and the rows include a cell with doubled quotes and a comma, a
            // quoted cell containing a newline, and an empty fr cell.
            string csv = "\uFEFF# comment\r\nEnglish,it,en,fr\r\nHello,Ciao,Hello,Bonjour\r\n\"Save, then \"\"close\"\"\",\"Salva,\nchiudi\",x,\r\n";

            Assert.True(LanguageCatalog.TryParse(csv, out LanguageCatalog catalog, out string error), error);
            // The header's "en" column does not appear among the languages; only "it" and "fr" do.
            Assert.Equal(new[] { "it", "fr" }, catalog.Languages);
            // The language code is matched without regard to case, so "IT" finds the "it" column.
            Assert.Equal("Ciao", catalog.TryGet("Hello", "IT"));
            Assert.Equal("Salva,\nchiudi", catalog.TryGet("Save, then \"close\"", "it"));
            // An empty cell and an unknown language both give null, leaving the caller to fall
            // back.
            Assert.Null(catalog.TryGet("Save, then \"close\"", "fr"));
            Assert.Null(catalog.TryGet("Hello", "de"));
            Assert.Null(LanguageCatalog.Empty.TryGet("Hello", "it"));
        }

        /// <summary>
        /// The refused inputs are: empty text, a header not starting with English, a repeated
        /// language column, a row longer than the header, a repeated key, and an unterminated
        /// quote.
        /// </summary>
        [Theory]
        [InlineData("")]
        [InlineData("Key,it\r\nA,B")]
        [InlineData("English,it,it\r\nA,B,C")]
        [InlineData("English,it\r\nA,B,C")]
        [InlineData("English,it\r\nA,B\r\nA,C")]
        [InlineData("English,it\r\n\"A,B")]
        public void RefusesBrokenFiles(string csv)
        {
            // On refusal the catalog is null and the error text is not empty.
            Assert.False(LanguageCatalog.TryParse(csv, out LanguageCatalog catalog, out string error));
            Assert.Null(catalog);
            Assert.False(string.IsNullOrEmpty(error));
        }

        [Fact]
        public void FilePolicyKeepsOnlyAFileStampedForThisVersion()
        {
            const string master = "English,it\r\nHello,Ciao\r\n";
            string stamped = LanguageFilePolicy.AddVersionStamp(master, "2.1.0.0 abc");

            Assert.Equal("2.1.0.0 abc", LanguageFilePolicy.ReadVersionStamp(stamped));
            // A file is kept only when its stamp equals the current version and the flag is false.
            // A true flag, a different version, a null file or an unstamped file all refresh from
            // the master.
            Assert.Equal(LanguageFileAction.Keep, LanguageFilePolicy.Decide(stamped, "2.1.0.0 abc", false));
            Assert.Equal(LanguageFileAction.RefreshFromMaster, LanguageFilePolicy.Decide(stamped, "2.1.0.0 abc", true));
            Assert.Equal(LanguageFileAction.RefreshFromMaster, LanguageFilePolicy.Decide(stamped, "2.2.0.0", false));
            Assert.Equal(LanguageFileAction.RefreshFromMaster, LanguageFilePolicy.Decide(null, "2.1.0.0 abc", false));
            Assert.Equal(LanguageFileAction.RefreshFromMaster, LanguageFilePolicy.Decide(master, "2.1.0.0 abc", false));
            // A stamped file whose content is only the English header, with no language column, is
            // refreshed despite the matching stamp.
            Assert.Equal(LanguageFileAction.RefreshFromMaster,
                LanguageFilePolicy.Decide(LanguageFilePolicy.AddVersionStamp("English\r\n", "v"), "v", false));

            // Stamping again replaces the old stamp instead of adding one, so a single '#' remains
            // and the file still parses with its rows intact.
            string restamped = LanguageFilePolicy.AddVersionStamp(stamped, "3");
            Assert.Equal("3", LanguageFilePolicy.ReadVersionStamp(restamped));
            Assert.Equal(1, restamped.Split('#').Length - 1);
            Assert.True(LanguageCatalog.TryParse(restamped, out LanguageCatalog catalog, out _));
            Assert.Equal("Ciao", catalog.TryGet("Hello", "it"));
        }
    }
}
