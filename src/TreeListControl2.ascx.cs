/*
 * Builds a second, differently styled tree check list with its own browser-side search bar,
 * following the same steps as the first tree control. Page_Load is attached in OnInit. It sets
 * arrow images, places the node image after the checkbox, applies the T2_ classes, loads the tree
 * from xmlDoc and xmlAttribute, and adds it to TreeArea2. It then registers a script pairing the
 * tree's client id with 'TreeSelections2' and adds a text box, a search anchor and a hidden
 * find-next anchor to TreeSearch2. Last it builds their onclick handlers, which also pass
 * TreeInfo2's client id.
 */
namespace TreeCheck
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Xml;
	using System.Data.SqlClient;



	public class TreeListControl2 : System.Web.UI.UserControl
    {
		/// <summary>
		/// Differs from the first control's '_tl1', so the two naming containers give their
		/// children distinct client ids when they share a parent.
		/// </summary>
		private const string c_TREELISTID = "_tl2";

        /// <summary>
        /// Must be assigned by the host before Load, as Page_Load hands both fields to LoadXml.
        /// </summary>
        public XmlDocument xmlDoc;
        public string xmlAttribute;
        public string TreeLabel="";

        protected System.Web.UI.HtmlControls.HtmlGenericControl TreeSearch2;
        protected System.Web.UI.HtmlControls.HtmlGenericControl TreeArea2;
        protected System.Web.UI.HtmlControls.HtmlGenericControl TreeInfo2;
        

		public TreeListControl2 ()
		{
			// Set the user control id to compare with the tree check list ids
			this.ID = c_TREELISTID;
		}
		private void Page_Load(object sender, System.EventArgs e)
		{
            
			TreeCheckList treeList;
			treeList = new TreeCheckList ();

			// Configure the tree check list
			treeList.ImageTopExpandURL = "tree_arrow_expand2.gif";
			treeList.ImageTopCollapseURL = "tree_arrow_collapse2.gif";
			// The same arrow images serve top-level and nested nodes, so every level expands and
			// collapses with one look.
			treeList.ImageExpandURL = "tree_arrow_expand2.gif";		
			treeList.ImageCollapseURL = "tree_arrow_collapse2.gif";	
			treeList.ImageJoinURL = "tree_join.gif";
			treeList.ImageTopNoExpandURL = "";
			treeList.ImageTeeURL = "";
			// The first control leaves this property unset.
			treeList.NodeImagePosition = TreeCheckListImagePosition.ImageAfterCheck;

			treeList.TreeListCssClass = "T2_tree";
			treeList.TreeLevelCssClass = "T2_level";
	
			// Styles for the parent nodes
			treeList.ParentNodeLabelCssClass = "T2_treeParentLabel";
			treeList.ParentNodeSelectedCssClass = "T2_treeParentSel";            
			treeList.ParentNodeMouseOverNormalCssClass = "T2_treeParentNormalOver";
			treeList.ParentNodeMouseOverSelectedCssClass = "T2_treeParentSelectOver";

			treeList.ParentNodeSearchNormalCssClass = "T2_treeParentSearchNormal";
			treeList.ParentNodeSearchSelectedCssClass = "T2_treeParentSearchSelect";
			treeList.ParentNodeSearchMouseOverNormalCssClass = "T2_treeParentSearchNormalOver";
			treeList.ParentNodeSearchMouseOverSelectedCssClass = "T2_treeParentSearchSelectOver";

			treeList.ChildNodeLabelCssClass = "T2_treeChildLabel";
			treeList.ChildNodeSelectedCssClass = "T2_treeChildSel";            
			treeList.ChildNodeMouseOverNormalCssClass = "T2_treeChildMouseOverNormal";
			treeList.ChildNodeMouseOverSelectedCssClass = "T2_treeChildMouseOverSelect";

			treeList.ChildNodeSearchNormalCssClass="T2_treeChildSearchNormal";
			treeList.ChildNodeSearchSelectedCssClass="T2_treeChildSearchSelect";
			treeList.ChildNodeSearchMouseOverNormalCssClass="T2_treeChildSearchNormalOver";
			treeList.ChildNodeSearchMouseOverSelectedCssClass ="T2_treeChildSearchSelectOver";
            
			// Child nodes get no left indent here, while the first control leaves ChildLeftIndent
			// unset.
			treeList.ChildLeftIndent=0;

			// Load the tree content and style
			
			
			treeList.LoadXml(this.xmlDoc, this.xmlAttribute);

			// Add the treelist to the control's html
			try
			{
				// A failure while adding is passed on, so the page does not render without the tree.
				TreeArea2.Controls.Add(treeList);
			}
			catch(Exception)
			{
				throw;
			}
	
		   string insertJs="<script language='javascript'>tmpSelectionDisplayDivs.put('"
				+ treeList.ClientID + "', 'TreeSelections2');</script>";
		  // The key 'TreeListC2' differs from the first control's 'TreeListC1', so both blocks
		  // render when both controls share a page. A repeated key would be emitted only once.
		  Page.RegisterClientScriptBlock("TreeListC2",insertJs);


			// Unlike the first control, no label image comes before the text box.
			System.Web.UI.WebControls.TextBox searchText = new System.Web.UI.WebControls.TextBox();
			searchText.ID = treeList.ClientID + "txtSearch";
			searchText.CssClass = "T2_searchText";
			searchText.EnableViewState = false;
			searchText.MaxLength = 50;
			// Typing never posts back, so the search runs only through the anchor's client-side
			// onclick.
			searchText.AutoPostBack = false;
			TreeSearch2.Controls.Add(searchText);

			string buttonImage="btn_small_search.gif";                          
			string buttonHover="btn_small_search_hvr.gif";

			System.Web.UI.WebControls.Image imgSearchButton = new System.Web.UI.WebControls.Image();
			imgSearchButton.CssClass = "searchButton";
			imgSearchButton.ImageUrl = buttonImage;
            imgSearchButton.ImageAlign = ImageAlign.AbsBottom;
			imgSearchButton.Attributes.Add("onmouseover","this.src='" + buttonHover + "'; style.cursor='pointer'; ");
			imgSearchButton.Attributes.Add("onmouseout","this.src='" + buttonImage + "'; style.cursor='default'; ");

			HtmlAnchor btnSearch = new HtmlAnchor();
			btnSearch.ID = treeList.ClientID + "btnSearch";
			btnSearch.Controls.Add(imgSearchButton);
			TreeSearch2.Controls.Add(btnSearch);

			string defaultNextImage = "btn_rightarrow_search.gif";  
			// Equal to the default image, so hovering only switches the cursor.
			string nextHover="btn_rightarrow_search.gif";

			System.Web.UI.WebControls.Image imgNextButton = new System.Web.UI.WebControls.Image();
			imgNextButton.CssClass = "searchNext";
			imgNextButton.ImageUrl = defaultNextImage;
            imgNextButton.ToolTip="Find Next";
            imgNextButton.ImageAlign = ImageAlign.AbsBottom;
			imgNextButton.Attributes.Add("onmouseover","this.src='" + nextHover + "'; style.cursor='pointer'; ");
			imgNextButton.Attributes.Add("onmouseout","this.src='" + defaultNextImage + "'; style.cursor='default'; ");
			
			HtmlAnchor btnNext = new HtmlAnchor();
			btnNext.ID = treeList.ClientID + "btnNext";
			// Hidden at first, and the server never reveals it, which leaves that to the client
			// script that receives its id.
			btnNext.Attributes.CssStyle.Add("visibility","hidden");
			btnNext.Controls.Add(imgNextButton);
			TreeSearch2.Controls.Add(btnNext);

			// Built only after every control is added, so each ClientID read here is final.
			// TreeInfo2 fills the last slot that SelTreeLabels fills in the first control.
			string onclickMethodSearch = "event.cancelBubble = true; variableSearch(event, '"
				+ treeList.ClientID + "', '"
				+ searchText.ClientID + "', '"
				+ btnSearch.ClientID + "', '"
				+ btnNext.ClientID + "', '"
				+ TreeInfo2.ClientID + "');"; 			
			btnSearch.Attributes.Add("onclick", onclickMethodSearch);

			string onclickMethodNext = "event.cancelBubble = true; variableNext(event, '"
				+ treeList.ClientID + "', '"
				+ searchText.ClientID + "', '"
				+ btnSearch.ClientID + "', '"
				+ btnNext.ClientID + "', '"
				+ TreeInfo2.ClientID + "');";
			btnNext.Attributes.Add("onclick", onclickMethodNext);
		}

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			// Page_Load is attached during Init, before Load is raised.
			base.OnInit(e);
		}
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.Load += new System.EventHandler(this.Page_Load);  		
		}

		#endregion
    }

}
