<%@ Page Language="C#" %>
<%@ Register Assembly="ScriptDatePicker" Namespace="ScriptDatePicker" TagPrefix="sdp" %>
<!DOCTYPE html>
<html>
<head><title>OldDatePicker</title></head>
<body>
    <form id="form1" runat="server">
        <sdp:OldDatePicker ID="DayPicker" runat="server" />
        <sdp:OldDatePicker ID="MonthPicker" runat="server" SetYMD="Month" DefaultDate="false"
            UseOKServerEvent="true" EventButtonID="OKButton" />
        <asp:Button ID="OKButton" runat="server" Text="OK" />
    </form>
</body>
</html>
