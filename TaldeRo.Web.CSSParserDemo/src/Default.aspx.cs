/*
 * Reads a stylesheet from the site root with CSSParser when the link button is clicked, then shows
 * its raw text beside the parsed output, with each one's character length.
 */
using System;

using TaldeRo.Common;

namespace TaldeRo.Web.CSSParserDemo
{
    public partial class Default : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // The handler is attached on every load, including postbacks, so the click raised
            // during that postback finds a subscriber.
            lnkParseCSSFile.Click += new EventHandler(lnkParseCSSFile_Click);
        }

        private void lnkParseCSSFile_Click(object sender, EventArgs e)
        {
            CSSParser objCSSParser = new CSSParser();
            objCSSParser.ReadCSSFile(Server.MapPath("~/CSSParserStyle.css"));
            divOriginalCSS.InnerHtml = objCSSParser.StyleSheet.FixLineBreakForWeb().FixTabsForWeb().FixSpaceForWeb();
            divParsedCSS.InnerHtml = objCSSParser.ToString();
            spnOriginalCSSLength.InnerText = objCSSParser.StyleSheet.Length.ToString();
            // The parsed length counts the ToString output, while the original length counts the
            // stylesheet before the FixLineBreakForWeb, FixTabsForWeb and FixSpaceForWeb
            // conversions.
            spnParsedCSSLength.InnerText = divParsedCSS.InnerHtml.Length.ToString();
        }
    }
}
