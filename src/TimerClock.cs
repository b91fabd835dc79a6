/*
 * Counts down from maxSecond seconds using times from GameHttp.getSystemTime, showing minutes,
 * seconds and hundredths in three labels. restart sets the start time, enables the component and
 * the dot tweens, and stores the optional end callback. Update then recomputes the remaining
 * milliseconds each frame; once they drop below zero it stops the tweens, disables itself and
 * calls the callback. A clock passed to syncClock makes the display show that clock's remaining
 * time instead of this one's.
 */
using UnityEngine;
using Race;
public class TimerClock : MonoBehaviour {

    public delegate void onTimerEnd();
    public int maxSecond = 40;
    public UILabel _labMin;
    public UILabel _labSecnd;
    public UILabel _labMs;
    public UILabel _labDot1;
    public UILabel _labDot2;
    private long _startTime;
    private bool _isStart = false;
    private onTimerEnd _callback;
    private TimerClock _syncClock;
    // Use this for initialization
    void Start () {
        _startTime = GameHttp.getSystemTime();
    }
	
	// Update is called once per frame
	void Update () {
        if (!_isStart)
        {
            return;
        }
        // Elapsed time is counted in milliseconds. With maxSecond 40 and 12,500 elapsed, cur is
        // 27,500.
        long elapsed = GameHttp.getSystemTime() - _startTime;
        // 毫秒
        int cur = maxSecond * 1000 - (int)elapsed;
        
        // Reaching exactly 0 does not end the timer; it ends on the first frame cur goes below
        // zero. Disabling the component stops Update, so the callback runs once per restart.
        if (cur < 0)
        {
            cur = 0;
            tweenState(false);
            this.enabled = false;
            // 回调
            if (_callback != null)
            {
                _callback();
            }
        }

        if (_syncClock != null)
        {
            cur = _syncClock.getCurTime();
        }

        updateText(cur);
    }

    public void updateText(int cur)
    {
        // For example, 75,430 ms gives min 1, second 15 and ms 43, shown as 01, 15 and 43; ms
        // holds hundredths of a second.
        int min = cur / (60 * 1000);
        int second = (cur % (60 * 1000))/1000;
        int ms = (cur % 1000)/10;

        if (min < 10)
        {
            _labMin.text = "0" + min;
        }
        else
        {
            _labMin.text = "" + min;
        }

        if (second < 10)
        {
            _labSecnd.text = "0" + second;
        }
        else
        {
            _labSecnd.text = "" + second;
        }

        if (ms < 10)
        {
            _labMs.text = "0" + ms;
        }
        else
        {
            _labMs.text = "" + ms;
        }

    }

    public int getCurTime()
    {
        long elapsed = GameHttp.getSystemTime() - _startTime;
        // 毫秒
        int cur = maxSecond * 1000 - (int)elapsed;
        
        if (cur < 0)
        {
            cur = 0;
        }
        
        return cur;
    }

    public void restart(onTimerEnd callback = null)
    {
        _startTime = GameHttp.getSystemTime();
        _callback = callback;
        this.enabled = true;
        tweenState(true);
        _isStart = true;
        this.gameObject.SetActive(true);
    }

    /// <summary>
    /// stop keeps _startTime, so the countdown cannot resume; restart begins a new one.
    /// </summary>
    public void stop()
    {
        tweenState(false);
        this.enabled = false;
        _isStart = false;
    }

    public void tweenState(bool isStart)
    {
        _labDot1.GetComponent<TweenAlpha>().enabled = isStart;
        _labDot2.GetComponent<TweenAlpha>().enabled = isStart;
    }

    public void syncClock(TimerClock syncClock)
    {
        _syncClock = syncClock;
    }
}
