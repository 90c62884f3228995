/*
 * Builds one data-entry page with a search grid and renders it as HTML. OnInit must run first: it
 * reads the request's status values, opens a StreamContext on the database, and lays out the form.
 * The form holds three code boxes, each with a lookup browser and a name box, plus fields defined
 * in database rows, permission-gated audit captions and a paged grid, all handed to oWindow.
 * setValue copies box text into the entity and getValue copies the entity back into the panels and
 * controls. Render then adds toolbars, filters the grid from the lookup text and writes the
 * window.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Collections.Generic;
using System.ComponentModel;
using System.Resources;


using Dot.StreamObject;
using Ixlelin.Framework;
using Ixlelin.Framework.Util;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.UI;

namespace Ixlelin.UserPanel
{
	/// <summary>
	/// One instance serves one page: every control is a field so that OnInit, setValue, getValue
	/// and Render all work on the same configured objects.
	/// </summary>
	public class UID02215AV
	{
		/// <summary>
		/// Passed as the source tag to every ZZTrace call in this class.
		/// </summary>
		private const string ZFILE_NAME = "UID02215AV";
		/// <summary>
		/// Given to the grid as its ZZMUKI_EDITION in OnInit.
		/// </summary>
		private const string IXLELIN_EDITION = "MIN";

		/// <summary>
		/// Created in OnInit before any field is added to it, so nothing may call AddObject or
		/// AuthObject on it earlier.
		/// </summary>
		private XForm oXForm;
		/// <summary>
		/// The instance created here is replaced in OnInit by the panels dbTab builds, and can also
		/// be swapped through ZZPanels.
		/// </summary>
		private WebPanels objWebPanels = new WebPanels();
		private XEventArgs objXEventArgs = new XEventArgs();
		/// <summary>
		/// Created in OnInit from DbName and then shared with the converter, permission checker,
		/// window, lookup, toolbars and grid; it is null before OnInit, so Render depends on OnInit
		/// having run.
		/// </summary>
		private StreamContext Trans;
		private string _ATVT_CODE = "";
		/// <summary>
		/// Key under which captions, panels, permissions, lookups and the window are resolved;
		/// OnInit sets it again to the same value.
		/// </summary>
		private string UID_CODE = "UID02215A";
		private string _DbName = "";
		/// <summary>
		/// Only exposed through the DATA_STATUS_CODE property; the toolbars read the entity's
		/// DATA_STATUS_CODE instead.
		/// </summary>
		private string _DATA_STATUS_CODE = "NONE";
        private string _LOGON_LANG = "";

		/// <summary>
		/// Handed to the window just before rendering, so callers can add entries any time before
		/// Render.
		/// </summary>
		public List<LogisticException> Exceptions = new List<LogisticException>();
		private string _ZZLiveBlock = "";
		private string _ZZEventOpts = "";

		private string _ZZVIEW_STATUS_CODE = "";
		private string _ZZVIEW_STAGEU_CODE = "";
		private string _ZZEventStatus = "";
		private string _ZZEventStage = "";
		private string _ZZEventArgs = "";
		private string _ZZLOGON_ID = "";
		private ZZDocsPermission _DocsPermission = new ZZDocsPermission();
		private XConvert _Convert = new XConvert();

		/// <summary>
		/// Keyed string store filled from the HttpContext in OnInit; an empty "IsPostBack" value is
		/// what setValue treats as the first request.
		/// </summary>
		private XStatus _STATUS_DATA = new XStatus();
		private ZZCaptions _Captions = new ZZCaptions();
		private WebLookup _WebLookup = new WebLookup();
		private WebOption _WebOption = new WebOption();

		private Window oWindow = new Window();

		/// <summary>
		/// Carries field values between the controls (setValue, getValue) and the callers (Entity);
		/// its PK_DATA and DATA_STATUS_CODE also drive the grid pointer and the toolbars.
		/// </summary>
		private UID02215AE _UID02215AEntity = new UID02215AE();
		private WebBTNS objWebBTNS = new WebBTNS();

		private WebCellsPanel _WebCellsPanel = new WebCellsPanel();

		/// <summary>
		/// Each code box below has a paired WebBrowser for picking a value and a name box shown
		/// beside it; the WebCaption fields are display-only and only placed on the form when the
		/// permission check in OnInit passes.
		/// </summary>
		private WebTextBox objPNMSGTM_UID_CODE = new WebTextBox();
		private WebBrowser objPNMSGTM_UID_CODEBrw = new WebBrowser();
		private WebTextBox objVARIABLE_UID_NAME01 = new WebTextBox();
		private WebTextBox objPNMSGTM_ACCESS_RT_CODE = new WebTextBox();
		private WebBrowser objPNMSGTM_ACCESS_RT_CODEBrw = new WebBrowser();
		private WebTextBox objVARIABLE_ACCESS_RT_NAME01 = new WebTextBox();
		private WebTextBox objPNMSGTM_PN_TP_CODE = new WebTextBox();
		private WebBrowser objPNMSGTM_PN_TP_CODEBrw = new WebBrowser();
		private WebTextBox objVARIABLE_PN_TP_NAME01 = new WebTextBox();
		private WebCaption objPNMSGTM_USECURITY_CODE1 = new WebCaption();
		private WebCaption objPNMSGTM_USECURITY_CODE2 = new WebCaption();
		private WebCaption objPNMSGTM_USECURITY_CODE3 = new WebCaption();
		private WebCaption objPNMSGTM_USECURITY_CODE4 = new WebCaption();
		private WebCaption objPNMSGTM_USECURITY_CODE5 = new WebCaption();
		private WebCaption objPNMSGTM_USECURITY_CODE6 = new WebCaption();
		private WebCaption objPNMSGTM_UZADD_DATE = new WebCaption();
		private WebCaption objPNMSGTM_UZADD_USER = new WebCaption();
		private WebCaption objPNMSGTM_UZCHG_DATE = new WebCaption();
		private WebCaption objPNMSGTM_UZCHG_USER = new WebCaption();
		private WebCaption objPNMSGTM_USECURITY_RIGHT = new WebCaption();
		private WebCaption objPNMSGTM_USTAGE_CODE = new WebCaption();
		private WebHideBox objDATA_VFS_UXDIR_CODE = new WebHideBox();
		private WebCaption objPNMSGTM_XUID_CODE = new WebCaption();

		/// <summary>
		/// Receives every field component built from the database rows in OnInit, in the same order
		/// they are added to the form.
		/// </summary>
		private List<AComponent> _ZZCDFElect = new List<AComponent>();

		#region Normal function
		/// <summary>
		/// Reads the page's inputs into the entity. On a first request, a non-empty request value
		/// named lnk_PNMSGTM_UID_CODE or lnk_PNMSGTM_ACCESS_RT_CODE overrides the matching box, so
		/// a link can preset those codes; the type code has no such override. Example: first
		/// request with lnk_PNMSGTM_UID_CODE=A1 and an empty box gives UID_CODE "A1", while on a
		/// postback the box text is kept even if the parameter is still present.
		/// </summary>
		public void setValue()
		{
			// Box text is assigned first so it stands whenever no override applies.
			_UID02215AEntity.UID_CODE = _Convert.ToString(objPNMSGTM_UID_CODE.Text);
			if (_STATUS_DATA["IsPostBack"] == "")
			{
				if (ZZGeneral.XRequest("lnk_PNMSGTM_UID_CODE") != "")
				{
					_UID02215AEntity.UID_CODE = ZZGeneral.XRequest("lnk_PNMSGTM_UID_CODE");
				}
			}
			_UID02215AEntity.UID_NAME01 = _Convert.ToString(objVARIABLE_UID_NAME01.Text);
			_UID02215AEntity.ACCESS_RT_CODE = _Convert.ToString(objPNMSGTM_ACCESS_RT_CODE.Text);
			if (_STATUS_DATA["IsPostBack"] == "")
			{
				if (ZZGeneral.XRequest("lnk_PNMSGTM_ACCESS_RT_CODE") != "")
				{
					_UID02215AEntity.ACCESS_RT_CODE = ZZGeneral.XRequest("lnk_PNMSGTM_ACCESS_RT_CODE");
				}
			}
			_UID02215AEntity.ACCESS_RT_NAME01 = _Convert.ToString(objVARIABLE_ACCESS_RT_NAME01.Text);
			_UID02215AEntity.PN_TP_CODE = _Convert.ToString(objPNMSGTM_PN_TP_CODE.Text);
			_UID02215AEntity.PN_TP_NAME01 = _Convert.ToString(objVARIABLE_PN_TP_NAME01.Text);
		}
		/// <summary>
		/// Reverse of setValue: the two codes also go into the panel keys XUID_CODE and
		/// XACCESS_RT_CODE, then every entity value is shown in its box or caption, including the
		/// audit and security captions that setValue never reads back.
		/// </summary>
		public void getValue()
		{
			// Storing the codes in the panels lets other parts of the page read the current
			// selection through objWebPanels.
			objWebPanels["UID02215A", "XUID_CODE"] = _Convert.ToString(_UID02215AEntity.UID_CODE);
			objWebPanels["UID02215A", "XACCESS_RT_CODE"] = _Convert.ToString(_UID02215AEntity.ACCESS_RT_CODE);
			objPNMSGTM_UID_CODE.Text = _Convert.ToString(_UID02215AEntity.UID_CODE);
			objVARIABLE_UID_NAME01.Text = _Convert.ToString(_UID02215AEntity.UID_NAME01);
			objPNMSGTM_ACCESS_RT_CODE.Text = _Convert.ToString(_UID02215AEntity.ACCESS_RT_CODE);
			objVARIABLE_ACCESS_RT_NAME01.Text = _Convert.ToString(_UID02215AEntity.ACCESS_RT_NAME01);
			objPNMSGTM_PN_TP_CODE.Text = _Convert.ToString(_UID02215AEntity.PN_TP_CODE);
			objVARIABLE_PN_TP_NAME01.Text = _Convert.ToString(_UID02215AEntity.PN_TP_NAME01);
			objPNMSGTM_USECURITY_CODE1.Text = _UID02215AEntity.USECURITY_CODE1;
			objPNMSGTM_USECURITY_CODE2.Text = _UID02215AEntity.USECURITY_CODE2;
			objPNMSGTM_USECURITY_CODE3.Text = _UID02215AEntity.USECURITY_CODE3;
			objPNMSGTM_USECURITY_CODE4.Text = _UID02215AEntity.USECURITY_CODE4;
			objPNMSGTM_USECURITY_CODE5.Text = _UID02215AEntity.USECURITY_CODE5;
			objPNMSGTM_USECURITY_CODE6.Text = _UID02215AEntity.USECURITY_CODE6;
			objPNMSGTM_USECURITY_RIGHT.Text = _UID02215AEntity.USECURITY_RIGHT.ToString();
			objPNMSGTM_UZADD_DATE.Text = _UID02215AEntity.UZADD_DATE;
			objPNMSGTM_UZADD_USER.Text = _UID02215AEntity.UZADD_USER;
			objPNMSGTM_UZCHG_DATE.Text = _UID02215AEntity.UZCHG_DATE;
			objPNMSGTM_UZCHG_USER.Text = _UID02215AEntity.UZCHG_USER;
		}

		/// <summary>
		/// Builds the whole page in a fixed order: status data and database context first, then
		/// panels, lookup, form fields, custom fields, permission-gated captions, dependencies, the
		/// grid and finally oWindow.OnInit. Each later step uses Trans, captions or oXForm prepared
		/// by an earlier one, so steps cannot be moved ahead of their inputs.
		/// </summary>
		public void OnInit(HttpContext objHttpContext)
		{
			UID_CODE = "UID02215A";
			// Read before anything else because the StreamContext, live management, captions and
			// grid all take this name; any DbName set before OnInit is replaced here.
			DbName = ZZGeneral.DbName();

			// Must run before the reads below; the two writes that follow record the page and
			// query codes in the same store.
			_STATUS_DATA.OnInit(objHttpContext);
			_STATUS_DATA["ZZXUID_CODE"] = UID_CODE;
			_STATUS_DATA["ZZUSQL_CODE"] = "QID02215A";
			ZZEventOpts = _STATUS_DATA["ZZEventOpts"];
			ZZLiveBlock = _STATUS_DATA["ZZLiveBlock"];
			LOGON_LANG = _STATUS_DATA["LOGON_LANG"];
			ZZEventStatus = _STATUS_DATA["ZZEventStatus"];
			ZZEventStage = _STATUS_DATA["ZZEventStage"];
			ZZEventArgs = _STATUS_DATA["ZZEventArgs"];
			ZZVIEW_STATUS_CODE = _STATUS_DATA["ZZVIEW_STATUS_CODE"];
			ZZVIEW_STAGEU_CODE = _STATUS_DATA["ZZVIEW_STAGEU_CODE"];
			Trans = new StreamContext(DbName);
			ZZTrace.Debug(ZFILE_NAME, "...123456...---" + ZZLiveBlock);

			// The live block named by the status data supplies the logon id; the language is taken
			// from it only when the status data gave none.
			XLiveManagement WLM = XLiveManagement.getInstance();
			WLM.DbName = DbName;
			ZZLOGON_ID = WLM[ZZLiveBlock].getValue("LOGON_ID");
			if (LOGON_LANG == "")
			{
				LOGON_LANG = WLM[ZZLiveBlock].getValue("LOGON_LANG");
			}

			// The converter needs the live block and context before setValue or getValue use it.
			_Convert.ZZLiveBlock = ZZLiveBlock;
			_Convert.Trans = Trans;

			_Captions = new ZZCaptions();
			_Captions.DbName = DbName;
			_DocsPermission.Trans = Trans;

			#region >> Creates Panels
			// Panels are built for this page code and replace the default instance before being
			// added to the window, so all later panel access uses the built set.
			dbTab objdbTab = new dbTab();
			objdbTab.UID_CODE = UID_CODE;
			objdbTab.Trans = Trans;
			objdbTab.Create();
			objWebPanels = objdbTab.Panels;
			oWindow.AddPanels(objWebPanels);
			oWindow.Trans = Trans;
			oWindow.ZZLiveBlock = ZZLiveBlock;
			oWindow.LOGON_LANG = LOGON_LANG;
			ZZSetting _ZZSetting = new ZZSetting();
			_ZZSetting.Trans = Trans;
			#endregion

			#region >> Component Index 0
			// Loaded once here, before the first Caption lookup below.
			_Captions.LoadCaption();
			_WebOption.Name = "Txt_Quick_Field";
			_WebOption.STATUS_CODE = "VIEW";
			_WebOption.VIEW_STATUS_CODE = "VIEW";

			// When the setting is true, an "any column" choice is added ahead of the three column
			// choices and the option control's status becomes HIDDEN; otherwise it stays VIEW with
			// only the three column choices.
			bool IsQuickField = _ZZSetting.getBoolean("ZZLOOKUP_ANY_COLUMN", "YES");
			if (IsQuickField == true)
			{
				_WebOption.Add("ZZLOOKUP_ANY_COLUMN", _Captions.Caption(UID_CODE, "lbl_ZZLOOKUP_ANY_COLUMN"));
				_WebOption.STATUS_CODE = "HIDDEN";
				_WebOption.VIEW_STAGEU_CODE = "HIDDEN";
			}
			_WebOption.Add("PNMSGTM.UID_CODE", _Captions.Caption(UID_CODE, "lbl_UID_CODE"));
			_WebOption.Add("PNMSGTM.ACCESS_RT_CODE", _Captions.Caption(UID_CODE, "lbl_ACCESS_RT_CODE"));
			_WebOption.Add("PNMSGTM.PN_TP_CODE", _Captions.Caption(UID_CODE, "lbl_PN_TP_CODE"));


			// The lookup is tied to the option list; in Render their two Text values together
			// decide the grid's search filter.
			_WebLookup.UGET_CODE = "QDD02215A";
			_WebLookup.Trans = Trans;
			_WebLookup.DbName = DbName;
			_WebLookup.XWebOption = _WebOption;
			oWindow.AddLookUp(_WebLookup);

			XOption SXOpt = new XOption();
			SXOpt.UID_CODE = UID_CODE;
			SXOpt.Trans = Trans;

			// Processed and attached to the form only after every field has been added.
			XDepend Depends = new XDepend();
			Depends.UID_CODE = UID_CODE;
			Depends.Trans = Trans;

			// Read in the custom-field section below, after the fixed fields.
			ZZCDF objZZCDF = new ZZCDF();
			objZZCDF.UID_CODE = UID_CODE;
			objZZCDF.Trans = Trans;

			// Must exist before the first AddObject call that follows.
			oXForm = new XForm();
			oXForm.UID_CODE = UID_CODE;
			oXForm.DbName = DbName;
			#endregion

			#region >> Component Index 1
			// Fixed fields use Index 102000 to 107000 in steps of 1000. Each code box has NEW_LINE
			// true and its name box NEW_LINE false, so a code and its name share a row; codes are
			// 12 long and names 40.
			objPNMSGTM_UID_CODE.Name = "Txt_PNMSGTM_UID_CODE";
			objPNMSGTM_UID_CODE.OnBlurEvents = "";
			objPNMSGTM_UID_CODE.Length = 12;
			objPNMSGTM_UID_CODE.Height = 0;
			objPNMSGTM_UID_CODE.Decimal_Point = 0;
			objPNMSGTM_UID_CODE.STATUS_CODE = "";
			objPNMSGTM_UID_CODE.Compulsory = false;
			objPNMSGTM_UID_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_UID_CODE");
			objPNMSGTM_UID_CODE.COLSPAN = 1;
			objPNMSGTM_UID_CODE.ROWSPAN = 1;
			objPNMSGTM_UID_CODE.Index = 102000;
			objPNMSGTM_UID_CODE.NEW_LINE = true;
			objPNMSGTM_UID_CODE.NEW_CELL = true;
			objPNMSGTM_UID_CODE.LINE_REVEAL = false;
			oXForm.AddObject(objPNMSGTM_UID_CODE);
			#endregion

			#region >> Component Index 2
			// Attaches the picker for this box; the browser's ACTIVE_FIELD names the column it
			// returns, and the blur handler calls RefreshData with the box's own control name.
			objPNMSGTM_UID_CODE.Browser = objPNMSGTM_UID_CODEBrw;
			objPNMSGTM_UID_CODEBrw.UGET_CODE = "UGET0183A";
			objPNMSGTM_UID_CODEBrw.Data_Viewer = "";
			objPNMSGTM_UID_CODEBrw.ACTIVE_FIELD = "ZUPRGHDM.UID_CODE";
			objPNMSGTM_UID_CODE.OnBlurEvents = "RefreshData('UGET0183A','XREF','Txt_PNMSGTM_UID_CODE');";
			objPNMSGTM_UID_CODE.OnBlurEvents = "RefreshData('UGET0183A','VIEW','Txt_PNMSGTM_UID_CODE');";
			objPNMSGTM_UID_CODE.UGET_CODE = "UGET0183A";
			#endregion

			#region >> Component Index 3
			objVARIABLE_UID_NAME01.Name = "Txt_VARIABLE_UID_NAME01";
			objVARIABLE_UID_NAME01.OnBlurEvents = "";
			objVARIABLE_UID_NAME01.Length = 40;
			objVARIABLE_UID_NAME01.Height = 0;
			objVARIABLE_UID_NAME01.Decimal_Point = 0;
			objVARIABLE_UID_NAME01.STATUS_CODE = "";
			objVARIABLE_UID_NAME01.Compulsory = false;
			objVARIABLE_UID_NAME01.Caption = _Captions.Caption(UID_CODE, "lbl_UID_NAME01");
			objVARIABLE_UID_NAME01.COLSPAN = 1;
			objVARIABLE_UID_NAME01.ROWSPAN = 1;
			objVARIABLE_UID_NAME01.Index = 103000;
			objVARIABLE_UID_NAME01.NEW_LINE = false;
			objVARIABLE_UID_NAME01.NEW_CELL = true;
			objVARIABLE_UID_NAME01.LINE_REVEAL = false;
			oXForm.AddObject(objVARIABLE_UID_NAME01);
			#endregion

			#region >> Component Index 4
			objPNMSGTM_ACCESS_RT_CODE.Name = "Txt_PNMSGTM_ACCESS_RT_CODE";
			objPNMSGTM_ACCESS_RT_CODE.OnBlurEvents = "";
			objPNMSGTM_ACCESS_RT_CODE.Length = 12;
			objPNMSGTM_ACCESS_RT_CODE.Height = 0;
			objPNMSGTM_ACCESS_RT_CODE.Decimal_Point = 0;
			// Compulsory, with STATUS_CODE "ADDNEW"; the type code below uses "ADDNEW,UPDATE" and
			// the user code box has an empty status and is optional.
			objPNMSGTM_ACCESS_RT_CODE.STATUS_CODE = "ADDNEW";
			objPNMSGTM_ACCESS_RT_CODE.Compulsory = true;
			objPNMSGTM_ACCESS_RT_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_ACCESS_RT_CODE");
			objPNMSGTM_ACCESS_RT_CODE.COLSPAN = 1;
			objPNMSGTM_ACCESS_RT_CODE.ROWSPAN = 1;
			objPNMSGTM_ACCESS_RT_CODE.Index = 104000;
			objPNMSGTM_ACCESS_RT_CODE.NEW_LINE = true;
			objPNMSGTM_ACCESS_RT_CODE.NEW_CELL = true;
			objPNMSGTM_ACCESS_RT_CODE.LINE_REVEAL = false;
			oXForm.AddObject(objPNMSGTM_ACCESS_RT_CODE);
			#endregion

			#region >> Component Index 5
			objPNMSGTM_ACCESS_RT_CODE.Browser = objPNMSGTM_ACCESS_RT_CODEBrw;
			objPNMSGTM_ACCESS_RT_CODEBrw.UGET_CODE = "UGET0185A";
			objPNMSGTM_ACCESS_RT_CODEBrw.Data_Viewer = "";
			objPNMSGTM_ACCESS_RT_CODEBrw.ACTIVE_FIELD = "ZNRTCDTM.ACCESS_RT_CODE";
			objPNMSGTM_ACCESS_RT_CODE.OnBlurEvents = "RefreshData('UGET0185A','XREF','Txt_PNMSGTM_ACCESS_RT_CODE');";
			objPNMSGTM_ACCESS_RT_CODE.OnBlurEvents = "RefreshData('UGET0185A','VIEW','Txt_PNMSGTM_ACCESS_RT_CODE');";
			objPNMSGTM_ACCESS_RT_CODE.UGET_CODE = "UGET0185A";
			#endregion

			#region >> Component Index 6
			objVARIABLE_ACCESS_RT_NAME01.Name = "Txt_VARIABLE_ACCESS_RT_NAME01";
			objVARIABLE_ACCESS_RT_NAME01.OnBlurEvents = "";
			objVARIABLE_ACCESS_RT_NAME01.Length = 40;
			objVARIABLE_ACCESS_RT_NAME01.Height = 0;
			objVARIABLE_ACCESS_RT_NAME01.Decimal_Point = 0;
			objVARIABLE_ACCESS_RT_NAME01.STATUS_CODE = "";
			objVARIABLE_ACCESS_RT_NAME01.Compulsory = false;
			objVARIABLE_ACCESS_RT_NAME01.Caption = _Captions.Caption(UID_CODE, "lbl_ACCESS_RT_NAME01");
			objVARIABLE_ACCESS_RT_NAME01.COLSPAN = 1;
			objVARIABLE_ACCESS_RT_NAME01.ROWSPAN = 1;
			objVARIABLE_ACCESS_RT_NAME01.Index = 105000;
			objVARIABLE_ACCESS_RT_NAME01.NEW_LINE = false;
			objVARIABLE_ACCESS_RT_NAME01.NEW_CELL = true;
			objVARIABLE_ACCESS_RT_NAME01.LINE_REVEAL = false;
			oXForm.AddObject(objVARIABLE_ACCESS_RT_NAME01);
			#endregion

			#region >> Component Index 7
			objPNMSGTM_PN_TP_CODE.Name = "Txt_PNMSGTM_PN_TP_CODE";
			objPNMSGTM_PN_TP_CODE.OnBlurEvents = "";
			objPNMSGTM_PN_TP_CODE.Length = 12;
			objPNMSGTM_PN_TP_CODE.Height = 0;
			objPNMSGTM_PN_TP_CODE.Decimal_Point = 0;
			objPNMSGTM_PN_TP_CODE.STATUS_CODE = "ADDNEW,UPDATE";
			objPNMSGTM_PN_TP_CODE.Compulsory = true;
			objPNMSGTM_PN_TP_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_PN_TP_CODE");
			objPNMSGTM_PN_TP_CODE.COLSPAN = 1;
			objPNMSGTM_PN_TP_CODE.ROWSPAN = 1;
			objPNMSGTM_PN_TP_CODE.Index = 106000;
			objPNMSGTM_PN_TP_CODE.NEW_LINE = true;
			objPNMSGTM_PN_TP_CODE.NEW_CELL = true;
			objPNMSGTM_PN_TP_CODE.LINE_REVEAL = false;
			oXForm.AddObject(objPNMSGTM_PN_TP_CODE);
			#endregion

			#region >> Component Index 8
			objPNMSGTM_PN_TP_CODE.Browser = objPNMSGTM_PN_TP_CODEBrw;
			objPNMSGTM_PN_TP_CODEBrw.UGET_CODE = "UGET0186A";
			objPNMSGTM_PN_TP_CODEBrw.Data_Viewer = "";
			objPNMSGTM_PN_TP_CODEBrw.ACTIVE_FIELD = "PNTPCDM.PN_TP_CODE";
			objPNMSGTM_PN_TP_CODE.OnBlurEvents = "RefreshData('UGET0186A','XREF','Txt_PNMSGTM_PN_TP_CODE');";
			objPNMSGTM_PN_TP_CODE.OnBlurEvents = "RefreshData('UGET0186A','VIEW','Txt_PNMSGTM_PN_TP_CODE');";
			objPNMSGTM_PN_TP_CODE.UGET_CODE = "UGET0186A";
			#endregion

			#region >> Component Index 9
			objVARIABLE_PN_TP_NAME01.Name = "Txt_VARIABLE_PN_TP_NAME01";
			objVARIABLE_PN_TP_NAME01.OnBlurEvents = "";
			objVARIABLE_PN_TP_NAME01.Length = 40;
			objVARIABLE_PN_TP_NAME01.Height = 0;
			objVARIABLE_PN_TP_NAME01.Decimal_Point = 0;
			objVARIABLE_PN_TP_NAME01.STATUS_CODE = "";
			objVARIABLE_PN_TP_NAME01.Compulsory = false;
			objVARIABLE_PN_TP_NAME01.Caption = _Captions.Caption(UID_CODE, "lbl_PN_TP_NAME01");
			objVARIABLE_PN_TP_NAME01.COLSPAN = 1;
			objVARIABLE_PN_TP_NAME01.ROWSPAN = 1;
			objVARIABLE_PN_TP_NAME01.Index = 107000;
			objVARIABLE_PN_TP_NAME01.NEW_LINE = false;
			objVARIABLE_PN_TP_NAME01.NEW_CELL = true;
			objVARIABLE_PN_TP_NAME01.LINE_REVEAL = false;
			oXForm.AddObject(objVARIABLE_PN_TP_NAME01);
			#endregion

			#region >> Control for ZZ Fields
			#region >> Create CDF Component
			// One control is built per row. CDF_TP_CODE "D" gives a date box, "L" a check box, "N"
			// a float box and any other value, empty included, a text box. The name is "Txt_CDF_"
			// plus CDF_CODE, so CDF_CODE "X1" becomes "Txt_CDF_X1"; a row with COLUMN_NULLABLE
			// false is compulsory, and ORDINAL sets its position.
			objZZCDF.Process();
			AComponent XCDF;
			foreach (VContexts ZZRow in objZZCDF.ZZCDFS)
			{
				if (ZZRow.getValue("CDF_TP_CODE") == "D")
				{
					XCDF = new WebDateBox();
				}
				else if (ZZRow.getValue("CDF_TP_CODE") == "L")
				{
					XCDF = new WebCheckBox();
				}
				else if (ZZRow.getValue("CDF_TP_CODE") == "N")
				{
					XCDF = new WebFloatBox();
				}
				else
				{
					XCDF = new WebTextBox();
				}

				XCDF.Name = "Txt_CDF_" + ZZRow.getValue("CDF_CODE");
				XCDF.Length = ZZRow.getInteger("CDF_LENGTH");
				XCDF.Height = 1;
				XCDF.Decimal_Point = ZZRow.getInteger("DECIMAL_POINT");
				XCDF.STATUS_CODE = ZZRow.getValue("STATUS_CODE");
				XCDF.Compulsory = !ZZRow.getBoolean("COLUMN_NULLABLE");
				// A non-empty LABEL_ID is looked up in the page captions; otherwise the row's
				// CDF_NAME01 text is shown as is.
				if (ZZRow.getValue("LABEL_ID") != "")
				{
					XCDF.Caption = _Captions.Caption(UID_CODE, ZZRow.getValue("LABEL_ID"));
				}
				else
				{
					XCDF.Caption = ZZRow.getValue("CDF_NAME01");
				}
				XCDF.COLSPAN = 1;
				XCDF.ROWSPAN = 1;
				XCDF.Index = ZZRow.getInteger("ORDINAL");
				XCDF.NEW_LINE = true;
				XCDF.NEW_CELL = true;
				XCDF.LINE_REVEAL = false;
				_ZZCDFElect.Add(XCDF);
				oXForm.AddObject(XCDF);
			}

			// Only when the logon user has the SECURITY_CODE right are the security, stage and
			// audit captions placed, two per row with NEW_LINE on the first of each pair; without
			// it they are never added, though getValue still sets their text.
			if (_DocsPermission.AccessRight(UID_CODE, ZZLOGON_ID, "SECURITY_CODE"))
			{


				objPNMSGTM_USECURITY_CODE1.NEW_LINE = true;
				objPNMSGTM_USECURITY_CODE1.Name = "Txt_PNMSGTM_USECURITY_CODE1";
				objPNMSGTM_USECURITY_CODE1.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE1");
				oXForm.AuthObject(objPNMSGTM_USECURITY_CODE1);
				objPNMSGTM_USECURITY_CODE2.Name = "Txt_PNMSGTM_USECURITY_CODE2";
				objPNMSGTM_USECURITY_CODE2.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE2");
				oXForm.AuthObject(objPNMSGTM_USECURITY_CODE2);

				objPNMSGTM_USECURITY_CODE3.NEW_LINE = true;
				objPNMSGTM_USECURITY_CODE3.Name = "Txt_PNMSGTM_USECURITY_CODE3";
				objPNMSGTM_USECURITY_CODE3.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE3");
				oXForm.AuthObject(objPNMSGTM_USECURITY_CODE3);
				objPNMSGTM_USECURITY_CODE4.Name = "Txt_PNMSGTM_USECURITY_CODE4";
				objPNMSGTM_USECURITY_CODE4.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE4");
				oXForm.AuthObject(objPNMSGTM_USECURITY_CODE4);

				objPNMSGTM_USECURITY_CODE5.NEW_LINE = true;
				objPNMSGTM_USECURITY_CODE5.Name = "Txt_PNMSGTM_USECURITY_CODE5";
				objPNMSGTM_USECURITY_CODE5.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE5");
				oXForm.AuthObject(objPNMSGTM_USECURITY_CODE5);
				objPNMSGTM_USECURITY_CODE6.Name = "Txt_PNMSGTM_USECURITY_CODE6";
				objPNMSGTM_USECURITY_CODE6.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE6");
				oXForm.AuthObject(objPNMSGTM_USECURITY_CODE6);

				objPNMSGTM_USECURITY_RIGHT.NEW_LINE = true;
				objPNMSGTM_USECURITY_RIGHT.Name = "Txt_PNMSGTM_USECURITY_RIGHT";
				objPNMSGTM_USECURITY_RIGHT.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_RIGHT");
				oXForm.AuthObject(objPNMSGTM_USECURITY_RIGHT);
				objPNMSGTM_USTAGE_CODE.NEW_LINE = false;
				objPNMSGTM_USTAGE_CODE.Name = "Txt_PNMSGTM_USTAGE_CODE";
				objPNMSGTM_USTAGE_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_USTAGE_CODE");
				oXForm.AuthObject(objPNMSGTM_USTAGE_CODE);

				objPNMSGTM_UZADD_DATE.NEW_LINE = true;
				objPNMSGTM_UZADD_DATE.Name = "Txt_PNMSGTM_UZADD_DATE";
				objPNMSGTM_UZADD_DATE.Caption = _Captions.Caption(UID_CODE, "lbl_UZADD_DATE");
				oXForm.AuthObject(objPNMSGTM_UZADD_DATE);
				objPNMSGTM_UZADD_USER.Name = "Txt_PNMSGTM_UZADD_USER";
				objPNMSGTM_UZADD_USER.Caption = _Captions.Caption(UID_CODE, "lbl_UZADD_USER");
				oXForm.AuthObject(objPNMSGTM_UZADD_USER);

				objPNMSGTM_UZCHG_DATE.NEW_LINE = true;
				objPNMSGTM_UZCHG_DATE.Name = "Txt_PNMSGTM_UZCHG_DATE";
				objPNMSGTM_UZCHG_DATE.Caption = _Captions.Caption(UID_CODE, "lbl_UZCHG_DATE");
				oXForm.AuthObject(objPNMSGTM_UZCHG_DATE);
				objPNMSGTM_UZCHG_USER.Name = "Txt_PNMSGTM_UZCHG_USER";
				objPNMSGTM_UZCHG_USER.Caption = _Captions.Caption(UID_CODE, "lbl_UZCHG_USER");
				oXForm.AuthObject(objPNMSGTM_UZCHG_USER);
			}

			// Hidden box at Index 102002, added whether or not the permission check passed.
			objDATA_VFS_UXDIR_CODE.Name = "Txt_DATA_VFS_UXDIR_CODE";
			objDATA_VFS_UXDIR_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_UXDIR_CODE");
			objDATA_VFS_UXDIR_CODE.NEW_CELL = true;
			objDATA_VFS_UXDIR_CODE.NEW_LINE = true;
			objDATA_VFS_UXDIR_CODE.Index = 102002;
			objDATA_VFS_UXDIR_CODE.STATUS_CODE = "HIDDEN";
			oXForm.AddObject(objDATA_VFS_UXDIR_CODE);

			// Shows the fixed page code and is placed regardless of permission.
			objPNMSGTM_XUID_CODE.NEW_LINE = true;
			objPNMSGTM_XUID_CODE.Name = "Txt_PNMSGTM_XUID_CODE";
			objPNMSGTM_XUID_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_XUID_CODE");
			objPNMSGTM_XUID_CODE.Text = "UID02215A";
			oXForm.AuthObject(objPNMSGTM_XUID_CODE);
			_Captions.Caption(UID_CODE, "lbl_XUID_CODE");
			Depends.Process();
			oXForm.AddXDepend(Depends.Depends);
			#endregion

			// The form is handed to the window only after every field and dependency is in it.
			oWindow.AddWebForm(oXForm);
			#endregion

			#region >> If IsPostBack...
			#region >> Component Index 13
			// Grid of 15 rows per page over query QID02215A; its OnInit runs before WxfLook_Up is
			// set. The window only receives the grid when it has a query code, which is set just
			// above.
			_WebCellsPanel.ZZMUKI_EDITION = IXLELIN_EDITION;
			_WebCellsPanel.Name = "Wxf";
			_WebCellsPanel.UID_CODE = UID_CODE;
			_WebCellsPanel.USQL_CODE = "QID02215A";
			_WebCellsPanel.STATUS_CODE = "VIEW";
			_WebCellsPanel.IsRender = true;
			_WebCellsPanel.DbName = DbName;
			_WebCellsPanel.PageSize = 15;
			_WebCellsPanel.OnInit(objHttpContext);
			_WebCellsPanel.WxfLook_Up = true;
			if (_WebCellsPanel.USQL_CODE != "")
			{
				oWindow.AddWxfPanel(_WebCellsPanel);
			}
			#endregion

			#region >> Completes
			// Runs last so the window initialises with panels, lookup, form and grid already
			// attached.
			oWindow.DbName = DbName;
			oWindow.OnInit(objHttpContext);
			#endregion

			#endregion
		}
		#endregion

		#region HTML Render
		/// <summary>
		/// Call after OnInit and after the caller has set Entity and the ZZ properties, because the
		/// toolbars, grid filter and status values are read from them here.
		/// </summary>
		public void Render(HtmlTextWriter objTextWriter)
		{
			// Copies the grid's view status and the current stage into this page's panel before
			// the window is drawn.
			objWebPanels.setValue("UID02215A", "view_status", _WebCellsPanel.VIEW_STATUS);
			objWebPanels["UID02215A", "stage"] = ZZVIEW_STAGEU_CODE;
			#region >> System Workspaces
			#region >> System BTNS
			// Three toolbars are built: basic, function and print. Each one's buttons depend on
			// the entity's DATA_STATUS_CODE, and the print bar also receives the stage; they are
			// added to the window in that order.
			dbToolbar objDBToolbar = new dbToolbar();
			objDBToolbar.BTNS_CODE = "BASIC;";
			objDBToolbar.UID_CODE = UID_CODE;
			objDBToolbar.Trans = Trans;
			objDBToolbar.DATA_STATUS_CODE = _UID02215AEntity.DATA_STATUS_CODE;
			objDBToolbar.Process();
			objWebBTNS = objDBToolbar.XWebBTNS;

			ZZBTNS objZZFunsBTNS = new ZZBTNS();
			objZZFunsBTNS.BTNS_CODE = "UID02215A_FUNS;Basic_VFS";
			objZZFunsBTNS.UID_CODE = UID_CODE;
			objZZFunsBTNS.BTN_CLASS_CODE = "FUNS";
			objZZFunsBTNS.Trans = Trans;
			objZZFunsBTNS.DATA_STATUS_CODE = _UID02215AEntity.DATA_STATUS_CODE;
			objZZFunsBTNS.Process();

			ZZBTNS objZZPrintBTNS = new ZZBTNS();
			objZZPrintBTNS.BTNS_CODE = "ADVANCE;UID02215A";
			objZZPrintBTNS.UID_CODE = UID_CODE;
			objZZPrintBTNS.BTN_CLASS_CODE = "PRINT";
			objZZPrintBTNS.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;
			objZZPrintBTNS.Trans = Trans;
			objZZPrintBTNS.DATA_STATUS_CODE = _UID02215AEntity.DATA_STATUS_CODE;
			objZZPrintBTNS.Process();


			oWindow.AddToolBar(objWebBTNS);
			oWindow.AddToolBar(objZZFunsBTNS.XWebBTNS);
			oWindow.AddToolBar(objZZPrintBTNS.XWebBTNS);

			#endregion
			// Writes the view status and stage back into the status store OnInit read them from,
			// carrying any change made through the properties since.
			objPNMSGTM_USTAGE_CODE.Text = ZZVIEW_STAGEU_CODE;
			_STATUS_DATA["ZZVIEW_STATUS_CODE"] = ZZVIEW_STATUS_CODE;
			_STATUS_DATA["ZZVIEW_STAGEU_CODE"] = ZZVIEW_STAGEU_CODE;

			oWindow.VIEW_STATUS_CODE = ZZVIEW_STATUS_CODE;
			oWindow.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;

			#region >> WxfPanel
			_WebCellsPanel.Trans = Trans;
			_WebCellsPanel.VIEW_STATUS_CODE = ZZVIEW_STATUS_CODE;
			_WebCellsPanel.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;
			_WebCellsPanel.ZZEventArgs = ZZEventArgs;
			// The grid is pointed at the entity's key value and filtered by user code from the
			// panel value before any search filter is added.
			_WebCellsPanel.Pointer_Value = _UID02215AEntity.PK_DATA;
			if (_WebCellsPanel.USQL_CODE != "")
			{
				_WebCellsPanel.AddSimpleWhereClause("PNMSGTM", "UID_CODE", objWebPanels["UID02604A", "XUID_CODE"]);
				// The search filter applies only when both the option and the lookup text are
				// non-empty. Option text containing ";" is passed on as a column list, the exact
				// text "ZZLOOKUP_ANY_COLUMN" is swapped for the three-column list built here, and
				// anything else is one column. Example: option "PNMSGTM.PN_TP_CODE" with lookup
				// "AB" calls AddXWhereClause("", "PNMSGTM.PN_TP_CODE", "AB").
				if (_WebOption.Text != "" && _WebLookup.Text != "")
				{
					// Each name is prefixed with ";", so the finished list is
					// ";PNMSGTM.UID_CODE;PNMSGTM.ACCESS_RT_CODE;PNMSGTM.PN_TP_CODE", starting with
					// a separator.
					string _AnyColumn = "";
					_AnyColumn += ";" + "PNMSGTM.UID_CODE";
					_AnyColumn += ";" + "PNMSGTM.ACCESS_RT_CODE";
					_AnyColumn += ";" + "PNMSGTM.PN_TP_CODE";

					ZZTrace.Error(ZFILE_NAME, "lookup_xxxxxx" + _WebOption.Text);
					if (_WebOption.Text.IndexOf(";") >= 0)
					{
						_WebCellsPanel.AddXWhereClause("ZZLOOKUP_ANY_COLUMN", _WebOption.Text, _WebLookup.Text);
					}
					else if (_WebOption.Text == "ZZLOOKUP_ANY_COLUMN")
					{
						_WebCellsPanel.AddXWhereClause("ZZLOOKUP_ANY_COLUMN", _AnyColumn, _WebLookup.Text);
					}
					else
					{
						_WebCellsPanel.AddXWhereClause("", _WebOption.Text, _WebLookup.Text);
					}
				}
			}
			// Runs after every where clause has been added, so the grid processes with the
			// complete filter.
			_WebCellsPanel.Process();
			#endregion
			#endregion

			// Status store, context and exception list are set on the window just before it writes
			// the HTML.
			oWindow.WindowsStatus = _STATUS_DATA;
			oWindow.UID_CODE = "UID02215A";
			oWindow.Template = "";
			oWindow.Trans = Trans;
			oWindow.Exceptions = Exceptions;
			oWindow.Render(objTextWriter);
		}
		#endregion

		#region ZZ Properties
		/// <summary>
		/// Replacing the entity changes what getValue shows, what setValue fills and the key and
		/// data status Render uses.
		/// </summary>
		public UID02215AE Entity { get { return _UID02215AEntity; } set { _UID02215AEntity = value; } }
		/// <summary>
		/// Read in Render as the search text for the grid filter.
		/// </summary>
		public string ZZLookup
		{
			get
			{
				return _WebLookup.Text;
			}
			set
			{
				_WebLookup.Text = value;
			}
		}
		/// <summary>
		/// Read in Render to pick the filter column or column list.
		/// </summary>
		public string ZZWebOption
		{
			get
			{
				return _WebOption.Text;
			}
			set
			{
				_WebOption.Text = value;
			}
		}
		/// <summary>
		/// Setting this after OnInit changes which panel set getValue and Render write to.
		/// </summary>
		public WebPanels ZZPanels { set { this.objWebPanels = value; } get { return objWebPanels; } }
		/// <summary>
		/// OnInit overwrites this with ZZGeneral.DbName(), so only a value set after OnInit takes
		/// effect.
		/// </summary>
		public string DbName
		{
			set
			{
				this._DbName = value;
			}
			get
			{
				return _DbName;
			}
		}
		/// <summary>
		/// Also replaced in OnInit from the status data, then used to look up the logon id and
		/// language.
		/// </summary>
		public string ZZLiveBlock
		{
			set
			{
				this._ZZLiveBlock = value;
			}
			get
			{
				return _ZZLiveBlock;
			}
		}

		/// <summary>
		/// Used in OnInit for the SECURITY_CODE permission check that decides whether the audit
		/// captions appear.
		/// </summary>
		public string ZZLOGON_ID { set { this._ZZLOGON_ID = value; } get { return _ZZLOGON_ID; } }
		public string ZZEventOpts
		{
			set
			{
				this._ZZEventOpts = value;
			}
			get
			{
				return _ZZEventOpts;
			}
		}

		/// <summary>
		/// Render passes this to the window and grid and stores it back into the status data.
		/// </summary>
		public string ZZVIEW_STATUS_CODE
		{
			set
			{
				this._ZZVIEW_STATUS_CODE = value;
			}
			get
			{
				return _ZZVIEW_STATUS_CODE;
			}
		}

		/// <summary>
		/// Render uses the stage for the stage caption, the print toolbar, the panel and the grid.
		/// </summary>
		public string ZZVIEW_STAGEU_CODE
		{
			set
			{
				this._ZZVIEW_STAGEU_CODE = value;
			}
			get
			{
				return _ZZVIEW_STAGEU_CODE;
			}
		}

		/// <summary>
		/// Filled from the status data in OnInit.
		/// </summary>
		public string ZZEventStatus
		{
			set
			{
				this._ZZEventStatus = value;
			}
			get
			{
				return _ZZEventStatus;
			}
		}

		public string ZZEventStage
		{
			set
			{
				this._ZZEventStage = value;
			}
			get
			{
				return _ZZEventStage;
			}
		}


		/// <summary>
		/// Filled in OnInit and handed to the grid in Render.
		/// </summary>
		public string ZZEventArgs
		{
			set
			{
				this._ZZEventArgs = value;
			}
			get
			{
				return _ZZEventArgs;
			}
		}

		/// <summary>
		/// Filled in OnInit from the status data or, failing that, from the live block, and given
		/// to the window.
		/// </summary>
		public string LOGON_LANG { set { this._LOGON_LANG = value; } get { return _LOGON_LANG; } }
		#endregion

		#region Documents control
		public string ATVT_CODE { set { this._ATVT_CODE = value; } get { return _ATVT_CODE; } }
		/// <summary>
		/// Separate from the entity's DATA_STATUS_CODE, which is the value the toolbars read in
		/// Render.
		/// </summary>
		public string DATA_STATUS_CODE { set { this._DATA_STATUS_CODE = value; } get { return _DATA_STATUS_CODE; } }
		#endregion

	}
}
