/*
 * Tests for XmlDoc covering five areas: creating a file on load, writing values and reading them
 * back after a reload, failure results and error codes, listing child nodes, and parsing key=value
 * text. xUnit builds a new instance for every test. The constructor gives each instance its own
 * temporary directory, and Dispose deletes it along with whatever the test left behind.
 */
namespace Lorvolin.Bus.AdminConsole.AcFileIO.Tests
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Xunit;

    public class XmlDocTests : IDisposable
    {
        /// <summary>
        /// The "N" format gives a 32-digit GUID without hyphens, so each test instance gets a
        /// separate folder and tests never share files.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "xmldoc-" + Guid.NewGuid().ToString("N"));

        public XmlDocTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        [Fact]
        public void LoadOfMissingFileCreatesEmptyDocument()
        {
            string file = Path.Combine(dir, "new.xml");
            XmlDoc doc = new XmlDoc();

            // Loading a path that does not exist still succeeds: the file is created and the
            // document starts with an empty xml_data root.
            Assert.True(doc.Load(file));
            Assert.True(File.Exists(file));
            Assert.Equal("xml_data", doc.DocumentElement.Name);
            Assert.False(doc.DocumentElement.HasChildNodes);
        }

        [Fact]
        public void SetThenGetTextAndValueSurviveSaveAndReload()
        {
            string file = Path.Combine(dir, "s.xml");
            XmlDoc doc = new XmlDoc();
            doc.Load(file);

            Assert.True(doc.SetText("net/host", "cam1"));
            Assert.True(doc.SetValue("net/port", 8080));
            Assert.True(doc.Save());

            // A second instance reads only from disk, so these checks prove the values were saved
            // and are not just held in memory.
            XmlDoc again = new XmlDoc();
            Assert.True(again.Load(file));
            string text = null;
            int port = 0;
            Assert.True(again.GetText("net/host", ref text));
            Assert.True(again.GetValue("net/port", ref port));
            Assert.Equal("cam1", text);
            Assert.Equal(8080, port);
        }

        [Fact]
        public void SetTextGivesFalseWhenTheFileCannotBeWritten()
        {
            string sub = Path.Combine(dir, "gone");
            Directory.CreateDirectory(sub);
            XmlDoc doc = new XmlDoc();
            doc.Load(Path.Combine(sub, "s.xml"));
            // The folder is removed after Load, so the document stays loaded but its file can no
            // longer be written.
            Directory.Delete(sub, true);

            // The test expects SetText to report the failed write by returning false rather than
            // by throwing.
            Assert.False(doc.SetText("net/host", "cam1"));
        }

        [Fact]
        public void ChildNamesAndTextsListTheChildrenInDocumentOrder()
        {
            string file = Path.Combine(dir, "c.xml");
            File.WriteAllText(file, "<xml_data><list><a>1</a><b>2</b></list></xml_data>");
            XmlDoc doc = new XmlDoc();
            doc.Load(file);

            string[] names = null;
            List<string> texts = null;
            Assert.True(doc.GetChildNodeNames("list", ref names));
            Assert.True(doc.GetChildTexts("list", ref texts));
            Assert.Equal(new[] { "a", "b" }, names);
            Assert.Equal(new List<string> { "1", "2" }, texts);
        }

        [Fact]
        public void MissingNodeGivesFalseWithCannotAccess()
        {
            XmlDoc doc = new XmlDoc();
            doc.Load(Path.Combine(dir, "m.xml"));
            string text = "x";
            string[] names = null;
            List<string> texts = null;
            int value = 7;

            // For a missing node, GetText clears the ref string to empty, while GetValue leaves
            // the int at 7.
            Assert.False(doc.GetText("none", ref text));
            Assert.Equal(string.Empty, text);
            // LastErrorCode is an int, so the enum is cast before it is compared.
            Assert.Equal((int)XmlDoc.eRetCode.CANNOT_ACCESS, doc.LastErrorCode);
            Assert.False(doc.GetChildNodeNames("none", ref names));
            Assert.False(doc.GetChildTexts("none", ref texts));
            Assert.False(doc.GetValue("none", ref value));
            Assert.Equal(7, value);
        }

        [Fact]
        public void NonNumberTextGivesFalseFromGetValue()
        {
            XmlDoc doc = new XmlDoc();
            doc.Load(Path.Combine(dir, "n.xml"));
            doc.SetText("port", "http");
            int value = 7;

            // "http" cannot be read as a number, so GetValue returns false and leaves the value
            // unchanged.
            Assert.False(doc.GetValue("port", ref value));
            Assert.Equal(7, value);
        }

        [Fact]
        public void MalformedFileGivesFalseWithError()
        {
            string file = Path.Combine(dir, "bad.xml");
            // The unclosed open element makes parsing fail, which is reported through
            // LastErrorCode and LastErrorText.
            File.WriteAllText(file, "<xml_data><open></xml_data>");
            XmlDoc doc = new XmlDoc();

            Assert.False(doc.Load(file));
            Assert.Equal((int)XmlDoc.eRetCode.ERROR, doc.LastErrorCode);
            Assert.NotEqual(string.Empty, doc.LastErrorText);
        }

        [Fact]
        public void KeywordStringAndValueAreReadFromKeyValueText()
        {
            XmlDoc doc = new XmlDoc();
            // Keys match regardless of case, and both \r\n and \n end an entry. The quoted value
            // "cam;" is read as cam. A missing key gives an empty string or -1. A value that is
            // not a number, or an entry with no "=", gives -1.
            string text = "Name=\"cam;\"\r\nPORT=80\nnone";

            Assert.Equal("cam", doc.GetKeywordString("name", text));
            Assert.Equal(80, doc.GetKeywordValue("port", text));
            Assert.Equal(string.Empty, doc.GetKeywordString("user", text));
            Assert.Equal(-1, doc.GetKeywordValue("name", text));
            Assert.Equal(-1, doc.GetKeywordValue("none", text));
            // A bare "port" with no "=" does not count as that key, so the result is empty.
            Assert.Equal(string.Empty, doc.GetKeywordString("port", "port\nname=x"));
        }
    }
}
