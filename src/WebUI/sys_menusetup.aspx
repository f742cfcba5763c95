<%@ Page Language="C#" Src="sys_menusetup.aspx.cs" Inherits="SYS_MenuSetup" %>
<html>
<head runat="server"><meta charset="utf-8" /><title>選單設定</title></head>
<body>
<form id="form1" runat="server">
<dx:ASPxPageControl ID="ASPxPageControl1" runat="server">
<TabPages>
<dx:TabPage Text="選單一"><ContentCollection><dx:ContentControl runat="server">
<dx:ASPxGridView ID="ASPxGridView2" runat="server" DataSourceID="edsL1" KeyFieldName="MENU_ID"
 OnCellEditorInitialize="ASPxGridView2_CellEditorInitialize"
 OnHtmlDataCellPrepared="ASPxGridView2_HtmlDataCellPrepared" OnHtmlRowCreated="ASPxGridView2_HtmlRowCreated"
 OnRowUpdating="ASPxGridView2_RowUpdating" OnCommandButtonInitialize="ASPxGridView2_CommandButtonInitialize"
 OnHtmlRowPrepared="ASPxGridView2_HtmlRowPrepared" OnDetailRowExpandedChanged="ASPxGridView2_DetailRowExpandedChanged">
<Columns>
<dx:GridViewCommandColumn><EditButton Visible="True" /></dx:GridViewCommandColumn>
<dx:GridViewDataTextColumn FieldName="MENU_ID" />
<dx:GridViewDataComboBoxColumn FieldName="MENU_URL"><PropertiesComboBox DataSourceID="EntityDataSource3" TextField="PROC_TEXT" ValueField="PROC_URL" />
</dx:GridViewDataComboBoxColumn>
<dx:GridViewDataTextColumn FieldName="MENU_TEXT" />
<dx:GridViewDataComboBoxColumn FieldName="MENU_VOID"><PropertiesComboBox DataSourceID="edsSYS_VOIDTYPE" TextField="VOID_TEXT" ValueField="VOID_ID" />
<DataItemTemplate><dx:ASPxLabel ID="labL1MENU_VOID" runat="server" /></DataItemTemplate></dx:GridViewDataComboBoxColumn>
</Columns>
<SettingsDetail ShowDetailRow="True" AllowOnlyOneMasterRowExpanded="True" />
<Templates><DetailRow>
<dx:ASPxGridView ID="ASPxGridView3" runat="server" DataSourceID="edsL2" KeyFieldName="MENU_ID"
 OnCellEditorInitialize="ASPxGridView3_CellEditorInitialize"
 OnHtmlDataCellPrepared="ASPxGridView3_HtmlDataCellPrepared" OnHtmlRowCreated="ASPxGridView3_HtmlRowCreated"
 OnRowUpdating="ASPxGridView3_RowUpdating" OnCommandButtonInitialize="ASPxGridView3_CommandButtonInitialize"
 OnHtmlRowPrepared="ASPxGridView3_HtmlRowPrepared" OnDetailRowExpandedChanged="ASPxGridView3_DetailRowExpandedChanged">
<Columns>
<dx:GridViewCommandColumn><EditButton Visible="True" /></dx:GridViewCommandColumn>
<dx:GridViewDataTextColumn FieldName="MENU_ID" />
<dx:GridViewDataComboBoxColumn FieldName="MENU_URL"><PropertiesComboBox DataSourceID="EntityDataSource3" TextField="PROC_TEXT" ValueField="PROC_URL" />
</dx:GridViewDataComboBoxColumn>
<dx:GridViewDataTextColumn FieldName="MENU_TEXT" />
<dx:GridViewDataComboBoxColumn FieldName="MENU_VOID"><PropertiesComboBox DataSourceID="edsSYS_VOIDTYPE" TextField="VOID_TEXT" ValueField="VOID_ID" />
<DataItemTemplate><dx:ASPxLabel ID="labL2MENU_VOID" runat="server" /></DataItemTemplate></dx:GridViewDataComboBoxColumn>
</Columns>
<SettingsDetail ShowDetailRow="True" AllowOnlyOneMasterRowExpanded="True" />
<Templates><DetailRow>
<dx:ASPxGridView ID="ASPxGridView4" runat="server" DataSourceID="edsL3" KeyFieldName="MENU_ID"
 OnCellEditorInitialize="ASPxGridView4_CellEditorInitialize"
 OnHtmlDataCellPrepared="ASPxGridView4_HtmlDataCellPrepared" OnHtmlRowCreated="ASPxGridView4_HtmlRowCreated"
 OnRowUpdating="ASPxGridView4_RowUpdating">
<Columns>
<dx:GridViewCommandColumn><EditButton Visible="True" /></dx:GridViewCommandColumn>
<dx:GridViewDataTextColumn FieldName="MENU_ID" />
<dx:GridViewDataComboBoxColumn FieldName="MENU_URL"><PropertiesComboBox DataSourceID="EntityDataSource3" TextField="PROC_TEXT" ValueField="PROC_URL" />
</dx:GridViewDataComboBoxColumn>
<dx:GridViewDataTextColumn FieldName="MENU_TEXT" />
<dx:GridViewDataComboBoxColumn FieldName="MENU_VOID"><PropertiesComboBox DataSourceID="edsSYS_VOIDTYPE" TextField="VOID_TEXT" ValueField="VOID_ID" />
<DataItemTemplate><dx:ASPxLabel ID="labL3MENU_VOID" runat="server" /></DataItemTemplate></dx:GridViewDataComboBoxColumn>
</Columns>
</dx:ASPxGridView>
</DetailRow></Templates>
</dx:ASPxGridView>
</DetailRow></Templates>
</dx:ASPxGridView>
</dx:ContentControl></ContentCollection></dx:TabPage>
<dx:TabPage Text="選單二"><ContentCollection><dx:ContentControl runat="server">
<dx:ASPxGridView ID="ASPxGridView22" runat="server" DataSourceID="edsL12" KeyFieldName="MENU_ID"
 OnCellEditorInitialize="ASPxGridView22_CellEditorInitialize"
 OnHtmlDataCellPrepared="ASPxGridView22_HtmlDataCellPrepared" OnHtmlRowCreated="ASPxGridView22_HtmlRowCreated"
 OnRowUpdating="ASPxGridView22_RowUpdating" OnDetailRowExpandedChanged="ASPxGridView22_DetailRowExpandedChanged">
<Columns>
<dx:GridViewCommandColumn><EditButton Visible="True" /></dx:GridViewCommandColumn>
<dx:GridViewDataTextColumn FieldName="MENU_ID" />
<dx:GridViewDataComboBoxColumn FieldName="MENU_URL"><PropertiesComboBox DataSourceID="EntityDataSource3" TextField="PROC_TEXT" ValueField="PROC_URL" />
</dx:GridViewDataComboBoxColumn>
<dx:GridViewDataTextColumn FieldName="MENU_TEXT" />
<dx:GridViewDataComboBoxColumn FieldName="MENU_VOID"><PropertiesComboBox DataSourceID="edsSYS_VOIDTYPE" TextField="VOID_TEXT" ValueField="VOID_ID" />
<DataItemTemplate><dx:ASPxLabel ID="labL12MENU_VOID" runat="server" /></DataItemTemplate></dx:GridViewDataComboBoxColumn>
</Columns>
<SettingsDetail ShowDetailRow="True" AllowOnlyOneMasterRowExpanded="True" />
<Templates><DetailRow>
<dx:ASPxGridView ID="ASPxGridView32" runat="server" DataSourceID="edsL22" KeyFieldName="MENU_ID"
 OnCellEditorInitialize="ASPxGridView32_CellEditorInitialize"
 OnHtmlDataCellPrepared="ASPxGridView32_HtmlDataCellPrepared" OnHtmlRowCreated="ASPxGridView32_HtmlRowCreated"
 OnRowUpdating="ASPxGridView32_RowUpdating" OnDetailRowExpandedChanged="ASPxGridView32_DetailRowExpandedChanged">
<Columns>
<dx:GridViewCommandColumn><EditButton Visible="True" /></dx:GridViewCommandColumn>
<dx:GridViewDataTextColumn FieldName="MENU_ID" />
<dx:GridViewDataComboBoxColumn FieldName="MENU_URL"><PropertiesComboBox DataSourceID="EntityDataSource3" TextField="PROC_TEXT" ValueField="PROC_URL" />
</dx:GridViewDataComboBoxColumn>
<dx:GridViewDataTextColumn FieldName="MENU_TEXT" />
<dx:GridViewDataComboBoxColumn FieldName="MENU_VOID"><PropertiesComboBox DataSourceID="edsSYS_VOIDTYPE" TextField="VOID_TEXT" ValueField="VOID_ID" />
<DataItemTemplate><dx:ASPxLabel ID="labL22MENU_VOID" runat="server" /></DataItemTemplate></dx:GridViewDataComboBoxColumn>
</Columns>
<SettingsDetail ShowDetailRow="True" AllowOnlyOneMasterRowExpanded="True" />
<Templates><DetailRow>
<dx:ASPxGridView ID="ASPxGridView42" runat="server" DataSourceID="edsL32" KeyFieldName="MENU_ID"
 OnCellEditorInitialize="ASPxGridView42_CellEditorInitialize"
 OnHtmlDataCellPrepared="ASPxGridView42_HtmlDataCellPrepared" OnHtmlRowCreated="ASPxGridView42_HtmlRowCreated"
 OnRowUpdating="ASPxGridView42_RowUpdating">
<Columns>
<dx:GridViewCommandColumn><EditButton Visible="True" /></dx:GridViewCommandColumn>
<dx:GridViewDataTextColumn FieldName="MENU_ID" />
<dx:GridViewDataComboBoxColumn FieldName="MENU_URL"><PropertiesComboBox DataSourceID="EntityDataSource3" TextField="PROC_TEXT" ValueField="PROC_URL" />
</dx:GridViewDataComboBoxColumn>
<dx:GridViewDataTextColumn FieldName="MENU_TEXT" />
<dx:GridViewDataComboBoxColumn FieldName="MENU_VOID"><PropertiesComboBox DataSourceID="edsSYS_VOIDTYPE" TextField="VOID_TEXT" ValueField="VOID_ID" />
<DataItemTemplate><dx:ASPxLabel ID="labL32MENU_VOID" runat="server" /></DataItemTemplate></dx:GridViewDataComboBoxColumn>
</Columns>
</dx:ASPxGridView>
</DetailRow></Templates>
</dx:ASPxGridView>
</DetailRow></Templates>
</dx:ASPxGridView>
</dx:ContentControl></ContentCollection></dx:TabPage>
<dx:TabPage Text="程式"><ContentCollection><dx:ContentControl runat="server">
<dx:ASPxGridView ID="ASPxGridView1" runat="server" DataSourceID="EntityDataSource1" KeyFieldName="MsgId"
 OnCellEditorInitialize="ASPxGridView1_CellEditorInitialize" OnHtmlRowCreated="ASPxGridView1_HtmlRowCreated"
 OnRowInserting="ASPxGridView1_RowInserting" OnRowUpdated="ASPxGridView1_RowUpdated">
<Columns>
<dx:GridViewCommandColumn><EditButton Visible="True" /><NewButton Visible="True" /></dx:GridViewCommandColumn>
<dx:GridViewDataTextColumn FieldName="MsgId" />
<dx:GridViewDataTextColumn FieldName="PROC_URL" />
<dx:GridViewDataTextColumn FieldName="PROC_TEXT" />
</Columns>
</dx:ASPxGridView>
</dx:ContentControl></ContentCollection></dx:TabPage>
</TabPages>
</dx:ASPxPageControl>
<asp:EntityDataSource ID="edsL1" runat="server" ConnectionString="name=MainDB" EntitySetName="SYS_MENU" Where="it.MENU_KEY = 'M1'"
 OrderBy="it.MENU_ID" EnableUpdate="True" />
<asp:EntityDataSource ID="edsL12" runat="server" ConnectionString="name=MainDB" EntitySetName="SYS_MENU" Where="it.MENU_KEY = 'M2'"
 OrderBy="it.MENU_ID" EnableUpdate="True" />
<asp:EntityDataSource ID="edsL2" runat="server" ConnectionString="name=MainDB" EntitySetName="SYS_MENU" Where="it.MENU_KEY = @MENU_KEY"
 OrderBy="it.MENU_ID" EnableUpdate="True"><WhereParameters><asp:Parameter Name="MENU_KEY" Type="String" /></WhereParameters>
</asp:EntityDataSource>
<asp:EntityDataSource ID="edsL22" runat="server" ConnectionString="name=MainDB" EntitySetName="SYS_MENU" Where="it.MENU_KEY = @MENU_KEY"
 OrderBy="it.MENU_ID" EnableUpdate="True"><WhereParameters><asp:Parameter Name="MENU_KEY" Type="String" /></WhereParameters>
</asp:EntityDataSource>
<asp:EntityDataSource ID="edsL3" runat="server" ConnectionString="name=MainDB" EntitySetName="SYS_MENU" Where="it.MENU_KEY = @MENU_KEY"
 OrderBy="it.MENU_ID" EnableUpdate="True"><WhereParameters><asp:Parameter Name="MENU_KEY" Type="String" /></WhereParameters>
</asp:EntityDataSource>
<asp:EntityDataSource ID="edsL32" runat="server" ConnectionString="name=MainDB" EntitySetName="SYS_MENU" Where="it.MENU_KEY = @MENU_KEY"
 OrderBy="it.MENU_ID" EnableUpdate="True"><WhereParameters><asp:Parameter Name="MENU_KEY" Type="String" /></WhereParameters>
</asp:EntityDataSource>
<asp:EntityDataSource ID="EntityDataSource1" runat="server" ConnectionString="name=MainDB" EntitySetName="SYS_PROCDAT"
 OrderBy="it.PROC_URL" EnableInsert="True" EnableUpdate="True" />
<asp:EntityDataSource ID="EntityDataSource3" runat="server" ConnectionString="name=MainDB" EntitySetName="SYS_PROCDAT" OrderBy="it.PROC_URL" />
<asp:EntityDataSource ID="edsSYS_VOIDTYPE" runat="server" ConnectionString="name=MainDB" EntitySetName="SYS_VOIDTYPE" OrderBy="it.VOID_ID" />
</form>
</body>
</html>
