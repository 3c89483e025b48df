/// <summary>
/// Enumerates two scene types, Game and Menu, in that order.
/// </summary>
public enum LoadSceneType {
    Game,
    Menu,
}
