/*
 * Converts between coordinate spaces and places seats on screen. Static sizes computed by Init
 * feed every conversion; the static constructor runs Init once, and it runs again on resize. Seat
 * helpers build on GetSeatPositionUI through SeatOffset, and the View variants come through
 * UI2View. Whether the local player sits on the upper side is read from Game.seatId on each call,
 * so seat and point flips follow the current seat without reinitialising.
 */
using UnityEngine;

namespace Fish
{
    // 坐标换算。UI：以屏幕中心为原点的画布像素（高 640 或宽 1136 适配）；View：以屏幕中心为原点的世界坐标（100 像素 = 1）；
    // Design：1136x640 的设计坐标（鱼线配置用）。四个座位：相对座位 1、2 在下方，3、4 在上方（3 与 1 关于中心对称），
    // 自己总在下方：自己坐 3、4 号时画面旋转 180 度。
    public class Position
    {
        public static float uiWidth, uiHeight, halfUIWidth, halfUIHeight;
        public static float halfViewWidth, halfViewHeight;

        const float PIXELS_PER_UNIT = 100f;
        const int SEATS = 4;

        static Position()
        {
            Init();
        }

        // 按屏幕尺寸计算 UI 与 View 的大小（屏幕尺寸变化时重新调用）
        public static void Init()
        {
            // When the screen is relatively wider than the design, height is pinned to
            // DESIGN_HEIGHT and width grows; otherwise width is pinned and height grows. For
            // example, a screen with height/width 0.45, below the design ratio, gets uiWidth =
            // DESIGN_HEIGHT / 0.45.
            float screenRatio = (float)Screen.height / Screen.width;
            float designRatio = (float)Const.DESIGN_HEIGHT / Const.DESIGN_WIDTH;
            if (designRatio > screenRatio)
            {
                uiHeight = Const.DESIGN_HEIGHT;
                uiWidth = uiHeight / screenRatio;
            }
            else
            {
                uiWidth = Const.DESIGN_WIDTH;
                uiHeight = uiWidth * screenRatio;
            }
            halfUIWidth = uiWidth / 2;
            halfUIHeight = uiHeight / 2;
            // View half sizes are the UI halves divided by 100; for example, 320 UI units become
            // 3.2.
            halfViewWidth = halfUIWidth / PIXELS_PER_UNIT;
            halfViewHeight = halfUIHeight / PIXELS_PER_UNIT;
        }

        // 自己坐在上方时画面翻转
        static bool Flipped
        {
            // Seats 3 and 4 count as flipped; seat 0 or below does not.
            get { return Game.seatId > SEATS / 2; }
        }

        public static int GetRelativeSeat(int seatId)
        {
            if (!Flipped || seatId <= 0)
                return seatId;
            // Rotates by two seats modulo four. When flipped, 1 maps to 3, 2 to 4, 3 to 1 and 4 to
            // 2; for example, (4-1+2)%4+1 = 2. Nonpositive ids pass through unchanged.
            return (seatId - 1 + SEATS / 2) % SEATS + 1;
        }

        public static int GetSeatIdByRelativeSeat(int relativeSeat)
        {
            // 旋转半圈，正反换算相同
            return GetRelativeSeat(relativeSeat);
        }

        // 逻辑坐标与显示坐标互换（翻转时关于中心对称）
        public static Vector2 ConvertPtView(Vector3 pt)
        {
            // Negating both axes is the 180-degree turn about the centre; z is dropped.
            return Flipped ? -(Vector2)pt : (Vector2)pt;
        }

        public static Vector2 ConvertPtUI(Vector2 pt)
        {
            return Flipped ? -pt : pt;
        }

        #region 座位相关位置（参数为相对座位）
        // 座位在屏幕边上的点
        public static Vector2 GetSeatPositionUI(int relativeSeat)
        {
            // Relative seats 1 and 4 sit a quarter width left of centre and 2 and 3 a quarter
            // right. Seats 1 and 2 are on the bottom edge, so 3 is diagonally across from 1.
            float x = relativeSeat == 1 || relativeSeat == 4 ? -uiWidth / 4 : uiWidth / 4;
            float y = relativeSeat <= 2 ? -halfUIHeight : halfUIHeight;
            return new Vector2(x, y);
        }

        // 从座位指向屏幕内
        static Vector2 Inward(int relativeSeat)
        {
            // Any relative seat above 2 points down; all others point up.
            return new Vector2(0, relativeSeat <= 2 ? 1 : -1);
        }

        static Vector2 SeatOffset(int relativeSeat, float inward)
        {
            return GetSeatPositionUI(relativeSeat) + Inward(relativeSeat) * inward;
        }

        public static Vector2 GetBatteryPositionUI(int relativeSeat)
        {
            // Offsets are UI pixels measured inward from the edge point; for example, the battery
            // for seat 1 has y = -halfUIHeight + 40.
            return SeatOffset(relativeSeat, 40);
        }

        public static Vector2 GetCannonPositionUI(int relativeSeat)
        {
            return SeatOffset(relativeSeat, 50);
        }

        // 子弹出膛点
        public static Vector2 GetFirePositionUI(int relativeSeat)
        {
            return SeatOffset(relativeSeat, 110);
        }

        public static Vector2 GetWaittiongPanelPositionUI(int relativeSeat)
        {
            return SeatOffset(relativeSeat, 60);
        }

        public static Vector2 GetSwingPositionUI(int relativeSeat)
        {
            return SeatOffset(relativeSeat, 220);
        }

        // 金币面板在炮台旁（下方座位在右侧，上方座位在左侧）
        public static Vector2 GetPropertyPositionUI(int relativeSeat)
        {
            // Bottom seats shift 170 to the right of the battery point; top seats shift 170 to the
            // left.
            return GetBatteryPositionUI(relativeSeat) + new Vector2(relativeSeat <= 2 ? 170 : -170, 0);
        }

        public static Vector2 GetBossScorePanelPositionUI()
        {
            return new Vector2(0, halfUIHeight - 100);
        }

        public static Vector2 GetSeatPositionView(int relativeSeat)
        {
            return UI2View(GetSeatPositionUI(relativeSeat));
        }

        public static Vector2 GetFirePositionView(int relativeSeat)
        {
            return UI2View(GetFirePositionUI(relativeSeat));
        }
        #endregion

        #region 坐标换算
        public static Vector2 UI2View(Vector2 pt)
        {
            // Multiplying by 1/100 here and by 100 in View2UI makes the two functions inverses.
            return pt * (1 / PIXELS_PER_UNIT);
        }

        public static Vector2 View2UI(Vector2 pt)
        {
            return pt * PIXELS_PER_UNIT;
        }

        // 设计坐标铺满屏幕：按 x、y 分别缩放
        public static Vector2 Design2View(Vector2 pt)
        {
            // Each axis scales on its own, so shapes stretch when screen and design ratios differ.
            // A design x of DESIGN_WIDTH/2 maps to halfViewWidth.
            return new Vector2(pt.x * halfViewWidth * 2 / Const.DESIGN_WIDTH, pt.y * halfViewHeight * 2 / Const.DESIGN_HEIGHT);
        }

        public static Vector2 View2Design(Vector2 pt)
        {
            return new Vector2(pt.x * Const.DESIGN_WIDTH / (halfViewWidth * 2), pt.y * Const.DESIGN_HEIGHT / (halfViewHeight * 2));
        }

        public static Vector2 Screen2UI(Vector2 pt)
        {
            // Screen pixels have their origin at the bottom-left; subtracting 0.5 moves it to the
            // centre, so the middle of the screen maps to (0,0).
            return new Vector2((pt.x / Screen.width - 0.5f) * uiWidth, (pt.y / Screen.height - 0.5f) * uiHeight);
        }

        public static Vector2 UI2Screen(Vector2 pt)
        {
            return new Vector2((pt.x / uiWidth + 0.5f) * Screen.width, (pt.y / uiHeight + 0.5f) * Screen.height);
        }

        // UI 坐标与占屏幕宽高的比例互换（发给服务器的是比例）
        public static Vector2 Value2PercentUI(Vector2 pt)
        {
            // Fractions are of the full width and height, measured from the centre, so the edges
            // are at plus or minus 0.5.
            return new Vector2(pt.x / uiWidth, pt.y / uiHeight);
        }

        public static Vector2 Percent2ValueUI(float px, float py)
        {
            return new Vector2(px * uiWidth, py * uiHeight);
        }

        public static bool CheckInScreenView(Vector3 pt)
        {
            // Points exactly on an edge count as inside.
            return Mathf.Abs(pt.x) <= halfViewWidth && Mathf.Abs(pt.y) <= halfViewHeight;
        }

        // 从 pt 沿 dir 射出，与屏幕边缘的交点
        public static Vector2 GetCollisionEdgePosView(Vector2 pt, Vector2 dir)
        {
            // t becomes the smallest step along dir that reaches an edge. For example, pt (0,0),
            // dir (1,1) and half sizes 5.68 and 3.2 give t = 3.2, hitting (3.2, 3.2) on the top
            // edge.
            float t = float.MaxValue;
            if (dir.x > 0) t = Mathf.Min(t, (halfViewWidth - pt.x) / dir.x);
            if (dir.x < 0) t = Mathf.Min(t, (-halfViewWidth - pt.x) / dir.x);
            if (dir.y > 0) t = Mathf.Min(t, (halfViewHeight - pt.y) / dir.y);
            if (dir.y < 0) t = Mathf.Min(t, (-halfViewHeight - pt.y) / dir.y);
            // A zero dir leaves t at MaxValue and returns pt. Max(0, t) stops a negative t from
            // stepping backwards, which also returns pt.
            if (t == float.MaxValue)
                return pt;
            return pt + dir * Mathf.Max(0, t);
        }
        #endregion
    }
}
