/*
 * Checks the Lan Language texts against the dialog markup in ButtonAssigment.xaml, comparing each
 * named ComboBox's item contents in order with Language fields, and checks what SetText returns
 * after a language is selected. Language is used through static members, so each test selects a
 * language before reading texts.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Lan;
using Xunit;

namespace SPATHA.Tests
{
    public class LanguageTests
    {
        /// <summary>
        /// Single throws unless exactly one element carries that x:Name; items without a Content
        /// attribute give null, which fails the comparison.
        /// </summary>
        private static string[] ItemContents(string comboBox)
        {
            // Climbs five directories from the test output folder to reach src.
            string path = Path.Combine(AppContext.BaseDirectory, "../../../../../src/ButtonAssigment.xaml");
            XNamespace x = "http://schemas.microsoft.com/winfx/2006/xaml";
            XElement box = XDocument.Load(path).Descendants().Single(e => (string)e.Attribute(x + "Name") == comboBox);
            return box.Elements().Select(e => (string)e.Attribute("Content")).ToArray();
        }

        [Fact]
        public void TheDialogsItemsAreTheTextsItMatchesInItsOrder()
        {
            // As the dialog's constructor selects and fills its texts.
            Language.LanguageSelect(1033, false);
            Language.PathText();
            Language.LanguageSelect(0, true);
            Language.PathText();
            // Loaded selects these by index, and FunctionS saves by matching these texts.
            Assert.Equal(new[] { Language.Text630, Language.Text631, Language.Text632, Language.Text633, Language.Text634, Language.Text755,
                Language.Text638, Language.Text627, Language.Text628, Language.Text641, Language.Text642, Language.Text656 }, ItemContents("Function"));
            Assert.Equal(new[] { Language.Text659, Language.Text660, Language.Text662, Language.Text663, Language.Text664, Language.Text665 }, ItemContents("Function_1"));
            Assert.Equal(new[] { Language.Text667, Language.Text668, Language.Text669, Language.Text674, Language.Text675, Language.Text676, Language.Text683 }, ItemContents("Function_2"));
        }

        [Fact]
        public void TextsTranslateIntoTheSelectedLanguageOrStayAsTheyAre()
        {
            Language.LanguageSelect(1033, false);
            Assert.Equal("change to be:", Language.SetText("change to be:"));
            // An unknown text comes back unchanged rather than empty.
            Assert.Equal("No such text", Language.SetText("No such text"));
            // A language without a table of its own shows English.
            Language.LanguageSelect(1041, true);
            // As in the first test, PathText follows the selection before any Text field is read.
            Language.PathText();
            Assert.Equal("Left Click", Language.Text630);
            Assert.Equal("Button", Language.SetText("Button"));
        }
    }
}
