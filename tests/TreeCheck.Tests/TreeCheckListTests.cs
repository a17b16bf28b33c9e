/*
 * Builds a TreeCheckList over a fixed XML with two top-level nodes and four nested ones, renders
 * it to a string and reads the markup back with regular expressions. Each test takes a fresh tree
 * from NewTree, changes public fields or box states, then renders again; one tree can render
 * repeatedly because Render restarts its box index at zero.
 */
namespace TreeCheck.Tests
{
	using System;
	using System.IO;
	using System.Text.RegularExpressions;
	using System.Web.UI;
	using System.Web.UI.HtmlControls;
	using System.Xml;
	using Xunit;

	/// <summary>
	/// Renders TreeCheckList from a small three-level XML and reads the rows back.
	/// </summary>
	public class TreeCheckListTests
	{
		private static TreeCheckList NewTree()
		{
			TreeCheckList tree = new TreeCheckList();
			tree.ID = "t";
			tree.ImageTopExpandURL = "topexpand.gif";
			tree.ImageTopCollapseURL = "topcollapse.gif";
			tree.ImageExpandURL = "expand.gif";
			tree.ImageCollapseURL = "collapse.gif";
			tree.ImageTopNoExpandURL = "toptee.gif";
			tree.ImageTeeURL = "tee.gif";
			tree.ImageJoinURL = "join.gif";
			XmlDocument doc = new XmlDocument();
			// Document order gives boxes n0 Books, n1 Fiction, n2 Crime, n3 Poetry, n4 Drama and
			// n5 Games, the same order RenderLevel walks, so box IDs line up with rows.
			doc.LoadXml("<c><c n='Books'><c n='Fiction'><c n='Crime'/></c><c n='Poetry'/><c n='Drama'/></c><c n='Games'/></c>");
			tree.LoadXml(doc, "n");
			return tree;
		}

		private static string Render(TreeCheckList tree)
		{
			StringWriter text = new StringWriter();
			tree.RenderControl(new HtmlTextWriter(text));
			return text.ToString();
		}

		/// <summary>Each row as "image label", or "- label" where it has no image.</summary>
		private static string Rows(TreeCheckList tree)
		{
			string rows = "";
			foreach (Match row in Regex.Matches(Render(tree), "<div>(?:<img src=\"([^\"]*)\"[^>]*>)?<input[^>]*><label[^>]*>([^<]*)</label></div>"))
				rows += (row.Groups[1].Success ? row.Groups[1].Value : "-") + " " + row.Groups[2].Value + ";";
			return rows;
		}

		[Fact]
		public void ImagesFollowLevelChildrenAndLastLeaf()
		{
			TreeCheckList tree = NewTree();
			// Crime is Fiction's only child, so it is last and gets join; Poetry is second of
			// three and gets tee; Fiction has children, so it takes expand whatever its position.
			Assert.Equal("topexpand.gif Books;expand.gif Fiction;join.gif Crime;tee.gif Poetry;join.gif Drama;toptee.gif Games;", Rows(tree));
			Assert.Contains("<img src=\"topexpand.gif\" toggle=\"topexpand.gif|topcollapse.gif\" onclick=\"treeToggle(this)\">", Render(tree));
			Assert.Contains("<img src=\"expand.gif\" toggle=\"expand.gif|collapse.gif\"", Render(tree));

			// An empty URL drops the img tag, which Rows shows as a dash.
			tree.ImageTopNoExpandURL = "";
			tree.ImageTeeURL = "";
			Assert.Equal("topexpand.gif Books;expand.gif Fiction;join.gif Crime;- Poetry;join.gif Drama;- Games;", Rows(tree));
		}

		[Theory]
		[InlineData(TreeCheckListImagePosition.ImageBeforeCheck, "img input label")]
		[InlineData(TreeCheckListImagePosition.ImageAfterCheck, "input img label")]
		[InlineData(TreeCheckListImagePosition.ImageAfterLabel, "input label img")]
		public void NodeImagePositionOrdersTheRow(TreeCheckListImagePosition position, string order)
		{
			TreeCheckList tree = NewTree();
			tree.NodeImagePosition = position;
			string row = Regex.Match(Render(tree), "<div id=\"t\" class=\"\"><div>(.*?)</div>").Groups[1].Value;
			// Each tag collapses to its name, and the label's text and closing tag go with it, so
			// the Books row becomes, for example, "img input label".
			Assert.Equal(order, Regex.Replace(row, "<(\\w+)[^>]*>([^<]*</label>)?", "$1 ").Trim());
		}

		[Fact]
		public void LevelsAreCollapsedIndentedAndClassedWhileTheClassIsOn()
		{
			TreeCheckList tree = NewTree();
			tree.TreeListCssClass = "list";
			tree.TreeLevelCssClass = "level";
			Assert.StartsWith("<div id=\"t\" class=\"list\"><div>", Render(tree));
			// Only Books and Fiction have children, so two nested levels are written.
			Assert.Equal(2, Regex.Matches(Render(tree), "<div class=\"level\" style=\"display:none;margin-left:16px\">").Count);

			tree.TreeLevelClassOn = false;
			tree.ChildLeftIndent = 0;
			Assert.Equal(2, Regex.Matches(Render(tree), "<div style=\"display:none;margin-left:0px\">").Count);
		}

		[Fact]
		public void LabelsTakeParentOrChildClassesAndSelectedWhileChecked()
		{
			TreeCheckList tree = NewTree();
			tree.ParentNodeLabelCssClass = "pl";
			tree.ParentNodeSelectedCssClass = "ps";
			tree.ParentNodeSearchMouseOverSelectedCssClass = "psos";
			tree.ChildNodeLabelCssClass = "cl";
			tree.ChildNodeSelectedCssClass = "cs";
			((HtmlInputCheckBox)tree.FindControl("n0")).Checked = true;
			((HtmlInputCheckBox)tree.FindControl("n2")).Checked = true;
			string html = Render(tree);
			// Books is n0 and checked, so it shows the selected class; the css list always holds
			// eight entries, empty where unset.
			Assert.Contains("<label for=\"t_n0\" class=\"ps\" css=\"pl,ps,,,,,,psos\"", html);
			Assert.Contains("<label for=\"t_n1\" class=\"pl\"", html);
			// Crime is a leaf, so the child classes apply although it sits two levels down.
			Assert.Contains("<label for=\"t_n2\" class=\"cs\" css=\"cl,cs,,,,,,\"", html);
			Assert.Contains("<label for=\"t_n3\" class=\"cl\"", html);
		}
	}
}
