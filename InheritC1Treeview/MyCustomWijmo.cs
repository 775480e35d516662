/*
 * Behaves as the date input control, but at pre-render also registers a startup script that makes
 * the client plugin mycustomwijmo an alias of c1inputdate.
 */
using System;

namespace InheritC1Treeview
{
    public class MyCustomWijmo : C1.Web.Wijmo.Controls.C1Input.C1InputDate
    {
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

            RegisterScript();
        }
        private void RegisterScript()
        {
            // The key includes the control ID, so each instance registers its own copy.
            Page.ClientScript.RegisterStartupScript(this.GetType(), this.ID + "_script", "<script>$.fn.mycustomwijmo = $.fn.c1inputdate</script>");
        }

        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
