/*
 * Builds a multi-line device and system report and shows it once, at start, on the UILabel of the
 * same GameObject. The screen diagonal in inches comes from the pixel size on Race.GameControl
 * divided by the screen dpi, or on Android from a Java helper. GetMessage appends label-value
 * lines to the shared StringBuilder, and Start writes the finished text to the label.
 */
using UnityEngine;
using System.Text;

public class ShowDeviceInfo : MonoBehaviour {

	public UILabel messageText;

	StringBuilder info = new StringBuilder();

	void Start () {
        // This replaces any label assigned in the Inspector; if the GameObject has no UILabel, it
        // is null and the text is never set.
        messageText = gameObject.GetComponent<UILabel>();
        // The pixel diagonal is divided by dots per inch: 1080 by 1920 at 440 dpi gives about 2203
        // / 440, formatted as "5.01". A dpi of 0 yields infinity.
        float getInches = Mathf.Sqrt(
			(float)(Race.GameControl.GetInstance().deviceWidth * Race.GameControl.GetInstance().deviceWidth + Race.GameControl.GetInstance().deviceHeight * Race.GameControl.GetInstance().deviceHeight)
		) / Screen.dpi;
		string getInchesString = string.Format("{0:F2}",getInches);

		if(Application.platform == RuntimePlatform.Android){

			using AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");  
			using AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");  
			
			using AndroidJavaClass androidUtils =new AndroidJavaClass("com.mirilia.mirilia_sdk.AndroidUtils");  
			// On Android the Java-side value replaces the computed one; the using declarations
			// release the JNI handles when this block ends.
			getInchesString = androidUtils.CallStatic<string>("getDeviceInch", jo);	

		}

		info.AppendLine("设备与系统信息:");
		GetMessage( "cpu频率(MHZ)", SystemInfo.processorFrequency.ToString());
		GetMessage( "cpu数量", SystemInfo.processorCount.ToString());
		GetMessage( "设备模型", SystemInfo.deviceModel);
		GetMessage( "设备名称",  SystemInfo.deviceName);
		GetMessage( "设备dpi",  Screen.dpi.ToString());
		GetMessage( "设备宽",  Race.GameControl.GetInstance().deviceWidth.ToString());
		GetMessage( "设备高",  Race.GameControl.GetInstance().deviceHeight.ToString());
		GetMessage( "设备尺寸",  getInchesString);
		GetMessage( "路径",  Application.persistentDataPath);
		GetMessage( "系统内存大小MB",  SystemInfo.systemMemorySize.ToString());
		GetMessage( "操作系统",  SystemInfo.operatingSystem);
		GetMessage( "设备唯一标识符" ,SystemInfo.deviceUniqueIdentifier);
		GetMessage( "显卡ID",  SystemInfo.graphicsDeviceID.ToString());
		GetMessage( "显卡名称",  SystemInfo.graphicsDeviceName);
		GetMessage( "显卡类型",  SystemInfo.graphicsDeviceType.ToString());
		GetMessage( "显卡供应商",  SystemInfo.graphicsDeviceVendor);
		GetMessage( "显卡供应唯一ID",  SystemInfo.graphicsDeviceVendorID.ToString());
		GetMessage( "显卡版本号",  SystemInfo.graphicsDeviceVersion);
		GetMessage( "显存大小MB",  SystemInfo.graphicsMemorySize.ToString());
		GetMessage( "显卡是否支持多线程渲染",  SystemInfo.graphicsMultiThreaded.ToString());
		GetMessage( "支持的渲染目标数量",  SystemInfo.supportedRenderTargetCount.ToString());

		GetMessage( "IDFA",  SdkBase.idfa);
		GetMessage( "IDFV",  SdkBase.idfv);

		if(messageText != null){
			messageText.text = info.ToString();
		}
	}

	void GetMessage(params string[] str)
	{
		if(str.Length == 2)
		{
			// Only label-value pairs are written, and the value is wrapped in NGUI colour markup
			// (yellow), with [-] restoring the previous colour. Any other argument count is
			// skipped silently.
			info.AppendLine(str[0] + ":[FFFF00FF]" + str[1] + "[-]");
		}
	}

	void Update () {
	
	}
}
