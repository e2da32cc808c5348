/*
 * Exercises the purchasing-staff list of PB18D for key CH against three stored rows, one of which
 * has key PC and must never appear. The tests press toolbar buttons and type into grid cells, then
 * compare the grid with mespb18h.xml as rewritten after each save or delete.
 */
using System.Data;
using System.Linq;
using Xunit;

namespace Obdalin.Forms.Tests {
	/// <summary>
	/// 采购人员清单与工具列的新增、修改、删除、取消、刷新
	/// </summary>
	public class StaffTests : FormTest {
		public StaffTests() {
			Store(new[] { "g1", "CH", "001", "张三" }, new[] { "g2", "PC", "002", "李四" }, new[] { "g3", "CH", "003", "王五" });
		}

		[Fact]
		public void OpensTheRowsOfItsKind() {
			Assert.Equal(new[] { "g1", "g3" }, Column(Open("CH"), "guid"));
		}

		[Fact]
		public void AddsPersonsWithKeyAndGuid() {
			PB18D form = Open("CH");
			Click(form, "新增");
			Type(form, "ch_no", "004");
			Type(form, "ch_name", "赵六");
			Click(form, "保存");
			Type(form, "ch_no", "005");
			Type(form, "ch_name", "钱七");
			Click(form, "保存");
			// Cancel after the two saves must leave both saved rows in place.
			Click(form, "取消");

			Assert.Equal(new[] { "001", "003", "004", "005" }, Column(form, "ch_no"));
			DataRow[] added = Stored().Select("ch_no in ('004','005')");
			Assert.Equal(2, added.Length);
			Assert.All(added, row => Assert.Equal("CH", row["ch_key"]));
			// Both new rows must carry distinct guids of 36 characters, the length of a Guid
			// string in its default format.
			Assert.Equal(2, added.Select(row => row["guid"].ToString()).Distinct().Count(guid => guid.Length == 36));
			// Reopening the form reads the file again, so its guids must match those the first
			// form shows.
			Assert.Equal(Column(form, "guid"), Column(Open("CH"), "guid"));
		}

		[Fact]
		public void ModifiesTheSelectedPerson() {
			PB18D form = Open("CH");
			Select(form, 1);
			Click(form, "修改");
			Type(form, "ch_name", "王五五");
			Click(form, "保存");
			Click(form, "取消");

			Assert.Equal(new[] { "张三", "王五五" }, Column(form, "ch_name"));
			Assert.Equal("王五五", Stored().Select("guid='g3'").Single()["ch_name"]);
			Assert.Equal(3, Stored().Rows.Count);
		}

		[Fact]
		public void DeletesAndKeepsTheRowTheServerRefuses() {
			PB18D form = Open("CH");
			// With no row selected, the delete acts on the first row, g1.
			Click(form, "删除");
			Assert.Equal(new[] { "g3" }, Column(form, "guid"));
			Assert.Equal(new[] { "g2", "g3" }, Stored().Rows.Cast<DataRow>().Select(row => row["guid"]));

			// The file is rewritten without g3, so deleting g3 fails on the server side. Its error
			// is recorded as a message box, and the grid keeps g3.
			Store(new[] { "g2", "PC", "002", "李四" });
			Click(form, "删除");
			Assert.Equal(new[] { "找不到资料：g3" }, Messages);
			Assert.Equal(new[] { "g3" }, Column(form, "guid"));
		}

		[Fact]
		public void CancelsAnInsertAndReloads() {
			PB18D form = Open("CH");
			Select(form, 1);
			Click(form, "新增");
			Type(form, "ch_no", "004");
			Click(form, "取消");
			// The unsaved insert is rolled back and nothing reaches the file.
			Assert.Equal(new[] { "g1", "g3" }, Column(form, "guid"));
			Assert.Equal(3, Stored().Rows.Count);

			// Row g4 is added to the file behind the form's back, and only the refresh makes it
			// appear.
			Store(new[] { "g1", "CH", "001", "张三" }, new[] { "g3", "CH", "003", "王五" }, new[] { "g4", "CH", "004", "赵六" });
			Click(form, "刷新");
			Assert.Equal(new[] { "g1", "g3", "g4" }, Column(form, "guid"));
		}
	}
}
