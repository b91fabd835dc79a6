/*
 * Wraps the Facebook Unity SDK for login, listing invitable friends, sending app invites and
 * checking whether the player likes a page. Each public request stores the caller's callback in a
 * field and hands a private handler to the SDK. That handler logs the reply through
 * checkResponseResult and forwards the raw JSON unless the reply was cancelled. Constructing an
 * instance starts SDK initialization, tracked in a static flag shared by all instances. Each
 * callback field holds only the latest caller, so a repeated request of one kind before the
 * earlier reply arrives routes both replies to the newer callback.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Facebook.Unity;

public class MyFacebook
{
    SdkBase.callback loginCallback;
    public delegate void resultCallback(string resultData);
    public resultCallback gotFriendListCallback;
    public resultCallback inviteFriendCallback;
    public resultCallback gotLikeStateCallback;

	GraphUtil m_graphUtil = new GraphUtil();
    
    #region Login/out

    public MyFacebook()
    {
        init();
    }

    /// <summary>
    /// Set only by InitCallback once the SDK reports it is initialized; after that, init does
    /// nothing for new instances, not even ActivateApp.
    /// </summary>
    static bool isInitSucceed = false;

    public void login(SdkBase.callback cbk = null)
    {
        loginCallback = cbk;

        List<string> permissions = new List<string>();
        permissions.Add("public_profile");
        permissions.Add("user_friends");

		// The SDK answers asynchronously through OnLoginComplete, so loginCallback must be stored
		// before this call for the handler to find it.
		FB.LogInWithReadPermissions(permissions, this.OnLoginComplete);
    }

	void OnLoginComplete(ILoginResult result)
    {
		// Success is judged by FB.IsLoggedIn rather than by the result; when not logged in,
		// loginCallback is never called.
		if (FB.IsLoggedIn) 
        {
			var aToken = Facebook.Unity.AccessToken.CurrentAccessToken;
			Debug.Log("Fackbook login success"+aToken.UserId);
			foreach (string perm in aToken.Permissions) {
				Debugger.Log(perm);
			}
 
            if (loginCallback != null && !result.Cancelled)
            {
                // The first argument is empty and the second joins user id and token with a
                // semicolon, e.g. user 123 and token abc give "123;abc".
                loginCallback(string.Empty, aToken.UserId + ";" + aToken.TokenString);
            }
		}
	}
    /// <summary>
    /// 登出Facebook.
    /// </summary>
    public void logOut()
    {
        FB.LogOut();

    }
    #endregion

    #region 获得好友列表

    public void getInvitableFriends(resultCallback cbk = null)
    {
        gotFriendListCallback = cbk;

        // Asks for at most 100 friends with 128x128 pictures; only this first page is requested.
        string requestStr = "/me/invitable_friends?fields=id,name,picture.width(128).height(128)&limit=100";
        FB.API(requestStr, HttpMethod.GET, getInvitableFriendsCallback);
    }

    void getInvitableFriendsCallback(IGraphResult result)
    {
        Debug.Log("MyFacebook:GetInvitableFriendsCallback");
        checkResponseResult(result);
        // RawResult is forwarded even when the result carries an error; only cancellation
        // suppresses the callback.
        if (gotFriendListCallback != null && !result.Cancelled)
        {
            gotFriendListCallback(result.RawResult);
        }
    }

    void loadFriendImgFromID(string userID, Action<Texture> callback)
    {
		// The callback runs only when there is no error and a texture came back; otherwise the
		// failure is just logged and the caller hears nothing.
		FB.API(m_graphUtil.GetPictureQuery(userID, 128, 128), HttpMethod.GET, delegate (IGraphResult result) {
			if(result.Error != null)
			{
				Debug.LogError(result.Error +": for friend "+ userID);
				return;
			}
			
			if(result.Texture == null) {
				Debug.Log("LoadFriendImg: No Texture returned");
				return;
			}
			
			callback(result.Texture);
		});
	}
    #endregion

    #region 邀请好友加入游戏

    public void inviteFriendJoinGame(string ids, resultCallback cbk = null)
    {
        Debug.Log("MyFacebook AppRequest 邀请好友加入游戏");
        inviteFriendCallback = cbk;

        string[] idList = null;
        string message, title;

        string filters = string.Empty;
        message = "快來和我一起玩吧！";
        title = "邀請好友加入雷霆行動";

		// With no id list, the app_non_users filter limits the dialog's choices to friends who do
		// not use the app yet.
		List<object> filterGroup = new List<object>(){
			"app_non_users"
		};

        FB.AppRequest(message, idList, filterGroup, null, null, filters, title, onInviteFriendEnd);
    }

	void onInviteFriendEnd(IAppRequestResult result)
    {
        Debug.Log("MyFacebook:onInviteFriendEnd");

        checkResponseResult(result);
        if (inviteFriendCallback != null && !result.Cancelled)
        {
            inviteFriendCallback(result.RawResult);
        }
    }

    #endregion

    #region 获得like数据

    public void isLikeFBPage(string pageZone, resultCallback cbk = null)
    {
        gotLikeStateCallback = cbk;
        // Takes two Graph requests in sequence: page name to page id, then /me/likes/{id};
        // gotLikeStateCallback fires only after the second.
        getPageId(pageZone);
    }

    void onGotLikeResult(IGraphResult result)
    {
        Debug.Log("MyFacebook:onGotLikeResult");
        checkResponseResult(result);
        if (gotLikeStateCallback != null && !result.Cancelled)
        {
            gotLikeStateCallback(result.RawResult);
        }
    }

    void getPageId(string pageZone)
    {
        var query = "/" + pageZone;
        FB.API(query, HttpMethod.GET, onGotPageId);
    }

    void onGotPageId(IGraphResult result)
    {
        Debug.Log("MyFacebook:onGotPageId");
        checkResponseResult(result);

        // checkResponseResult only logs, so this parse runs on failed or cancelled responses as
        // well.
        LitJson.JsonData jd = LitJson.JsonMapper.ToObject(result.RawResult);
        // The page id is read from the id of the response.
        string pageID = jd["id"].ToString();

        var query = "/me/likes/" + pageID;
        FB.API(query, HttpMethod.GET, onGotLikeResult);

    }
    
    #endregion

    #region Common

    void init()
    {
        if (!isInitSucceed)
        {
            if (!FB.IsInitialized)
            {
                // OnHideUnity is registered so the game pauses while Facebook UI covers it.
                FB.Init(this.InitCallback, this.OnHideUnity);
            }
            else
            {
                // When the SDK is already initialized, only app activation is repeated.
                FB.ActivateApp();
            }
        }
    }

    void InitCallback()
    {
        if (FB.IsInitialized)
        {
            Debug.Log("Facebook init success!");
            isInitSucceed = true;
            FB.ActivateApp();
        }
        else
        {
            Debug.Log("Failed to Initialize the Facebook SDK");
        }
    }

    void OnHideUnity(bool isGameShown)
    {
        if (!isGameShown)
        {
            // Pause the game - we will need to hide
            Time.timeScale = 0;
        }
        else
        {
            // Resume the game - we're getting focus again
            Time.timeScale = 1;
        }
    }

    /// <summary>
    /// Only logs, classifying in this order: null, error, cancelled, non-empty raw result, empty;
    /// it never changes what the caller does next.
    /// </summary>
    void checkResponseResult(IResult result)
    {
        if (result == null)
        {
            Debug.Log("Null Response");
            return;
        }

        // Some platforms return the empty string instead of null.
        if (!String.IsNullOrEmpty(result.Error))
        {
            Debug.Log("Error Response:\n" + result.Error);
        }
        else if (result.Cancelled)
        {
            Debug.Log("Cancelled Response:\n" + result.RawResult);
        }
        else if (!String.IsNullOrEmpty(result.RawResult))
        {
            Debug.Log("Success Response:\n" + result.RawResult);
        }
        else
        {
            Debug.Log("Empty Response");
        }
    }
    #endregion
}
