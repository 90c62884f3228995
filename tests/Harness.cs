using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Web;
using Dot.StreamObject;
using Ixlelin.Framework;
using Ixlelin.UserPanel;
using Mono.Data.Sqlite;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace UID02215A.Tests
{
	// Each test gets a fresh database made from db/schema.sql.
	public abstract class Harness : IDisposable
	{
		private readonly string _Dir = Path.Combine(Path.GetTempPath(), "uid02215a-" + Guid.NewGuid().ToString("N"));

		// The configuration is read before any request is current (see StreamContext).
		static Harness()
		{
			new StreamContext(ZZGeneral.DbName());
		}

		protected Harness()
		{
			Directory.CreateDirectory(_Dir);
			AppDomain.CurrentDomain.SetData("DataDirectory", _Dir);
			Sql(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "schema.sql")));
		}

		public void Dispose()
		{
			if (_Model != null) _Model.Trans.Close();
			HttpContext.Current = null;
			Directory.Delete(_Dir, true);
		}

		// Runs a statement on the database; answers the first value it returns.
		protected string Sql(string sql)
		{
			using (SqliteConnection connection = new SqliteConnection("Data Source=" + Path.Combine(_Dir, "uid02215a.db")))
			{
				connection.Open();
				using (SqliteCommand command = new SqliteCommand(sql, connection))
				{
					return Convert.ToString(command.ExecuteScalar());
				}
			}
		}

		private UID02215AM _Model;

		// The model as UID02215AUI.Process joins it, on a writeable context; the one before is
		// closed without a commit, as Process closes it.
		protected UID02215AM Model(string logonId = "admin")
		{
			if (_Model != null) _Model.Trans.Close();
			UID02215AM model = _Model = new UID02215AM();
			model.Trans = new StreamContext("UID02215A");
			model.Trans.Writeable = true;
			model.ZZLiveBlock = "DEMO";
			model.ZZLOGON_ID = logonId;
			model.Initialize();
			return model;
		}

		protected static UID02215AE Entity(string accessRight, string panelType = "", string program = "UID01001A")
		{
			UID02215AE entity = new UID02215AE();
			entity.UID_CODE = program;
			entity.ACCESS_RT_CODE = accessRight;
			entity.PN_TP_CODE = panelType;
			return entity;
		}

		protected static UID02215AE Retrieve(UID02215AM model, string code, UID02215AE entity)
		{
			XEventArgs args = new XEventArgs();
			args.UDEF_CODE = code;
			return model.Retrieves(args, entity);
		}

		protected const string Start = "ZZLiveBlock=DEMO&ZZPanel.UID02604A.XUID_CODE=UID01001A";
		protected const string Post = Start + "&IsPostBack=1&Txt_Quick_Field=ZZLOOKUP_ANY_COLUMN&";

		// One request through the handler, as the web server makes it.
		protected static string Page(string query)
		{
			StringWriter writer = new StringWriter();
			HttpContext.Current = new HttpContext(new HttpRequest("UID02215A.aspx", "http://localhost/UID02215A.aspx", query), new HttpResponse(writer));
			new UID02215AUI().ProcessRequest(HttpContext.Current);
			return writer.ToString();
		}

		protected static string Value(string html, string name)
		{
			Match match = Regex.Match(html, "name=\"" + Regex.Escape(name) + "\" value=\"([^\"]*)\"");
			Assert.True(match.Success, name + " is not on the page");
			return match.Groups[1].Value;
		}

		protected static int ListRows(string html)
		{
			return Regex.Matches(html, "RETRIEVE:PICKUP").Count;
		}
	}
}
