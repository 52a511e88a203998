/*
 * Declares a window that adds no behaviour of its own to WindowBase.
 */
namespace Fish
{
    public class GoldenPigIntro : WindowBase
    {
        
    }
}
