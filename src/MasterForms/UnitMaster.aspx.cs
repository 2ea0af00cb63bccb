/*
 * Serves a master page for units: it lists them in a sortable, paged grid, adds them from one
 * modal popup, edits them in another and deletes the rows whose checkboxes are ticked. Every
 * database call goes through the shared dbobj.dbManager in the same order: Open, create seven
 * parameters, run the stored procedure sp_tbUnitMaster with a @flag that picks the action, read
 * output parameter 4 when needed, then Dispose. ViewState carries the unit being edited between
 * the view postback and the update postback. ViewState also carries a sort direction that flips
 * each time it is read.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DataAccessLayer;

public partial class MasterForms_UnitMaster : System.Web.UI.Page
{ AccessDB dbobj = new AccessDB();

    protected void Page_Load(object sender, EventArgs e)
    {
        // Users without a session or without UserId and UserRole are sent to the login page;
        // Response.Redirect(string) ends the response, so nothing below runs for them.
        if (Session.Count == 0 || Session["UserId"] == null || Session["UserRole"] == null)
        {
            Response.Redirect("~/frmLogin.aspx");
        }

        if (!this.Page.IsPostBack)
        {
            // The sortOrder getter calls ToString on this entry, so it must be set before that
            // getter is first read on any postback.
            ViewState["sortOrder"] = "";
            BindUnitList("", "");
            ViewState["UnitId"] = "";
        }
    }

    /// <summary>
    /// Loads the unit list with flag 2 and binds it to the grid, optionally sorted; sortDir is used
    /// only when sortExp is not empty.
    /// </summary>
    private void BindUnitList(string sortExp, string sortDir)
    {
        try
        {
            // The grid is cleared first, so an error or an empty result leaves an empty grid
            // rather than the previous rows.
            gdvUnits.DataSource = null;
            gdvUnits.DataBind();

            dbobj.dbManager.Open();
            dbobj.dbManager.CreateParameters(7);
            // For listing, only @flag matters to this call; UnitId, name and description get fixed
            // placeholder values. The three output parameters are sized 150.
            dbobj.dbManager.AddParameters(0, "@flag", 2, "Input", 0);
            dbobj.dbManager.AddParameters(1, "@UnitId", 0, "Input", 0);
            dbobj.dbManager.AddParameters(2, "@UnitNm", "temp", "Input", 0);
            dbobj.dbManager.AddParameters(3, "@Description", 0, "Input", 0);
            dbobj.dbManager.AddParameters(4, "@ResultId", "inoutparam", "Output", 150);
            dbobj.dbManager.AddParameters(5, "@OutParaID", "inoutparam", "Output", 150);
            dbobj.dbManager.AddParameters(6, "@OutParaTable", "inoutparam", "Output", 150);
            DataSet ds = dbobj.dbManager.ExecuteDataSet(CommandType.StoredProcedure, "sp_tbUnitMaster");

            // The grid is bound only when the procedure returns a table with at least one row.
            if (ds.Tables.Count != 0)
            {
                if (ds.Tables[0].Rows.Count > 0)
                {                  
                    DataView dvr = ds.Tables[0].DefaultView;
                    if (sortExp != string.Empty)
                    {
                        // Builds the DataView sort string, for example sortExp "UnitNm" and
                        // sortDir "desc" give "UnitNm desc".
                        dvr.Sort = string.Format("{0} {1}", sortExp, sortDir);
                    }
                    gdvUnits.DataSource = dvr;
                    gdvUnits.DataBind();

                    
                }
            }
        }
        catch (Exception ex)
        {
            string strScript = "<script language=\"javascript\">alert('Unit List Not Loaded. '); </script>";
            ScriptManager.RegisterStartupScript(this.Page, typeof(System.Web.UI.Page),
           "ListMessage", strScript, false);
        }
        finally
        {
            // Every rebind forgets the unit chosen for editing, so a later update needs a fresh
            // View click.
            ViewState["UnitId"] = "";
            dbobj.dbManager.Dispose();
        }
    }

    /// <summary>
    /// Reading this property flips the stored direction before returning it: "" or "asc" becomes
    /// "desc", and "desc" becomes "asc". Successive reads after page load give "desc", "asc",
    /// "desc", and callers that pass an empty sort expression still flip it.
    /// </summary>
    public string sortOrder
    {
        get
        {
            if (ViewState["sortOrder"].ToString() == "desc")
            { ViewState["sortOrder"] = "asc"; }
            else
            { ViewState["sortOrder"] = "desc"; }

            return ViewState["sortOrder"].ToString();
        }

        set { ViewState["sortOrder"] = value; }
    }

    /// <summary>
    /// Deletes each checked unit with its own flag 4 call. It collects the names of units whose
    /// result is not "0", then shows one summary alert and rebinds.
    /// </summary>
    protected void btnDeleteUnit_Click(object sender, EventArgs e)
    {
        CheckBox Chk;
        int UnitId = 0;
        string ReturnUnit = "";
        string strmsg = string.Empty;
        string strScript = string.Empty;
        foreach (GridViewRow dr in gdvUnits.Rows)
        {
            Chk = (CheckBox)dr.FindControl("Chk");
            if (Chk.Checked)
            {
                // The row's data key supplies the unit id, taken by row index.
                UnitId = Convert.ToInt32(gdvUnits.DataKeys[dr.RowIndex].Value);
                try
                {
                    dbobj.dbManager.Open();
                    dbobj.dbManager.CreateParameters(7);
                    dbobj.dbManager.AddParameters(0, "@flag", 4, "Input", 0);
                    dbobj.dbManager.AddParameters(1, "@UnitId", UnitId, "Input", 0);
                    dbobj.dbManager.AddParameters(2, "@UnitNm", "temp", "Input", 0);
                    dbobj.dbManager.AddParameters(3, "@Description", 0, "Input", 0);
                    dbobj.dbManager.AddParameters(4, "@ResultId", "inoutparam", "Output", 150);
                    dbobj.dbManager.AddParameters(5, "@OutParaID", "inoutparam", "Output", 150);
                    dbobj.dbManager.AddParameters(6, "@OutParaTable", "inoutparam", "Output", 150);
                    dbobj.dbManager.ExecuteNonQuery(CommandType.StoredProcedure, "sp_tbUnitMaster");

                    // A result other than "0" means the unit was not deleted. Its grid name is
                    // added to a comma-separated list, so two refused rows "Kg" and "Box" give
                    // "Kg,Box".
                    if (dbobj.dbManager.Parameters[4].Value.ToString().Trim() != "0")
                    {
                        if (ReturnUnit == "")
                        {
                            ReturnUnit = ((LinkButton)dr.FindControl("lnkbtnUnitName")).Text;
                        }
                        else
                        {
                            ReturnUnit = ReturnUnit + "," + ((LinkButton)dr.FindControl("lnkbtnUnitName")).Text;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A call that throws shows this alert and adds no name to the list, and the
                    // loop goes on with the next row.
                    strmsg = "Can not delete this Unit. Because it is in use.";
                    strScript = "<script language=\"javascript\">alert('" + strmsg + "'); </script>";
                    ScriptManager.RegisterStartupScript(this.Page, typeof(System.Web.UI.Page),
                "UserMessage", strScript, false);
                }
            }
        }
        if (ReturnUnit == "")
        { strmsg = "Record Deleted Successfully. "; }
        else { strmsg = "Cannot Delete " + ReturnUnit.Replace("\\", "\\\\").Replace("'", "\\'").Replace("<", "\\x3C") + " Because It is in used"; }
        strScript = "<script language=\"javascript\">alert('" + strmsg + "'); </script>";
        ScriptManager.RegisterStartupScript(this.Page, typeof(System.Web.UI.Page),
           "UserMessage", strScript, false);
        // Rebinds with no sort expression, so the list returns to its unsorted order after
        // deletion.
        BindUnitList("", sortOrder);

    }
    protected void gdvUnits_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        // The new page index must be set before rebinding, or the grid would redraw the old page.
        gdvUnits.PageIndex = e.NewPageIndex;
        BindUnitList("", sortOrder);
    }
    protected void gdvUnits_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName.Trim() == "View")
        {
            // The View command's argument carries the unit id. It is kept in ViewState so the
            // later update postback knows which unit to change.
            Int32 UnitId = Convert.ToInt32(e.CommandArgument);
            ViewState["UnitId"] = Convert.ToString(UnitId);
            //Unit PopUp      
            GetUnitDetails(UnitId);
            // GetUnitDetails clears the id when loading fails, so the edit popup opens only when
            // no exception occurred.
            if (ViewState["UnitId"].ToString() != "")
            { mdlPopupUpdateUnit.Show(); }


        }
    }
    /// <summary>
    /// Fetches one unit with flag 3 and copies its name and description into the edit popup's
    /// fields, trimmed.
    /// </summary>
    private void GetUnitDetails(int UnitId)
    {
        try
        {
            dbobj.dbManager.Open();
            dbobj.dbManager.CreateParameters(7);
            dbobj.dbManager.AddParameters(0, "@flag", 3, "Input", 0);
            dbobj.dbManager.AddParameters(1, "@UnitId", UnitId, "Input", 0);
            dbobj.dbManager.AddParameters(2, "@UnitNm", "temp", "Input", 0);
            dbobj.dbManager.AddParameters(3, "@Description", 0, "Input", 0);
            dbobj.dbManager.AddParameters(4, "@ResultId", "inoutparam", "Output", 150);
            dbobj.dbManager.AddParameters(5, "@OutParaID", "inoutparam", "Output", 150);
            dbobj.dbManager.AddParameters(6, "@OutParaTable", "inoutparam", "Output", 150);

            DataSet ds = dbobj.dbManager.ExecuteDataSet(CommandType.StoredProcedure, "sp_tbUnitMaster");
            if (ds.Tables.Count != 0)
            {
                if (ds.Tables[0].Rows.Count != 0)
                {
                    // The name field is an HTML text area, so it is set through Value rather than
                    // Text.
                    txtUpdateUnit.Value = Convert.ToString(ds.Tables[0].Rows[0]["UnitNm"]).Trim();
                    txtUpdateDesc.Text = Convert.ToString(ds.Tables[0].Rows[0]["Description"]).Trim();
                }
            }
        }
        catch (Exception ex)
        {
            ViewState["UnitId"] = "";
            string strScript = "<script language=\"javascript\">alert('Unit Details Not Loaded. '); </script>";
            ScriptManager.RegisterStartupScript(this.Page, typeof(System.Web.UI.Page),
           "UserMessage", strScript, false);
        }
        finally
        {
            dbobj.dbManager.Dispose();
        }
    }
    protected void gdvUnits_RowCreated(object sender, GridViewRowEventArgs e)
    {
        // Only plain and alternate data rows are wired; rows in any other state are skipped.
        if (e.Row.RowType == DataControlRowType.DataRow && (e.Row.RowState == DataControlRowState.Normal || e.Row.RowState == DataControlRowState.Alternate))
        {
            CheckBox cb = (CheckBox)e.Row.Cells[1].FindControl("Chk");
            CheckBox chkAll = (CheckBox)gdvUnits.HeaderRow.FindControl("ChkAll");
            // Ticking a row checkbox calls the client function ChildClick with the checkbox and
            // the client id of the header's ChkAll box.
            cb.Attributes["onclick"] = string.Format("javascript:ChildClick(this,'{0}');", chkAll.ClientID);
        }
    } 
    protected void gdvUnits_Sorting(object sender, GridViewSortEventArgs e)
    {
        // Each sort click reads sortOrder and so flips the direction, even when a different column
        // is clicked.
        BindUnitList(e.SortExpression, sortOrder);

    }
    protected void btnSaveUnit_Click(object sender, EventArgs e)
    {
        fnSaveUnit();
        // The new-unit popup closes whatever the save outcome was.
        mdlPopupNewUnit.Hide();
    }
    /// <summary>
    /// Inserts a unit with flag 1 and UnitId 0, taking the trimmed name and description from the
    /// new-unit form.
    /// </summary>
    private void fnSaveUnit()
    {
        try
        {
            dbobj.dbManager.Open();
            dbobj.dbManager.CreateParameters(7);
            dbobj.dbManager.AddParameters(0, "@flag", 1, "Input", 0);
            dbobj.dbManager.AddParameters(1, "@UnitId", 0, "Input", 0);
            dbobj.dbManager.AddParameters(2, "@UnitNm", txtUnit.Value.Trim(), "Input", 0);
            dbobj.dbManager.AddParameters(3, "@Description", txtDescription.Text.Trim(), "Input", 0);
            dbobj.dbManager.AddParameters(4, "@ResultId", "inoutparam", "Output", 150);
            dbobj.dbManager.AddParameters(5, "@OutParaID", "inoutparam", "Output", 150);
            dbobj.dbManager.AddParameters(6, "@OutParaTable", "inoutparam", "Output", 150);

            dbobj.dbManager.ExecuteNonQuery(CommandType.StoredProcedure, "sp_tbUnitMaster");
            string strmsg = string.Empty;
            string strScript = string.Empty;
            // Result "1" means saved: the form is cleared, panels hidden, an alert shown and the
            // list rebound. Result "2" means the name already exists. Any other value shows no
            // message.
            if (dbobj.dbManager.Parameters[4].Value.ToString().Trim() == "1")
            {
                txtUnit.Value = string.Empty;
                txtDescription.Text = string.Empty;
                pnlNewUnit.Style.Add("display", "none");
                pnlUpdateUnit.Style.Add("display", "none");

                strmsg = "Unit Information Saved Successfully. ";
                strScript = "<script language=\"javascript\">alert('" + strmsg + "'); </script>";
                ScriptManager.RegisterStartupScript(this.Page, typeof(System.Web.UI.Page),
               "UserMessage", strScript, false);
                BindUnitList("", sortOrder);
            }
            else if (dbobj.dbManager.Parameters[4].Value.ToString().Trim() == "2")
            {
                pnlNewUnit.Style.Add("display", "none");
                pnlUpdateUnit.Style.Add("display", "none");
                strmsg = "Unit Already Exist! ";
                strScript = "<script language=\"javascript\">alert('" + strmsg + "');</script>";
                ScriptManager.RegisterStartupScript(this.Page, typeof(System.Web.UI.Page),
              "UserMessage", strScript, false);
            }
            // The Save and Cancel buttons are shown again by clearing their display style, in both
            // outcomes.
            btnCancel.Style.Add("Display", "");
            btnSaveUnit.Style.Add("Display", "");
        }
        catch (Exception ex)
        {
            string strScript = "<script language=\"javascript\">alert('Unit Information Not Saved. '); </script>";
            ScriptManager.RegisterStartupScript(this.Page, typeof(System.Web.UI.Page),
           "UserMessage", strScript, false);
        }
        finally
        {
            dbobj.dbManager.Dispose();
        }
    }
    /// <summary>
    /// Runs the update and then closes the edit popup whatever the outcome.
    /// </summary>
    protected void btnUpdateUnit_Click(object sender, EventArgs e)
    {
        fnUpdateUnit();
        mdlPopupUpdateUnit.Hide();
    }
    private void fnUpdateUnit()
    {
        try
        {
            dbobj.dbManager.Open();
            dbobj.dbManager.CreateParameters(7);
            dbobj.dbManager.AddParameters(0, "@flag", 5, "Input", 0);
            // The id comes from the earlier View click. If ViewState holds "", Convert.ToInt32
            // throws, and the catch shows "Record Not Updated".
            dbobj.dbManager.AddParameters(1, "@UnitId", Convert.ToInt32(ViewState["UnitId"]), "Input", 0);
            dbobj.dbManager.AddParameters(2, "@UnitNm", txtUpdateUnit.Value.Trim(), "Input", 0);
            dbobj.dbManager.AddParameters(3, "@Description", txtUpdateDesc.Text.Trim(), "Input", 0);
            dbobj.dbManager.AddParameters(4, "@ResultId", "inoutparam", "Output", 150);
            dbobj.dbManager.AddParameters(5, "@OutParaID", "inoutparam", "Output", 150);
            dbobj.dbManager.AddParameters(6, "@OutParaTable", "inoutparam", "Output", 150);

            dbobj.dbManager.ExecuteNonQuery(CommandType.StoredProcedure, "sp_tbUnitMaster");
            string strmsg = string.Empty;
            string strScript = string.Empty;
            // On result "1", the chosen id and the edit fields are cleared before the success
            // alert and the rebind.
            if (dbobj.dbManager.Parameters[4].Value.ToString().Trim() == "1")
            {
                ViewState["UnitId"] = "";
                txtUpdateUnit.Value = string.Empty;
                txtUpdateDesc.Text = string.Empty;

                pnlUpdateUnit.Style.Add("display", "none");
                pnlNewUnit.Style.Add("display", "none");
                strmsg = "Record Updated Successfully. ";
                strScript = "<script language=\"javascript\">alert('" + strmsg + "'); </script>";
                ScriptManager.RegisterStartupScript(this.Page, typeof(System.Web.UI.Page),
               "UserMessage", strScript, false);
                BindUnitList("", sortOrder);
            }
            else if (dbobj.dbManager.Parameters[4].Value.ToString().Trim() == "2")
            {
                // A duplicate name also drops the chosen unit and clears the form, so a retry
                // needs another View click.
                ViewState["UnitId"] = "";
                txtUpdateUnit.Value = string.Empty;
                txtUpdateDesc.Text = string.Empty;

                pnlUpdateUnit.Style.Add("display", "none");
                pnlNewUnit.Style.Add("display", "none");
                strmsg = "Unit Already Exist! ";
                strScript = "<script language=\"javascript\">alert('" + strmsg + "');</script>";
                ScriptManager.RegisterStartupScript(this.Page, typeof(System.Web.UI.Page),
              "UserMessage", strScript, false);

            }
            // The update popup's buttons are shown again by clearing their display style.
            btnUpdateCancel.Style.Add("Display", "");
            btnUpdateUnit.Style.Add("Display", "");
        }
        catch (Exception ex)
        {
            string strScript = "<script language=\"javascript\">alert('Record Not Updated. '); </script>";
            ScriptManager.RegisterStartupScript(this.Page, typeof(System.Web.UI.Page),
           "UserMessage", strScript, false);
        }
        finally
        {
            dbobj.dbManager.Dispose();
        }
    }
    /// <summary>
    /// Only opens the empty new-unit popup; saving happens in btnSaveUnit_Click.
    /// </summary>
    protected void btnAddUnit_Click(object sender, EventArgs e)
    {
        mdlPopupNewUnit.Show();
    }
}
