/*
 * Gives the WinForms tests a scratch data file and unattended modal dialogs. The constructor moves
 * the process into a new temporary directory and starts a 50 ms WinForms timer. Its ticks also
 * arrive while a modal loop runs: message boxes are recorded and closed, and other dialogs get the
 * next OnDialog step. Dispose undoes this in reverse order: timer, open forms, working directory.
 * The helpers find the grid grdPB18H and the toolbar funButtons1 by name, to read columns, click
 * buttons by caption and type into the current row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Obdalin.Forms.Tests {
	/// <summary>
	/// 测试基类：每个测试在新的工作目录里有自己的 mespb18h.xml
	/// </summary>
	public abstract class FormTest : IDisposable {
		private readonly string oldDirectory = Environment.CurrentDirectory;
		private readonly Timer timer = new Timer { Interval = 50 };
		private readonly Queue<Action<Form>> steps = new Queue<Action<Form>>();
		/// <summary>
		/// The last modal form acted on. A dialog stays open until its posted action runs, so later
		/// ticks skip it rather than dequeue another step; a message box in between resets it.
		/// </summary>
		private Form handled;
		/// <summary>
		/// 已关闭的消息框的文字
		/// </summary>
		protected readonly List<string> Messages = new List<string>();

		protected FormTest() {
			Environment.CurrentDirectory = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
			timer.Tick += (sender, e) => HandleModal();
			timer.Start();
		}

		public void Dispose() {
			timer.Dispose();
			// ToList copies the collection first, since disposing a form removes it from
			// Application.OpenForms during the loop.
			foreach (Form form in Application.OpenForms.Cast<Form>().ToList()) {
				form.Dispose();
			}
			string directory = Environment.CurrentDirectory;
			// The original directory is restored before the deletion, so the process is no longer
			// inside the directory being removed.
			Environment.CurrentDirectory = oldDirectory;
			Directory.Delete(directory, true);
		}

		/// <summary>
		/// 写入资料档，每列为 guid, ch_key, ch_no, ch_name, ch_pwd
		/// </summary>
		protected static void Store(params string[][] rows) {
			DataTable table = new DataTable("mespb18h");
			foreach (string column in "guid,ch_key,ch_no,ch_name,ch_pwd,mes_pwd".Split(',')) {
				table.Columns.Add(column, typeof(string));
			}
			// Rows may carry fewer than six values, and the remaining columns stay DBNull. For
			// example, a four-value row leaves ch_pwd and mes_pwd empty, and reading them back
			// with ToString gives "".
			foreach (string[] row in rows) {
				table.Rows.Add(row);
			}
			table.WriteXml("mespb18h.xml", XmlWriteMode.WriteSchema);
		}

		protected static DataTable Stored() {
			DataTable table = new DataTable("mespb18h");
			table.ReadXml("mespb18h.xml");
			return table;
		}

		protected static PB18D Open(string chKey) {
			PB18D form = new PB18D(chKey);
			form.Show();
			return form;
		}

		protected static DataGridView Grid(Control form) {
			return (DataGridView)form.Controls.Find("grdPB18H", true)[0];
		}

		protected static string[] Column(Control form, string column) {
			return Grid(form).Rows.Cast<DataGridViewRow>().Select(row => row.Cells[column].Value.ToString()).ToArray();
		}

		protected static void Click(Control form, string button) {
			((ToolStrip)form.Controls.Find("funButtons1", true)[0]).Items.Cast<ToolStripItem>().Single(item => item.Text == button).PerformClick();
		}

		protected static void Select(Control form, int row) {
			Grid(form).CurrentCell = Grid(form).Rows[row].Cells["ch_no"];
		}

		/// <summary>
		/// 在表格的当前列输入栏位值
		/// </summary>
		protected static void Type(Control form, string column, string value) {
			Grid(form).CurrentRow.Cells[column].Value = value;
		}

		/// <summary>
		/// 在窗体上按键（Ctrl+S、Esc）
		/// </summary>
		protected static void Press(Form form, Keys keys) {
			Message message = new Message();
			// ProcessCmdKey is protected, so it is reached through reflection on Form. Being
			// virtual, the call dispatches to the form's own override, which is where Ctrl+S and
			// Esc are handled.
			typeof(Form).GetMethod("ProcessCmdKey", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { message, keys });
		}

		/// <summary>
		/// 依次处理之后出现的模态对话框；消息框一律记下文字后关闭
		/// </summary>
		protected void OnDialog(params Action<Form>[] actions) {
			foreach (Action<Form> action in actions) {
				steps.Enqueue(action);
			}
		}

		private void HandleModal() {
			// Takes the last visible modal form in OpenForms, so a message box raised from inside
			// a dialog is handled before the dialog.
			Form top = Application.OpenForms.Cast<Form>().LastOrDefault(form => form.Modal && form.Visible);
			if (top == null || top == handled) {
				return;
			}
			handled = top;
			// Mono 的消息框把文字放在 msgbox_text 里
			FieldInfo text = top.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
			if (text != null) {
				Messages.Add((string)text.GetValue(top));
				// Closing is posted with BeginInvoke so it runs after this tick returns, inside
				// the modal form's own message loop.
				top.BeginInvoke(new Action(top.Close));
			}
			else {
				// A dialog with no queued step is closed unanswered instead of waiting for input.
				Action<Form> action = steps.Count > 0 ? steps.Dequeue() : form => form.Close();
				top.BeginInvoke(action, top);
			}
		}
	}
}
