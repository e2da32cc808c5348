// 代用件：代替厂商客户端框架 Obdalin.Controls 的窗体与工具列（原件无法取得）。
using System;
using System.Windows.Forms;

namespace Obdalin.Controls {
	/// <summary>
	/// 模块窗体的基类：载入时重新载入数据容器，Ctrl+S 保存、Esc 取消
	/// </summary>
	public class BaseForm : Form {
		public DataContainer SelectDataConD { get; set; }
		public DataContainer SelectDataConH { get; set; }
		public bool Security { get; set; }
		public bool Usersize { get; set; }

		/// <summary>
		/// 工具列与按键作用的数据容器
		/// </summary>
		public DataContainer SelectDataCon {
			get { return SelectDataConD ?? SelectDataConH; }
		}

		protected override void OnLoad(EventArgs e) {
			base.OnLoad(e);
			SelectDataConH?.ReLoad();
			SelectDataConD?.ReLoad();
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData) {
			if (SelectDataCon != null && keyData == (Keys.Control | Keys.S)) {
				SelectDataCon.Save();
				return true;
			}
			if (SelectDataCon != null && keyData == Keys.Escape) {
				SelectDataCon.Cancel();
				return true;
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}

		/// <summary>
		/// 以文件方式显示在 DockPanel 中
		/// </summary>
		public void Show(DockPanel dockPanel, DockState dockState) {
			TopLevel = false;
			FormBorderStyle = FormBorderStyle.None;
			Dock = DockStyle.Fill;
			dockPanel.Controls.Add(this);
			Show();
		}
	}

	/// <summary>
	/// 停靠面板（只有文件方式）
	/// </summary>
	public class DockPanel : Panel {
	}

	public enum DockState {
		Document
	}

	public class TabTControl : TabControl {
	}

	public class DataGridViews : DataGridView {
		public DataGridViews(System.ComponentModel.IContainer container) {
			container.Add(this);
		}
	}

	/// <summary>
	/// 依使用者权限设定窗体控件：代用件没有权限资料，维持设计时的样子
	/// </summary>
	public static class Client {
		public static void WriteFormControls(Type formType, Form form) {
		}
	}

	/// <summary>
	/// 工具列的设定：标题、按钮遮罩、其他按钮（key,caption,enabled;）与两个保留字串
	/// </summary>
	public class FunbarRange {
		public readonly string[] Values;

		public FunbarRange(string caption, string buttonMask, string otherMenus, string value4, string value5) {
			Values = new string[] { caption, buttonMask, otherMenus, value4, value5 };
		}
	}

	/// <summary>
	/// 功能工具列：作用于所属窗体选定的数据容器
	/// </summary>
	public class FunButtons : ToolStrip {
		private FunbarRange editFunButton;
		public string Caption { get; set; }
		public bool IsEdit { get; set; }
		public event FunMenusEventHangler MenuOtherClick;

		public FunbarRange EditFunButton {
			get { return editFunButton; }
			set {
				editFunButton = value;
				Items.Clear();
				AddButton("新增", con => con.PreInsert());
				AddButton("修改", con => con.PreUpdate());
				AddButton("删除", con => con.Delete());
				AddButton("保存", con => con.Save());
				AddButton("取消", con => con.Cancel());
				AddButton("刷新", con => con.ReLoad());
				foreach (string menu in value.Values[2].Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries)) {
					string[] parts = menu.Split(',');
					ToolStripItem item = Items.Add(parts[1], null, (sender, e) => MenuOtherClick?.Invoke(this, new FunMenusEventArgs(parts[0])));
					item.Enabled = bool.Parse(parts[2]);
				}
			}
		}

		private void AddButton(string text, Action<DataContainer> action) {
			Items.Add(text, null, (sender, e) => {
				BaseForm form = FindForm() as BaseForm;
				if (form != null && form.SelectDataCon != null) {
					action(form.SelectDataCon);
				}
			});
		}
	}

	public delegate void FunMenusEventHangler(object sender, FunMenusEventArgs e);
	public delegate void BeforeActionEventHandler(object sender, BeforeActionEventArgs e);
	public delegate void LoadBlockEventHandler(object sender, LoadBlockEventArgs e);
	public delegate void SaveRowEventHandler(object sender, SaveRowEventArgs e);
	public delegate void BeforeDataDeleteEventHandler(object sender, BeforeDataDeleteEventArgs e);
	public delegate void CancelEditEventHandler(object sender, CancelEditEventArgs e);
	public delegate void CheckOutEventHandler(object sender, CheckOutEventArgs e);

	public class FunMenusEventArgs : EventArgs {
		public readonly string MenuKey;

		public FunMenusEventArgs(string menuKey) {
			MenuKey = menuKey;
		}
	}

	public class BeforeActionEventArgs : EventArgs {
	}

	public class LoadBlockEventArgs : EventArgs {
	}

	public class SaveRowEventArgs : EventArgs {
	}

	public class CancelEditEventArgs : EventArgs {
	}

	public class BeforeDataDeleteEventArgs : EventArgs {
		public bool CalcelDelete;
	}

	public class CheckOutEventArgs : EventArgs {
		public readonly object NewValue;
		public bool VailDataOK = true;

		public CheckOutEventArgs(object newValue) {
			NewValue = newValue;
		}
	}
}
