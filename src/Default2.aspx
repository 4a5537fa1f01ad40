<%@ Page Language="C#" MasterPageFile="~/MasterPage.master" AutoEventWireup="true" CodeFile="Default2.aspx.cs" Inherits="app_frame_Default2" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder3" runat="server">
    <p>
        <asp:PlaceHolder ID="PageViewtypeholder" runat="server"><asp:DropDownList ID="ddlPageViewType" runat="server" AutoPostBack="true" /></asp:PlaceHolder>
        <asp:TextBox ID="txtObjectSearch" runat="server" />
        <asp:Button ID="btnfilter" runat="server" Text="Search" OnClick="btnfilter_Click" />
        <asp:LinkButton ID="lnkBtnViewAll" runat="server" Text="View All" Visible="false" />
        <input type="button" id="btnAddNewTop" runat="server" value="Add New" />
    </p>
    <asp:Label ID="lblListHeader" runat="server" />
    <asp:Label ID="lblMsg" runat="server" CssClass="mbMessage" />
    <asp:Panel ID="panelDynamicGrid" runat="server">
        <table>
            <tr><td id="tdDisplayGrid" runat="server"> </td></tr>
            <tr><td>
                <asp:ImageButton ID="btnFirst" runat="server" />
                <asp:ImageButton ID="btnPrev" runat="server" />
                <asp:Label ID="lblPageNoInfo" runat="server" />
                <asp:ImageButton ID="btnNext" runat="server" />
                <asp:ImageButton ID="btnLast" runat="server" />
            </td></tr>
        </table>
    </asp:Panel>
    <asp:Panel ID="panelDynamicTree" runat="server">
        <asp:HiddenField ID="hfSort" runat="server" />
        <input type="hidden" id="hihDeleteClick" runat="server" value="0" />
        <input type="hidden" id="hihDeleteafrowid" runat="server" />
    </asp:Panel>
    <asp:Panel ID="panelDynamicCategory" runat="server" />
    <table><tr><td id="tdAddButton" runat="server"><asp:Button ID="btnAddNew" runat="server" Text="Add New" OnClick="btnAdd_Click" /></td></tr></table>
    <asp:Label ID="lblHeading" runat="server" />
</asp:Content>
