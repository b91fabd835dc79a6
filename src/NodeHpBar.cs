using UnityEngine;

/// <summary>
/// A unit's bar over its head: HP as a percentage of the maximum and anger as its value.
/// </summary>
public class NodeHpBar : MonoBehaviour
{
	public UIProgressBar hpBar;		//血条
	public UILabel mpLabel;			//怒气

	/// <summary>
	/// percent is 0..100; for example 45 fills the bar to 0.45.
	/// </summary>
	public void setHp(long percent)
	{
		hpBar.value = percent / 100f;
	}

	public void setMp(int mp)
	{
		mpLabel.text = mp.ToString();
	}
}
