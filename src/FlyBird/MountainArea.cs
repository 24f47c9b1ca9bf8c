/*
 * A pair of float bounds, Min and Max, held as a value type.
 */
namespace FlyBird
{
    public struct MountainArea
    {
        public float Min;
        public float Max;
    }
}
