/*
 * Slides the main menu page's widgets into and out of view with iTween. ShowMainPageNow and
 * ShowMainPage first set the message badge, then enable the VirtualHider collider. For each child
 * they snap it to an off-screen point and tween it 500 design units to its resting place:
 * ShowMainPageNow starts every tween at once, and ShowMainPage staggers them with delays. One
 * tween per show carries an onComplete that calls MoveGameMainPageComplete, which disables that
 * collider again. HideMainPageNow runs the reverse slides with no callback, and all positions are
 * design coordinates multiplied by screen_X_Ratio_Pos or screen_Y_Ratio_Pos and written through
 * the shared posX and posY members.
 */
using UnityEngine;

public partial class UIControler : MonoBehaviour {
	
	/// <summary>
	/// Shows the page with every slide starting at once. Only GetCoin, MoreGames and the two logos
	/// are looked up with a null check. The other children, and MessageCenter/NewTip, must exist,
	/// or the .gameObject or .renderer access throws.
	/// </summary>
	public void ShowMainPageNow () {
		// && binds tighter than ||, so the badge is hidden when messages were pressed and none is
		// new, or whenever HaveEmptyMessage is true. For example, pressed, no new message and not
		// empty gives hidden; not pressed and not empty gives shown.
		if (Game.gameDataManager.MessagePressed() && !Game.gameDataManager.HaveNewMessage() || Game.gameDataManager.HaveEmptyMessage()){
			gameMainPage.transform.FindChild("MessageCenter/NewTip").renderer.enabled = false;
		}else{
			gameMainPage.transform.FindChild("MessageCenter/NewTip").renderer.enabled = true;
		}
		// In English the whole MessageCenter branch is deactivated, including its badge. The steps
		// below still position and tween it, and nothing in this file activates it again.
		if (Game.systemLanguage == SystemLanguage.English){

			gameMainPage.transform.FindChild("MessageCenter").gameObject.SetActiveRecursively(false);
		}
		
		// iTween.Stop() with no arguments stops every tween in the scene, so slides left over from
		// an earlier show or hide cannot keep moving the objects repositioned below.
		iTween.Stop();
		// Turned on before any slide starts; only the onComplete callback on the last tween turns
		// it off, so the collider stays enabled for the whole entry animation.
		gameMainPage.transform.FindChild("VirtualHider").collider.enabled = true;
		GameObject tmpObj;
		if(gameMainPage.transform.FindChild("GetCoin") != null){
			tmpObj = gameMainPage.transform.FindChild("GetCoin").gameObject;
			// Each block follows one pattern: snap to the off-screen start, keep the current z,
			// then MoveTo the rest point. Here GetCoin starts at 760·r and ends at 260·r, a 500·r
			// slide to the left, where r is screen_X_Ratio_Pos.
			posX = 760*screen_X_Ratio_Pos;
			posY = 35 *screen_Y_Ratio_Pos;
			tmpObj.transform.position = new Vector3(posX, posY, tmpObj.transform.position.z);
			posX = 260*screen_X_Ratio_Pos;
			posY = 35 *screen_Y_Ratio_Pos;
			// Durations are multiplied by Time.timeScale; at a timeScale of 1 this slide lasts 0.3
			// s.
			iTween.MoveTo(tmpObj, iTween.Hash("position", new Vector3(posX, posY, tmpObj.transform.position.z), "time", 0.3f*Time.timeScale, "easetype", iTween.EaseType.linear));
		}
		
		if(gameMainPage.transform.FindChild("MoreGames") != null){
			tmpObj = gameMainPage.transform.FindChild("MoreGames").gameObject;
			// MoreGames keeps its x and drops from 974 to 474 times the y ratio.
			posX = -202*screen_X_Ratio_Pos;
			posY = 974 *screen_Y_Ratio_Pos;
			tmpObj.transform.position = new Vector3(posX, posY, tmpObj.transform.position.z);
			posX = -202*screen_X_Ratio_Pos;
			posY = 474 *screen_Y_Ratio_Pos;
			iTween.MoveTo(tmpObj, iTween.Hash("position", new Vector3(posX, posY, tmpObj.transform.position.z), "time", 0.3f*Time.timeScale, "easetype", iTween.EaseType.linear));
		}

		if(gameMainPage.transform.FindChild("mainPageLogo") != null){
			tmpObj = gameMainPage.transform.FindChild("mainPageLogo").gameObject;
			// The logo stays at x 0 and descends 500 scaled units. Both logo variants get the same
			// motion, so whichever child exists is animated.
			posY = 780 *screen_Y_Ratio_Pos;
			tmpObj.transform.position = new Vector3(0, posY, tmpObj.transform.position.z);
			posY = 280 *screen_Y_Ratio_Pos;
			iTween.MoveTo(tmpObj, iTween.Hash("position", new Vector3(0, posY, tmpObj.transform.position.z), "time", 0.3f*Time.timeScale, "easetype", iTween.EaseType.linear));
		}

		if(gameMainPage.transform.FindChild("mainPageLogoEng") != null){
			tmpObj = gameMainPage.transform.FindChild("mainPageLogoEng").gameObject;
			posY = 780 *screen_Y_Ratio_Pos;
			tmpObj.transform.position = new Vector3(0, posY, tmpObj.transform.position.z);
			posY = 280 *screen_Y_Ratio_Pos;
			iTween.MoveTo(tmpObj, iTween.Hash("position", new Vector3(0, posY, tmpObj.transform.position.z), "time", 0.3f*Time.timeScale, "easetype", iTween.EaseType.linear));
		}
		
		// From here on there is no null check: GameCenter, Options, MessageCenter, PlayerAvartar,
		// Start, Club and Achievements are required children. The three left-side buttons use 0.15
		// s, half the other durations.
		tmpObj = gameMainPage.transform.FindChild("GameCenter").gameObject;
		posX = -631*screen_X_Ratio_Pos;
		posY = -420 *screen_Y_Ratio_Pos;
		tmpObj.transform.position = new Vector3(posX, posY, tmpObj.transform.position.z);
		posX = -131*screen_X_Ratio_Pos;
		posY = -420 *screen_Y_Ratio_Pos;
		iTween.MoveTo(tmpObj, iTween.Hash("position", new Vector3(posX, posY, tmpObj.transform.position.z), "time", 0.15f*Time.timeScale, "easetype", iTween.EaseType.linear));
		
		tmpObj = gameMainPage.transform.FindChild("Options").gameObject;
		posX = -747*screen_X_Ratio_Pos;
		posY = -420 *screen_Y_Ratio_Pos;
		tmpObj.transform.position = new Vector3(posX, posY, tmpObj.transform.position.z);
		posX = -247*screen_X_Ratio_Pos;
		posY = -420 *screen_Y_Ratio_Pos;
		iTween.MoveTo(tmpObj, iTween.Hash("position", new Vector3(posX, posY, tmpObj.transform.position.z), "time", 0.15f*Time.timeScale, "easetype", iTween.EaseType.linear));
		
		tmpObj = gameMainPage.transform.FindChild("MessageCenter").gameObject;
		posX = -747*screen_X_Ratio_Pos;
		posY = -308 *screen_Y_Ratio_Pos;
		tmpObj.transform.position = new Vector3(posX, posY, tmpObj.transform.position.z);
		posX = -247*screen_X_Ratio_Pos;
		posY = -308 *screen_Y_Ratio_Pos;
		iTween.MoveTo(tmpObj, iTween.Hash("position", new Vector3(posX, posY, tmpObj.transform.position.z), "time", 0.15f*Time.timeScale, "easetype", iTween.EaseType.linear));
		
		tmpObj = gameMainPage.transform.FindChild("PlayerAvartar").gameObject;
		posX = -599*screen_X_Ratio_Pos;
		// Only the avatar's y is divided by ScaleRate, and posY is not changed before the tween,
		// so the avatar moves only horizontally.
		posY = -199 *screen_Y_Ratio_Pos/ ScaleRate;
		tmpObj.transform.position = new Vector3(posX, posY, tmpObj.transform.position.z);
		// The rest x depends on the character: -99·r for male and -150·r otherwise, so the slide
		// is 500·r or 449·r long.
		if (Game.gameDataManager.currentCharacter.isMale){
			posX = -99*screen_X_Ratio_Pos;
			iTween.MoveTo(tmpObj, iTween.Hash("position", new Vector3(posX, posY, tmpObj.transform.position.z), "time", 0.3f*Time.timeScale, "easetype", iTween.EaseType.linear));
		}else{
			posX = -150*screen_X_Ratio_Pos;
			iTween.MoveTo(tmpObj, iTween.Hash("position", new Vector3(posX, posY, tmpObj.transform.position.z), "time", 0.3f*Time.timeScale, "easetype", iTween.EaseType.linear));
		}

		tmpObj = gameMainPage.transform.FindChild("Start").gameObject;
		posX = 657*screen_X_Ratio_Pos;
		posY = -102 *screen_Y_Ratio_Pos;
		tmpObj.transform.position = new Vector3(posX, posY, tmpObj.transform.position.z);
		// posY is not reassigned for Start, Club and Achievements, so each tween reuses the y just
		// used for the snap.
		posX = 157*screen_X_Ratio_Pos;
		iTween.MoveTo(tmpObj, iTween.Hash("position", new Vector3(posX, posY, tmpObj.transform.position.z), "time", 0.3f*Time.timeScale, "easetype", iTween.EaseType.linear));
		
		tmpObj = gameMainPage.transform.FindChild("Club").gameObject;
		posX = 748*screen_X_Ratio_Pos;
		posY = -254 *screen_Y_Ratio_Pos;
		tmpObj.transform.position = new Vector3(posX, posY, tmpObj.transform.position.z);
		posX = 248*screen_X_Ratio_Pos;
		iTween.MoveTo(tmpObj, iTween.Hash("position", new Vector3(posX, posY, tmpObj.transform.position.z), "time", 0.3f*Time.timeScale, "easetype", iTween.EaseType.linear));
		
		tmpObj = gameMainPage.transform.FindChild("Achievements").gameObject;
		posX = 738*screen_X_Ratio_Pos;
		posY = -387 *screen_Y_Ratio_Pos;
		tmpObj.transform.position = new Vector3(posX, posY, tmpObj.transform.position.z);
		posX = 238*screen_X_Ratio_Pos;
		// Only this tween carries the callback. With no delays it ends at 0.3 s, together with the
		// other 0.3 s slides and after the 0.15 s ones.
		iTween.MoveTo(tmpObj, iTween.Hash("position", new Vector3(posX, posY, tmpObj.transform.position.z), "time", 0.3f*Time.timeScale, "easetype", iTween.EaseType.linear, "onComplete","MoveGameMainPageComplete","onCompleteTarget",gameObject));

		
	}
	
	/// <summary>
	/// Same layout and targets as ShowMainPageNow, but the slides are staggered with delays and the
	/// callback sits on Options instead of Achievements.
	/// </summary>
	public void ShowMainPage () {
		if (Game.gameDataManager.MessagePressed() && !Game.gameDataManager.HaveNewMessage() || Game.gameDataManager.HaveEmptyMessage()){
			gameMainPage.transform.FindChild("MessageCenter/NewTip").renderer.enabled = false;
		}else{
			gameMainPage.transform.FindChild("MessageCenter/NewTip").renderer.enabled = true;
		}
		if (Game.systemLanguage == SystemLanguage.English){
			gameMainPage.transform.FindChild("MessageCenter").gameObject.SetActiveRecursively(false);
		}
		
		iTween.Stop();
		// Each delay is delayParms times a step of 0.1, times Time.timeScale. At timeScale 1, the
		// logos, GetCoin and Start run 0–0.3 s; MoreGames and Club run 0.2–0.5; PlayerAvartar and
		// Achievements run 0.4–0.7; GameCenter runs 0.6–0.75; Options and MessageCenter run
		// 0.8–0.95.
		float delayParms = 2;
		gameMainPage.transform.FindChild("VirtualHider").collider.enabled = true;
		GameObject tmpObj;
		if(gameMainPage.transform.FindChild("GetCoin") != null){
			tmpObj = gameMainPage.transform.FindChild("GetCoin").gameObject;
			posX = 760*screen_X_Ratio_Pos;
			posY = 35 *screen_Y_Ratio_Pos;
			tmpObj.transform.position = new Vector3(posX, posY, tmpObj.transform.position.z);
			posX = 260*screen_X_Ratio_Pos;
			posY = 35 *screen_Y_Ratio_Pos;
			iTween.MoveTo(tmpObj, iTween.Hash("position", new Vector3(posX, posY, tmpObj.transform.position.z), "time", 0.3f*Time.timeScale, "easetype", iTween.EaseType.linear));
		}
		
		if(gameMainPage.transform.FindChild("MoreGames") != null){
			tmpObj = gameMainPage.transform.FindChild("MoreGames").gameObject;
			posX = -202*screen_X_Ratio_Pos;
			posY = 974 *screen_Y_Ratio_Pos;
			tmpObj.transform.position = new Vector3(posX, posY, tmpObj.transform.position.z);
			posX = -202*screen_X_Ratio_Pos;
			posY = 474 *screen_Y_Ratio_Pos;
			iTween.MoveTo(tmpObj, iTween.Hash("position", new Vector3(posX, posY, tmpObj.transform.position.z), "time", 0.3f*Time.timeScale, "easetype", iTween.EaseType.linear, "delay", delayParms*0.1f*Time.timeScale));
		}
		
		if(gameMainPage.transform.FindChild("mainPageLogo") != null){
			tmpObj = gameMainPage.transform.FindChild("mainPageLogo").gameObject;
			posY = 780 *screen_Y_Ratio_Pos;
			tmpObj.transform.position = new Vector3(0, posY, tmpObj.transform.position.z);
			posY = 280 *screen_Y_Ratio_Pos;
			// delayParms*0 gives a zero delay, the same timing as mainPageLogoEng and Start, which
			// pass no delay.
			iTween.MoveTo(tmpObj, iTween.Hash("position", new Vector3(0, posY, tmpObj.transform.position.z), "time", 0.3f*Time.timeScale, "easetype", iTween.EaseType.linear, "delay", delayParms*0*Time.timeScale));
		}
		
		if(gameMainPage.transform.FindChild("mainPageLogoEng") != null){
			tmpObj = gameMainPage.transform.FindChild("mainPageLogoEng").gameObject;
			posY = 780 *screen_Y_Ratio_Pos;
			tmpObj.transform.position = new Vector3(0, posY, tmpObj.transform.position.z);
			posY = 280 *screen_Y_Ratio_Pos;
			iTween.MoveTo(tmpObj, iTween.Hash("position", new Vector3(0, posY, tmpObj.transform.position.z), "time", 0.3f*Time.timeScale, "easetype", iTween.EaseType.linear));
		}
		
		// Starts last but one, at 0.6 s when timeScale is 1, and being a 0.15 s slide it still
		// ends before Options.
		tmpObj = gameMainPage.transform.FindChild("GameCenter").gameObject;
		posX = -631*screen_X_Ratio_Pos;
		posY = -420 *screen_Y_Ratio_Pos;
		tmpObj.transform.position = new Vector3(posX, posY, tmpObj.transform.position.z);
		posX = -131*screen_X_Ratio_Pos;
		posY = -420 *screen_Y_Ratio_Pos;
		iTween.MoveTo(tmpObj, iTween.Hash("position", new Vector3(posX, posY, tmpObj.transform.position.z), "time", 0.15f*Time.timeScale, "easetype", iTween.EaseType.linear, "delay", delayParms*0.3f*Time.timeScale));
		
		tmpObj = gameMainPage.transform.FindChild("Options").gameObject;
		posX = -747*screen_X_Ratio_Pos;
		posY = -420 *screen_Y_Ratio_Pos;
		tmpObj.transform.position = new Vector3(posX, posY, tmpObj.transform.position.z);
		posX = -247*screen_X_Ratio_Pos;
		posY = -420 *screen_Y_Ratio_Pos;
		// Options ends last, at 0.8 + 0.15 = 0.95 s at timeScale 1, with MessageCenter (switched off
		// in English). Its callback is what unblocks input, so taps wait until every slide has ended.
		iTween.MoveTo(tmpObj, iTween.Hash("position", new Vector3(posX, posY, tmpObj.transform.position.z), "time", 0.15f*Time.timeScale, "easetype", iTween.EaseType.linear, "onComplete","MoveGameMainPageComplete","onCompleteTarget",gameObject, "delay", delayParms*0.4f*Time.timeScale));
		
		tmpObj = gameMainPage.transform.FindChild("MessageCenter").gameObject;
		posX = -747*screen_X_Ratio_Pos;
		posY = -308 *screen_Y_Ratio_Pos;
		tmpObj.transform.position = new Vector3(posX, posY, tmpObj.transform.position.z);
		posX = -247*screen_X_Ratio_Pos;
		posY = -308 *screen_Y_Ratio_Pos;
		iTween.MoveTo(tmpObj, iTween.Hash("position", new Vector3(posX, posY, tmpObj.transform.position.z), "time", 0.15f*Time.timeScale, "easetype", iTween.EaseType.linear, "delay", delayParms*0.4f*Time.timeScale));
		
		tmpObj = gameMainPage.transform.FindChild("PlayerAvartar").gameObject;
		posX = -599*screen_X_Ratio_Pos;
		posY = -199 *screen_Y_Ratio_Pos/ ScaleRate;
		tmpObj.transform.position = new Vector3(posX, posY, tmpObj.transform.position.z);
		// Both branches use the same 0.4 s delay at timeScale 1; only the rest x differs.
		if (Game.gameDataManager.currentCharacter.isMale){
			posX = -99*screen_X_Ratio_Pos;
			iTween.MoveTo(tmpObj, iTween.Hash("position", new Vector3(posX, posY, tmpObj.transform.position.z), "time", 0.3f*Time.timeScale, "easetype", iTween.EaseType.linear, "delay", delayParms*0.2f*Time.timeScale));
		}else{
			posX = -150*screen_X_Ratio_Pos;
			iTween.MoveTo(tmpObj, iTween.Hash("position", new Vector3(posX, posY, tmpObj.transform.position.z), "time", 0.3f*Time.timeScale, "easetype", iTween.EaseType.linear, "delay", delayParms*0.2f*Time.timeScale));
		}
		
		tmpObj = gameMainPage.transform.FindChild("Start").gameObject;
		posX = 657*screen_X_Ratio_Pos;
		posY = -102 *screen_Y_Ratio_Pos;
		tmpObj.transform.position = new Vector3(posX, posY, tmpObj.transform.position.z);
		posX = 157*screen_X_Ratio_Pos;
		iTween.MoveTo(tmpObj, iTween.Hash("position", new Vector3(posX, posY, tmpObj.transform.position.z), "time", 0.3f*Time.timeScale, "easetype", iTween.EaseType.linear));
		
		tmpObj = gameMainPage.transform.FindChild("Club").gameObject;
		posX = 748*screen_X_Ratio_Pos;
		posY = -254 *screen_Y_Ratio_Pos;
		tmpObj.transform.position = new Vector3(posX, posY, tmpObj.transform.position.z);
		posX = 248*screen_X_Ratio_Pos;
		iTween.MoveTo(tmpObj, iTween.Hash("position", new Vector3(posX, posY, tmpObj.transform.position.z), "time", 0.3f*Time.timeScale, "easetype", iTween.EaseType.linear, "delay", delayParms*0.1f*Time.timeScale));
		
		tmpObj = gameMainPage.transform.FindChild("Achievements").gameObject;
		posX = 738*screen_X_Ratio_Pos;
		posY = -387 *screen_Y_Ratio_Pos;
		tmpObj.transform.position = new Vector3(posX, posY, tmpObj.transform.position.z);
		posX = 238*screen_X_Ratio_Pos;
		iTween.MoveTo(tmpObj, iTween.Hash("position", new Vector3(posX, posY, tmpObj.transform.position.z), "time", 0.3f*Time.timeScale, "easetype", iTween.EaseType.linear, "delay", delayParms*0.2f*Time.timeScale));

		
	}
	
	/// <summary>
	/// Called by iTween when the last entry tween completes (Achievements in ShowMainPageNow,
	/// Options in ShowMainPage). It lifts the input block. It
	/// also records any new message as seen, so the badge test in the show methods treats it as old
	/// the next time.
	/// </summary>
	public void MoveGameMainPageComplete(){
		gameMainPage.transform.FindChild("VirtualHider").collider.enabled = false;
		if (Game.gameDataManager.HaveNewMessage()){
			Game.gameDataManager.SaveNewMessage();
		}
	}
	
	/// <summary>
	/// Runs the slides in reverse: each child snaps to a point on screen and slides 500 scaled
	/// units outward, all at once. It sets no callback and leaves VirtualHider's collider as it is.
	/// </summary>
	public void HideMainPageNow () {
		// Besides halting the show slides, this cancels a pending MoveGameMainPageComplete from a
		// show still in progress, so the collider enabled by that show stays enabled.
		iTween.Stop();
		GameObject tmpObj;
		if(gameMainPage.transform.FindChild("GetCoin") != null){
			tmpObj = gameMainPage.transform.FindChild("GetCoin").gameObject;
			// GetCoin snaps to 260·r and slides right to 760·r over 0.3 s.
			posX = 260*screen_X_Ratio_Pos;
			posY = 35 *screen_Y_Ratio_Pos;
			tmpObj.transform.position = new Vector3(posX, posY, tmpObj.transform.position.z);
			posX = 760*screen_X_Ratio_Pos;
			iTween.MoveTo(tmpObj, iTween.Hash("position", new Vector3(posX, posY, tmpObj.transform.position.z), "time", 0.3f*Time.timeScale, "easetype", iTween.EaseType.linear));
		}
		
		if(gameMainPage.transform.FindChild("MoreGames") != null){
			tmpObj = gameMainPage.transform.FindChild("MoreGames").gameObject;
			// MoreGames snaps to x -158·r and rises from 474 to 974 times the y ratio, keeping
			// that x.
			posX = -158*screen_X_Ratio_Pos;
			posY = 474 *screen_Y_Ratio_Pos;
			tmpObj.transform.position = new Vector3(posX, posY, tmpObj.transform.position.z);
			posY = 974 *screen_Y_Ratio_Pos;
			iTween.MoveTo(tmpObj, iTween.Hash("position", new Vector3(posX, posY, tmpObj.transform.position.z), "time", 0.3f*Time.timeScale, "easetype", iTween.EaseType.linear));
		}
		
		if(gameMainPage.transform.FindChild("mainPageLogo") != null){
			tmpObj = gameMainPage.transform.FindChild("mainPageLogo").gameObject;
			posY = 280 *screen_Y_Ratio_Pos;
			tmpObj.transform.position = new Vector3(0, posY, tmpObj.transform.position.z);
			posY = 780 *screen_Y_Ratio_Pos;
			iTween.MoveTo(tmpObj, iTween.Hash("position", new Vector3(0, posY, tmpObj.transform.position.z), "time", 0.3f*Time.timeScale, "easetype", iTween.EaseType.linear));
		}
		
		if(gameMainPage.transform.FindChild("mainPageLogoEng") != null){
			tmpObj = gameMainPage.transform.FindChild("mainPageLogoEng").gameObject;
			posY = 280 *screen_Y_Ratio_Pos;
			tmpObj.transform.position = new Vector3(0, posY, tmpObj.transform.position.z);
			posY = 780 *screen_Y_Ratio_Pos;
			iTween.MoveTo(tmpObj, iTween.Hash("position", new Vector3(0, posY, tmpObj.transform.position.z), "time", 0.3f*Time.timeScale, "easetype", iTween.EaseType.linear));
		}
		
		// Uses the same required children as the show methods. The left buttons slide left by
		// 500·r in 0.15 s, and the right-side ones slide right by 500·r in 0.3 s.
		tmpObj = gameMainPage.transform.FindChild("GameCenter").gameObject;
		posX = -131*screen_X_Ratio_Pos;
		posY = -420 *screen_Y_Ratio_Pos;
		tmpObj.transform.position = new Vector3(posX, posY, tmpObj.transform.position.z);
		posX = -631*screen_X_Ratio_Pos;
		iTween.MoveTo(tmpObj, iTween.Hash("position", new Vector3(posX, posY, tmpObj.transform.position.z), "time", 0.15f*Time.timeScale, "easetype", iTween.EaseType.linear));
		
		tmpObj = gameMainPage.transform.FindChild("Options").gameObject;
		posX = -247*screen_X_Ratio_Pos;
		posY = -420 *screen_Y_Ratio_Pos;
		tmpObj.transform.position = new Vector3(posX, posY, tmpObj.transform.position.z);
		posX = -747*screen_X_Ratio_Pos;
		iTween.MoveTo(tmpObj, iTween.Hash("position", new Vector3(posX, posY, tmpObj.transform.position.z), "time", 0.15f*Time.timeScale, "easetype", iTween.EaseType.linear));
		
		tmpObj = gameMainPage.transform.FindChild("MessageCenter").gameObject;
		posX = -247*screen_X_Ratio_Pos;
		posY = -308 *screen_Y_Ratio_Pos;
		tmpObj.transform.position = new Vector3(posX, posY, tmpObj.transform.position.z);
		posX = -747*screen_X_Ratio_Pos;
		iTween.MoveTo(tmpObj, iTween.Hash("position", new Vector3(posX, posY, tmpObj.transform.position.z), "time", 0.15f*Time.timeScale, "easetype", iTween.EaseType.linear));
		
		tmpObj = gameMainPage.transform.FindChild("PlayerAvartar").gameObject;
		// The snap point is -99·r whatever the character, y uses the plain y ratio, and the slide
		// ends at -599·r.
		posX = -99*screen_X_Ratio_Pos;
		posY = -199 *screen_Y_Ratio_Pos;
		tmpObj.transform.position = new Vector3(posX, posY, tmpObj.transform.position.z);
		posX = -599*screen_X_Ratio_Pos;
		iTween.MoveTo(tmpObj, iTween.Hash("position", new Vector3(posX, posY, tmpObj.transform.position.z), "time", 0.3f*Time.timeScale, "easetype", iTween.EaseType.linear));

		tmpObj = gameMainPage.transform.FindChild("Start").gameObject;
		posX = 177*screen_X_Ratio_Pos;
		// In this method Start's y is divided by ScaleRate. posY then carries into the tween, so
		// Start only moves sideways.
		posY = -102 *screen_Y_Ratio_Pos/ ScaleRate;
		tmpObj.transform.position = new Vector3(posX, posY, tmpObj.transform.position.z);
		posX = 677*screen_X_Ratio_Pos;
		iTween.MoveTo(tmpObj, iTween.Hash("position", new Vector3(posX, posY, tmpObj.transform.position.z), "time", 0.3f*Time.timeScale, "easetype", iTween.EaseType.linear));
		
		tmpObj = gameMainPage.transform.FindChild("Club").gameObject;
		posX = 268*screen_X_Ratio_Pos;
		posY = -254 *screen_Y_Ratio_Pos;
		tmpObj.transform.position = new Vector3(posX, posY, tmpObj.transform.position.z);
		posX = 768*screen_X_Ratio_Pos;
		iTween.MoveTo(tmpObj, iTween.Hash("position", new Vector3(posX, posY, tmpObj.transform.position.z), "time", 0.3f*Time.timeScale, "easetype", iTween.EaseType.linear));
		
		tmpObj = gameMainPage.transform.FindChild("Achievements").gameObject;
		// Achievements snaps to 258·r and leaves through 758·r. No onComplete is set here, so
		// nothing runs when the hide finishes.
		posX = 258*screen_X_Ratio_Pos;
		posY = -387 *screen_Y_Ratio_Pos;
		tmpObj.transform.position = new Vector3(posX, posY, tmpObj.transform.position.z);
		posX = 758*screen_X_Ratio_Pos;
		iTween.MoveTo(tmpObj, iTween.Hash("position", new Vector3(posX, posY, tmpObj.transform.position.z), "time", 0.3f*Time.timeScale, "easetype", iTween.EaseType.linear));
	}
}
