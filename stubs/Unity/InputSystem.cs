// Stand-in for Unity's Input System, written for this project: actions that hear a control by its
// binding path while enabled.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.InputSystem
{
    public enum InputActionType
    {
        Value, Button
    }

    public class InputAction
    {
        internal static readonly List<InputAction> all = new List<InputAction>();
        readonly string binding;
        bool actuated;

        public InputAction(string name, InputActionType type = InputActionType.Button, string binding = null)
        {
            this.name = name;
            this.binding = binding;
            all.Add(this);
        }

        public string name { get; }
        public bool enabled { get; private set; }
        public event Action<CallbackContext> started, performed, canceled;

        public void Enable() => enabled = true;

        /// <summary>
        /// Disabling an action whose control is actuated cancels it; it is at rest afterwards.
        /// </summary>
        public void Disable()
        {
            if (actuated)
            {
                actuated = false;
                canceled?.Invoke(default);
            }
            enabled = false;
        }

        /// <summary>
        /// A control leaving rest starts its actions; each actuated value performs them; back at
        /// rest they are canceled. A throwing callback is logged.
        /// </summary>
        internal static void Drive(string path, object value, bool actuate)
        {
            foreach (var action in all.Where(a => a.enabled && a.binding == path).ToArray())
            {
                var context = new CallbackContext { value = value };
                bool start = actuate && !action.actuated, stop = !actuate && action.actuated;
                action.actuated = actuate;
                try
                {
                    if (start)
                    {
                        action.started?.Invoke(context);
                    }
                    if (actuate)
                    {
                        action.performed?.Invoke(context);
                    }
                    if (stop)
                    {
                        action.canceled?.Invoke(context);
                    }
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        public struct CallbackContext
        {
            internal object value;

            public T ReadValue<T>() where T : struct => (T)value;
        }
    }

    public class InputActionMap
    {
        readonly List<InputAction> actions = new List<InputAction>();

        public InputActionMap(string name)
        {
            this.name = name;
        }

        public string name { get; }

        public InputAction AddAction(string name, InputActionType type = InputActionType.Button, string binding = null)
        {
            var action = new InputAction(name, type, binding);
            actions.Add(action);
            return action;
        }

        public void Enable() => actions.ForEach(a => a.Enable());
        public void Disable() => actions.ForEach(a => a.Disable());
    }
}
