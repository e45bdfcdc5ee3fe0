namespace Valvavan.SnakeGame3d
{
    /// <summary>
    /// A 90 degree turn about the world X, Y or Z axis: p positive, n negative.
    /// </summary>
    public enum RotationDirection
    {
        Rotx90p,
        Roty90p,
        Rotz90p,
        Rotx90n,
        Roty90n,
        Rotz90n
    }
}
