/*
 * Named animation kinds, each pinned to an explicit integer value.
 */
namespace DrameVik.Behaviors
{
    public enum AnimationType
    {
        Fade = 0,
        FlipHorizontal = 1,
        FlipVertical = 2,
        Rotate = 3,
        Scale = 4,
        Shake = 5,
    }
}
