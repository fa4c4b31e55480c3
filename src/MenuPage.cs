// The pages of the menu book.
public enum MenuPage
{
    Lobby,
    Stage,
    Game,
}
