/*
 * Loads movement paths from the path config and turns each one into sampled points with arrival
 * times, facing angles and timed actions. Init parses each line, converting design coordinates to
 * view space, and Calc samples a cubic Bezier for each pair of points, builds up travel time from
 * design-space distance over the segment's speed, and then shifts the points so the view centre is
 * the origin. Loaded paths live in a static table keyed by id, which Get and CheckTime read. Init
 * must run before either of them, and Reload simply reruns it.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Globalization;

namespace Fish
{
    public class Path
    {
        /// <summary>
        /// Base step for a path event; time holds the total travel time at the start of the segment
        /// the action was written on, and the base DoAction does nothing.
        /// </summary>
        public class Action
        {
            public float time; // 秒

            public virtual void DoAction(Transform trans)
            {

            }
        }

        public class ActionRotate : Action
        {
            public float angle; // 度

            public override void DoAction(Transform trans)
            {
                // Sets an absolute Z rotation, replacing the current angle instead of adding to
                // it.
                trans.localEulerAngles = new Vector3(0, 0, angle);
            }
        }

        //强制转换成特定动画
        public class ActionSpecialAni : Action
        {
            public int AniNum;

            public override void DoAction(Transform trans)
            {
                // Drives the Animator found on the object or its children through its "state"
                // integer parameter.
                trans.GetComponentInChildren<Animator>().SetInteger("state",AniNum);
            }
        }

        public int  pathId;

        /// <summary>
        /// After Calc, path, times and angles each have one entry per sampled point: the start
        /// point plus every Bezier sample after the first of each segment.
        /// </summary>
        public List<Vector3> path            = new List<Vector3>();
        public List<float>   times           = new List<float>();
        public List<float>   angles          = new List<float>();
        public List<Action>  actions         = new List<Action>();

        /// <summary>
        /// Init clears this table; a later line with an id already seen replaces the earlier path.
        /// </summary>
        private static Dictionary<int, Path> paths                      = new Dictionary<int, Path>();

        public static void Init()
        {
            paths.Clear();
            string[] strArray = Asset.LoadText("path", "config").Replace("\r", "").Split('\n');
            foreach (string lineStr in strArray)
            {
                if (string.IsNullOrWhiteSpace(lineStr))
                    continue;
                // Field 0 is the id, 2 the points, 3 the control pairs and 4 the per-segment
                // speeds with optional actions; a line with fewer than five fields throws.
                string[] items     = lineStr.Split('|');
                List<Vector3> points    = Str2Vec3Array(items[2]);
                List<Vector4> ctrls     = Str2Vec4Array(items[3]);
                List<float>   speeds    = new List<float>();
                List<string>  actions   = new List<string>();
                SpeedAndAction(items[4], speeds, actions);

                Path path     = new Path();
                path.pathId   = int.Parse(items[0]);
                path.Calc(points, ctrls, speeds, actions);
                paths[path.pathId]        = path;
            }
        }

        public static void Reload()
        {
            Init();
        }

        public static bool CheckTime(int pathId, double enterTime, double frozenTime)
        {
            Path ppath = Path.Get(pathId);
            if (ppath == null)
            {
                return false;
            }
            float elapseTime = (float)Utils.GetServerTimeElapse(frozenTime);
            float curTime = (float)(enterTime - elapseTime);

            Path path = ppath;
            //遍历所有时间，找出第一个时间所处的区间
            int timeIndex = 1;
            while(timeIndex < path.times.Count)
            {
                if (path.times[timeIndex] > curTime)
                {
                    break;
                }
                timeIndex++;
            }
            if (timeIndex >= path.times.Count)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns null for an id that was not loaded, including before Init.
        /// </summary>
        public static Path Get(int pathId)
        {
            if (paths.ContainsKey(pathId))
            {
                return paths[pathId];
            }
            return null;
        }

        private void Calc(List<Vector3> points, List<Vector4> ctrls, List<float> speeds, List<string> actionStrings)
        {
            List<Vector3>   path_view   = new List<Vector3>();
            times.Clear();
            path_view.Add(points[0]);
            times.Add(0);
            float    totalTime   = 0;
            List<Vector3> pts       = new List<Vector3>();
            for (int i = 0; i < points.Count - 1; ++i)
            {
                // Segment i uses the outgoing control of point i, stored in zw, and the incoming
                // control of point i+1, stored in xy; so ctrls needs at least one entry per point,
                // and speeds and actions need one per segment.
                Vector2 ctrl1   = new Vector2(ctrls[i].z, ctrls[i].w);
                Vector2 ctrl2   = new Vector2(ctrls[i + 1].x, ctrls[i + 1].y);
                pts.Clear();
                Utils.GetCubicBezierVertices(points[i], ctrl1, ctrl2, points[i + 1], 10, pts);                
                // Adding every sample except the first keeps path_view in step with times, which
                // gains one entry per sub-segment below.
                path_view.AddRange(pts.GetRange(1, pts.Count - 1));

                // Actions are stamped before this segment's time is added, so they carry the time
                // at which the segment begins.
                ParseActions(actionStrings[i], totalTime);    

                float speed = speeds[i];
                for (int j = 0; j < pts.Count - 1; ++j)
                {
                    // Distance is measured in design space, so the config speed is in design units
                    // per second; 100 units at speed 50 adds 0.5 s.
                    Vector2 p0  = Position.View2Design(pts[j]);
                    Vector2 p1  = Position.View2Design(pts[j + 1]);
                    float   distance   = Vector2.Distance(p0, p1);
                    float   time       = distance / speed;
                    totalTime += time;
                    times.Add(totalTime);
                    // Negating SignedAngle(dir, left) gives the counter-clockwise angle from left
                    // to dir: moving left yields 0 and moving straight down yields 90.
                    float   angle  = Vector2.SignedAngle(p1 - p0, Vector2.left);
                    this.angles.Add(-angle);
                }
            }
            // Repeats the last heading for the end point so angles matches times and path in
            // length; a path with fewer than two points has no angles and throws here.
            angles.Add(angles[angles.Count - 1]);

            for (int i = 0, cnt = path_view.Count; i < cnt; ++i)
            {
                Vector3 point   = path_view[i];
                // Moves from view coordinates to coordinates centred on the view, keeping z.
                float   x       = point.x - Position.halfViewWidth;
                float   y       = point.y - Position.halfViewHeight;
                path.Add(new Vector3(x, y, point.z));
            }
        }

        private void ParseActions(string actionString, float totalTime)
        {
            // An empty string means the segment had no action; unknown keywords are ignored, and a
            // known keyword with nothing after '_' throws.
            if (actionString.Length == 0)
            {
                return;
            }
            string[] items     = actionString.Split('_');
            switch (items[0])
            {
            case "rotate":
                {
                    ActionRotate    action  = new ActionRotate();
                    action.time     = totalTime;
                    action.angle    = float.Parse(items[1], CultureInfo.InvariantCulture);
                    actions.Add(action);
                }
                break;
            case "Animation":
                {
                    ActionSpecialAni action = new ActionSpecialAni();
                    action.time = totalTime;
                    action.AniNum = int.Parse(items[1]);
                    actions.Add(action);
                }
                break;
            }
        }

        private static void SpeedAndAction(string str, List<float> speeds, List<string> actions)
        {
            // Entries are "speed" or "speed,action" separated by ';'; empty entries, such as one
            // after a trailing ';', are skipped and add nothing to either list.
            string[] strs      = str.Split(';');
            foreach (string item in strs)
            {
                if (item.Length > 0)
                {
                    string[] strs1     = item.Split(',');
                    if (strs1.Length > 1)
                    {
                        speeds.Add(float.Parse(strs1[0], CultureInfo.InvariantCulture));
                        actions.Add(strs1[1]);
                    }
                    else
                    {
                        speeds.Add(float.Parse(item, CultureInfo.InvariantCulture));
                        actions.Add("");
                    }
                }
            }
        }

        private static List<Vector3>    Str2Vec3Array(string str)
        {
            List<Vector3>   list    = new List<Vector3>();
            string[] strs      = str.Split(';');
            foreach (string item in strs)
            {
                if (item.Length > 0)
                {
                    list.Add(Str2Vec3(item));
                }
            }
            return list;
        }

        private static List<Vector4>    Str2Vec4Array(string str)
        {
            List<Vector4>   list    = new List<Vector4>();
            string[] strs      = str.Split(';');
            foreach (string item in strs)
            {
                if (item.Length > 0)
                {
                    list.Add(Str2Vec4(item));
                }
            }
            return list;
        }

        private static Vector3  Str2Vec3(string str)
        {
            string[] strs     = str.Split(',');
            float    x        = float.Parse(strs[0], CultureInfo.InvariantCulture);
            float    y        = float.Parse(strs[1], CultureInfo.InvariantCulture);
            float    z        = float.Parse(strs[2], CultureInfo.InvariantCulture);
            Vector2  v2       = Position.Design2View(new Vector2(x, y));
            return new Vector3(v2.x, v2.y, z);
        }

        private static Vector4 Str2Vec4(string str)
        {
            string[] strs     = str.Split(',');
            // p1, c2, p2, R
            float p1_x = float.Parse(strs[0], CultureInfo.InvariantCulture);
            float p1_y = float.Parse(strs[1], CultureInfo.InvariantCulture);

            float c2_x;
            float c2_y;

            // With exactly four fields the second pair comes from fields 2 and 3; with any other
            // count field 2 is passed over and fields 3 and 4 are read, so fewer than five fields
            // then throws.
            if (strs.Length == 4)
            {
                c2_x = float.Parse(strs[2], CultureInfo.InvariantCulture);
                c2_y = float.Parse(strs[3], CultureInfo.InvariantCulture);
            }
            else
            {
                c2_x = float.Parse(strs[3], CultureInfo.InvariantCulture);
                c2_y = float.Parse(strs[4], CultureInfo.InvariantCulture);
            }

            Vector2 v0       = Position.Design2View(new Vector2(p1_x, p1_y));
            Vector2 v1       = Position.Design2View(new Vector2(c2_x, c2_y));

            return new Vector4(v0.x, v0.y, v1.x, v1.y);
        }
    }
}
