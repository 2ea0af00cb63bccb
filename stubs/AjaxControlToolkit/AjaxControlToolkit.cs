// Stand-in for the AjaxControlToolkit, which no registry serves here: only the extenders
// that the Unit Master page and its markup use, with the members they call or set.
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace AjaxControlToolkit
{
    public abstract class ExtenderControlBase : Control
    {
        public string TargetControlID { get; set; }

        protected WebControl FindWebControl(string id)
        {
            return (WebControl)NamingContainer.FindControl(id);
        }
    }

    /// <summary>Shows its popup panel in the page that comes back after Show(), and hides it otherwise.</summary>
    public class ModalPopupExtender : ExtenderControlBase
    {
        private bool shown;

        public string PopupControlID { get; set; }
        public string CancelControlID { get; set; }

        public void Show() { shown = true; }

        public void Hide() { shown = false; }

        /// <summary>
        /// This stub toggles the popup by inline style and onclick attributes; the toolkit does
        /// this with client script.
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            WebControl popup = FindWebControl(PopupControlID);
            popup.Style["display"] = shown ? "block" : "none";
            string script = "document.getElementById('" + popup.ClientID + "').style.display='{0}';return false;";
            FindWebControl(TargetControlID).Attributes["onclick"] = string.Format(script, "block");
            FindWebControl(CancelControlID).Attributes["onclick"] = string.Format(script, "none");
        }
    }

    /// <summary>Rounds the corners of its target control.</summary>
    public class RoundedCornersExtender : ExtenderControlBase
    {
        public int Radius { get; set; }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            FindWebControl(TargetControlID).Style["border-radius"] = Radius + "px";
        }
    }
}
