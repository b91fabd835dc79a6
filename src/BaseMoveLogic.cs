using UnityEngine;

/// <summary>
/// Base of the shell movers (LineMove, ParaboleMove, MissleMove, SpiralMove): the shell, the unit
/// it flies at, the index of its hit-list entry and the point where it ends.
/// </summary>
public class BaseMoveLogic : MonoBehaviour
{
	//到达时的回调函数
	public delegate void CallBack(BaseMoveLogic script);

	public Transform _transform;
	public Unit _targetUnit;
	public int _index;
	public Vector3 _endPosition;

	/// <summary>
	/// Clears the shell's trails, so a reused shell draws no streak from where it last landed.
	/// </summary>
	public void hideTrail()
	{
		TrailRenderer[] trails = gameObject.GetComponentsInChildren<TrailRenderer>();
		for (int i = 0; i < trails.Length; i++)
		{
			trails[i].Clear();
		}
	}

	/// <summary>
	/// Ends a flight that removes its shell: a shell of BombManager goes back to its pool, a
	/// pooled effect is hidden when isHide, and anything else is destroyed.
	/// </summary>
	protected void remove(bool isHide)
	{
		enabled = false;
		if (_transform.parent == BombManager.getInstance().transform)
		{
			hideTrail();
			BombManager.getInstance().destoryBattleBomb(_transform);
		}
		else if (isHide)
		{
			gameObject.SetActive(false);
		}
		else
		{
			GameObject.Destroy(gameObject);
		}
	}
}
