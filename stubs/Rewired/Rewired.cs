// Rewired stand-in: players whose actions are mapped to the engine stand-in's keys, a button action
// to a key and an axis action to a negative and a positive key. The host (example, tests) sets the
// map, as Rewired's input manager data would; the actions are read through the engine's Input.
using System.Collections.Generic;
using UnityEngine;

namespace Rewired
{
    public static class ReInput
    {
        public static readonly PlayerHelper players = new PlayerHelper();
    }

    public class PlayerHelper
    {
        readonly Dictionary<int, Player> byId = new Dictionary<int, Player>();

        public Player GetPlayer(int playerId)
        {
            Player p;
            if (!byId.TryGetValue(playerId, out p)) byId[playerId] = p = new Player();
            return p;
        }

        // Host side: forgets every player and its map.
        public void Clear() { byId.Clear(); }
    }

    // Where an action sits on the keyboard: its key, or its negative and positive keys.
    public class ActionElementMap
    {
        internal string key;
        internal string negativeKey;

        public string elementIdentifierName { get { return key; } }
    }

    public class ControllerMapHelper
    {
        internal readonly Dictionary<string, ActionElementMap> actions = new Dictionary<string, ActionElementMap>();

        public ActionElementMap GetFirstElementMapWithAction(string actionName, bool skipDisabledMaps)
        {
            ActionElementMap map;
            return actions.TryGetValue(actionName, out map) ? map : null;
        }
    }

    public class ControllerHelper
    {
        public readonly ControllerMapHelper maps = new ControllerMapHelper();
    }

    public class Player
    {
        public readonly ControllerHelper controllers = new ControllerHelper();

        // Host side: maps a button action to a key, or an axis action to its negative and positive keys.
        public void MapButton(string actionName, string key)
        {
            controllers.maps.actions[actionName] = new ActionElementMap { key = key };
        }

        public void MapAxis(string actionName, string negativeKey, string positiveKey)
        {
            controllers.maps.actions[actionName] = new ActionElementMap { key = positiveKey, negativeKey = negativeKey };
        }

        ActionElementMap Map(string actionName) { return controllers.maps.GetFirstElementMapWithAction(actionName, true); }

        public float GetAxis(string actionName)
        {
            ActionElementMap m = Map(actionName);
            if (m == null) return 0f;
            float v = Input.GetKey(m.key) ? 1f : 0f;
            if (m.negativeKey != null && Input.GetKey(m.negativeKey)) v -= 1f;
            return v;
        }

        // An axis action counts as pressed while either of its keys is held.
        bool Any(string actionName, System.Func<string, bool> state)
        {
            ActionElementMap m = Map(actionName);
            return m != null && (state(m.key) || m.negativeKey != null && state(m.negativeKey));
        }

        public bool GetButton(string actionName) { return Any(actionName, Input.GetKey); }
        public bool GetButtonDown(string actionName) { return Any(actionName, Input.GetKeyDown); }
        public bool GetButtonUp(string actionName) { return Any(actionName, Input.GetKeyUp); }

        public bool GetAnyButton()
        {
            foreach (string action in controllers.maps.actions.Keys) if (GetButton(action)) return true;
            return false;
        }
    }

    // The controller templates that src/Rewired/IFlightPedalsTemplate.cs extends.
    public interface IControllerTemplate { }

    public interface IControllerTemplateAxis { }
}

namespace Rewired.UI.ControlMapper
{
    // The key-remapping screen: a plain component the game switches on.
    public class ControlMapper : MonoBehaviour { }
}

namespace Rewired.Integration.UnityUI
{
    // The UI input module that reads Rewired: a plain component.
    public class RewiredStandaloneInputModule : UnityEngine.EventSystems.BaseInputModule { }
}
