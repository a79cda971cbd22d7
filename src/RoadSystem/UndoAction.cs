/*
 * Declares UndoAction, a void delegate type taking one Block.
 */
namespace RoadSystem
{
    public delegate void UndoAction(Block b);
}
