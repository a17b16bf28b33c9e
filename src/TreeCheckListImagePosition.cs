/*
 * Defines three node image placements; the second tree control uses ImageAfterCheck.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Runtime;

namespace TreeCheck
{
	public enum TreeCheckListImagePosition {ImageBeforeCheck, ImageAfterCheck, ImageAfterLabel};
}
