// Facing of a unit on the board. The order matters: the next value is a left turn.
public enum Dir
{
    top,
    left,
    bottom,
    right,
}
