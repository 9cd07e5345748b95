public enum GameStatus
{
    Pause,
}
