using UnityEngine;
using System.Collections.Generic ;

/// <summary>
/// Lazily created singleton wrapper over AppsFlyer.trackRichEvent; each method sends one fixed
/// event name, with an empty map or a single string value.
/// </summary>
public class appsflyerTrack  {

	/// <summary>
	/// Creation is not locked, so calls are expected from one thread; two threads racing here could
	/// each build an instance.
	/// </summary>
	public static appsflyerTrack Instance(){
		if(afTrack == null){
			afTrack = new appsflyerTrack();
		}
		return afTrack;
	}
	
	// default track after app onstart
	public void startTrack(){
		Dictionary<string, string> eventValue = new Dictionary<string, string>(){ };
		AppsFlyer.trackRichEvent ("af_start",eventValue);
	}

	// track someone register
	public void registerTrack(){
		Dictionary<string, string> eventValue = new Dictionary<string, string>(){ };
		AppsFlyer.trackRichEvent ("af_register", eventValue);
	}

	// track someone create Charactor success
	public void createCharactorTrack(){
		Dictionary<string, string> eventValue = new Dictionary<string, string>(){ };
		AppsFlyer.trackRichEvent ("af_create_charactor", eventValue);
	}

	// track someone finish first guide
	public void finishGuideTrack(){
		Dictionary<string, string> eventValue = new Dictionary<string, string>(){ };
		AppsFlyer.trackRichEvent ("af_finish_guide", eventValue);
	}

	// track someone first pay
	public void firstPayTrack(float revenue){
		// revenue.ToString() uses the current culture, so on some devices 9.99 is sent as "9,99".
		Dictionary<string,string> eventValue = new Dictionary<string, string> (){ 
			{ "af_revenue",revenue.ToString() }
		};
		AppsFlyer.trackRichEvent ("af_first_pay", eventValue);
	}

	// track anyone pay success
	public void purchaseTrack(float revenue){
		Dictionary<string,string> eventValue = new Dictionary<string, string> (){ 
			{ "af_revenue",revenue.ToString() }
		};
		AppsFlyer.trackRichEvent ("af_purchase", eventValue);
	}

	// track someone grade up
	public void gradeUpTrack(int grade){
		Dictionary<string, string> gradeValue = new Dictionary<string, string>(){
			{"af_grade",grade.ToString()}
		};
		AppsFlyer.trackRichEvent ("af_grade_up",gradeValue);
	}

	// track someone finish chapter
	public void chapterPassTrack(int chapter){
		Dictionary<string,string> chapterValue = new Dictionary<string, string>(){
			{"af_chapter",chapter.ToString()}
		};
		AppsFlyer.trackRichEvent ("af_chapter_pass",chapterValue);
	}

	// track someone vip level up
	public void vipUpTrack(int vip){
		Dictionary<string,string> vipValue = new Dictionary<string, string>(){
			{"af_vip",vip.ToString()}
		};
		AppsFlyer.trackRichEvent ("af_vip_up", vipValue);
	}




	private static appsflyerTrack afTrack = null;
}
