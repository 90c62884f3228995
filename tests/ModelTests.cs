/*
 * Tests the UID02215AM model called directly, with no request, against the per-test database:
 * browsing, lookup, defaults, add, update, delete, rights and search. Each Model() call closes the
 * previous context without a commit, so tests commit before reading back through Sql. The seed
 * holds four PNMSGTM rows: ADMIN, CLERK and MANAGER under UID01001A, and CLERK under UID01002A.
 */
using System.Linq;
using Ixlelin.Framework;
using Ixlelin.UserPanel;
using Xunit;

namespace UID02215A.Tests
{
	public class ModelTests : Harness
	{
		[Fact]
		public void Browse_moves_in_access_right_order_with_the_names()
		{
			UID02215AM model = Model();
			// With a blank access right FIRST gives ADMIN, and the program, access right and panel
			// type names come back with the codes.
			UID02215AE first = Retrieve(model, "FIRST", Entity(""));
			Assert.Equal("Verified", first.DATA_STATUS_CODE);
			Assert.Equal(new[] { "ADMIN", "Administrator", "INFO", "Information", "Sales orders" },
				new[] { first.ACCESS_RT_CODE, first.ACCESS_RT_NAME01, first.PN_TP_CODE, first.PN_TP_NAME01, first.UID_NAME01 });
			// NEXT from ADMIN and PREV from MANAGER both give CLERK, which fixes the order ADMIN,
			// CLERK, MANAGER.
			Assert.Equal("CLERK", Retrieve(model, "NEXT", Entity("ADMIN")).ACCESS_RT_CODE);
			Assert.Equal("CLERK", Retrieve(model, "PREV", Entity("MANAGER")).ACCESS_RT_CODE);
			Assert.Equal("MANAGER", Retrieve(model, "LAST", Entity("")).ACCESS_RT_CODE);
		}

		[Fact]
		public void Browse_past_the_ends_or_on_no_rows_says_so()
		{
			UID02215AM model = Model();
			Assert.Equal("DataEOF", Retrieve(model, "NEXT", Entity("MANAGER")).Exceptions.Single().Logistic);
			Assert.Equal("DataBOF", Retrieve(model, "PREV", Entity("ADMIN")).Exceptions.Single().Logistic);
			// No seeded row belongs to UID02215A, so FIRST and LAST both report DataBlank.
			Assert.Equal("DataBlank", Retrieve(model, "FIRST", Entity("", "", "UID02215A")).Exceptions.Single().Logistic);
			Assert.Equal("DataBlank", Retrieve(model, "LAST", Entity("", "", "UID02215A")).Exceptions.Single().Logistic);
		}

		[Fact]
		public void Descending_order_setting_turns_next_around()
		{
			// With ZZOrderByAsc set to NO the order turns to MANAGER, CLERK, ADMIN.
			Sql("UPDATE ZZSETTING SET SETTING_VALUE = 'NO' WHERE SETTING_NAME = 'ZZOrderByAsc'");
			UID02215AM model = Model();
			Assert.Equal("ADMIN", Retrieve(model, "NEXT", Entity("CLERK")).ACCESS_RT_CODE);
			Assert.Equal("MANAGER", Retrieve(model, "FIRST", Entity("")).ACCESS_RT_CODE);
		}

		[Fact]
		public void Lookup_on_any_column_finds_the_first_match()
		{
			XEventArgs args = new XEventArgs();
			args.UDEF_CODE = "LOOKUP";
			args.Data["LOOKUP_DATA"] = "ERR";
			// ERR is looked for in all three listed columns, and the first match is MANAGER.
			args.Data["LOOKUP_COLUMN_NAME"] = ";PNMSGTM.UID_CODE;PNMSGTM.ACCESS_RT_CODE;PNMSGTM.PN_TP_CODE";
			Assert.Equal("MANAGER", Model().Retrieves(args, Entity("")).ACCESS_RT_CODE);
		}

		[Fact]
		public void Default_fills_the_defaults_and_names()
		{
			UID02215AE entity = Model().Default(Entity(""));
			Assert.Equal(new[] { "Sales orders", "INFO", "Information" }, new[] { entity.UID_NAME01, entity.PN_TP_CODE, entity.PN_TP_NAME01 });
		}

		[Fact]
		public void AddNew_inserts_with_the_add_stamps_and_security_codes()
		{
			UID02215AM model = Model();
			UID02215AE entity = model.AddNew(Entity("GUEST", "WARN"));
			// Sql opens its own connection, so the insert is committed first; ZADD_DATE IS NOT
			// NULL also checks that the add date was stamped.
			model.Trans.Commit();
			Assert.Empty(entity.Exceptions);
			Assert.Equal("Guest", entity.ACCESS_RT_NAME01);
			Assert.Equal("WARN|admin|HQ|SALES|50", Sql("SELECT PN_TP_CODE || '|' || ZADD_USER || '|' || ZSECURITY_CODE1 || '|' || ZSECURITY_CODE2 || '|' || ZSECURITY_RIGHT"
				+ " FROM PNMSGTM WHERE UID_CODE = 'UID01001A' AND ACCESS_RT_CODE = 'GUEST' AND ZADD_DATE IS NOT NULL"));
		}

		[Fact]
		public void AddNew_refuses_missing_unknown_and_existing_codes()
		{
			// A blank access right and a blank panel type each give DataMiss; the program code
			// keeps its default and raises nothing.
			Assert.Equal(new[] { "ACCESS_RT_CODE DataMiss", "PN_TP_CODE DataMiss" },
				Model().AddNew(Entity("", "")).Exceptions.Select(e => e.Name + " " + e.Logistic));
			Assert.Equal(new[] { "UID_CODE DataNotFd", "ACCESS_RT_CODE DataNotFd", "PN_TP_CODE DataNotFd" },
				Model().AddNew(Entity("NOPE", "NOPE", "NOPE")).Exceptions.Select(e => e.Name + " " + e.Logistic));
			// The count of four shows that none of the three refused adds inserted a row.
			Assert.Equal("DataExist", Model().AddNew(Entity("CLERK", "INFO")).Exceptions.Single().Logistic);
			Assert.Equal("4", Sql("SELECT COUNT(*) FROM PNMSGTM"));
		}

		[Fact]
		public void Work_closed_without_a_commit_is_undone()
		{
			UID02215AM model = Model();
			model.AddNew(Entity("GUEST", "WARN"));
			// Closing without Commit drops the GUEST row.
			model.Trans.Close();
			Assert.Equal("4", Sql("SELECT COUNT(*) FROM PNMSGTM"));
		}

		[Fact]
		public void Update_changes_the_panel_type_and_stamps_the_change()
		{
			UID02215AM model = Model();
			UID02215AE entity = model.Update(Entity("CLERK", "ERROR"));
			model.Trans.Commit();
			Assert.Equal("Error", entity.PN_TP_NAME01);
			Assert.Equal("admin", entity.UZCHG_USER);
			Assert.Equal("ERROR|admin", Sql("SELECT PN_TP_CODE || '|' || ZCHG_USER FROM PNMSGTM WHERE ACCESS_RT_CODE = 'CLERK' AND UID_CODE = 'UID01001A' AND ZCHG_DATE IS NOT NULL"));
		}

		[Fact]
		public void Delete_removes_the_row()
		{
			UID02215AM model = Model();
			Assert.Empty(model.Delete(Entity("CLERK")).Exceptions);
			model.Trans.Commit();
			Assert.Equal("0", Sql("SELECT COUNT(*) FROM PNMSGTM WHERE UID_CODE = 'UID01001A' AND ACCESS_RT_CODE = 'CLERK'"));
			// A fresh model sees the committed delete, so deleting CLERK again gives DataNotFd.
			Assert.Equal("DataNotFd", Model().Delete(Entity("CLERK")).Exceptions.Single().Logistic);
		}

		[Fact]
		public void Without_a_right_nothing_changes()
		{
			// The viewer logon is refused each change; after the commit the table still has four
			// rows and CLERK is still WARN.
			UID02215AM model = Model("viewer");
			Assert.Equal("NotAddnewRight", model.AddNew(Entity("GUEST", "WARN")).Exceptions.Single().Logistic);
			Assert.Equal("NotUpdateRight", model.Update(Entity("CLERK", "ERROR")).Exceptions.Single().Logistic);
			Assert.Equal("NotDeleteRight", model.Delete(Entity("CLERK")).Exceptions.Single().Logistic);
			model.Trans.Commit();
			// A blank logon id is refused even for reading.
			Assert.Equal("NotAccessRight", Retrieve(Model(""), "FIRST", Entity("")).Exceptions.Single().Logistic);
			Assert.Equal("4|WARN", Sql("SELECT COUNT(*) || '|' || (SELECT PN_TP_CODE FROM PNMSGTM WHERE UID_CODE = 'UID01001A' AND ACCESS_RT_CODE = 'CLERK') FROM PNMSGTM"));
		}

		[Fact]
		public void Search_lists_the_filtered_rows_with_their_keys()
		{
			// Adds R1 to R14, fourteen WARN rows, under UID01001A.
			Sql("WITH RECURSIVE n(i) AS (SELECT 1 UNION ALL SELECT i + 1 FROM n WHERE i < 14) INSERT INTO PNMSGTM (UID_CODE, ACCESS_RT_CODE, PN_TP_CODE) SELECT 'UID01001A', 'R' || i, 'WARN' FROM n");
			XEventArgs args = new XEventArgs();
			args.Top = 10;
			// T1 names the filtered column and V1 its value; the INFO rows span two programs.
			args.Data["T1"] = "PNMSGTM.PN_TP_CODE";
			args.Data["V1"] = "INFO";
			UID02215AE found = Model().Search(args, new UID02215AE());
			Assert.Equal(new[] { "UID01001A ADMIN", "UID01002A CLERK" }, found.Wxf.Rows.Select(r => r["UID_CODE"] + " " + r["ACCESS_RT_CODE"]));
			// Each row's PK_DATA equals the key that an entity with the same program and access
			// right computes.
			Assert.Equal(Entity("CLERK", "", "UID01002A").PK_DATA, found.Wxf.Rows[1]["PK_DATA"]);
			// More rows than ten come back when the caller asks for them.
			args.Top = 20;
			args.Data["V1"] = "WARN";
			// The fourteen added rows plus the seeded CLERK of UID01001A make fifteen WARN rows,
			// more than ten.
			Assert.Equal(15, Model().Search(args, new UID02215AE()).Wxf.Rows.Count);
		}
	}
}
