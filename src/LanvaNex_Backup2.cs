/*
 * A persistent MonoBehaviour that maps named game buttons to Unity KeyCodes, merges them with an
 * analog stick read from the "JoyAxisX" and "JoyAxisY" axes, and drives ORK input keys and the
 * public axis fields from the result. On the first Update it builds the binding dictionary and
 * either writes the defaults out to ORK game variables or loads saved bindings from them. Later
 * frames poll ORK variables for load, reset and rebind requests, push button states into
 * ORK.InputKeys, and then compute HorizontalAxisInt and VerticalAxisInt. FixedUpdate tunes the
 * deadzone and run threshold per scene and advances per-direction cursor timers, which GetButton
 * checks during battle to slow cursor movement. ORK game variables hold the bindings as KeyCode
 * name strings and are the shared channel with the game's menus.
 */
using Rewired;
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

using ORKFramework;


/// <summary>
///    Default Keys:
///     Up arrow, down arrow, left arrow, right arrow, z, spacebar, c, x, [, ], Enter, Q, Escape
/// </summary>

public class LanvaNex_Backup2 : MonoBehaviour
{
    // Intended to keep the player from accidently moving the selection cursor when just clicking around in a battle.
    private int cursorTimer;

    /// <summary>
    /// Maps button names such as "Up", "Jump" or "Default_Accept" to KeyCodes; it stays null until
    /// the first Update creates it, and dictionaryCreated records that this has happened.
    /// </summary>
    private Dictionary<string, KeyCode> buttonKeys;

    /// <summary>
    /// Keyboard direction from the current bindings, each 1, -1 or 0; when both keys of a pair are
    /// held, Right wins over Left and Up wins over Down.
    /// </summary>
    private int buttonsHorizontalAxisInt;
    private int buttonsVerticalAxisInt;

    /// <summary>
    /// Stick direction after the deadzone, set by ConvertJoystickInput; the sign is the opposite of
    /// the raw axis, so a positive X reading gives -1.
    /// </summary>
    private int joystickHorizontalAxisInt;
    private int joystickVerticalAxisInt;





    /// <summary>
    /// Combined direction for other scripts: the stick value whenever the stick is off-centre on
    /// either axis, otherwise the keyboard value.
    /// </summary>
    public int HorizontalAxisInt;
    public int VerticalAxisInt;





    /// <summary>
    /// Set when the stick passes the run threshold on any axis and held until joystickRunResetTimer
    /// runs out; outside battle GetButton("Run") reports it, and the ORK bool
    /// "ORK_JoystickRunSwitchBool" clears it on every GetButton call.
    /// </summary>
    public bool joystickRunBool;
    /// <summary>
    /// Rises by 0.1 on each ConvertJoystickInput call while running and drops back to 0 whenever
    /// the stick is still past the threshold. With the limit of 1, the run flag drops about ten
    /// Update frames after the stick is released, so the real duration depends on frame rate.
    /// </summary>
    private float joystickRunResetTimer;





    /// <summary>
    /// Set in OnDestroy; most methods check it and do nothing once the object is being destroyed.
    /// </summary>
    private bool shuttingDown;
    private string currentSceneName;
    /// <summary>
    /// False until the first Update has created buttonKeys; the Get methods return false while it
    /// is unset, and ORK_KeySetter and SetButtonForKey check it before using the dictionary.
    /// </summary>
    private bool dictionaryCreated;





    // Analog Cursor Controls - implementing enhancements for a smoother experience
    private int cursorTimeLimit = 15;

    // Analog Cursor Controls - implementing enhancements for a smoother experience
    private float joystickDeadzone = 0.2f;

    // Analog Cursor Controls - implementing enhancements for a smoother experience
    private float joystickRunThreshold = 0.875f;

    // Analog Cursor Controls - implementing enhancements for a smoother experience
    private float joystickRunResetTimeLimit = 1f;

    // Analog Cursor Controls - implementing enhancements for a smoother experience
    bool joystickAxisXChangedSinceLastFrame;
    /// <summary>
    /// Together with the X flag, true only on a call where the stick direction on that axis differs
    /// from the previous call; GetButtonDown and GetButtonUp use these to report a stick push or
    /// release once, as a key edge would.
    /// </summary>
    bool joystickAxisYChangedSinceLastFrame;
    /// <summary>
    /// The stick directions from the previous ConvertJoystickInput call, compared on the next call
    /// to set the changed flags.
    /// </summary>
    int savedHorizontal;
    int savedVertical;

    // Analog Cursor Controls - implementing enhancements for a smoother experience
    private string joyAxisX_String = "JoyAxisX";
    /// <summary>
    /// Unity's Input.GetAxis throws an ArgumentException if an axis with this name is not set up in
    /// the Input Manager.
    /// </summary>
    private string joyAxisY_String = "JoyAxisY";

    // Analog Cursor Controls - implementing enhancements for a smoother experience
    private int cursorTimer_Up;
    /// <summary>
    /// Count FixedUpdate steps since the last battle press in each direction and stop at their
    /// limits; Update sets one back to 0 when that direction is read as held during battle.
    /// </summary>
    private int cursorTimer_Down;
    private int cursorTimer_Left;
    private int cursorTimer_Right;

    // Analog Cursor Controls - implementing enhancements for a smoother experience
    private int cursorTimeLimit_Up = 5;
    /// <summary>
    /// Limits in FixedUpdate steps. For example, after Update sets cursorTimer_Left to 0,
    /// GetButton("Left") in battle returns false until seven FixedUpdate steps have raised the
    /// timer back to 7.
    /// </summary>
    private int cursorTimeLimit_Down = 5;
    private int cursorTimeLimit_Left = 7;
    private int cursorTimeLimit_Right = 7;





    /// <summary>
    /// Raising the flag here stops OnEnable, Update, FixedUpdate and the other guarded methods from
    /// acting during teardown.
    /// </summary>
    void OnDestroy ()
    {
        shuttingDown = true;
    }





    /// <summary>
    /// Keeps one instance alive: each other object tagged "LanvaNexGO_Tag" is destroyed, and this
    /// one is detached from its parent before DontDestroyOnLoad, because Unity applies
    /// DontDestroyOnLoad only to root objects. The bindings therefore survive scene loads.
    /// </summary>
    void OnEnable()
    {
        if (!shuttingDown)
        {
            GameObject[] objs = GameObject.FindGameObjectsWithTag("LanvaNexGO_Tag");
            for (int i = 0; i < objs.Length; i++)
            {
                if (gameObject != objs[i])
                {
                    Destroy(objs[i]);
                }
            }

            gameObject.transform.SetParent(null);
            DontDestroyOnLoad(gameObject);
        }
    }





    /// <summary>
    /// Fills the dictionary with the default bindings for the 13 action buttons and 7 fallback
    /// entries; it assigns through the indexer, so calling it again overwrites values instead of
    /// throwing on duplicate keys.
    /// </summary>
    void InitializeButtonKeys()
    {
        buttonKeys["Up"] = KeyCode.UpArrow;
        buttonKeys["Down"] = KeyCode.DownArrow;
        buttonKeys["Left"] = KeyCode.LeftArrow;
        buttonKeys["Right"] = KeyCode.RightArrow;
        buttonKeys["Run"] = KeyCode.Z;
        buttonKeys["Jump"] = KeyCode.Space;
        buttonKeys["Dodge"] = KeyCode.C;
        buttonKeys["Slap"] = KeyCode.X;
        buttonKeys["ZoomOut"] = KeyCode.LeftBracket;
        buttonKeys["ZoomIn"] = KeyCode.RightBracket;
        buttonKeys["Accept"] = KeyCode.Return;
        buttonKeys["Menu"] = KeyCode.Q;
        buttonKeys["Cancel"] = KeyCode.Escape;

        // The Default_ entries are written out to ORK variables by ConvertButtonKeysToORK_Keys but
        // never read back by ConvertORK_KeysToButtonKeys, so they always keep the values set here.
        buttonKeys["Default_Accept"] = KeyCode.Return;
        buttonKeys["Default_Menu"] = KeyCode.Q;
        buttonKeys["Default_Cancel"] = KeyCode.Escape;
        buttonKeys["Default_Up"] = KeyCode.UpArrow;
        buttonKeys["Default_Down"] = KeyCode.DownArrow;
        buttonKeys["Default_Left"] = KeyCode.LeftArrow;
        buttonKeys["Default_Right"] = KeyCode.RightArrow;
    }





    /// <summary>
    /// Handles a one-time reset request set through the ORK bool "ORK_Keys_ResetterBool".
    /// </summary>
    void ResetToDefaultKeys()
    {
        if (!shuttingDown && dictionaryCreated)
        {
            if (ORK.Game.Variables.GetBool("ORK_Keys_ResetterBool") == true)
            {
                // Clearing the flag before resetting makes the reset run once per request instead
                // of every frame.
                ORK.Game.Variables.Set("ORK_Keys_ResetterBool", false);

                InitializeButtonKeys();
                ConvertButtonKeysToORK_Keys();
            }
        }
    }





    /// <summary>
    /// Runs on the fixed timestep, so the cursor timers advance at a steady rate whatever the frame
    /// rate.
    /// </summary>
    void FixedUpdate()
    {
        if (!shuttingDown)
        {
            currentSceneName = SceneManager.GetActiveScene().name;

            // A threshold of 2 lies outside the -1..1 range of a joystick axis, so the stick never
            // sets joystickRunBool in this scene.
            if (currentSceneName == "Dungeon_Labyrinth_Scene_Final")
            {
                joystickDeadzone = .2f;
                joystickRunThreshold = 2f;
            }
            else if (currentSceneName.Contains("LD44"))
            {
                // Only the deadzone changes here; the run threshold keeps whatever value it last
                // had, which is 0.875 at start, 0.825 after any other scene, or 2 after the
                // labyrinth scene.
                joystickDeadzone = .65f;
            }
            else
            {
                joystickDeadzone = .2f;
                joystickRunThreshold = .825f;
            }

            // Each timer counts up only to its limit and then stays there, so it never grows
            // without bound.
            if (cursorTimer_Up < cursorTimeLimit_Up)
            {
                cursorTimer_Up++;
            }

            if (cursorTimer_Down < cursorTimeLimit_Down)
            {
                cursorTimer_Down++;
            }

            if (cursorTimer_Left < cursorTimeLimit_Left)
            {
                cursorTimer_Left++;
            }

            if (cursorTimer_Right < cursorTimeLimit_Right)
            {
                cursorTimer_Right++;
            }
        }
    }





    /// <summary>
    /// Runs in a fixed order each frame: load saved bindings if asked, handle a pending rebind and
    /// a reset, send button states to ORK, then compute the axis fields.
    /// </summary>
    void Update()
    {
        if (!shuttingDown && dictionaryCreated)
        {
            // This flag is not cleared here, so the bindings are reloaded on every frame while it
            // stays true.
            if (ORK.Game.Variables.GetBool("ORK_Keys_LoaderBool") == true)
            {
                ConvertORK_KeysToButtonKeys();
            }

            // ORK_KeySetter runs after Rebind and ResetToDefaultKeys, so ORK sees a new binding on
            // the same frame it is made.
            Rebind();
            ResetToDefaultKeys();
            ORK_KeySetter();

            if (GetButton("Right") == true)
            {
                buttonsHorizontalAxisInt = 1;
            }
            else if (GetButton("Left") == true)
            {
                buttonsHorizontalAxisInt = -1;
            }
            else
            {
                buttonsHorizontalAxisInt = 0;
            }



            if (GetButton("Up") == true)
            {
                buttonsVerticalAxisInt = 1;
            }
            else if (GetButton("Down") == true)
            {
                buttonsVerticalAxisInt = -1;
            }
            else
            {
                buttonsVerticalAxisInt = 0;
            }

            // A battle cursor press waits for its timer again once every call of this frame has seen it.
            if (ORK.Battle.InBattle == true)
            {
                if (buttonsVerticalAxisInt == 1) cursorTimer_Up = 0;
                if (buttonsVerticalAxisInt == -1) cursorTimer_Down = 0;
                if (buttonsHorizontalAxisInt == -1) cursorTimer_Left = 0;
                if (buttonsHorizontalAxisInt == 1) cursorTimer_Right = 0;
            }

            // ConvertJoystickInput runs after ORK_KeySetter, so the GetButton and GetButtonDown
            // calls made inside ORK_KeySetter see stick directions and change flags from the
            // previous frame.
            ConvertJoystickInput();

            // A stick push on either axis replaces both keyboard axes; for example, stick right
            // with the Up key held gives HorizontalAxisInt 1 and VerticalAxisInt 0.
            if (joystickVerticalAxisInt != 0 || joystickHorizontalAxisInt != 0)
            {
                HorizontalAxisInt = joystickHorizontalAxisInt;
                VerticalAxisInt = joystickVerticalAxisInt;
            }
            else
            {
                HorizontalAxisInt = buttonsHorizontalAxisInt;
                VerticalAxisInt = buttonsVerticalAxisInt;
            }
        }
        else if (!shuttingDown && !dictionaryCreated)
        {
            // On the first frame this branch only sets up the bindings; no input is read or passed
            // to ORK until the next frame.
            buttonKeys = new Dictionary<string, KeyCode>();

            dictionaryCreated = true;

            // An empty "ORK_Key_Jump" is taken to mean that no bindings were saved, so the
            // defaults are written out. Otherwise the defaults fill the Default_ entries and the
            // saved strings overwrite the 13 action bindings.
            if (ORK.Game.Variables.GetString("ORK_Key_Jump") == string.Empty)
            {
                InitializeButtonKeys();
                ConvertButtonKeysToORK_Keys();
            }
            else
            {
                InitializeButtonKeys();
                ConvertORK_KeysToButtonKeys();
            }
        }
    }





    /// <summary>
    /// Turns the raw stick axes into directions and the run flag. For example, an X reading of 0.5
    /// with deadzone 0.2 gives joystickHorizontalAxisInt -1, and a Y reading of -0.5 gives
    /// joystickVerticalAxisInt 1. In an LD44 scene, with deadzone 0.65, the same 0.5 gives 0.
    /// </summary>
    void ConvertJoystickInput()
    {
        if (!shuttingDown)
        {
            if (Input.GetAxis(joyAxisX_String) > joystickDeadzone)
            {
                joystickHorizontalAxisInt = -1;
            }
            else if (Input.GetAxis(joyAxisX_String) < -joystickDeadzone)
            {
                joystickHorizontalAxisInt = 1;
            }
            else
            {
                joystickHorizontalAxisInt = 0;
            }

            if (Input.GetAxis(joyAxisY_String) > joystickDeadzone)
            {
                joystickVerticalAxisInt = -1;
            }
            else if (Input.GetAxis(joyAxisY_String) < -joystickDeadzone)
            {
                joystickVerticalAxisInt = 1;
            }
            else
            {
                joystickVerticalAxisInt = 0;
            }



            // Any single axis past the threshold in either direction starts running and restarts
            // the reset timer.
            if (Input.GetAxis(joyAxisX_String) > joystickRunThreshold)
            {
                joystickRunBool = true;
                joystickRunResetTimer = 0f;
            }
            else if (Input.GetAxis(joyAxisX_String) < -joystickRunThreshold)
            {
                joystickRunBool = true;
                joystickRunResetTimer = 0f;
            }
            else if (Input.GetAxis(joyAxisY_String) > joystickRunThreshold)
            {
                joystickRunBool = true;
                joystickRunResetTimer = 0f;
            }
            else if (Input.GetAxis(joyAxisY_String) < -joystickRunThreshold)
            {
                joystickRunBool = true;
                joystickRunResetTimer = 0f;
            }

            // The timer is also raised on the call that set it to 0, so it reads 0.1 straight
            // after a push.
            if (joystickRunBool == true)
            {
                joystickRunResetTimer += .1f;
            }

            if (joystickRunBool == true && joystickRunResetTimer > joystickRunResetTimeLimit)
            {
                joystickRunBool = false;
            }



            // The previous values are saved only after the comparison, so each flag reflects one
            // change between consecutive calls.
            if (joystickHorizontalAxisInt == savedHorizontal)
            {
                joystickAxisXChangedSinceLastFrame = false;
            }
            else
            {
                joystickAxisXChangedSinceLastFrame = true;
            }

            if (joystickVerticalAxisInt == savedVertical)
            {
                joystickAxisYChangedSinceLastFrame = false;
            }
            else
            {
                joystickAxisYChangedSinceLastFrame = true;
            }

            savedHorizontal = joystickHorizontalAxisInt;
            savedVertical = joystickVerticalAxisInt;
        }
    }





    /// <summary>
    /// Rebinding works through ORK variables: a non-empty "ORK_KeyToRebind" names the button that
    /// is waiting for a key, and "ORK_KeybindingStatusVariable" receives the result. A set
    /// "ORK_BindingFailed" cancels the wait before anything is read.
    /// </summary>
    void Rebind()
    {
        if (ORK.Game.Variables.GetBool("ORK_BindingFailed") == true)
        {
            ORK.Game.Variables.Set("ORK_KeyToRebind", string.Empty);
        }

        if (ORK.Game.Variables.GetString("ORK_KeyToRebind") != string.Empty)
        {
            Debug.Log("waiting for rebind input");
            Debug.Log(ORK.Game.Variables.GetString("ORK_KeyToRebind"));

            // Any held mouse button cancels the wait with status "Failed_Mouse" instead of binding
            // a mouse code.
            if (Input.GetMouseButton(0) || Input.GetMouseButton(1) || Input.GetMouseButton(2))
            {
                Debug.Log("The mouse buttons cannot be cannot be re-assigned.");
                ORK.Game.Variables.Set("ORK_KeybindingStatusVariable", "Failed_Mouse");
                ORK.Game.Variables.Set("ORK_KeyToRebind", string.Empty);
            }
            else if (Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1) || Input.GetMouseButtonDown(2))
            {
                Debug.Log("The mouse buttons cannot be cannot be re-assigned.");
                ORK.Game.Variables.Set("ORK_KeybindingStatusVariable", "Failed_Mouse");
                ORK.Game.Variables.Set("ORK_KeyToRebind", string.Empty);
            }
            else if (Input.anyKeyDown)
            {
                // Scans every KeyCode in enum order and binds the first one reported down this
                // frame; joystick button codes are in the enum too, so a pad button can be bound.
                foreach (KeyCode kcode in Enum.GetValues(typeof(KeyCode)))
                {
                    if (Input.GetKeyDown(kcode))
                    {
                        // The check looks at the 5 to 9 keys directly, not at kcode, so any of
                        // them held down rejects the press. "ORK_KeyToRebind" is left set here, so
                        // the rebind keeps waiting for another key.
                        if (Input.GetKeyDown(KeyCode.Alpha5) || Input.GetKeyDown(KeyCode.Alpha6) || Input.GetKeyDown(KeyCode.Alpha7) || Input.GetKeyDown(KeyCode.Alpha8) || Input.GetKeyDown(KeyCode.Alpha9))
                        {
                            Debug.Log("Your selected input, " + kcode + " is reserved for fallback menu controls and cannot be re-assigned.");
                            ORK.Game.Variables.Set("ORK_KeybindingStatusVariable", "Failed_Defaults");
                            break;
                        }
                        else
                        {
                            // The button name comes from the ORK variable as it is; a name that is
                            // not already a key in the dictionary is added as a new entry by the
                            // indexer.
                            SetButtonForKey(ORK.Game.Variables.GetString("ORK_KeyToRebind"), kcode);
                            Debug.Log(ORK.Game.Variables.GetString("ORK_KeyToRebind") + " set to " + kcode);
                            ORK.Game.Variables.Set("ORK_KeyToRebind", string.Empty);
                            break;
                        }
                    }
                }
            }
        }
    }





    /// <summary>
    /// Changes one binding and then saves every binding back to ORK variables, reporting "Success"
    /// or "Failure_NoDictionary" through the status variable.
    /// </summary>
    public void SetButtonForKey(string buttonName, KeyCode keyCode)
    {
        if (dictionaryCreated == true)
        {
            buttonKeys[buttonName] = keyCode;
            ConvertButtonKeysToORK_Keys();
            ORK.Game.Variables.Set("ORK_KeybindingStatusVariable", "Success");
        }
        else
        {
            ORK.Game.Variables.Set("ORK_KeybindingStatusVariable", "Failure_NoDictionary");
        }
    }





    /// <summary>
    /// Enum.Parse throws an ArgumentException for an empty string or a name that is not a KeyCode,
    /// so each of the 13 ORK_Key_ variables must hold a valid KeyCode name; Update checks only
    /// "ORK_Key_Jump" for emptiness before calling this.
    /// </summary>
    void ConvertORK_KeysToButtonKeys()
    {
        buttonKeys["Up"] = (KeyCode)Enum.Parse(typeof(KeyCode), ORK.Game.Variables.GetString("ORK_Key_Up"));
        buttonKeys["Down"] = (KeyCode)Enum.Parse(typeof(KeyCode), ORK.Game.Variables.GetString("ORK_Key_Down"));
        buttonKeys["Left"] = (KeyCode)Enum.Parse(typeof(KeyCode), ORK.Game.Variables.GetString("ORK_Key_Left"));
        buttonKeys["Right"] = (KeyCode)Enum.Parse(typeof(KeyCode), ORK.Game.Variables.GetString("ORK_Key_Right"));
        buttonKeys["Run"] = (KeyCode)Enum.Parse(typeof(KeyCode), ORK.Game.Variables.GetString("ORK_Key_Run"));
        buttonKeys["Jump"] = (KeyCode)Enum.Parse(typeof(KeyCode), ORK.Game.Variables.GetString("ORK_Key_Jump"));
        buttonKeys["Dodge"] = (KeyCode)Enum.Parse(typeof(KeyCode), ORK.Game.Variables.GetString("ORK_Key_Dodge"));
        buttonKeys["Slap"] = (KeyCode)Enum.Parse(typeof(KeyCode), ORK.Game.Variables.GetString("ORK_Key_Slap"));
        buttonKeys["ZoomOut"] = (KeyCode)Enum.Parse(typeof(KeyCode), ORK.Game.Variables.GetString("ORK_Key_ZoomOut"));
        buttonKeys["ZoomIn"] = (KeyCode)Enum.Parse(typeof(KeyCode), ORK.Game.Variables.GetString("ORK_Key_ZoomIn"));
        buttonKeys["Accept"] = (KeyCode)Enum.Parse(typeof(KeyCode), ORK.Game.Variables.GetString("ORK_Key_Accept"));
        buttonKeys["Menu"] = (KeyCode)Enum.Parse(typeof(KeyCode), ORK.Game.Variables.GetString("ORK_Key_Menu"));
        buttonKeys["Cancel"] = (KeyCode)Enum.Parse(typeof(KeyCode), ORK.Game.Variables.GetString("ORK_Key_Cancel"));
    }





    /// <summary>
    /// Writes all 20 bindings as KeyCode name strings. It relies on InitializeButtonKeys having
    /// filled every key, since a missing key makes the dictionary indexer throw
    /// KeyNotFoundException.
    /// </summary>
    void ConvertButtonKeysToORK_Keys()
    {
        ORK.Game.Variables.Set("ORK_Key_Up", buttonKeys["Up"].ToString());
        ORK.Game.Variables.Set("ORK_Key_Down", buttonKeys["Down"].ToString());
        ORK.Game.Variables.Set("ORK_Key_Left", buttonKeys["Left"].ToString());
        ORK.Game.Variables.Set("ORK_Key_Right", buttonKeys["Right"].ToString());
        ORK.Game.Variables.Set("ORK_Key_Run", buttonKeys["Run"].ToString());
        ORK.Game.Variables.Set("ORK_Key_Jump", buttonKeys["Jump"].ToString());
        ORK.Game.Variables.Set("ORK_Key_Dodge", buttonKeys["Dodge"].ToString());
        ORK.Game.Variables.Set("ORK_Key_Slap", buttonKeys["Slap"].ToString());
        ORK.Game.Variables.Set("ORK_Key_ZoomOut", buttonKeys["ZoomOut"].ToString());
        ORK.Game.Variables.Set("ORK_Key_ZoomIn", buttonKeys["ZoomIn"].ToString());
        ORK.Game.Variables.Set("ORK_Key_Accept", buttonKeys["Accept"].ToString());
        ORK.Game.Variables.Set("ORK_Key_Menu", buttonKeys["Menu"].ToString());
        ORK.Game.Variables.Set("ORK_Key_Cancel", buttonKeys["Cancel"].ToString());

        ORK.Game.Variables.Set("ORK_Key_DefaultUp", buttonKeys["Default_Up"].ToString());
        ORK.Game.Variables.Set("ORK_Key_DefaultDown", buttonKeys["Default_Down"].ToString());
        ORK.Game.Variables.Set("ORK_Key_DefaultLeft", buttonKeys["Default_Left"].ToString());
        ORK.Game.Variables.Set("ORK_Key_DefaultRight", buttonKeys["Default_Right"].ToString());
        ORK.Game.Variables.Set("ORK_Key_DefaultAccept", buttonKeys["Default_Accept"].ToString());
        ORK.Game.Variables.Set("ORK_Key_DefaultMenu", buttonKeys["Default_Menu"].ToString());
        ORK.Game.Variables.Set("ORK_Key_DefaultCancel", buttonKeys["Default_Cancel"].ToString());
    }





    /// <summary>
    /// Pushes each button's state into a numbered ORK input key as axis 1 or 0 every frame. Accept,
    /// Cancel, Menu and Dodge use GetButtonDown, so ORK sees 1 only on the frame of the press; the
    /// other buttons use GetButton, so ORK sees 1 for as long as they are held.
    /// </summary>
    void ORK_KeySetter()
    {
        if (dictionaryCreated)
        {
            if (GetButtonDown("Accept"))
            {
                ORK.InputKeys.Get(3).SetAxis(1);
            }
            else
            {
                ORK.InputKeys.Get(3).SetAxis(0);
            }

            if (GetButtonDown("Cancel"))
            {
                ORK.InputKeys.Get(4).SetAxis(1);
            }
            else
            {
                ORK.InputKeys.Get(4).SetAxis(0);
            }

            if (GetButtonDown("Menu"))
            {
                ORK.InputKeys.Get(5).SetAxis(1);
            }
            else
            {
                ORK.InputKeys.Get(5).SetAxis(0);
            }

            // While any ORK menu is open, Left and Right use GetButtonDown so one press moves one
            // step; outside menus they report 1 for as long as they are held.
            if (ORK.Menu.AnyMenu)
            {
                if (GetButtonDown("Left"))
                {
                    ORK.InputKeys.Get(7).SetAxis(1);
                }
                else
                {
                    ORK.InputKeys.Get(7).SetAxis(0);
                }

                if (GetButtonDown("Right"))
                {
                    ORK.InputKeys.Get(8).SetAxis(1);
                }
                else
                {
                    ORK.InputKeys.Get(8).SetAxis(0);
                }
            }
            else
            {
                if (GetButton("Left"))
                {
                    ORK.InputKeys.Get(7).SetAxis(1);
                }
                else
                {
                    ORK.InputKeys.Get(7).SetAxis(0);
                }

                if (GetButton("Right"))
                {
                    ORK.InputKeys.Get(8).SetAxis(1);
                }
                else
                {
                    ORK.InputKeys.Get(8).SetAxis(0);
                }
            }

            // In battle these GetButton calls are slowed down by the cursor timers.
            if (GetButton("Down"))
            {
                ORK.InputKeys.Get(9).SetAxis(1);
            }
            else
            {
                ORK.InputKeys.Get(9).SetAxis(0);
            }

            if (GetButton("Up"))
            {
                ORK.InputKeys.Get(10).SetAxis(1);
            }
            else
            {
                ORK.InputKeys.Get(10).SetAxis(0);
            }

            if (GetButton("Jump"))
            {
                ORK.InputKeys.Get(11).SetAxis(1);
            }
            else
            {
                ORK.InputKeys.Get(11).SetAxis(0);
            }

            if (GetButton("Slap"))
            {
                ORK.InputKeys.Get(12).SetAxis(1);
            }
            else
            {
                ORK.InputKeys.Get(12).SetAxis(0);
            }

            if (GetButton("ZoomOut"))
            {
                ORK.InputKeys.Get(16).SetAxis(1);
            }
            else
            {
                ORK.InputKeys.Get(16).SetAxis(0);
            }

            if (GetButton("ZoomIn"))
            {
                ORK.InputKeys.Get(17).SetAxis(1);
            }
            else
            {
                ORK.InputKeys.Get(17).SetAxis(0);
            }

            if (GetButtonDown("Dodge"))
            {
                ORK.InputKeys.Get(20).SetAxis(1);
            }
            else
            {
                ORK.InputKeys.Get(20).SetAxis(0);
            }
        }
    }





    /// <summary>
    /// Reports a press on the frame a key goes down, and also on the call where the stick first
    /// moves into a direction. For example, tilting the stick left from centre sets
    /// joystickHorizontalAxisInt to -1 with the X change flag true, so "Left" reads true once.
    /// </summary>
    public bool GetButtonDown(string buttonName)
    {
        if (dictionaryCreated)
        {
            if (!buttonKeys.ContainsKey(buttonName))
            {
                Debug.LogError("InputManager::GetButtonDown -- No button named: " + buttonName);
                return false;
            }

            // The stick checks run before the key check and return early, so either source alone
            // is enough to count as a press.
            if (buttonName == "Left" && joystickHorizontalAxisInt == -1 && joystickAxisXChangedSinceLastFrame == true)
            {
                return true;
            }
            if (buttonName == "Right" && joystickHorizontalAxisInt == 1 && joystickAxisXChangedSinceLastFrame == true)
            {
                return true;
            }
            if (buttonName == "Up" && joystickVerticalAxisInt == 1 && joystickAxisYChangedSinceLastFrame == true)
            {
                return true;
            }
            if (buttonName == "Down" && joystickVerticalAxisInt == -1 && joystickAxisYChangedSinceLastFrame == true)
            {
                return true;
            }

            return Input.GetKeyDown(buttonKeys[buttonName]);
        }
        else
        {
            Debug.Log("GetButtonDown was called before dictionaryCreated!");
            return false;
        }
    }





    /// <summary>
    /// The stick counts as released when its axis has just returned to 0; this makes both buttons
    /// of that axis, such as "Left" and "Right", read as released, whichever one was held.
    /// </summary>
    public bool GetButtonUp(string buttonName)
    {
        if (dictionaryCreated)
        {
            if (!buttonKeys.ContainsKey(buttonName))
            {
                Debug.LogError("InputManager::GetButtonDown -- No button named: " + buttonName);
                return false;
            }

            if (buttonName == "Left" && joystickHorizontalAxisInt == 0 && joystickAxisXChangedSinceLastFrame == true)
            {
                return true;
            }
            if (buttonName == "Right" && joystickHorizontalAxisInt == 0 && joystickAxisXChangedSinceLastFrame == true)
            {
                return true;
            }
            if (buttonName == "Up" && joystickVerticalAxisInt == 0 && joystickAxisYChangedSinceLastFrame == true)
            {
                return true;
            }
            if (buttonName == "Down" && joystickVerticalAxisInt == 0 && joystickAxisYChangedSinceLastFrame == true)
            {
                return true;
            }

            return Input.GetKeyUp(buttonKeys[buttonName]);
        }
        else
        {
            Debug.Log("GetButtonUp was called before dictionaryCreated!");
            return false;
        }
    }





    /// <summary>
    /// Reports a held button. During battle the four directions also need their cursor timers to
    /// have reached their limits; outside battle the stick directions and the run flag count as
    /// held too.
    /// </summary>
    public bool GetButton(string buttonName)
    {
        if (dictionaryCreated)
        {
            // This side effect runs on every call, so while the ORK switch is on, stick running is
            // cleared before "Run" is checked.
            if (ORK.Game.Variables.GetBool("ORK_JoystickRunSwitchBool") == true)
            {
                joystickRunBool = false;
            }

            if (!buttonKeys.ContainsKey(buttonName))
            {
                Debug.LogError("InputManager::GetButtonDown -- No button named: " + buttonName);
                return false;
            }

            // In battle, "Run" and every other non-direction button read the key only; the stick
            // run flag is not used.
            if (ORK.Battle.InBattle == true)
            {
                if (buttonName == "Up")
                {
                    // Until its timer reaches the limit the direction reads false, even if the key
                    // or stick is held.
                    if (cursorTimer_Up >= cursorTimeLimit_Up)
                    {
                        if (joystickVerticalAxisInt == 1)
                        {
                            return true;
                        }

                        return Input.GetKey(buttonKeys[buttonName]);
                    }
                    else
                    {
                        return false;
                    }
                }
                else if (buttonName == "Down")
                {
                    if (cursorTimer_Down >= cursorTimeLimit_Down)
                    {
                        if (joystickVerticalAxisInt == -1)
                        {
                            return true;
                        }

                        return Input.GetKey(buttonKeys[buttonName]);
                    }
                    else
                    {
                        return false;
                    }
                }
                else if (buttonName == "Left")
                {
                    if (cursorTimer_Left >= cursorTimeLimit_Left)
                    {
                        if (joystickHorizontalAxisInt == -1)
                        {
                            return true;
                        }

                        return Input.GetKey(buttonKeys[buttonName]);
                    }
                    else
                    {
                        return false;
                    }
                }
                else if (buttonName == "Right")
                {
                    if (cursorTimer_Right >= cursorTimeLimit_Right)
                    {
                        if (joystickHorizontalAxisInt == 1)
                        {
                            return true;
                        }

                        return Input.GetKey(buttonKeys[buttonName]);
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return Input.GetKey(buttonKeys[buttonName]);
                }
            }
            else
            {
                // Each stick check returns true on its own; otherwise the bound key decides.
                if (buttonName == "Run" && joystickRunBool == true)
                {
                    return true;
                }

                if (buttonName == "Left" && joystickHorizontalAxisInt == -1)
                {
                    return true;
                }
                if (buttonName == "Right" && joystickHorizontalAxisInt == 1)
                {
                    return true;
                }
                if (buttonName == "Up" && joystickVerticalAxisInt == 1)
                {
                    return true;
                }
                if (buttonName == "Down" && joystickVerticalAxisInt == -1)
                {
                    return true;
                }

                return Input.GetKey(buttonKeys[buttonName]);
            }
        }
        else
        {
            Debug.Log("GetButton was called before dictionaryCreated!");
            return false;
        }
    }





    /// <summary>
    /// True when either combined axis from the last Update is non-zero.
    /// </summary>
    public bool MovementKeyEngaged()
    {
        if (HorizontalAxisInt != 0 || VerticalAxisInt != 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }





    /// <summary>
    /// Returns the bound KeyCode's name, or "N/A" for an unknown button; it must not be called
    /// before the first Update, while buttonKeys is still null.
    /// </summary>
    public string GetKeyNameForButton(string buttonName)
    {
        if (!buttonKeys.ContainsKey(buttonName))
        {
            Debug.LogError("InputManager::GetKeyNameForButton -- No Button Named: " + buttonName);
            return "N/A";
        }
        return buttonKeys[buttonName].ToString();
    }
}
