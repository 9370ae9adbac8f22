/*
 * Renders an HTML string styled by a CSS string into PDF bytes with iTextSharp, and marks page
 * layout and metadata for XML, SOAP and data contract serialization. Each read of the PDF property
 * runs the whole pipeline anew. The CSS is parsed, element rules become tag styles and class rules
 * become named styles, the HTML is parsed against that sheet, and the resulting elements are
 * written to an in-memory document. A small extension supplies a fallback for null or blank
 * values, used here for the creator.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using iTextSharp.text;
using iTextSharp.text.pdf;
using iTextSharp.text.html.simpleparser;

namespace TaldeRo.Common {
	[Serializable]
	[XmlRootAttribute(Namespace = "http://www.docgen.example",
		DataType = "PDFDocument", IsNullable = true)]
	[SoapType(TypeName="PDFDocument", IncludeInSchema=true, 
		Namespace="http://www.docgen.example")]
	[DataContract]
	public class PDFDocument : IPDFDocument {
		public const string MIMETYPE = @"application/pdf";
		[XmlElement][SoapElement]
		public Rectangle PageSize { get; set; }
		// The data contract serializer cannot take iTextSharp's Rectangle, so the page size goes as its corners.
		[DataMember(Name = "PageSize")]
		private float[] PageSizeCorners {
			// Corners follow the order the Rectangle constructor takes them back (lower-left x, y,
			// then upper-right x, y), so a round trip keeps the size; the setter needs at least
			// four entries.
			get { return new float[] { PageSize.Left, PageSize.Bottom, PageSize.Right, PageSize.Top }; }
			set { PageSize = new Rectangle(value[0], value[1], value[2], value[3]); }
		}
		[DataMember]
		[SoapElement][XmlElement]
		public float LeftMargin { get; set; }
		[DataMember]
		[XmlElement][SoapElement]
		public float RightMargin { get; set; }
		[DataMember]
		[SoapElement][XmlElement]
		public float TopMargin { get; set; }
		[DataMember]
		[SoapElement][XmlElement]
		public float BottomMargin { get; set; }
		[DataMember]
		[SoapElement][XmlElement]
		public string Title { get; set; }
		[DataMember]
		[SoapElement][XmlElement]
		public string Subject { get; set; }
		[DataMember]
		[SoapElement][XmlElement]
		public string Creator { get; set; }
		[DataMember]
		[XmlElement][SoapElement]
		public string Author { get; set; }
		[DataMember]
		[SoapElement][XmlElement]
		public string KeyWords { get; set; }
		[DataMember]
		[XmlElement][SoapElement]
		public string CSS { get; set; }
		[DataMember]
		[SoapElement][XmlElement]
		public string HTMLContent { get; set; }
		[DataMember]
		[SoapElement][XmlElement]
		public byte[] PDF {
			get {
				byte[] ReturnData = null;
				using (MemoryStream ms = new MemoryStream()) {
					using (Document doc = new Document(PageSize, LeftMargin, RightMargin, TopMargin, BottomMargin)) {
						using (StringReader sr = new StringReader(HTMLContent)) {
							StyleSheet SS = new StyleSheet();
							List<IElement> HTMLElements = null;
							// All styles are loaded into the sheet before ParseToList, which takes
							// the filled sheet as its input.
							ICSSParser Parser = new CSSParser(CSS);
							foreach (KeyValuePair<string, Dictionary<string, string>> StyleItem in Parser.Elements) {
								SS.LoadTagStyle(StyleItem.Key, new System.util.NullValueDictionary<string, string>(StyleItem.Value));
							}
							foreach (KeyValuePair<string, Dictionary<string, string>> StyleItem in Parser.Classes) {
								SS.LoadStyle(StyleItem.Key, new System.util.NullValueDictionary<string, string>(StyleItem.Value));
							}
							HTMLElements = HtmlWorker.ParseToList(sr, SS);
							// The writer is bound to the memory stream before Open so that
							// everything added afterwards lands in it.
							PdfWriter.GetInstance(doc, ms);
							doc.Open();
							doc.AddTitle(Title);
							doc.AddSubject(Subject);
							doc.AddAuthor(Author);
							// A blank creator falls back to the author: Creator " " with Author
							// "Reports" gives creator "Reports".
							doc.AddCreator(Creator.Default(Author));
							doc.AddCreationDate();
							doc.AddKeywords(KeyWords);
							doc.NewPage();
							for (int i = 0; i < HTMLElements.Count; i++) { doc.Add(HTMLElements[i]); }
							doc.Close();
						}
						// Bytes are taken after Close, once the writer has finished the file;
						// MemoryStream.ToArray still works on a closed stream.
						ReturnData = ms.ToArray();
					}
				}
				return ReturnData;
			}
			// The data contract serializer needs a setter; the PDF is made anew from the other members.
			private set { }
		}
		public PDFDocument() {
			// Page size and margins default to A4 and 80/50/30/65 points.
			PageSize = iTextSharp.text.PageSize.A4;
			LeftMargin = 80;
			RightMargin = 50;
			TopMargin = 30;
			BottomMargin = 65;
		}
		/// <summary>
		/// Chains to the parameterless constructor so layout defaults are set before the content
		/// fields.
		/// </summary>
		public PDFDocument(string Title, string Subject, string Author, string Creator, string KeyWords, string HTMLContent, string CSS) : this() {
			this.Title = Title;
			this.Subject = Subject;
			this.Author = Author;
			this.Creator = Creator;
			this.KeyWords = KeyWords;
			this.HTMLContent = HTMLContent;
			this.CSS = CSS;
		}
	}
	public static class GenericExtensions {
		public static T Default<T>(this T value, T DefaultValue) {
			// For non-nullable value types this check is never true, so only strings get the extra
			// blank test: "  ".Default("x") gives "x".
			if (value == null) { return DefaultValue; }
			if (typeof(T) == typeof(string)) {
				if (string.IsNullOrWhiteSpace(value as string)) { return DefaultValue; }
			}
			return value;
		}
	}
	public interface IPDFDocument {
		iTextSharp.text.Rectangle PageSize { get; set; }
		float LeftMargin { get; set; }
		float RightMargin { get; set; }
		float TopMargin { get; set; }
		float BottomMargin { get; set; }
		string Title { get; set; }
		string Subject { get; set; }
		string Creator { get; set; }
		string Author { get; set; }
		string KeyWords { get; set; }
		string CSS { get; set; }
		string HTMLContent { get; set; }
		byte[] PDF { get; }
	}
}
