/*
 * Builds one tree check list per request inside a user control and wires a browser-side search bar
 * to it. Page_Load is attached in OnInit. It styles a TreeCheckList, fills it from the host-set
 * xmlDoc and xmlAttribute, and adds it to SelTreeArea. It then registers a script that pairs the
 * tree's client id with 'TreeSelections1'. Next it builds a text box, a search anchor and a hidden
 * find-next anchor in SelTreeSearch. Last come the anchors' onclick handlers, which carry the
 * client ids of the tree, text box, anchors and SelTreeLabels. They are built last because client
 * ids are only final once every control sits in the page tree.
 */
namespace TreeCheck
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Xml;
	using System.Data.SqlClient;

	public class TreeListControl1 : System.Web.UI.UserControl
    {
		/// <summary>
		/// A user control is a naming container, so this fixed ID becomes part of every child's
		/// client id. That keeps this tree's ids apart from those of the second control, whose ID
		/// is '_tl2', when both share a parent.
		/// </summary>
		private const string c_TREELISTID = "_tl1";

        protected System.Web.UI.WebControls.Label lblTotCategories;
        protected System.Web.UI.WebControls.Label lblTotSelections;
        protected System.Web.UI.HtmlControls.HtmlGenericControl SelTreeArea;
		protected System.Web.UI.HtmlControls.HtmlGenericControl SelTreeSearch;

        /// <summary>
        /// Must be set by the hosting page before Load, since Page_Load passes it, with
        /// xmlAttribute, straight to TreeCheckList.LoadXml.
        /// </summary>
        public XmlDocument xmlDoc;
        public string xmlAttribute;
        public string TreeLabel="";

        protected System.Web.UI.HtmlControls.HtmlGenericControl SelTreeLabels;

		public TreeListControl1 ()
		{
			// Set the user control id to compare with the tree check list ids
			this.ID = c_TREELISTID;
		}
		private void Page_Load(object sender, System.EventArgs e)
		{
            // Both totals are reset on every load, postbacks included, since nothing here checks
            // IsPostBack.
            lblTotCategories.Text = "";
            lblTotSelections.Text = "";
			// A fresh tree is built on every request, because controls added in code are not
			// recreated by the framework between requests.
			TreeCheckList treeList;
			treeList = new TreeCheckList ();

			// Configure the tree check list
			treeList.ImageTopExpandURL = "tree_topexpand.gif";
			treeList.ImageTopCollapseURL = "tree_topcollapse.gif";
			treeList.ImageExpandURL = "tree_expand.gif";		
			treeList.ImageCollapseURL = "tree_collapse.gif";
			treeList.ImageJoinURL = "tree_join.gif";
			treeList.ImageTopNoExpandURL = "tree_toptee.gif";
			treeList.ImageTeeURL = "tree_tee.gif";

			treeList.TreeLevelClassOn = false;
	
			// Styles for the parent nodes
			treeList.ParentNodeLabelCssClass = "treeParentLabel";
			treeList.ParentNodeSelectedCssClass = "treeParentSel";            
			treeList.ParentNodeMouseOverNormalCssClass = "treeParentNormalOver";
			treeList.ParentNodeMouseOverSelectedCssClass = "treeParentSelectOver";

			treeList.ParentNodeSearchNormalCssClass = "treeParentSearchNormal";
			treeList.ParentNodeSearchSelectedCssClass = "treeParentSearchSelect";
			treeList.ParentNodeSearchMouseOverNormalCssClass = "treeParentSearchNormalOver";
			treeList.ParentNodeSearchMouseOverSelectedCssClass = "treeParentSearchSelectOver";

			// Styles for the child nodes
			treeList.ChildNodeLabelCssClass = "treeChildLabel";
			treeList.ChildNodeSelectedCssClass = "treeChildSel";            
			treeList.ChildNodeMouseOverNormalCssClass = "treeChildMouseOverNormal";
			treeList.ChildNodeMouseOverSelectedCssClass = "treeChildMouseOverSelect";

			treeList.ChildNodeSearchNormalCssClass="treeChildSearchNormal";
			treeList.ChildNodeSearchSelectedCssClass="treeChildSearchSelect";
			treeList.ChildNodeSearchMouseOverNormalCssClass="treeChildSearchNormalOver";
			treeList.ChildNodeSearchMouseOverSelectedCssClass ="treeChildSearchSelectOver";

			// Load the tree content and style
			treeList.LoadXml(this.xmlDoc, this.xmlAttribute);

			// Add the treelist to the control's html
			try
			{
				// An exception from adding the tree is passed on: without the tree in SelTreeArea,
				// the script and search IDs below would lack the naming-container prefix.
				SelTreeArea.Controls.Add(treeList);
			}
			catch(Exception)
			{       
				throw;
			}

		    // The key 'TreeListC1' differs from the second control's 'TreeListC2', and a repeated
		    // key is emitted only once per page. The Add above has already run, so this ClientID
		    // carries the container prefix.
		    string insertJs="<script language='javascript'>tmpSelectionDisplayDivs.put('"
				+ treeList.ClientID + "', 'TreeSelections1');</script>";
			Page.RegisterClientScriptBlock("TreeListC1",insertJs);

			System.Web.UI.WebControls.Image searchImage = new System.Web.UI.WebControls.Image();
            searchImage.ImageUrl = "search_label.gif";
            searchImage.ImageAlign = ImageAlign.AbsBottom;
			searchImage.CssClass = "searchImage";
			SelTreeSearch.Controls.Add(searchImage);
				
			System.Web.UI.WebControls.TextBox searchText = new System.Web.UI.WebControls.TextBox();
			// The ID is derived from the tree's client id, but once added to SelTreeSearch it
			// gains that container's prefix as well. That is why the click scripts below use
			// searchText.ClientID and not this ID.
			searchText.ID = treeList.ClientID + "txtSearch";
			searchText.CssClass = "searchText";
			searchText.EnableViewState = false;
			searchText.MaxLength = 50;
			searchText.AutoPostBack = false;
			SelTreeSearch.Controls.Add(searchText);

			string buttonImage="btn_small_go.gif";                            
			string buttonHover="btn_small_go_hvr.gif";

			System.Web.UI.WebControls.Image imgSearchButton = new System.Web.UI.WebControls.Image();
			imgSearchButton.CssClass = "searchButton";
			imgSearchButton.ImageUrl = buttonImage;
            imgSearchButton.ImageAlign = ImageAlign.AbsBottom;
			imgSearchButton.Attributes.Add("onmouseover","this.src='" + buttonHover + "'; style.cursor='pointer'; ");
			imgSearchButton.Attributes.Add("onmouseout","this.src='" + buttonImage + "'; style.cursor='default'; ");

			HtmlAnchor btnSearch = new HtmlAnchor();
			btnSearch.ID = treeList.ClientID + "btnSearch";
			btnSearch.Controls.Add(imgSearchButton);

			SelTreeSearch.Controls.Add(btnSearch);

			string defaultNextImage = "btn_rightarrow_green.gif"; 
			string nextHover="btn_rightarrow_green.gif";
            
			System.Web.UI.WebControls.Image imgNextButton = new System.Web.UI.WebControls.Image();
			imgNextButton.CssClass = "searchNext";
			imgNextButton.ImageUrl = defaultNextImage;
            imgNextButton.ToolTip="Find Next";
            imgNextButton.ImageAlign = ImageAlign.AbsBottom;
			imgNextButton.Attributes.Add("onmouseover","this.src='" + nextHover + "'; style.cursor='pointer'; ");
			imgNextButton.Attributes.Add("onmouseout","this.src='" + defaultNextImage + "'; style.cursor='default'; ");
			
			HtmlAnchor btnNext = new HtmlAnchor();
			btnNext.ID = treeList.ClientID + "btnNext";
            // The find-next anchor starts hidden and nothing on the server shows it, so revealing
            // it is left to the client script that receives its id.
            btnNext.Attributes.CssStyle.Add("visibility","hidden");
			btnNext.Controls.Add(imgNextButton);
			SelTreeSearch.Controls.Add(btnNext);

			// event.cancelBubble stops the click from reaching handlers on enclosing elements.
			// Both scripts pass the same five client ids in the same order.
			string onclickMethodSearch = "event.cancelBubble = true; variableSearch(event, '"
				+ treeList.ClientID + "', '"
				+ searchText.ClientID + "', '"
				+ btnSearch.ClientID + "', '"
				+ btnNext.ClientID + "', '"
				+ SelTreeLabels.ClientID + "');"; 			
			btnSearch.Attributes.Add("onclick", onclickMethodSearch);

			string onclickMethodNext = "event.cancelBubble = true; variableNext(event, '"
				+ treeList.ClientID + "', '"
				+ searchText.ClientID + "', '"
				+ btnSearch.ClientID + "', '"
				+ btnNext.ClientID + "', '"
				+ SelTreeLabels.ClientID + "');";
			btnNext.Attributes.Add("onclick", onclickMethodNext);
		}

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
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
