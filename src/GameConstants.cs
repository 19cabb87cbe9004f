/// <summary>
/// Collects the string keys used with PlayerPrefs and a group of numbered int constants, all static
/// so any script can read them without an instance. Keys such as levelNumber and levelStar are
/// joined with a number by string concatenation to form per-level keys. Because the key text is
/// part of the saved data, changing a value makes values saved under the old text unreachable.
/// </summary>
public class GameConstants{

    /// <summary>
    /// Plain static string fields can be reassigned at runtime, unlike the static readonly ones
    /// below. Reassigning one changes the key that every later PlayerPrefs call uses.
    /// </summary>
    public static string isCoinsGiven="IsCoinsGiven";

    public static string gameMode="GameMode";
    public static string soundStatus="SoundStatus";
    public static string musicStatus="MusicStatus";
    public static string totalCoins="TotalCoins";
    public static string ticketTutorial="ticketTutorial";
    public static string stampTutorial="StampTotorial";
    public static string stampClickTutorial="StampClickTutorial";
    public static string pressTotalForTicketMode="PressTotalForTicketMode";
    public static string resturenItemToturial="ResturentItemTotrila";
    public static string gamePlayNumber="GamePlayNumber";
    public static string starsOfGamePlay="StarsOfGamePlay";
    public static string currentLevelOfCategoryNumber="CurrentLevelOfCategoryNumber";
    public static string unlockCrediteCardMachine="unlockedCrediteCardMachine";
    public static string unlockScannerMachine="unlockedScannerMachine";
    public static string unlockScanningMachine="unlockedMobileScanningMachine";
    public static string tutorialStatus="TutorialStatus";
    public static string isRobotDialogueShown="isRobotDialogueShown";
    public static string isCandyDialogueShown="isCandyDialogueShown";
    public static string rateUsDialogueStatus="rateUsStatusDialogue";

    public static readonly string isRemoveAds="isAdsRemoved";
    public static readonly string isunlockAll="isunlockAll";
    public static readonly string stateOfPlayer="State";



	/// <summary>
	/// Values run from 1 to 19 with no gaps or repeats. They are readonly rather than const, so C#
	/// will not accept them where it needs a compile-time constant, such as a switch case label.
	/// </summary>
	public static readonly int sitFront=1;
	public static readonly int sitRight=2;
	public static readonly int sitBack=3;
	public static readonly int readingLeft=4;
	public static readonly int readingFront=5;
	public static readonly int readingBack=6;
	public static readonly int readingRight=7;
	public static readonly int walkFront=8;
	public static readonly int walkLeft=9;
	public static readonly int walkRight=10;
	public static readonly int walkDown=11;
	public static readonly int idleFront=12;
	public static readonly int idleBack=13;
	public static readonly int idleLeft=14;
	public static readonly int idleRight=15;
	public static readonly int idleSitRight=16;
	public static readonly int idleSitLeft=17;
	public static readonly int idleSitFront=18;
	public static readonly int idleSitBack=19;



	/// <summary>
	/// Has no initializer, so it holds 0, the default for int. It is the only member of this group
	/// with that value.
	/// </summary>
	public static readonly int sitLeft;

    public static string removeAdsPreferences="removeadsPreference";
    public static string unlockEverythingPreferences="unlockEverythingPreference";

    public static string coinPackOf100Preferences="coins100Preference";
    public static string coinPackOf300Preferences="coins300Preference";
    public static string coinPackOf700Preferences="coins700Preference";
    public static string coinPackOf1500Preferences="coins1500Preference";

    public static string removeAds = "com.melrovik.chef.cooking.game.my.restaurant.removeads";
    public static string unlockEverything = "com.melrovik.chef.cooking.game.my.restaurant.unlockeverything";
    public static string coinPackOf300 = "com.melrovik.chef.cooking.game.my.restaurant.coins300";
    public static string coinPackOf1000 = "com.melrovik.chef.cooking.game.my.restaurant.coins1000";
    public static string coinPackOf1500 = "com.melrovik.chef.cooking.game.my.restaurant.coins1500";
    public static string checkForWatchVideo = "CheckForRewardedVideo";

    /// <summary>
    /// Levels appends the level number to this key, so level 3's stars are saved under
    /// StarsOfLevel3.
    /// </summary>
    public static readonly string levelStar="StarsOfLevel";
    public static readonly string shouldLevelScreenActive="ShouldLevelScreenActive";
    public static readonly string scrolValueConstant="ScrolValueConstant";

    
    
    /// <summary>
    /// Used in two ways. On its own it stores the selected level, which LevelManager reads as an
    /// index into its level array. With a number appended it flags a level as unlocked, for example
    /// LevelNumber1, which Levels.playAnimations always sets to 1.
    /// </summary>
    public static readonly string levelNumber="LevelNumber";
    /// <summary>
    /// Levels.selectLevel appends the level number to this key, and to the next key it appends the
    /// level number followed by the position. Level 3 with two items writes LevelNumberItemUnlock3
    /// = 2, then LevelNumberItemUnlockIndex30 and LevelNumberItemUnlockIndex31.
    /// </summary>
    public static readonly string levelNumberItemUnlock="LevelNumberItemUnlock";
    public static readonly string levelNumberItemUnlockIndex="LevelNumberItemUnlockIndex";
    public static readonly string timerOfLEvel ="TimeOfSelectedLEvel";
    public static readonly string selectedLevelTimeOfCustomer ="SelectedLevelTimeOfCustomer";
    public static readonly string selectedLevelTargetCustomers ="SelectedLevelTargetCustomers";
    public static readonly string selectedLevelTotalCustomers ="SelectedLevelTotalCustomers";
    public static readonly string categoryNumber = "NumberForGiveDataToGP";
    public static readonly string modeNumber="EnvoinmentEffectNumber";
    public static readonly string adsCounter="AdsCounter";
    public static readonly string dialogueCounter="DialogueCounter";
    public static readonly string totalScore="TotalScore";
    public static readonly string Decoration="Decoaration_";

}
