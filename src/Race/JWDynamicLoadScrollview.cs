using System;
using UnityEngine;

namespace Race
{
	/// <summary>
	/// A scroll view that loads its items as they come into view. The items are the children of
	/// the container, a child of this object dragged about under a fixed view of maxWidth by
	/// maxHeight centred on this object. While needCheck is on, every duration seconds the items
	/// inside the view are activated and the others deactivated, and once the last item on a side
	/// is in view, that side's callback (given this object) asks the script to add more.
	/// </summary>
	public class JWDynamicLoadScrollview : MonoBehaviour
	{
		public UIEventListener.VoidDelegate onRightNeedAdd;
		public UIEventListener.VoidDelegate onLeftNeedAdd;
		public UIEventListener.VoidDelegate onTopNeedAdd;
		public UIEventListener.VoidDelegate onBottomNeedAdd;

		private Transform container;
		private bool needCheck = false;
		private float duration = 0f;
		private float passTime = 0f;
		private int maxWidth;
		private int maxHeight;

		public void setContainer(GameObject go)
		{
			container = go.transform;
		}

		public void setneedCheck(bool need)
		{
			needCheck = need;
		}

		public void setDuration(float time)
		{
			duration = time;
		}

		public void setMaxSize(int width, int height)
		{
			maxWidth = width;
			maxHeight = height;
		}

		void Update()
		{
			if (!needCheck)
			{
				return;
			}
			passTime += Time.deltaTime;
			if (passTime < duration)
			{
				return;
			}
			passTime = 0f;
			check();
		}

		/// <summary>
		/// An empty container has every side in view, so each side's callback asks for items.
		/// </summary>
		public void check()
		{
			float halfWidth = maxWidth * 0.5f;
			float halfHeight = maxHeight * 0.5f;
			float left = float.MaxValue, right = float.MinValue, bottom = float.MaxValue, top = float.MinValue;
			for (int i = 0; i < container.childCount; i++)
			{
				Transform item = container.GetChild(i);
				Vector3 pos = container.localPosition + item.localPosition;
				item.gameObject.SetActive(Mathf.Abs(pos.x) <= halfWidth && Mathf.Abs(pos.y) <= halfHeight);
				left = Math.Min(left, pos.x);
				right = Math.Max(right, pos.x);
				bottom = Math.Min(bottom, pos.y);
				top = Math.Max(top, pos.y);
			}
			if (right <= halfWidth && onRightNeedAdd != null)
			{
				onRightNeedAdd(gameObject);
			}
			if (left >= -halfWidth && onLeftNeedAdd != null)
			{
				onLeftNeedAdd(gameObject);
			}
			if (top <= halfHeight && onTopNeedAdd != null)
			{
				onTopNeedAdd(gameObject);
			}
			if (bottom >= -halfHeight && onBottomNeedAdd != null)
			{
				onBottomNeedAdd(gameObject);
			}
		}
	}
}
