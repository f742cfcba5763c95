// Stand-in for the DevExpress ASPx controls (commercial; no registry serves them): the grid, its columns, editors
// and events, the label, the page control and the panels that the Menu Setup page and its markup use, working by
// plain postbacks. The grid keeps the rows it shows in its view state and selects them anew for each response.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DevExpress.Web.ASPxEditors;
using DevExpress.Web.Data;

namespace DevExpress.Web.Data
{
    public class ASPxDataInsertingEventArgs : CancelEventArgs
    {
        public OrderedDictionary NewValues = new OrderedDictionary();
    }

    public class ASPxDataUpdatingEventArgs : ASPxDataInsertingEventArgs
    {
        public OrderedDictionary Keys = new OrderedDictionary();
    }

    public class ASPxDataUpdatedEventArgs : EventArgs
    {
        public int AffectedRecords;
    }
}

namespace DevExpress.Web.ASPxEditors
{
    public class ASPxLabel : Label { }

    public class ASPxHyperLink : HyperLink { }

    public class ComboBoxProperties
    {
        public string DataSourceID { get; set; }
        public string TextField { get; set; }
        public string ValueField { get; set; }
    }

    // an editor posts its value under its UniqueID
    public class ASPxEditBase : WebControl
    {
        public bool ReadOnly;
        public object Value;

        public ASPxEditBase(HtmlTextWriterTag tag) : base(tag) { }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
            if (ReadOnly)
                writer.AddAttribute(HtmlTextWriterAttribute.ReadOnly, "readonly");
            if (TagKey == HtmlTextWriterTag.Input)
                writer.AddAttribute(HtmlTextWriterAttribute.Value, Convert.ToString(Value));
            base.AddAttributesToRender(writer);
        }
    }

    public class ASPxTextBox : ASPxEditBase
    {
        public ASPxTextBox() : base(HtmlTextWriterTag.Input) { }
    }

    public class ASPxComboBox : ASPxEditBase
    {
        public ComboBoxProperties Properties;
        public IEnumerable Items;

        public ASPxComboBox() : base(HtmlTextWriterTag.Select) { }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            foreach (object item in Items)
            {
                string value = Convert.ToString(DataBinder.GetPropertyValue(item, Properties.ValueField));
                writer.Write("<option value=\"{0}\"{1}>{2}</option>", HttpUtility.HtmlAttributeEncode(value), value == Convert.ToString(Value) ? " selected" : "",
                    HttpUtility.HtmlEncode(DataBinder.GetPropertyValue(item, Properties.TextField)));
            }
        }
    }
}

namespace DevExpress.Web.ASPxPanel
{
    public class ASPxPanel : Panel { }
}

namespace DevExpress.Web.ASPxRoundPanel
{
    public class ASPxRoundPanel : Panel { }
}

namespace DevExpress.Web.ASPxTabControl
{
    public class ContentControl : Control { }

    [ParseChildren(true)]
    public class TabPage
    {
        public string Text { get; set; }
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public List<ContentControl> ContentCollection { get; } = new List<ContentControl>();
    }

    [ParseChildren(true)]
    public class ASPxPageControl : WebControl, IPostBackEventHandler
    {
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public List<TabPage> TabPages { get; } = new List<TabPage>();

        public int ActiveTabIndex
        {
            get { return (int?)ViewState["active"] ?? 0; }
            set { ViewState["active"] = value; }
        }

        protected override void OnInit(EventArgs e)
        {
            foreach (TabPage page in TabPages)
                foreach (ContentControl content in page.ContentCollection)
                    Controls.Add(content);
            base.OnInit(e);
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            for (int i = 0; i < TabPages.Count; i++)
                writer.Write(i == ActiveTabIndex ? "<b>{1}</b> | " : "<a href=\"{0}\">{1}</a> | ",
                    Page.ClientScript.GetPostBackClientHyperlink(this, i.ToString()), TabPages[i].Text);
            // Only the active tab's content is written here, whereas the real page control by
            // default renders the contents of all tabs and switches between them on the client.
            foreach (ContentControl content in TabPages[ActiveTabIndex].ContentCollection)
                content.RenderControl(writer);
        }

        public void RaisePostBackEvent(string eventArgument)
        {
            // Changing tabs here takes a full postback and raises no event, unlike the real
            // control, which raises ActiveTabChanged.
            ActiveTabIndex = int.Parse(eventArgument);
        }
    }
}

namespace DevExpress.Web.ASPxGridView
{
    public enum GridViewRowType { Data, Detail, InlineEdit }

    public enum ColumnCommandButtonType { Edit, New, Update, Cancel }

    [ParseChildren(true)]
    public class GridViewColumn { }

    public class GridViewCommandButton
    {
        public bool Visible { get; set; }
    }

    public class GridViewCommandColumn : GridViewColumn
    {
        public GridViewCommandButton EditButton { get; } = new GridViewCommandButton();
        public GridViewCommandButton NewButton { get; } = new GridViewCommandButton();
    }

    public class GridViewDataColumn : GridViewColumn
    {
        public string FieldName { get; set; }
        [PersistenceMode(PersistenceMode.InnerProperty), TemplateContainer(typeof(GridViewTemplateContainer))]
        public ITemplate DataItemTemplate { get; set; }
    }

    public class GridViewDataTextColumn : GridViewDataColumn { }

    public class GridViewDataComboBoxColumn : GridViewDataColumn
    {
        public ComboBoxProperties PropertiesComboBox { get; } = new ComboBoxProperties();
    }

    public class GridViewTemplateContainer : Control, INamingContainer { }

    public class GridViewTemplates
    {
        [PersistenceMode(PersistenceMode.InnerProperty), TemplateContainer(typeof(GridViewTemplateContainer))]
        public ITemplate DetailRow { get; set; }
    }

    public class ASPxGridViewDetailSettings
    {
        public bool ShowDetailRow { get; set; }
        public bool AllowOnlyOneMasterRowExpanded { get; set; }
    }

    public class ASPxGridViewTableRowEventArgs : EventArgs
    {
        public TableRow Row;
        public GridViewRowType RowType;
        public int VisibleIndex;
    }

    public class ASPxGridViewTableDataCellEventArgs : EventArgs
    {
        public GridViewDataColumn DataColumn;
        public object CellValue;
        public int VisibleIndex;
    }

    public class ASPxGridViewEditorEventArgs : EventArgs
    {
        public GridViewDataColumn Column;
        public ASPxEditBase Editor;
    }

    public class ASPxGridViewDetailRowEventArgs : EventArgs
    {
        public int VisibleIndex;
    }

    public class ASPxGridViewCommandButtonEventArgs : EventArgs
    {
        public ColumnCommandButtonType ButtonType;
        public int VisibleIndex;
        public bool Visible = true;
    }

    [ParseChildren(true)]
    public class ASPxGridView : WebControl, INamingContainer, IPostBackEventHandler
    {
        private bool bound;
        private Hashtable details = new Hashtable();

        public ASPxGridView() : base(HtmlTextWriterTag.Div) { }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public List<GridViewColumn> Columns { get; } = new List<GridViewColumn>();
        public GridViewTemplates Templates { get; } = new GridViewTemplates();
        public ASPxGridViewDetailSettings SettingsDetail { get; } = new ASPxGridViewDetailSettings();
        public string DataSourceID { get; set; }
        public string KeyFieldName { get; set; }

        public event EventHandler<ASPxGridViewTableRowEventArgs> HtmlRowCreated;
        public event EventHandler<ASPxGridViewTableRowEventArgs> HtmlRowPrepared;
        public event EventHandler<ASPxGridViewTableDataCellEventArgs> HtmlDataCellPrepared;
        public event EventHandler<ASPxGridViewEditorEventArgs> CellEditorInitialize;
        public event EventHandler<ASPxGridViewCommandButtonEventArgs> CommandButtonInitialize;
        public event EventHandler<ASPxGridViewDetailRowEventArgs> DetailRowExpandedChanged;
        public event EventHandler<ASPxDataInsertingEventArgs> RowInserting;
        public event EventHandler<ASPxDataUpdatingEventArgs> RowUpdating;
        public event EventHandler<ASPxDataUpdatedEventArgs> RowUpdated;

        public int FocusedRowIndex
        {
            get { return (int?)ViewState["focused"] ?? -1; }
            set { ViewState["focused"] = value; }
        }

        private ArrayList Rows
        {
            get { return (ArrayList)ViewState["rows"]; }
        }

        // the visible indices of the expanded rows, as ",1,3,"
        private string Expanded
        {
            get { return (string)ViewState["expanded"] ?? ","; }
            set { ViewState["expanded"] = value; }
        }

        // the visible index of the row in the editor: -1 a new row, -2 none
        private int Editing
        {
            get { return (int?)ViewState["editing"] ?? -2; }
            set { ViewState["editing"] = value; }
        }

        public object GetRowValues(int visibleIndex, string fieldName)
        {
            return visibleIndex < 0 || visibleIndex >= Rows.Count ? null : ((Hashtable)Rows[visibleIndex])[fieldName];
        }

        public Control FindRowCellTemplateControl(int visibleIndex, GridViewDataColumn column, string id)
        {
            Control container = FindControl("c" + visibleIndex + "_" + Columns.IndexOf(column));
            return container == null ? null : container.FindControl(id);
        }

        public override void DataBind()
        {
            ArrayList rows = new ArrayList();
            // All selected rows are kept in view state and shown at once with no paging, while the
            // real grid pages its rows, ten per page by default.
            foreach (object item in Select(DataSourceID))
            {
                Hashtable row = new Hashtable();
                foreach (PropertyDescriptor field in TypeDescriptor.GetProperties(item))
                    row[field.Name] = field.GetValue(item);
                rows.Add(row);
            }
            ViewState["rows"] = rows;
            bound = true;
            Build();
        }

        protected override void LoadViewState(object savedState)
        {
            base.LoadViewState(savedState);
            if (Rows != null)
                Build();
        }

        protected override void OnPreRender(EventArgs e)
        {
            if (!bound)
                DataBind();
            base.OnPreRender(e);
        }

        // the arguments of the links that Build writes: Edit|i, New|-1, Update|i, Cancel|i, expand|i, collapse|i
        public void RaisePostBackEvent(string eventArgument)
        {
            string[] command = eventArgument.Split('|');
            int visibleIndex = int.Parse(command[1]);
            bool detail = command[0] == "expand" || command[0] == "collapse";
            if (command[0] == "Update")
            {
                Update(visibleIndex);
                return;
            }
            if (command[0] == "expand")
                Expanded = (SettingsDetail.AllowOnlyOneMasterRowExpanded ? "," : Expanded) + visibleIndex + ",";
            else if (detail)
                Expanded = Expanded.Replace("," + visibleIndex + ",", ",");
            else
                Editing = command[0] == "Cancel" ? -2 : visibleIndex;
            Build();
            if (detail)
                DetailRowExpandedChanged?.Invoke(this, new ASPxGridViewDetailRowEventArgs { VisibleIndex = visibleIndex });
        }

        private void Update(int visibleIndex)
        {
            ASPxDataUpdatingEventArgs e = new ASPxDataUpdatingEventArgs();
            foreach (GridViewColumn column in Columns)
                if (column is GridViewDataColumn)
                    e.NewValues[Field(column)] = Page.Request.Form[UniqueID + "$" + Field(column)];
            DataSourceView view = View(DataSourceID);
            if (visibleIndex < 0)
            {
                RowInserting?.Invoke(this, e);
                if (!e.Cancel)
                    view.Insert(e.NewValues, delegate(int affectedRecords, Exception exception) { return false; });
            }
            else
            {
                // KeyFieldName is used as a single name here, while the real grid splits a
                // semicolon-separated list into several keys.
                e.Keys[KeyFieldName] = GetRowValues(visibleIndex, KeyFieldName);
                RowUpdating?.Invoke(this, e);
                if (!e.Cancel)
                    view.Update(e.Keys, e.NewValues, null, Updated);
            }
            // The editor closes even when a handler set Cancel, whereas the real grid stays in
            // edit mode after a cancelled update until CancelEdit is called.
            Editing = -2;
            DataBind();
        }

        private bool Updated(int affectedRecords, Exception exception)
        {
            // RowUpdated fires only after a successful update and its arguments carry no
            // exception, whereas the real grid also raises it after a failure and reports the
            // exception.
            if (exception == null)
                RowUpdated?.Invoke(this, new ASPxDataUpdatedEventArgs { AffectedRecords = affectedRecords });
            return false;
        }

        private DataSourceView View(string dataSourceID)
        {
            return ((IDataSource)Page.FindControl(dataSourceID)).GetView("");
        }

        private IEnumerable Select(string dataSourceID)
        {
            IEnumerable data = null;
            View(dataSourceID).Select(DataSourceSelectArguments.Empty, delegate(IEnumerable result) { data = result; });
            return data;
        }

        private static string Field(GridViewColumn column)
        {
            return ((GridViewDataColumn)column).FieldName;
        }

        // (re)creates the rows from the kept row values: the header, the data rows with their template cells, the
        // editor row and the detail rows, whose child grids stay the same for the request
        private void Build()
        {
            Controls.Clear();
            Table table = new Table();
            Controls.Add(table);
            TableRow header = AddRow(table, SettingsDetail.ShowDetailRow);
            foreach (GridViewColumn column in Columns)
            {
                TableCell cell = AddCell(header);
                if (column is GridViewDataColumn)
                    cell.Text = Field(column);
                else if (((GridViewCommandColumn)column).NewButton.Visible)
                    AddButton(cell, ColumnCommandButtonType.New, -1);
            }
            if (Editing == -1)
                AddEditRow(table, -1);
            for (int i = 0; i < Rows.Count; i++)
            {
                if (i == Editing)
                {
                    AddEditRow(table, i);
                    continue;
                }
                bool expanded = Expanded.Contains("," + i + ",");
                TableRow row = AddRow(table, false);
                if (SettingsDetail.ShowDetailRow)
                    AddLink(AddCell(row), expanded ? "-" : "+", (expanded ? "collapse|" : "expand|") + i);
                for (int c = 0; c < Columns.Count; c++)
                {
                    TableCell cell = AddCell(row);
                    GridViewDataColumn column = Columns[c] as GridViewDataColumn;
                    if (column == null)
                    {
                        if (((GridViewCommandColumn)Columns[c]).EditButton.Visible)
                            AddButton(cell, ColumnCommandButtonType.Edit, i);
                        continue;
                    }
                    object value = GetRowValues(i, column.FieldName);
                    if (column.DataItemTemplate == null)
                        cell.Text = HttpUtility.HtmlEncode(Convert.ToString(value));
                    else
                        AddTemplate(cell, "c" + i + "_" + c, column.DataItemTemplate);
                    HtmlDataCellPrepared?.Invoke(this, new ASPxGridViewTableDataCellEventArgs { DataColumn = column, CellValue = value, VisibleIndex = i });
                }
                RowCreated(row, GridViewRowType.Data, i);
                if (expanded)
                {
                    TableRow detail = AddRow(table, false);
                    TableCell cell = AddCell(detail);
                    cell.ColumnSpan = Columns.Count + 1;
                    if (details["d" + i] == null)
                        details["d" + i] = AddTemplate(cell, "d" + i, Templates.DetailRow);
                    else
                        cell.Controls.Add((Control)details["d" + i]);
                    RowCreated(detail, GridViewRowType.Detail, i);
                }
            }
        }

        private void AddEditRow(Table table, int visibleIndex)
        {
            TableRow row = AddRow(table, SettingsDetail.ShowDetailRow);
            foreach (GridViewColumn column in Columns)
            {
                TableCell cell = AddCell(row);
                if (column is GridViewCommandColumn)
                {
                    AddButton(cell, ColumnCommandButtonType.Update, visibleIndex);
                    AddButton(cell, ColumnCommandButtonType.Cancel, visibleIndex);
                    continue;
                }
                GridViewDataComboBoxColumn combo = column as GridViewDataComboBoxColumn;
                ASPxEditBase editor = combo == null ? (ASPxEditBase)new ASPxTextBox()
                    : new ASPxComboBox { Properties = combo.PropertiesComboBox, Items = Select(combo.PropertiesComboBox.DataSourceID) };
                editor.ID = Field(column);
                editor.Value = GetRowValues(visibleIndex, editor.ID);
                cell.Controls.Add(editor);
                CellEditorInitialize?.Invoke(this, new ASPxGridViewEditorEventArgs { Column = (GridViewDataColumn)column, Editor = editor });
            }
            RowCreated(row, GridViewRowType.InlineEdit, visibleIndex);
        }

        private void RowCreated(TableRow row, GridViewRowType type, int visibleIndex)
        {
            // Both events fire together with the same arguments each time the rows are rebuilt,
            // whereas the real grid raises HtmlRowPrepared later, just before rendering.
            ASPxGridViewTableRowEventArgs e = new ASPxGridViewTableRowEventArgs { Row = row, RowType = type, VisibleIndex = visibleIndex };
            HtmlRowCreated?.Invoke(this, e);
            HtmlRowPrepared?.Invoke(this, e);
        }

        // a row, with an empty first cell under the expand links when emptyCell
        private static TableRow AddRow(Table table, bool emptyCell)
        {
            TableRow row = new TableRow();
            table.Rows.Add(row);
            if (emptyCell)
                AddCell(row);
            return row;
        }

        private static TableCell AddCell(TableRow row)
        {
            TableCell cell = new TableCell();
            row.Cells.Add(cell);
            return cell;
        }

        private static Control AddTemplate(TableCell cell, string id, ITemplate template)
        {
            GridViewTemplateContainer container = new GridViewTemplateContainer();
            container.ID = id;
            cell.Controls.Add(container);
            template.InstantiateIn(container);
            return container;
        }

        private void AddButton(TableCell cell, ColumnCommandButtonType type, int visibleIndex)
        {
            ASPxGridViewCommandButtonEventArgs e = new ASPxGridViewCommandButtonEventArgs { ButtonType = type, VisibleIndex = visibleIndex };
            CommandButtonInitialize?.Invoke(this, e);
            if (e.Visible)
                AddLink(cell, type.ToString(), type + "|" + visibleIndex);
        }

        private void AddLink(TableCell cell, string text, string argument)
        {
            cell.Controls.Add(new LiteralControl("<a href=\"" + Page.ClientScript.GetPostBackClientHyperlink(this, argument) + "\">" + text + "</a> "));
        }
    }
}
