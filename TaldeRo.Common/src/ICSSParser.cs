/*
 * Declares a stylesheet parser that enumerates selectors with their property lists, exposes the
 * parsed rules split into class and element dictionaries, and reads from text or a file.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections;
using System.IO;
using System.Xml.Serialization;

namespace TaldeRo.Common {
	public interface ICSSParser : IEnumerable<KeyValuePair<String, List<KeyValuePair<String, string>>>> {
		string StyleSheet { get; set; }
		IEnumerable<KeyValuePair<String, List<KeyValuePair<String, string>>>> Styles { get; }
		Dictionary<String, Dictionary<String, string>> Classes { get; }
		Dictionary<String, Dictionary<String, string>> Elements { get; }
		void Clear();
		void Read(string CascadingStyleSheet);
		void ReadCSSFile(string Path);
	}
}
