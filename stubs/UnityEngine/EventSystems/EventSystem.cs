// Stand-in for Unity's EventSystem: no raycasting; the player calls SimulateClick / SimulateDrag on the object it hit,
// and the pointer events go to the first object up the parent chain that handles them, as Unity's bubbling does.
using System;
using System.Linq;

namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get; set; }

        public static void SimulateClick(GameObject go, Vector2 position = default(Vector2))
        {
            var d = new PointerEventData(current) { position = position, pressPosition = position };
            Execute<IPointerDownHandler>(go, h => h.OnPointerDown(d));
            Execute<IPointerUpHandler>(go, h => h.OnPointerUp(d));
            Execute<IPointerClickHandler>(go, h => h.OnPointerClick(d));
        }

        public static void SimulateDrag(GameObject go, Vector2 from, Vector2 to, int steps = 5)
        {
            var d = new PointerEventData(current) { position = from, pressPosition = from };
            Execute<IPointerDownHandler>(go, h => h.OnPointerDown(d));
            Execute<IBeginDragHandler>(go, h => h.OnBeginDrag(d));
            for (int i = 1; i <= steps; i++)
            {
                var p = new Vector2(from.x + (to.x - from.x) * i / steps, from.y + (to.y - from.y) * i / steps);
                d.delta = new Vector2(p.x - d.position.x, p.y - d.position.y);
                d.position = p;
                Execute<IDragHandler>(go, h => h.OnDrag(d));
            }
            // End-drag comes before pointer-up here; Unity's input module sends pointer-up first.
            Execute<IEndDragHandler>(go, h => h.OnEndDrag(d));
            Execute<IPointerUpHandler>(go, h => h.OnPointerUp(d));
        }

        // Calls the handlers of the first active object from go upwards that has an enabled one; returns that object.
        public static GameObject Execute<T>(GameObject go, Action<T> call) where T : class, IEventSystemHandler
        {
            for (var t = go != null ? go.transform : null; t != null; t = t.parent)
            {
                if (!t.gameObject.activeInHierarchy) continue;
                var hs = t.gameObject.GetComponents<Component>().Where(c => !(c is Behaviour b) || b.enabled).OfType<T>().ToList();
                if (hs.Count == 0) continue;
                foreach (var h in hs) call(h);
                return t.gameObject;
            }
            return null;
        }
    }
}
