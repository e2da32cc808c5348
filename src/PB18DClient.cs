/*
 * Client-side wrapper that sends PB18 requests through one AppProxy: fetch rows by key, delete,
 * save, and change a password. Every method follows the same sequence: reset the shared static
 * ClientParam, fill SendParam, pass it to the proxy, store the reply in GetParam, then read
 * IsSuccess. On failure the reply is handed to Clientlib.ErrorShow and the method returns null or
 * false, so callers only need to check the return value.
 */
namespace Obdalin.Forms {
	internal class PB18DClient {
		/// <summary>
		/// Single shared instance, since the constructor is private and no other instance can be
		/// created.
		/// </summary>
		public static readonly PB18DClient Instance = new PB18DClient();

		private Obdalin.Applib.APPB18D.AppProxy pb18Proxy;
		private PB18DClient() {
			pb18Proxy = new Obdalin.Applib.APPB18D.AppProxy();
		}
		public Obdalin.Framework.ExchTable GetBrow(string chKey) {
			Obdalin.ClientLibrary.ClientParam.InitilizeParam();
			// The key is written straight into the filter text, so null becomes an empty string
			// and each single quote is doubled: O'Neil yields ch_key='O''Neil'.
			Obdalin.ClientLibrary.ClientParam.SendParam.AddSqlWhere("ch_key='" + (chKey ?? "").Replace("'", "''") + "'");
			Obdalin.ClientLibrary.ClientParam.GetParam = pb18Proxy.GetBrow(Obdalin.ClientLibrary.ClientParam.SendParam);
			Obdalin.Framework.ExchTable dt = null;
			if(Obdalin.ClientLibrary.ClientParam.IsSuccess) {
				// The rows come back under the DataBrow key of the reply; dt stays null when the
				// call fails.
				dt=(Obdalin.Framework.ExchTable)Obdalin.ClientLibrary.ClientParam.GetParam["DataBrow"];
			}
			else {
				Obdalin.ClientLibrary.Clientlib.ErrorShow(Obdalin.ClientLibrary.ClientParam.GetParam);
			}
			return dt;
		}

		public bool DeleteH(string guid) {
			bool isOk = false;
			Obdalin.ClientLibrary.ClientParam.InitilizeParam();
			Obdalin.ClientLibrary.ClientParam.SendParam["guid"] = guid;
			Obdalin.ClientLibrary.ClientParam.GetParam = pb18Proxy.DeleteH(Obdalin.ClientLibrary.ClientParam.SendParam);
			if(Obdalin.ClientLibrary.ClientParam.IsSuccess) {
				isOk=true;
			}
			else {
				Obdalin.ClientLibrary.Clientlib.ErrorShow(Obdalin.ClientLibrary.ClientParam.GetParam);
			}
			return isOk;
		}
		public bool SaveDataH(Obdalin.Framework.ExchTable dt) {
			bool isOk = false;
			Obdalin.ClientLibrary.ClientParam.InitilizeParam();
			Obdalin.ClientLibrary.ClientParam.SendParam["mespb18h"] = dt;
			Obdalin.ClientLibrary.ClientParam.GetParam = pb18Proxy.SaveDataH(Obdalin.ClientLibrary.ClientParam.SendParam);
			if(Obdalin.ClientLibrary.ClientParam.IsSuccess) {
				isOk=true;
			}
			else {
				Obdalin.ClientLibrary.Clientlib.ErrorShow(Obdalin.ClientLibrary.ClientParam.GetParam);
			}
			return isOk;
		}
		/// <summary>
		/// 修改密码
		/// </summary>
		public bool UpdatePassWord(string guid,string chPwd,string pwdCode) {
			bool isOk = false;
			Obdalin.ClientLibrary.ClientParam.InitilizeParam();
			Obdalin.ClientLibrary.ClientParam.SendParam["guid"] = guid;
			Obdalin.ClientLibrary.ClientParam.SendParam["chPwd"] = chPwd;
			Obdalin.ClientLibrary.ClientParam.SendParam["pwdCode"] = pwdCode;		
			Obdalin.ClientLibrary.ClientParam.GetParam = pb18Proxy.UpdatePassWord(Obdalin.ClientLibrary.ClientParam.SendParam);
			if(Obdalin.ClientLibrary.ClientParam.IsSuccess) {
				isOk=true;
			}
			else {
				Obdalin.ClientLibrary.Clientlib.ErrorShow(Obdalin.ClientLibrary.ClientParam.GetParam);
			}
			return isOk;
		}
	}
}
