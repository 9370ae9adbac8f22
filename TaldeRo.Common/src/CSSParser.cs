using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace TaldeRo.Common {
	/// <summary>
	/// Reads a style sheet into its rules, in source order: each selector with its property and
	/// value pairs in declared order. Comments are dropped and names and values are trimmed.
	/// </summary>
	public class CSSParser : ICSSParser {
		private readonly List<KeyValuePair<String, List<KeyValuePair<String, string>>>> styles = new List<KeyValuePair<String, List<KeyValuePair<String, string>>>>();
		public string StyleSheet { get; set; }
		public IEnumerable<KeyValuePair<String, List<KeyValuePair<String, string>>>> Styles { get { return styles; } }
		public Dictionary<String, Dictionary<String, string>> Classes { get; } = new Dictionary<String, Dictionary<String, string>>();
		public Dictionary<String, Dictionary<String, string>> Elements { get; } = new Dictionary<String, Dictionary<String, string>>();

		public CSSParser() { }
		public CSSParser(string CascadingStyleSheet) {
			Read(CascadingStyleSheet);
		}
		public void Clear() {
			StyleSheet = string.Empty;
			styles.Clear();
			Classes.Clear();
			Elements.Clear();
		}
		/// <summary>
		/// Each rule "selector { name: value; ... }" becomes one entry. A declaration splits at its
		/// first colon only, so a value such as url(http://...) stays whole.
		/// </summary>
		public void Read(string CascadingStyleSheet) {
			Clear();
			StyleSheet = CascadingStyleSheet;
			if (string.IsNullOrEmpty(CascadingStyleSheet)) { return; }
			string Uncommented = Regex.Replace(CascadingStyleSheet, @"/\*.*?\*/", string.Empty, RegexOptions.Singleline);
			foreach (Match Rule in Regex.Matches(Uncommented, @"([^{}]+)\{([^}]*)\}")) {
				string Selector = Rule.Groups[1].Value.Trim();
				List<KeyValuePair<String, string>> Properties = new List<KeyValuePair<String, string>>();
				foreach (string Declaration in Rule.Groups[2].Value.Split(';')) {
					int Colon = Declaration.IndexOf(':');
					if (Colon < 0) { continue; }
					Properties.Add(new KeyValuePair<String, string>(Declaration.Substring(0, Colon).Trim(), Declaration.Substring(Colon + 1).Trim()));
				}
				styles.Add(new KeyValuePair<String, List<KeyValuePair<String, string>>>(Selector, Properties));
				// A selector written twice merges in the dictionaries, the later value winning.
				bool IsClass = Selector.StartsWith(".");
				Dictionary<String, Dictionary<String, string>> Rules = IsClass ? Classes : Elements;
				string Name = IsClass ? Selector.Substring(1) : Selector;
				Dictionary<String, string> Merged;
				if (!Rules.TryGetValue(Name, out Merged)) { Rules[Name] = Merged = new Dictionary<String, string>(); }
				foreach (KeyValuePair<String, string> Property in Properties) { Merged[Property.Key] = Property.Value; }
			}
		}
		public void ReadCSSFile(string Path) {
			Read(File.ReadAllText(Path));
		}
		/// <summary>
		/// The rules written back as compact CSS, selector{name:value;} one after another.
		/// </summary>
		public override string ToString() {
			return string.Concat(styles.Select(Style => Style.Key + "{" + string.Concat(Style.Value.Select(Property => Property.Key + ":" + Property.Value + ";")) + "}"));
		}
		public IEnumerator<KeyValuePair<String, List<KeyValuePair<String, string>>>> GetEnumerator() {
			return styles.GetEnumerator();
		}
		IEnumerator IEnumerable.GetEnumerator() {
			return GetEnumerator();
		}
	}
}
