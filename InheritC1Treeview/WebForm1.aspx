<%@ Page Language="C#" Inherits="InheritC1Treeview.WebForm1" %>
<%@ Register Assembly="C1.Web.Wijmo.Controls.4" Namespace="C1.Web.Wijmo.Controls.C1Input" TagPrefix="wijmo" %>
<%@ Register Assembly="InheritC1Treeview" Namespace="InheritC1Treeview" TagPrefix="app" %>
<%@ Register Assembly="ScriptDatePicker" Namespace="ScriptDatePicker" TagPrefix="sdp" %>
<!DOCTYPE html>
<html>
<head><title>WebForm1</title></head>
<body>
    <form id="form1" runat="server">
        <wijmo:C1InputDate ID="C1InputDate1" runat="server" />
        <app:MyCustomWijmo ID="C1InputDate2" runat="server" />
        <sdp:DatePicker ID="C1InputDate3" runat="server" />
    </form>
</body>
</html>
