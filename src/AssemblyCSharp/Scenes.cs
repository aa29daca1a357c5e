/*
 * Scene name strings for the login, menu and gameplay scenes.
 */
namespace AssemblyCSharp
{
	public class Scenes
	{
		public const string LOGIN_SCENE = "login_scene";
		public const string GAME_MENU = "choose_scene";
		public const string TEEN_PATTI_GAME = "TeenPattiGamePlay";
	}
}
