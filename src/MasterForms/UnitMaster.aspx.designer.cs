#pragma warning disable 1591

/// <summary>
///MasterForms_UnitMaster class.
///</summary>
[global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
public partial class MasterForms_UnitMaster : global::System.Web.UI.Page, global::System.Web.SessionState.IRequiresSessionState {
    
    protected global::System.Web.UI.WebControls.Label lblUnitList;
    protected global::System.Web.UI.WebControls.GridView gdvUnits;
    protected global::System.Web.UI.WebControls.Button btnAddUnit;
    protected global::System.Web.UI.WebControls.Button btnDeleteUnit;
    protected global::System.Web.UI.WebControls.Button btnShowPopup;
    protected global::System.Web.UI.WebControls.Button btnNewPopup;
    protected global::AjaxControlToolkit.ModalPopupExtender mdlPopupNewUnit;
    protected global::AjaxControlToolkit.ModalPopupExtender mdlPopupUpdateUnit;
    protected global::System.Web.UI.WebControls.Label lblEnterUnit;
    protected global::System.Web.UI.WebControls.Label lblEnterUnitName;
    protected global::System.Web.UI.WebControls.Label lblcUnit;
    protected global::System.Web.UI.HtmlControls.HtmlTextArea txtUnit;
    protected global::System.Web.UI.WebControls.Label lblEnterDescription;
    protected global::System.Web.UI.WebControls.TextBox txtDescription;
    protected global::System.Web.UI.UpdatePanel upUnitInfo;
    protected global::System.Web.UI.WebControls.Button btnSaveUnit;
    protected global::System.Web.UI.WebControls.Button btnCancel;
    protected global::System.Web.UI.WebControls.Panel pnlUnit;
    protected global::System.Web.UI.WebControls.Panel pnlNewUnit;
    protected global::System.Web.UI.WebControls.Label lblUpdateUnit;
    protected global::System.Web.UI.WebControls.Label lblUpdateUnitName;
    protected global::System.Web.UI.WebControls.Label lblcuUnit;
    protected global::System.Web.UI.HtmlControls.HtmlTextArea txtUpdateUnit;
    protected global::System.Web.UI.WebControls.Label lblUpdateDesc;
    protected global::System.Web.UI.WebControls.TextBox txtUpdateDesc;
    protected global::System.Web.UI.UpdatePanel upUpdateUnit;
    protected global::System.Web.UI.WebControls.Button btnUpdateUnit;
    protected global::System.Web.UI.WebControls.Button btnUpdateCancel;
    protected global::System.Web.UI.WebControls.Panel pnlUUnit;
    protected global::System.Web.UI.WebControls.Panel pnlUpdateUnit;
    protected global::AjaxControlToolkit.RoundedCornersExtender RoundedCornersExtender1;
    protected global::AjaxControlToolkit.RoundedCornersExtender RoundedCornersExtender2;
    
    /// <summary>
    ///Profile property.
    ///</summary>
    protected global::System.Web.Profile.DefaultProfile Profile {
        get {
            return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    
    /// <summary>
    ///ApplicationInstance property.
    ///</summary>
    protected global::ASP.global_asax ApplicationInstance {
        get {
            return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }
}
#pragma warning restore 1591
