/*
 * Drives the two password buttons of PB18D. Each click opens a password dialog, which a queued
 * OnDialog step fills in and then confirms with Ctrl+S or abandons with Esc. The test then checks
 * the recorded message boxes, the grid column and the stored file.
 */
using System.Windows.Forms;
using Xunit;

namespace Obdalin.Forms.Tests {
	/// <summary>
	/// 业务密码（O1）与特行密码（O2）经 frmSetPassWord 设定
	/// </summary>
	public class PassWordTests : FormTest {
		public PassWordTests() {
			// Row g1 starts with password old. Row g3 has only four values, so both of its
			// password columns start empty.
			Store(new[] { "g1", "CH", "001", "张三", "old" }, new[] { "g3", "CH", "003", "王五" });
		}

		private static void Enter(Form dialog, string oldPwd, string newPwd, string accPwd, Keys key) {
			((Obdalin.Controls.InputTextBox)dialog.Controls.Find("txhOLD_PWD", true)[0]).DataText = oldPwd;
			((Obdalin.Controls.InputTextBox)dialog.Controls.Find("txhNEW_PWD", true)[0]).DataText = newPwd;
			((Obdalin.Controls.InputTextBox)dialog.Controls.Find("txhACC_PWD", true)[0]).DataText = accPwd;
			Press(dialog, key);
		}

		[Theory]
		[InlineData("业务密码设定", "ch_pwd", "mes_pwd", "old")]
		[InlineData("特行密码设定", "mes_pwd", "ch_pwd", "")]
		public void SetsOnePassWord(string button, string column, string otherColumn, string firstRow) {
			PB18D form = Open("CH");
			Select(form, 1);
			OnDialog(dialog => Enter(dialog, "", "abc", "abc", Keys.Control | Keys.S));
			Click(form, button);

			Assert.Equal(new[] { "设定成功!!" }, Messages);
			Assert.Equal(new[] { firstRow, "abc" }, Column(form, column));
			Assert.Equal("abc", Stored().Rows[1][column]);
			Assert.Equal("", Stored().Rows[1][otherColumn].ToString());
		}

		[Fact]
		public void EscapeSendsNothing() {
			PB18D form = Open("CH");
			OnDialog(dialog => Enter(dialog, "old", "abc", "abc", Keys.Escape));
			Click(form, "业务密码设定");

			Assert.Empty(Messages);
			Assert.Equal("old", Stored().Rows[0]["ch_pwd"]);
		}

		[Fact]
		public void RefusesAWrongOldOrUnlikeNewPassWord() {
			PB18D form = Open("CH");
			// Each refusal shows a message box. Once that box closes, the dialog is the top modal
			// form again and differs from the last handled one, so the next queued step runs on
			// the same dialog: first a wrong old password, then a mismatched confirmation, then
			// Esc.
			OnDialog(dialog => Enter(dialog, "bad", "abc", "abc", Keys.Control | Keys.S),
				dialog => Enter(dialog, "old", "abc", "abd", Keys.Control | Keys.S),
				dialog => Press(dialog, Keys.Escape));
			Click(form, "业务密码设定");

			Assert.Equal(new[] { "密码错误!!", "两次输入密码不一致,请重新输入!!" }, Messages);
			Assert.Equal("old", Stored().Rows[0]["ch_pwd"]);
		}
	}
}
