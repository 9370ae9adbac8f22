/*
 * Unit tests for the TaldeRo.Common helpers: the string Default fallback, the CSSParser that turns
 * stylesheet text into ordered rules and selector dictionaries, the PDFDocument that renders HTML
 * with CSS into PDF bytes and survives data contract serialization, and the string helpers that
 * prepare text for HTML display. Each test builds its own objects, so no state passes between
 * tests. The three CSS constants are shared read-only fixtures, and the third is the first two
 * joined end to end. The CSS tests check a single parse three ways: by position through
 * enumeration, through the Elements and Classes dictionaries, and through ToString.
 */
using System;
using System.Linq;
using TaldeRo.Common;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace TorroTia
{
    /// <summary>
    /// MSTest finds this class through the attribute and runs each TestMethod on a fresh instance,
    /// so the fields carry nothing from one test to the next.
    /// </summary>
    [TestClass]
    public class UnitTests
    {
        # region Variables

        /// <summary>
        /// The fixture mixes a comment on its own line, a comment after a declaration, tab indents,
        /// CRLF breaks and a selector led by a space, so a passing parse shows that the parser
        /// strips comments and trims keys and values.
        /// </summary>
        private const string strElements = "/*A CSS Comment in its own line*/\r\nbody\r\n{\r\n\tpadding:1px;\r\n\tcolor: red;/*a CSS Comment inline*/\r\n}\r\n a\r\n{\r\n\tcolor: blue;\r\n\tfont-size:20px;\r\n}\r\n"; /*CSS String with Elements*/
        private const string strClasses = "/*A CSS Comment in its own line*/\r\n.car\r\n{\r\n\tpadding:1px;\r\n\tcolor: red;/*a CSS Comment inline*/\r\n}\r\n .bike\r\n{\r\n\tcolor: blue;\r\n\tfont-size:20px;\r\n}\r\n"; /*CSS String with Classes*/
        /// <summary>
        /// Holds strElements followed by strClasses, character for character, so the combined test
        /// can expect the same four rules in the same order.
        /// </summary>
        private const string strStyles = "/*A CSS Comment in its own line*/\r\nbody\r\n{\r\n\tpadding:1px;\r\n\tcolor: red;/*a CSS Comment inline*/\r\n}\r\n a\r\n{\r\n\tcolor: blue;\r\n\tfont-size:20px;\r\n}\r\n/*A CSS Comment in its own line*/\r\n.car\r\n{\r\n\tpadding:1px;\r\n\tcolor: red;/*a CSS Comment inline*/\r\n}\r\n .bike\r\n{\r\n\tcolor: blue;\r\n\tfont-size:20px;\r\n}\r\n"; /*CSS String with Classes AND Elements*/
        /// <summary>
        /// Backing field for the TestContext property, which MSTest assigns before each test runs.
        /// </summary>
        private TestContext testContextInstance;

        #endregion
        /// <summary>
        /// Default returns the fallback when the string is null, empty or only whitespace, and
        /// returns the string itself otherwise.
        /// </summary>
        [TestMethod]
        [Owner("Taldero")]
        public void StringDefaultValueTest()
        {
            // Calling Default on a null reference does not throw, because an extension method
            // compiles to a static call that takes the null as its argument.
            String t = null;
            String u = String.Empty;
            String v = " ";
            String w = "TaldeRo";
            String x = "Holy Rusted Metal BatMan!";

            Assert.AreEqual(t.Default(w), w); // Equals
            Assert.AreEqual(u.Default(w), w); // String.Empty
            Assert.AreEqual(v.Default(w), w); // Space - useful when we get a XML Value that has only one space

            // A string with real content must come back unchanged, not replaced by the fallback.
            Assert.AreNotEqual(x.Default(w), w); // Test
        }

        public TestContext TestContext
        {
            get { return testContextInstance; }
            set { testContextInstance = value; }
        }

        [TestMethod]
        [Owner("Taldero")]
        public void CSSParserElementTest()
        {
            // Reading a sheet of element selectors only should fill Elements and leave Classes
            // empty.
            TaldeRo.Common.CSSParser cSSParser = new TaldeRo.Common.CSSParser();
            cSSParser.Read(strElements);

            // StyleSheet keeps the raw input with its comments and line breaks, while the parsed
            // views leave them out.
            Assert.AreEqual(cSSParser.StyleSheet, strElements);

            Assert.IsNotNull(cSSParser.Styles);
            Assert.IsTrue(cSSParser.Classes.Count == 0);
            Assert.IsNotNull(cSSParser.Elements);
            Assert.IsTrue(cSSParser.Elements.Count == 2);

            // ElementAt comes from LINQ, so the parser itself enumerates its rules in source
            // order, each a selector key with an indexable list of property pairs in declaration
            // order.
            Assert.AreEqual(cSSParser.ElementAt(0).Key, "body");
            Assert.IsTrue(cSSParser.ElementAt(0).Value.Count == 2);
            Assert.AreEqual(cSSParser.ElementAt(0).Value[0].Key, "padding");
            Assert.AreEqual(cSSParser.ElementAt(0).Value[0].Value, "1px");
            Assert.AreEqual(cSSParser.ElementAt(0).Value[1].Key, "color");
            Assert.AreEqual(cSSParser.ElementAt(0).Value[1].Value, "red");

            // The dictionary view gives the same values by name, keyed first by selector and then
            // by property.
            Assert.AreEqual(cSSParser.Elements["body"]["padding"], "1px");
            Assert.AreEqual(cSSParser.Elements["body"]["color"], "red");

            Assert.AreEqual(cSSParser.ElementAt(1).Key, "a");
            Assert.IsTrue(cSSParser.ElementAt(1).Value.Count == 2);
            Assert.AreEqual(cSSParser.ElementAt(1).Value[0].Key, "color");
            Assert.AreEqual(cSSParser.ElementAt(1).Value[0].Value, "blue");
            Assert.AreEqual(cSSParser.ElementAt(1).Value[1].Key, "font-size");
            Assert.AreEqual(cSSParser.ElementAt(1).Value[1].Value, "20px");
            Assert.IsTrue(cSSParser.ElementAt(1).Value.Count == 2);

            Assert.AreEqual(cSSParser.Elements["a"]["color"], "blue");
            Assert.AreEqual(cSSParser.Elements["a"]["font-size"], "20px");
        }

        [TestMethod]
        [Owner("Taldero")]
        public void CSSParserClassTest()
        {
            TaldeRo.Common.CSSParser cSSParser = new TaldeRo.Common.CSSParser();
            cSSParser.Read(strClasses);

            Assert.AreEqual(cSSParser.StyleSheet, strClasses);

            Assert.IsNotNull(cSSParser.Styles);
            Assert.IsTrue(cSSParser.Elements.Count == 0);
            Assert.IsNotNull(cSSParser.Classes);
            Assert.IsTrue(cSSParser.Classes.Count == 2);

            Assert.AreEqual(cSSParser.ElementAt(0).Key, ".car");
            Assert.IsTrue(cSSParser.ElementAt(0).Value.Count == 2);
            Assert.AreEqual(cSSParser.ElementAt(0).Value[0].Key, "padding");
            Assert.AreEqual(cSSParser.ElementAt(0).Value[0].Value, "1px");
            Assert.AreEqual(cSSParser.ElementAt(0).Value[1].Key, "color");
            Assert.AreEqual(cSSParser.ElementAt(0).Value[1].Value, "red");

            Assert.AreEqual(cSSParser.Classes["car"]["padding"], "1px");
            Assert.AreEqual(cSSParser.Classes["car"]["color"], "red");

            Assert.AreEqual(cSSParser.ElementAt(1).Key, ".bike");
            Assert.IsTrue(cSSParser.ElementAt(1).Value.Count == 2);
            Assert.AreEqual(cSSParser.ElementAt(1).Value[0].Key, "color");
            Assert.AreEqual(cSSParser.ElementAt(1).Value[0].Value, "blue");
            Assert.AreEqual(cSSParser.ElementAt(1).Value[1].Key, "font-size");
            Assert.AreEqual(cSSParser.ElementAt(1).Value[1].Value, "20px");
            Assert.IsTrue(cSSParser.ElementAt(1).Value.Count == 2);

            Assert.AreEqual(cSSParser.Classes["bike"]["color"], "blue");
            Assert.AreEqual(cSSParser.Classes["bike"]["font-size"], "20px");
        }

        [TestMethod]
        [Owner("Taldero")]
        public void CSSParserClassAndElementsTest()
        {
            TaldeRo.Common.CSSParser cSSParser = new TaldeRo.Common.CSSParser();
            cSSParser.Read(strStyles);

            Assert.AreEqual(cSSParser.StyleSheet, strStyles);

            Assert.IsNotNull(cSSParser.Styles);
            Assert.IsNotNull(cSSParser.Elements);
            Assert.IsNotNull(cSSParser.Classes);
            // Elements and classes go to their own dictionaries, but enumeration keeps all four
            // rules in one sequence in source order, which is why the classes sit at positions 2
            // and 3.
            Assert.IsTrue(cSSParser.Elements.Count == 2);
            Assert.IsTrue(cSSParser.Classes.Count == 2);

            Assert.AreEqual(cSSParser.ElementAt(0).Key, "body");
            Assert.IsTrue(cSSParser.ElementAt(0).Value.Count == 2);
            Assert.AreEqual(cSSParser.ElementAt(0).Value[0].Key, "padding");
            Assert.AreEqual(cSSParser.ElementAt(0).Value[0].Value, "1px");
            Assert.AreEqual(cSSParser.ElementAt(0).Value[1].Key, "color");
            Assert.AreEqual(cSSParser.ElementAt(0).Value[1].Value, "red");

            Assert.AreEqual(cSSParser.Elements["body"]["padding"], "1px");
            Assert.AreEqual(cSSParser.Elements["body"]["color"], "red");

            Assert.AreEqual(cSSParser.ElementAt(1).Key, "a");
            Assert.IsTrue(cSSParser.ElementAt(1).Value.Count == 2);
            Assert.AreEqual(cSSParser.ElementAt(1).Value[0].Key, "color");
            Assert.AreEqual(cSSParser.ElementAt(1).Value[0].Value, "blue");
            Assert.AreEqual(cSSParser.ElementAt(1).Value[1].Key, "font-size");
            Assert.AreEqual(cSSParser.ElementAt(1).Value[1].Value, "20px");
            Assert.IsTrue(cSSParser.ElementAt(1).Value.Count == 2);

            Assert.AreEqual(cSSParser.Elements["a"]["color"], "blue");
            Assert.AreEqual(cSSParser.Elements["a"]["font-size"], "20px");

            Assert.AreEqual(cSSParser.ElementAt(2).Key, ".car");
            Assert.IsTrue(cSSParser.ElementAt(2).Value.Count == 2);
            Assert.AreEqual(cSSParser.ElementAt(2).Value[0].Key, "padding");
            Assert.AreEqual(cSSParser.ElementAt(2).Value[0].Value, "1px");
            Assert.AreEqual(cSSParser.ElementAt(2).Value[1].Key, "color");
            Assert.AreEqual(cSSParser.ElementAt(2).Value[1].Value, "red");

            Assert.AreEqual(cSSParser.Classes["car"]["padding"], "1px");
            Assert.AreEqual(cSSParser.Classes["car"]["color"], "red");

            Assert.AreEqual(cSSParser.ElementAt(3).Key, ".bike");
            Assert.IsTrue(cSSParser.ElementAt(3).Value.Count == 2);
            Assert.AreEqual(cSSParser.ElementAt(3).Value[0].Key, "color");
            Assert.AreEqual(cSSParser.ElementAt(3).Value[0].Value, "blue");
            Assert.AreEqual(cSSParser.ElementAt(3).Value[1].Key, "font-size");
            Assert.AreEqual(cSSParser.ElementAt(3).Value[1].Value, "20px");
            Assert.IsTrue(cSSParser.ElementAt(3).Value.Count == 2);

            Assert.AreEqual(cSSParser.Classes["bike"]["color"], "blue");
            Assert.AreEqual(cSSParser.Classes["bike"]["font-size"], "20px");
        }

        [TestMethod]
        [Owner("Taldero")]
        public void PDFDocumentTest()
        {
            PDFDocument pdfDocument = new PDFDocument("Title", "Subject", "TaldeRo", " ", "css pdf", "<h1>Heading</h1><p class=\"car\">A car</p><p>Plain</p>", "h1 { color: red; } .car { font-size: 20px; }");
            byte[] pdf = pdfDocument.PDF;

            Assert.AreEqual("%PDF", System.Text.Encoding.ASCII.GetString(pdf, 0, 4));
            // A blank Creator falls back to the Author.
            Assert.AreEqual("TaldeRo", new iTextSharp.text.pdf.PdfReader(pdf).Info["Creator"]);
            // The data contract serializer writes the document, its PDF among its members, and reads
            // back one that makes the same PDF on the same page size.
            System.Runtime.Serialization.DataContractSerializer serializer = new System.Runtime.Serialization.DataContractSerializer(typeof(PDFDocument));
            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            serializer.WriteObject(stream, pdfDocument);
            StringAssert.Contains(System.Text.Encoding.UTF8.GetString(stream.ToArray()), "<PDF>JVBER");
            stream.Position = 0;
            iTextSharp.text.pdf.PdfReader copy = new iTextSharp.text.pdf.PdfReader(((PDFDocument)serializer.ReadObject(stream)).PDF);
            Assert.AreEqual("TaldeRo", copy.Info["Creator"]);
            Assert.AreEqual(pdfDocument.PageSize.Width, copy.GetPageSize(1).Width);
        }

        [TestMethod]
        [Owner("Taldero")]
        public void CSSParserRulesTest()
        {
            // The input has a value holding colons inside url(), a rule whose last declaration has
            // no semicolon, a comment between rules, a rule with no spaces at all, and a selector
            // that repeats.
            CSSParser cSSParser = new CSSParser("p { color: red; background: url(http://example.com/a.png) } /* p again */ .car{width:1px} p{color:blue}");

            // ToString writes the rules back compact, in source order, with a selector written twice kept twice.
            Assert.AreEqual("p{color:red;background:url(http://example.com/a.png);}.car{width:1px;}p{color:blue;}", cSSParser.ToString());
            // Counts three rules, so the repeated p stays a separate rule here and the comment
            // adds none.
            Assert.AreEqual(3, cSSParser.Styles.Count());
            // In the dictionaries the two p rules merge and the later value wins.
            Assert.AreEqual("blue", cSSParser.Elements["p"]["color"]);
            // The url value keeps "http:" intact, so a declaration splits into name and value at
            // its first colon only.
            Assert.AreEqual("url(http://example.com/a.png)", cSSParser.Elements["p"]["background"]);

            // Clear empties the raw text, the enumeration and both dictionaries.
            cSSParser.Clear();
            Assert.AreEqual(String.Empty, cSSParser.StyleSheet);
            Assert.IsFalse(cSSParser.Any() || cSSParser.Elements.Any() || cSSParser.Classes.Any());

            // Reading null leaves no rules and raises no exception.
            cSSParser.Read(null);
            Assert.IsFalse(cSSParser.Styles.Any());

            string path = System.IO.Path.GetTempFileName();
            System.IO.File.WriteAllText(path, strStyles);
            // The temp file is deleted once ReadCSSFile returns, and the assertions still pass, so
            // the parser holds its own copy of the text and does not read the file again.
            cSSParser.ReadCSSFile(path);
            System.IO.File.Delete(path);
            Assert.AreEqual(strStyles, cSSParser.StyleSheet);
            // The compact form drops both comments and all whitespace and ends every declaration
            // with a semicolon, and it lists only the file's four rules.
            Assert.AreEqual("body{padding:1px;color:red;}a{color:blue;font-size:20px;}.car{padding:1px;color:red;}.bike{color:blue;font-size:20px;}", cSSParser.ToString());
        }

        [TestMethod]
        [Owner("Taldero")]
        public void FixForWebTest()
        {
            // Chained as the web demo chains them, the line breaks stay whole tags.
            Assert.AreEqual("a{<br/>&nbsp;&nbsp;&nbsp;&nbsp;b:&nbsp;c;<br/>}<br/>", "a{\r\n\tb: c;\n}\r".FixLineBreakForWeb().FixTabsForWeb().FixSpaceForWeb());
        }
    }
}
