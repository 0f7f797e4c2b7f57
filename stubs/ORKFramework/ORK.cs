// ORK Framework stand-in: the game's state as ORK keeps it. Game variables are a real typed store;
// battle, control and menu state are flags the host and the battle component set; the save game
// writes the variables to a slot file under Application.persistentDataPath; global event calls
// and input key axes are kept for the host to read.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

namespace ORKFramework
{
    public static class ORK
    {
        public static readonly GameHandler Game = new GameHandler();
        public static readonly BattleSystem Battle = new BattleSystem();
        public static readonly ControlHandler Control = new ControlHandler();
        public static readonly MenuHandler Menu = new MenuHandler();
        public static readonly InputKeysHandler InputKeys = new InputKeysHandler();
        public static readonly SaveGameHandler SaveGame = new SaveGameHandler();
        public static readonly GlobalEventsHandler GlobalEvents = new GlobalEventsHandler();

        // Host side: a new game, as after the title screen.
        public static void NewGame()
        {
            Game.Variables.Clear();
            Game.AutoSaveSlot = 0;
            Game.Player = null;
            Battle.InBattle = Battle.BattleEnd = false;
            Control.Blocked = Control.ChangingScene = false;
            Menu.AnyMenu = false;
            InputKeys.Clear();
            GlobalEvents.calls.Clear();
        }
    }

    // The game's variables by key: bools, floats, strings and Vector3s, each kept under its own type.
    public class VariableHandler
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly Dictionary<string, string> strings = new Dictionary<string, string>();
        readonly Dictionary<string, Vector3> vectors = new Dictionary<string, Vector3>();

        static T Get<T>(Dictionary<string, T> store, string key, T fallback)
        {
            T value;
            return store.TryGetValue(key, out value) ? value : fallback;
        }

        public void Set(string key, bool value) { bools[key] = value; }
        public void Set(string key, float value) { floats[key] = value; }
        public void Set(string key, string value) { strings[key] = value; }
        public void Set(string key, Vector3 value) { vectors[key] = value; }

        public bool GetBool(string key) { return Get(bools, key, false); }
        public float GetFloat(string key) { return Get(floats, key, 0f); }
        public string GetString(string key) { return Get(strings, key, ""); }
        public Vector3 GetVector3(string key) { return Get(vectors, key, Vector3.zero); }

        public bool Check(string key, bool value) { return GetBool(key) == value; }
        public bool Check(string key, string value) { return GetString(key) == value; }

        internal void Clear()
        {
            bools.Clear();
            floats.Clear();
            strings.Clear();
            vectors.Clear();
        }

        // One line a variable: its type, key and value.
        internal IEnumerable<string> Lines()
        {
            foreach (var v in bools) yield return "bool\t" + v.Key + "\t" + v.Value;
            foreach (var v in floats) yield return "float\t" + v.Key + "\t" + Text(v.Value);
            foreach (var v in strings) yield return "string\t" + v.Key + "\t" + v.Value;
            foreach (var v in vectors) yield return "vector3\t" + v.Key + "\t" + Text(v.Value.x) + ";" + Text(v.Value.y) + ";" + Text(v.Value.z);
        }

        static string Text(float f) { return f.ToString("R", CultureInfo.InvariantCulture); }

        internal void Read(string line)
        {
            string[] p = line.Split('\t');
            if (p.Length != 3) return;
            if (p[0] == "bool") bools[p[1]] = bool.Parse(p[2]);
            else if (p[0] == "float") floats[p[1]] = float.Parse(p[2], CultureInfo.InvariantCulture);
            else if (p[0] == "string") strings[p[1]] = p[2];
            else if (p[0] == "vector3")
            {
                float[] c = Array.ConvertAll(p[2].Split(';'), s => float.Parse(s, CultureInfo.InvariantCulture));
                vectors[p[1]] = new Vector3(c[0], c[1], c[2]);
            }
        }
    }

    // A member of the party; the player is the one the host made the player.
    public class Combatant
    {
        public Combatant(GameObject gameObject) { GameObject = gameObject; }
        public GameObject GameObject { get; private set; }
    }

    public class GameHandler
    {
        public readonly VariableHandler Variables = new VariableHandler();
        public int AutoSaveSlot { get; set; }

        // Host side: the player's combatant, as the game's start would make it.
        public Combatant Player { get; set; }

        public Combatant GetPlayer() { return Player; }
    }

    public class BattleSystem
    {
        public bool InBattle { get; set; }
        public bool BattleEnd { get; set; }
    }

    public class ControlHandler
    {
        public bool Blocked { get; set; }
        public bool ChangingScene { get; set; }
    }

    public class MenuHandler
    {
        public bool AnyMenu { get; set; }
    }

    public class InputKey
    {
        public float Axis { get; private set; }
        public void SetAxis(float value) { Axis = value; }
    }

    public class InputKeysHandler
    {
        readonly Dictionary<int, InputKey> keys = new Dictionary<int, InputKey>();

        public InputKey Get(int index)
        {
            InputKey key;
            if (!keys.TryGetValue(index, out key)) keys[index] = key = new InputKey();
            return key;
        }

        internal void Clear() { keys.Clear(); }
    }

    public class SaveGameHandler
    {
        public const int AUTOSAVE_INDEX = -1;

        // What CreateInfos last read: each slot's saved variables.
        public readonly Dictionary<int, VariableHandler> Infos = new Dictionary<int, VariableHandler>();

        public string PathOf(int index)
        {
            return Path.Combine(Application.persistentDataPath, "savegame" + index.ToString(CultureInfo.InvariantCulture) + ".txt");
        }

        // Writes the game variables to the slot's file.
        public void Save(int index)
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(PathOf(index), ORK.Game.Variables.Lines());
        }

        // Reads every slot file back.
        public void CreateInfos()
        {
            Infos.Clear();
            if (!Directory.Exists(Application.persistentDataPath)) return;
            foreach (string file in Directory.GetFiles(Application.persistentDataPath, "savegame*.txt"))
            {
                int index;
                if (!int.TryParse(Path.GetFileNameWithoutExtension(file).Substring(8), NumberStyles.Integer, CultureInfo.InvariantCulture, out index)) continue;
                var variables = new VariableHandler();
                foreach (string line in File.ReadAllLines(file)) variables.Read(line);
                Infos[index] = variables;
            }
        }
    }

    public class GlobalEventsHandler
    {
        // Every call, in order: the event's id and the object that started it.
        public readonly List<KeyValuePair<int, GameObject>> calls = new List<KeyValuePair<int, GameObject>>();

        public void CallGlobalEvent(int id, GameObject startingObject)
        {
            calls.Add(new KeyValuePair<int, GameObject>(id, startingObject));
        }
    }
}

namespace ORKFramework.Behaviours
{
    // An event on a game object; starting it is counted, with the object that started it.
    public class EventInteraction : MonoBehaviour
    {
        public int starts;
        public GameObject startedBy;

        public void StartEvent(GameObject startingObject)
        {
            starts++;
            startedBy = startingObject;
        }
    }

    // An item lying in the scene; collecting it takes it out of the scene.
    public class ItemCollector : MonoBehaviour
    {
        public bool collected;

        public void StartEvent(GameObject startingObject)
        {
            if (collected) return;
            collected = true;
            Destroy(gameObject);
        }
    }

    // An enemy's battle; starting it puts the game in battle.
    public class BattleComponent : MonoBehaviour
    {
        public Combatant startedBy;

        public void StartEvent(Combatant startingCombatant)
        {
            startedBy = startingCombatant;
            ORK.Battle.InBattle = true;
            ORK.Battle.BattleEnd = false;
        }
    }
}

namespace ORKFramework.UI
{
    // The namespace GloveSlapScript imports; the scripts use none of its types.
    public enum HUDDisplayType { None }
}
