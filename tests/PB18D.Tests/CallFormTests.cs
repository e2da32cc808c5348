/*
 * Opens all six form numbers through PB18DCallForm, first as MDI children of one host form and
 * then one inside a DockPanel. The tests check that each opened form lists only the row for its
 * own key, and that a row added in the docked form is stored under that key.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Obdalin.Forms.Tests {
	/// <summary>
	/// 主程序经 PB18DCallForm 按窗体编号开启模块
	/// </summary>
	public class CallFormTests : FormTest {
		private static readonly string[][] Forms = {
			new[] { "PB18A", "PC" }, new[] { "PB18B", "MR" }, new[] { "PB18C", "MT" },
			new[] { "PB18D", "CH" }, new[] { "PB18E", "QC" }, new[] { "PB18F", "OS" }
		};

		public CallFormTests() {
			// Each form number gets one stored row whose guid is g plus its key. For example,
			// PB18F maps to OS and gives row gOS with ch_key OS, so each opened form should list
			// exactly one row.
			Store(Forms.Select(form => new[] { "g" + form[1], form[1] }).ToArray());
		}

		[Fact]
		public void OpensEachFormNoAsMdiChild() {
			Form main = new Form();
			main.IsMdiContainer = true;
			main.Show();
			foreach (string[] form in Forms) {
				new PB18DCallForm().InstanceForm(main, form[0]);
				Form child = main.MdiChildren.Last();
				Assert.Equal(form[0], child.Name);
				Assert.Equal(new[] { form[1] }, Column(child, "ch_key"));
			}
		}

		[Fact]
		public void OpensDockedAndStoresItsKey() {
			Form main = new Form();
			Obdalin.Controls.DockPanel panel = new Obdalin.Controls.DockPanel();
			main.Controls.Add(panel);
			main.Show();
			new PB18DCallForm().InstanceForm(panel, "PB18F");
			PB18D form = (PB18D)panel.Controls[0];
			Assert.Equal("PB18F", form.Name);
			Assert.False(form.TopLevel);
			Assert.Equal(new[] { "gOS" }, Column(form, "guid"));

			Click(form, "新增");
			Type(form, "ch_no", "009");
			Click(form, "保存");
			Assert.Equal("OS", Stored().Select("ch_no='009'").Single()["ch_key"]);
		}
	}
}
