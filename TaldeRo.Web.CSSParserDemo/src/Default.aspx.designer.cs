namespace TaldeRo.Web.CSSParserDemo
{
    public partial class Default
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.Label lblInfo;

        protected global::System.Web.UI.WebControls.LinkButton lnkParseCSSFile;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl spnOriginalCSSLength;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divOriginalCSS;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl spnParsedCSSLength;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divParsedCSS;
    }
}
