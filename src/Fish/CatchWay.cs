/*
 * Names the catch way passed in catch_success events; fire reuses the numeric value of
 * DieReason.CATCH.
 */
namespace Fish
{
    // 捕获方式（catch_success 事件的第一个参数）
    public class CatchWay
    {
        public const int fire = DieReason.CATCH;
    }
}
