/*
 * Serializable record of one call: a function name and a parameter list that starts holding 0.
 */
using System.Collections;
using System;

namespace common.net {

	/// <summary>
	///序列化通讯中的单个协议
	/// </summary>
	[Serializable()]
	public class APC {
		public string functionName;
		public ArrayList parameters;

		/// <summary>
		///APC构造器
		/// </summary>
		public APC(){
			parameters = new ArrayList();
            parameters.Add(0);
		}

	}
}
