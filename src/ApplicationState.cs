/*
 * Keeps the chosen game mode and level on a Singleton instance other scripts read, plus flags that
 * switch in-app purchase, rate popup and Google Games features.
 */
using UnityEngine;
using BelvaTo;

/// <summary>
/// Class to share state between various game objects.
/// </summary>
public class ApplicationState : Singleton<ApplicationState> {
	public enum GameMode {SOFTCORE, HARDCORE}
	public enum Level {GREENFIELD, DESERTSTORM, SNOWONFIRE}
	
	public static readonly bool HAS_IN_APP = true;
	public static readonly bool SHOW_RATE_POPUP = true;
	public static readonly bool USING_GOOGLE_GAMES = true;

	public static ApplicationState Instance {
		get { 
			return (ApplicationState) mInstance; 
		}
		
		set { 
			mInstance = value; 
		}
		
	}
	
	public GameMode gameMode;
	public Level level;
	
}
