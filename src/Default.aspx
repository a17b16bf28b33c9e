<%@ Page Language="c#" %>
<%@ Import Namespace="System.Xml" %>
<%@ Register TagPrefix="tc" TagName="TreeListControl1" Src="TreeListControl1.ascx" %>
<%@ Register TagPrefix="tc" TagName="TreeListControl2" Src="TreeListControl2.ascx" %>
<script runat="server">
	// The controls read xmlDoc and xmlAttribute in their own Load, which runs after this one.
	void Page_Load(object sender, EventArgs e)
	{
		XmlDocument doc = new XmlDocument();
		doc.Load(Server.MapPath("Categories.xml"));
		_tl1.xmlDoc = _tl2.xmlDoc = doc;
		_tl1.xmlAttribute = _tl2.xmlAttribute = "name";
		_tl1.TreeLabel = "Categories";
		_tl2.TreeLabel = "Categories (arrows)";
	}
</script>
<html>
<head>
	<title>TreeCheck</title>
	<link rel="stylesheet" href="TreeCheck.css">
	<script src="TreeCheck.js"></script>
</head>
<body>
	<form runat="server">
		<tc:TreeListControl1 id="_tl1" runat="server" />
		<tc:TreeListControl2 id="_tl2" runat="server" />
		<p><input type="submit" value="Submit"></p>
	</form>
</body>
</html>
