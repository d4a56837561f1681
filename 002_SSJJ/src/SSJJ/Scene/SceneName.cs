/*
 * Gathers scene names as string constants. NewBieGuide and NewBieGuideTest have values that differ
 * from their identifiers, so search by value when matching scene names.
 */
namespace SSJJ.Scene {
	public class SceneName {
		public const string Loader				= "Loader";
		public const string Start				= "Start";
		public const string Map					= "Map";
		public const string Login				= "Login";
		public const string Lobby				= "Lobby";
		public const string Battle				= "Battle";
		public const string World				= "World";
		public const string NewBieGuide			= "NewBieScen2";
		public const string NewBieGuideTest		= "NewBieScen_Test";
	}
}
