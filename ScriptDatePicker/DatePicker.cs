/*
 * Extends the C1 input-date control with a Text property kept in view state and rendered as the
 * element's value attribute. On pre-render it registers a script that makes jQuery's datepicker
 * plugin an alias of c1inputdate, keyed per control ID.
 */
using System;

namespace ScriptDatePicker
{
    public class DatePicker : C1.Web.Wijmo.Controls.C1Input.C1InputDate
    {
        string m_strDate = "";
        [
        System.ComponentModel.Category("Data"),
        System.ComponentModel.DefaultValue(""),
        System.ComponentModel.Bindable(true)
        ]
        public string Text
        {
            get
            {
                // Until Text is set, reads fall back to the empty m_strDate.
                return (string)ViewState["Text"] ?? m_strDate;
            }
            set
            {
                ViewState["Text"] = value;
            }
        }

        protected override void AddAttributesToRender(System.Web.UI.HtmlTextWriter writer)
        {
            base.AddAttributesToRender(writer);
            writer.AddAttribute(System.Web.UI.HtmlTextWriterAttribute.Value, Text);
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            Page.ClientScript.RegisterStartupScript(
            GetType(),
            ID + "_script",
            "<script>$.fn.datepicker = $.fn.c1inputdate</script>");
        }
    }
}
