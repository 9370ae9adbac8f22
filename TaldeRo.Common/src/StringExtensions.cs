using System;

namespace TaldeRo.Common {
	/// <summary>
	/// Rewrites plain text so that it keeps its layout when shown as HTML.
	/// </summary>
	public static class StringExtensions {
		/// <summary>
		/// Line breaks become &lt;br/&gt;, written without a space so that FixSpaceForWeb leaves the tag whole.
		/// </summary>
		public static string FixLineBreakForWeb(this string value) {
			return value.Replace("\r\n", "<br/>").Replace("\n", "<br/>").Replace("\r", "<br/>");
		}
		public static string FixTabsForWeb(this string value) {
			return value.Replace("\t", "&nbsp;&nbsp;&nbsp;&nbsp;");
		}
		public static string FixSpaceForWeb(this string value) {
			return value.Replace(" ", "&nbsp;");
		}
	}
}
