using System;
using System.Collections;



namespace SSJJ.Server
{
    /// <summary>
    /// API call data structure 
    /// </summary>
	[Serializable]
	public class LobbyAPC
	{
        /// <summary>
        /// function name
        /// </summary>
		public string functionName;
        /// <summary>
        /// arguments for Api function call
        /// </summary>
		public ArrayList parameters;
	}
}
