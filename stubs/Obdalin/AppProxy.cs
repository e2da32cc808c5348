// 代用件：代替应用服务器的 PB18D 模块，自行在工作目录的 mespb18h.xml 上完成服务器的工作。
using System;
using System.Data;
using System.IO;
using System.Linq;

namespace Obdalin.Applib.APPB18D {
	/// <summary>
	/// 采购人员资料的服务器代理
	/// </summary>
	public class AppProxy {
		private const string FileName = "mespb18h.xml";

		/// <summary>
		/// 依查询条件取回资料（DataBrow）
		/// </summary>
		public Obdalin.Framework.ExchParam GetBrow(Obdalin.Framework.ExchParam send) {
			Obdalin.Framework.ExchTable table = Load();
			Obdalin.Framework.ExchTable brow = (Obdalin.Framework.ExchTable)table.Clone();
			foreach (DataRow row in table.Select(send.SqlWhere)) {
				brow.ImportRow(row);
			}
			brow.AcceptChanges();
			Obdalin.Framework.ExchParam answer = Answer(null, null);
			answer["DataBrow"] = brow;
			return answer;
		}

		/// <summary>
		/// 新增或修改一笔资料
		/// </summary>
		public Obdalin.Framework.ExchParam SaveDataH(Obdalin.Framework.ExchParam send) {
			Obdalin.Framework.ExchTable table = Load();
			foreach (DataRow row in ((DataTable)send["mespb18h"]).Rows) {
				DataRow target = row.RowState == DataRowState.Added ? table.NewRow() : Find(table, row["guid"].ToString());
				if (target == null) {
					return Answer(null, "找不到资料：" + row["guid"]);
				}
				foreach (DataColumn column in table.Columns) {
					target[column] = row[column.ColumnName];
				}
				if (target.RowState == DataRowState.Detached) {
					table.Rows.Add(target);
				}
			}
			return Answer(table, null);
		}

		/// <summary>
		/// 依 guid 删除资料
		/// </summary>
		public Obdalin.Framework.ExchParam DeleteH(Obdalin.Framework.ExchParam send) {
			return Change(send, row => row.Delete());
		}

		/// <summary>
		/// 依 guid 修改密码：pwdCode 为 1 改 ch_pwd，为 2 改 mes_pwd
		/// </summary>
		public Obdalin.Framework.ExchParam UpdatePassWord(Obdalin.Framework.ExchParam send) {
			return Change(send, row => row[(string)send["pwdCode"] == "1" ? "ch_pwd" : "mes_pwd"] = send["chPwd"]);
		}

		/// <summary>
		/// 找到 guid 的资料，修改后写回
		/// </summary>
		private static Obdalin.Framework.ExchParam Change(Obdalin.Framework.ExchParam send, Action<DataRow> change) {
			Obdalin.Framework.ExchTable table = Load();
			DataRow target = Find(table, (string)send["guid"]);
			if (target == null) {
				return Answer(null, "找不到资料：" + send["guid"]);
			}
			change(target);
			return Answer(table, null);
		}

		private static Obdalin.Framework.ExchTable Load() {
			Obdalin.Framework.ExchTable table = new Obdalin.Framework.ExchTable();
			table.TableName = "mespb18h";
			if (File.Exists(FileName)) {
				table.ReadXml(FileName);
			}
			else {
				foreach (string column in "guid,ch_key,ch_no,ch_name,ch_pwd,mes_pwd".Split(',')) {
					table.Columns.Add(column, typeof(string));
				}
			}
			return table;
		}

		private static DataRow Find(DataTable table, string guid) {
			return table.Rows.Cast<DataRow>().FirstOrDefault(row => row["guid"].ToString() == guid);
		}

		/// <summary>
		/// 成功时写回资料档，失败时带回错误信息
		/// </summary>
		private static Obdalin.Framework.ExchParam Answer(DataTable saved, string error) {
			if (saved != null) {
				saved.WriteXml(FileName, XmlWriteMode.WriteSchema);
			}
			Obdalin.Framework.ExchParam answer = new Obdalin.Framework.ExchParam();
			answer.IsSuccess = error == null;
			answer.ErrorMessage = error;
			return answer;
		}
	}
}
