<%@ Control Language="c#" AutoEventWireup="false" Inherits="TreeCheck.TreeListControl2" %>
<div class="T2_control">
	<h3><%= Server.HtmlEncode(TreeLabel) %></h3>
	<div id="TreeSearch2" runat="server"></div>
	<div id="TreeInfo2" runat="server"></div>
	<div id="TreeArea2" runat="server"></div>
	<div id="TreeSelections2"></div>
</div>
