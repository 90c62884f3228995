// Stand-in for the application framework's web layer (Ixlelin.Framework.UI): the handler base,
// request status, panels, captions, controls and a plain HTML renderer. Every value is read with
// HttpContext.Request[name]; see DESIGN.md "The request". ZZBTNS, XOption and XDepend are plain
// stand-ins.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using Dot.StreamObject;
using Ixlelin.Framework.Business;

namespace Ixlelin.Framework.UI
{
	public class BaseAction : IHttpHandler
	{
		public StreamContext Trans;
		public string DbName = "";
		public string ZZEventArgs = "";
		public string ZZVIEW_STATUS_CODE = "";

		public bool IsReusable { get { return false; } }

		public void ProcessRequest(HttpContext context)
		{
			context.Response.ContentType = "text/html";
			OnInit(context);
			Process();
			HtmlTextWriter writer = new HtmlTextWriter(context.Response.Output);
			Render(writer);
			writer.Flush();
		}

		public virtual void OnInit(HttpContext context) { }
		public virtual void Render(HtmlTextWriter writer) { }
		public virtual void OnRetrieve(string code) { }
		public virtual void OnDefault() { }
		public virtual void OnAddNew() { }
		public virtual void OnUpdate() { }
		public virtual void OnDelete() { }
		public virtual void OnUserDef(string action, string code) { }

		// ZZEventArgs is "<action>:<code>"; SAVE adds in ADDNEW and updates otherwise.
		public virtual void Process()
		{
			int at = ZZEventArgs.IndexOf(':');
			string action = at < 0 ? ZZEventArgs : ZZEventArgs.Substring(0, at);
			string code = at < 0 ? "" : ZZEventArgs.Substring(at + 1);
			switch (action)
			{
				case "": break;
				case "RETRIEVE": OnRetrieve(code); break;
				case "DEFAULT": OnDefault(); break;
				case "SAVE": if (ZZVIEW_STATUS_CODE == "ADDNEW") OnAddNew(); else OnUpdate(); break;
				case "DELETE": OnDelete(); break;
				default: OnUserDef(action, code); break;
			}
		}
	}

	// The request's values, and those the screen sets for the page to write back.
	public class XStatus
	{
		private HttpContext _Context;
		private VContexts _Values = new VContexts();

		public void OnInit(HttpContext context) { _Context = context; }

		public string this[string name]
		{
			get { return _Values.ContainsKey(name) ? _Values[name] : _Context.Request[name] ?? ""; }
			set { _Values[name] = value; }
		}
	}

	// Values shared between the tabs of a screen; the string values post back as ZZPanel.<panel>.<key>.
	public class WebPanels
	{
		internal const string Prefix = "ZZPanel.";
		internal VContexts Values = new VContexts();
		private Dictionary<string, VContexts> _Contexts = new Dictionary<string, VContexts>();

		public string this[string panel, string key]
		{
			get { return Values[panel + "." + key]; }
			set { Values[panel + "." + key] = value ?? ""; }
		}

		public void setValue(string panel, string key, VContexts value) { _Contexts[panel + "." + key] = value; }

		public VContexts getVContexts(string panel, string key)
		{
			VContexts value;
			return _Contexts.TryGetValue(panel + "." + key, out value) ? value : new VContexts();
		}
	}

	public class dbTab : BLogic
	{
		public WebPanels Panels;

		public void Create()
		{
			Panels = new WebPanels();
			HttpRequest request = HttpContext.Current.Request;
			foreach (string name in request.QueryString.AllKeys.Concat(request.Form.AllKeys))
			{
				if (name != null && name.StartsWith(WebPanels.Prefix)) Panels.Values[name.Substring(WebPanels.Prefix.Length)] = request[name];
			}
		}
	}

	public class ZZCaptions
	{
		private VContexts _Captions = new VContexts();
		public string DbName = "";

		public void LoadCaption()
		{
			BLogic logic = new BLogic { Trans = new StreamContext(DbName) };
			foreach (VContexts row in logic.Rows("SELECT UID_CODE, LABEL_ID, CAPTION FROM ZZCAPTION"))
			{
				_Captions[row["UID_CODE"] + "." + row["LABEL_ID"]] = row["CAPTION"];
			}
		}

		// The caption, or the label id where there is none.
		public string Caption(string uid, string label)
		{
			string caption = _Captions[uid + "." + label];
			return caption == "" ? label : caption;
		}
	}

	public class AComponent
	{
		public string Name = "";
		public string Caption = "";
		public string Text = "";
		public string STATUS_CODE = "";
		public int Length;
		public int Height;
		public int Decimal_Point;
		public int COLSPAN;
		public int ROWSPAN;
		public int Index;
		public bool Compulsory;
		public bool NEW_LINE;
		public bool NEW_CELL;
		public bool LINE_REVEAL;
		internal string InputType = "text";

		internal static string E(object text) { return HttpUtility.HtmlEncode(Convert.ToString(text)); }

		// Editable when STATUS_CODE is empty or lists the view status; read-only fields still post.
		internal virtual string Html(string viewStatus)
		{
			if (STATUS_CODE == "HIDDEN") return "<input type=\"hidden\" name=\"" + E(Name) + "\" value=\"" + E(Text) + "\">";
			bool editable = STATUS_CODE == "" || STATUS_CODE.Split(',').Contains(viewStatus);
			return "<label>" + E(Caption) + (Compulsory ? " *" : "") + " <input type=\"" + InputType + "\" name=\"" + E(Name)
				+ "\" value=\"" + E(Text) + "\"" + (Length > 0 ? " maxlength=\"" + Length + "\"" : "") + (editable ? "" : " readonly") + "></label>";
		}
	}

	public class WebBrowser
	{
		public string UGET_CODE = "";
		public string Data_Viewer = "";
		public string ACTIVE_FIELD = "";
	}

	public class WebTextBox : AComponent
	{
		public string OnBlurEvents = "";
		public string UGET_CODE = "";
		public WebBrowser Browser;
	}

	public class WebCaption : AComponent
	{
		internal override string Html(string viewStatus)
		{
			return "<label>" + E(Caption) + " <span id=\"" + E(Name) + "\">" + E(Text) + "</span></label>";
		}
	}

	public class WebHideBox : AComponent { }
	public class WebCheckBox : AComponent { public WebCheckBox() { InputType = "checkbox"; } }
	public class WebFloatBox : AComponent { public WebFloatBox() { InputType = "number"; } }
	public class WebDateBox : AComponent { public WebDateBox() { InputType = "date"; } }

	public class XForm
	{
		internal List<AComponent> Objects = new List<AComponent>();
		internal List<AComponent> AuthObjects = new List<AComponent>();
		public string UID_CODE = "";
		public string DbName = "";

		public void AddObject(AComponent component) { Objects.Add(component); }
		public void AuthObject(AComponent component) { AuthObjects.Add(component); }
		public void AddXDepend(List<string> depends) { }
	}

	public class WebOption
	{
		internal List<string[]> Options = new List<string[]>();
		public string Name = "";
		public string Text = "";
		public string STATUS_CODE = "";
		public string VIEW_STATUS_CODE = "";
		public string VIEW_STAGEU_CODE = "";

		public void Add(string value, string caption) { Options.Add(new[] { value, caption }); }

		// Hidden, it posts its value, or the first option as a select would.
		internal string Html()
		{
			if (STATUS_CODE == "HIDDEN")
			{
				string value = Text != "" ? Text : Options.Select(o => o[0]).FirstOrDefault();
				return "<input type=\"hidden\" name=\"" + AComponent.E(Name) + "\" value=\"" + AComponent.E(value) + "\">";
			}
			return "<select name=\"" + AComponent.E(Name) + "\">" + string.Concat(Options.Select(o => "<option value=\"" + AComponent.E(o[0]) + "\""
				+ (o[0] == Text ? " selected" : "") + ">" + AComponent.E(o[1]) + "</option>")) + "</select>";
		}
	}

	public class WebLookup : BLogic
	{
		internal const string TextName = "Txt_Quick_Data";
		public string UGET_CODE = "";
		public string DbName = "";
		public string Text = "";
		public WebOption XWebOption;
	}

	public class WebBTNS
	{
		internal List<string[]> Buttons = new List<string[]>();
	}

	// The toolbar: each button sends an action and the view status it takes.
	public class dbToolbar : BLogic
	{
		public string BTNS_CODE = "";
		public string DATA_STATUS_CODE = "";
		public WebBTNS XWebBTNS = new WebBTNS();

		public void Process()
		{
			foreach (string button in new[] { "First|RETRIEVE:FIRST|VIEW", "Prev|RETRIEVE:PREV|VIEW", "Next|RETRIEVE:NEXT|VIEW",
				"Last|RETRIEVE:LAST|VIEW", "New|DEFAULT|ADDNEW", "Edit|RETRIEVE:EDIT|UPDATE", "Save|SAVE|VIEW", "Delete|DELETE|VIEW",
				"Cancel|RETRIEVE:CANCEL|VIEW" })
			{
				XWebBTNS.Buttons.Add(button.Split('|'));
			}
		}
	}

	// Plain stand-in: the function and print button definitions are not here, so its set stays empty.
	public class ZZBTNS : BLogic
	{
		public string BTNS_CODE = "";
		public string BTN_CLASS_CODE = "";
		public string DATA_STATUS_CODE = "";
		public string VIEW_STAGEU_CODE = "";
		public WebBTNS XWebBTNS = new WebBTNS();

		public void Process() { }
	}

	public class XOption : BLogic { }

	public class XDepend : BLogic
	{
		public List<string> Depends = new List<string>();

		public void Process() { }
	}

	// The screen's custom fields.
	public class ZZCDF : BLogic
	{
		public List<VContexts> ZZCDFS = new List<VContexts>();

		public void Process()
		{
			ZZCDFS = Rows("SELECT * FROM ZZCDF WHERE UID_CODE = @p0 ORDER BY ORDINAL", UID_CODE);
		}
	}

	// The list panel: the rows of its ZZUSQL statement, PageSize a page.
	public class WebCellsPanel : BLogic
	{
		private List<Action<ZZQLite>> _Clauses = new List<Action<ZZQLite>>();
		private int _Page = 1;
		public Wxf Wxf = new Wxf();
		public string ZZMUKI_EDITION = "";
		public string Name = "";
		public string USQL_CODE = "";
		public string STATUS_CODE = "";
		public bool IsRender;
		public string DbName = "";
		public int PageSize = 15;
		public bool WxfLook_Up;
		public VContexts VIEW_STATUS = new VContexts();
		public string VIEW_STATUS_CODE = "";
		public string VIEW_STAGEU_CODE = "";
		public string ZZEventArgs = "";
		public string Pointer_Value = "";

		public void OnInit(HttpContext context)
		{
			if (!int.TryParse(context.Request[Name + "_Page"], out _Page) || _Page < 1) _Page = 1;
		}

		public void AddSimpleWhereClause(string table, string column, string value)
		{
			_Clauses.Add(q => q.AddSimpleWhereClause(table + "." + column, value));
		}

		public void AddXWhereClause(string group, string columns, string value)
		{
			_Clauses.Add(q => q.AddXWhereClause(group, columns, value));
		}

		public void Process()
		{
			ZZSQLStatement statement = new ZZSQLStatement { Trans = Trans, UID_CODE = UID_CODE };
			statement.Process(USQL_CODE);
			foreach (Action<ZZQLite> clause in _Clauses) clause(statement.oZZQLite);
			statement.oZZQLite.Make();
			QueryRows rows = new QueryRows(Trans) { CommandText = statement.oZZQLite.SQLStatement };
			rows.Open();
			ZZCOLUMN column = new ZZCOLUMN { Trans = Trans };
			Wxf.XDeclareStart();
			foreach (AttributeMapping map in statement.oZZQLite.AttributeMappings) Wxf.XDeclare(map);
			for (; !rows.EOF; rows.MoveNext())
			{
				Wxf.AddNew();
				List<string> keys = new List<string>();
				for (int i = 0; i < statement.oZZQLite.AttributeMappings.Count; i++)
				{
					AttributeMapping map = statement.oZZQLite.AttributeMappings[i];
					Wxf[map.Name] = rows[i];
					column.getDefault(map.TableName, map.ColumnName);
					if (column.PK_COLUMN_BIT) keys.Add(ZZGeneral.Base64Encoder(map.ColumnName + "=" + rows[i]));
				}
				Wxf.PK_DATA = string.Join("|", keys);
				Wxf.Update();
			}
			rows.Close();
		}

		// The rows of the page, the current one marked, each able to send PICKUP with its PK_DATA.
		internal string Html()
		{
			int pages = Math.Max(1, (Wxf.Rows.Count + PageSize - 1) / PageSize);
			int page = Math.Min(_Page, pages);
			string html = "<table class=\"list\" id=\"" + AComponent.E(Name) + "\"><tr><th></th>"
				+ string.Concat(Wxf.Columns.Select(c => "<th>" + AComponent.E(c) + "</th>")) + "</tr>";
			foreach (Dictionary<string, object> row in Wxf.Rows.Skip((page - 1) * PageSize).Take(PageSize))
			{
				string pk = (string)row["PK_DATA"];
				html += "<tr" + (pk == Pointer_Value ? " class=\"pointer\"" : "") + "><td><button type=\"submit\" formaction=\"?ZZEventArgs=RETRIEVE:PICKUP&amp;ZZEventStatus=VIEW&amp;ZZEventOpts="
					+ AComponent.E(HttpUtility.UrlEncode(pk)) + "\">" + (pk == Pointer_Value ? "&#9658;" : "Pick") + "</button></td>"
					+ string.Concat(Wxf.Columns.Select(c => "<td>" + AComponent.E(row[c]) + "</td>")) + "</tr>";
			}
			html += "</table><p class=\"pager\">";
			for (int p = 1; p <= pages; p++)
			{
				html += p == page ? " <b>" + p + "</b>" : " <button type=\"submit\" formaction=\"?" + AComponent.E(Name) + "_Page=" + p + "\">" + p + "</button>";
			}
			return html + " (" + Wxf.Rows.Count + " rows)</p>";
		}
	}

	// The page: one form with the hidden status fields, toolbar, lookup, exceptions, the form's
	// controls in Index order and the list panel.
	public class Window : BLogic
	{
		private WebPanels _Panels = new WebPanels();
		private WebLookup _Lookup;
		private XForm _Form = new XForm();
		private List<WebCellsPanel> _WxfPanels = new List<WebCellsPanel>();
		private List<WebBTNS> _ToolBars = new List<WebBTNS>();
		public string LOGON_LANG = "";
		public string DbName = "";
		public string VIEW_STATUS_CODE = "";
		public string VIEW_STAGEU_CODE = "";
		public string Template = "";
		public XStatus WindowsStatus = new XStatus();
		public List<LogisticException> Exceptions = new List<LogisticException>();

		public void AddPanels(WebPanels panels) { _Panels = panels; }
		public void AddLookUp(WebLookup lookup) { _Lookup = lookup; }
		public void AddWebForm(XForm form) { _Form = form; }
		public void AddWxfPanel(WebCellsPanel panel) { _WxfPanels.Add(panel); }
		public void AddToolBar(WebBTNS buttons) { _ToolBars.Add(buttons); }

		// Reads the posted values into the form's controls, the lookup and its option.
		public void OnInit(HttpContext context)
		{
			foreach (AComponent component in _Form.Objects) component.Text = context.Request[component.Name] ?? component.Text;
			_Lookup.Text = context.Request[WebLookup.TextName] ?? "";
			_Lookup.XWebOption.Text = context.Request[_Lookup.XWebOption.Name] ?? "";
		}

		private static string Hidden(string name, string value)
		{
			return "<input type=\"hidden\" name=\"" + AComponent.E(name) + "\" value=\"" + AComponent.E(value) + "\">\n";
		}

		public void Render(HtmlTextWriter writer)
		{
			string html = "<!DOCTYPE html>\n<html><head><meta charset=\"utf-8\"><title>" + AComponent.E(UID_CODE) + "</title></head><body>\n"
				+ "<form method=\"post\" action=\"?\">\n" + Hidden("ZZLiveBlock", WindowsStatus["ZZLiveBlock"]) + Hidden("LOGON_LANG", LOGON_LANG)
				+ Hidden("ZZVIEW_STATUS_CODE", WindowsStatus["ZZVIEW_STATUS_CODE"]) + Hidden("ZZVIEW_STAGEU_CODE", WindowsStatus["ZZVIEW_STAGEU_CODE"])
				+ Hidden("IsPostBack", "1") + string.Concat(_Panels.Values.Select(v => Hidden(WebPanels.Prefix + v.Key, v.Value)));
			html += "<div class=\"toolbar\">" + string.Concat(_ToolBars.SelectMany(t => t.Buttons).Select(b => "<button type=\"submit\" formaction=\"?ZZEventArgs="
				+ AComponent.E(b[1]) + "&amp;ZZEventStatus=" + AComponent.E(b[2]) + "\">" + AComponent.E(b[0]) + "</button> ")) + "</div>\n";
			html += "<div class=\"lookup\">" + _Lookup.XWebOption.Html() + " <input type=\"text\" name=\"" + WebLookup.TextName + "\" value=\"" + AComponent.E(_Lookup.Text)
				+ "\"> <button type=\"submit\" formaction=\"?ZZEventArgs=RETRIEVE:LOOKUP&amp;ZZEventStatus=VIEW\">Search</button></div>\n";
			html += "<ul class=\"exceptions\">" + string.Concat(Exceptions.Select(e => "<li>" + AComponent.E(e.Name + ", " + e.Logistic + ", " + e.Refx) + "</li>")) + "</ul>\n";
			html += "<table class=\"form\"><tr><td>";
			bool first = true;
			foreach (AComponent component in _Form.Objects.OrderBy(c => c.Index))
			{
				if (!first && component.NEW_LINE) html += "</td></tr>\n<tr><td>";
				else if (!first && component.NEW_CELL) html += "</td><td>";
				html += component.Html(VIEW_STATUS_CODE) + " ";
				first = false;
			}
			html += "</td></tr></table>\n<div class=\"auth\">" + string.Concat(_Form.AuthObjects.Select(c => (c.NEW_LINE ? "<br>" : " ") + c.Html(VIEW_STATUS_CODE))) + "</div>\n";
			html += string.Concat(_WxfPanels.Select(p => p.Html())) + "\n</form></body></html>\n";
			writer.Write(html);
		}
	}
}
