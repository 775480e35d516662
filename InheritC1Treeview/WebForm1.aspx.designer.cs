namespace InheritC1Treeview
{
    public partial class WebForm1
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::C1.Web.Wijmo.Controls.C1Input.C1InputDate C1InputDate1;

        protected global::InheritC1Treeview.MyCustomWijmo C1InputDate2;

        protected global::ScriptDatePicker.DatePicker C1InputDate3;
    }
}
