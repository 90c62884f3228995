/*
 * Drives a one-record maintenance screen over the PNMSGTM columns UID_CODE, ACCESS_RT_CODE and
 * PN_TP_CODE. OnInit copies request settings from the view object (_UID02215AV) into this action
 * and the model (_UID02215AM). Process then opens a writable StreamContext, hands it to the model
 * and runs the base processing while that transaction is open. Each handler passes the view's
 * Entity to a model call. On success it commits where it does so, gives the returned UID02215AE
 * back to the view and moves the view's status and stage forward. The returned exceptions always
 * go to the view.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using Dot.StreamObject;
using Ixlelin.Framework;
using Ixlelin.Framework.UI ;
using Ixlelin.Framework.Util;
using Ixlelin.Framework.Business;

namespace Ixlelin.UserPanel
{
	// ----------------
	// CUI class
	// ----------------
	public class UID02215AUI : BaseAction
	{
		/// <summary>
		/// Tag passed to every ZZTrace call made by this class.
		/// </summary>
		private const string ZFILE_NAME   = "UID02215AC";
		private const string IXLELIN_EDITION = "MIN";

		/// <summary>
		/// One instance is shared by OnRetrieve and OnUserDef. Each sets UDEF_CODE before calling
		/// the model, and OnRetrieve also fills Data with the lookup value and column list.
		/// </summary>
		private XEventArgs          _XEventArgs           = new XEventArgs();
		/// <summary>
		/// Holds the entity, request options and panel state this class reads. It also receives
		/// every result entity and exception list.
		/// </summary>
		private UID02215AV          _UID02215AV           = new UID02215AV();
		/// <summary>
		/// Runs the retrieve, default, update, add, delete and user-define calls. Process gives it
		/// the transaction and ZZLiveBlock, and OnInit gives it the logon id.
		/// </summary>
		private UID02215AM          _UID02215AM           = new UID02215AM();
		private WebLookup         objWebLookup        = new WebLookup();
		private WebOption         objWebOption        = new WebOption();
		private WebCellsPanel     oWebWxfPanel    = new WebCellsPanel();
		
		private ZZCaptions          _Captions             = new ZZCaptions();

		// Constructs
		public UID02215AUI() 
		{
		
		}

		/// <summary>
		/// cDefined_Code picks how the search key is prepared. LOOKUP fills search arguments and
		/// saves them to the panels, PICKUP decodes the key from the event options, and ACTIVETAB
		/// restores the saved lookup state. Any other code, such as "NEXT" from OnDelete, skips
		/// straight to the shared retrieve.
		/// </summary>
		public override void OnRetrieve(string cDefined_Code)
		{
			// Load entity from database
			_XEventArgs.UDEF_CODE = cDefined_Code;
			// Entity refers to the view's own entity object, so the key fields set below change it
			// in place before Retrieves reads it.
			UID02215AE Entity = _UID02215AV.Entity;
			string AnyColumn;
			Spliter zSpliter; 
			
			if (cDefined_Code == "LOOKUP")
			{
				// With no column chosen, the lookup falls back to searching ACCESS_RT_CODE.
				if (_UID02215AV.ZZWebOption != "")
				{
	                // The ZZLOOKUP_ANY_COLUMN marker expands into a column list; any other value
	                // is passed on as a single column name.
	                if(_UID02215AV.ZZWebOption != "ZZLOOKUP_ANY_COLUMN")
                    {
					    _XEventArgs.Data["LOOKUP_DATA"]         = _UID02215AV.ZZLookup;
					    _XEventArgs.Data["LOOKUP_COLUMN_NAME"]  = _UID02215AV.ZZWebOption;

					    // Saved under the UID02215A panel so a later ACTIVETAB call can restore
					    // the same lookup.
					    _UID02215AV.ZZPanels["UID02215A","lookup" ]     = _UID02215AV.ZZLookup;  
					    _UID02215AV.ZZPanels["UID02215A","column" ]     = _UID02215AV.ZZWebOption;
                    } 
                    else
                    {
                        // Builds ";PNMSGTM.UID_CODE;PNMSGTM.ACCESS_RT_CODE;PNMSGTM.PN_TP_CODE",
                        // with each name preceded by a semicolon.
                        AnyColumn = "";
                        AnyColumn += ";PNMSGTM.UID_CODE";
                        AnyColumn += ";PNMSGTM.ACCESS_RT_CODE";
                        AnyColumn += ";PNMSGTM.PN_TP_CODE";

                        _XEventArgs.Data["LOOKUP_DATA"] = _UID02215AV.ZZLookup;
                        _XEventArgs.Data["LOOKUP_COLUMN_NAME"] = AnyColumn;

                        _UID02215AV.ZZPanels["UID02215A","lookup" ]     = _UID02215AV.ZZLookup;  
                        // Saves the marker rather than the list, so ACTIVETAB restores
                        // ZZLOOKUP_ANY_COLUMN and the next LOOKUP rebuilds the list.
                        _UID02215AV.ZZPanels["UID02215A","column" ]     = "ZZLOOKUP_ANY_COLUMN";
                    } 
				}
				else
				{
					_XEventArgs.Data["LOOKUP_DATA"]         = _UID02215AV.ZZLookup;
					_XEventArgs.Data["LOOKUP_COLUMN_NAME"]  = "ACCESS_RT_CODE";

					_UID02215AV.ZZPanels["UID02215A","lookup" ]     = _UID02215AV.ZZLookup;  
					_UID02215AV.ZZPanels["UID02215A","column" ]     = "ACCESS_RT_CODE";
				}
			}
			else if(cDefined_Code == "PICKUP")
			{
				// These settings match the layout PK_DATA produces: parts split on '|', each a
				// Base64 text of NAME=value. A key of UID_CODE "A1" and ACCESS_RT_CODE "R" thus
				// arrives as Base64("UID_CODE=A1")|Base64("ACCESS_RT_CODE=R").
				zSpliter = new Spliter(_UID02215AV.ZZEventOpts);
				zSpliter.Separator  = '|';
				zSpliter.Separatorb = '=';
				zSpliter.DecodeBase64 = true;
				zSpliter.Split();
				
				Entity.UID_CODE = zSpliter["UID_CODE"];
				Entity.ACCESS_RT_CODE = zSpliter["ACCESS_RT_CODE"];
			}
			else if(cDefined_Code == "ACTIVETAB")
			{
				// Reads back the lookup value and column saved by the LOOKUP branch, together with
				// the stored stage.
				_UID02215AV.ZZLookup	    = _UID02215AV.ZZPanels["UID02215A", "lookup" ];
				_UID02215AV.ZZWebOption     = _UID02215AV.ZZPanels["UID02215A", "column" ];
				_UID02215AV.ZZEventStage    = _UID02215AV.ZZPanels["UID02215A", "stage"  ];  
				oWebWxfPanel.VIEW_STATUS    = _UID02215AV.ZZPanels.getVContexts("UID02215A", "view_status");
				Entity.UID_CODE = _UID02215AV.ZZPanels["UID02604A", "XUID_CODE"];
			}

            // Runs for every code, so the UID_CODE set by PICKUP or ACTIVETAB is replaced by the
            // UID02604A panel value. Of PICKUP's key, only ACCESS_RT_CODE survives to the
            // retrieve.
            Entity.UID_CODE = _UID02215AV.ZZPanels["UID02604A", "XUID_CODE"]; 
       
			ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE1 ");

			// The model gets both the event arguments (UDEF_CODE, lookup data) and the key-filled
			// entity. It returns a new entity that carries DATA_STATUS_CODE and Exceptions.
			UID02215AE XEntity = _UID02215AM.Retrieves(_XEventArgs,Entity);

			ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + XEntity.DATA_STATUS_CODE);
			foreach (LogisticException e in XEntity.Exceptions)
			ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + e.Name + " - "+e.Logistic+" - "+e.Refx);

			ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + XEntity.Exceptions.Count);
			ZZTrace.Debug(ZFILE_NAME, XEntity.UID_CODE);
            ZZTrace.Debug(ZFILE_NAME, XEntity.ACCESS_RT_CODE);

			// Both branches act alike: the result replaces the view's entity only when it is
			// "Verified". Otherwise the view keeps the entity it had, with its key fields as set
			// above.
			if (cDefined_Code == "LOOKUP")
			{
                if (XEntity.DATA_STATUS_CODE == "Verified")
                {
                    _UID02215AV.Entity = XEntity;
                    
                    _UID02215AV.ZZVIEW_STATUS_CODE   = _UID02215AV.ZZEventStatus;  
                    _UID02215AV.ZZVIEW_STAGEU_CODE = _UID02215AV.ZZEventStage;
                }
			} 
			else
			{
                if(XEntity.DATA_STATUS_CODE == "Verified")
                {
                    _UID02215AV.Entity   = XEntity;
                    _UID02215AV.ZZVIEW_STATUS_CODE   = _UID02215AV.ZZEventStatus;  
                    _UID02215AV.ZZVIEW_STAGEU_CODE   = _UID02215AV.ZZEventStage;
                } 
			} 
			// Copied even when the result was not adopted, so the view can show why the retrieve
			// failed.
			_UID02215AV.Exceptions = XEntity.Exceptions;
		}
 
		/// <summary>
		/// Success here is judged by an empty exception list, not by DATA_STATUS_CODE. The commit
		/// happens before the view takes the new entity.
		/// </summary>
		public override void OnDefault()
		{
			UID02215AE XEntity = _UID02215AM.Default(_UID02215AV.Entity);
			
			if (XEntity.Exceptions.Count == 0)
			{
				Trans.Commit();
				_UID02215AV.Entity = XEntity;
				
				_UID02215AV.ZZVIEW_STATUS_CODE   = _UID02215AV.ZZEventStatus;  
				_UID02215AV.ZZVIEW_STAGEU_CODE = _UID02215AV.ZZEventStage;
			}
			
			_UID02215AV.Exceptions = XEntity.Exceptions;
		}
		
		/// <summary>
		/// Same pattern as OnDefault: the model update, then a commit and view refresh only when it
		/// reported no exceptions.
		/// </summary>
		public override void OnUpdate()
		{
			UID02215AE XEntity = _UID02215AM.Update(_UID02215AV.Entity);

			ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + XEntity.DATA_STATUS_CODE);
			foreach (LogisticException e in XEntity.Exceptions)
			ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + e.Name + " - "+e.Logistic+" - "+e.Refx);

			ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + XEntity.Exceptions.Count);

			if (XEntity.Exceptions.Count == 0)
			{
				Trans.Commit();
				_UID02215AV.Entity = XEntity;
				
				_UID02215AV.ZZVIEW_STATUS_CODE   = _UID02215AV.ZZEventStatus;  
				_UID02215AV.ZZVIEW_STAGEU_CODE = _UID02215AV.ZZEventStage;
			}
			
			_UID02215AV.Exceptions = XEntity.Exceptions;
		}

		/// <summary>
		/// Same pattern as OnUpdate, using the model's AddNew.
		/// </summary>
		public override void OnAddNew()
		{
			UID02215AE XEntity = _UID02215AM.AddNew(_UID02215AV.Entity);

			ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + XEntity.DATA_STATUS_CODE);
			foreach (LogisticException e in XEntity.Exceptions)
			ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + e.Name + " - "+e.Logistic+" - "+e.Refx);

			ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + XEntity.Exceptions.Count);

			if (XEntity.Exceptions.Count == 0)
			{
				Trans.Commit();
				_UID02215AV.Entity = XEntity;
				
				_UID02215AV.ZZVIEW_STATUS_CODE   = _UID02215AV.ZZEventStatus;  
				_UID02215AV.ZZVIEW_STAGEU_CODE = _UID02215AV.ZZEventStage;
			}
			
			_UID02215AV.Exceptions = XEntity.Exceptions;
		}

		public override void OnDelete()
		{
			// After a committed delete, OnRetrieve("NEXT") reloads using the view entity's
			// remaining ACCESS_RT_CODE and the panel's UID_CODE. OnRetrieve writes its own
			// exceptions to the view; the assignment at the end then replaces them with the
			// delete's list.
			UID02215AE XEntity = _UID02215AM.Delete(_UID02215AV.Entity);
			
			if (XEntity.Exceptions.Count == 0)
			{
				Trans.Commit();
				OnRetrieve("NEXT");
				_UID02215AV.ZZVIEW_STATUS_CODE   = _UID02215AV.ZZEventStatus;  
				_UID02215AV.ZZVIEW_STAGEU_CODE = _UID02215AV.ZZEventStage;
				
			}
			_UID02215AV.Exceptions = XEntity.Exceptions;
		}

		/// <summary>
		/// Tags the arguments with the action, the defined code, the current view status and the
		/// sender id. Unlike the add, update, delete and default handlers, it calls no
		/// Trans.Commit.
		/// </summary>
		public override void OnUserDef(string cAction_Code, string cDefined_Code)
		{
			_XEventArgs.UDEF_CODE = cDefined_Code;
			_XEventArgs.Events    = cAction_Code;
			_XEventArgs.STATUS_CODE = _UID02215AV.ZZVIEW_STATUS_CODE;
		    _XEventArgs.Sender = "UID02215A";
		    
			UID02215AE XEntity = _UID02215AM.UserDefine(_XEventArgs,_UID02215AV.Entity);
			
			if (XEntity.Exceptions.Count == 0)
			{ 
				_UID02215AV.Entity = XEntity;
				_UID02215AV.ZZVIEW_STATUS_CODE   = _UID02215AV.ZZEventStatus;  
				_UID02215AV.ZZVIEW_STAGEU_CODE = _UID02215AV.ZZEventStage;
				ZZTrace.Debug(ZFILE_NAME, cAction_Code+ ","+ cDefined_Code);
				
			}
			
			_UID02215AV.Exceptions = XEntity.Exceptions;
		}	

		// UI event
		//-----------------------------
		public override void Process()
		{			
			try
			{
				// DbName is set in OnInit, so OnInit must run before Process.
				Trans = new StreamContext(this.DbName);
				Trans.Writeable = true;
				// The model needs the transaction before Initialize and before any handler calls
				// it.
				_UID02215AM.Trans = Trans; 
				_UID02215AM.ZZLiveBlock = _UID02215AV.ZZLiveBlock;
				
				_UID02215AM.Initialize();
			
				base.Process();

				ZZTrace.Debug(ZFILE_NAME, "Process");
			}
			catch (LogisticException ex)
			{
				// Business errors are stored as they are; any other exception is wrapped as a
				// "SystemError" carrying its message.
				_UID02215AV.Exceptions.Add(ex);
				ZZTrace.Error(ZFILE_NAME, ex);
				// The rollback has its own try, so a failing rollback is only logged and does not
				// hide the first error.
				try
				{
					Trans.RollBack();
				}
				catch (Exception ex2)
				{
					ZZTrace.Error(ZFILE_NAME, ex2);
				}
			}
			catch (Exception ex)
			{
				_UID02215AV.Exceptions.Add(new LogisticException("UID02215A", "SystemError", ex.Message));
				ZZTrace.Error(ZFILE_NAME, ex);
				try
				{
					Trans.RollBack();
				}
				catch (Exception ex2)
				{
					ZZTrace.Error(ZFILE_NAME, ex2);
				}
			}

			finally
			{
				// Runs on success and on failure alike, so the connection opened at the top is
				// closed whatever happened.
				Trans.Close();
				ZZTrace.Debug(ZFILE_NAME, "Finally");
			}
		}
		//-----------------------------

		// Http event
		//-----------------------------
		public override void OnInit(HttpContext objHttpContext)
		{
			// The view reads the request first; its values are copied only after that, and
			// setValue runs last.
			_UID02215AV.OnInit(objHttpContext);

			// System variables
			this.DbName   = _UID02215AV.DbName;
			this.ZZEventArgs = _UID02215AV.ZZEventArgs;
			this.ZZVIEW_STATUS_CODE = _UID02215AV.ZZVIEW_STATUS_CODE;

			_UID02215AM.ZZLOGON_ID= _UID02215AV.ZZLOGON_ID;

			_UID02215AV.setValue();
		}

		/// <summary>
		/// getValue runs before the view renders its output.
		/// </summary>
		public override void Render(HtmlTextWriter objTextWriter)
		{
			// Always execute
			_UID02215AV.getValue();
			// Only for display URL
			_UID02215AV.Render(objTextWriter);
		}
		//-----------------------------
	}
	       

	// ----------------
	// CE class
	// ----------------
	public class UID02215AE : EntityObject
	{
		// Logical Table(s)
		private string _UID_CODE = "";
		/// <summary>
		/// The three PNMSGTM properties are the columns the any-column lookup searches. UID_CODE
		/// and ACCESS_RT_CODE also make up PK_DATA.
		/// </summary>
		[AttributeMapping(TableName="PNMSGTM",ColumnName="UID_CODE")]
		public string UID_CODE
		{
			get{return _UID_CODE;}
			set{_UID_CODE = value;}
		}

		// Logical Field(s)
		private string _UID_NAME01 = "";
		[AttributeMapping(TableName="VARIABLE", ColumnName="UID_NAME01")]
		public string UID_NAME01
		{
			get{return _UID_NAME01;}
			set{_UID_NAME01 = value;}
		}
		// Logical Table(s)
		private string _ACCESS_RT_CODE = "";
		[AttributeMapping(TableName="PNMSGTM",ColumnName="ACCESS_RT_CODE")]
		public string ACCESS_RT_CODE
		{
			get{return _ACCESS_RT_CODE;}
			set{_ACCESS_RT_CODE = value;}
		}

		// Logical Field(s)
		private string _ACCESS_RT_NAME01 = "";
		[AttributeMapping(TableName="VARIABLE", ColumnName="ACCESS_RT_NAME01")]
		public string ACCESS_RT_NAME01
		{
			get{return _ACCESS_RT_NAME01;}
			set{_ACCESS_RT_NAME01 = value;}
		}	
		// Logical Table(s)
		private string _PN_TP_CODE = "";
		[AttributeMapping(TableName="PNMSGTM",ColumnName="PN_TP_CODE")]
		public string PN_TP_CODE
		{
			get{return _PN_TP_CODE;}
			set{_PN_TP_CODE = value;}
		}

		// Logical Field(s)
		private string _PN_TP_NAME01 = "";
		[AttributeMapping(TableName="VARIABLE", ColumnName="PN_TP_NAME01")]
		public string PN_TP_NAME01
		{
			get{return _PN_TP_NAME01;}
			set{_PN_TP_NAME01 = value;}
		}

		// Generic attribute(s)
		public List<LogisticException> Exceptions = new List<LogisticException>();

		private string _DATA_ATVT_CODE = "";
		public  string DATA_ATVT_CODE
		{
		    set{_DATA_ATVT_CODE = value;}
		    get{return _DATA_ATVT_CODE;}
		}

		/// <summary>
		/// Starts as "Unproven"; OnRetrieve adopts a result only when the model has set this to
		/// "Verified".
		/// </summary>
		private string _DATA_STATUS_CODE = "Unproven";
		public  string DATA_STATUS_CODE
		{
		    set{_DATA_STATUS_CODE = value;}
		    get{return _DATA_STATUS_CODE;}
		}

		private string _ATVT_CODE = "";
		public  string ATVT_CODE
		{
		    set{_ATVT_CODE = value;}
		    get{return _ATVT_CODE;}
		}
		
		private string _P_DATA = "";
		public  string P_DATA
		{
			set{_P_DATA = value;}
			get{return _P_DATA;}
		}
		
		private Wxf _Wxf = new Wxf();
		public  Wxf Wxf
		{
			set{_Wxf = value;}
			get{return _Wxf;}
		}

		// Physical Field(s)
		public string PK_DATA
		{
			// Each part is Base64-encoded separately and then joined with '|'. This is the format
			// the PICKUP branch of OnRetrieve splits back into UID_CODE and ACCESS_RT_CODE.
			get{return 
				ZZGeneral.Base64Encoder("UID_CODE="+UID_CODE)+"|"+ 
				ZZGeneral.Base64Encoder("ACCESS_RT_CODE="+ACCESS_RT_CODE) ;}
		}

		// Constructs
		public UID02215AE() 
		{
			
		}
        
		private string _USECURITY_CODE1 = "";
		public  string USECURITY_CODE1
		{
			set{_USECURITY_CODE1 = value;}
			get{return _USECURITY_CODE1;}
		}

		private string _USECURITY_CODE2 = "";
		public  string USECURITY_CODE2
		{
			set{_USECURITY_CODE2 = value;}
			get{return _USECURITY_CODE2;}
		}

		private string _USECURITY_CODE3 = "";
		public  string USECURITY_CODE3
		{
			set{_USECURITY_CODE3 = value;}
			get{return _USECURITY_CODE3;}
		}

		private string _USECURITY_CODE4 = "";
		public  string USECURITY_CODE4
		{
			set{_USECURITY_CODE4 = value;}
			get{return _USECURITY_CODE4;}
		}

		private string _USECURITY_CODE5 = "";
		public  string USECURITY_CODE5
		{
			set{_USECURITY_CODE5 = value;}
			get{return _USECURITY_CODE5;}
		}

		private string _USECURITY_CODE6 = "";
		public  string USECURITY_CODE6
		{
			set{_USECURITY_CODE6 = value;}
			get{return _USECURITY_CODE6;}
		}

		private int _USECURITY_RIGHT = 50;
		public  int USECURITY_RIGHT
		{
			set{_USECURITY_RIGHT = value;}
			get{return _USECURITY_RIGHT;}
		}

		private string _UZADD_DATE = "";
		public  string UZADD_DATE
		{
			set{_UZADD_DATE = value;}
			get{return _UZADD_DATE;}
		}

		private string _UZADD_USER = "";
		public  string UZADD_USER
		{
			set{_UZADD_USER = value;}
			get{return _UZADD_USER;}
		}

		private string _UZCHG_DATE = "";
		public  string UZCHG_DATE
		{
			set{_UZCHG_DATE = value;}
			get{return _UZCHG_DATE;}
		}

		private string _UZCHG_USER = "";
		public  string UZCHG_USER
		{
			set{_UZCHG_USER = value;}
			get{return _UZCHG_USER;}
		}
	}

}
