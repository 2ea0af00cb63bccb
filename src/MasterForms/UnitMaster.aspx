<%@ Page Language="C#" AutoEventWireup="true" Inherits="MasterForms_UnitMaster" %>
<%@ Register Assembly="AjaxControlToolkit" Namespace="AjaxControlToolkit" TagPrefix="cc1" %>
<!DOCTYPE html>
<html>
<head>
    <title>Unit Master</title>
    <script type="text/javascript">
        function GridCheckBoxes(box) {
            var table = box;
            while (table.tagName != 'TABLE') { table = table.parentNode; }
            var boxes = [], inputs = table.getElementsByTagName('input');
            for (var i = 0; i < inputs.length; i++) {
                if (inputs[i].type == 'checkbox') { boxes.push(inputs[i]); }
            }
            return boxes;
        }
        function ChildClick(child, headerId) {
            var header = document.getElementById(headerId), all = true;
            var boxes = GridCheckBoxes(child);
            for (var i = 0; i < boxes.length; i++) {
                if (boxes[i] != header && !boxes[i].checked) { all = false; }
            }
            header.checked = all;
        }
        function HeaderClick(header) {
            var boxes = GridCheckBoxes(header);
            for (var i = 0; i < boxes.length; i++) { boxes[i].checked = header.checked; }
        }
    </script>
</head>
<body>
    <form id="frmUnitMaster" runat="server">
        <asp:ScriptManager ID="smUnitMaster" runat="server" />
        <asp:Label ID="lblUnitList" runat="server" Text="Unit List" />
        <asp:GridView ID="gdvUnits" runat="server" AutoGenerateColumns="False" DataKeyNames="UnitId"
            AllowPaging="True" AllowSorting="True" OnPageIndexChanging="gdvUnits_PageIndexChanging"
            OnRowCommand="gdvUnits_RowCommand" OnRowCreated="gdvUnits_RowCreated" OnSorting="gdvUnits_Sorting">
            <Columns>
                <asp:BoundField DataField="UnitId" HeaderText="Unit Id" SortExpression="UnitId" />
                <asp:TemplateField>
                    <HeaderTemplate><asp:CheckBox ID="ChkAll" runat="server" onclick="HeaderClick(this);" /></HeaderTemplate>
                    <ItemTemplate><asp:CheckBox ID="Chk" runat="server" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Unit Name" SortExpression="UnitNm">
                    <ItemTemplate>
                        <asp:LinkButton ID="lnkbtnUnitName" runat="server" CommandName="View"
                            CommandArgument='<%# Eval("UnitId") %>' Text='<%# Eval("UnitNm") %>' />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="Description" HeaderText="Description" SortExpression="Description" />
            </Columns>
        </asp:GridView>
        <asp:Button ID="btnAddUnit" runat="server" Text="Add" OnClick="btnAddUnit_Click" />
        <asp:Button ID="btnDeleteUnit" runat="server" Text="Delete" OnClick="btnDeleteUnit_Click" />
        <asp:Button ID="btnShowPopup" runat="server" Style="display: none" />
        <asp:Button ID="btnNewPopup" runat="server" Style="display: none" />

        <asp:Panel ID="pnlNewUnit" runat="server" Style="display: none">
            <asp:Panel ID="pnlUnit" runat="server">
                <asp:Label ID="lblEnterUnit" runat="server" Text="New Unit" />
                <asp:UpdatePanel ID="upUnitInfo" runat="server">
                    <ContentTemplate>
                        <asp:Label ID="lblEnterUnitName" runat="server" Text="Unit Name" />
                        <asp:Label ID="lblcUnit" runat="server" Text="*" />
                        <textarea id="txtUnit" runat="server" rows="1"></textarea>
                        <asp:Label ID="lblEnterDescription" runat="server" Text="Description" />
                        <asp:TextBox ID="txtDescription" runat="server" TextMode="MultiLine" />
                        <asp:Button ID="btnSaveUnit" runat="server" Text="Save" OnClick="btnSaveUnit_Click" />
                        <asp:Button ID="btnCancel" runat="server" Text="Cancel" />
                    </ContentTemplate>
                    <Triggers><asp:PostBackTrigger ControlID="btnSaveUnit" /></Triggers>
                </asp:UpdatePanel>
            </asp:Panel>
        </asp:Panel>
        <cc1:ModalPopupExtender ID="mdlPopupNewUnit" runat="server" TargetControlID="btnNewPopup"
            PopupControlID="pnlNewUnit" CancelControlID="btnCancel" />
        <cc1:RoundedCornersExtender ID="RoundedCornersExtender1" runat="server" TargetControlID="pnlUnit" Radius="6" />

        <asp:Panel ID="pnlUpdateUnit" runat="server" Style="display: none">
            <asp:Panel ID="pnlUUnit" runat="server">
                <asp:Label ID="lblUpdateUnit" runat="server" Text="Update Unit" />
                <asp:UpdatePanel ID="upUpdateUnit" runat="server">
                    <ContentTemplate>
                        <asp:Label ID="lblUpdateUnitName" runat="server" Text="Unit Name" />
                        <asp:Label ID="lblcuUnit" runat="server" Text="*" />
                        <textarea id="txtUpdateUnit" runat="server" rows="1"></textarea>
                        <asp:Label ID="lblUpdateDesc" runat="server" Text="Description" />
                        <asp:TextBox ID="txtUpdateDesc" runat="server" TextMode="MultiLine" />
                        <asp:Button ID="btnUpdateUnit" runat="server" Text="Update" OnClick="btnUpdateUnit_Click" />
                        <asp:Button ID="btnUpdateCancel" runat="server" Text="Cancel" />
                    </ContentTemplate>
                    <Triggers><asp:PostBackTrigger ControlID="btnUpdateUnit" /></Triggers>
                </asp:UpdatePanel>
            </asp:Panel>
        </asp:Panel>
        <cc1:ModalPopupExtender ID="mdlPopupUpdateUnit" runat="server" TargetControlID="btnShowPopup"
            PopupControlID="pnlUpdateUnit" CancelControlID="btnUpdateCancel" />
        <cc1:RoundedCornersExtender ID="RoundedCornersExtender2" runat="server" TargetControlID="pnlUUnit" Radius="6" />
    </form>
</body>
</html>
