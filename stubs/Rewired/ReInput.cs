// Stand-in for Rewired's ReInput (Rewired): the input manager. One player (id 0) whose buttons and
// axes come from VirtualInput; joysticks are those added to ReInput.controllers.Joysticks.
using System;
using System.Collections.Generic;

namespace Rewired
{
    public static class ReInput
    {
        public static readonly PlayerHelper players = new PlayerHelper();
        public static readonly ControllerHelper controllers = new ControllerHelper();

        /// <summary>
        /// ReInput is a static class that never invokes these events, so they are never raised
        /// here, while Rewired raises them as controllers connect and disconnect.
        /// </summary>
        public static event Action<ControllerStatusChangedEventArgs> ControllerConnectedEvent;
        public static event Action<ControllerStatusChangedEventArgs> ControllerDisconnectedEvent;
        public static event Action<ControllerStatusChangedEventArgs> ControllerPreDisconnectEvent;

        static ReInput()
        {
            UnityEngine.EngineLoop.OnReset += VirtualInput.Clear;
        }

        public static bool isReady
        {
            // This is always true here, while Rewired reports false until its input manager has
            // initialised.
            get { return true; }
        }

        public class PlayerHelper
        {
            readonly Player player = new Player(0, "Player0");

            public Player GetPlayer(int playerId)
            {
                return playerId == 0 ? player : null;
            }
        }

        public class ControllerHelper
        {
            public readonly List<Joystick> Joysticks = new List<Joystick>();

            public Joystick GetJoystick(int joystickId)
            {
                return Joysticks.Find(x => x.id == joystickId);
            }
        }
    }

    public enum ControllerType
    {
        Joystick
    }

    public class ControllerStatusChangedEventArgs : EventArgs
    {
        public string name;
        public int controllerId;
        public ControllerType controllerType;
    }

    public class Joystick
    {
        public int id;
        public readonly CalibrationMap calibrationMap = new CalibrationMap();
    }

    public class CalibrationMap
    {
        public readonly List<AxisCalibration> axes = new List<AxisCalibration>();

        public int axisCount
        {
            get { return axes.Count; }
        }

        public AxisCalibration GetAxis(int index)
        {
            return axes[index];
        }
    }

    public class AxisCalibration
    {
        public float calibratedMax = 1f;
        public float calibratedMin = -1f;
        public float deadZone;
        public bool applyRangeCalibration;
    }
}
