/// <summary>
/// Reports whether a game mode can be played: only Skirmish returns true, while every other
/// GameMode value, and any value outside the enum, falls through to false.
/// </summary>
public static class GameSetup
{
    public static bool IsGameModeValid (GameData.GameMode mode)
    {
        switch (mode)
        {
            case GameData.GameMode.Skirmish:
                return true;
            case GameData.GameMode.CatchFlag:
                return false;
            case GameData.GameMode.KingHill:
                return false;
            case GameData.GameMode.Chase:
                return false;
            case GameData.GameMode.Traitor:
                return false;
            case GameData.GameMode.Hunter:
                return false;
            default:
                return false;
        }
    }



}
