/*
 * Code-behind for a menu setup page that edits menu rows in two parallel three-level DevExpress
 * grid trees: ASPxGridView2, then ASPxGridView3, then ASPxGridView4, and ASPxGridView22, then
 * ASPxGridView32, then ASPxGridView42. It also has a separate grid, ASPxGridView1, whose rows are
 * keyed by MsgId. On first load it checks the user's right to the page and redirects if it is
 * denied. On every request it copies the MENU_ID of each parent's focused row into the MENU_KEY
 * filter of the child data source and rebinds the child, so the focused row indexes are the state
 * shared between the expand handlers and later Page_Load passes. Updates look up MENU_TEXT and
 * URL_KEY from MENU_URL, and rendering shows MENU_VOID as a colored yes/no label.
 */
using System;
using System.Data;
using System.Data.SqlClient; 
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using mainlib;
using System.Drawing;
using DevExpress.Web.ASPxTabControl;

/// <summary>
/// Implements IRequiresSessionState so that Session is readable in handlers; Page_Load reads
/// LoginUserId and ASPxGridView1_RowUpdated reads LoginUserName from it.
/// </summary>
public class SYS_MenuSetup : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    protected DevExpress.Web.ASPxGridView.ASPxGridView ASPxGridView2;
    protected DevExpress.Web.ASPxRoundPanel.ASPxRoundPanel ASPxRoundPanel3;
    protected DevExpress.Web.ASPxGridView.ASPxGridView ASPxGridView22;
    protected DevExpress.Web.ASPxRoundPanel.ASPxRoundPanel ASPxRoundPanel6;
    protected System.Web.UI.WebControls.Panel Panel1;
    protected System.Web.UI.WebControls.EntityDataSource edsL1;
    protected System.Web.UI.WebControls.EntityDataSource edsL12;
    /// <summary>
    /// edsL2 and edsL3 have a MENU_KEY where-parameter whose DefaultValue is rewritten on each
    /// request from the focused parent row, which filters the second- and third-level grids under
    /// ASPxGridView2.
    /// </summary>
    protected System.Web.UI.WebControls.EntityDataSource edsL2;
    /// <summary>
    /// edsL22 and edsL32 play the same role for the second tree, taking their MENU_KEY from
    /// ASPxGridView22 and ASPxGridView32.
    /// </summary>
    protected System.Web.UI.WebControls.EntityDataSource edsL22;
    protected System.Web.UI.WebControls.EntityDataSource edsL3;
    protected System.Web.UI.WebControls.EntityDataSource edsL32;
    protected System.Web.UI.WebControls.EntityDataSource EntityDataSource3;
    protected System.Web.UI.WebControls.EntityDataSource edsSYS_VOIDTYPE;
    protected DevExpress.Web.ASPxEditors.ASPxHyperLink ASPxHyperLink1;
    protected DevExpress.Web.ASPxGridView.ASPxGridView ASPxGridView1;
    protected DevExpress.Web.ASPxPanel.ASPxPanel ASPxPanel2;
    protected System.Web.UI.WebControls.EntityDataSource EntityDataSource1;
    protected DevExpress.Web.ASPxTabControl.ASPxPageControl ASPxPageControl1;

    /// <summary>
    /// Typed view of Context.Profile, cast to the generated DefaultProfile class.
    /// </summary>
    protected DefaultProfile Profile
    {
        get { return (DefaultProfile)Context.Profile; }
    }
    /// <summary>
    /// Typed view of Context.ApplicationInstance, cast to the generated global_asax class.
    /// </summary>
    protected ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)Context.ApplicationInstance; }
    }

    /// <summary>
    /// Searches the whole page tree, starting at this.Page, for a control of type T with the given
    /// ID.
    /// </summary>
    public T FindControl<T>(string id) where T : System.Web.UI.Control
    {
        return FindControl<T>(this.Page, id);
    }

    /// <summary>
    /// Walks the children of startingControl depth-first in tree order and returns the first
    /// control of type T whose ID matches, or null (default of a reference type) if there is none.
    /// The ID compare ignores case, so "aspxgridview2" also matches ASPxGridView2. A control that
    /// is a T but has another ID is not searched inside; only controls that are not a T are
    /// descended into. For that reason the nested grids are found by starting the search at their
    /// parent grid instead of at the page.
    /// </summary>
    public static T FindControl<T>(System.Web.UI.Control startingControl, string id) where T : System.Web.UI.Control
    {
        T ret = default(T);

        int ctlCount = startingControl.Controls.Count;

        // A control with no children yields null at once, which also ends each branch of the
        // recursion.
        if (ctlCount > 0)
        {
            for (int i = 0; i < ctlCount; i++)
            {
                Control ctl = startingControl.Controls[i];

                if (ctl is T)
                {
                    ret = startingControl.Controls[i] as T;

                    // On an ID mismatch ret is reset, so a wrong T found earlier in the loop is
                    // never returned.
                    if (string.Compare(id, ret.ID, true) == 0)
                        break;
                    else
                        ret = default(T);
                }
                else
                {
                    // A non-null result from the subtree ends the loop; a null result lets the
                    // scan go on to the next sibling.
                    ret = FindControl<T>(ctl, id);
                    if (ret != null)
                        break;
                }
            }
        }
        return ret;
    }

    /// <summary>
    /// Registers a startup script under the fixed key "ALERT", so only one such alert is emitted
    /// per response for this page type. The message is placed inside single quotes in the script.
    /// </summary>
    public void showAlert(string mesg)
    {
        ScriptManager.RegisterStartupScript(this, this.GetType(), "ALERT", "alert('" + mesg + "');", true);
    }

    /// <summary>
    /// The MENU_KEY filters are not kept across requests, so this rebinding runs on postbacks as
    /// well. Without it, the child grids would lose their parent filter on the next callback.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        mainlib.mainfunc mf = new mainlib.mainfunc();
        if (!Page.IsPostBack)
        {
            // Access check on first load only: CheckUserMenu is given the session user ID and the
            // "Sel" query value, and a result of 0 sends the user to MainPage.aspx with
            // Sel=SYS_MenuSetup.
            if (mf.CheckUserMenu(Session["LoginUserId"].ToString(), Request.QueryString["Sel"]) == 0)
            {
                Response.Redirect("MainPage.aspx?Sel=SYS_MenuSetup");
                // Response.Redirect(string) ends the response by default, and the return keeps the
                // tab setup from running if it does not.
                return;
            }
            ASPxPageControl1.ActiveTabIndex = 0;
        }


        // The master grid is found from the page. The detail grids are then found from the master,
        // because the page-level search stops at the master grid, which is a grid with another ID.
        DevExpress.Web.ASPxGridView.ASPxGridView GridMain = this.FindControl<DevExpress.Web.ASPxGridView.ASPxGridView>("ASPxGridView2");
        if (GridMain != null)
        {
            DevExpress.Web.ASPxGridView.ASPxGridView GridChild1 = FindControl<DevExpress.Web.ASPxGridView.ASPxGridView>(GridMain, "ASPxGridView3");
            if (GridChild1 != null)
            {
                // The focused master row's MENU_ID becomes edsL2's MENU_KEY. For example, if the
                // focused row has MENU_ID 12, then edsL2 filters on "12" before ASPxGridView3 is
                // rebound.
                edsL2.WhereParameters["MENU_KEY"].DefaultValue =
                  GridMain.GetRowValues(GridMain.FocusedRowIndex, "MENU_ID").ToString();
                GridChild1.DataBind();
                DevExpress.Web.ASPxGridView.ASPxGridView GridChild2 = FindControl<DevExpress.Web.ASPxGridView.ASPxGridView>(GridChild1, "ASPxGridView4");
                if (GridChild2 != null)
                {
                    // The same step one level down: ASPxGridView3's focused row supplies edsL3's
                    // key before ASPxGridView4 rebinds. It must run after GridChild1.DataBind, so
                    // that its focused row reflects the new filter.
                    edsL3.WhereParameters["MENU_KEY"].DefaultValue =
                      GridChild1.GetRowValues(GridChild1.FocusedRowIndex, "MENU_ID").ToString();
                    GridChild2.DataBind();
                }
            }
        }
        // Repeats the two-level filtering for the second tree, using edsL22 and edsL32.
        DevExpress.Web.ASPxGridView.ASPxGridView GridMain2 = this.FindControl<DevExpress.Web.ASPxGridView.ASPxGridView>("ASPxGridView22");
        if (GridMain2 != null)
        {
            DevExpress.Web.ASPxGridView.ASPxGridView GridChild1 = FindControl<DevExpress.Web.ASPxGridView.ASPxGridView>(GridMain2, "ASPxGridView32");
            if (GridChild1 != null)
            {
                edsL22.WhereParameters["MENU_KEY"].DefaultValue =
                  GridMain2.GetRowValues(GridMain2.FocusedRowIndex, "MENU_ID").ToString();
                GridChild1.DataBind();
                DevExpress.Web.ASPxGridView.ASPxGridView GridChild2 = FindControl<DevExpress.Web.ASPxGridView.ASPxGridView>(GridChild1, "ASPxGridView42");
                if (GridChild2 != null)
                {
                    edsL32.WhereParameters["MENU_KEY"].DefaultValue =
                      GridChild1.GetRowValues(GridChild1.FocusedRowIndex, "MENU_ID").ToString();
                    GridChild2.DataBind();
                }
            }
        }
    }
    /// <summary>
    /// Makes MsgId read-only and gray in the ASPxGridView1 editor, because its value is assigned by
    /// RowInserting and not by the user.
    /// </summary>
    protected void ASPxGridView1_CellEditorInitialize(object sender, DevExpress.Web.ASPxGridView.ASPxGridViewEditorEventArgs e)
    {
        string NField = e.Column.FieldName;
        if (NField == "MsgId")
        {
            e.Editor.ReadOnly = true;
            (e.Editor as WebControl).BackColor = Color.LightGray;
        }

    }
    protected void ASPxGridView1_RowInserting(object sender, DevExpress.Web.Data.ASPxDataInsertingEventArgs e)
    {
        mainlib.mainfunc mf = new mainlib.mainfunc();
        // Each new ASPxGridView1 row gets its MsgId from GetNewID before the insert is sent to the
        // data source.
        e.NewValues["MsgId"] = mf.GetNewID();
    }

    /// <summary>
    /// Runs before a master-row update is saved and rewrites the derived columns from the MENU_URL
    /// the user entered. GetProcText is called before the "0000" test, so the lookup happens for
    /// every update.
    /// </summary>
    protected void ASPxGridView2_RowUpdating(object sender, DevExpress.Web.Data.ASPxDataUpdatingEventArgs e)
    {
        mainlib.mainfunc mf = new mainlib.mainfunc();
        dblib.cSYS_PROCDAT SP = mf.GetProcText(e.NewValues["MENU_URL"].ToString());
        short nMenu_Void = 0;
        // The MENU_URL value "0000" clears MENU_URL, MENU_TEXT and URL_KEY and sets MENU_VOID to
        // 1, stored as a short. Any other value leaves MENU_VOID as it was edited.
        if (e.NewValues["MENU_URL"].ToString() == "0000")
        {
            e.NewValues["MENU_URL"] = "";
            e.NewValues["MENU_TEXT"] = "";
            nMenu_Void = 1;
            e.NewValues["MENU_VOID"] = nMenu_Void;
            e.NewValues["URL_KEY"] = "";
        }
        else
        {
            // MENU_TEXT and URL_KEY come from the PROC_TEXT and MsgId of the looked-up record,
            // which is why their editors are locked in CellEditorInitialize.
            e.NewValues["MENU_TEXT"] = SP.PROC_TEXT;
            e.NewValues["URL_KEY"] = SP.MsgId;

        }    
    }
    /// <summary>
    /// MENU_ID and MENU_TEXT are locked and shaded gray while editing. MENU_TEXT is overwritten in
    /// RowUpdating anyway.
    /// </summary>
    protected void ASPxGridView2_CellEditorInitialize(object sender, DevExpress.Web.ASPxGridView.ASPxGridViewEditorEventArgs e)
    {
        string NField = e.Column.FieldName;
        if (NField == "MENU_ID" || NField == "MENU_TEXT")
        {
            e.Editor.ReadOnly = true;
            (e.Editor as WebControl).BackColor = Color.LightGray;
        }
    }
    protected void ASPxGridView2_CommandButtonInitialize(object sender, DevExpress.Web.ASPxGridView.ASPxGridViewCommandButtonEventArgs e)
    {
    }
    protected void ASPxGridView2_HtmlRowPrepared(object sender, DevExpress.Web.ASPxGridView.ASPxGridViewTableRowEventArgs e)
    {
    }
    /// <summary>
    /// Renders the MENU_VOID cell through the label template control labL1MENU_VOID in that cell.
    /// The cell value is turned into text and then into an int, so "0" gives 0.
    /// </summary>
    protected void ASPxGridView2_HtmlDataCellPrepared(object sender, DevExpress.Web.ASPxGridView.ASPxGridViewTableDataCellEventArgs e)
    {
        DevExpress.Web.ASPxGridView.ASPxGridView GridMain = this.FindControl<DevExpress.Web.ASPxGridView.ASPxGridView>("ASPxGridView2");
        if (GridMain != null)
        {
            if (e.DataColumn.FieldName == "MENU_VOID")
            {
                int value;
                DevExpress.Web.ASPxEditors.ASPxLabel labVoid = GridMain.FindRowCellTemplateControl(e.VisibleIndex, e.DataColumn, "labL1MENU_VOID") as DevExpress.Web.ASPxEditors.ASPxLabel;
                value = Convert.ToInt32(e.CellValue.ToString());
                // A value of 0 shows "否" in black, and any other value shows "是" in red. For
                // example, a MENU_VOID of 1 set by the "0000" rule in RowUpdating shows as red
                // "是".
                if (value == 0)
                {
                    labVoid.Text = "否";
                    labVoid.ForeColor = Color.Black;
                }
                else
                {
                    labVoid.Text = "是";
                    labVoid.ForeColor = Color.Red;
                }
            }
        }
    }
    /// <summary>
    /// When a master detail row is expanded or collapsed, that row becomes focused so the later
    /// Page_Load passes read the same MENU_ID. The second-level filter is then set at once and the
    /// grid rebound, so the opened detail shows the right children.
    /// </summary>
    protected void ASPxGridView2_DetailRowExpandedChanged(object sender, DevExpress.Web.ASPxGridView.ASPxGridViewDetailRowEventArgs e)
    {
        DevExpress.Web.ASPxGridView.ASPxGridView GridMain = this.FindControl<DevExpress.Web.ASPxGridView.ASPxGridView>("ASPxGridView2");
        if (GridMain != null)
        {
            GridMain.FocusedRowIndex = e.VisibleIndex;
            DevExpress.Web.ASPxGridView.ASPxGridView GridChild1 = FindControl<DevExpress.Web.ASPxGridView.ASPxGridView>(GridMain, "ASPxGridView3");
            if (GridChild1 != null)
            {
                edsL2.WhereParameters["MENU_KEY"].DefaultValue =
                   GridMain.GetRowValues(GridMain.FocusedRowIndex, "MENU_ID").ToString();
                GridChild1.DataBind();
            }
        }
    }
    /// <summary>
    /// The same editor locking for the second-level grid under ASPxGridView2.
    /// </summary>
    protected void ASPxGridView3_CellEditorInitialize(object sender, DevExpress.Web.ASPxGridView.ASPxGridViewEditorEventArgs e)
    {
        string NField = e.Column.FieldName;
        if (NField == "MENU_ID" || NField == "MENU_TEXT")
        {
            e.Editor.ReadOnly = true;
            (e.Editor as WebControl).BackColor = Color.LightGray;
        }
    }
    protected void ASPxGridView3_CommandButtonInitialize(object sender, DevExpress.Web.ASPxGridView.ASPxGridViewCommandButtonEventArgs e)
    {
    }
    /// <summary>
    /// Handles MENU_VOID for the second-level grid using the label labL2MENU_VOID. The grid is
    /// taken from sender, so the label is looked up in the detail grid instance that raised the
    /// event.
    /// </summary>
    protected void ASPxGridView3_HtmlDataCellPrepared(object sender, DevExpress.Web.ASPxGridView.ASPxGridViewTableDataCellEventArgs e)
    {
        DevExpress.Web.ASPxGridView.ASPxGridView GridMain = this.FindControl<DevExpress.Web.ASPxGridView.ASPxGridView>("ASPxGridView2");
        // The lookup of ASPxGridView2 only acts as a guard: nothing below runs unless the master
        // grid is found.
        if (GridMain != null)
        {
            DevExpress.Web.ASPxGridView.ASPxGridView GridChild1 = sender as DevExpress.Web.ASPxGridView.ASPxGridView;
            if (GridChild1 != null)
            {
                if (e.DataColumn.FieldName == "MENU_VOID")
                {
                    int value;
                    DevExpress.Web.ASPxEditors.ASPxLabel labVoid = GridChild1.FindRowCellTemplateControl(e.VisibleIndex, e.DataColumn, "labL2MENU_VOID") as DevExpress.Web.ASPxEditors.ASPxLabel;
                    value = Convert.ToInt32(e.CellValue.ToString());
                    if (value == 0)
                    {
                        labVoid.Text = "否";
                        labVoid.ForeColor = Color.Black;
                    }
                    else
                    {
                        labVoid.Text = "是";
                        labVoid.ForeColor = Color.Red;
                    }
                }
            }
        }
    }

    protected void ASPxGridView3_HtmlRowPrepared(object sender, DevExpress.Web.ASPxGridView.ASPxGridViewTableRowEventArgs e)
    {
    }
    /// <summary>
    /// The same MENU_URL rule as ASPxGridView2_RowUpdating, applied to second-level rows: "0000"
    /// voids and clears the row, and any other value fills MENU_TEXT and URL_KEY from the lookup.
    /// </summary>
    protected void ASPxGridView3_RowUpdating(object sender, DevExpress.Web.Data.ASPxDataUpdatingEventArgs e)
    {
        mainlib.mainfunc mf = new mainlib.mainfunc();
        dblib.cSYS_PROCDAT SP = mf.GetProcText(e.NewValues["MENU_URL"].ToString());
        short nMenu_Void = 0;
        if (e.NewValues["MENU_URL"].ToString() == "0000")
        {
            e.NewValues["MENU_URL"] = "";
            e.NewValues["MENU_TEXT"] = "";
            nMenu_Void = 1;
            e.NewValues["MENU_VOID"] = nMenu_Void;
            e.NewValues["URL_KEY"] = "";
        }
        else
        {
            e.NewValues["MENU_TEXT"] = SP.PROC_TEXT;
            e.NewValues["URL_KEY"] = SP.MsgId;

        }
    }
    /// <summary>
    /// Expanding a second-level row focuses it in the sender grid and refilters edsL3 with its
    /// MENU_ID before ASPxGridView4 rebinds. Page_Load reuses that focused index on later requests.
    /// </summary>
    protected void ASPxGridView3_DetailRowExpandedChanged(object sender, DevExpress.Web.ASPxGridView.ASPxGridViewDetailRowEventArgs e)
    {
        DevExpress.Web.ASPxGridView.ASPxGridView GridMain = this.FindControl<DevExpress.Web.ASPxGridView.ASPxGridView>("ASPxGridView2");
        if (GridMain != null)
        {
            DevExpress.Web.ASPxGridView.ASPxGridView GridChild1 = sender as DevExpress.Web.ASPxGridView.ASPxGridView;
            if (GridChild1 != null)
            {
                GridChild1.FocusedRowIndex = e.VisibleIndex;
                DevExpress.Web.ASPxGridView.ASPxGridView GridChild2 = FindControl<DevExpress.Web.ASPxGridView.ASPxGridView>(GridChild1, "ASPxGridView4");
                if (GridChild2 != null)
                {
                    edsL3.WhereParameters["MENU_KEY"].DefaultValue =
                      GridChild1.GetRowValues(GridChild1.FocusedRowIndex, "MENU_ID").ToString();
                    GridChild2.DataBind();
                }
            }
        }
    }
    /// <summary>
    /// The same editor locking for the third-level grid.
    /// </summary>
    protected void ASPxGridView4_CellEditorInitialize(object sender, DevExpress.Web.ASPxGridView.ASPxGridViewEditorEventArgs e)
    {
        string NField = e.Column.FieldName;
        if (NField == "MENU_ID" || NField == "MENU_TEXT")
        {
            e.Editor.ReadOnly = true;
            (e.Editor as WebControl).BackColor = Color.LightGray;
        }
    }

    /// <summary>
    /// Handles MENU_VOID for the third-level grid using the label labL3MENU_VOID. The two ancestor
    /// lookups only guard the work, and the label is searched in the sender grid.
    /// </summary>
    protected void ASPxGridView4_HtmlDataCellPrepared(object sender, DevExpress.Web.ASPxGridView.ASPxGridViewTableDataCellEventArgs e)
    {
        DevExpress.Web.ASPxGridView.ASPxGridView GridMain = this.FindControl<DevExpress.Web.ASPxGridView.ASPxGridView>("ASPxGridView2");
        if (GridMain != null)
        {
            DevExpress.Web.ASPxGridView.ASPxGridView GridChild1 = FindControl<DevExpress.Web.ASPxGridView.ASPxGridView>(GridMain, "ASPxGridView3");
            if (GridChild1 != null)
            {
                DevExpress.Web.ASPxGridView.ASPxGridView GridChild2 = sender as DevExpress.Web.ASPxGridView.ASPxGridView;
                if (GridChild2 != null)
                {
                    if (e.DataColumn.FieldName == "MENU_VOID")
                    {
                        int value;
                        DevExpress.Web.ASPxEditors.ASPxLabel labVoid = GridChild2.FindRowCellTemplateControl(e.VisibleIndex, e.DataColumn, "labL3MENU_VOID") as DevExpress.Web.ASPxEditors.ASPxLabel;
                        value = Convert.ToInt32(e.CellValue.ToString());
                        if (value == 0)
                        {
                            labVoid.Text = "否";
                            labVoid.ForeColor = Color.Black;
                        }
                        else
                        {
                            labVoid.Text = "是";
                            labVoid.ForeColor = Color.Red;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// The same MENU_URL rule for third-level rows.
    /// </summary>
    protected void ASPxGridView4_RowUpdating(object sender, DevExpress.Web.Data.ASPxDataUpdatingEventArgs e)
    {
        mainlib.mainfunc mf = new mainlib.mainfunc();
        dblib.cSYS_PROCDAT SP = mf.GetProcText(e.NewValues["MENU_URL"].ToString());
        short nMenu_Void = 0;
        if (e.NewValues["MENU_URL"].ToString() == "0000")
        {
            e.NewValues["MENU_URL"] = "";
            e.NewValues["MENU_TEXT"] = "";
            nMenu_Void = 1;
            e.NewValues["MENU_VOID"] = nMenu_Void;
            e.NewValues["URL_KEY"] = "";
        }
        else
        {
            e.NewValues["MENU_TEXT"] = SP.PROC_TEXT;
            e.NewValues["URL_KEY"] = SP.MsgId;
        }
    }


    /// <summary>
    /// After an ASPxGridView1 row is saved, SYS_MENUUPD runs and returns a status code, which is
    /// logged through SystemStatusRecord under the "Sel" page key. For example, status 3 for user
    /// "admin" logs "ASPxGridView1_RowUpdated : 3 (admin)".
    /// </summary>
    protected void ASPxGridView1_RowUpdated(object sender, DevExpress.Web.Data.ASPxDataUpdatedEventArgs e)
    {
        mainlib.mainfunc mf = new mainlib.mainfunc();
        int MenuUpdStatus;
        string Message = "(" + Session["LoginUserName"].ToString() + ")";

        MenuUpdStatus = mf.SYS_MENUUPD();
        mf.SystemStatusRecord(Request.QueryString["Sel"].ToString(), "ASPxGridView1_RowUpdated : " + MenuUpdStatus.ToString() + " " + Message);

    }
    /// <summary>
    /// Adds hover highlighting to data rows only. On mouseover the row's current background is
    /// saved in the page-global JavaScript variable defcolor and replaced with '#FFBB33', and on
    /// mouseout defcolor is put back.
    /// </summary>
    protected void ASPxGridView1_HtmlRowCreated(object sender, DevExpress.Web.ASPxGridView.ASPxGridViewTableRowEventArgs e)
    {
        if (e.RowType != DevExpress.Web.ASPxGridView.GridViewRowType.Data) return;
        e.Row.Attributes.Add("onmouseover", "defcolor=this.style.backgroundColor;this.style.backgroundColor='#FFBB33';");
        e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=defcolor;");
    }
    /// <summary>
    /// The same hover highlighting for ASPxGridView4 data rows.
    /// </summary>
    protected void ASPxGridView4_HtmlRowCreated(object sender, DevExpress.Web.ASPxGridView.ASPxGridViewTableRowEventArgs e)
    {
        if (e.RowType != DevExpress.Web.ASPxGridView.GridViewRowType.Data) return;
        e.Row.Attributes.Add("onmouseover", "defcolor=this.style.backgroundColor;this.style.backgroundColor='#FFBB33';");
        e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=defcolor;");
    }
    /// <summary>
    /// The same hover highlighting for ASPxGridView3 data rows.
    /// </summary>
    protected void ASPxGridView3_HtmlRowCreated(object sender, DevExpress.Web.ASPxGridView.ASPxGridViewTableRowEventArgs e)
    {
        if (e.RowType != DevExpress.Web.ASPxGridView.GridViewRowType.Data) return;
        e.Row.Attributes.Add("onmouseover", "defcolor=this.style.backgroundColor;this.style.backgroundColor='#FFBB33';");
        e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=defcolor;");
    }
    /// <summary>
    /// The same hover highlighting for ASPxGridView2 data rows.
    /// </summary>
    protected void ASPxGridView2_HtmlRowCreated(object sender, DevExpress.Web.ASPxGridView.ASPxGridViewTableRowEventArgs e)
    {
        if (e.RowType != DevExpress.Web.ASPxGridView.GridViewRowType.Data) return;
        e.Row.Attributes.Add("onmouseover", "defcolor=this.style.backgroundColor;this.style.backgroundColor='#FFBB33';");
        e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=defcolor;");
    }
    /// <summary>
    /// The MENU_VOID label for the second tree's master grid, labL12MENU_VOID: "否" in black for 0,
    /// and "是" in red otherwise.
    /// </summary>
    protected void ASPxGridView22_HtmlDataCellPrepared(object sender, DevExpress.Web.ASPxGridView.ASPxGridViewTableDataCellEventArgs e)
    {
        DevExpress.Web.ASPxGridView.ASPxGridView GridMain = this.FindControl<DevExpress.Web.ASPxGridView.ASPxGridView>("ASPxGridView22");
        if (GridMain != null)
        {
            if (e.DataColumn.FieldName == "MENU_VOID")
            {
                int value;
                DevExpress.Web.ASPxEditors.ASPxLabel labVoid = GridMain.FindRowCellTemplateControl(e.VisibleIndex, e.DataColumn, "labL12MENU_VOID") as DevExpress.Web.ASPxEditors.ASPxLabel;
                value = Convert.ToInt32(e.CellValue.ToString());
                if (value == 0)
                {
                    labVoid.Text = "否";
                    labVoid.ForeColor = Color.Black;
                }
                else
                {
                    labVoid.Text = "是";
                    labVoid.ForeColor = Color.Red;
                }
            }
        }
    }
    /// <summary>
    /// The same hover highlighting for ASPxGridView22 data rows.
    /// </summary>
    protected void ASPxGridView22_HtmlRowCreated(object sender, DevExpress.Web.ASPxGridView.ASPxGridViewTableRowEventArgs e)
    {
        if (e.RowType != DevExpress.Web.ASPxGridView.GridViewRowType.Data) return;
        e.Row.Attributes.Add("onmouseover", "defcolor=this.style.backgroundColor;this.style.backgroundColor='#FFBB33';");
        e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=defcolor;");
    }
    /// <summary>
    /// Expanding a row of ASPxGridView22 focuses it and refilters edsL22 before ASPxGridView32
    /// rebinds, just as ASPxGridView2 does with edsL2.
    /// </summary>
    protected void ASPxGridView22_DetailRowExpandedChanged(object sender, DevExpress.Web.ASPxGridView.ASPxGridViewDetailRowEventArgs e)
    {
        DevExpress.Web.ASPxGridView.ASPxGridView GridMain = this.FindControl<DevExpress.Web.ASPxGridView.ASPxGridView>("ASPxGridView22");
        if (GridMain != null)
        {
            GridMain.FocusedRowIndex = e.VisibleIndex;
            DevExpress.Web.ASPxGridView.ASPxGridView GridChild1 = FindControl<DevExpress.Web.ASPxGridView.ASPxGridView>(GridMain, "ASPxGridView32");
            if (GridChild1 != null)
            {
                edsL22.WhereParameters["MENU_KEY"].DefaultValue =
                   GridMain.GetRowValues(GridMain.FocusedRowIndex, "MENU_ID").ToString();
                GridChild1.DataBind();
            }
        }
    }
    /// <summary>
    /// The same MENU_URL rule for master rows of the second tree.
    /// </summary>
    protected void ASPxGridView22_RowUpdating(object sender, DevExpress.Web.Data.ASPxDataUpdatingEventArgs e)
    {
        mainlib.mainfunc mf = new mainlib.mainfunc();
        dblib.cSYS_PROCDAT SP = mf.GetProcText(e.NewValues["MENU_URL"].ToString());
        short nMenu_Void = 0;
        if (e.NewValues["MENU_URL"].ToString() == "0000")
        {
            e.NewValues["MENU_URL"] = "";
            e.NewValues["MENU_TEXT"] = "";
            nMenu_Void = 1;
            e.NewValues["MENU_VOID"] = nMenu_Void;
            e.NewValues["URL_KEY"] = "";
        }
        else
        {
            e.NewValues["MENU_TEXT"] = SP.PROC_TEXT;
            e.NewValues["URL_KEY"] = SP.MsgId;

        }
    }
    /// <summary>
    /// Locks the MENU_ID and MENU_TEXT editors in ASPxGridView22.
    /// </summary>
    protected void ASPxGridView22_CellEditorInitialize(object sender, DevExpress.Web.ASPxGridView.ASPxGridViewEditorEventArgs e)
    {
        string NField = e.Column.FieldName;
        if (NField == "MENU_ID" || NField == "MENU_TEXT")
        {
            e.Editor.ReadOnly = true;
            (e.Editor as WebControl).BackColor = Color.LightGray;
        }
    }
    /// <summary>
    /// Locks the MENU_ID and MENU_TEXT editors in ASPxGridView32.
    /// </summary>
    protected void ASPxGridView32_CellEditorInitialize(object sender, DevExpress.Web.ASPxGridView.ASPxGridViewEditorEventArgs e)
    {
        string NField = e.Column.FieldName;
        if (NField == "MENU_ID" || NField == "MENU_TEXT")
        {
            e.Editor.ReadOnly = true;
            (e.Editor as WebControl).BackColor = Color.LightGray;
        }
    }
    /// <summary>
    /// The MENU_VOID label for ASPxGridView32 rows, labL22MENU_VOID, is looked up in the sender
    /// grid, and the ASPxGridView22 lookup only acts as a guard.
    /// </summary>
    protected void ASPxGridView32_HtmlDataCellPrepared(object sender, DevExpress.Web.ASPxGridView.ASPxGridViewTableDataCellEventArgs e)
    {
        DevExpress.Web.ASPxGridView.ASPxGridView GridMain = this.FindControl<DevExpress.Web.ASPxGridView.ASPxGridView>("ASPxGridView22");
        if (GridMain != null)
        {
            DevExpress.Web.ASPxGridView.ASPxGridView GridChild1 = sender as DevExpress.Web.ASPxGridView.ASPxGridView;
            if (GridChild1 != null)
            {
                if (e.DataColumn.FieldName == "MENU_VOID")
                {
                    int value;
                    DevExpress.Web.ASPxEditors.ASPxLabel labVoid = GridChild1.FindRowCellTemplateControl(e.VisibleIndex, e.DataColumn, "labL22MENU_VOID") as DevExpress.Web.ASPxEditors.ASPxLabel;
                    value = Convert.ToInt32(e.CellValue.ToString());
                    if (value == 0)
                    {
                        labVoid.Text = "否";
                        labVoid.ForeColor = Color.Black;
                    }
                    else
                    {
                        labVoid.Text = "是";
                        labVoid.ForeColor = Color.Red;
                    }
                }
            }
        }
    }
    /// <summary>
    /// The same hover highlighting for ASPxGridView32 data rows.
    /// </summary>
    protected void ASPxGridView32_HtmlRowCreated(object sender, DevExpress.Web.ASPxGridView.ASPxGridViewTableRowEventArgs e)
    {
        if (e.RowType != DevExpress.Web.ASPxGridView.GridViewRowType.Data) return;
        e.Row.Attributes.Add("onmouseover", "defcolor=this.style.backgroundColor;this.style.backgroundColor='#FFBB33';");
        e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=defcolor;");
    }
    /// <summary>
    /// Expanding an ASPxGridView32 row focuses it in the sender grid and refilters edsL32 before
    /// ASPxGridView42 rebinds.
    /// </summary>
    protected void ASPxGridView32_DetailRowExpandedChanged(object sender, DevExpress.Web.ASPxGridView.ASPxGridViewDetailRowEventArgs e)
    {
        DevExpress.Web.ASPxGridView.ASPxGridView GridMain = this.FindControl<DevExpress.Web.ASPxGridView.ASPxGridView>("ASPxGridView22");
        if (GridMain != null)
        {
            DevExpress.Web.ASPxGridView.ASPxGridView GridChild1 = sender as DevExpress.Web.ASPxGridView.ASPxGridView;
            if (GridChild1 != null)
            {
                GridChild1.FocusedRowIndex = e.VisibleIndex;
                DevExpress.Web.ASPxGridView.ASPxGridView GridChild2 = FindControl<DevExpress.Web.ASPxGridView.ASPxGridView>(GridChild1, "ASPxGridView42");
                if (GridChild2 != null)
                {
                    edsL32.WhereParameters["MENU_KEY"].DefaultValue =
                      GridChild1.GetRowValues(GridChild1.FocusedRowIndex, "MENU_ID").ToString();
                    GridChild2.DataBind();
                }
            }
        }
    }
    /// <summary>
    /// The same MENU_URL rule for second-level rows of the second tree.
    /// </summary>
    protected void ASPxGridView32_RowUpdating(object sender, DevExpress.Web.Data.ASPxDataUpdatingEventArgs e)
    {
        mainlib.mainfunc mf = new mainlib.mainfunc();
        dblib.cSYS_PROCDAT SP = mf.GetProcText(e.NewValues["MENU_URL"].ToString());
        short nMenu_Void = 0;
        if (e.NewValues["MENU_URL"].ToString() == "0000")
        {
            e.NewValues["MENU_URL"] = "";
            e.NewValues["MENU_TEXT"] = "";
            nMenu_Void = 1;
            e.NewValues["MENU_VOID"] = nMenu_Void;
            e.NewValues["URL_KEY"] = "";
        }
        else
        {
            e.NewValues["MENU_TEXT"] = SP.PROC_TEXT;
            e.NewValues["URL_KEY"] = SP.MsgId;

        }
    }
    /// <summary>
    /// Locks the MENU_ID and MENU_TEXT editors in ASPxGridView42.
    /// </summary>
    protected void ASPxGridView42_CellEditorInitialize(object sender, DevExpress.Web.ASPxGridView.ASPxGridViewEditorEventArgs e)
    {
        string NField = e.Column.FieldName;
        if (NField == "MENU_ID" || NField == "MENU_TEXT")
        {
            e.Editor.ReadOnly = true;
            (e.Editor as WebControl).BackColor = Color.LightGray;
        }
    }

    /// <summary>
    /// The MENU_VOID label for ASPxGridView42 rows, labL32MENU_VOID. The label is taken from the
    /// sender grid, after both ancestor grids are found.
    /// </summary>
    protected void ASPxGridView42_HtmlDataCellPrepared(object sender, DevExpress.Web.ASPxGridView.ASPxGridViewTableDataCellEventArgs e)
    {
        DevExpress.Web.ASPxGridView.ASPxGridView GridMain = this.FindControl<DevExpress.Web.ASPxGridView.ASPxGridView>("ASPxGridView22");
        if (GridMain != null)
        {
            DevExpress.Web.ASPxGridView.ASPxGridView GridChild1 = FindControl<DevExpress.Web.ASPxGridView.ASPxGridView>(GridMain, "ASPxGridView32");
            if (GridChild1 != null)
            {
                DevExpress.Web.ASPxGridView.ASPxGridView GridChild2 = sender as DevExpress.Web.ASPxGridView.ASPxGridView;
                if (GridChild2 != null)
                {
                    if (e.DataColumn.FieldName == "MENU_VOID")
                    {
                        int value;
                        DevExpress.Web.ASPxEditors.ASPxLabel labVoid = GridChild2.FindRowCellTemplateControl(e.VisibleIndex, e.DataColumn, "labL32MENU_VOID") as DevExpress.Web.ASPxEditors.ASPxLabel;
                        value = Convert.ToInt32(e.CellValue.ToString());
                        if (value == 0)
                        {
                            labVoid.Text = "否";
                            labVoid.ForeColor = Color.Black;
                        }
                        else
                        {
                            labVoid.Text = "是";
                            labVoid.ForeColor = Color.Red;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// The same hover highlighting for ASPxGridView42 data rows.
    /// </summary>
    protected void ASPxGridView42_HtmlRowCreated(object sender, DevExpress.Web.ASPxGridView.ASPxGridViewTableRowEventArgs e)
    {
        if (e.RowType != DevExpress.Web.ASPxGridView.GridViewRowType.Data) return;
        e.Row.Attributes.Add("onmouseover", "defcolor=this.style.backgroundColor;this.style.backgroundColor='#FFBB33';");
        e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=defcolor;");
    }

    /// <summary>
    /// The same MENU_URL rule for third-level rows of the second tree.
    /// </summary>
    protected void ASPxGridView42_RowUpdating(object sender, DevExpress.Web.Data.ASPxDataUpdatingEventArgs e)
    {
        mainlib.mainfunc mf = new mainlib.mainfunc();
        dblib.cSYS_PROCDAT SP = mf.GetProcText(e.NewValues["MENU_URL"].ToString());
        short nMenu_Void = 0;
        if (e.NewValues["MENU_URL"].ToString() == "0000")
        {
            e.NewValues["MENU_URL"] = "";
            e.NewValues["MENU_TEXT"] = "";
            nMenu_Void = 1;
            e.NewValues["MENU_VOID"] = nMenu_Void;
            e.NewValues["URL_KEY"] = "";
        }
        else
        {
            e.NewValues["MENU_TEXT"] = SP.PROC_TEXT;
            e.NewValues["URL_KEY"] = SP.MsgId;
        }
    }
}
