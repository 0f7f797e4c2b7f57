/*
 * Keeps one persistent keyboard and joystick input object that turns key bindings and two analog
 * axes into named buttons and -1/0/1 axes, and feeds ORK input keys each frame. Bindings live in a
 * name-to-KeyCode dictionary mirrored as strings in ORK game variables, so ORK menus can rebind,
 * reset or reload them through variables polled in Update. Update runs rebinding and the ORK
 * output first, then rebuilds the key axes and stick state, so ORK_KeySetter sees stick values
 * from the previous Update. FixedUpdate picks scene-specific thresholds and advances the battle
 * cursor timers that GetButton uses to slow repeated cursor moves.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LanvaNex_Backup : MonoBehaviour {

	int cursorTimer = 0;
	int cursorTimeLimit = 15;

	/// <summary>
	/// Stick deflection beyond this magnitude becomes a direction; FixedUpdate overwrites it per
	/// scene.
	/// </summary>
	float joystickDeadzone = 0.2f;
	/// <summary>
	/// Deflection beyond this on either axis sets joystickRunBool; FixedUpdate overwrites it in
	/// most scenes, so the 0.8 start only holds until a step replaces it.
	/// </summary>
	float joystickRunThreshold = 0.8f;

	/// <summary>
	/// Zeroed by each deflection past the run threshold and raised by 0.1 per ConvertJoystickInput
	/// call while running; once it passes joystickRunResetTimeLimit the run flag clears.
	/// </summary>
	float joystickRunResetTimer;
	float joystickRunResetTimeLimit = 1.0f;

	/// <summary>
	/// Maps button names to KeyCodes; the Default_ entries are only written out to ORK variables
	/// and never parsed back from them.
	/// </summary>
	Dictionary<string, KeyCode> buttonKeys;

	/// <summary>
	/// Final direction per axis built in Update, with the stick taking precedence over keys.
	/// </summary>
	public int HorizontalAxisInt;
	public int VerticalAxisInt;

	string joyAxisX_String = "JoyAxisX";
	string joyAxisY_String = "JoyAxisY";

	/// <summary>
	/// Direction from the bound keys alone; Right wins over Left and Up over Down when both are
	/// held.
	/// </summary>
	int buttonsHorizontalAxisInt;
	int buttonsVerticalAxisInt;

	/// <summary>
	/// Direction from the stick with the sign inverted: positive raw X gives -1 and positive raw Y
	/// gives -1.
	/// </summary>
	int joystickHorizontalAxisInt;
	int joystickVerticalAxisInt;

	public bool joystickRunBool;

	public bool rebindBool;

	string currentSceneName;



	/// <summary>
	/// Battle cursor repeat timers, counted in FixedUpdate steps up to the matching limit;
	/// GetButton blocks that direction in battle until its timer reaches the limit.
	/// </summary>
	int cursorTimer_Up = 0;
	int cursorTimer_Down = 0;
	int cursorTimer_Left = 0;
	int cursorTimer_Right = 0;

	/// <summary>
	/// Up and Down wait 5 fixed steps between battle cursor moves, Left and Right 7.
	/// </summary>
	int cursorTimeLimit_Up = 5;
	int cursorTimeLimit_Down = 5;
	int cursorTimeLimit_Left = 7;
	int cursorTimeLimit_Right = 7;


	private void OnEnable() {

		// Every other object with this tag is destroyed, so the most recently enabled copy is the
		// one that survives.
		GameObject[] objs = GameObject.FindGameObjectsWithTag ("LanvaNexGO_Tag");
		for (int i = 0; i < objs.Length; i++) {
			if (this.gameObject != objs [i])
				Destroy (objs [i]);
		}
		// DontDestroyOnLoad only keeps root objects, hence the detach first.
		this.gameObject.transform.SetParent (null);
		DontDestroyOnLoad(this.gameObject);



		// Rebuilt on each enable, so bindings come from defaults or ORK variables, never from an
		// earlier instance.
		buttonKeys = new Dictionary<string, KeyCode>();


		// Only the Jump variable is checked: if it is empty the defaults are written out,
		// otherwise all thirteen stored bindings are parsed back.
		if(ORKFramework.ORK.Game.Variables.GetString("ORK_Key_Jump") == string.Empty){

			InitializeButtonKeys ();

			//put the default buttonKeys dictionary onto the ORK variables:
			ConvertButtonKeysToORK_Keys();

		} else {

			//the default keys are needed when the keys are written back to ORK variables:
			InitializeButtonKeys ();

			//grabbing persistant keys from ORK variables:
			ConvertORK_KeysToButtonKeys ();

		}

	}

	/// <summary>
	/// Fills the 13 playable bindings and 7 Default_ entries; Default_Accept is K while Accept
	/// starts as U.
	/// </summary>
	void InitializeButtonKeys(){
		
		buttonKeys["Up"] = KeyCode.W;
		buttonKeys["Down"] = KeyCode.S;
		buttonKeys["Left"] = KeyCode.A;
		buttonKeys["Right"] = KeyCode.D;
		buttonKeys["Run"] = KeyCode.I;
		buttonKeys["Jump"] = KeyCode.Space;
		buttonKeys["Dodge"] = KeyCode.J;
		buttonKeys["Slap"] = KeyCode.L;
		buttonKeys["ZoomOut"] = KeyCode.LeftBracket;
		buttonKeys["ZoomIn"] = KeyCode.RightBracket;
		buttonKeys["Accept"] = KeyCode.U;
		buttonKeys["Menu"] = KeyCode.Q;
		buttonKeys["Cancel"] = KeyCode.Escape;

		buttonKeys["Default_Accept"] = KeyCode.K;
		buttonKeys["Default_Menu"] = KeyCode.Q;
		buttonKeys["Default_Cancel"] = KeyCode.Escape;

		buttonKeys["Default_Up"] = KeyCode.W;
		buttonKeys["Default_Down"] = KeyCode.S;
		buttonKeys["Default_Left"] = KeyCode.A;
		buttonKeys["Default_Right"] = KeyCode.D;

	}


	void ResetToDefaultKeys(){

		// Clearing the flag before resetting means one raised flag causes one reset, not one per
		// Update.
		if(ORKFramework.ORK.Game.Variables.GetBool("ORK_Keys_ResetterBool")){
			ORKFramework.ORK.Game.Variables.Set ("ORK_Keys_ResetterBool", false);
			InitializeButtonKeys ();
			//put the default buttonKeys dictionary onto the ORK variables:
			ConvertButtonKeysToORK_Keys();
		}

	}



	void FixedUpdate(){

		// The scene name is read each fixed step, so the thresholds follow scene changes without
		// any event.
		currentSceneName = SceneManager.GetActiveScene().name;

		if (currentSceneName == "Dungeon_Labyrinth_Scene_Final"){

			joystickDeadzone = 0.2f;
			// 2.0 is outside the -1..1 range Input.GetAxis returns, so the stick never triggers
			// run in this scene.
			joystickRunThreshold = 2.0f;

		} else if(currentSceneName.Contains("LD44")){

			// Only the deadzone changes here; the run threshold keeps whatever value was last set.
			joystickDeadzone = 0.65f;

		} else {

			joystickDeadzone = 0.2f;
			joystickRunThreshold = 0.85f;

		}

		//timers used for inputting keys in the ORK battle menu:
		if (cursorTimer_Up < cursorTimeLimit_Up){
			// Each counter stops at its limit, so a ready timer stays ready instead of growing.
			cursorTimer_Up++;
		}
		if (cursorTimer_Down < cursorTimeLimit_Down){
			cursorTimer_Down++;
		}
		if (cursorTimer_Left < cursorTimeLimit_Left){
			cursorTimer_Left++;
		}
		if (cursorTimer_Right < cursorTimeLimit_Right){
			cursorTimer_Right++;
		}

	}

	void Update () {
		
		// Reparses every binding each Update while this flag stays true; the flag is not cleared
		// here.
		if(ORKFramework.ORK.Game.Variables.GetBool("ORK_Keys_LoaderBool")){
			ConvertORK_KeysToButtonKeys ();
		}

		Rebind ();

		ResetToDefaultKeys ();

		ORK_KeySetter ();


		if(GetButton("Right")){
			buttonsHorizontalAxisInt = 1;
		}
		else if (GetButton("Left")){
			buttonsHorizontalAxisInt = -1;
		}
		else{
			buttonsHorizontalAxisInt = 0;
		}


		if(GetButton("Up")){
			buttonsVerticalAxisInt = 1;
		}
		else if (GetButton("Down")){
			buttonsVerticalAxisInt = -1;
		}
		else{
			buttonsVerticalAxisInt = 0;
		}

		//a battle cursor press waits for its timer again once every call of this frame has seen it:
		if(ORKFramework.ORK.Battle.InBattle){
			if(buttonsVerticalAxisInt == 1) cursorTimer_Up = 0;
			if(buttonsVerticalAxisInt == -1) cursorTimer_Down = 0;
			if(buttonsHorizontalAxisInt == -1) cursorTimer_Left = 0;
			if(buttonsHorizontalAxisInt == 1) cursorTimer_Right = 0;
		}


		// This runs after the key reads above, so GetButton calls earlier in this Update still use
		// the stick state from the previous one.
		ConvertJoystickInput ();



		// Any stick direction on either axis replaces both key axes; for example stick up with D
		// held gives H=0 and V=1, so the key is ignored.
		if(joystickVerticalAxisInt != 0 || joystickHorizontalAxisInt != 0){

			HorizontalAxisInt = joystickHorizontalAxisInt;
			VerticalAxisInt = joystickVerticalAxisInt;
		}

		else{
			HorizontalAxisInt = buttonsHorizontalAxisInt;
			VerticalAxisInt = buttonsVerticalAxisInt;
		}

	}

	/// <summary>
	/// Stick directions from the previous ConvertJoystickInput call, compared to detect a direction
	/// change.
	/// </summary>
	int savedHorizontal;
	int savedVertical;

	/// <summary>
	/// Recomputed once per Update, so a change stays reported to GetButtonDown and GetButtonUp for
	/// that whole Update.
	/// </summary>
	bool joystickAxisXChangedSinceLastFrame;
	bool joystickAxisYChangedSinceLastFrame;


	void ConvertJoystickInput(){

		// Example with deadzone 0.2: raw X of 0.5 gives -1, -0.5 gives 1 and 0.1 gives 0.
		if(Input.GetAxis(joyAxisX_String) > joystickDeadzone){
			joystickHorizontalAxisInt = -1;
		}
		else if(Input.GetAxis(joyAxisX_String) < -joystickDeadzone){
			joystickHorizontalAxisInt = 1;
		}
		else{
			joystickHorizontalAxisInt = 0;
		}


		if(Input.GetAxis(joyAxisY_String) > joystickDeadzone){
			joystickVerticalAxisInt = -1;
		}
		else if(Input.GetAxis(joyAxisY_String) < -joystickDeadzone){
			joystickVerticalAxisInt = 1;
		}
		else{
			joystickVerticalAxisInt = 0;
		}


		//handle joystick run
		if(Input.GetAxis(joyAxisX_String) > joystickRunThreshold){
			joystickRunBool = true;
			joystickRunResetTimer = 0;
		}
		else if(Input.GetAxis(joyAxisX_String) < -joystickRunThreshold){
			joystickRunBool = true;
			joystickRunResetTimer = 0;
		}
		else if(Input.GetAxis(joyAxisY_String) > joystickRunThreshold){
			joystickRunBool = true;
			joystickRunResetTimer = 0;
		}
		else if(Input.GetAxis(joyAxisY_String) < -joystickRunThreshold){
			joystickRunBool = true;
			joystickRunResetTimer = 0;
		}

		// The increment follows the reset in the same call, so a held stick keeps the timer at
		// 0.1; after release it passes 1.0 after about ten more Update calls, a count of frames
		// rather than seconds.
		if(joystickRunBool){
			joystickRunResetTimer += 0.1f;
		}

		if(joystickRunBool && joystickRunResetTimer > joystickRunResetTimeLimit){
			joystickRunBool = false;
		}
			
		if(joystickHorizontalAxisInt == savedHorizontal){
			joystickAxisXChangedSinceLastFrame = false;
		}else{
			joystickAxisXChangedSinceLastFrame = true;
		}

		if(joystickVerticalAxisInt == savedVertical){
			joystickAxisYChangedSinceLastFrame = false;
		}else{
			joystickAxisYChangedSinceLastFrame = true;
		}



		savedHorizontal = joystickHorizontalAxisInt;
		savedVertical = joystickVerticalAxisInt;
		
	}




	/// <summary>
	/// While ORK_KeyToRebind names a button, waits for a key press and binds the first KeyCode
	/// found down.
	/// </summary>
	void Rebind(){
		
		//where the variables on the joystick and key exist:
		//ORK_Keys_Tab: ORK_KeyToRebind

		if(ORKFramework.ORK.Game.Variables.GetString("ORK_KeyToRebind") != string.Empty){

			Debug.Log("waiting for rebind input");
			Debug.Log(ORKFramework.ORK.Game.Variables.GetString("ORK_KeyToRebind"));

			if (Input.anyKeyDown){

			
			
				// Enum.GetValues returns values in ascending order and every branch breaks, so
				// with several keys down only the lowest-valued one is handled.
				foreach(KeyCode kcode in System.Enum.GetValues(typeof(KeyCode))){

					if(Input.GetKeyDown(kcode)){

						// This tests whether any of Alpha5 to Alpha9 is down, not kcode itself, so
						// any key pressed together with one of them is refused too.
						if(Input.GetKeyDown(KeyCode.Alpha5) || Input.GetKeyDown(KeyCode.Alpha6) || Input.GetKeyDown(KeyCode.Alpha7) || Input.GetKeyDown(KeyCode.Alpha8) || Input.GetKeyDown(KeyCode.Alpha9)){
							
							Debug.Log("Your selected input, "+kcode+" is reserved for fallback menu controls and cannot be re-assigned.");
							// The rebind request stays set after a refusal, so the next key press
							// is tried again.
							ORKFramework.ORK.Game.Variables.Set("ORK_KeybindingStatusVariable", "Failed_Defaults");
							break;
						
						}

						else if (Input.GetKeyDown (KeyCode.Mouse0) || Input.GetKeyDown (KeyCode.Mouse1)) {
							
							Debug.Log("The mouse buttons cannot be cannot be re-assigned.");
							ORKFramework.ORK.Game.Variables.Set("ORK_KeybindingStatusVariable", "Failed_Mouse");
							break;

						}

						else{
							
							// SetButtonForKey also writes every binding back to ORK and reports
							// Success.
							SetButtonForKey (ORKFramework.ORK.Game.Variables.GetString ("ORK_KeyToRebind"), kcode);

						
							Debug.Log (ORKFramework.ORK.Game.Variables.GetString ("ORK_KeyToRebind") + " set to "+kcode);


							// Clearing the request ends the wait; left set, each later key press
							// would rebind the same button.
							ORKFramework.ORK.Game.Variables.Set("ORK_KeyToRebind", string.Empty);
							break;

						}

					}
				
				}
					
			}
			
		}
		
	}
		
	/// <summary>
	/// A name not yet in the dictionary is added, but only the fixed set of names is copied to ORK
	/// variables.
	/// </summary>
	public void SetButtonForKey(string buttonName, KeyCode keyCode) {
		buttonKeys[buttonName] = keyCode;

		ConvertButtonKeysToORK_Keys ();

		ORKFramework.ORK.Game.Variables.Set("ORK_KeybindingStatusVariable", "Success");

	}	

	/// <summary>
	/// Parses each stored string back to a KeyCode by enum name; a string that names no KeyCode
	/// makes Enum.Parse throw.
	/// </summary>
	void ConvertORK_KeysToButtonKeys(){

		buttonKeys["Up"] = (KeyCode)System.Enum.Parse(typeof(KeyCode), ORKFramework.ORK.Game.Variables.GetString("ORK_Key_Up"));
		buttonKeys["Down"] = (KeyCode)System.Enum.Parse(typeof(KeyCode), ORKFramework.ORK.Game.Variables.GetString("ORK_Key_Down"));
		buttonKeys["Left"] = (KeyCode)System.Enum.Parse(typeof(KeyCode), ORKFramework.ORK.Game.Variables.GetString("ORK_Key_Left"));
		buttonKeys["Right"] = (KeyCode)System.Enum.Parse(typeof(KeyCode), ORKFramework.ORK.Game.Variables.GetString("ORK_Key_Right"));

		buttonKeys["Run"] = (KeyCode)System.Enum.Parse(typeof(KeyCode), ORKFramework.ORK.Game.Variables.GetString("ORK_Key_Run"));
		buttonKeys["Jump"] = (KeyCode)System.Enum.Parse(typeof(KeyCode), ORKFramework.ORK.Game.Variables.GetString("ORK_Key_Jump"));
		buttonKeys["Dodge"] = (KeyCode)System.Enum.Parse(typeof(KeyCode), ORKFramework.ORK.Game.Variables.GetString("ORK_Key_Dodge"));
		buttonKeys["Slap"] = (KeyCode)System.Enum.Parse(typeof(KeyCode), ORKFramework.ORK.Game.Variables.GetString("ORK_Key_Slap"));
		buttonKeys["ZoomOut"] = (KeyCode)System.Enum.Parse(typeof(KeyCode), ORKFramework.ORK.Game.Variables.GetString("ORK_Key_ZoomOut"));
		buttonKeys["ZoomIn"] = (KeyCode)System.Enum.Parse(typeof(KeyCode), ORKFramework.ORK.Game.Variables.GetString("ORK_Key_ZoomIn"));

		buttonKeys["Accept"] = (KeyCode)System.Enum.Parse(typeof(KeyCode), ORKFramework.ORK.Game.Variables.GetString("ORK_Key_Accept"));
		buttonKeys["Menu"] = (KeyCode)System.Enum.Parse(typeof(KeyCode), ORKFramework.ORK.Game.Variables.GetString("ORK_Key_Menu"));
		buttonKeys["Cancel"] = (KeyCode)System.Enum.Parse(typeof(KeyCode), ORKFramework.ORK.Game.Variables.GetString("ORK_Key_Cancel"));


	}

	/// <summary>
	/// Writes all 20 entries as KeyCode names; each lookup throws if its entry is missing, which is
	/// why InitializeButtonKeys runs before this even when bindings come from ORK.
	/// </summary>
	void ConvertButtonKeysToORK_Keys(){

		ORKFramework.ORK.Game.Variables.Set ("ORK_Key_Up", buttonKeys ["Up"].ToString());
		ORKFramework.ORK.Game.Variables.Set ("ORK_Key_Down", buttonKeys ["Down"].ToString());
		ORKFramework.ORK.Game.Variables.Set ("ORK_Key_Left", buttonKeys ["Left"].ToString());
		ORKFramework.ORK.Game.Variables.Set ("ORK_Key_Right", buttonKeys ["Right"].ToString());

		ORKFramework.ORK.Game.Variables.Set ("ORK_Key_Run", buttonKeys ["Run"].ToString());
		ORKFramework.ORK.Game.Variables.Set ("ORK_Key_Jump", buttonKeys ["Jump"].ToString());
		ORKFramework.ORK.Game.Variables.Set ("ORK_Key_Dodge", buttonKeys ["Dodge"].ToString());
		ORKFramework.ORK.Game.Variables.Set ("ORK_Key_Slap", buttonKeys ["Slap"].ToString());
		ORKFramework.ORK.Game.Variables.Set ("ORK_Key_ZoomOut", buttonKeys ["ZoomOut"].ToString());
		ORKFramework.ORK.Game.Variables.Set ("ORK_Key_ZoomIn", buttonKeys ["ZoomIn"].ToString());

		ORKFramework.ORK.Game.Variables.Set ("ORK_Key_Accept", buttonKeys ["Accept"].ToString());
		ORKFramework.ORK.Game.Variables.Set ("ORK_Key_Menu", buttonKeys ["Menu"].ToString());
		ORKFramework.ORK.Game.Variables.Set ("ORK_Key_Cancel", buttonKeys ["Cancel"].ToString());

		ORKFramework.ORK.Game.Variables.Set ("ORK_Key_DefaultUp", buttonKeys ["Default_Up"].ToString());
		ORKFramework.ORK.Game.Variables.Set ("ORK_Key_DefaultDown", buttonKeys ["Default_Down"].ToString());
		ORKFramework.ORK.Game.Variables.Set ("ORK_Key_DefaultLeft", buttonKeys ["Default_Left"].ToString());
		ORKFramework.ORK.Game.Variables.Set ("ORK_Key_DefaultRight", buttonKeys ["Default_Right"].ToString());

		ORKFramework.ORK.Game.Variables.Set ("ORK_Key_DefaultAccept", buttonKeys ["Default_Accept"].ToString());
		ORKFramework.ORK.Game.Variables.Set ("ORK_Key_DefaultMenu", buttonKeys ["Default_Menu"].ToString());
		ORKFramework.ORK.Game.Variables.Set ("ORK_Key_DefaultCancel", buttonKeys ["Default_Cancel"].ToString());
	}




	/// <summary>
	/// Sets ORK input keys by number each Update: Accept, Cancel, Menu and Dodge send a one-frame
	/// 1.0 on press, Left and Right do so inside menus and hold outside them, and the rest hold 1.0
	/// while down.
	/// </summary>
	void ORK_KeySetter(){

		//setting Accept in ORK controls:
		if (GetButtonDown ("Accept")){

			ORKFramework.ORK.InputKeys.Get (3).SetAxis (1.0f);

		} else {

			ORKFramework.ORK.InputKeys.Get (3).SetAxis (0f);

		}

		//setting Cancel in ORK controls:
		if (GetButtonDown ("Cancel")){

			ORKFramework.ORK.InputKeys.Get (4).SetAxis (1.0f);

		} else {

			ORKFramework.ORK.InputKeys.Get (4).SetAxis (0f);

		}

		//setting Menu in ORK controls:
		if (GetButtonDown ("Menu")){

			ORKFramework.ORK.InputKeys.Get (5).SetAxis (1.0f);

		} else {

			ORKFramework.ORK.InputKeys.Get (5).SetAxis (0f);

		}

		//setting Left in ORK controls:
		if(ORKFramework.ORK.Menu.AnyMenu){
			if (GetButtonDown ("Left")){
				ORKFramework.ORK.InputKeys.Get (7).SetAxis (1.0f); //button 7 in ORK, left cursor in menus

			} else {
				ORKFramework.ORK.InputKeys.Get (7).SetAxis (0f);

			}
		}else{
			if (GetButton ("Left")){
				ORKFramework.ORK.InputKeys.Get (7).SetAxis (1.0f); //button 7 in ORK, left cursor in menus

			} else {
				ORKFramework.ORK.InputKeys.Get (7).SetAxis (0f);

			}
		}

		//setting Right in ORK controls:
		if(ORKFramework.ORK.Menu.AnyMenu){
			if (GetButtonDown ("Right")){
				ORKFramework.ORK.InputKeys.Get (8).SetAxis (1.0f); //button 8 in ORK, right cursor in menus

			} else {
				ORKFramework.ORK.InputKeys.Get (8).SetAxis (0f);

			}
		}else{
			if (GetButton ("Right")){
				ORKFramework.ORK.InputKeys.Get (8).SetAxis (1.0f); //button 8 in ORK, right cursor in menus

			} else {
				ORKFramework.ORK.InputKeys.Get (8).SetAxis (0f);

			}
		}

		//setting Down in ORK controls:
		if (GetButton ("Down")){
			ORKFramework.ORK.InputKeys.Get (9).SetAxis (1.0f);

		} else {
			ORKFramework.ORK.InputKeys.Get (9).SetAxis (0f);

		}

		//setting Up in ORK controls:
		if (GetButton ("Up")){
			ORKFramework.ORK.InputKeys.Get (10).SetAxis (1.0f);

		} else {
			ORKFramework.ORK.InputKeys.Get (10).SetAxis (0f);

		}

		//setting Jump in ORK controls:
		if (GetButton ("Jump")){
			ORKFramework.ORK.InputKeys.Get (11).SetAxis (1.0f);

		} else {
			ORKFramework.ORK.InputKeys.Get (11).SetAxis (0f);

		}

		//setting Slap in ORK controls:
		if (GetButton ("Slap")){
			ORKFramework.ORK.InputKeys.Get (12).SetAxis (1.0f);

		} else {
			ORKFramework.ORK.InputKeys.Get (12).SetAxis (0f);

		}

		//setting ZoomOut in ORK controls:
		if (GetButton ("ZoomOut")){
			ORKFramework.ORK.InputKeys.Get (16).SetAxis (1.0f);

		} else {
			ORKFramework.ORK.InputKeys.Get (16).SetAxis (0f);

		}

		//setting ZoomIn in ORK controls:
		if (GetButton ("ZoomIn")){
			ORKFramework.ORK.InputKeys.Get (17).SetAxis (1.0f);

		} else {
			ORKFramework.ORK.InputKeys.Get (17).SetAxis (0f);

		}

		//setting Dodge in ORK controls:
		if (GetButtonDown ("Dodge")){

			ORKFramework.ORK.InputKeys.Get (20).SetAxis (1.0f);

		} else {

			ORKFramework.ORK.InputKeys.Get (20).SetAxis (0f);

		}

	}
		


	// Returns true during the frame the user pressed down the button mapped to key code.
	public bool GetButtonDown(string buttonName) {
		// Unknown names log an error and read as not pressed.
		if(buttonKeys.ContainsKey(buttonName) == false) {
			Debug.LogError("InputManager::GetButtonDown -- No button named: " + buttonName);
			return false;
		}

		// The stick counts as a press in the Update where its direction on that axis first becomes
		// this one.
		if(buttonName == "Left" && joystickHorizontalAxisInt == -1 && joystickAxisXChangedSinceLastFrame){
			return true;
		}
		if(buttonName == "Right" && joystickHorizontalAxisInt == 1 && joystickAxisXChangedSinceLastFrame){
			return true;
		}
		if(buttonName == "Up" && joystickVerticalAxisInt == 1 && joystickAxisYChangedSinceLastFrame){
			return true;
		}
		if(buttonName == "Down" && joystickVerticalAxisInt == -1 && joystickAxisYChangedSinceLastFrame){
			return true;
		}


		return Input.GetKeyDown(buttonKeys[buttonName]);
	}


	// Returns true during the frame the user released the button mapped to key code.
	public bool GetButtonUp(string buttonName) {
		if(buttonKeys.ContainsKey(buttonName) == false) {
			Debug.LogError("InputManager::GetButtonDown -- No button named: " + buttonName);
			return false;
		}

		// Any change of an axis to 0 reports release for both directions on it, so letting go of
		// left also makes GetButtonUp("Right") true; a direct flip from left to right reports no
		// release.
		if(buttonName == "Left" && joystickHorizontalAxisInt == 0 && joystickAxisXChangedSinceLastFrame){
			return true;
		}
		if(buttonName == "Right" && joystickHorizontalAxisInt == 0 && joystickAxisXChangedSinceLastFrame){
			return true;
		}
		if(buttonName == "Up" && joystickVerticalAxisInt == 0 && joystickAxisYChangedSinceLastFrame){
			return true;
		}
		if(buttonName == "Down" && joystickVerticalAxisInt == 0 && joystickAxisYChangedSinceLastFrame){
			return true;
		}
			

		return Input.GetKeyUp(buttonKeys[buttonName]);
	}


	// Returns true the whole duration of the state, as long as the user is pressing down the button.
	public bool GetButton(string buttonName) {
		if(buttonKeys.ContainsKey(buttonName) == false) {
			Debug.LogError("InputManager::GetButtonDown -- No button named: " + buttonName);
			return false;
		}

		// In battle the four directions are gated by their cursor timers: for example Up reads
		// false for 5 fixed steps after Update resets cursorTimer_Up, even while held.
		if(ORKFramework.ORK.Battle.InBattle){

			if(buttonName == "Up"){

				if(cursorTimer_Up >= cursorTimeLimit_Up){

					if(joystickVerticalAxisInt == 1){
						return true;
					}else{
						return Input.GetKey(buttonKeys[buttonName]);
					}
				}else{

					return false;

				}

			}

			else if(buttonName == "Down"){

				if(cursorTimer_Down >= cursorTimeLimit_Down){

					if(joystickVerticalAxisInt == -1){
						return true;
					}else{
						return Input.GetKey(buttonKeys[buttonName]);
					}
				}else{

					return false;

				}
			}

			else if(buttonName == "Left"){

				if(cursorTimer_Left >= cursorTimeLimit_Left){

					if(joystickHorizontalAxisInt == -1){
						return true;
					}else{
						return Input.GetKey(buttonKeys[buttonName]);
					}
				}else{

					return false;

				}

			}

			else if(buttonName == "Right"){

				if(cursorTimer_Right >= cursorTimeLimit_Right){

					if(joystickHorizontalAxisInt == 1){
						return true;
					}else{
						return Input.GetKey(buttonKeys[buttonName]);
					}
				}else{

					return false;

				}

			}

			else{
				// Other buttons in battle ignore the stick, Run included.
				return Input.GetKey(buttonKeys[buttonName]);
			}
		
		}else{
			
			// Outside battle the stick and the run flag win; anything not set by them falls back
			// to the bound key.
			if(buttonName == "Run" && joystickRunBool == true){
				return true;
			}
			if(buttonName == "Left" && joystickHorizontalAxisInt == -1){
				return true;
			}
			if(buttonName == "Right" && joystickHorizontalAxisInt == 1){
				return true;
			}
			if(buttonName == "Up" && joystickVerticalAxisInt == 1){
				return true;
			}
			if(buttonName == "Down" && joystickVerticalAxisInt == -1){
				return true;
			}

			return Input.GetKey(buttonKeys[buttonName]);
		}

	}

	/// <summary>
	/// Reads the axes combined in the last Update, so a call made earlier in this Update sees the
	/// previous frame's values.
	/// </summary>
	public bool MovementKeyEngaged(){

		if(HorizontalAxisInt != 0 || VerticalAxisInt != 0){
			return true;
		}
		return false;

	}

	// Returns the name of the key currently associated with the supplied button. Returns N/A if buttonName does not exist
	public string GetKeyNameForButton(string buttonName) {
		if(buttonKeys.ContainsKey(buttonName) == false) {
			Debug.LogError("InputManager::GetKeyNameForButton -- No Button Named: " + buttonName);
			return "N/A";
		}
		// Returns the KeyCode's enum name, such as W for the default Up.
		return buttonKeys[buttonName].ToString();
	}

}
