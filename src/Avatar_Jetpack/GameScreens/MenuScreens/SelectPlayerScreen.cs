// PLACEHOLDER: to be written (issue 6)
namespace Avatar_Jetpack.GameScreens.MenuScreens
{
    public class SelectPlayerScreen : GameScreen
    {
        public bool FirstRun;
    }
}
