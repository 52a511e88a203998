/*
 * Routes pointer events that Unity's event system raises on this object to a shared static list of
 * listeners, newest first. A listener's begin callback returns whether it takes the touch; that
 * result is kept in its pass flag and decides whether it later gets move and end. A listener with
 * swallow set stops begin, drag and the fallback end from reaching listeners after it, while
 * release and click reach every enabled listener. Removals are queued and only applied in Update.
 * Update also ends touches itself when isDown is still set and no touches remain.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;

namespace Fish
{
    public class TouchListener
    {
        public delegate bool Callback1(Vector2 pt);
        public delegate void Callback2(Vector2 pt);

        /// <summary>
        /// Set from onTouchBegin's return value and cleared in OnTouchEnd; it decides whether move
        /// and end callbacks run.
        /// </summary>
        public bool pass;
        /// <summary>
        /// When set on an enabled listener, the loops that honour it stop at this listener even if
        /// it did not take the touch.
        /// </summary>
        public bool swallow;
        public bool enable = true;

        public Callback1 onTouchBegin;
        public Callback2 onTouchMove;
        public Callback2 onTouchEnd;
        public Callback2 onClick;

        public void OnTouchBegin(Vector2 pt)
        {
            if (onTouchBegin != null)
            {
                // If onTouchBegin is null, pass keeps whatever value it already had.
                pass = onTouchBegin(pt);
            }
        }

        public void OnTouchMove(Vector2 pt)
        {
            if (pass)
            {
                if (onTouchMove != null)
                    onTouchMove(pt);
            }
        }

        public void OnTouchEnd(Vector2 pt)
        {
            if (pass)
            {
                // Cleared before the callback runs, so a second end for the same touch does
                // nothing.
                pass = false;
                if (onTouchEnd != null)
                    onTouchEnd(pt);
            }
        }

        public void OnClick(Vector2 pt)
        {
            if (onClick != null)
            {
                onClick(pt);
            }
        }
    }

    public class TouchEngine : EventTrigger
    {
        static List<TouchListener> listeners = new List<TouchListener>();
        static List<TouchListener> toRemove = new List<TouchListener>();

        bool isDown = false;

        public static void Add(TouchListener listener)
        {
            // Inserting at the front gives the newest listener the first chance to take and
            // swallow a touch.
            listeners.Insert(0, listener);
        }

        public static void Remove(TouchListener listener)
        {
            // Only queued here; Update removes it from listeners.
            toRemove.Add(listener);
        }

        public override void OnPointerDown(PointerEventData data)
        {
            // Set before the multi-touch check, so Update can still end the touch once all fingers
            // lift.
            isDown = true;
            if (Input.touchCount > 1)
            {
                return;
            }
            Vector2 pt = Position.Screen2UI(data.position);
            for (int i = 0, cnt = listeners.Count; i < cnt; i++)
            {
                TouchListener listener = listeners[i];
                if (listener.enable)
                {
                    listener.OnTouchBegin(pt);
                    if (listener.swallow)
                    {
                        break;
                    }
                }
            }
            UITouchEffect.colliderTouched = true;
        }

        public override void OnDrag(PointerEventData data)
        {
            Vector2 pt = Position.Screen2UI(data.position);
            for (int i = 0, cnt = listeners.Count; i < cnt; i++)
            {
                TouchListener listener = listeners[i];
                if (listener.enable)
                {
                    if (listener.pass)
                    {
                        listener.OnTouchMove(pt);
                    }
                    if (listener.swallow)
                    {
                        break;
                    }
                }
            }
        }

        public override void OnPointerUp(PointerEventData data)
        {
            if (Input.touchCount > 1)
            {
                return;
            }
            isDown = false;
            Vector2 pt = Position.Screen2UI(data.position);
            // Walks from the oldest listener back to the newest and ignores swallow, so every
            // enabled listener that took the touch gets its end.
            for (int i = listeners.Count - 1; i >= 0; --i)
            {
                TouchListener listener = listeners[i];
                if (listener.enable && listener.pass)
                {
                    listener.OnTouchEnd(pt);
                }
            }
        }

        public override void OnPointerClick(PointerEventData data)
        {
            Vector2 pt = Position.Screen2UI(data.position);
            // Click ignores both pass and swallow: each enabled listener with an onClick gets it.
            for (int i = 0, cnt = listeners.Count; i < cnt; i++)
            {
                TouchListener listener = listeners[i];
                if (listener.enable)
                {
                    listener.OnClick(pt);
                }
            }
        }

        void Update()
        {
            if (isDown && Input.touchCount == 0)
            {
                //非UPEvent触发置为UP
                isDown = false;
                for (int i = 0, cnt = listeners.Count; i < cnt; i++)
                {
                    TouchListener listener = listeners[i];
                    if (listener.enable)
                    {
                        if (listener.pass)
                        {
                            // No pointer data exists on this path, so the end point is passed as
                            // zero.
                            listener.OnTouchEnd(Vector2.zero);
                        }
                        if (listener.swallow)
                        {
                            break;
                        }
                    }
                }
            }
            if (toRemove.Count > 0)
            {
                for (int i = 0, cnt = toRemove.Count; i < cnt; i++)
                {
                    // List.Remove deletes only the first match; a listener that was never added is
                    // skipped without error.
                    listeners.Remove(toRemove[i]);
                }
                toRemove.Clear();
            }
        }
    }
}
