// 代用件：代替厂商客户端框架 Obdalin.Framework（原件无法取得）。
using System.Collections.Generic;
using System.Data;

namespace Obdalin.Framework {
	/// <summary>
	/// 客户端与服务器之间交换的资料表
	/// </summary>
	public class ExchTable : DataTable {
	}

	/// <summary>
	/// 数据容器的编辑状态
	/// </summary>
	public enum TagEditMode {
		tagBrowse,
		tagInsert,
		tagModify
	}

	/// <summary>
	/// 数据容器的版面：单笔栏位或表格
	/// </summary>
	public enum TagContainerType {
		Field,
		DataGrid
	}

	/// <summary>
	/// 参数表：送往服务器的参数与服务器的回应
	/// </summary>
	public class ExchParam : Dictionary<string, object> {
		/// <summary>
		/// 查询条件
		/// </summary>
		public string SqlWhere = "";
		public bool IsSuccess;
		public string ErrorMessage = "";

		/// <summary>
		/// 加入查询条件（以 and 连接）
		/// </summary>
		public void AddSqlWhere(string where) {
			SqlWhere = SqlWhere == "" ? where : SqlWhere + " and " + where;
		}
	}

	/// <summary>
	/// 主程序按窗体编号开启模块窗体
	/// </summary>
	public abstract class CallForm {
		public abstract void InstanceForm(System.Windows.Forms.Form mainForm, string formNo);
		public abstract void InstanceForm(System.Windows.Forms.Panel mainForm, string formNo);
	}
}
