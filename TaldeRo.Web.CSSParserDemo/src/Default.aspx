<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Default.aspx.cs" Inherits="TaldeRo.Web.CSSParserDemo.Default" %>
<!DOCTYPE html>
<html>
<head>
    <title>TaldeRo CSS Parser Demo</title>
    <link rel="stylesheet" href="CSSParserStyle.css" />
</head>
<body>
    <form id="form1" runat="server">
        <h1>TaldeRo CSS Parser Demo</h1>
        <p><asp:Label ID="lblInfo" runat="server" Text="Reads CSSParserStyle.css, parses it with TaldeRo.Common.CSSParser and shows the sheet before and after." /></p>
        <p><asp:LinkButton ID="lnkParseCSSFile" runat="server" Text="Parse CSS file" /></p>
        <h2>Original CSS (<span id="spnOriginalCSSLength" runat="server"></span> characters)</h2>
        <div id="divOriginalCSS" class="css" runat="server"></div>
        <h2>Parsed CSS (<span id="spnParsedCSSLength" runat="server"></span> characters)</h2>
        <div id="divParsedCSS" class="css" runat="server"></div>
    </form>
</body>
</html>
