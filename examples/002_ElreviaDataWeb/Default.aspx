<%@ Page Language="C#" Inherits="DataWebExample.DefaultPage" %>
<%@ Register TagPrefix="dbw" Namespace="Elrevia.Data.Web" Assembly="Elrevia.Data.Web" %>
<html><body><form id="form1" runat="server">
<dbw:DBWebNavigator id="Nav" TableName="Customers" DBDataSource='<%# DBWebDataSource1 %>' runat="server" />
<dbw:DBWebGrid id="Grid" TableName="Customers" PageSize="2" AutoGenerateColumns="false" DBDataSource='<%# DBWebDataSource1 %>' runat="server">
<Columns><asp:ButtonColumn CommandName="Select" Text="Select" /><asp:ButtonColumn CommandName="Delete" Text="Delete" />
<asp:BoundColumn DataField="Id" ReadOnly="true" /><asp:BoundColumn DataField="Name" ReadOnly="true" /><asp:BoundColumn DataField="Phone" /></Columns>
</dbw:DBWebGrid>
<dbw:DBWebLabel id="IdLabel" TableName="Customers" ColumnName="Id" DBDataSource='<%# DBWebDataSource1 %>' runat="server" />
<dbw:DBWebTextBox id="NameBox" TableName="Customers" ColumnName="Name" DBDataSource='<%# DBWebDataSource1 %>' runat="server" />
<dbw:DBWebLabeledTextBox id="CityBox" Caption="City" TableName="Customers" ColumnName="City" DBDataSource='<%# DBWebDataSource1 %>' runat="server" />
<dbw:DBWebMemo id="NotesMemo" TableName="Customers" ColumnName="Notes" DBDataSource='<%# DBWebDataSource1 %>' runat="server" />
<dbw:DBWebCheckBox id="ActiveBox" TableName="Customers" ColumnName="Active" DBDataSource='<%# DBWebDataSource1 %>' runat="server" />
<dbw:DBWebListBox id="CountryList" TableName="Customers" ColumnName="CountryId" LookupTableName="Countries" DataTextField="Country" DataValueField="CountryId" DBDataSource='<%# DBWebDataSource1 %>' runat="server" />
<dbw:DBWebDropDownList id="CountryDrop" TableName="Customers" ColumnName="ShipCountryId" LookupTableName="Countries" DataTextField="Country" DataValueField="CountryId" DBDataSource='<%# DBWebDataSource1 %>' runat="server" />
<dbw:DBWebRadioButtonList id="CountryRadio" TableName="Customers" ColumnName="BillCountryId" LookupTableName="Countries" DataTextField="Country" DataValueField="CountryId" DBDataSource='<%# DBWebDataSource1 %>' runat="server" />
<dbw:DBWebCalendar id="SinceCal" TableName="Customers" ColumnName="Since" DBDataSource='<%# DBWebDataSource1 %>' runat="server" />
<dbw:DBWebImage id="PhotoImg" TableName="Customers" ColumnName="Photo" DBDataSource='<%# DBWebDataSource1 %>' runat="server" />
</form></body></html>
