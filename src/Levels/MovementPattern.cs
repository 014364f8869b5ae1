/*
 * Defines the movement pattern kinds, Line or Boss, as an enum in the Levels namespace.
 */
namespace Levels
{
    
    public enum MovementPattern { Line, Boss }
}
