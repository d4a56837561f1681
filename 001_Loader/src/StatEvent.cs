/*
 * Numeric ids passed to AnalyzeManager.SendStatEvent. Id 0 bypasses the queue and uses the device
 * URL, and every id here is below 100, so all fall under the "main" stat switch.
 */
namespace Loader {
	public class StatEvent {
		public static int OpenApp = 0;
		public static int EnterLoader = 1;
		public static int EnterStartScene = 2;
		public static int EnterLoginScene = 3;
		public static int ClickLogin = 4;
		public static int LoginSuccess = 5;
		public static int CreateCharacter = 6;
		public static int EnterNewBie = 7;
		public static int EnterLobby = 8;
		//start game
		public static int LoadingPVP = 9;
		public static int LoadingPVE = 10;
		public static int EnterPVP = 11;
		public static int FinishPVP = 12;
		public static int EnterPVE = 13;
		public static int FinishPVE = 14;
	}
}
