// Stand-in for the Dot.StreamObject data layer: the application's SQL Server is replaced by SQLite
// (Mono.Data.Sqlite). Class XXXEntity maps to table XXX, each property to a column of its name; the
// primary keys come from the schema. Only the members that the project calls are here.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace Dot.StreamObject
{
	public class EntityObject
	{
		public bool Verified { get; set; }
	}

	[AttributeUsage(AttributeTargets.Property)]
	public class AttributeMapping : Attribute
	{
		public string TableName { get; set; }
		public string ColumnName { get; set; }
		public string Name { get; set; }
	}

	public class Condition
	{
		private List<object[]> _Terms = new List<object[]>();
		private List<Condition> _Children = new List<Condition>();

		public void Equals(string column, object value) { Add(column, " = ", value); }
		public void GreaterThan(string column, object value) { Add(column, " > ", value); }
		public void LessThan(string column, object value) { Add(column, " < ", value); }
		public void Expression(string column, string value) { Add(column, " LIKE ", "%" + value + "%"); }

		// Child conditions are ORed together as one group, ANDed to the terms of this one.
		public Condition NewCondition()
		{
			Condition child = new Condition();
			_Children.Add(child);
			return child;
		}

		private void Add(string column, string op, object value)
		{
			if (!string.IsNullOrEmpty(column)) _Terms.Add(new object[] { StreamContext.Column(column), op, value });
		}

		internal string Where(List<object> args)
		{
			List<string> parts = new List<string>();
			foreach (object[] term in _Terms)
			{
				parts.Add(term[0] + (string)term[1] + StreamContext.Parameter(args, term[2]));
			}
			List<string> any = _Children.Select(c => c.Where(args)).Where(s => s != "").ToList();
			if (any.Count > 0) parts.Add("(" + string.Join(" OR ", any) + ")");
			return string.Join(" AND ", parts.Select(p => "(" + p + ")"));
		}
	}

	public class CriteriaRetrieve
	{
		internal Type EntityType;
		internal Condition Root = new Condition();
		private List<string> _OrderBy = new List<string>();

		public int Top { get; set; }

		public CriteriaRetrieve(Type entityType) { EntityType = entityType; }

		public Condition NewCondition() { return Root; }

		public void OrderBy(string column, bool ascending)
		{
			_OrderBy.Add(StreamContext.Column(column) + (ascending ? " ASC" : " DESC"));
		}

		internal string Sql(List<object> args)
		{
			string where = Root.Where(args);
			return "SELECT * FROM " + StreamContext.Table(EntityType)
				+ (where == "" ? "" : " WHERE " + where)
				+ (_OrderBy.Count == 0 ? "" : " ORDER BY " + string.Join(", ", _OrderBy))
				+ (Top > 0 ? " LIMIT " + Top : "");
		}
	}

	public class StreamContext
	{
		private static Regex _Identifier = new Regex(@"^[A-Za-z_][A-Za-z0-9_]*(\.[A-Za-z_][A-Za-z0-9_]*)?$");
		private string _ConnectionString;
		private SqliteConnection _Connection;
		private SqliteTransaction _Transaction;

		// Statements made by ZZQLite, with the values of their parameters, for QueryRows to run.
		internal Dictionary<string, List<object>> Bound = new Dictionary<string, List<object>>();

		public bool Writeable { get; set; }

		// Read once: outside a web server, System.Web's configuration can't be read while a request
		// is current, as in the tests.
		private static Dictionary<string, string> _ConnectionStrings = new Dictionary<string, string>();

		public StreamContext(string dbName)
		{
			lock (_ConnectionStrings)
			{
				if (!_ConnectionStrings.ContainsKey(dbName)) _ConnectionStrings[dbName] = ConfigurationManager.ConnectionStrings[dbName].ConnectionString;
				_ConnectionString = _ConnectionStrings[dbName];
			}
		}

		internal static string Column(string name)
		{
			if (!_Identifier.IsMatch(name)) throw new ArgumentException("Not a column name: " + name);
			return name;
		}

		internal static string Table(Type entityType)
		{
			return Column(Regex.Replace(entityType.Name, "Entity$", ""));
		}

		internal static string Parameter(List<object> args, object value)
		{
			args.Add(value);
			return "@p" + (args.Count - 1);
		}

		// A writeable context keeps one transaction until Commit, RollBack or Close; any other
		// context opens a connection for each call.
		internal List<object[]> Rows(string sql, IList<object> args, int top, List<string> names)
		{
			List<object[]> rows = new List<object[]>();
			Execute(sql, args, cmd =>
			{
				using (SqliteDataReader reader = cmd.ExecuteReader())
				{
					for (int i = 0; i < reader.FieldCount; i++) names.Add(reader.GetName(i));
					while ((top <= 0 || rows.Count < top) && reader.Read())
					{
						object[] row = new object[reader.FieldCount];
						reader.GetValues(row);
						rows.Add(row);
					}
				}
				return 0;
			});
			return rows;
		}

		internal List<Dictionary<string, object>> Query(string sql, IList<object> args)
		{
			List<string> names = new List<string>();
			List<Dictionary<string, object>> rows = new List<Dictionary<string, object>>();
			foreach (object[] values in Rows(sql, args, 0, names))
			{
				Dictionary<string, object> row = new Dictionary<string, object>();
				for (int i = 0; i < names.Count; i++) row[names[i]] = values[i];
				rows.Add(row);
			}
			return rows;
		}

		internal int Execute(string sql, IList<object> args)
		{
			return Execute(sql, args, cmd => cmd.ExecuteNonQuery());
		}

		private T Execute<T>(string sql, IList<object> args, Func<SqliteCommand, T> run)
		{
			SqliteConnection connection = _Connection;
			if (connection == null)
			{
				connection = new SqliteConnection(_ConnectionString);
				connection.Open();
				if (Writeable)
				{
					_Connection = connection;
					_Transaction = connection.BeginTransaction();
				}
			}
			try
			{
				using (SqliteCommand cmd = connection.CreateCommand())
				{
					cmd.Transaction = _Transaction;
					cmd.CommandText = sql;
					for (int i = 0; i < args.Count; i++) cmd.Parameters.AddWithValue("@p" + i, args[i]);
					return run(cmd);
				}
			}
			finally
			{
				if (_Connection == null) connection.Dispose();
			}
		}

		private Dictionary<string, List<string>> _Keys = new Dictionary<string, List<string>>();

		// The table's primary key columns, read from the schema once per context.
		internal List<string> Keys(string table)
		{
			if (!_Keys.ContainsKey(table))
			{
				_Keys[table] = Query("PRAGMA table_info(" + Column(table) + ")", new object[0])
					.Where(r => Convert.ToInt64(r["pk"]) > 0)
					.OrderBy(r => Convert.ToInt64(r["pk"]))
					.Select(r => (string)r["name"]).ToList();
			}
			return _Keys[table];
		}

		public void Commit()
		{
			if (_Transaction != null) _Transaction.Commit();
			Close();
		}

		public void RollBack()
		{
			if (_Transaction != null) _Transaction.Rollback();
			Close();
		}

		// Ends the transaction without committing it.
		public void Close()
		{
			if (_Transaction != null) _Transaction.Dispose();
			if (_Connection != null) _Connection.Dispose();
			_Transaction = null;
			_Connection = null;
		}

		private static IEnumerable<PropertyInfo> Columns(Type entityType)
		{
			return entityType.GetProperties().Where(p => p.DeclaringType != typeof(EntityObject));
		}

		private static EntityObject Fill(EntityObject entity, Dictionary<string, object> row)
		{
			foreach (PropertyInfo p in Columns(entity.GetType()))
			{
				object value;
				if (row.TryGetValue(p.Name, out value) && !(value is DBNull))
				{
					p.SetValue(entity, Convert.ChangeType(value, p.PropertyType));
				}
			}
			entity.Verified = true;
			return entity;
		}

		public List<EntityObject> RetrieveEntitys(CriteriaRetrieve criteria)
		{
			List<object> args = new List<object>();
			return Query(criteria.Sql(args), args)
				.Select(row => Fill((EntityObject)Activator.CreateInstance(criteria.EntityType), row)).ToList();
		}

		public List<T> RetrieveEntitys<T>(CriteriaRetrieve criteria) where T : EntityObject
		{
			return RetrieveEntitys(criteria).Cast<T>().ToList();
		}

		public EntityObject RetrieveEntity(CriteriaRetrieve criteria)
		{
			return RetrieveEntitys(criteria).FirstOrDefault();
		}

		private string KeyWhere(EntityObject entity, List<object> args)
		{
			Type type = entity.GetType();
			return string.Join(" AND ", Keys(Table(type))
				.Select(k => k + " = " + Parameter(args, type.GetProperty(k).GetValue(entity))));
		}

		// Loads the entity by its primary key; Verified tells whether the row exists.
		public void RetrieveEntity(EntityObject entity)
		{
			List<object> args = new List<object>();
			List<Dictionary<string, object>> rows =
				Query("SELECT * FROM " + Table(entity.GetType()) + " WHERE " + KeyWhere(entity, args), args);
			if (rows.Count > 0) Fill(entity, rows[0]);
			else entity.Verified = false;
		}

		// Inserts an entity that is not Verified, updates one that is.
		public void SaveChanges(EntityObject entity)
		{
			List<object> args = new List<object>();
			List<PropertyInfo> columns = Columns(entity.GetType()).ToList();
			string table = Table(entity.GetType());
			if (entity.Verified)
			{
				string set = string.Join(", ", columns.Select(p => p.Name + " = " + Parameter(args, p.GetValue(entity))));
				Execute("UPDATE " + table + " SET " + set + " WHERE " + KeyWhere(entity, args), args);
			}
			else
			{
				string values = string.Join(", ", columns.Select(p => Parameter(args, p.GetValue(entity))));
				Execute("INSERT INTO " + table + " (" + string.Join(", ", columns.Select(p => p.Name)) + ") VALUES (" + values + ")", args);
				entity.Verified = true;
			}
		}

		public void DeleteEntity(EntityObject entity)
		{
			List<object> args = new List<object>();
			Execute("DELETE FROM " + Table(entity.GetType()) + " WHERE " + KeyWhere(entity, args), args);
		}
	}

	// Reads the rows of a statement; a statement made by ZZQLite on the same context brings its
	// parameters with it.
	public class QueryRows
	{
		private StreamContext _Trans;
		private List<object[]> _Rows = new List<object[]>();
		private int _Position;

		public string CommandText { get; set; }
		public int Top { get; set; }

		public QueryRows(StreamContext trans) { _Trans = trans; }

		public void Open()
		{
			List<object> args;
			if (!_Trans.Bound.TryGetValue(CommandText, out args)) args = new List<object>();
			_Rows = _Trans.Rows(CommandText, args, Top, new List<string>());
			_Position = 0;
		}

		public bool EOF { get { return _Position >= _Rows.Count; } }
		public object this[int index] { get { return _Rows[_Position][index]; } }
		public void MoveNext() { _Position++; }
		public void Close() { _Rows.Clear(); }
	}
}
