namespace TreeCheck
{
	using System;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Xml;

	/// <summary>
	/// A tree of checkable nodes loaded from XML. Each node renders as one row (image, checkbox and
	/// label in the order NodeImagePosition gives) and its children as a collapsed level below it.
	/// The checkboxes are server controls, so a box checked when the form was posted comes back
	/// checked when the tree is rebuilt.
	/// </summary>
	public class TreeCheckList : WebControl, INamingContainer
	{
		#region Images
		/// <summary>Top-level node with children, collapsed / open.</summary>
		public string ImageTopExpandURL = "", ImageTopCollapseURL = "";
		/// <summary>Nested node with children, collapsed / open.</summary>
		public string ImageExpandURL = "", ImageCollapseURL = "";
		/// <summary>Top-level node without children; nested one without children; the last of its level.
		/// An empty URL renders no image.</summary>
		public string ImageTopNoExpandURL = "", ImageTeeURL = "", ImageJoinURL = "";
		/// <summary>Where the image sits beside the checkbox and label.</summary>
		public TreeCheckListImagePosition NodeImagePosition = TreeCheckListImagePosition.ImageBeforeCheck;
		#endregion

		#region Styles
		/// <summary>Class of the whole tree.</summary>
		public string TreeListCssClass = "";
		/// <summary>Class of each level of children, set while TreeLevelClassOn is true.</summary>
		public string TreeLevelCssClass = "";
		public bool TreeLevelClassOn = true;
		/// <summary>Left indent of each level of children, in pixels.</summary>
		public int ChildLeftIndent = 16;

		/// <summary>Label classes of nodes with children. The client script applies the
		/// mouse-over and search ones.</summary>
		public string ParentNodeLabelCssClass = "", ParentNodeSelectedCssClass = "",
			ParentNodeMouseOverNormalCssClass = "", ParentNodeMouseOverSelectedCssClass = "",
			ParentNodeSearchNormalCssClass = "", ParentNodeSearchSelectedCssClass = "",
			ParentNodeSearchMouseOverNormalCssClass = "", ParentNodeSearchMouseOverSelectedCssClass = "";

		/// <summary>Label classes of nodes without children, in the same roles.</summary>
		public string ChildNodeLabelCssClass = "", ChildNodeSelectedCssClass = "",
			ChildNodeMouseOverNormalCssClass = "", ChildNodeMouseOverSelectedCssClass = "",
			ChildNodeSearchNormalCssClass = "", ChildNodeSearchSelectedCssClass = "",
			ChildNodeSearchMouseOverNormalCssClass = "", ChildNodeSearchMouseOverSelectedCssClass = "";
		#endregion

		private XmlElement m_root;
		private string m_attribute;

		/// <summary>
		/// Each child element of the document element becomes a top-level node, the elements
		/// nested in it its children; a node's label is the value of the named attribute.
		/// </summary>
		public void LoadXml(XmlDocument doc, string attribute)
		{
			m_root = doc.DocumentElement;
			m_attribute = attribute;
			Controls.Clear();
			foreach (XmlNode node in m_root.SelectNodes(".//*"))
			{
				HtmlInputCheckBox box = new HtmlInputCheckBox();
				// Stable IDs in document order, so post data finds the same box on every request.
				box.ID = "n" + Controls.Count;
				box.Attributes["onclick"] = "treeCheck(this)";
				Controls.Add(box);
			}
		}

		/// <summary>
		/// Renders the tree; the client script reads the class names of each label from its
		/// "css" attribute, in the order label, selected, mouse-over normal and selected,
		/// search normal and selected, search mouse-over normal and selected.
		/// </summary>
		protected override void Render(HtmlTextWriter writer)
		{
			writer.Write("<div id=\"{0}\" class=\"{1}\">", ClientID, TreeListCssClass);
			int index = 0;
			if (m_root != null)
				RenderLevel(writer, m_root, true, ref index);
			writer.Write("</div>");
		}

		private void RenderLevel(HtmlTextWriter writer, XmlElement parent, bool top, ref int index)
		{
			XmlNodeList nodes = parent.SelectNodes("*");
			for (int i = 0; i < nodes.Count; i++)
			{
				XmlElement node = (XmlElement)nodes[i];
				HtmlInputCheckBox box = (HtmlInputCheckBox)Controls[index++];
				bool hasChildren = node.SelectSingleNode("*") != null;
				string image, toggle = null;
				if (hasChildren)
				{
					image = top ? ImageTopExpandURL : ImageExpandURL;
					toggle = image + "|" + (top ? ImageTopCollapseURL : ImageCollapseURL);
				}
				else
					image = top ? ImageTopNoExpandURL : (i == nodes.Count - 1 ? ImageJoinURL : ImageTeeURL);

				string[] css = hasChildren
					? new string[] {ParentNodeLabelCssClass, ParentNodeSelectedCssClass,
						ParentNodeMouseOverNormalCssClass, ParentNodeMouseOverSelectedCssClass,
						ParentNodeSearchNormalCssClass, ParentNodeSearchSelectedCssClass,
						ParentNodeSearchMouseOverNormalCssClass, ParentNodeSearchMouseOverSelectedCssClass}
					: new string[] {ChildNodeLabelCssClass, ChildNodeSelectedCssClass,
						ChildNodeMouseOverNormalCssClass, ChildNodeMouseOverSelectedCssClass,
						ChildNodeSearchNormalCssClass, ChildNodeSearchSelectedCssClass,
						ChildNodeSearchMouseOverNormalCssClass, ChildNodeSearchMouseOverSelectedCssClass};

				writer.Write("<div>");
				if (NodeImagePosition == TreeCheckListImagePosition.ImageBeforeCheck)
					RenderImage(writer, image, toggle);
				box.RenderControl(writer);
				if (NodeImagePosition == TreeCheckListImagePosition.ImageAfterCheck)
					RenderImage(writer, image, toggle);
				writer.Write("<label for=\"{0}\" class=\"{1}\" css=\"{2}\" onmouseover=\"treeOver(this, true)\" onmouseout=\"treeOver(this, false)\">{3}</label>",
					box.ClientID, css[box.Checked ? 1 : 0], String.Join(",", css),
					HttpUtility.HtmlEncode(node.GetAttribute(m_attribute)));
				if (NodeImagePosition == TreeCheckListImagePosition.ImageAfterLabel)
					RenderImage(writer, image, toggle);
				writer.Write("</div>");

				if (hasChildren)
				{
					writer.Write("<div{0} style=\"display:none;margin-left:{1}px\">",
						TreeLevelClassOn ? " class=\"" + TreeLevelCssClass + "\"" : "", ChildLeftIndent);
					RenderLevel(writer, node, false, ref index);
					writer.Write("</div>");
				}
			}
		}

		/// <summary>
		/// An image that can open its level carries both URLs in its "toggle" attribute.
		/// </summary>
		private void RenderImage(HtmlTextWriter writer, string url, string toggle)
		{
			if (url.Length == 0)
				return;
			writer.Write("<img src=\"{0}\"", url);
			if (toggle != null)
				writer.Write(" toggle=\"{0}\" onclick=\"treeToggle(this)\"", toggle);
			writer.Write(">");
		}
	}
}
