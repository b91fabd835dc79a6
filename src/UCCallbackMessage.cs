/*
 * Gathers SDK result callbacks for init, login, logout, exit and payment into public methods, and
 * each method logs its outcome. A successful login stores the session id in UCConfig.sid, and a
 * successful exit quits the application.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class UCCallbackMessage : MonoBehaviour
{

    void Start()
    {
	
	}
	
	void Update()
    {
	
	}

    public void onInitSucc()
    {
        log("初始化成功");
    }

    public void onInitFailed(string msg)
    {
        log("初始化失败：" + msg);
    }

    public void onLoginSucc(string sid)
    {
        log("账号登录成功 sid:" + sid);
        // The sid is kept in a static field, so it outlives this component.
        UCConfig.sid = sid;
    }

    public void onLoginFailed(string msg)
    {
        log("账号登录失败：" + msg);
    }

    public void onLogoutSucc()
    {
        log("账号退出成功");
    }

    public void onLogoutFailed(string msg)
    {
        log("账号退出失败：" + msg);
    }

    public void onExitSucc()
    {
        log("退出游戏成功");
        // Application.Quit has no effect in the editor.
        Application.Quit();
    }

    public void onExitCanceled(string msg)
    {
        log("退出游戏失败：" + msg);
    }

    public void onCreateOrderSucc(string orderInfo)
    {
        // orderInfo must be JSON with a string orderId field. A missing key or a non-string value
        // throws here, before anything is logged.
        JsonData jsonData = JsonMapper.ToObject(orderInfo);
        string orderId = (string)jsonData["orderId"];
        log("支付订单成功：订单号=" + orderId);
    }

    public void onPayUserExit(string orderInfo)
    {
        JsonData jsonData = JsonMapper.ToObject(orderInfo);
        string orderId = (string)jsonData["orderId"];
        log("用户取消支付：订单号=" + orderId);
    }

    private void log(string msg)
    {
        Debug.Log(msg);
    }
}
