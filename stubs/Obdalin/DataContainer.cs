// 代用件：代替厂商客户端框架 Obdalin.Controls 的数据容器与输入栏位（原件无法取得）。
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace Obdalin.Controls {
	/// <summary>
	/// 数据容器：持有 ExchTable，以表格或栏位显示并编辑当前资料
	/// </summary>
	public class DataContainer : Panel {
		private readonly BindingSource source = new BindingSource();
		private Obdalin.Framework.ExchTable exchTable;
		public Obdalin.Framework.TagContainerType ContainerType { get; set; }
		public bool SaveChkOut { get; set; } = true;
		public Obdalin.Framework.TagEditMode DataEditMode { get; private set; }
		public event BeforeActionEventHandler BeforeAction;
		public event LoadBlockEventHandler LoadBlock;
		public event SaveRowEventHandler SaveRow;
		public event BeforeDataDeleteEventHandler BeforeDataDelete;
		public event CancelEditEventHandler CancelEdit;

		public DataContainer() {
			source.CurrentChanged += (sender, e) => ShowFields();
		}

		/// <summary>
		/// 容器的资料表；换表时 BindingSource 保持当前位置
		/// </summary>
		public Obdalin.Framework.ExchTable ExchTable {
			get { return exchTable; }
			set {
				exchTable = value;
				source.DataSource = value;
				if (ContainerType == Obdalin.Framework.TagContainerType.DataGrid && Grid != null) {
					Grid.DataSource = source;
				}
				SetMode(Obdalin.Framework.TagEditMode.tagBrowse);
			}
		}

		/// <summary>
		/// 当前资料的栏位值；没有资料时为 DBNull
		/// </summary>
		public object this[string columnName] {
			get { return CurrentRow == null ? DBNull.Value : CurrentRow[columnName]; }
			set { CurrentRow[columnName] = value; }
		}

		private DataRow CurrentRow {
			get { return (source.Current as DataRowView)?.Row; }
		}

		private DataGridViews Grid {
			get { return Controls.OfType<DataGridViews>().FirstOrDefault(); }
		}

		private IEnumerable<InputTextBox> Fields {
			get { return Controls.OfType<InputTextBox>().Where(field => exchTable != null && exchTable.Columns.Contains(field.DataColumnName)); }
		}

		/// <summary>
		/// 依「名称 类型,…」建立资料表（char 为字串）
		/// </summary>
		public void CreateDataSource(string columns) {
			Obdalin.Framework.ExchTable table = new Obdalin.Framework.ExchTable();
			foreach (string column in columns.Split(',')) {
				string[] parts = column.Trim().Split(' ');
				table.Columns.Add(parts[0], parts[1] == "char" ? typeof(string) : typeof(object));
			}
			ExchTable = table;
		}

		/// <summary>
		/// 新增一笔并设为当前资料
		/// </summary>
		public void PreInsert() {
			DataRow row = exchTable.NewRow();
			if (exchTable.Columns.Contains("guid")) {
				row["guid"] = Guid.NewGuid().ToString();
			}
			exchTable.Rows.Add(row);
			source.Position = source.Count - 1;
			ShowFields();
			SetMode(Obdalin.Framework.TagEditMode.tagInsert);
		}

		/// <summary>
		/// 修改当前资料
		/// </summary>
		public void PreUpdate() {
			if (CurrentRow != null) {
				SetMode(Obdalin.Framework.TagEditMode.tagModify);
			}
		}

		/// <summary>
		/// 保存：检查栏位后交给 BeforeAction 与 SaveRow 处理
		/// </summary>
		public void Save() {
			if (DataEditMode == Obdalin.Framework.TagEditMode.tagBrowse) {
				return;
			}
			Grid?.EndEdit();
			source.EndEdit();
			if (SaveChkOut && !Fields.OrderBy(field => field.TabIndex).All(field => field.RaiseCheckOut())) {
				return;
			}
			foreach (InputTextBox field in Fields) {
				CurrentRow[field.DataColumnName] = field.DataText;
			}
			BeforeAction?.Invoke(this, new BeforeActionEventArgs());
			SaveRow?.Invoke(this, new SaveRowEventArgs());
		}

		/// <summary>
		/// 接受当前资料的变更，回到浏览
		/// </summary>
		public void DataSave() {
			CurrentRow?.AcceptChanges();
			SetMode(Obdalin.Framework.TagEditMode.tagBrowse);
		}

		/// <summary>
		/// 打包当前资料（含 RowState）送往服务器
		/// </summary>
		public Obdalin.Framework.ExchTable PackRow() {
			Obdalin.Framework.ExchTable table = (Obdalin.Framework.ExchTable)exchTable.Clone();
			table.ImportRow(CurrentRow);
			return table;
		}

		/// <summary>
		/// 删除当前资料，BeforeDataDelete 可取消
		/// </summary>
		public void Delete() {
			if (CurrentRow == null) {
				return;
			}
			BeforeDataDeleteEventArgs e = new BeforeDataDeleteEventArgs();
			BeforeDataDelete?.Invoke(this, e);
			if (!e.CalcelDelete) {
				exchTable.Rows.Remove(CurrentRow);
			}
		}

		/// <summary>
		/// 取消编辑，放弃未保存的变更
		/// </summary>
		public void Cancel() {
			CancelEdit?.Invoke(this, new CancelEditEventArgs());
			Grid?.CancelEdit();
			source.CancelEdit();
			exchTable?.RejectChanges();
			ShowFields();
			SetMode(Obdalin.Framework.TagEditMode.tagBrowse);
		}

		/// <summary>
		/// 重新载入（LoadBlock）
		/// </summary>
		public void ReLoad() {
			LoadBlock?.Invoke(this, new LoadBlockEventArgs());
		}

		private void SetMode(Obdalin.Framework.TagEditMode mode) {
			DataEditMode = mode;
			if (Grid != null) {
				Grid.ReadOnly = mode == Obdalin.Framework.TagEditMode.tagBrowse;
			}
		}

		private void ShowFields() {
			foreach (InputTextBox field in Fields) {
				field.DataText = CurrentRow == null ? "" : CurrentRow[field.DataColumnName].ToString();
			}
		}
	}

	/// <summary>
	/// 输入栏位：标题与文字框，离开时以 CheckOut 检查
	/// </summary>
	public class InputTextBox : UserControl {
		private readonly Label caption = new Label();
		private readonly TextBox textBox = new TextBox();
		public string DataColumnName { get; set; }
		public bool DataAllowBlank { get; set; }
		public string Expression { get; set; }
		public System.Globalization.NumberFormatInfo FormatInt { get; set; }
		public System.Globalization.NumberFormatInfo FormatNumber { get; set; }
		public string FormatValue { get; set; }
		public event CheckOutEventHandler CheckOut;

		public InputTextBox() {
			caption.Dock = DockStyle.Left;
			caption.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			textBox.Dock = DockStyle.Fill;
			textBox.Leave += (sender, e) => {
				if (!RaiseCheckOut()) {
					BeginInvoke(new Action(() => textBox.Focus()));
				}
			};
			Controls.Add(textBox);
			Controls.Add(caption);
		}

		public string DataCaption {
			get { return caption.Text; }
			set { caption.Text = value; }
		}

		public string DataText {
			get { return textBox.Text; }
			set { textBox.Text = value; }
		}

		public char PasswordChar {
			get { return textBox.PasswordChar; }
			set { textBox.PasswordChar = value; }
		}

		/// <summary>
		/// 以当前文字触发 CheckOut，传回是否通过
		/// </summary>
		public bool RaiseCheckOut() {
			CheckOutEventArgs e = new CheckOutEventArgs(textBox.Text);
			CheckOut?.Invoke(this, e);
			return e.VailDataOK;
		}
	}
}
