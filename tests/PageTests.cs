/*
 * Sends whole requests through UID02215AUI.ProcessRequest via Page and checks the rendered HTML.
 * Start is a first load, and Post is a postback whose quick field is any column. ZZEventArgs names
 * the action, and ZZEventStatus names the status the page moves to. Each Page call is a separate
 * request, so state such as the last lookup travels only in query values the test sends again.
 * Value reads an input back from the HTML, and ListRows counts list rows by their RETRIEVE:PICKUP
 * buttons.
 */
using System.Web;
using Xunit;

namespace UID02215A.Tests
{
	// Each request is built as the page's own buttons send it.
	public class PageTests : Harness
	{
		[Fact]
		public void Open_shows_captions_fields_toolbar_lookup_and_the_programs_rows_a_page_at_a_time()
		{
			// Fourteen rows added to the three seeded ones give UID01001A seventeen; the first
			// page lists fifteen and page 2 the other two.
			Sql("WITH RECURSIVE n(i) AS (SELECT 1 UNION ALL SELECT i + 1 FROM n WHERE i < 14) INSERT INTO PNMSGTM (UID_CODE, ACCESS_RT_CODE, PN_TP_CODE) SELECT 'UID01001A', 'R' || i, 'INFO' FROM n");
			string html = Page(Start);
			foreach (string part in new[] { "Program name", "Access right *", "Txt_PNMSGTM_UID_CODE", "Txt_VARIABLE_UID_NAME01", "Txt_PNMSGTM_ACCESS_RT_CODE",
				"Txt_VARIABLE_ACCESS_RT_NAME01", "Txt_PNMSGTM_PN_TP_CODE", "Txt_VARIABLE_PN_TP_NAME01", "RETRIEVE:FIRST", "RETRIEVE:LOOKUP", "Txt_Quick_Data" })
			{
				Assert.Contains(part, html);
			}
			Assert.Equal(15, ListRows(html));
			// The list keeps to the program in ZZPanel.UID02604A.XUID_CODE, so the UID01002A row
			// is absent.
			Assert.DoesNotContain("UID01002A", html);
			Assert.Equal(2, ListRows(Page(Post + "Wxf_Page=2")));
		}

		[Fact]
		public void Security_and_audit_captions_show_only_with_the_security_right()
		{
			Assert.Contains("Security code 1", Page(Start));
			// Under the VIEWER live block the security captions are left out.
			Assert.DoesNotContain("Security code 1", Page(Start.Replace("DEMO", "VIEWER")));
		}

		[Fact]
		public void Custom_field_shows_as_its_control()
		{
			// A ZZCDF row for UID02215A adds a custom field, rendered as a checkbox named
			// Txt_CDF_FLAG inside its label.
			Sql("INSERT INTO ZZCDF VALUES ('UID02215A', 'FLAG', 'L', 'Flag', '', 1, 0, '', 'NO', 108000)");
			Assert.Contains("<label>Flag * <input type=\"checkbox\" name=\"Txt_CDF_FLAG\"", Page(Start));
		}

		[Fact]
		public void Link_parameters_fill_the_first_load_only()
		{
			const string links = "&lnk_PNMSGTM_UID_CODE=UID01002A&lnk_PNMSGTM_ACCESS_RT_CODE=CLERK";
			string html = Page(Start + links);
			Assert.Equal("UID01002A CLERK", Value(html, "Txt_PNMSGTM_UID_CODE") + " " + Value(html, "Txt_PNMSGTM_ACCESS_RT_CODE"));
			// On a postback the lnk_ values are not applied, so the program field stays blank.
			Assert.Equal("", Value(Page(Post + links), "Txt_PNMSGTM_UID_CODE"));
		}

		[Fact]
		public void Browse_shows_each_record_with_its_names()
		{
			string html = Page(Post + "ZZEventArgs=RETRIEVE:FIRST&ZZEventStatus=VIEW");
			Assert.Equal("ADMIN Administrator VIEW", Value(html, "Txt_PNMSGTM_ACCESS_RT_CODE") + " " + Value(html, "Txt_VARIABLE_ACCESS_RT_NAME01") + " " + Value(html, "ZZVIEW_STATUS_CODE"));
			Assert.Equal("CLERK", Value(Page(Post + "ZZEventArgs=RETRIEVE:NEXT&ZZEventStatus=VIEW&Txt_PNMSGTM_ACCESS_RT_CODE=ADMIN"), "Txt_PNMSGTM_ACCESS_RT_CODE"));
			Assert.Equal("ADMIN", Value(Page(Post + "ZZEventArgs=RETRIEVE:PREV&ZZEventStatus=VIEW&Txt_PNMSGTM_ACCESS_RT_CODE=CLERK"), "Txt_PNMSGTM_ACCESS_RT_CODE"));
			Assert.Equal("MANAGER", Value(Page(Post + "ZZEventArgs=RETRIEVE:LAST&ZZEventStatus=VIEW"), "Txt_PNMSGTM_ACCESS_RT_CODE"));
			// Cancelling an add of GUEST, which has no row, shows ADMIN.
			Assert.Equal("ADMIN", Value(Page(Post + "ZZEventArgs=RETRIEVE:CANCEL&ZZEventStatus=VIEW&ZZVIEW_STATUS_CODE=ADDNEW&Txt_PNMSGTM_ACCESS_RT_CODE=GUEST"), "Txt_PNMSGTM_ACCESS_RT_CODE"));
			Assert.Contains("<li>ACCESS_RT_CODE, DataEOF, DataEOF</li>", Page(Post + "ZZEventArgs=RETRIEVE:NEXT&ZZEventStatus=VIEW&Txt_PNMSGTM_ACCESS_RT_CODE=MANAGER"));
		}

		[Fact]
		public void Lookup_by_one_column_or_any_column_shows_the_match_and_filters_the_list()
		{
			// A lookup on the panel type alone finds MANAGER for ERR and cuts the list to that one
			// row.
			string html = Page(Start + "&IsPostBack=1&ZZEventArgs=RETRIEVE:LOOKUP&ZZEventStatus=VIEW&Txt_Quick_Field=PNMSGTM.PN_TP_CODE&Txt_Quick_Data=ERR");
			Assert.Equal("MANAGER", Value(html, "Txt_PNMSGTM_ACCESS_RT_CODE"));
			Assert.Equal(1, ListRows(html));
			html = Page(Post + "ZZEventArgs=RETRIEVE:LOOKUP&ZZEventStatus=VIEW&Txt_Quick_Data=WARN");
			// The chosen column comes back in the hidden ZZPanel.UID02215A.column, so the next
			// request can send it again.
			Assert.Equal("CLERK ZZLOOKUP_ANY_COLUMN", Value(html, "Txt_PNMSGTM_ACCESS_RT_CODE") + " " + Value(html, "ZZPanel.UID02215A.column"));
			Assert.Equal(1, ListRows(html));
		}

		[Fact]
		public void Activetab_restores_the_last_lookup()
		{
			// ACTIVETAB takes the value and column from the ZZPanel.UID02215A fields and refilters
			// the list to the single WARN row.
			string html = Page(Post + "ZZEventArgs=RETRIEVE:ACTIVETAB&ZZEventStatus=VIEW&ZZPanel.UID02215A.lookup=WARN&ZZPanel.UID02215A.column=ZZLOOKUP_ANY_COLUMN");
			Assert.Equal("WARN", Value(html, "Txt_Quick_Data"));
			Assert.Equal(1, ListRows(html));
			// A lookup with no column choice searches ACCESS_RT_CODE, and ACTIVETAB restores that column.
			html = Page(Start + "&IsPostBack=1&ZZEventArgs=RETRIEVE:LOOKUP&ZZEventStatus=VIEW&Txt_Quick_Field=&Txt_Quick_Data=MAN");
			// The column value is taken from the LOOKUP response and sent back, as the page would
			// send it.
			html = Page(Start + "&IsPostBack=1&ZZEventArgs=RETRIEVE:ACTIVETAB&ZZEventStatus=VIEW&ZZPanel.UID02215A.lookup=MAN&ZZPanel.UID02215A.column=" + Value(html, "ZZPanel.UID02215A.column"));
			Assert.Equal(1, ListRows(html));
			Assert.Contains("<td>MANAGER</td>", html);
		}

		[Fact]
		public void Pickup_shows_the_picked_row_and_marks_it_in_the_list()
		{
			// The PK_DATA of MANAGER under the default program UID01001A is URL-encoded into
			// ZZEventOpts.
			string pk = Entity("MANAGER").PK_DATA;
			string html = Page(Post + "ZZEventArgs=RETRIEVE:PICKUP&ZZEventStatus=VIEW&ZZEventOpts=" + HttpUtility.UrlEncode(pk));
			Assert.Equal("MANAGER", Value(html, "Txt_PNMSGTM_ACCESS_RT_CODE"));
			// The picked row carries the pointer class, and its button's formaction has & encoded
			// as &amp;.
			Assert.Contains("<tr class=\"pointer\"><td><button type=\"submit\" formaction=\"?ZZEventArgs=RETRIEVE:PICKUP&amp;ZZEventStatus=VIEW&amp;ZZEventOpts=" + HttpUtility.UrlEncode(pk), html);
			// A failure that is not a LogisticException is shown, not passed over.
			Assert.Contains("<li>UID02215A, SystemError, ", Page(Post + "ZZEventArgs=RETRIEVE:PICKUP&ZZEventStatus=VIEW&ZZEventOpts=%25%25"));
		}

		[Fact]
		public void New_then_save_adds_a_row()
		{
			// DEFAULT under ADDNEW fills the panel type with its default, INFO.
			string html = Page(Post + "ZZEventArgs=DEFAULT&ZZEventStatus=ADDNEW&Txt_PNMSGTM_UID_CODE=UID01001A");
			Assert.Equal("ADDNEW INFO", Value(html, "ZZVIEW_STATUS_CODE") + " " + Value(html, "Txt_PNMSGTM_PN_TP_CODE"));
			// SAVE with ZZVIEW_STATUS_CODE ADDNEW inserts; the page returns to VIEW and shows the
			// access right's name.
			html = Page(Post + "ZZEventArgs=SAVE&ZZEventStatus=VIEW&ZZVIEW_STATUS_CODE=ADDNEW&Txt_PNMSGTM_UID_CODE=UID01001A&Txt_PNMSGTM_ACCESS_RT_CODE=GUEST&Txt_PNMSGTM_PN_TP_CODE=WARN");
			Assert.Equal("VIEW Guest", Value(html, "ZZVIEW_STATUS_CODE") + " " + Value(html, "Txt_VARIABLE_ACCESS_RT_NAME01"));
			Assert.Equal("WARN|admin", Sql("SELECT PN_TP_CODE || '|' || ZADD_USER FROM PNMSGTM WHERE UID_CODE = 'UID01001A' AND ACCESS_RT_CODE = 'GUEST'"));
		}

		[Fact]
		public void Edit_then_save_changes_the_panel_type()
		{
			// EDIT switches the page to UPDATE, and the following SAVE carries that status so it
			// updates the row.
			Assert.Equal("UPDATE", Value(Page(Post + "ZZEventArgs=RETRIEVE:EDIT&ZZEventStatus=UPDATE&Txt_PNMSGTM_UID_CODE=UID01001A&Txt_PNMSGTM_ACCESS_RT_CODE=CLERK"), "ZZVIEW_STATUS_CODE"));
			string html = Page(Post + "ZZEventArgs=SAVE&ZZEventStatus=VIEW&ZZVIEW_STATUS_CODE=UPDATE&Txt_PNMSGTM_UID_CODE=UID01001A&Txt_PNMSGTM_ACCESS_RT_CODE=CLERK&Txt_PNMSGTM_PN_TP_CODE=ERROR");
			Assert.Equal("VIEW Error", Value(html, "ZZVIEW_STATUS_CODE") + " " + Value(html, "Txt_VARIABLE_PN_TP_NAME01"));
			Assert.Equal("ERROR|admin", Sql("SELECT PN_TP_CODE || '|' || ZCHG_USER FROM PNMSGTM WHERE UID_CODE = 'UID01001A' AND ACCESS_RT_CODE = 'CLERK'"));
		}

		[Fact]
		public void Delete_removes_the_row_and_shows_the_next()
		{
			// After CLERK is deleted the page shows MANAGER, the row that followed it.
			string html = Page(Post + "ZZEventArgs=DELETE&ZZEventStatus=VIEW&Txt_PNMSGTM_UID_CODE=UID01001A&Txt_PNMSGTM_ACCESS_RT_CODE=CLERK");
			Assert.Equal("MANAGER", Value(html, "Txt_PNMSGTM_ACCESS_RT_CODE"));
			Assert.Equal("0", Sql("SELECT COUNT(*) FROM PNMSGTM WHERE UID_CODE = 'UID01001A' AND ACCESS_RT_CODE = 'CLERK'"));
		}

		[Fact]
		public void User_defined_action_hands_the_entity_back_with_the_new_status()
		{
			// For the PRINT:A4 action the entity comes back with its access right, and PRINTED
			// becomes the view status.
			string html = Page(Post + "ZZEventArgs=PRINT:A4&ZZEventStatus=PRINTED&ZZVIEW_STATUS_CODE=VIEW&Txt_PNMSGTM_ACCESS_RT_CODE=CLERK");
			Assert.Equal("PRINTED CLERK", Value(html, "ZZVIEW_STATUS_CODE") + " " + Value(html, "Txt_PNMSGTM_ACCESS_RT_CODE"));
		}

		[Fact]
		public void Without_a_right_or_a_live_block_the_action_is_refused()
		{
			// The VIEWER live block lacks the add and delete rights, and a NOBODY live block lacks
			// access; the count of four shows nothing changed.
			string viewer = Post.Replace("DEMO", "VIEWER");
			Assert.Contains("NotAddnewRight", Page(viewer + "ZZEventArgs=SAVE&ZZEventStatus=VIEW&ZZVIEW_STATUS_CODE=ADDNEW&Txt_PNMSGTM_UID_CODE=UID01001A&Txt_PNMSGTM_ACCESS_RT_CODE=GUEST&Txt_PNMSGTM_PN_TP_CODE=WARN"));
			Assert.Contains("NotDeleteRight", Page(viewer + "ZZEventArgs=DELETE&ZZEventStatus=VIEW&Txt_PNMSGTM_UID_CODE=UID01001A&Txt_PNMSGTM_ACCESS_RT_CODE=CLERK"));
			Assert.Contains("NotAccessRight", Page(Post.Replace("ZZLiveBlock=DEMO", "ZZLiveBlock=NOBODY") + "ZZEventArgs=RETRIEVE:FIRST&ZZEventStatus=VIEW"));
			Assert.Equal("4", Sql("SELECT COUNT(*) FROM PNMSGTM"));
		}
	}
}
