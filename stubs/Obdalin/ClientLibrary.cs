// 代用件：代替厂商客户端框架 Obdalin.ClientLibrary（原件无法取得）。
using System.Windows.Forms;

namespace Obdalin.ClientLibrary {
	/// <summary>
	/// 当前一次服务器调用的参数与回应
	/// </summary>
	public static class ClientParam {
		public static Obdalin.Framework.ExchParam SendParam;
		public static Obdalin.Framework.ExchParam GetParam;

		/// <summary>
		/// 开始新的参数表
		/// </summary>
		public static void InitilizeParam() {
			SendParam = new Obdalin.Framework.ExchParam();
			GetParam = null;
		}

		public static bool IsSuccess {
			get { return GetParam != null && GetParam.IsSuccess; }
		}
	}

	/// <summary>
	/// 客户端公用方法
	/// </summary>
	public static class Clientlib {
		/// <summary>
		/// 显示服务器回应的错误信息
		/// </summary>
		public static void ErrorShow(Obdalin.Framework.ExchParam param) {
			MessageBox.Show(param.ErrorMessage);
		}
	}
}
