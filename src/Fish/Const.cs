/*
 * Holds the design resolution, 1136 by 640, as constants.
 */
namespace Fish
{
    public class Const
    {

        public const int DESIGN_WIDTH = 1136;
        public const int DESIGN_HEIGHT = 640;
    }
}
