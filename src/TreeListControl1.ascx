<%@ Control Language="c#" AutoEventWireup="false" Inherits="TreeCheck.TreeListControl1" %>
<div class="treeControl">
	<h3><%= Server.HtmlEncode(TreeLabel) %></h3>
	<div id="SelTreeSearch" runat="server"></div>
	<div id="SelTreeLabels" runat="server"></div>
	<div id="SelTreeArea" runat="server"></div>
	<asp:Label id="lblTotCategories" runat="server" /> <asp:Label id="lblTotSelections" runat="server" />
	<div id="TreeSelections1"></div>
</div>
