// Stand-in for Unity's UnityEngine.Input: input state that the host sets before a frame. Host setters
// (not Unity's):
//   SetKeyDown(KeyCode)          the key goes down for the next frame (GetKeyDown true), then is cleared
//   SetButtonDown(string)        the button goes down for the next frame (GetButtonDown and GetButton)
//   SetAxis(string, float)       GetAxis / GetAxisRaw return the value until changed (default 0)
//   SetMouse(Vector3, bool)      mousePosition, and whether button 0 is held (GetMouseButton(0)); a press
//                                (not held before) is GetMouseButtonDown(0) for the next frame
//   SetTouches(params Touch[])   touches (touchCount, touches, GetTouch) for the next frame only
//   SetAcceleration(Vector3)     acceleration until changed (default zero)
// One-frame states are cleared at the end of EngineHost.Frame(); EngineHost.Reset clears everything.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        private static readonly HashSet<KeyCode> mKeysDown = new HashSet<KeyCode>();
        private static readonly HashSet<string> mButtonsDown = new HashSet<string>();
        private static readonly Dictionary<string, float> mAxes = new Dictionary<string, float>();
        private static Vector3 mMousePosition;
        private static bool mMouseHeld;
        private static bool mMouseDown;
        private static Touch[] mTouches = new Touch[0];
        private static Vector3 mAcceleration;

        #region Host setters

        public static void SetKeyDown(KeyCode key)
        {
            mKeysDown.Add(key);
        }

        public static void SetButtonDown(string buttonName)
        {
            mButtonsDown.Add(buttonName);
        }

        public static void SetAxis(string axisName, float value)
        {
            mAxes[axisName] = value;
        }

        public static void SetMouse(Vector3 position, bool held)
        {
            mMousePosition = position;
            if (held && !mMouseHeld)
            {
                mMouseDown = true;
            }
            mMouseHeld = held;
        }

        public static void SetTouches(params Touch[] touches)
        {
            mTouches = touches ?? new Touch[0];
        }

        public static void SetAcceleration(Vector3 acceleration)
        {
            mAcceleration = acceleration;
        }

        #endregion

        #region Unity API

        public static bool GetKeyDown(KeyCode key)
        {
            return mKeysDown.Contains(key);
        }

        public static bool GetButtonDown(string buttonName)
        {
            return mButtonsDown.Contains(buttonName);
        }

        public static bool GetButton(string buttonName)
        {
            return mButtonsDown.Contains(buttonName);
        }

        public static float GetAxis(string axisName)
        {
            float value;
            return mAxes.TryGetValue(axisName, out value) ? value : 0f;
        }

        public static float GetAxisRaw(string axisName)
        {
            return GetAxis(axisName);
        }

        public static Vector3 mousePosition
        {
            get { return mMousePosition; }
        }

        public static bool GetMouseButton(int button)
        {
            return button == 0 && (mMouseHeld || mMouseDown);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && mMouseDown;
        }

        public static int touchCount
        {
            get { return mTouches.Length; }
        }

        /// <summary>A copy of this frame's touches.</summary>
        public static Touch[] touches
        {
            get { return (Touch[])mTouches.Clone(); }
        }

        public static Touch GetTouch(int index)
        {
            return mTouches[index];
        }

        public static Vector3 acceleration
        {
            get { return mAcceleration; }
        }

        #endregion

        /// <summary>End of a frame: clears the one-frame states.</summary>
        internal static void EndFrame()
        {
            mKeysDown.Clear();
            mButtonsDown.Clear();
            mMouseDown = false;
            mTouches = new Touch[0];
        }

        internal static void Reset()
        {
            EndFrame();
            mAxes.Clear();
            mMousePosition = Vector3.zero;
            mMouseHeld = false;
            mAcceleration = Vector3.zero;
        }
    }
}
