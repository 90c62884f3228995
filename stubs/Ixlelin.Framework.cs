// Stand-in for the application framework's business and utility classes (Ixlelin.Framework*):
// small working replacements over the SQLite tables of db/schema.sql, with only the members that
// the project calls. ZZDataPermission's data conditions and ZZHDKeyLib are plain stand-ins.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using Dot.StreamObject;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.Util
{
	public static class Util
	{
		public static bool IsNullOrEmpty(string value) { return string.IsNullOrEmpty(value); }
	}
}

namespace Ixlelin.Framework.Business
{
	public class BLogic
	{
		public StreamContext Trans;
		public string ZZLiveBlock = "";
		public string ZZLOGON_ID = "";
		public string UID_CODE = "";

		// The rows of a statement of the stand-in tables, each as a VContexts.
		internal List<VContexts> Rows(string sql, params object[] args)
		{
			return Trans.Query(sql, args).Select(VContexts.Of).ToList();
		}

		internal string Value(string sql, params object[] args)
		{
			List<VContexts> rows = Rows(sql, args);
			return rows.Count == 0 ? null : rows[0].Values.First();
		}
	}

	public class ZZDefault : BLogic
	{
		// The value, or the screen's default for the field when the value is empty.
		public string getDefault(string field, string value)
		{
			if (!Util.Util.IsNullOrEmpty(value)) return value;
			return Value("SELECT DEFAULT_VALUE FROM ZZDEFAULT WHERE UID_CODE = @p0 AND FIELD_NAME = @p1", UID_CODE, field) ?? value;
		}
	}

	public class ZZSetting : BLogic
	{
		public bool getBoolean(string name, string defaultValue)
		{
			return (Value("SELECT SETTING_VALUE FROM ZZSETTING WHERE SETTING_NAME = @p0", name) ?? defaultValue) == "YES";
		}
	}

	public class ZZDocsPermission : BLogic
	{
		public bool AccessRight(string uid, string logonId, string right)
		{
			return Value("SELECT RIGHT_CODE FROM ZZDOCRIGHT WHERE UID_CODE = @p0 AND LOGON_ID = @p1 AND RIGHT_CODE = @p2", uid, logonId, right) != null;
		}
	}

	public class ZZDataPermission : BLogic
	{
		public string TABLE_NAME = "";
		public VContexts ACCESS_AUTH = new VContexts();

		// The user's data security codes and right, stamped on new rows.
		public void DataAccessRight()
		{
			ACCESS_AUTH = Rows("SELECT * FROM ZZUSER WHERE LOGON_ID = @p0", ZZLOGON_ID).FirstOrDefault() ?? new VContexts();
		}

		// Plain stand-in: every row is visible.
		public void AccessCondition(Condition condition) { }
		public void UpdateCondition(Condition condition) { }
		public void DeleteCondition(Condition condition) { }
	}

	// Plain stand-in: the screen's keys are typed, none is numbered.
	public class ZZHDKeyLib : BLogic
	{
	}

	// A named statement of ZZUSQL.
	public class ZZSQLStatement : BLogic
	{
		public int Restrict;
		public ZZQLite oZZQLite;

		public void Process(string usqlCode)
		{
			oZZQLite = new ZZQLite(Trans, Value("SELECT SQL_TEXT FROM ZZUSQL WHERE USQL_CODE = @p0", usqlCode));
			oZZQLite.Restrict = Restrict;
		}
	}

	public class ZZCOLUMN : BLogic
	{
		public bool PK_COLUMN_BIT;

		public void getDefault(string table, string column)
		{
			PK_COLUMN_BIT = Trans.Keys(table).Contains(column);
		}
	}
}

namespace Ixlelin.Framework
{
	public class LogisticException : Exception
	{
		public string Name;
		public string Logistic;
		public string Refx;

		public LogisticException(string name, string logistic, string refx) : base(name + " " + logistic + " " + refx)
		{
			Name = name;
			Logistic = logistic;
			Refx = refx;
		}
	}

	// Values by name; a missing name answers "".
	public class VContexts : Dictionary<string, string>
	{
		public new string this[string name]
		{
			get { string value; return TryGetValue(name, out value) ? value : ""; }
			set { base[name] = value; }
		}

		public string getValue(string name) { return this[name]; }

		public int getInteger(string name)
		{
			int value;
			return int.TryParse(this[name], out value) ? value : 0;
		}

		public bool getBoolean(string name)
		{
			return new[] { "YES", "Y", "TRUE", "1" }.Contains(this[name].ToUpperInvariant());
		}

		internal static VContexts Of(Dictionary<string, object> row)
		{
			VContexts values = new VContexts();
			foreach (KeyValuePair<string, object> item in row) values[item.Key] = Convert.ToString(item.Value);
			return values;
		}
	}

	public class XEventArgs
	{
		public string UDEF_CODE = "";
		public string Events = "";
		public string STATUS_CODE = "";
		public string Sender = "";
		public int Top;
		public VContexts Data = new VContexts();
	}

	public static class ZZTrace
	{
		public static bool IXLELIN_DEBUG_LOG = Environment.GetEnvironmentVariable("IXLELIN_DEBUG_LOG") == "YES";

		public static void Debug(string file, object message)
		{
			if (IXLELIN_DEBUG_LOG) Console.Error.WriteLine(file + " DEBUG " + message);
		}

		public static void Error(string file, object message)
		{
			Console.Error.WriteLine(file + " ERROR " + message);
		}
	}

	public static class ZZGeneral
	{
		public static string Base64Encoder(string text)
		{
			return Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
		}

		public static string XRequest(string name)
		{
			return HttpContext.Current.Request[name] ?? "";
		}

		private static string _DbName;

		// The name of the connection string, from appSettings DbName; read once, as StreamContext
		// reads its connection strings.
		public static string DbName()
		{
			return _DbName ?? (_DbName = ConfigurationManager.AppSettings["DbName"]);
		}
	}

	public class XConvert : Business.BLogic
	{
		public string ToString(string value) { return value ?? ""; }

		public string ToDateTimeString(DateTime value)
		{
			return value == DateTime.MinValue ? "" : value.ToString("yyyy-MM-dd HH:mm:ss");
		}
	}

	// Splits "name=value" pairs, each optionally Base64-encoded, as PK_DATA writes them.
	public class Spliter
	{
		private string _Text;
		private VContexts _Values = new VContexts();
		public char Separator = '|';
		public char Separatorb = '=';
		public bool DecodeBase64;

		public Spliter(string text) { _Text = text ?? ""; }

		public void Split()
		{
			foreach (string item in _Text.Split(new[] { Separator }, StringSplitOptions.RemoveEmptyEntries))
			{
				string pair = DecodeBase64 ? Encoding.UTF8.GetString(Convert.FromBase64String(item)) : item;
				int at = pair.IndexOf(Separatorb);
				if (at > 0) _Values[pair.Substring(0, at)] = pair.Substring(at + 1);
			}
		}

		public string this[string name] { get { return _Values[name]; } }
	}

	// A named statement with the where clauses added to it; values travel as parameters, bound to
	// the statement on its context for QueryRows.
	public class ZZQLite
	{
		private static Regex _Select = new Regex(@"^\s*SELECT\s+(.*?)\s+FROM\s", RegexOptions.IgnoreCase | RegexOptions.Singleline);
		private StreamContext _Trans;
		private string _Text;
		private Condition _Where = new Condition();
		public int Restrict;
		public string SQLStatement = "";
		public List<AttributeMapping> AttributeMappings = new List<AttributeMapping>();

		public ZZQLite(StreamContext trans, string text)
		{
			_Trans = trans;
			_Text = text;
			foreach (string item in _Select.Match(text).Groups[1].Value.Split(','))
			{
				string[] name = item.Trim().Split('.');
				AttributeMappings.Add(new AttributeMapping { TableName = name[0], ColumnName = name[name.Length - 1], Name = name[name.Length - 1] });
			}
		}

		// ZZLOOKUP_ANY_COLUMN matches any of the ';'-separated columns, else the one column.
		public void AddXWhereClause(string group, string columns, string value)
		{
			if (Util.Util.IsNullOrEmpty(columns) || Util.Util.IsNullOrEmpty(value)) return;
			if (group != "ZZLOOKUP_ANY_COLUMN")
			{
				_Where.Expression(columns, value);
				return;
			}
			Condition any = _Where.NewCondition();
			foreach (string column in columns.Split(';')) any.NewCondition().Expression(column, value);
		}

		public void AddSimpleWhereClause(string column, string value)
		{
			if (!Util.Util.IsNullOrEmpty(value)) _Where.Equals(column, value);
		}

		public void Make()
		{
			List<object> args = new List<object>();
			string where = _Where.Where(args);
			int orderBy = _Text.LastIndexOf("ORDER BY", StringComparison.OrdinalIgnoreCase);
			string head = orderBy < 0 ? _Text : _Text.Substring(0, orderBy);
			if (where != "") head += (Regex.IsMatch(head, @"\sWHERE\s", RegexOptions.IgnoreCase) ? " AND " : " WHERE ") + where + " ";
			SQLStatement = head + (orderBy < 0 ? "" : _Text.Substring(orderBy)) + (Restrict > 0 ? " LIMIT " + Restrict : "");
			_Trans.Bound[SQLStatement] = args;
		}
	}

	// Rows of a listing: the declared columns and PK_DATA of each row.
	public class Wxf
	{
		private Dictionary<string, object> _Row;
		public List<string> Columns = new List<string>();
		public List<Dictionary<string, object>> Rows = new List<Dictionary<string, object>>();
		public string PK_DATA = "";

		public void XDeclareStart() { Columns.Clear(); Rows.Clear(); }
		public void XDeclare(AttributeMapping map) { Columns.Add(map.Name); }
		public void XDeclareFinal() { }
		public void AddNew() { _Row = new Dictionary<string, object>(); PK_DATA = ""; }
		public object this[string name] { get { return _Row[name]; } set { _Row[name] = value; } }
		public void Update() { _Row["PK_DATA"] = PK_DATA; Rows.Add(_Row); }
	}

	// Sign-in stand-in: the signed-in sessions of ZZLIVEBLOCK.
	public class XLiveManagement
	{
		private static XLiveManagement _Instance = new XLiveManagement();
		public string DbName = "";

		public static XLiveManagement getInstance() { return _Instance; }

		public VContexts this[string liveBlock]
		{
			get
			{
				Business.BLogic logic = new Business.BLogic { Trans = new StreamContext(DbName) };
				return logic.Rows("SELECT LOGON_ID, LOGON_LANG FROM ZZLIVEBLOCK WHERE LIVE_BLOCK = @p0", liveBlock).FirstOrDefault() ?? new VContexts();
			}
		}
	}
}
