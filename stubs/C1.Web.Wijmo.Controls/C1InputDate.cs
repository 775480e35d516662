// Stand-in for the vendor's C1InputDate, which no registry serves: an <input> that its own jQuery
// plugin turns into the browser's date input. Only what this project's code and pages use.
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

[assembly: WebResource("jquery.js", "text/javascript")]
[assembly: WebResource("c1inputdate.js", "text/javascript")]

namespace C1.Web.Wijmo.Controls.C1Input
{
    public class C1InputDate : WebControl
    {
        public C1InputDate() : base(HtmlTextWriterTag.Input)
        {
        }

        /// <summary>
        /// Registers jQuery and the plugin, then starts the plugin named after the control's own
        /// type on document ready, so that aliases registered after this still count.
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            Page.ClientScript.RegisterClientScriptResource(typeof(C1InputDate), "jquery.js");
            Page.ClientScript.RegisterClientScriptResource(typeof(C1InputDate), "c1inputdate.js");
            Page.ClientScript.RegisterStartupScript(typeof(C1InputDate), ClientID + "_start",
                "$(function () { $('#" + ClientID + "')." + GetType().Name.ToLowerInvariant() + "(); });", true);
        }
    }
}
