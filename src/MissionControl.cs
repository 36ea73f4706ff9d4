/*
 * Runs one mission scene. It counts seconds of play, points, negative hits, player health, enemy
 * health and ordered checkpoints, and it decides when the mission is completed or failed. Other
 * scripts find the object named "_Main" and report events through AddValue, AddHit, AddHealth,
 * HitEnemy, OnCheckpoint and UpdatePlayerPos. Update drives the clock, the time limit and the
 * target distance, while OnGUI draws the HUD, a timed message or the end/pause menu. MissionStatus
 * holds the phase (0 playing, 1 completed, 2 failed, 3 loading, 4 quitting) and, together with
 * MenuIndex, picks what OnGUI shows.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class MissionControl : MonoBehaviour {
	
	public AudioClip Sound;

	/// <summary>
	/// Mission and level numbers, read from PlayerPrefs in Start and used for the progress key and
	/// the end-screen title.
	/// </summary>
	public static int LastMission = 0;
	public static int LastLevel = 0; 
	
	public static int NegativeHits = 0;

	public int MissionCurrentValue = 0;
	public int MissionRequiredValue = 0;
	
	public int MissionNegativeValue = 0;
	public int MissionAllowedNegativeValue = 0;
	
	/// <summary>
	/// 1 means reaching the points target is not enough, because completion waits for
	/// ArrivedAtFinishPoint; 0 lets AddValue complete the mission directly.
	/// </summary>
	public int RequiresArrivalAtFinishPoint = 0;	
	
	public int MissionStatus = 0;
	
	/// <summary>
	/// Enemy health in percent as shown in the HUD. HitEnemy lowers it, and at 0 the mission
	/// completes; 0 also hides the enemy line.
	/// </summary>
	public float EnemyHealthX = 0;

	public bool IsHealthUsed = false;
	
	/// <summary>
	/// A reported player y below this counts as sinking and fails the mission with
	/// TextBelowSeaLevel.
	/// </summary>
	public float SeaLevel = 0;
	public String TextBelowSeaLevel = "Sleeping with the fishes";
	
	public float TimeLimit = 0;

	public GUIStyle BigTextStyle; 
	public GUIStyle MenuButtonStyle; 
	public GUIStyle CenteredLabelStyle; 
	
	public Font[] GuiFontSize;
	

	/// <summary>
	/// Set to 1 when TimeLimit is positive at Start; the later difficulty scaling never changes the
	/// sign.
	/// </summary>
	int IsTimeLimited = 0;	

	/// <summary>
	/// Whole seconds of unpaused play, truncated from GameTimeFloat; every message timing compares
	/// against it.
	/// </summary>
	int GameTime = 0;
	float GameTimeFloat = 0;
	int TimeRemain=0;

	int CurrentCheckpoint;
	
	public int MenuIndex = 0;

	public GameObject[] Checkpoints;
		
	private bool paused = false;
	
	bool IsFailing = false;
	
	public Camera MainCamera;
	public Texture2D texture;

	DateTime StartTime;

	int FontOffset = 30;

	public Vector3 PlayerPos = new Vector3(0.0f, 0.0f, 0.0f);
	public Vector3 OldPlayerPos = new Vector3(0.0f, 0.0f, 0.0f);	
	public float PlayerSpeed = 0.0f;
	
	Vector3 TargetPos = new Vector3(0.0f, 0.0f, 0.0f);
	float TargetDistance = 0;
	float OldTargetDistance = 0;

	/// <summary>
	/// Horizontal radius around the target within which a nearly stopped player re-triggers a
	/// stop-required checkpoint.
	/// </summary>
	float TargetSize = 10f;

	/// <summary>
	/// Arguments of the latest OnCheckpoint call, kept so Update can replay a checkpoint rejected
	/// for driving too fast.
	/// </summary>
	int LastCheckpoint = -1;
	String LastText = String.Empty;
	int LastFunction = 0;
	bool LastRequiresStop = false;

	public int MissionType = 1;
	public bool ShowTargetDistance = true;
	public float TargetWarningDistance = 100f;
	public float BriefingOffSpeed = 10f;
	public String MissionDescription = String.Empty;
	
	float OldHealth = 100;
	public float Health = 100;
	public float DamageFactor = 0.1f;
	
	/// <summary>
	/// GameTime second up to which MissionDescription replaces the HUD. It starts at 1000, so the
	/// briefing stays until movement hides it or another message replaces it.
	/// </summary>
	int MessageTime = 1000;
	
	bool IsBriefingVisible = true;
	
	public static int Difficulity = 2;
	/// <summary>
	/// Static flag: 1 in play, 0 once the player sank below SeaLevel, 2 while a replay or menu load
	/// is starting.
	/// </summary>
	public static int PlayerIsAlive = 1;
	

	static int SoundStatus = 1;

	void UpdateSoundLevel(){
		// Reads the saved switch with 1 as the default; any other stored value leaves the listener
		// volume as it was.
		SoundStatus = PlayerPrefs.GetInt("SoundSwitch",1);
		if (SoundStatus == 0)
			AudioListener.volume = 0f;
		if (SoundStatus == 1)
			AudioListener.volume = 1f;

		Debug.Log ("!!!!!!!! SOUND SET "+SoundStatus);
	}

	// Use this for initialization
	void Start () {
		PlayerIsAlive = 1;

		// Time.timeScale is global, so a near-zero value left by a pause menu would otherwise
		// carry into this scene.
		Time.timeScale = 1.0f;
		
		NegativeHits = 0;
		MissionStatus = 0;
		MenuIndex = 0;
		GameTime = 0;
		GameTimeFloat = 0;
		
		CurrentCheckpoint = 0;

		StartTime = DateTime.Now;
		
		if (TimeLimit > 0)
			IsTimeLimited = 1;
				
		LastMission = PlayerPrefs.GetInt("LastMission",0);
		LastLevel = PlayerPrefs.GetInt("LastLevel",0);

		Difficulity = PlayerPrefs.GetInt("Difficulity",2) ;
		
		// Shows only the marker at index 0 and makes it the distance target.
		UpdateCheckpoints();

		UpdateSoundLevel();

		// Widths under 640 pick GuiFontSize[0] and widths over 1000 pick [2]. For example, a
		// screen 800 pixels wide gets [1] with 28-pixel line steps. This only happens if exactly
		// three fonts are set.
		if (GuiFontSize.Length == 3){
			if (Screen.width < 640){
				BigTextStyle.font = GuiFontSize[0];
				CenteredLabelStyle.font = GuiFontSize[0];
				MenuButtonStyle.font = GuiFontSize[0];
				FontOffset = 18;
			}
			else if (Screen.width > 1000){
				BigTextStyle.font = GuiFontSize[2];
				CenteredLabelStyle.font = GuiFontSize[2];
				MenuButtonStyle.font = GuiFontSize[2];
				FontOffset = 37;
			}
			else{
				BigTextStyle.font = GuiFontSize[1];
				CenteredLabelStyle.font = GuiFontSize[1];
				MenuButtonStyle.font = GuiFontSize[1];
				FontOffset = 28;
			}
						
		}

		

		Debug.Log ("Difficulity level: "+Difficulity);
		Debug.Log ("Original damage factor: "+DamageFactor);
		Debug.Log ("Original time limit: "+TimeLimit);

		// Easy
		if (Difficulity == 1){
			// Easy: factor 0.1 and 60 s become 0.01 and 120 s.
			DamageFactor *= 0.1f;
			Debug.Log ("New damage factor: "+DamageFactor);
			TimeLimit *= 2;
			Debug.Log ("New time limit: "+TimeLimit);
		}
		
		// Medium
		if (Difficulity == 2){
			// Medium: factor 0.1 and 60 s become 0.05 and 72 s. Any other Difficulity value keeps
			// the scene's values.
			DamageFactor *= 0.5f;
			Debug.Log ("New damage factor: "+DamageFactor);
			TimeLimit *= 1.2f;
			Debug.Log ("New time limit: "+TimeLimit);
		}
		
		Debug.Log("Start level Again--- M: "+ LastMission+" L: "+LastLevel+"----------------------");
	}
	
	public void ArrivedAtFinishPoint(){
		// Completes only when the mission requires the finish point and the points target is met;
		// otherwise arrival does nothing.
		if ((RequiresArrivalAtFinishPoint == 1) && (MissionCurrentValue>=MissionRequiredValue))
			FinalizeLevel();
	}


	
	
	public void OnCheckpoint(int i, String Text, int Function, bool RequiresStop){
		Debug.Log ("On Checkpoint");

		// Stored before the order check, so a rejected stop-required checkpoint can be retried
		// from Update.
		LastCheckpoint = i;
		LastText = Text;
		LastFunction = Function;
		LastRequiresStop = RequiresStop;

		// Only the next index, or -1, passes; with CurrentCheckpoint 2, only 3 is accepted.
		// Accepting -1 makes 0 the next needed index and shows no marker.
		if ((i != CurrentCheckpoint+1) && (i != -1)){
			Debug.Log ("Not a correct checkpoint:");
			Debug.Log ("This is checkpoint = "+i);
			Debug.Log ("Needed checkpoint = "+(CurrentCheckpoint+1));
			return;
		}


		// Arriving faster than 3 units per second only flashes "Stop" for about a second, and the
		// checkpoint is not accepted.
		if ((RequiresStop) && (PlayerSpeed > 3)){
			MessageTime = GameTime+1;
			MissionDescription = "Stop";
			return;
		}

			
		Debug.Log ("DISPLAY TEXT Checkpoint "+i+"/"+Checkpoints.Length);
				
		// For example, at GameTime 10 a 40-character text stays until second 14 (10 + 2 + 40/15
		// with integer division).
		MessageTime = GameTime+2+(Text.Length / 15);
		MissionDescription = String.Empty;

		// Checkpoint 3 of 5 is prefixed with "3/5" on its own line; index 0 gets no counter.
		if (i > 0){
			MissionDescription = i+"/"+Checkpoints.Length+"\n";
		}

		MissionDescription += Text;
		
		CurrentCheckpoint = i;

		Debug.Log ("Set CURR Checkpoint to "+i+"/"+Checkpoints.Length);
		
		// Function 0 completes the mission and 3 fails it; other values only advance the
		// checkpoint.
		if (Function == 0) FinalizeLevel();

		if (Function == 3) FailLevel("Wrong way");
		
		
		UpdateCheckpoints();
	}
	
	public void UpdateCheckpoints(){
		Debug.Log("Update checkpoints");
		
		// Hides every marker, then shows only the one at CurrentCheckpoint and takes its position
		// as the target. An index outside the array shows none and keeps the old target.
		for (int i=0;i<Checkpoints.Length ;i++){
			Checkpoints[i].renderer.enabled = false;
			Debug.Log ("Checkpoint "+i+") "+Checkpoints[i].transform.position);
			if (i == CurrentCheckpoint) {
				Checkpoints[i].renderer.enabled = true;
				TargetPos = Checkpoints[i].transform.position;
			}
			
		}
		
	}

	
	
	public void FinalizeLevel(){
		// Only the first outcome counts. After a finish, a completed fail or a replay start, later
		// calls return here.
		if (MissionStatus != 0) return;

		// MenuIndex 1 also stops the game clock in Update.
		MenuIndex = 1;
		MissionStatus = 1;
		
				
		Debug.Log("Finalizelevel - M: "+LastMission);
		
		// Per-mission key holding the highest unlocked level, 1 by default; mission 3 gives
		// "Mission03".
		String MissionDef = "Mission"+LastMission.ToString("00");
		int ReachedLevel = PlayerPrefs.GetInt(MissionDef,1);
		Debug.Log("LastLevel: " +LastLevel);
		Debug.Log("ReachedLevel: " +ReachedLevel);
		Debug.Log("MissionDef: " +MissionDef);
		
		// Only raises the stored level: finishing level 4 with 2 stored saves 5, while replaying
		// an earlier level saves nothing.
		if (LastLevel+1 > ReachedLevel )
		{
			PlayerPrefs.SetInt(MissionDef,LastLevel+1);
			Debug.Log("SetTo: " +(LastLevel+1));
		}
	}

	IEnumerator FailLevelDelay(float delay) {
		Debug.Log("Fail Wait")	;     
      	yield return new WaitForSeconds(delay);
		// A finish, replay or quit during the wait stands.
		if (MissionStatus != 0) yield break;
		
		Debug.Log("Fail Now")	;     
		
		MenuIndex = 1;
		MissionStatus = 2;
		Debug.Log("Faillevel - M: "+LastMission);		
		
	}	


	/// <summary>
	/// The fail message shows at once while the menu appears after two seconds. MissionStatus stays
	/// 0 during that wait, so a later FailLevel only sets the message again.
	/// </summary>
	public void FailLevel(String Description){
		if (MissionStatus != 0) return;
	
		// IsFailing is never cleared, so at most one delayed fail starts per scene.
		if (!IsFailing) StartCoroutine(FailLevelDelay(2.0f));
		IsFailing = true;
				
		MissionDescription = Description;
		
		// Keeps the reason on screen through the two-second wait.
		MessageTime = GameTime+10;
	}
	
	public void ShowMessage(String Text){
		MissionDescription = Text;
		// Adds one second per 20 characters, so a 45-character text at GameTime 5 stays until
		// second 8.
		MessageTime = GameTime+(1+Text.Length / 20);
	}
	
	public void AddValue(int Value){
		MissionCurrentValue += Value;
		Debug.Log("MissionValue: " + MissionCurrentValue);
		
		// When a finish point is required, completion is left to ArrivedAtFinishPoint.
		if ((RequiresArrivalAtFinishPoint == 0) && (MissionCurrentValue >= MissionRequiredValue)){
			
			FinalizeLevel();			
		}
	}

	
	
	void OnPauseGame()
	{
		paused = true;
	}
	
	
	void OnResumeGame()
	{
		paused = false;
	}
	
	public void AddHit(int Value){
		MissionNegativeValue += Value;
		Debug.Log("MissionNegativeValue: " + MissionNegativeValue);
		
		// An allowed count of 0 fails on the first hit; an allowed count of 3 fails on the third.
		if (MissionNegativeValue >= MissionAllowedNegativeValue){
			
			FailLevel("Too many negative hits");			
		}
	}
	
	public void HitEnemy(float Value){
		// Value arrives negative from PlayerDamage and is scaled by the difficulty-adjusted
		// factor. Impact speed 10 gives -60, and times 0.05 on Medium that removes 3 points.
		EnemyHealthX += (Value *DamageFactor);
		
		Debug.Log("EnemyHealth: " + EnemyHealthX);
		
		if (EnemyHealthX <= 0){
			// Clamped to 0, so the HUD's above-zero check drops the enemy line.
			EnemyHealthX = 0;
			FinalizeLevel();			
		}
		
		
	}

	public void AddHealth(float Value){
		// Missions without health ignore damage entirely.
		if (!IsHealthUsed) return;

		OldHealth = Health;
		Health += (Value*DamageFactor);
		
		Debug.Log("Health: " + Health);
		// A message appears only when this call crosses a threshold, and 25 wins if one hit
		// crosses both. For example, 60 minus 20 gives 40 and shows "Medium damage".
		if (OldHealth > 25 && Health <= 25){
			
			MessageTime = GameTime+2;
			MissionDescription = "Heavy damage\nHealth: " + Health.ToString("0") + "%";
		}
		else if (OldHealth > 50 && Health <= 50){
						
			MessageTime = GameTime+2;
			MissionDescription = "Medium damage\nHealth: " + Health.ToString("0") + "%";
		}
		
		if (Health <= 0 && IsHealthUsed){
			Health = 0;
			FailLevel("Total damage");			
		}


	}

	public void UpdatePlayerPos(float x,float y,float z){
		OldPlayerPos = PlayerPos;
		PlayerPos = new Vector3(x, y, z);
		
		// Distance since the previous call divided by this frame's delta, which assumes one call
		// per frame; 0.5 units in 0.02 s gives 25.
		PlayerSpeed = Vector3.Magnitude(OldPlayerPos - PlayerPos) / Time.deltaTime;
		
		// After the first second, reaching BriefingOffSpeed ends the briefing at once by setting
		// MessageTime to now.
		if ((IsBriefingVisible) && (GameTime > 1) && (PlayerSpeed >= BriefingOffSpeed)) {
			Debug.Log("HIDE BRIEFING");
			IsBriefingVisible = false;
			MessageTime = GameTime; 			
		}

		if (y < SeaLevel){
			// The static flag makes the sink sound and the fail happen once, even though every
			// later underwater position passes the check.
			if (PlayerIsAlive == 1) {
				PlayerIsAlive = 0;
				
				Debug.Log ("You sleep with fishes");
				
				if (Sound != null){
					AudioSource.PlayClipAtPoint(Sound, Camera.main.transform.position);				
				}
				
				FailLevel(TextBelowSeaLevel);
			}
		}



		
	}
	
	public int GetMenuIndex(){
		return MenuIndex;
	}
	
	IEnumerator MyLoadLevel(float delay, String level) {
		Debug.Log("Wait")	;     
      	yield return new WaitForSeconds(delay);
		
		Debug.Log("Loadlevel")	;     
		PlayerIsAlive = 1;
		Application.LoadLevel(level);
		
	}		


	IEnumerator MyShowMenu(float delay, String level) {
			
		yield return new WaitForSeconds(delay);
		
		
		Time.timeScale = 0.0001f;

	}		

	IEnumerator MyReload(float delay, String level) {
			
			
		yield return new WaitForSeconds(delay);
		PlayerIsAlive = 2;
		Application.LoadLevel(Application.loadedLevel);		
		PlayerIsAlive = 1;
		Time.timeScale = 1.0f;
	}		

	public void DoSomething(){
		NegativeHits+=1;
	}
	
	// Update is called once per frame
	void Update () {
		// The clock stops while the menu is up, so paused and end screens don't use up the time
		// limit.
		if (MenuIndex != 1)
			GameTimeFloat += Time.deltaTime;
		GameTime = (int)GameTimeFloat;
		
		// With TimeLimit 72, "Time's up!" fires once 72 whole seconds have passed; repeat calls
		// during the fail wait only refresh the message.
		TimeRemain = (int)TimeLimit - GameTime;
		
		if ((MissionStatus == 0) && (IsTimeLimited == 1) && (TimeRemain <= 0)){
			FailLevel("Time's up!");	
		}

		if (Checkpoints.Length > 0){
			OldTargetDistance = TargetDistance;		
			// Zeroing y on both points makes this a ground-plane distance.
			TargetDistance = Vector3.Distance(new Vector3(PlayerPos.x,0,PlayerPos.z),new Vector3(TargetPos.x,0,TargetPos.z));

			// Once accepted, the same checkpoint fails the order check, so this retry stops having
			// an effect.
			if ((LastCheckpoint > 0) && (LastRequiresStop) && (PlayerSpeed < 1) && (TargetDistance < TargetSize))
				OnCheckpoint (LastCheckpoint, LastText, LastFunction, LastRequiresStop);

			// Warns only on the frame the distance crosses inward past TargetWarningDistance, and
			// only when no other message is showing.
			if ((GameTime > MessageTime)&&  (OldTargetDistance > TargetWarningDistance) && (TargetDistance <= TargetWarningDistance)){
				MessageTime = GameTime+2;
				MissionDescription = "Approaching target";					
			}
		}
				
		// Escape toggles the pause menu only during play. Pausing drops the time scale near zero
		// and mutes audio, and resuming restores the volume from the switch value read in Start.
		if ((MissionStatus ==0) && (Input.GetKeyDown(KeyCode.Escape))){
			if (MenuIndex == 0) 
				MenuIndex = 1;
			else
				MenuIndex = 0;
			
			if (MenuIndex == 1){
				Time.timeScale = 0.0001f;
				AudioListener.volume = 0;
			}
			else{
				Time.timeScale = 1.0f;
				if (SoundStatus == 0)
					AudioListener.volume = 0f;
				if (SoundStatus == 1)
					AudioListener.volume = 1f;
			}
		}
	
		// On the first frame the object's scene name is shown as a message, then it is renamed
		// "_Main", the name other scripts search for.
		if (gameObject.name != "_Main") {
			ShowMessage(gameObject.name);
			gameObject.name = "_Main";
		}
		
				
		// Mirrors MissionStatus, MenuIndex and the points in the object's scale every frame.
		gameObject.transform.localScale = new Vector3(MissionStatus,MenuIndex,MissionCurrentValue);
	}
	
	
		
	
	/// <summary>
	/// Converts screen fractions to pixels; (0.5, 0.5, 0.25, 0.1) on 800×600 gives x 400, y 300,
	/// 200 wide and 60 high.
	/// </summary>
	Rect ScrRect (float x, float y, float wd, float ht) {
     	return new Rect (x * Screen.width, y * Screen.height, wd * Screen.width, ht * Screen.height);
	}
	
	IEnumerator ReplayNow()
    {
		MissionStatus = 3; // Menus off
		
		Debug.Log("Replay Wait")	;     
		// WaitForSeconds counts scaled time, so at the pause scale of 0.0001 the 0.1 s wait would
		// last about 1000 s; restoring 1 first keeps it short.
		Time.timeScale = 1.0f;
        yield return new WaitForSeconds(0.1f);
		PlayerIsAlive = 2;
		Debug.Log("Replay Now")	;     

        Application.LoadLevel(Application.loadedLevel);
		PlayerIsAlive = 1;

    }

	IEnumerator MainMenuNow()
    {
		MissionStatus = 3; // Menus off
		Debug.Log("Menu Wait")	;     
		Time.timeScale = 1.0f;
        yield return new WaitForSeconds(0.1f);
		PlayerIsAlive = 2;
		Debug.Log("Menu Now")	;     
		Application.LoadLevel("MainMenu");
		PlayerIsAlive = 1;

    }

	IEnumerator QuitNow()
    {
		
		// Status 4 makes OnGUI show the thank-you screen during the short wait.
		MissionStatus = 4;
		Debug.Log("Quit Wait")	;     
		Time.timeScale = 1.0f;
        yield return new WaitForSeconds(0.1f);
        Application.Quit();

    }
	
	void OnGUI(){


		// Loading and quitting screens take precedence over the HUD and the menu.
		if (MissionStatus == 3){ 
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), texture, ScaleMode.StretchToFill, true);
		
			GUI.Label (new Rect (0, Screen.height*0.35f, Screen.width, 80), "Please wait...", CenteredLabelStyle);	

		}

		else if (MissionStatus == 4){ 
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), texture, ScaleMode.StretchToFill, true);
		
			GUI.Label (new Rect (0, Screen.height*0.35f, Screen.width, 80), "Thank you for playing DutyDriver!", CenteredLabelStyle);	

		}
		
	
		else if (MenuIndex == 0){
			
			// An active message replaces the stat lines; otherwise each enabled stat is stacked
			// one FontOffset below the previous one.
			if (GameTime < MessageTime){				
				GUI.Label(new Rect(Screen.width*0.1f,0,Screen.width*0.8f,Screen.height),MissionDescription, CenteredLabelStyle);
			}
			else{
				int CurrentPosY = 0;
				
				if (IsTimeLimited == 1){
					// Clamped so an expired limit reads 0 instead of a negative number.
					if (TimeRemain<0) TimeRemain = 0;
					GUI.Label(new Rect (3, CurrentPosY, 300, 300), "Time: "+TimeRemain.ToString("0")+" s", BigTextStyle);
					CurrentPosY += FontOffset;
				}
				
				if (MissionRequiredValue > 0){
					GUI.Label(new Rect(3,CurrentPosY,300,300),"Points: "+MissionCurrentValue+"/"+MissionRequiredValue, BigTextStyle);  
					CurrentPosY += FontOffset;
				}			
				
				if(MissionAllowedNegativeValue > 0){
					GUI.Label(new Rect(3,CurrentPosY,300,300),"Hits: "+MissionNegativeValue+"/"+MissionAllowedNegativeValue, BigTextStyle); 
					CurrentPosY += FontOffset;
				}
				
				if(IsHealthUsed){
					GUI.Label(new Rect(3,CurrentPosY,300,300),"Health: "+Health.ToString("0") +"%", BigTextStyle);  
					CurrentPosY += FontOffset;
				}
				
				if (EnemyHealthX > 0){
					GUI.Label(new Rect(3,CurrentPosY,300,300),"Enemy: "+EnemyHealthX.ToString("0")+"%", BigTextStyle);  
					CurrentPosY += FontOffset;
				}
				
				
				
				if ((ShowTargetDistance)&&(Checkpoints.Length>0)){
					GUI.Label(new Rect (3, CurrentPosY, 300, 300), "Target: "+TargetDistance.ToString("0")+"m", BigTextStyle);
					CurrentPosY += FontOffset;
				}
			}
		}
		
		else if ((MenuIndex == 1)||(MissionStatus == 1)||(MissionStatus == 2)){
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), texture, ScaleMode.StretchToFill, true);
			
			// Buttons are square and sized from screen width: each is a quarter of the width,
			// centred at 25%, 50% and 75%. At width 800 they are 200 pixels wide with left edges
			// at 100, 300 and 500.
			float ButtonSize = 0.125f;
			if ((MissionStatus == 0)||(MissionStatus == 2)||(MissionStatus == 1)){

				if(MissionStatus == 1)
					GUI.Label (new Rect (0, Screen.height*0.12f, Screen.width, 50), "Mission "+LastMission+" Level  "+LastLevel+ " completed!", CenteredLabelStyle);
						
				if(MissionStatus == 2)
					GUI.Label (new Rect (0, Screen.height*0.12f, Screen.width, 50), "Mission "+LastMission+" Level  "+LastLevel+ " failed!", CenteredLabelStyle);

					if (GUI.Button(new Rect (Screen.width*(0.25f-ButtonSize),Screen.height*(0.38f-ButtonSize),Screen.width*2*ButtonSize,Screen.width*(2*ButtonSize)),"Replay", MenuButtonStyle)){
						PlayerIsAlive = 2;
						StartCoroutine(ReplayNow());	
					}
					// After completion the middle button reads "Next", but either label runs
					// MainMenuNow.
					string m = "Menu";
					if(MissionStatus == 1)
					m = "Next";

					if (GUI.Button(new Rect (Screen.width*(0.5f-ButtonSize),Screen.height*(0.38f-ButtonSize),Screen.width*2*ButtonSize,Screen.width*(2*ButtonSize)),m, MenuButtonStyle)){
						PlayerIsAlive = 2;
						AudioListener.volume = 0;
						StartCoroutine(MainMenuNow());			
					}
						
					if (GUI.Button(new Rect (Screen.width*(0.75f-ButtonSize),Screen.height*(0.38f-ButtonSize),Screen.width*2*ButtonSize,Screen.width*(2*ButtonSize)),"Quit", MenuButtonStyle)){
						Time.timeScale =1.0f;
						AudioListener.volume = 0;
						StartCoroutine(QuitNow());			
					}

			}			
			
		}
	}
}
